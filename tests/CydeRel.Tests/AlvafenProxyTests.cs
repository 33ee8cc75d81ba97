/*
 * Exercises AlvafenProtocol end to end. Each test instance starts a loopback HttpListener serving
 * pages on a free port, starts the Alvafen proxy on another port, and points the protocol's static
 * settings at that proxy. Fetch plays urlmon's part: it calls Start with a Sink and then Read in
 * 8-byte steps, while the Sink records the progress texts and the final result the protocol
 * reports. The protocol's settings and cookie container are static, so the constructor resets them
 * before every test. xUnit builds a new instance per test and calls Dispose afterwards, which
 * closes both listeners.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CydeRel.Tests
{
	// IE's side of a request: what the protocol reports to it.
	class Sink : IInternetProtocolSink
	{
		/// <summary>
		/// Maps each status code to the last text reported for it; a repeated code overwrites the
		/// earlier text.
		/// </summary>
		public readonly Dictionary<uint, string> Progress = new Dictionary<uint, string>();
		/// <summary>
		/// Stays null until ReportResult is called, so an assertion against 0 also fails when no
		/// result was reported.
		/// </summary>
		public int? Result;

		public void Switch(ref PROTOCOLDATA pProtocolData) { }
		public void ReportProgress(uint ulStatusCode, string szStatusText) { Progress[ulStatusCode] = szStatusText; }
		public void ReportData(uint grfBSCF, uint ulProgress, uint ulProgressMax) { }
		public void ReportResult(int hrResult, uint dwError, string szResult) { Result = hrResult; }
	}

	// A page server and the Alvafen proxy stand-in, both on this machine.
	public class AlvafenProxyTests : IDisposable
	{
		private readonly HttpListener Pages = new HttpListener();
		private readonly HttpListener Proxy;
		/// <summary>
		/// Site takes a free port during field initialisation, before the constructor body runs, so
		/// Pages can register it as its prefix.
		/// </summary>
		private readonly string Site = "http://127.0.0.1:" + FreePort() + "/";
		private int ImageHits;

		public AlvafenProxyTests()
		{
			Pages.Prefixes.Add(Site);
			Pages.Start();
			new Thread(ServePages) { IsBackground = true }.Start();
			// The protocol gets the proxy's full URL, path included.
			// FailedFetchEndsWithAnErrorResult later swaps it for a port where nothing listens.
			string ProxyURL = "http://127.0.0.1:" + FreePort() + "/alvafen.php";
			Proxy = Alvafen.Program.Start(ProxyURL);
			AlvafenProtocol.CurrentAlvafenProxy = ProxyURL;
			AlvafenProtocol.UserAgent = "TestAgent";
			AlvafenProtocol.LoadImage = true;
			AlvafenProtocol.LastPostData = "";
			// Static state carries over between tests in the same process. Clearing cookies and
			// pending post data here, and deleting cookie.dat, keeps a FormMain started in one
			// test from picking up cookies left by an earlier one.
			AlvafenProtocol.ClearCookieContainer();
			Directory.CreateDirectory(Helpers.CachePath);
			File.Delete(Helpers.CachePath + "/Cookie/cookie.dat");
		}

		public void Dispose()
		{
			Pages.Close();
			Proxy.Close();
		}

		/// <summary>
		/// Binding port 0 lets the system pick an unused loopback port; the method reads that port
		/// and releases it for the caller.
		/// </summary>
		private static int FreePort()
		{
			TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
			Listener.Start();
			int Port = ((IPEndPoint)Listener.LocalEndpoint).Port;
			Listener.Stop();
			return Port;
		}

		// page.html sets a cookie; echo answers with the method, Cookie, User-Agent and body it got.
		private void ServePages()
		{
			// Runs on a background thread until Dispose closes Pages. GetContext then throws, the
			// catch swallows the exception, and the loop condition ends the thread.
			while (Pages.IsListening)
			{
				try
				{
					HttpListenerContext Context = Pages.GetContext();
					HttpListenerRequest Request = Context.Request;
					MemoryStream Body = new MemoryStream();
					string Path = Request.Url.AbsolutePath;
					if (Path.EndsWith("page.html"))
					{
						Context.Response.ContentType = "text/html; charset=utf-8";
						Context.Response.Headers.Add("Set-Cookie", "session=abc; expires=Wed, 21 Oct 2099 07:28:00 GMT; path=/");
						// 17 is the UTF-8 byte length of <html>page</html>.
						Body.Write(Encoding.UTF8.GetBytes("<html>page</html>"), 0, 17);
					}
					else if (Path.EndsWith("echo"))
					{
						Context.Response.ContentType = "text/plain";
						// The echo reply is METHOD|Cookie|User-Agent| followed by the raw request
						// body, so a GET with no cookie reads GET||TestAgent|.
						byte[] Head = Encoding.UTF8.GetBytes(Request.HttpMethod + "|" + Request.Headers["Cookie"] + "|" + Request.UserAgent + "|");
						Body.Write(Head, 0, Head.Length);
						Request.InputStream.CopyTo(Body);
					}
					else
					{
						// Any other path counts as an image hit and gets an empty image/png reply.
						ImageHits++;
						Context.Response.ContentType = "image/png";
					}
					Context.Response.OutputStream.Write(Body.ToArray(), 0, (int)Body.Length);
					Context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}

		// Drives an AlvafenProtocol as urlmon does: Start with a sink, then Read until it is done.
		private static byte[] Fetch(string URL, Sink IE)
		{
			AlvafenProtocol Protocol = new AlvafenProtocol();
			Protocol.Start(URL, IE, null, 0, 0);
			MemoryStream Data = new MemoryStream();
			// The 8-byte buffer forces several Read calls per response; the 17-byte page needs at
			// least three.
			IntPtr Buffer = Marshal.AllocHGlobal(8);
			uint Done, Read;
			do
			{
				// A return of 0 keeps the loop going. Any other value ends it, and the bytes from
				// that last call are still kept.
				Done = Protocol.Read(Buffer, 8, out Read);
				byte[] Chunk = new byte[Read];
				Marshal.Copy(Buffer, Chunk, 0, (int)Read);
				Data.Write(Chunk, 0, Chunk.Length);
			}
			while (Done == 0);
			Marshal.FreeHGlobal(Buffer);
			return Data.ToArray();
		}

		[Fact]
		public void PageComesThroughTheProxyIntoACacheFileAndItsCookieGoesBack()
		{
			Sink IE = new Sink();
			Assert.Equal("<html>page</html>", Encoding.UTF8.GetString(Fetch(Site + "dir/page.html", IE)));
			Assert.Equal(0, IE.Result);
			// Status 13 is expected to carry the MIME type without its charset, and status 14 a
			// path to a file holding the page body.
			Assert.Equal("text/html", IE.Progress[13]);
			Assert.Equal("<html>page</html>", File.ReadAllText(IE.Progress[14]));
			// The cookie from dir/page.html has path=/, so it also applies to other.html at the
			// site root, and the next request to echo sends it back.
			Assert.Equal("session=abc", AlvafenProtocol.GetCookieStr(Site + "other.html"));

			Assert.Equal("GET|session=abc|TestAgent|", Encoding.UTF8.GetString(Fetch(Site + "echo", new Sink())));
		}

		[Fact]
		public void PostDataGoesOnceToThePageItWasPostedTo()
		{
			Encoding GB2312 = Encoding.GetEncoding("GB2312");
			AlvafenProtocol.PostEncoding = GB2312;
			AlvafenProtocol.LastActionURL = Site + "echo";
			AlvafenProtocol.LastPostData = "q=中文";
			// Post data goes only to LastActionURL, encoded with PostEncoding. Fetching the same
			// URL again gives a plain GET with no body, which shows the data was used once.
			byte[] Answer = Fetch(Site + "echo", new Sink());
			Assert.Equal(Encoding.ASCII.GetBytes("POST||TestAgent|").Concat(GB2312.GetBytes("q=中文")), Answer);
			Assert.Equal("GET||TestAgent|", Encoding.ASCII.GetString(Fetch(Site + "echo", new Sink())));
		}

		[Fact]
		public void ImagesAreNotFetchedWhileLoadImagesIsOff()
		{
			AlvafenProtocol.LoadImage = false;
			Sink IE = new Sink();
			// With LoadImage off, the image path returns no data and a success result. ImageHits
			// staying 0 shows the request never reached the server.
			Assert.Empty(Fetch(Site + "logo.png", IE));
			Assert.Equal(0, IE.Result);
			Assert.Equal(0, ImageHits);
		}

		[Fact]
		public void FailedFetchEndsWithAnErrorResult()
		{
			// FreePort releases the port it returns, so nothing answers at this proxy URL.
			AlvafenProtocol.CurrentAlvafenProxy = "http://127.0.0.1:" + FreePort() + "/alvafen.php";
			Sink IE = new Sink();
			Assert.Empty(Fetch(Site + "page.html", IE));
			// No data is delivered, and the expected error HRESULT arrives through ReportResult.
			Assert.Equal(unchecked((int)0x800C0008), IE.Result);
		}

		[Fact]
		public void ClearCacheFilesKeepsTheCookieFile()
		{
			Helpers.DeleteSettings();
			using (FormMain Main = Helpers.StartFormMain())
			{
				Sink IE = new Sink();
				Fetch(Site + "page.html", IE);
				// Writes the cookie from page.html to Cookie/cookie.dat under the cache path
				// before the cache is cleared.
				AlvafenProtocol.SaveCookieToFile();
				Helpers.Field<ToolStripMenuItem>(Main, "ToolStripMenuItemClearAlvafenCache").PerformClick();
				Assert.False(File.Exists(IE.Progress[14]));
				// Directory.GetFiles is not recursive, so only the top-level cache files must be
				// gone; the Cookie subfolder and its file remain.
				Assert.Empty(Directory.GetFiles(Helpers.CachePath));
				Assert.True(File.Exists(Helpers.CachePath + "/Cookie/cookie.dat"));
				Assert.Equal("Cache files deleted.", Helpers.Field<ToolStripStatusLabel>(Main, "ToolStripStatusText").Text);
			}
		}

		[Fact]
		public void CookiesSurviveARestartShowInViewCookieAndClear()
		{
			Helpers.DeleteSettings();
			using (FormMain Main = Helpers.StartFormMain())
			{
				Fetch(Site + "page.html", new Sink());
				Main.Close();
			}
			// Empties the in-memory cookies, so any session=abc found after the second start must
			// come from what the first run persisted.
			AlvafenProtocol.ClearCookieContainer();
			using (FormMain Main = Helpers.StartFormMain())
			{
				AlvafenProtocol.UseAlvafenProxy = true;
				Helpers.Field<ToolStripComboBoxA>(Main, "ToolStripComboBoxURL").Text = Site + "page.html";
				Helpers.Field<ToolStripMenuItem>(Main, "ToolStripMenuItemCookie").PerformClick();
				// View Cookie shows the cookies for the URL box's address in a message box, which
				// the Helpers timer closes and records.
				Helpers.Pump(() => Helpers.MessageBoxTexts.Contains("session=abc"));

				Helpers.Field<ToolStripMenuItem>(Main, "ToolStripMenuItemClearCookie").PerformClick();
				// After Clear Cookie, no cookie is left for the page.
				Assert.Equal("", AlvafenProtocol.GetCookieStr(Site + "page.html"));
			}
		}
	}
}
