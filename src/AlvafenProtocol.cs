using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace CydeRel
{
	// The Alvafen proxy: while it is registered (RegTempAPP), IE asks an AlvafenProtocol for every
	// http and https URL, and it fetches the URL through the Alvafen proxy script
	// (CurrentAlvafenProxy + "?url=" + URL). The static members hold the settings the forms set.
	[ComVisible(true)]
	[Guid("5776A95A-B503-4099-A79E-B8CA8880E7BD")]
	public class AlvafenProtocol : IInternetProtocol, IInternetProtocolRoot
	{
		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		private const uint BINDSTATUS_MIMETYPEAVAILABLE = 13;
		private const uint BINDSTATUS_CACHEFILENAMEAVAILABLE = 14;
		private const uint BSCF_FIRSTDATANOTIFICATION = 1;
		private const uint BSCF_LASTDATANOTIFICATION = 4;
		private const uint BSCF_DATAFULLYAVAILABLE = 8;
		private const int INET_E_DOWNLOAD_FAILURE = unchecked((int)0x800C0008);

		// The defaults are the values InitSetting writes on a first start.
		public static bool UseProxy = false;
		public static string CurrentProxy = "";
		public static bool UseAlvafenProxy = false;
		public static string CurrentAlvafenProxy = "";
		public static bool LoadImage = true;
		public static bool LoadFlash = true;
		public static bool LoadCSS = true;
		public static bool LoadJS = true;
		public static string UserAgent = "Mozilla/4.0";
		public static Encoding PostEncoding = Encoding.UTF8;
		public static string LastActionURL = "";
		public static string LastPostData = "";
		public static IntPtr MainHandle = IntPtr.Zero;

		public static CookieContainerA cc = new CookieContainerA();

		private static string CachePath
		{
			get
			{
				return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Alvafen";
			}
		}

		// The cookie file is kept in a subfolder, so clearing the cache files leaves it.
		private static string CookieFolder
		{
			get
			{
				return CachePath + "\\Cookie";
			}
		}

		// What IE reads of this request.
		private MemoryStream Data = new MemoryStream();

		public void Start(string szUrl, IInternetProtocolSink pOIProtSink, IInternetBindInfo pOIBindInfo, uint grfPI, uint dwReserved)
		{
			try
			{
				// A file that the download settings turn off is answered with no data.
				string Ext = Path.GetExtension(new Uri(szUrl).AbsolutePath).ToLower();
				bool Skip = (!LoadImage && (Ext == ".jpg" || Ext == ".gif" || Ext == ".png"))
					|| (!LoadFlash && (Ext == ".swf" || Ext == ".flv"))
					|| (!LoadCSS && Ext == ".css")
					|| (!LoadJS && Ext == ".js");
				if(!Skip)
				{
					SendStatusText("Getting " + szUrl);
					string MimeType;
					byte[] Body = GetThroughProxy(szUrl, out MimeType);
					string CacheFile = CachePath + "\\" + Guid.NewGuid().ToString("N") + Ext;
					File.WriteAllBytes(CacheFile, Body);
					Data = new MemoryStream(Body);
					pOIProtSink.ReportProgress(BINDSTATUS_MIMETYPEAVAILABLE, MimeType);
					pOIProtSink.ReportProgress(BINDSTATUS_CACHEFILENAMEAVAILABLE, CacheFile);
				}
				pOIProtSink.ReportData(BSCF_FIRSTDATANOTIFICATION | BSCF_LASTDATANOTIFICATION | BSCF_DATAFULLYAVAILABLE, (uint)Data.Length, (uint)Data.Length);
				pOIProtSink.ReportResult(0, 0, null);
			}
			catch(Exception ex)
			{
				pOIProtSink.ReportResult(INET_E_DOWNLOAD_FAILURE, 0, ex.Message);
			}
		}

		// Fetches URL through the Alvafen proxy with the user agent and the cookie store's cookies;
		// the page's cookies go into the store.
		private static byte[] GetThroughProxy(string URL, out string MimeType)
		{
			HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(CurrentAlvafenProxy + "?url=" + HttpUtility.UrlEncode(URL));
			Request.UserAgent = UserAgent;
			string CookieStr = GetCookieStr(URL);
			if(!string.IsNullOrEmpty(CookieStr))
			{
				Request.Headers.Add("Cookie", CookieStr);
			}
			// The form data of the last post is sent once, to the page it was posted to.
			if(URL == LastActionURL && !string.IsNullOrEmpty(LastPostData))
			{
				byte[] PostBytes = PostEncoding.GetBytes(LastPostData);
				LastPostData = "";
				Request.Method = "POST";
				Request.ContentType = "application/x-www-form-urlencoded";
				using(Stream RequestStream = Request.GetRequestStream())
				{
					RequestStream.Write(PostBytes, 0, PostBytes.Length);
				}
			}
			HttpWebResponse Response;
			try
			{
				Response = (HttpWebResponse)Request.GetResponse();
			}
			catch(WebException ex)
			{
				// An error page of the site is still a page.
				if(ex.Response == null)
				{
					throw;
				}
				Response = (HttpWebResponse)ex.Response;
			}
			using(Response)
			{
				string SetCookie = Response.Headers["Set-Cookie"];
				if(!string.IsNullOrEmpty(SetCookie))
				{
					cc.SetCookies(new Uri(URL), SetCookie);
				}
				MimeType = Response.ContentType.Split(';')[0].Trim();
				MemoryStream Body = new MemoryStream();
				Response.GetResponseStream().CopyTo(Body);
				return Body.ToArray();
			}
		}

		public void Continue(ref PROTOCOLDATA pProtocolData)
		{
		}

		public void Abort(int hrReason, uint dwOptions)
		{
		}

		public void Terminate(uint dwOptions)
		{
		}

		public void Suspend()
		{
		}

		public void Resume()
		{
		}

		// S_OK while data is left, S_FALSE once all of it has been read.
		public uint Read(IntPtr pv, uint cb, out uint pcbRead)
		{
			byte[] Buffer = new byte[cb];
			pcbRead = (uint)Data.Read(Buffer, 0, (int)cb);
			Marshal.Copy(Buffer, 0, pv, (int)pcbRead);
			return Data.Position < Data.Length ? 0u : 1u;
		}

		public void Seek(long dlibMove, uint dwOrigin, out ulong plibNewPosition)
		{
			plibNewPosition = 0;
		}

		public void LockRequest(uint dwOptions)
		{
		}

		public void UnlockRequest()
		{
		}

		// Shows text in the main window's status bar (message WM_USER+1, see FormMain.DefWndProc).
		public static void SendStatusText(string Text)
		{
			IntPtr TextPtr = Marshal.StringToHGlobalAnsi(Text);
			try
			{
				SendMessage(MainHandle, 1025, IntPtr.Zero, TextPtr);
			}
			catch(Exception)
			{
			}
			finally
			{
				Marshal.FreeHGlobal(TextPtr);
			}
		}

		public static string GetCookieStr(string URL)
		{
			return cc.GetCookieHeader(new Uri(URL));
		}

		// The Uri a page's cookies are kept under: scheme, host, port and the path up to its last '/'.
		public static Uri GetCachePathUri(string URL)
		{
			Uri PageUri = new Uri(URL);
			string PagePath = PageUri.AbsolutePath;
			return new Uri(PageUri.GetLeftPart(UriPartial.Authority) + PagePath.Substring(0, PagePath.LastIndexOf('/') + 1));
		}

		public static void ClearCookieContainer()
		{
			cc = new CookieContainerA();
		}

		public static void SaveCookieToFile()
		{
			try
			{
				Directory.CreateDirectory(CookieFolder);
				using(FileStream fs = new FileStream(CookieFolder + "\\cookie.dat", FileMode.Create))
				{
					new BinaryFormatter().Serialize(fs, cc);
				}
			}
			catch(Exception)
			{
			}
		}

		public static void LoadCookieFromFile()
		{
			cc = new CookieContainerA();
			try
			{
				using(FileStream fs = new FileStream(CookieFolder + "\\cookie.dat", FileMode.Open))
				{
					cc = (CookieContainerA)new BinaryFormatter().Deserialize(fs);
				}
			}
			catch(Exception)
			{
			}
		}
	}
}
