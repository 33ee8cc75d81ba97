/*
 * Drives FormMain's Favorites menu, View Source and registration check through private fields and
 * methods reached by reflection. Modal dialogs are answered with Helpers.OnDialog, registered
 * before the click that opens them. Each test deletes the settings key first so the form starts
 * from defaults.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace CydeRel.Tests
{
	public class FormsTests
	{
		[Fact]
		public void FavoritesMenuComesFromTheFolderAndAddURLHereSavesThePage()
		{
			string Favorites = Path.Combine(Path.GetTempPath(), "CydeRelFavorites");
			if (Directory.Exists(Favorites))
			{
				Directory.Delete(Favorites, true);
			}
			Directory.CreateDirectory(Favorites + "/Links");
			// Each shortcut file holds an [InternetShortcut] section whose URL line gives the link
			// target.
			File.WriteAllText(Favorites + "/Home.url", "[InternetShortcut]\r\nURL=http://home.test/\r\n");
			File.WriteAllText(Favorites + "/Links/News.url", "[InternetShortcut]\r\nURL=http://news.test/\r\n");
			Helpers.DeleteSettings();
			using (FormMain Main = Helpers.StartFormMain())
			{
				// In place of Windows' Favorites folder, as ReadFavorites reads it.
				ToolStripMenuItem Menu = Helpers.Field<ToolStripMenuItem>(Main, "ToolStripMenuItemFavorites");
				Menu.DropDownItems.Clear();
				// FavoritesPath is set as well, so that Add URL here writes new shortcuts into the
				// temporary folder.
				typeof(FormMain).GetField("FavoritesPath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Main, Favorites);
				Helpers.Call(Main, "ReadFavoritesDisplayLinks", Menu, Favorites);

				// Each menu level starts with Add URL here and a separator with empty text.
				// Subfolders come before shortcuts, and each shortcut shows its file name without
				// .url.
				Assert.Equal(new[] { "Add URL here ...", "", "Links", "Home" }, Menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
				ToolStripMenuItem Links = (ToolStripMenuItem)Menu.DropDownItems[2];
				Assert.Equal(new[] { "Add URL here ...", "", "News" }, Links.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
				Assert.Equal("http://news.test/", Links.DropDownItems[2].ToolTipText);

				// Clicking a shortcut opens its URL in a new tab named after that URL.
				Menu.DropDownItems[3].PerformClick();
				Helpers.Pump(() => Helpers.Tabs(Main).TabCount == 2);
				Assert.Equal("http://home.test/", Helpers.Tabs(Main).TabPages[1].Text);

				Helpers.Field<ToolStripComboBoxA>(Main, "ToolStripComboBoxURL").Text = "http://added.test/page";
				string Title = null, Folder = null;
				// The answer must be registered before the click because the dialog is modal:
				// PerformClick returns only after the timer has answered the dialog and closed it.
				Helpers.OnDialog<FormAddFavorite>(Dialog =>
				{
					Title = Dialog.Title;
					Folder = Dialog.Folder;
					Helpers.Field<Button>(Dialog, "ButtonOK").PerformClick();
				});
				Links.DropDownItems[0].PerformClick();
				Assert.Equal("http://added.test/page", Title);
				Assert.Equal("Links", Folder);
				Assert.Equal("[InternetShortcut]\r\nURL=http://added.test/page\r\n", File.ReadAllText(Favorites + "/Links/http-added-test-page.url"));
				Assert.Equal("http://added.test/page", Links.DropDownItems[3].ToolTipText);
			}
		}

		[Fact]
		public void ViewSourceWithNoPageWarnsAndShowsAnEmptySource()
		{
			Helpers.DeleteSettings();
			using (FormMain Main = Helpers.StartFormMain())
			{
				Helpers.MessageBoxTexts.Clear();
				Helpers.Field<ToolStripMenuItem>(Main, "ToolStripMenuItemViewSource").PerformClick();
				// With no page navigated, the source is reported as null, yet the source window
				// still opens, empty.
				Assert.Equal(new[] { "* Null Source Code: Disabled or No Page Navigated!" }, Helpers.MessageBoxTexts);
				FormViewSource Source = Application.OpenForms.OfType<FormViewSource>().Single();
				TextBox Text = Helpers.Field<TextBox>(Source, "TextBoxSource");
				Assert.Equal("", Text.Text);
				Assert.True(Text.ReadOnly && Text.Multiline);
				Source.Close();
			}
		}

		[Fact]
		public void CheckRegRefusesEmptyMalformedAndWrongCodesAndAboutSaysUnregistered()
		{
			Helpers.DeleteSettings();
			using (Helpers.StartFormMain())
			{
			}
			// The first start above creates the settings key. Settings opens it writable, and an
			// invalid code is stored for the next start to check.
			Helpers.Settings().SetValue("RegName", "Tester");
			Helpers.Settings().SetValue("RegCode", "not-a-code");
			// K3 is forced on, so its turning false shows that the start checked the stored code
			// again.
			FormSetting.K3 = true;
			using (FormMain Main = Helpers.StartFormMain())
			{
				Assert.False(FormSetting.K3);
				string About = null;
				Helpers.OnDialog<FormAbout>(Dialog =>
				{
					About = Helpers.Field<Label>(Dialog, "LabelReg").Text;
					Dialog.Close();
				});
				Helpers.Field<ToolStripMenuItem>(Main, "ToolStripMenuItemAbout").PerformClick();
				Assert.Equal("This copy is unregistered.", About);
			}
			// ValidateRegCode refuses each of these: empty, null and the zero-filled code.
			Assert.False(FormReg.ValidateRegCode(""));
			Assert.False(FormReg.ValidateRegCode(null));
			Assert.False(FormReg.ValidateRegCode("0000-0000-0000-0000"));
		}
	}
}
