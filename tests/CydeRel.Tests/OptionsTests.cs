/*
 * Checks the Options dialog, the proxy split buttons and the registry values behind them. Add and
 * Rows reach FormSetting's text boxes, add buttons and list views by a Kind prefix (Proxy or
 * AlvafenProxy), and Menu lists a split button's items. All three show entries as text^server, the
 * same shape as the registry's name^server pairs, which are joined by |. Each test deletes the
 * settings key and starts FormMain once to write defaults; where it needs stored lists, it writes
 * them before starting FormMain again.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace CydeRel.Tests
{
	public class OptionsTests
	{
		private static void Add(FormSetting Dialog, string Kind, string Name, string Server)
		{
			// Kind builds the control names, so Proxy targets TextBoxProxyName, TextBoxProxyServer
			// and ButtonAddProxy.
			Helpers.Field<TextBox>(Dialog, "TextBox" + Kind + "Name").Text = Name;
			Helpers.Field<TextBox>(Dialog, "TextBox" + Kind + "Server").Text = Server;
			Helpers.Field<Button>(Dialog, "ButtonAdd" + Kind).PerformClick();
		}

		private static string[] Rows(FormSetting Dialog, string Kind)
		{
			// Each row reads as name^server, taken from the item text and its first subitem.
			return Helpers.Field<ListView>(Dialog, "ListView" + Kind).Items.Cast<ListViewItem>().Select(i => i.Text + "^" + i.SubItems[1].Text).ToArray();
		}

		private static string[] Menu(FormMain Main, string Button)
		{
			return Helpers.Field<ToolStripSplitButtonA>(Main, Button).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text + "^" + i.ToolTipText).ToArray();
		}

		[Fact]
		public void OptionsDialogChecksTheProxiesAndSavesEverything()
		{
			Helpers.DeleteSettings();
			using (FormMain Main = Helpers.StartFormMain())
			{
				Helpers.OnDialog<FormSetting>(Dialog =>
				{
					Add(Dialog, "Proxy", "", "127.0.0.1:3128");
					Add(Dialog, "Proxy", "Blank", " ");
					Add(Dialog, "Proxy", "No port", "host:");
					Add(Dialog, "Proxy", "Gone", "gone.test:80");
					// The Alvafen proxy inputs are on the dialog's second page.
					Helpers.Field<TabControl>(Dialog, "TabControlSetting").SelectedIndex = 1;
					Add(Dialog, "AlvafenProxy", "Home", "http://127.0.0.1:8090/alvafen.php");
					Add(Dialog, "AlvafenProxy", "No scheme", "127.0.0.1/alvafen.php");
					ListView Proxies = Helpers.Field<ListView>(Dialog, "ListViewProxy");
					// Selects gone.test, the second accepted row, and deletes it with the first
					// item of the list's context menu after a right click.
					Proxies.Items[1].Selected = true;
					Helpers.Call(Proxies, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
					Proxies.ContextMenuStrip.Items[0].PerformClick();
					Assert.Equal(new[] { "127.0.0.1:3128^127.0.0.1:3128" }, Rows(Dialog, "Proxy"));
					Assert.Equal(new[] { "Home^http://127.0.0.1:8090/alvafen.php" }, Rows(Dialog, "AlvafenProxy"));
					Helpers.Field<CheckBox>(Dialog, "CheckBoxLoadImage").Checked = false;
					Helpers.Field<ComboBox>(Dialog, "ComboBoxUserAgent").Text = "NokiaN95";
					Helpers.Field<Button>(Dialog, "ButtonOK").PerformClick();
				});
				// Opening Options shows the modal FormSetting, which the registered answer fills
				// and closes with OK; Main must be enabled again afterwards.
				Helpers.Field<ToolStripMenuItem>(Main, "ToolStripMenuItemAlvafenOption").PerformClick();
				Assert.True(Main.Enabled);

				// The first captured text is skipped; the remaining two are the proxy and Alvafen
				// proxy format errors.
				Assert.Equal(new[] { "Incorrect Proxy Server! \r\nFormat: 127.0.0.1:8080", "Incorrect AlvafenProxy Server! \r\nFormat: http://192.168.0.1/alvafen.php" }, Helpers.MessageBoxTexts.Skip(1));
				RegistryKey rk = Helpers.Settings();
				Assert.Equal("127.0.0.1:3128^127.0.0.1:3128", rk.GetValue("ProxyList"));
				Assert.Equal("Home^http://127.0.0.1:8090/alvafen.php", rk.GetValue("AlvafenProxyList"));
				// LoadImage was cleared in the dialog, while LoadJS keeps its default of true.
				Assert.False(Convert.ToBoolean(rk.GetValue("LoadImage")));
				Assert.True(Convert.ToBoolean(rk.GetValue("LoadJS")));
				Assert.Equal("NokiaN95", rk.GetValue("UserAgent"));
				// Each split button menu starts with a No Proxy item whose tooltip is empty,
				// followed by one item per saved entry.
				Assert.Equal(new[] { "No Proxy^", "127.0.0.1:3128^127.0.0.1:3128" }, Menu(Main, "ToolStripSplitButtonProxy"));
				Assert.Equal(new[] { "No Alvafen Proxy^", "Home^http://127.0.0.1:8090/alvafen.php" }, Menu(Main, "ToolStripSplitButtonAlvafenProxy"));
			}
		}

		[Fact]
		public void ChoosingAndSwitchingEachProxy()
		{
			Helpers.DeleteSettings();
			using (Helpers.StartFormMain())
			{
			}
			Helpers.Settings().SetValue("ProxyList", "P^proxy.test:8080");
			Helpers.Settings().SetValue("AlvafenProxyList", "A^http://alvafen.test/alvafen.php");
			AlvafenProtocol.CurrentProxy = "";
			AlvafenProtocol.CurrentAlvafenProxy = "";
			using (FormMain Main = Helpers.StartFormMain())
			{
				ToolStripSplitButtonA Proxy = Helpers.Field<ToolStripSplitButtonA>(Main, "ToolStripSplitButtonProxy");
				// No proxy has been chosen yet, so pressing the button leaves it unchecked.
				Proxy.PerformButtonClick();
				Assert.False(Proxy.Checked);
				// Choosing a list entry checks only that item, turns the proxy on, and saves both
				// the choice and the on state to the registry.
				Proxy.DropDownItems[1].PerformClick();
				Assert.Equal(new[] { false, true }, Proxy.DropDownItems.Cast<ToolStripMenuItem>().Select(i => i.Checked));
				Assert.True(Proxy.Checked && AlvafenProtocol.UseProxy);
				Assert.Equal("proxy.test:8080", AlvafenProtocol.CurrentProxy);
				Assert.Equal("proxy.test:8080", Helpers.Settings().GetValue("CurrentProxy"));
				Assert.True(Convert.ToBoolean(Helpers.Settings().GetValue("UseProxy")));
				// The button toggles use of the chosen proxy off and on again without forgetting
				// which proxy was chosen.
				Proxy.PerformButtonClick();
				Assert.False(Proxy.Checked || AlvafenProtocol.UseProxy || Convert.ToBoolean(Helpers.Settings().GetValue("UseProxy")));
				Proxy.PerformButtonClick();
				Assert.True(Proxy.Checked && AlvafenProtocol.UseProxy);
				// No Proxy turns proxying off and clears the saved current proxy.
				Proxy.DropDownItems[0].PerformClick();
				Assert.False(Proxy.Checked || AlvafenProtocol.UseProxy);
				Assert.Equal("", Helpers.Settings().GetValue("CurrentProxy"));

				ToolStripSplitButtonA Alvafen = Helpers.Field<ToolStripSplitButtonA>(Main, "ToolStripSplitButtonAlvafenProxy");
				// The Alvafen proxy button follows the same rules.
				Alvafen.PerformButtonClick();
				Assert.False(Alvafen.Checked);
				Alvafen.DropDownItems[1].PerformClick();
				Assert.Equal(new[] { false, true }, Alvafen.DropDownItems.Cast<ToolStripMenuItem>().Select(i => i.Checked));
				Assert.True(Alvafen.Checked && AlvafenProtocol.UseAlvafenProxy);
				Assert.Equal("http://alvafen.test/alvafen.php", Helpers.Settings().GetValue("CurrentAlvafenProxy"));
				Alvafen.PerformButtonClick();
				Assert.False(Alvafen.Checked || AlvafenProtocol.UseAlvafenProxy || Convert.ToBoolean(Helpers.Settings().GetValue("UseAlvafenProxy")));
				Alvafen.DropDownItems[0].PerformClick();
				Assert.False(Alvafen.Checked || AlvafenProtocol.UseAlvafenProxy);
				Assert.Equal("", Helpers.Settings().GetValue("CurrentAlvafenProxy"));
			}
		}

		[Fact]
		public void NextStartLoadsTheSavedSettings()
		{
			Helpers.DeleteSettings();
			using (Helpers.StartFormMain())
			{
			}
			RegistryKey rk = Helpers.Settings();
			// UseProxy is stored as a number and UseAlvafenProxy as a bool, which RegistryKey
			// writes as a string; both must read back as on.
			rk.SetValue("UseProxy", 1);
			rk.SetValue("ProxyList", "P1^one.test:8080|P2^two.test:3128");
			rk.SetValue("CurrentProxy", "two.test:3128");
			rk.SetValue("UseAlvafenProxy", true);
			rk.SetValue("AlvafenProxyList", "A^http://alvafen.test/alvafen.php");
			rk.SetValue("CurrentAlvafenProxy", "http://alvafen.test/alvafen.php");
			rk.SetValue("LoadCSS", false);
			rk.SetValue("UserAgent", "NokiaN95");
			using (FormMain Main = Helpers.StartFormMain())
			{
				ToolStripSplitButtonA Proxy = Helpers.Field<ToolStripSplitButtonA>(Main, "ToolStripSplitButtonProxy");
				Assert.Equal(new[] { "No Proxy^", "P1^one.test:8080", "P2^two.test:3128" }, Menu(Main, "ToolStripSplitButtonProxy"));
				// The checked item is the one matching CurrentProxy: two.test:3128, at index 2
				// after No Proxy.
				Assert.True(Proxy.Checked && ((ToolStripMenuItem)Proxy.DropDownItems[2]).Checked);
				Assert.True(Helpers.Field<ToolStripSplitButtonA>(Main, "ToolStripSplitButtonAlvafenProxy").Checked);
				Assert.Equal("http://alvafen.test/alvafen.php", AlvafenProtocol.CurrentAlvafenProxy);
				Assert.False(AlvafenProtocol.LoadCSS);
				Assert.Equal("NokiaN95", AlvafenProtocol.UserAgent);
				// A new FormSetting reads the same saved values: the lists without the No Proxy
				// entry, and LoadCSS off.
				using (FormSetting Dialog = new FormSetting())
				{
					Assert.Equal(new[] { "P1^one.test:8080", "P2^two.test:3128" }, Rows(Dialog, "Proxy"));
					Assert.False(Helpers.Field<CheckBox>(Dialog, "CheckBoxLoadCSS").Checked);
				}
			}
		}
	}
}
