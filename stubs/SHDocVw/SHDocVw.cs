// Stand-in for SHDocVw, the interop assembly that Windows generates from Microsoft Internet
// Controls (shdocvw.dll), which no package registry serves. It holds only the types CydeRel uses:
// the events of the WebBrowser control's ActiveX object (DWebBrowserEvents2_Event), with the
// signatures IE raises them with. The interop's WebBrowser interface is left out: beside
// System.Windows.Forms.WebBrowser it would make FormMain's "WebBrowser" ambiguous. Nothing here
// browses; where no IE engine exists, no object of these types is ever handed out.
namespace SHDocVw
{
	public delegate void DWebBrowserEvents2_NewWindow3EventHandler(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl);

	public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel);

	public delegate void DWebBrowserEvents2_WindowClosingEventHandler(bool IsChildWindow, ref bool Cancel);

	public interface DWebBrowserEvents2_Event
	{
		event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
		event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
		event DWebBrowserEvents2_WindowClosingEventHandler WindowClosing;
	}
}
