/*
 * Drives tab handling in FormMain: closing tabs by double-click and the undo list, tabs opened by
 * page popups and by the Sponsor item, URL completion in the address box, and the per-tab web
 * encoding. Protected handlers of the tab control, the URL box and the tab's browser are invoked
 * by reflection with made-up event arguments. Pump waits for tabs that open asynchronously.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace CydeRel.Tests
{
	public class TabTests
	{
		private static void DoubleClick(TabControl Tabs)
		{
			// A two-click left-button event at (10, 10) closes the selected tab, as the tests
			// below show.
			Helpers.Call(Tabs, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0));
		}

		[Fact]
		public void ClosedTabsGoToTheUndoListAndReopen()
		{
			Helpers.DeleteSettings();
			using (FormMain Main = Helpers.StartFormMain())
			{
				TabControl Tabs = Helpers.Tabs(Main);
				ToolStripComboBoxA URLBox = Helpers.Field<ToolStripComboBoxA>(Main, "ToolStripComboBoxURL");
				ToolStripSplitButton Undo = Helpers.Field<ToolStripSplitButton>(Main, "ToolStripSplitButtonUndo");
				Helpers.Field<ToolStripButton>(Main, "ToolStripButtonNew").PerformClick();
				Helpers.Pump(() => Tabs.TabCount == 2);
				Helpers.Field<ToolStripButton>(Main, "ToolStripButtonNew").PerformClick();
				Helpers.Pump(() => Tabs.TabCount == 3);
				// A new tab becomes the selected one, so index 2 is the second new tab.
				Assert.Equal(2, Tabs.SelectedIndex);

				// The undo entry records whatever address is in the URL box at the moment of
				// closing.
				URLBox.Text = "http://first.test/";
				WebBrowserA Closed = Helpers.SelectedBrowser(Main);
				DoubleClick(Tabs);
				Assert.True(Closed.IsDisposed);
				URLBox.Text = "http://closed.test/";
				DoubleClick(Tabs);
				Assert.Equal(1, Tabs.TabCount);
				Assert.True(Undo.Enabled);
				// closed.test, the tab closed last, sits at index 1 of the undo list.
				Assert.Equal("http://closed.test/", Undo.DropDownItems[1].ToolTipText);
				// Each press reopens the newest entry left.
				Undo.PerformButtonClick();
				Helpers.Pump(() => Tabs.TabCount == 2);
				Undo.PerformButtonClick();
				Helpers.Pump(() => Tabs.TabCount == 3);
				// Reopened tabs are appended, so closed.test lands at 1 and first.test at 2, and
				// the emptied list disables Undo.
				Assert.Equal("http://closed.test/", Tabs.TabPages[1].Text);
				Assert.Equal("http://first.test/", Tabs.TabPages[2].Text);
				Assert.False(Undo.Enabled);

				// The last tab is blanked, not closed; its page still goes to the list.
				Tabs.TabPages.RemoveAt(2);
				Tabs.TabPages.RemoveAt(1);
				URLBox.Text = "http://last.test/";
				DoubleClick(Tabs);
				Assert.Equal(1, Tabs.TabCount);
				// Closing the only tab navigates it to about:blank and still records last.test for
				// undo.
				Assert.Equal("about:blank", URLBox.Text);
				Assert.Equal("about:blank", Tabs.TabPages[0].Text);
				Undo.DropDownItems[0].PerformClick();
				Helpers.Pump(() => Tabs.TabCount == 2);
				Assert.Equal("http://last.test/", Tabs.TabPages[1].Text);
				// Reopening from a menu item removes that entry.
				Assert.Empty(Undo.DropDownItems);
			}
		}

		[Fact]
		public void PopupsAndSponsorOpenTabsAndAPageClosingItselfClosesItsTab()
		{
			Helpers.DeleteSettings();
			using (FormMain Main = Helpers.StartFormMain())
			{
				TabControl Tabs = Helpers.Tabs(Main);
				// What IE raises on the tab's ActiveX object when a page opens a window.
				object[] NewWindow = { null, false, 0u, "http://opener.test/", "http://popup.test/" };
				Helpers.Call(Helpers.SelectedBrowser(Main), "axBrowser_NewWindow3", NewWindow);
				// Cancel comes back true, and the popup URL opens in a new tab instead.
				Assert.True((bool)NewWindow[1]);
				Helpers.Pump(() => Tabs.TabCount == 2);
				Assert.Equal("http://popup.test/", Tabs.TabPages[1].Text);

				// The background tab that quits is closed, not the selected one.
				Tabs.SelectedIndex = 0;
				WebBrowserA Popup = (WebBrowserA)Tabs.TabPages[1].Controls[0];
				// The two flags are passed to the WindowClosing handler as given. The background
				// popup's tab is removed and its browser disposed, while tab 0 stays selected.
				object[] WindowClosing = { false, false };
				Helpers.Call(Popup, "axBrowser_WindowClosing", WindowClosing);
				Assert.Equal(1, Tabs.TabCount);
				Assert.Equal("about:blank", Tabs.TabPages[0].Text);
				Assert.True(Popup.IsDisposed);

				Helpers.Field<ToolStripMenuItem>(Main, "ToolStripMenuItemSponsor").PerformClick();
				Helpers.Pump(() => Tabs.TabCount == 2);
				// The Sponsor item opens a new tab at a fixed https address.
				Assert.StartsWith("https://www.paypal.com/", Tabs.TabPages[1].Text);
			}
		}

		[Fact]
		public void EnterCompletesTheURLAndKeepsItInTheHistory()
		{
			Helpers.DeleteSettings();
			using (FormMain Main = Helpers.StartFormMain())
			{
				ToolStripComboBoxA URLBox = Helpers.Field<ToolStripComboBoxA>(Main, "ToolStripComboBoxURL");
				URLBox.Text = "example";
				Helpers.Call(URLBox, "OnKeyDown", new KeyEventArgs(Keys.Return));
				Assert.Equal("http://example", URLBox.Text);

				URLBox.Text = "example";
				Helpers.Call(URLBox, "OnKeyDown", new KeyEventArgs(Keys.Return | Keys.Control));
				Assert.Equal("http://www.example.com", URLBox.Text);
				Assert.Equal(new object[] { "http://example", "http://www.example.com" }, URLBox.Items.Cast<object>());
			}
		}

		[Fact]
		public void WebEncodingMenuSetsTheTabsEncoding()
		{
			Helpers.DeleteSettings();
			using (FormMain Main = Helpers.StartFormMain())
			{
				// A new tab starts with UTF-8, and the encoding menu item changes the selected
				// tab's WebEncoding.
				Assert.Equal(Encoding.UTF8, Helpers.SelectedBrowser(Main).WebEncoding);
				Helpers.Field<ToolStripMenuItem>(Main, "MenuItemWebEncodingGB2312").PerformClick();
				Assert.Equal(Encoding.GetEncoding("GB2312"), Helpers.SelectedBrowser(Main).WebEncoding);
			}
		}
	}
}
