using System;
using System.Text;
using System.Windows.Forms;
using SHDocVw;

namespace CydeRel
{
	public class WebBrowserA : System.Windows.Forms.WebBrowser
	{
		private delegate void NavigateDD(string URL);

		private DWebBrowserEvents2_Event axBrowser;

		// The encoding the tab's page is read and posted with; UTF-8 until a page or the menu says
		// otherwise.
		public Encoding WebEncoding = Encoding.UTF8;

		public event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
		public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
		// Raised when the page closes its own window.
		public event EventHandler Quit;

		// The ActiveX object's events are connected when the control attaches it; where no ActiveX
		// object exists, this is never called and the tab works without them.
		protected override void AttachInterfaces(object nativeActiveXObject)
		{
			base.AttachInterfaces(nativeActiveXObject);
			axBrowser = nativeActiveXObject as DWebBrowserEvents2_Event;
			if(axBrowser != null)
			{
				axBrowser.NewWindow3 += new DWebBrowserEvents2_NewWindow3EventHandler(axBrowser_NewWindow3);
				axBrowser.BeforeNavigate2 += new DWebBrowserEvents2_BeforeNavigate2EventHandler(axBrowser_BeforeNavigate2);
				axBrowser.WindowClosing += new DWebBrowserEvents2_WindowClosingEventHandler(axBrowser_WindowClosing);
			}
		}

		protected override void DetachInterfaces()
		{
			if(axBrowser != null)
			{
				axBrowser.NewWindow3 -= new DWebBrowserEvents2_NewWindow3EventHandler(axBrowser_NewWindow3);
				axBrowser.BeforeNavigate2 -= new DWebBrowserEvents2_BeforeNavigate2EventHandler(axBrowser_BeforeNavigate2);
				axBrowser.WindowClosing -= new DWebBrowserEvents2_WindowClosingEventHandler(axBrowser_WindowClosing);
				axBrowser = null;
			}
			base.DetachInterfaces();
		}

		private void axBrowser_NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
		{
			if(NewWindow3 != null)
			{
				NewWindow3(ref ppDisp, ref Cancel, dwFlags, bstrUrlContext, bstrUrl);
			}
		}

		private void axBrowser_BeforeNavigate2(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel)
		{
			if(BeforeNavigate2 != null)
			{
				BeforeNavigate2(pDisp, ref URL, ref Flags, ref TargetFrameName, ref PostData, ref Headers, ref Cancel);
			}
		}

		private void axBrowser_WindowClosing(bool IsChildWindow, ref bool Cancel)
		{
			// The window is left to the program, which closes the tab.
			Cancel = true;
			if(Quit != null)
			{
				Quit(this, EventArgs.Empty);
			}
		}

		// Navigates on the thread that owns the control; called from any thread.
		public void NavigateA(string URL)
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new NavigateDD(NavigateA), new object[]{URL});
			}
			else
			{
				this.Navigate(URL);
			}
		}
	}
}
