/*
 * Checks that a start with no settings key opens a single browser tab and writes the defaults:
 * proxies off, all content loading on, empty proxy lists and the default user agent.
 */
using System;
using Microsoft.Win32;
using Xunit;

namespace CydeRel.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartOpensOneTabAndWritesTheDefaultSettings()
		{
			Helpers.DeleteSettings();
			using (FormMain Main = Helpers.StartFormMain())
			{
				Assert.IsType<WebBrowserA>(Helpers.Tabs(Main).TabPages[0].Controls[0]);
				// Opened read-only straight from the registry, since the test only reads the
				// values.
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(Helpers.SettingsKey);
				Assert.False(Convert.ToBoolean(rk.GetValue("UseProxy")));
				Assert.False(Convert.ToBoolean(rk.GetValue("UseAlvafenProxy")));
				Assert.True(Convert.ToBoolean(rk.GetValue("LoadImage")));
				Assert.True(Convert.ToBoolean(rk.GetValue("LoadFlash")));
				Assert.True(Convert.ToBoolean(rk.GetValue("LoadCSS")));
				Assert.True(Convert.ToBoolean(rk.GetValue("LoadJS")));
				Assert.Equal("", rk.GetValue("ProxyList"));
				Assert.Equal("", rk.GetValue("CurrentProxy"));
				Assert.Equal("", rk.GetValue("AlvafenProxyList"));
				Assert.Equal("", rk.GetValue("CurrentAlvafenProxy"));
				Assert.Equal("Mozilla/4.0", rk.GetValue("UserAgent"));
			}
		}
	}
}
