/*
 * Runs a tabbed web browser window in which each tab holds one WebBrowserA. AddTabBrowser starts
 * an STA thread that waits for the form's handle and then posts CreateBrowserNavigate back to the
 * UI thread with BeginInvoke. Settings live under the HKCU key Software\Alvafen\Explorer:
 * InitSetting writes defaults on first run, and otherwise ReadSetting copies them into
 * AlvafenProtocol's static fields and fills the two proxy drop-downs, whose click handlers write
 * choices back to the same key. Browser events keep the URL box, tab captions, Back/Forward
 * buttons and status bar in step, and most UI helpers check InvokeRequired and re-enter themselves
 * through Invoke so worker threads can call them. Favorites are .url files read from the user's
 * Favorites folder, closed tabs feed an Undo drop-down, and page cookies are copied into
 * AlvafenProtocol's container after a top-level document completes and saved to file on closing.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net;
using System.Web;
using System.Security.AccessControl;
using System.Threading;
using SHDocVw;
using Microsoft.Win32;

namespace CydeRel
{
	public partial class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;



		private System.Windows.Forms.MenuStrip MenuStripMain;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFile;
		private System.Windows.Forms.StatusStrip StatusStripMain;
		private System.Windows.Forms.ToolStrip ToolStripMain;
		private System.Windows.Forms.ToolStrip ToolStripURL;
		private System.Windows.Forms.TabControl TabMain;
		private System.Windows.Forms.ToolStripLabel ToolStripLabelURL;
		private ToolStripComboBoxA ToolStripComboBoxURL;
		private System.Windows.Forms.ToolStripButton ToolStripButtonGo;
		private System.Windows.Forms.ToolStripButton ToolStripButtonNew;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton ToolStripButtonBack;
		private System.Windows.Forms.ToolStripButton ToolStripButtonForward;
		private System.Windows.Forms.ToolStripButton ToolStripButtonStop;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFavorites;
		private System.Windows.Forms.ToolStripButton ToolStripButtonRefresh;
		private System.Windows.Forms.ToolStripStatusLabel ToolStripStatusText;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExit;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPrintPreview;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPrint;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPageSetup;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveAs;

		/// <summary>
		/// Root of the user's Favorites folder, set by ReadFavorites; favorites saved to the
		/// "Favorites" folder go here, and any other folder is a subfolder of it.
		/// </summary>
		private string FavoritesPath = "";
		


		private System.Windows.Forms.ToolStripButton ToolStripButtonHome;


		/// <summary>
		/// URL of the most recently closed tab that was not an about: page, set in
		/// TabMain_MouseDoubleClick.
		/// </summary>
		private string LastClosedURL = "about:blank";
		private System.Windows.Forms.ToolStripButton ToolStripButtonTest;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOption;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAlvafenOption;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemInternet;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripSplitButton ToolStripSplitButtonUndo;
		private ToolStripSplitButtonA ToolStripSplitButtonProxy;
		private ToolStripSplitButtonA ToolStripSplitButtonAlvafenProxy;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemNoProxy;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemNoAlvafenProxy;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemView;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCookie;

		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelp;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAbout;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemWebEncoding;
		private System.Windows.Forms.ToolStripMenuItem MenuItemWebEncodingUTF8;
		private System.Windows.Forms.ToolStripMenuItem MenuItemWebEncodingUTF16;
		private System.Windows.Forms.ToolStripMenuItem MenuItemWebEncodingISO8859;
		private System.Windows.Forms.ToolStripMenuItem MenuItemWebEncodingGB2312;
		private System.Windows.Forms.ToolStripMenuItem MenuItemWebEncodingBIG5;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemViewSource;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTools;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemClearCookie;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemClearAlvafenCache;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOpenCacheDir;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSyncCookie;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSponsor;

		/// <summary>
		/// When true, the next tab added by AddTabpage is selected and the flag is cleared. Only
		/// the New button sets it, so tabs opened from links, favorites or Undo are added in the
		/// background.
		/// </summary>
		private bool ActivateTab;

		public FormMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// AddTabBrowser only starts a thread; that thread polls IsHandleCreated, which becomes
			// true at the latest when this.Handle is read at the end of this constructor, so the
			// tab itself appears later.
			AddTabBrowser("about:blank");

			ReadFavorites();
			InitSetting();
			ToolStripComboBoxURL.Focus();
			// Pairs with SaveCookieToFile in FormMain_FormClosing, which writes the cookie store
			// back.
			AlvafenProtocol.LoadCookieFromFile();

			CheckReg();

			// The window handle is handed to AlvafenProtocol last, once the form and its settings
			// are fully set up.
			AlvafenProtocol.MainHandle = this.Handle;
		}

		/// <summary>
		/// Ensures the local cache folder and the settings key exist. On first run it writes
		/// defaults and does not call ReadSetting, so AlvafenProtocol keeps its starting values and
		/// the proxy drop-downs hold only their designer items; on later runs ReadSetting loads
		/// everything. Any exception, including a failed folder or key creation, is swallowed.
		/// </summary>
		private void InitSetting()
		{
			try
			{
				// This LocalApplicationData\Alvafen folder is the same one the Tools menu clears
				// and opens.
				if(!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Alvafen"))
				{
					Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Alvafen");
				}

					RegistryKey rk;
					// OpenSubKey returns null when the key does not exist, which is what selects
					// the first-run branch.
					rk = Registry.CurrentUser.OpenSubKey("Software\\Alvafen\\Explorer",true);
					if(rk==null)
					{
						rk = Registry.CurrentUser.CreateSubKey("Software\\Alvafen\\Explorer");
						// A bool passed to SetValue is stored as its text, "False" or "True".
						// ReadSetting reads every flag with Convert.ToBoolean, which accepts both
						// this text and the 0/1 integers the proxy item handlers write.
						rk.SetValue("UseProxy",false);
						rk.SetValue("ProxyList","");
						rk.SetValue("CurrentProxy","");

						rk.SetValue("UseAlvafenProxy", false);
						rk.SetValue("AlvafenProxyList", "");
						rk.SetValue("CurrentAlvafenProxy", "");

						rk.SetValue("LoadImage", true);
						rk.SetValue("LoadFlash", true);
						rk.SetValue("LoadCSS", true);
						rk.SetValue("LoadJS", true);
						// This first-run agent differs from the fallback ReadSetting uses when the
						// stored value is empty.
						rk.SetValue("UserAgent", "Mozilla/4.0");
					}
					else
					{
						ReadSetting();
					}

					rk.Close();
				}
				catch(Exception ex)
				{

				}

		}

		/// <summary>
		/// Sets FormSetting.K3 to whether FormReg.ValidateRegCode accepts the stored RegCode, and
		/// stores RegName only when it does. If the key cannot be opened, rk is null, the first
		/// GetValue throws, and the empty catch leaves K3 and RegName as they were.
		/// </summary>
		private void CheckReg()
		{
			try
			{
				RegistryKey rk;
				rk = Registry.CurrentUser.OpenSubKey("Software\\Alvafen\\Explorer",false);
				string rg =(string) rk.GetValue("RegName");
				string rc = (string) rk.GetValue("RegCode");

				if(FormReg.ValidateRegCode(rc))
				{
					FormSetting.K3 = true;
					FormSetting.RegName = rg;
				}
				else
				{
					FormSetting.K3 = false;
				}
				rk.Close();
			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// Copies the stored proxy, Alvafen proxy, content flags and user agent into
		/// AlvafenProtocol and appends one drop-down item per well-formed proxy entry. It only
		/// appends, so callers must first strip earlier entries, as RefreshProxyList does. An
		/// exception stops loading partway and is swallowed, leaving later settings at their
		/// previous values.
		/// </summary>
		private void ReadSetting()
		{
			try
			{

				RegistryKey rk;
				rk = Registry.CurrentUser.OpenSubKey("Software\\Alvafen\\Explorer",false);
				// The system proxy counts as on only when UseProxy is set and a current proxy is
				// named; otherwise RefreshIESettings gets an empty string.
				AlvafenProtocol.UseProxy = Convert.ToBoolean( rk.GetValue("UseProxy"));
				AlvafenProtocol.CurrentProxy = (string) rk.GetValue("CurrentProxy");
				if(AlvafenProtocol.UseProxy&&!string.IsNullOrEmpty(AlvafenProtocol.CurrentProxy))
				{
					ToolStripSplitButtonProxy.Checked = true;
					FormSetting.RefreshIESettings(AlvafenProtocol.CurrentProxy);
				}
				else
				{
					FormSetting.RefreshIESettings("");
				}
				string proxylist = (string)rk.GetValue("ProxyList");
				if(!string.IsNullOrEmpty(proxylist))
				{
					// Entries are separated by '|', each as "display name^server":
					// "Office^hostA:8080|Home^hostB:3128" gives two items, Office and Home, each
					// with its server as tooltip. An entry without '^' has one part and is
					// skipped, and parts after a second '^' are ignored.
					string[] ProxyArr = proxylist.Split('|');
					foreach(string p in ProxyArr)
					{
						string[] p2 = p.Split('^');
						if(p2.Length>=2)
						{
							string DisplayName = p2[0];
							string ProxyServer = p2[1];
							ToolStripMenuItem Proxytsmi;
							Proxytsmi = ToolStripSplitButtonProxy.DropDownItems.Add(DisplayName) as ToolStripMenuItem;
							// The tooltip carries the raw server string, which
							// ProxyStripItem_Click later reads back as the proxy to use.
							Proxytsmi.ToolTipText = ProxyServer;
							// An exact string match with CurrentProxy decides which item starts
							// checked; if the same server appears twice, both are checked.
							if(ProxyServer == AlvafenProtocol.CurrentProxy)
							{
								Proxytsmi.Checked = true;
							}
							Proxytsmi.Click += new System.EventHandler(ProxyStripItem_Click);
						}
					}
				}

				AlvafenProtocol.UseAlvafenProxy = Convert.ToBoolean(rk.GetValue("UseAlvafenProxy"));
				AlvafenProtocol.CurrentAlvafenProxy = (string)rk.GetValue("CurrentAlvafenProxy");
				// This branch has no else: a stored off state does not call
				// UnRegisterTempProtocol, unlike the system proxy, which is reset to an empty
				// string above.
				if (AlvafenProtocol.UseAlvafenProxy && !string.IsNullOrEmpty(AlvafenProtocol.CurrentAlvafenProxy))
				{
					ToolStripSplitButtonAlvafenProxy.Checked = true;
					RegTempAPP.RegisterTempProtocol();
				}

				string alvafenlist = (string) rk.GetValue("AlvafenProxyList");
				if (!string.IsNullOrEmpty(alvafenlist))
				{
					// Uses the same '|' and "name^server" format as ProxyList, but the items are
					// wired to AlvafenProxyStripItem_Click.
					string[] ProxyArr = alvafenlist.Split('|');
					foreach(string p in ProxyArr)
					{
						string[] p2 = p.Split('^');
						if(p2.Length>=2)
						{
							string DisplayName = p2[0];
							string ProxyServer = p2[1];
							ToolStripMenuItem Proxytsmi;
							Proxytsmi = ToolStripSplitButtonAlvafenProxy.DropDownItems.Add(DisplayName) as ToolStripMenuItem;
							Proxytsmi.ToolTipText = ProxyServer;
							if (ProxyServer == AlvafenProtocol.CurrentAlvafenProxy)
							{
								Proxytsmi.Checked = true;
							}
							Proxytsmi.Click += new System.EventHandler(AlvafenProxyStripItem_Click);
						}
					}
				}
				

				// Convert.ToBoolean(null) is false, so a missing flag value turns that content
				// type off.
				AlvafenProtocol.LoadImage = Convert.ToBoolean(rk.GetValue("LoadImage"));
				AlvafenProtocol.LoadFlash = Convert.ToBoolean(rk.GetValue("LoadFlash"));
				AlvafenProtocol.LoadCSS = Convert.ToBoolean(rk.GetValue("LoadCSS"));
				AlvafenProtocol.LoadJS = Convert.ToBoolean(rk.GetValue("LoadJS"));
				AlvafenProtocol.UserAgent = (string)rk.GetValue("UserAgent");
				// An empty or missing UserAgent falls back to this fixed string rather than to the
				// first-run default.
				if (string.IsNullOrEmpty(AlvafenProtocol.UserAgent))
				{
					AlvafenProtocol.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows CE; IEMobile 7.11)";
				}
				rk.Close();

			}
			catch(Exception ex)
			{
			}

		}

		/// <summary>
		/// Leaves the clicked item as the only checked entry, stores its tooltip as
		/// CurrentAlvafenProxy both in AlvafenProtocol and in the registry, and sets
		/// UseAlvafenProxy and the protocol registration to match. The key is opened with no null
		/// check, so this relies on InitSetting having created it.
		/// </summary>
		private void AlvafenProxyStripItem_Click(Object sender, EventArgs e)
		{
			//选中，取消选中
			RegistryKey rk;
			rk = Registry.CurrentUser.OpenSubKey("Software\\Alvafen\\Explorer",true);


			// Every check is cleared first so exactly one entry is left checked after the click.
			foreach(ToolStripMenuItem tsmi in this.ToolStripSplitButtonAlvafenProxy.DropDownItems)
			{
				tsmi.Checked = false;
			}
			((ToolStripMenuItem)sender).Checked  = true;
			
			AlvafenProtocol.CurrentAlvafenProxy = ((ToolStripMenuItem)sender).ToolTipText;
			// The "No Alvafen Proxy" item has an empty tooltip, which is what switches the
			// Alvafen proxy off and unregisters the handler.
			rk.SetValue("CurrentAlvafenProxy",string.IsNullOrEmpty(AlvafenProtocol.CurrentAlvafenProxy)?"":AlvafenProtocol.CurrentAlvafenProxy);
			if (string.IsNullOrEmpty(AlvafenProtocol.CurrentAlvafenProxy))
			{
				ToolStripSplitButtonAlvafenProxy.Checked = false;

					AlvafenProtocol.UseAlvafenProxy = false;
					// Stored here as an integer 0 or 1, whereas the split-button handler stores a
					// bool; ReadSetting's Convert.ToBoolean handles both forms.
					rk.SetValue("UseAlvafenProxy", 0);
					RegTempAPP.UnRegisterTempProtocol();
				
			}
			else
			{
				ToolStripSplitButtonAlvafenProxy.Checked = true;
				
					AlvafenProtocol.UseAlvafenProxy = true;
					rk.SetValue("UseAlvafenProxy", 1);
					RegTempAPP.RegisterTempProtocol();
				
			}
			rk.Close();

		}

		/// <summary>
		/// Mirrors AlvafenProxyStripItem_Click for the system proxy: the clicked item's tooltip
		/// becomes CurrentProxy, and the No Proxy item, which has no tooltip, turns UseProxy off
		/// and passes an empty string to RefreshIESettings.
		/// </summary>
		private void ProxyStripItem_Click(Object sender, EventArgs e)
		{
			//选中，取消选中
			RegistryKey rk;
			rk = Registry.CurrentUser.OpenSubKey("Software\\Alvafen\\Explorer",true);
			foreach(ToolStripMenuItem tsmi in this.ToolStripSplitButtonProxy.DropDownItems)
			{
				tsmi.Checked = false;
			}
			((ToolStripMenuItem)sender).Checked  = true;
			
			AlvafenProtocol.CurrentProxy = ((ToolStripMenuItem)sender).ToolTipText;
			rk.SetValue("CurrentProxy",string.IsNullOrEmpty(AlvafenProtocol.CurrentProxy)?"":AlvafenProtocol.CurrentProxy);

			if(string.IsNullOrEmpty(AlvafenProtocol.CurrentProxy))
			{
				ToolStripSplitButtonProxy.Checked = false;
				AlvafenProtocol.UseProxy = false;
				rk.SetValue("UseProxy",0);
				FormSetting.RefreshIESettings("");
			}
			else
			{
				ToolStripSplitButtonProxy.Checked = true;
				AlvafenProtocol.UseProxy = true;
				rk.SetValue("UseProxy", 1);
				FormSetting.RefreshIESettings(AlvafenProtocol.CurrentProxy);
			}
			rk.Close();
		}

		/// <summary>
		/// An exception anywhere in the recursive walk is shown in a message box and leaves the
		/// menu partly built.
		/// </summary>
		private void ReadFavorites()
		{
			try
			{
				FavoritesPath = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
				ReadFavoritesDisplayLinks(ref ToolStripMenuItemFavorites,FavoritesPath);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
			}
		}

		/// <summary>
		/// Recursively fills a menu with an "Add URL here" item, a separator, one submenu per
		/// subfolder (built depth first, with the folder's full path as tooltip) and then one item
		/// per .url file in that folder. The tooltip path is how Add2Fav_Click later finds the
		/// target folder; the top Favorites menu has no tooltip.
		/// </summary>
		private void ReadFavoritesDisplayLinks(ref ToolStripMenuItem TempMenuItem, string FavPath)
		{
			// Each level gets its own add item, so Add2Fav_Click can use that item's OwnerItem to
			// find the folder menu it sits in.
			ToolStripItem AddFavItem = TempMenuItem.DropDownItems.Add("Add URL here ...");
			AddFavItem.Click += new EventHandler(Add2Fav_Click);

			TempMenuItem.DropDownItems.Add(new ToolStripSeparator());

			string[] FolderArr = Directory.GetDirectories(FavPath);
			foreach(string Folder in FolderArr)
			{
				string Dir = Path.GetFileName(Folder);
				ToolStripMenuItem InnerFavoritesItem = new ToolStripMenuItem(Dir);
				InnerFavoritesItem.Image = CydeRel.Properties.Resources.folder;
				InnerFavoritesItem.ToolTipText = Folder;
				TempMenuItem.DropDownItems.Add(InnerFavoritesItem);
				ReadFavoritesDisplayLinks(ref InnerFavoritesItem,Folder);
			}

			string[] FileArr = Directory.GetFiles(FavPath, "*.url", SearchOption.TopDirectoryOnly);
			foreach(string FileA in FileArr)
			{
				// Each line is checked for a leading "URL="; the last such line wins, and a file
				// with none gives an empty URL. For "URL=about:blank", Substring(4) yields
				// "about:blank".
				string[] LineArr = File.ReadAllLines(FileA);
				string URL = "";
				foreach(string LineA in LineArr)
				{
					if(LineA.IndexOf("URL=")==0)
					{
						URL = LineA.Substring(4);
					}
				}
			
				// The menu text is the file name without its extension, so a shortcut saved as
				// News.url shows as News.
				string FileName = Path.GetFileNameWithoutExtension(FileA);
				AddItem2Favorites(ref TempMenuItem, FileName, URL);
			}
		}

		//Add to Favorites
		private void Add2Fav_Click(Object sender, EventArgs e)
		{
			// The sender is an "Add URL here" item; its OwnerItem is the folder menu it was added
			// to, whose tooltip holds that folder's path, or nothing for the top Favorites menu.
			ToolStripMenuItem tsmi = (ToolStripMenuItem)((ToolStripItem)sender).OwnerItem;
			
			string URL = GetCurrentURL();
			string Title = CurrentBrowser.DocumentTitle;
			if(string.IsNullOrEmpty(Title))
			{
				Title = URL;
			}
			// This folder is only a default: when the dialog returns OK, the folder is rebuilt
			// from the dialog's Folder answer.
			string FavoritesFolder = tsmi.ToolTipText;
			if(string.IsNullOrEmpty(FavoritesFolder))
			{
				FavoritesFolder = FavoritesPath;
			}
			// '&' is removed because mnemonic markers such as the one in "F&avorites" are part of
			// the menu's Text.
			FormAddFavorite faf = new FormAddFavorite(FavoritesPath, tsmi.Text.Replace("&",""), Title);
			if(faf.ShowDialog() == DialogResult.OK)
			{
				Title = faf.Title;
				string Folder = faf.Folder;
				// The dialog reports the top level as "Favorites"; any other answer is treated as
				// a subfolder name under FavoritesPath.
				if(Folder=="Favorites")
				{
					FavoritesFolder = FavoritesPath;
				}
				else
				{
					FavoritesFolder = FavoritesPath + "\\" + Folder;
				}
			
				// Each run of non-word characters becomes one dash, so the title "My Page: Home"
				// is saved as My-Page-Home.url.
				Regex r = new Regex("[\\W]+", RegexOptions.Multiline|RegexOptions.Singleline);
				string FilePath = FavoritesFolder + "\\" + r.Replace(Title,"-") + ".url";
				string TempFileContent = "[InternetShortcut]\r\nURL=" + URL + "\r\n";
				// AppendAllText creates the file, or appends a second [InternetShortcut] block if
				// a favorite with the same cleaned title exists; ReadFavoritesDisplayLinks then
				// uses that file's last URL= line.
				File.AppendAllText(FilePath,TempFileContent);
				// The item is added to the clicked folder's menu directly, without rereading the
				// disk.
				AddItem2Favorites(ref tsmi, Title, URL);
			}
			faf.Dispose();
		}

		/// <summary>
		/// Titles longer than 25 characters are cut to 23 characters plus "...", so a 30-character
		/// title shows as 26 characters. The full URL stays in the tooltip, which FavItem_Click
		/// opens.
		/// </summary>
		private void AddItem2Favorites(ref ToolStripMenuItem TempMenuItem, string Title, string URL)
		{
			if(Title.Length>25)
			{
				Title = Title.Substring(0,23) + "...";
			}
			ToolStripItem FavItem = TempMenuItem.DropDownItems.Add(Title);
			FavItem.Image = CydeRel.Properties.Resources.ie;
			FavItem.ToolTipText = URL;
			FavItem.Click += new EventHandler(FavItem_Click);
		}

		private void FavItem_Click(Object sender, EventArgs e)
		{
			ToolStripItem CurrentToolStripItem = (ToolStripItem)sender;
			// DoEvents processes pending UI messages before the tooltip is read and the new tab is
			// queued.
			Application.DoEvents();
			
			string URL;
			URL = GetToolTipText(CurrentToolStripItem);
			AddTabBrowser(URL);
		}

		/// <summary>
		/// Reads the item's tooltip on the UI thread, going through Invoke when called from another
		/// thread; callers use the result as the URL to open.
		/// </summary>
		private string GetToolTipText(ToolStripItem CurrentToolStripItem)
		{
			if (MenuStripMain.InvokeRequired)
			{
				GetTipdd getTipText = new GetTipdd(GetToolTipText);
				return (string)this.Invoke(getTipText, new object[]{CurrentToolStripItem});
			}
			else
			{
				return CurrentToolStripItem.ToolTipText;
			}
		}

		private void ToolStripURL_SizeChanged(object sender, System.EventArgs e)
		{
			// Leaves 70 pixels for the URL label and the Go button so that the combo box fills the
			// rest of the strip.
			ToolStripComboBoxURL.Width = ToolStripURL.Width - 70;
		}

		private WebBrowserA CurrentBrowser
		{
			get
			{
				return GetCurrentBrowser();
			}
		}

		/// <summary>
		/// Returns the first control on the selected tab's page, where CreateBrowserNavigate puts
		/// the browser. Called from a worker thread, it runs itself through Invoke; with no
		/// selected tab, SelectedTab is null and the call throws.
		/// </summary>
		private WebBrowserA GetCurrentBrowser()
		{
			if(TabMain.InvokeRequired)
			{
				GetCurrentBrowserDD gba = new GetCurrentBrowserDD(GetCurrentBrowser);
				return (WebBrowserA)this.Invoke(gba);
			}
			else
			{
				return TabMain.SelectedTab.Controls[0] as WebBrowserA;
			}
		}

		//新窗口在新Tab中打开
		private void axBrowser_NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
		{
			try
			{
				// Any URL containing "http" anywhere, not only at the start, is opened in a new
				// tab of this window and the popup is cancelled; other URLs get the browser's
				// default handling.
				if(bstrUrl.IndexOf("http")>=0)
				{
					Cancel = true;
					AddTabBrowser(bstrUrl);
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		//网页打开之前
		private void axBrowser_BeforeNavigate2(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel)
		{
			try
			{
				// Only while the Alvafen proxy is on does this copy the selected tab's encoding
				// and, for a POST, the target URL and body into AlvafenProtocol.
				if(AlvafenProtocol.UseAlvafenProxy)
				{
					AlvafenProtocol.PostEncoding = CurrentBrowser.WebEncoding;
					if(PostData!=null)
					{
						AlvafenProtocol.LastActionURL = URL as string;
						byte[] PostBytes = PostData as byte[];
						// The post bytes are decoded as ASCII and the final character is dropped,
						// so "a=1&b=2" followed by one extra byte becomes "a=1&b=2". An empty byte
						// array makes Substring throw, and the catch shows the error.
						string PostBody = Encoding.ASCII.GetString(PostBytes);
						AlvafenProtocol.LastPostData = PostBody.Substring(0,PostBody.Length - 1);
					}
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
			}
		}

		//网页导航完成之后 - 每当网页浏览器壳加载完集合中的文档时，Navigated 事件便会发生。如果文档集包含了多个文档，则这个可能发生多次
		private void WebBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
		{
			try
			{
				WebBrowserA currentBrowser = sender as WebBrowserA;
				string URL0 = currentBrowser.Url.ToString();
				// Navigated also fires for frames; only the event whose URL equals the browser's
				// own top-level URL is handled.
				if(URL0 != e.Url.ToString())
				{
					return;
				}

				try
				{
					// The page's declared charset sets WebEncoding, and about: pages and pages
					// with no charset get UTF-8. An unknown charset name makes GetEncoding throw,
					// and the inner catch keeps the previous encoding.
					string docEncoding = currentBrowser.Document.Encoding;
					if(string.IsNullOrEmpty(docEncoding))
					{
						currentBrowser.WebEncoding = Encoding.UTF8;
					}
					else
					{
						if(URL0.IndexOf("about:")==0)
						{
							currentBrowser.WebEncoding = Encoding.UTF8;
						}
						else
						{
							currentBrowser.WebEncoding = Encoding.GetEncoding(docEncoding);
						}
					}
				}
				catch
				{
				}
				// Back and Forward are refreshed only once the browser reports Complete.
				if(currentBrowser.ReadyState != WebBrowserReadyState.Complete)
				{
					return;
				}
				EnableToolStripButtonBack(currentBrowser.CanGoBack);
				EnableToolStripButtonForward(currentBrowser.CanGoForward);
				
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Copies the page's document.cookie pairs into AlvafenProtocol.cc under the URI that
		/// GetCachePathUri returns for the page. A name already in the container's cookie string
		/// for this URL is skipped, so those cookies keep their values. Any exception, such as a
		/// null Url or Document, is swallowed.
		/// </summary>
		private void SyncCookieToCC(WebBrowser WebBrowser1)
		{
			try
			{
				string URL0 = WebBrowser1.Url.ToString();
				string documentCookie = WebBrowser1.Document.Cookie;
				if (!string.IsNullOrEmpty(documentCookie))
				{
					string cookieContainerStr = AlvafenProtocol.GetCookieStr(URL0);
					string[] CookieArr = documentCookie.Split(';');
					Uri CCU = AlvafenProtocol.GetCachePathUri(URL0);
					foreach (string cookieA in CookieArr)
					{
						string[] cookieAKeyValue = cookieA.Split('=');
						string CookieKey = cookieAKeyValue[0].Trim();
						//有server-set-cookie的cookieContainer中不再次添加
						if (("; " + cookieContainerStr).IndexOf("; " + CookieKey + "=") < 0)
						{
							string CookieValue = "";
							if (cookieAKeyValue.Length > 1)
							{
								// The value is rejoined from every piece after the first '=':
								// "tok=a=b" splits into tok, a and b and gives the value "a=b". A
								// pair with no '=' gets an empty value.
								for (int i = 1; i < cookieAKeyValue.Length; i++)
								{
									if (!string.IsNullOrEmpty(CookieValue))
									{
										CookieValue = CookieValue + "=";
									}
									CookieValue = CookieValue + cookieAKeyValue[i];
								}
							}
							// The value goes into the cookie container as the page holds it.
							Cookie ck = new Cookie(CookieKey, CookieValue);
							AlvafenProtocol.cc.AddCookie(CCU, ck);
						}
					}

				}
			}
			catch (Exception ex)
			{
			}
		}

		//网页加载完成之后 - 当网页浏览器壳加载当前文档之后，它会激发 DocumentCompleted 事件
		private void WebBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			try
			{

				WebBrowserA currentBrowser = sender as WebBrowserA;
				string URL0 = currentBrowser.Url.ToString();
				// Uses the same top-level filter as WebBrowser1_Navigated, so completed frames
				// neither attach the error handler nor resync cookies.
				if(URL0 != e.Url.ToString())
				{
					return;
				}
				// Script errors in this document are routed to Window_Error.
				currentBrowser.Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error);
				SyncCookieToCC(currentBrowser);
				
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Setting Handled tells the browser the host has dealt with the script error, so the
		/// browser shows no error dialog of its own.
		/// </summary>
		private void Window_Error(object sender, HtmlElementErrorEventArgs e)
		{
			e.Handled = true;
		}

		//状态行更改之后
		private void WebBrowser1_StatusTextChanged(object sender, EventArgs e)
		{
			// DoEvents processes pending messages before the browser's status text is read and
			// passed to DisplayStatusText.
			Application.DoEvents();
			
			string StatusText = ((WebBrowser)sender).StatusText;
			
			DisplayStatusText(StatusText);
		}

		/// <summary>
		/// Takes an Object so it can be bound to DelegateString when re-invoked, then casts back to
		/// string. '&amp;' is doubled so the status label shows it literally rather than as a
		/// mnemonic marker.
		/// </summary>
		public void DisplayStatusText(Object StatusText)
		{
			if(StatusStripMain.InvokeRequired)
			{
				DelegateString DisplayStatus = new DelegateString(DisplayStatusText);
				this.Invoke(DisplayStatus, new object[]{StatusText});
			}
			else
			{
				ToolStripStatusText.Text = (StatusText as string).Replace("&","&&");
				StatusStripMain.Refresh();
			}
		}

		/// <summary>
		/// Every navigated URL is appended to the URL box's drop-down list, so repeated visits add
		/// repeated entries.
		/// </summary>
		public void AddNavigatedURLHistory(string URL)
		{
			if(this.ToolStripURL.InvokeRequired)
			{
				DelegateString AddHistory = new DelegateString(AddNavigatedURLHistory);
				this.Invoke(AddHistory,new object[]{URL});
				return;
			}
			else
			{
				this.ToolStripComboBoxURL.Items.Add(URL);
				return;
			}
		}
		delegate void AddTabdd(TabPage tab);
		//Add Tab
		private void ToolStripButtonNew_Click(object sender, System.EventArgs e)
		{
			// Set before the tab is queued so that AddTabpage selects this tab when it is added.
			ActivateTab = true;
			AddTabBrowser("about:blank");
		}

		/// <summary>
		/// Starts one short-lived STA thread per request. The thread only waits for the form handle
		/// and posts CreateBrowserNavigate, so the browser control is created on the UI thread.
		/// This returns before the tab exists.
		/// </summary>
		public void AddTabBrowser(string URL)
		{
			Thread thread = new Thread(new ParameterizedThreadStart(DelegateCreateNavigate));
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start(URL);

		}
		delegate void DelegateString(string s);

		/// <summary>
		/// Polls every 100 ms until the form's handle exists, because BeginInvoke needs a handle to
		/// post to, then queues the tab creation without waiting for it.
		/// </summary>
		private void DelegateCreateNavigate(Object URL)
		{
			DelegateString CreateNavigate = CreateBrowserNavigate;
            while (!this.IsHandleCreated)
            {
                //等待窗体的句柄被创建
                Thread.Sleep(100);
            }
			BeginInvoke(CreateNavigate, new object[] { URL });
			
		}

		//新建Tab并打开URL
		private void CreateBrowserNavigate(string URL)
		{
			// The caption starts as the URL and is replaced by a shortened title in
			// WebBrowser1_DocumentTitleChanged.
			TabPage NewPage = new TabPage(URL);
			WebBrowserA WebBrowser1 = new WebBrowserA();
			WebBrowser1.Dock = DockStyle.Fill;
			// The handlers are attached before Navigate so that the first page's events reach
			// them.
			WebBrowser1.Navigated += new WebBrowserNavigatedEventHandler(WebBrowser1_Navigated);
			WebBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(WebBrowser1_DocumentCompleted);
			WebBrowser1.StatusTextChanged += new EventHandler(WebBrowser1_StatusTextChanged);
			WebBrowser1.DocumentTitleChanged += new EventHandler(WebBrowser1_DocumentTitleChanged);
			WebBrowser1.Quit += new EventHandler(WebBrowser1_Quit);
			WebBrowser1.NewWindow3 += new DWebBrowserEvents2_NewWindow3EventHandler(axBrowser_NewWindow3);
			WebBrowser1.BeforeNavigate2 += new DWebBrowserEvents2_BeforeNavigate2EventHandler(axBrowser_BeforeNavigate2);
			// The browser must stay the page's first control, because CurrentBrowser, NavigatePage
			// and the tab handlers all read Controls[0].
			NewPage.Controls.Add(WebBrowser1);
			AddTabpage(NewPage);
			WebBrowser1.Navigate(URL);
		}

		//添加Tab
		private void AddTabpage(TabPage NewPage)
		{
			// Tabs are added to TabMain only on the UI thread; calls from other threads re-enter
			// through Invoke.
			if(TabMain.InvokeRequired)
			{
				AddTabdd NewTabpagedd = new AddTabdd(AddTabpage);
				this.Invoke(NewTabpagedd, new object[]{NewPage});

			}
			else
			{
				TabMain.TabPages.Add(NewPage);
				if(ActivateTab)
				{
					TabMain.SelectTab((NewPage));
					ActivateTab = false;
				}
			}
		}


		private void WebBrowser1_Quit(object sender, EventArgs e)
		{
			// This removes and disposes the tab whose browser quit. If none are left, a blank tab
			// is added.
			TabPage CurrPage = (sender as WebBrowserA).Parent as TabPage;
			// The page is removed from TabMain before it is disposed, and the count is checked
			// afterwards, so an empty TabMain gets a blank tab queued. Unlike
			// TabMain_MouseDoubleClick, this path records nothing for Undo.
			TabMain.TabPages.Remove(CurrPage);
			CurrPage.Dispose();
			if(TabMain.TabPages.Count<1)
			{
				AddTabBrowser("about:blank");
			}
		}


		private void WebBrowser1_DocumentTitleChanged(object sender, EventArgs e)
		{
			WebBrowserA cb = sender as WebBrowserA;
			string TabText = cb.DocumentTitle;
			// An empty title leaves the caption as it is.
			if(string.IsNullOrEmpty(TabText))
			{
				return;
			}
			// Titles over 16 characters are cut to 14 characters plus "...", so "Example Domain
			// Home" (19 characters) shows as "Example Domain...".
			if(TabText.Length>16)
			{
				TabText = TabText.Substring(0,14) + "...";
			}
			// cb.Parent is the TabPage that holds this browser, so the caption of that tab changes
			// even if another tab is selected.
			this.UpdateControlText(cb.Parent,TabText);
		}

		//修改Title
		private void UpdateControlText(Control ControlA, string Text)
		{
			// InvokeRequired is checked on the target control itself, and the method re-enters
			// through the form's Invoke; it then sets the text and repaints.
			if (ControlA.InvokeRequired)
			{
				DelegateUpdateText setControlText = new DelegateUpdateText(UpdateControlText);
				this.Invoke(setControlText, new object[]{ControlA,Text});
			}
			else
			{
				ControlA.Text = Text;
				ControlA.Refresh();
			}
		}

		//URL navigate
		private void ToolStripButtonGo_Click(object sender, System.EventArgs e)
		{
			NavigatePage(TabMain.SelectedTab, GetCurrentURL());
		}

		private void ToolStripComboBoxURL_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
					if(e.KeyCode == Keys.Return)
					{
						string URL = GetCurrentURL();
						if(e.Modifiers == Keys.Control)
						{
							URL = "http://www." + URL + ".com";
							UpdateURLText(URL);
						}
						NavigatePage(TabMain.SelectedTab, URL);
					}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Returns the trimmed URL box text, read on the UI thread, rather than the browser's
		/// actual URL.
		/// </summary>
		private string GetCurrentURL()
		{
			if(this.ToolStripURL.InvokeRequired)
			{
				DelegateGetString CurrentURL = new DelegateGetString(GetCurrentURL);
				return (string)this.Invoke(CurrentURL);
			}
			else
			{
				return ToolStripComboBoxURL.Text.Trim();
			}
		}

		public void UpdateURLText(string URLText)
		{
			if(this.ToolStripURL.InvokeRequired)
			{
				DelegateString UpdateURL = new DelegateString(UpdateURLText);
				this.Invoke(UpdateURL, new object[]{URLText});
			}
			else
			{
				this.ToolStripComboBoxURL.Text = URLText;
			}
		}

		/// <summary>
		/// Both button helpers use the same InvokeRequired pattern, so navigation events can call
		/// them from any thread.
		/// </summary>
		public void EnableToolStripButtonBack(bool IsEnable)
		{
			if(this.ToolStripURL.InvokeRequired)
			{
				DelegateBool EnableBack = new DelegateBool(EnableToolStripButtonBack);
				this.Invoke(EnableBack, new object[]{IsEnable});
			}
			else
			{
				ToolStripButtonBack.Enabled = IsEnable;
			}
		}

		public void EnableToolStripButtonForward(bool IsEnable)
		{
			if(this.ToolStripURL.InvokeRequired)
			{
				DelegateBool EnableForward = new DelegateBool(EnableToolStripButtonForward);
				this.Invoke(EnableForward, new object[]{IsEnable});
			}
			else
			{
				ToolStripButtonForward.Enabled = IsEnable;
			}
		}

		delegate void DelegateBool(bool s);
		/// <summary>
		/// On a tab switch, copies the new browser's URL into the URL box and refreshes Back and
		/// Forward from that browser. A browser with no URL yet makes Url.ToString throw, and the
		/// empty catch skips the rest.
		/// </summary>
		private void TabMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				Application.DoEvents();
				
				string URL0 = ((WebBrowserA)TabMain.SelectedTab.Controls[0]).Url.ToString();

				UpdateURLText(URL0);
				Application.DoEvents();
				EnableToolStripButtonBack(CurrentBrowser.CanGoBack);
				EnableToolStripButtonForward(CurrentBrowser.CanGoForward);

				// A blank tab moves the focus to the URL box.
				if(URL0=="about:blank")
				{
					ToolStripComboBoxURL.Focus();
				}
				
			}
			catch
			{
			}
		}


		//File-Exit
		private void ToolStripMenuItemExit_Click(object sender, System.EventArgs e)
		{
			// Ends the whole application, not just this form.
			Application.Exit();
		}

		//File-PrintPreview
		private void ToolStripMenuItemPrintPreview_Click(object sender, System.EventArgs e)
		{
			CurrentBrowser.ShowPrintPreviewDialog();
		}

		//File-Print
		private void ToolStripMenuItemPrint_Click(object sender, System.EventArgs e)
		{
			CurrentBrowser.ShowPrintDialog();
		}

		//File-Page Setup
		private void ToolStripMenuItemPageSetup_Click(object sender, System.EventArgs e)
		{
			CurrentBrowser.ShowPageSetupDialog();
		}

		//File-Save As
		private void ToolStripMenuItemSaveAs_Click(object sender, System.EventArgs e)
		{
			CurrentBrowser.ShowSaveAsDialog();
		}

		//ToolStrip按钮-Back
		private void ToolStripButtonBack_Click(object sender, EventArgs e)
		{
			// Back and Forward act on the selected tab's browser; their enabled state is kept up
			// to date by the Navigated and tab-switch handlers.
			CurrentBrowser.GoBack();
		}

		//ToolStrip按钮-Forward
		private void ToolStripButtonForward_Click(object sender, EventArgs e)
		{
			CurrentBrowser.GoForward();
		}

		//ToolStrip按钮-Stop
		private void ToolStripButtonStop_Click(object sender, EventArgs e)
		{
			CurrentBrowser.Stop();
			
		}
		
		//ToolStrip按钮-Refresh
		private void ToolStripButtonRefresh_Click(object sender, System.EventArgs e)
		{
			CurrentBrowser.Refresh();
		}

		//ToolStrip按钮-Home
		private void ToolStripButtonHome_Click(object sender, System.EventArgs e)
		{
			CurrentBrowser.GoHome();
		}

		//Go
		private void NavigatePage(TabPage DestPage, string URL)
		{
			if(URL.IndexOf("http")!=0 && URL.IndexOf("about:")!=0)
			{
				URL = "http://" + URL;
			}
			UpdateURLText(URL);
			
			// With a target tab, NavigateA runs on a new thread and this method returns at once;
			// with none, a new tab is created. Either way, the URL enters the history list before
			// the page loads.
			if(DestPage!=null)
			{
				WebBrowserA WebBrowser1 = DestPage.Controls[0] as WebBrowserA;
				new Thread(new ThreadStart(()=>WebBrowser1.NavigateA(URL))).Start();
			}
			else
			{
				AddTabBrowser(URL);
			}
			AddNavigatedURLHistory(URL);
		}

		//End Go

		//Add Favorite
		private void ToolStripMenuItemAddFav_Click(object sender, System.EventArgs e)
		{
			// Saves the current page into the top Favorites folder without a dialog, naming the
			// file from the title with runs of non-word characters turned into dashes, as
			// Add2Fav_Click does.
			string strTitle = CurrentBrowser.DocumentTitle;
			string strURL = CurrentBrowser.Url.ToString();
			Regex r = new Regex("[\\W]+", RegexOptions.Multiline|RegexOptions.Singleline);
			string FilePath = FavoritesPath + "\\" + r.Replace(strTitle,"-") + ".url";

			
			string TempFileContent = "[InternetShortcut]\r\nURL=" + strURL + "\r\n";
			File.AppendAllText(FilePath,TempFileContent);
			AddItem2Favorites(ref ToolStripMenuItemFavorites, strTitle, strURL);

		}
		//End Favorite

		//Image Format to Html <img src...base64>
		private string Image2Html(Image imageA)
		{
			// Builds an <img> tag whose src is a base64 data URI of the bytes ImageConverter
			// produces. The MIME subtype follows RawFormat, and any format other than JPEG, GIF or
			// PNG is labelled bmp. InsertLineBreaks wraps the base64 text at 76 characters inside
			// the attribute.
			ImageConverter ic = new ImageConverter();
			Byte[] b = (byte[])ic.ConvertTo(imageA, typeof(byte[]));
			String imageDataURL = Convert.ToBase64String(b, Base64FormattingOptions.InsertLineBreaks);
			string s = "<img src=\"data:image/";
			ImageFormat ifm = imageA.RawFormat;
			if(ifm.Equals(ImageFormat.Jpeg))
			{
				s += "jpeg";
			}
			else if(ifm.Equals(ImageFormat.Gif))
			{
				s += "gif";
			}
			else if(ifm.Equals(ImageFormat.Png))
			{
				s += "png";
			}
			else
			{
				s += "bmp";
			}
			s +=";base64, " + imageDataURL + "\"" + ">";
			return s;
		}

		//Options-Internet Options
		private void ToolStripMenuItemInternet_Click(object sender, System.EventArgs e)
		{
			// Opens the system Internet Options dialog in a separate rundll32 process; this
			// returns without waiting for it.
			Process.Start("rundll32.exe ", "shell32.dll,Control_RunDLL inetcpl.cpl,,1");
		}


		//Edit-Undo
		private void ToolStripSplitButtonUndo_ButtonClick(object sender, System.EventArgs e)
		{
			if(ToolStripSplitButtonUndo.DropDownItems.Count>0)
			{
				// The button acts as the newest undo entry: it reopens the URL closed most recently.
				UndoItem_Click(ToolStripSplitButtonUndo.DropDownItems[ToolStripSplitButtonUndo.DropDownItems.Count-1], e);
			}

		}

		//Option
		private void ToolStripMenuItemAlvafenOption_Click(object sender, System.EventArgs e)
		{
			// The settings dialog is modal; once it closes, both proxy drop-downs are rebuilt from
			// the registry so that changes made in it appear.
			FormSetting fos = new FormSetting();
			fos.ShowDialog();

			RefreshProxyList();
			this.Refresh();
		}

		//ToolStrip按钮-Proxy
		private void ToolStripSplitButtonProxy_ButtonClick(object sender, EventArgs e)
		{
			// Toggles the system proxy with the currently selected server. Turning it on is
			// refused when no proxy is selected, while turning it off always goes through.
			RegistryKey rk;
			rk = Registry.CurrentUser.OpenSubKey("Software\\Alvafen\\Explorer",true);
			ToolStripSplitButtonA ProxyButton = sender as ToolStripSplitButtonA;
			if(!ProxyButton.Checked && string.IsNullOrEmpty(AlvafenProtocol.CurrentProxy))
			{
				rk.Close();
				return;
			}
			ProxyButton.Checked = !ProxyButton.Checked;
			AlvafenProtocol.UseProxy = ProxyButton.Checked;
			// The bool is stored as text, and Explorer.Default.Save is also called before the
			// proxy is applied or cleared.
			rk.SetValue("UseProxy", AlvafenProtocol.UseProxy);
			Explorer.Default.Save();
			if(AlvafenProtocol.UseProxy)
			{
				FormSetting.RefreshIESettings(AlvafenProtocol.CurrentProxy);
			}
			else
			{
				FormSetting.RefreshIESettings("");
			}
			rk.Close();
		}

		//ToolStrip按钮-Alvafen Proxy
		private void ToolStripSplitButtonAlvafenProxy_ButtonClick(object sender, EventArgs e)
		{
			// Works like the system proxy toggle, but switching the Alvafen proxy registers or
			// unregisters the temporary protocol through RegTempAPP.
			RegistryKey rk;
			rk = Registry.CurrentUser.OpenSubKey("Software\\Alvafen\\Explorer",true);
			ToolStripSplitButtonA ProxyButton = sender as ToolStripSplitButtonA;
			if(!ProxyButton.Checked && string.IsNullOrEmpty(AlvafenProtocol.CurrentAlvafenProxy))
			{
				rk.Close();
				return;
			}
			ProxyButton.Checked = !ProxyButton.Checked;
			AlvafenProtocol.UseAlvafenProxy = ProxyButton.Checked;
			rk.SetValue("UseAlvafenProxy", AlvafenProtocol.UseAlvafenProxy);
			Explorer.Default.Save();
			if(ProxyButton.Checked)
			{
				RegTempAPP.RegisterTempProtocol();
			}
			else
			{
				RegTempAPP.UnRegisterTempProtocol();
			}
			rk.Close();
		}

		//设置->刷新代理列表
		public void RefreshProxyList()
		{
			// An exception from either trim or from ReadSetting is swallowed, which can leave a
			// drop-down holding only its designer item.
			try
			{
				int i = ToolStripSplitButtonProxy.DropDownItems.Count;
				// Index 0 is the designer's "No Proxy" or "No Alvafen Proxy" item. Removing at 1
				// a total of Count-1 times leaves only that item, and ReadSetting then adds the
				// rest again without duplicates.
				for(int j = i - 1; j >= 1; j--)
				{
					ToolStripSplitButtonProxy.DropDownItems.RemoveAt(1);
				}

				int k = ToolStripSplitButtonAlvafenProxy.DropDownItems.Count;
				for (int l = k - 1; l >= 1; l--)
				{
					ToolStripSplitButtonAlvafenProxy.DropDownItems.RemoveAt(1);
				}

				ReadSetting();
			}
			catch(Exception)
			{
			}
		}

		//View - Cookie
		private void ToolStripMenuItemCookie_Click(object sender, EventArgs e)
		{
			try
			{
				// The URL box text is the lookup key for the Alvafen cookie container.
				string URL = GetCurrentURL();
				string cookieString = "";
				if (AlvafenProtocol.UseAlvafenProxy)
				{
					cookieString = AlvafenProtocol.GetCookieStr(URL);
				}
				else
				{
					// Without the Alvafen proxy, the browser's own document.cookie is shown,
					// which has no HttpOnly cookies.
					cookieString = CurrentBrowser.Document.Cookie;
				}
				MessageBox.Show(cookieString, "Cookie");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Writes AlvafenProtocol's cookies to file before the form goes away, pairing with
		/// LoadCookieFromFile in the constructor.
		/// </summary>
		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			AlvafenProtocol.SaveCookieToFile();
		}



		private void ToolStripMenuItemAbout_Click(object sender, EventArgs e)
		{
			// The About dialog receives this form, runs modally and is disposed once it closes.
			FormAbout fa = new FormAbout(this);
			fa.ShowDialog();
			fa.Dispose();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.MenuStripMain = new System.Windows.Forms.MenuStrip();
			this.ToolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItemPageSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemCookie = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemWebEncoding = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemWebEncodingUTF8 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemWebEncodingUTF16 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemWebEncodingISO8859 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemWebEncodingGB2312 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemWebEncodingBIG5 = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemViewSource = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemFavorites = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemOption = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemAlvafenOption = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemInternet = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemTools = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemClearCookie = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemClearAlvafenCache = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemOpenCacheDir = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemSyncCookie = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.StatusStripMain = new System.Windows.Forms.StatusStrip();
			this.ToolStripStatusText = new System.Windows.Forms.ToolStripStatusLabel();
			this.ToolStripMain = new System.Windows.Forms.ToolStrip();
			this.ToolStripButtonNew = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonBack = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonForward = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonStop = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonHome = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripSplitButtonUndo = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripSplitButtonProxy = new CydeRel.ToolStripSplitButtonA();
			this.ToolStripMenuItemNoProxy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripSplitButtonAlvafenProxy = new CydeRel.ToolStripSplitButtonA();
			this.ToolStripMenuItemNoAlvafenProxy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonTest = new System.Windows.Forms.ToolStripButton();
			this.ToolStripURL = new System.Windows.Forms.ToolStrip();
			this.ToolStripLabelURL = new System.Windows.Forms.ToolStripLabel();
			this.ToolStripComboBoxURL = new CydeRel.ToolStripComboBoxA();
			this.ToolStripButtonGo = new System.Windows.Forms.ToolStripButton();
			this.TabMain = new System.Windows.Forms.TabControl();
			this.ToolStripMenuItemSponsor = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuStripMain.SuspendLayout();
			this.StatusStripMain.SuspendLayout();
			this.ToolStripMain.SuspendLayout();
			this.ToolStripURL.SuspendLayout();
			this.SuspendLayout();
			// 
			// MenuStripMain
			// 
			this.MenuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemFile,
            this.ToolStripMenuItemView,
            this.ToolStripMenuItemFavorites,
            this.ToolStripMenuItemOption,
            this.ToolStripMenuItemTools,
            this.ToolStripMenuItemHelp});
			this.MenuStripMain.Location = new System.Drawing.Point(0, 0);
			this.MenuStripMain.Name = "MenuStripMain";
			this.MenuStripMain.Size = new System.Drawing.Size(668, 24);
			this.MenuStripMain.TabIndex = 0;
			this.MenuStripMain.Text = "menuStrip1";
			// 
			// ToolStripMenuItemFile
			// 
			this.ToolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSaveAs,
            this.toolStripSeparator4,
            this.ToolStripMenuItemPageSetup,
            this.ToolStripMenuItemPrint,
            this.ToolStripMenuItemPrintPreview,
            this.toolStripSeparator3,
            this.ToolStripMenuItemExit});
			this.ToolStripMenuItemFile.Name = "ToolStripMenuItemFile";
			this.ToolStripMenuItemFile.Size = new System.Drawing.Size(41, 20);
			this.ToolStripMenuItemFile.Text = "&File";
			// 
			// ToolStripMenuItemSaveAs
			// 
			this.ToolStripMenuItemSaveAs.Image = global::CydeRel.Properties.Resources.save;
			this.ToolStripMenuItemSaveAs.Name = "ToolStripMenuItemSaveAs";
			this.ToolStripMenuItemSaveAs.Size = new System.Drawing.Size(148, 22);
			this.ToolStripMenuItemSaveAs.Text = "&Save As";
			this.ToolStripMenuItemSaveAs.Click += new System.EventHandler(this.ToolStripMenuItemSaveAs_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(145, 6);
			// 
			// ToolStripMenuItemPageSetup
			// 
			this.ToolStripMenuItemPageSetup.Name = "ToolStripMenuItemPageSetup";
			this.ToolStripMenuItemPageSetup.Size = new System.Drawing.Size(148, 22);
			this.ToolStripMenuItemPageSetup.Text = "Page Setup";
			this.ToolStripMenuItemPageSetup.Click += new System.EventHandler(this.ToolStripMenuItemPageSetup_Click);
			// 
			// ToolStripMenuItemPrint
			// 
			this.ToolStripMenuItemPrint.Image = global::CydeRel.Properties.Resources.print;
			this.ToolStripMenuItemPrint.Name = "ToolStripMenuItemPrint";
			this.ToolStripMenuItemPrint.Size = new System.Drawing.Size(148, 22);
			this.ToolStripMenuItemPrint.Text = "&Print";
			this.ToolStripMenuItemPrint.Click += new System.EventHandler(this.ToolStripMenuItemPrint_Click);
			// 
			// ToolStripMenuItemPrintPreview
			// 
			this.ToolStripMenuItemPrintPreview.Name = "ToolStripMenuItemPrintPreview";
			this.ToolStripMenuItemPrintPreview.Size = new System.Drawing.Size(148, 22);
			this.ToolStripMenuItemPrintPreview.Text = "Print Pre&view";
			this.ToolStripMenuItemPrintPreview.Click += new System.EventHandler(this.ToolStripMenuItemPrintPreview_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(145, 6);
			// 
			// ToolStripMenuItemExit
			// 
			this.ToolStripMenuItemExit.Name = "ToolStripMenuItemExit";
			this.ToolStripMenuItemExit.Size = new System.Drawing.Size(148, 22);
			this.ToolStripMenuItemExit.Text = "E&xit";
			this.ToolStripMenuItemExit.Click += new System.EventHandler(this.ToolStripMenuItemExit_Click);
			// 
			// ToolStripMenuItemView
			// 
			this.ToolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCookie,
            this.ToolStripMenuItemWebEncoding,
            this.ToolStripMenuItemViewSource});
			this.ToolStripMenuItemView.Name = "ToolStripMenuItemView";
			this.ToolStripMenuItemView.Size = new System.Drawing.Size(41, 20);
			this.ToolStripMenuItemView.Text = "&View";
			// 
			// ToolStripMenuItemCookie
			// 
			this.ToolStripMenuItemCookie.Image = global::CydeRel.Properties.Resources.cookie;
			this.ToolStripMenuItemCookie.Name = "ToolStripMenuItemCookie";
			this.ToolStripMenuItemCookie.Size = new System.Drawing.Size(250, 22);
			this.ToolStripMenuItemCookie.Text = "View Cookie";
			this.ToolStripMenuItemCookie.Click += new System.EventHandler(this.ToolStripMenuItemCookie_Click);
			// 
			// ToolStripMenuItemWebEncoding
			// 
			this.ToolStripMenuItemWebEncoding.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemWebEncodingUTF8,
            this.MenuItemWebEncodingUTF16,
            this.MenuItemWebEncodingISO8859,
            this.MenuItemWebEncodingGB2312,
            this.MenuItemWebEncodingBIG5});
			this.ToolStripMenuItemWebEncoding.Name = "ToolStripMenuItemWebEncoding";
			this.ToolStripMenuItemWebEncoding.Size = new System.Drawing.Size(250, 22);
			this.ToolStripMenuItemWebEncoding.Text = "Web Encoding for Alvafen Proxy";
			// 
			// MenuItemWebEncodingUTF8
			// 
			this.MenuItemWebEncodingUTF8.Name = "MenuItemWebEncodingUTF8";
			this.MenuItemWebEncodingUTF8.Size = new System.Drawing.Size(130, 22);
			this.MenuItemWebEncodingUTF8.Text = "UTF-8";
			this.MenuItemWebEncodingUTF8.Click += new System.EventHandler(this.MenuItemWebEncoding_Click);
			// 
			// MenuItemWebEncodingUTF16
			// 
			this.MenuItemWebEncodingUTF16.Name = "MenuItemWebEncodingUTF16";
			this.MenuItemWebEncodingUTF16.Size = new System.Drawing.Size(130, 22);
			this.MenuItemWebEncodingUTF16.Text = "UTF-16";
			this.MenuItemWebEncodingUTF16.Click += new System.EventHandler(this.MenuItemWebEncoding_Click);
			// 
			// MenuItemWebEncodingISO8859
			// 
			this.MenuItemWebEncodingISO8859.Name = "MenuItemWebEncodingISO8859";
			this.MenuItemWebEncodingISO8859.Size = new System.Drawing.Size(130, 22);
			this.MenuItemWebEncodingISO8859.Text = "ISO-8859-1";
			this.MenuItemWebEncodingISO8859.Click += new System.EventHandler(this.MenuItemWebEncoding_Click);
			// 
			// MenuItemWebEncodingGB2312
			// 
			this.MenuItemWebEncodingGB2312.Name = "MenuItemWebEncodingGB2312";
			this.MenuItemWebEncodingGB2312.Size = new System.Drawing.Size(130, 22);
			this.MenuItemWebEncodingGB2312.Text = "GB2312";
			this.MenuItemWebEncodingGB2312.Click += new System.EventHandler(this.MenuItemWebEncoding_Click);
			// 
			// MenuItemWebEncodingBIG5
			// 
			this.MenuItemWebEncodingBIG5.Name = "MenuItemWebEncodingBIG5";
			this.MenuItemWebEncodingBIG5.Size = new System.Drawing.Size(130, 22);
			this.MenuItemWebEncodingBIG5.Text = "BIG5";
			this.MenuItemWebEncodingBIG5.Click += new System.EventHandler(this.MenuItemWebEncoding_Click);
			// 
			// ToolStripMenuItemViewSource
			// 
			this.ToolStripMenuItemViewSource.Name = "ToolStripMenuItemViewSource";
			this.ToolStripMenuItemViewSource.Size = new System.Drawing.Size(250, 22);
			this.ToolStripMenuItemViewSource.Text = "View S&ource";
			this.ToolStripMenuItemViewSource.Click += new System.EventHandler(this.ToolStripMenuItemViewSource_Click);
			// 
			// ToolStripMenuItemFavorites
			// 
			this.ToolStripMenuItemFavorites.Name = "ToolStripMenuItemFavorites";
			this.ToolStripMenuItemFavorites.Size = new System.Drawing.Size(71, 20);
			this.ToolStripMenuItemFavorites.Text = "F&avorites";
			// 
			// ToolStripMenuItemOption
			// 
			this.ToolStripMenuItemOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAlvafenOption,
            this.ToolStripMenuItemInternet});
			this.ToolStripMenuItemOption.Name = "ToolStripMenuItemOption";
			this.ToolStripMenuItemOption.Size = new System.Drawing.Size(59, 20);
			this.ToolStripMenuItemOption.Text = "&Options";
			// 
			// ToolStripMenuItemAlvafenOption
			// 
			this.ToolStripMenuItemAlvafenOption.Name = "ToolStripMenuItemAlvafenOption";
			this.ToolStripMenuItemAlvafenOption.Size = new System.Drawing.Size(190, 22);
			this.ToolStripMenuItemAlvafenOption.Text = "Alvafen &Options ...";
			this.ToolStripMenuItemAlvafenOption.Click += new System.EventHandler(this.ToolStripMenuItemAlvafenOption_Click);
			// 
			// ToolStripMenuItemInternet
			// 
			this.ToolStripMenuItemInternet.Name = "ToolStripMenuItemInternet";
			this.ToolStripMenuItemInternet.Size = new System.Drawing.Size(190, 22);
			this.ToolStripMenuItemInternet.Text = "&Internet Options ...";
			this.ToolStripMenuItemInternet.Click += new System.EventHandler(this.ToolStripMenuItemInternet_Click);
			// 
			// ToolStripMenuItemTools
			// 
			this.ToolStripMenuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemClearCookie,
            this.ToolStripMenuItemClearAlvafenCache,
            this.ToolStripMenuItemOpenCacheDir,
            this.ToolStripMenuItemSyncCookie});
			this.ToolStripMenuItemTools.Name = "ToolStripMenuItemTools";
			this.ToolStripMenuItemTools.Size = new System.Drawing.Size(47, 20);
			this.ToolStripMenuItemTools.Text = "&Tools";
			// 
			// ToolStripMenuItemClearCookie
			// 
			this.ToolStripMenuItemClearCookie.Name = "ToolStripMenuItemClearCookie";
			this.ToolStripMenuItemClearCookie.Size = new System.Drawing.Size(286, 22);
			this.ToolStripMenuItemClearCookie.Text = "&Clear Alvafen Cookie";
			this.ToolStripMenuItemClearCookie.Click += new System.EventHandler(this.ToolStripMenuItemClearCookie_Click);
			// 
			// ToolStripMenuItemClearAlvafenCache
			// 
			this.ToolStripMenuItemClearAlvafenCache.Name = "ToolStripMenuItemClearAlvafenCache";
			this.ToolStripMenuItemClearAlvafenCache.Size = new System.Drawing.Size(286, 22);
			this.ToolStripMenuItemClearAlvafenCache.Text = "Clear &Alvafen Cache Files";
			this.ToolStripMenuItemClearAlvafenCache.Click += new System.EventHandler(this.ToolStripMenuItemClearAlvafenCache_Click);
			// 
			// ToolStripMenuItemOpenCacheDir
			// 
			this.ToolStripMenuItemOpenCacheDir.Name = "ToolStripMenuItemOpenCacheDir";
			this.ToolStripMenuItemOpenCacheDir.Size = new System.Drawing.Size(286, 22);
			this.ToolStripMenuItemOpenCacheDir.Text = "Open Alvafen &Cache Folder";
			this.ToolStripMenuItemOpenCacheDir.Click += new System.EventHandler(this.ToolStripMenuItemOpenCacheDir_Click);
			// 
			// ToolStripMenuItemSyncCookie
			// 
			this.ToolStripMenuItemSyncCookie.Name = "ToolStripMenuItemSyncCookie";
			this.ToolStripMenuItemSyncCookie.Size = new System.Drawing.Size(286, 22);
			this.ToolStripMenuItemSyncCookie.Text = "&Synchronize Cookie to Alvafen Cookie";
			this.ToolStripMenuItemSyncCookie.Click += new System.EventHandler(this.ToolStripMenuItemSyncCookie_Click);
			// 
			// ToolStripMenuItemHelp
			// 
			this.ToolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAbout,
            this.ToolStripMenuItemSponsor});
			this.ToolStripMenuItemHelp.Name = "ToolStripMenuItemHelp";
			this.ToolStripMenuItemHelp.Size = new System.Drawing.Size(41, 20);
			this.ToolStripMenuItemHelp.Text = "&Help";
			// 
			// ToolStripMenuItemAbout
			// 
			this.ToolStripMenuItemAbout.Name = "ToolStripMenuItemAbout";
			this.ToolStripMenuItemAbout.Size = new System.Drawing.Size(214, 22);
			this.ToolStripMenuItemAbout.Text = "&About";
			this.ToolStripMenuItemAbout.Click += new System.EventHandler(this.ToolStripMenuItemAbout_Click);
			// 
			// StatusStripMain
			// 
			this.StatusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripStatusText});
			this.StatusStripMain.Location = new System.Drawing.Point(0, 374);
			this.StatusStripMain.Name = "StatusStripMain";
			this.StatusStripMain.Size = new System.Drawing.Size(668, 22);
			this.StatusStripMain.TabIndex = 1;
			this.StatusStripMain.Text = "statusStrip1";
			this.StatusStripMain.SizeChanged += new System.EventHandler(this.StatusStripMain_SizeChanged);
			// 
			// ToolStripStatusText
			// 
			this.ToolStripStatusText.AutoSize = false;
			this.ToolStripStatusText.Name = "ToolStripStatusText";
			this.ToolStripStatusText.Size = new System.Drawing.Size(620, 17);
			this.ToolStripStatusText.Text = "Done";
			this.ToolStripStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ToolStripMain
			// 
			this.ToolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripButtonNew,
            this.toolStripSeparator1,
            this.ToolStripButtonBack,
            this.ToolStripButtonForward,
            this.ToolStripButtonStop,
            this.ToolStripButtonRefresh,
            this.ToolStripButtonHome,
            this.toolStripSeparator2,
            this.ToolStripSplitButtonUndo,
            this.toolStripSeparator5,
            this.ToolStripSplitButtonProxy,
            this.toolStripSeparator6,
            this.ToolStripSplitButtonAlvafenProxy,
            this.toolStripSeparator7,
            this.ToolStripButtonTest});
			this.ToolStripMain.Location = new System.Drawing.Point(0, 24);
			this.ToolStripMain.Name = "ToolStripMain";
			this.ToolStripMain.Size = new System.Drawing.Size(668, 25);
			this.ToolStripMain.TabIndex = 2;
			this.ToolStripMain.Text = "Refresh";
			// 
			// ToolStripButtonNew
			// 
			this.ToolStripButtonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripButtonNew.Image = global::CydeRel.Properties.Resources.newbrowser;
			this.ToolStripButtonNew.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButtonNew.Name = "ToolStripButtonNew";
			this.ToolStripButtonNew.Size = new System.Drawing.Size(23, 22);
			this.ToolStripButtonNew.Text = "New";
			this.ToolStripButtonNew.Click += new System.EventHandler(this.ToolStripButtonNew_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// ToolStripButtonBack
			// 
			this.ToolStripButtonBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripButtonBack.Image = global::CydeRel.Properties.Resources.back;
			this.ToolStripButtonBack.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButtonBack.Name = "ToolStripButtonBack";
			this.ToolStripButtonBack.Size = new System.Drawing.Size(23, 22);
			this.ToolStripButtonBack.Text = "Back";
			this.ToolStripButtonBack.Click += new System.EventHandler(this.ToolStripButtonBack_Click);
			// 
			// ToolStripButtonForward
			// 
			this.ToolStripButtonForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripButtonForward.Image = global::CydeRel.Properties.Resources.forward;
			this.ToolStripButtonForward.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButtonForward.Name = "ToolStripButtonForward";
			this.ToolStripButtonForward.Size = new System.Drawing.Size(23, 22);
			this.ToolStripButtonForward.Text = "Forward";
			this.ToolStripButtonForward.Click += new System.EventHandler(this.ToolStripButtonForward_Click);
			// 
			// ToolStripButtonStop
			// 
			this.ToolStripButtonStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripButtonStop.Image = global::CydeRel.Properties.Resources.stop;
			this.ToolStripButtonStop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButtonStop.Name = "ToolStripButtonStop";
			this.ToolStripButtonStop.Size = new System.Drawing.Size(23, 22);
			this.ToolStripButtonStop.Text = "Stop";
			this.ToolStripButtonStop.Click += new System.EventHandler(this.ToolStripButtonStop_Click);
			// 
			// ToolStripButtonRefresh
			// 
			this.ToolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripButtonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButtonRefresh.Image")));
			this.ToolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButtonRefresh.Name = "ToolStripButtonRefresh";
			this.ToolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
			this.ToolStripButtonRefresh.Text = "Refresh";
			this.ToolStripButtonRefresh.Click += new System.EventHandler(this.ToolStripButtonRefresh_Click);
			// 
			// ToolStripButtonHome
			// 
			this.ToolStripButtonHome.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripButtonHome.Image = global::CydeRel.Properties.Resources.home;
			this.ToolStripButtonHome.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButtonHome.Name = "ToolStripButtonHome";
			this.ToolStripButtonHome.Size = new System.Drawing.Size(23, 22);
			this.ToolStripButtonHome.Text = "Home";
			this.ToolStripButtonHome.Click += new System.EventHandler(this.ToolStripButtonHome_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// ToolStripSplitButtonUndo
			// 
			this.ToolStripSplitButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripSplitButtonUndo.Enabled = false;
			this.ToolStripSplitButtonUndo.Image = global::CydeRel.Properties.Resources.undo;
			this.ToolStripSplitButtonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripSplitButtonUndo.Name = "ToolStripSplitButtonUndo";
			this.ToolStripSplitButtonUndo.Size = new System.Drawing.Size(32, 22);
			this.ToolStripSplitButtonUndo.Text = "Undo";
			this.ToolStripSplitButtonUndo.ButtonClick += new System.EventHandler(this.ToolStripSplitButtonUndo_ButtonClick);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// ToolStripSplitButtonProxy
			// 
			this.ToolStripSplitButtonProxy.AutoSize = false;
			this.ToolStripSplitButtonProxy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ToolStripSplitButtonProxy.Checked = false;
			this.ToolStripSplitButtonProxy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripSplitButtonProxy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemNoProxy});
			this.ToolStripSplitButtonProxy.Image = global::CydeRel.Properties.Resources.noproxy;
			this.ToolStripSplitButtonProxy.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ToolStripSplitButtonProxy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripSplitButtonProxy.Name = "ToolStripSplitButtonProxy";
			this.ToolStripSplitButtonProxy.Padding = new System.Windows.Forms.Padding(30, 0, 1, 0);
			this.ToolStripSplitButtonProxy.Size = new System.Drawing.Size(55, 22);
			this.ToolStripSplitButtonProxy.Text = "Proxy";
			this.ToolStripSplitButtonProxy.ButtonClick += new System.EventHandler(this.ToolStripSplitButtonProxy_ButtonClick);
			// 
			// ToolStripMenuItemNoProxy
			// 
			this.ToolStripMenuItemNoProxy.CheckOnClick = true;
			this.ToolStripMenuItemNoProxy.Name = "ToolStripMenuItemNoProxy";
			this.ToolStripMenuItemNoProxy.Size = new System.Drawing.Size(118, 22);
			this.ToolStripMenuItemNoProxy.Text = "No Proxy";
			this.ToolStripMenuItemNoProxy.Click += new System.EventHandler(this.ProxyStripItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
			// 
			// ToolStripSplitButtonAlvafenProxy
			// 
			this.ToolStripSplitButtonAlvafenProxy.AutoSize = false;
			this.ToolStripSplitButtonAlvafenProxy.Checked = false;
			this.ToolStripSplitButtonAlvafenProxy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripSplitButtonAlvafenProxy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemNoAlvafenProxy});
			this.ToolStripSplitButtonAlvafenProxy.Image = global::CydeRel.Properties.Resources.firewall;
			this.ToolStripSplitButtonAlvafenProxy.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ToolStripSplitButtonAlvafenProxy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripSplitButtonAlvafenProxy.Name = "ToolStripSplitButtonAlvafenProxy";
			this.ToolStripSplitButtonAlvafenProxy.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.ToolStripSplitButtonAlvafenProxy.Size = new System.Drawing.Size(55, 22);
			this.ToolStripSplitButtonAlvafenProxy.Text = "Alvafen Proxy";
			this.ToolStripSplitButtonAlvafenProxy.ButtonClick += new System.EventHandler(this.ToolStripSplitButtonAlvafenProxy_ButtonClick);
			// 
			// ToolStripMenuItemNoAlvafenProxy
			// 
			this.ToolStripMenuItemNoAlvafenProxy.Name = "ToolStripMenuItemNoAlvafenProxy";
			this.ToolStripMenuItemNoAlvafenProxy.Size = new System.Drawing.Size(166, 22);
			this.ToolStripMenuItemNoAlvafenProxy.Text = "No Alvafen Proxy";
			this.ToolStripMenuItemNoAlvafenProxy.Click += new System.EventHandler(this.AlvafenProxyStripItem_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
			// 
			// ToolStripButtonTest
			// 
			this.ToolStripButtonTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ToolStripButtonTest.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButtonTest.Name = "ToolStripButtonTest";
			this.ToolStripButtonTest.Size = new System.Drawing.Size(23, 22);
			this.ToolStripButtonTest.Text = "T1";
			this.ToolStripButtonTest.Visible = false;
			this.ToolStripButtonTest.Click += new System.EventHandler(this.ToolStripButtonTest_Click);
			// 
			// ToolStripURL
			// 
			this.ToolStripURL.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripLabelURL,
            this.ToolStripComboBoxURL,
            this.ToolStripButtonGo});
			this.ToolStripURL.Location = new System.Drawing.Point(0, 49);
			this.ToolStripURL.Name = "ToolStripURL";
			this.ToolStripURL.Size = new System.Drawing.Size(668, 25);
			this.ToolStripURL.TabIndex = 4;
			this.ToolStripURL.Text = "toolStrip1";
			this.ToolStripURL.SizeChanged += new System.EventHandler(this.ToolStripURL_SizeChanged);
			// 
			// ToolStripLabelURL
			// 
			this.ToolStripLabelURL.Name = "ToolStripLabelURL";
			this.ToolStripLabelURL.Size = new System.Drawing.Size(29, 22);
			this.ToolStripLabelURL.Text = "URL:";
			// 
			// ToolStripComboBoxURL
			// 
			this.ToolStripComboBoxURL.AutoSize = false;
			this.ToolStripComboBoxURL.Name = "ToolStripComboBoxURL";
			this.ToolStripComboBoxURL.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.ToolStripComboBoxURL.Size = new System.Drawing.Size(600, 20);
			this.ToolStripComboBoxURL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ToolStripComboBoxURL_KeyDown);
			// 
			// ToolStripButtonGo
			// 
			this.ToolStripButtonGo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripButtonGo.Image = global::CydeRel.Properties.Resources.go;
			this.ToolStripButtonGo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButtonGo.Name = "ToolStripButtonGo";
			this.ToolStripButtonGo.Size = new System.Drawing.Size(23, 22);
			this.ToolStripButtonGo.Text = "toolStripButton1";
			this.ToolStripButtonGo.ToolTipText = "Go";
			this.ToolStripButtonGo.Click += new System.EventHandler(this.ToolStripButtonGo_Click);
			// 
			// TabMain
			// 
			this.TabMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabMain.Location = new System.Drawing.Point(0, 74);
			this.TabMain.Name = "TabMain";
			this.TabMain.SelectedIndex = 0;
			this.TabMain.Size = new System.Drawing.Size(668, 300);
			this.TabMain.TabIndex = 5;
			this.TabMain.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TabMain_MouseDoubleClick);
			this.TabMain.SelectedIndexChanged += new System.EventHandler(this.TabMain_SelectedIndexChanged);
			// 
			// ToolStripMenuItemSponsor
			// 
			this.ToolStripMenuItemSponsor.Name = "ToolStripMenuItemSponsor";
			this.ToolStripMenuItemSponsor.Size = new System.Drawing.Size(214, 22);
			this.ToolStripMenuItemSponsor.Text = "&Sponsor CydeRel";
			this.ToolStripMenuItemSponsor.Click += new System.EventHandler(this.ToolStripMenuItemSponsor_Click);
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(668, 396);
			this.Controls.Add(this.TabMain);
			this.Controls.Add(this.ToolStripURL);
			this.Controls.Add(this.ToolStripMain);
			this.Controls.Add(this.StatusStripMain);
			this.Controls.Add(this.MenuStripMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.MenuStripMain;
			this.Name = "FormMain";
			this.Text = "CydeRel";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
			this.MenuStripMain.ResumeLayout(false);
			this.MenuStripMain.PerformLayout();
			this.StatusStripMain.ResumeLayout(false);
			this.StatusStripMain.PerformLayout();
			this.ToolStripMain.ResumeLayout(false);
			this.ToolStripMain.PerformLayout();
			this.ToolStripURL.ResumeLayout(false);
			this.ToolStripURL.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// Delegate types used to re-invoke the matching helpers on the UI thread; each signature
		/// mirrors its method.
		/// </summary>
		private delegate void DelegateUpdateText(Control ControlA, string Title);
		private delegate WebBrowserA GetCurrentBrowserDD();
		private delegate string GetTipdd(ToolStripItem item1);
		private delegate string DelegateGetString();


		/// <summary>
		/// Double-clicking the tab strip closes the selected tab. Unless the URL is an about: page,
		/// it is pushed onto the Undo drop-down with its title shortened to 23 characters plus
		/// "..." when over 25. The last remaining tab is not removed but navigated to about:blank.
		/// Undo is enabled on every double-click, and with an empty list its button click does
		/// nothing.
		/// </summary>
		private void TabMain_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			try
			{
				ToolStripSplitButtonUndo.Enabled = true;
				// The URL box text is taken as the URL of the tab being closed.
				string CurrentURL = GetCurrentURL();
				if(CurrentURL.IndexOf("about:")!=0)
				{
					LastClosedURL = CurrentURL;
					string LastClosedTitle = CurrentBrowser.DocumentTitle;
					if(string.IsNullOrEmpty(LastClosedTitle))
					{
						LastClosedTitle = LastClosedURL;
					}
					if(LastClosedTitle.Length>25)
					{
						LastClosedTitle = LastClosedTitle.Substring(0,23) + "...";
					}
					// New entries go at the end, which is where the Undo button's own click takes
					// from, so tabs reopen last closed first.
					ToolStripItem undoAdd = ToolStripSplitButtonUndo.DropDownItems.Add(LastClosedTitle);
					undoAdd.ToolTipText = LastClosedURL;
					undoAdd.Click += new EventHandler(UndoItem_Click);
				}
				if(TabMain.TabPages.Count>1)
				{
					TabPage CurrPage = TabMain.SelectedTab;
					TabMain.TabPages.Remove(CurrPage);
					// The browser control is disposed and detached before the page is disposed.
					CurrPage.Controls[0].Dispose();
					CurrPage.Controls.Clear();
					CurrPage.Dispose();
				}
				else
				{
					NavigatePage(TabMain.TabPages[0],"about:blank");
					UpdateControlText(TabMain.TabPages[0], "about:blank");
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Removes the clicked entry, disables Undo once the list is empty, and reopens the entry's
		/// URL in a new background tab.
		/// </summary>
		private void UndoItem_Click(object sender, EventArgs e)
		{
			string URL = ((ToolStripItem)sender).ToolTipText;
			ToolStripSplitButtonUndo.DropDownItems.Remove((ToolStripItem)sender);
			if(ToolStripSplitButtonUndo.DropDownItems.Count<1)
			{
				ToolStripSplitButtonUndo.Enabled = false;
			}
			AddTabBrowser(URL);
		}

		private void ToolStripMenuItemClearCookie_Click(object sender, EventArgs e)
		{
			// Only AlvafenProtocol's cookie container is cleared; nothing here touches the browser
			// control's own cookies.
			AlvafenProtocol.ClearCookieContainer();
		}



		private void ToolStripMenuItemClearAlvafenCache_Click(object sender, EventArgs e)
		{
			// A failure to list the folder is swallowed, and no status text is shown.
			try
			{
				string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Alvafen";
				if (Directory.Exists(path))
				{
					string[] Files = Directory.GetFiles(path);
					// Only files directly in the cache folder are deleted; subfolders are left
					// alone.
					// A file in use is skipped, and the status says so.
					bool InUse = false;
					foreach (string file in Files)
					{
						try
						{
							File.Delete(file);
						}
						catch (IOException)
						{
							InUse = true;
						}
					}
					DisplayStatusText(InUse ? "Cache files in use were not deleted." : "Cache files deleted.");
				}
			}
			catch (Exception)
			{
			}
		
		}

		private void ToolStripMenuItemOpenCacheDir_Click(object sender, EventArgs e)
		{
			try
			{
				string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Alvafen";
				if (Directory.Exists(path))
				{
					// Opens the cache folder in an Explorer window; if the folder does not exist,
					// nothing happens.
					Process.Start("Explorer.exe",path);
				}
			}
			catch (Exception)
			{
			}
		}


		private void ToolStripMenuItemViewSource_Click(object sender, EventArgs e)
		{
			// The source is shown in a separate, modeless window; if reading fails, it shows an
			// empty string.
			string Source = GetSourceCodeFromCurrentWebBrowser();
			FormViewSource fr = new FormViewSource(Source);
			fr.Show();
		}


		private void MenuItemWebEncoding_Click(object sender, EventArgs e)
		{
			try
			{
				// The menu text itself is passed to GetEncoding as the encoding name, so each
				// item's text must stay a valid name, and an unsupported one shows the exception
				// message. Only this tab's WebEncoding changes, and only until the next page's
				// charset replaces it in WebBrowser1_Navigated.
				CurrentBrowser.WebEncoding = Encoding.GetEncoding(((ToolStripMenuItem)sender).Text);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		public string GetSourceCodeFromCurrentWebBrowser()
		{
			try
			{
				// The selected browser's DocumentStream is read to the end with the tab's
				// WebEncoding; a null stream or any read error goes to the catch, which reports it
				// and returns an empty string.
				StreamReader sr = new StreamReader(CurrentBrowser.DocumentStream, CurrentBrowser.WebEncoding);
				string Source = sr.ReadToEnd();
				sr.Close();
				return Source;
			}
			catch
			{
				MessageBox.Show("* Null Source Code: Disabled or No Page Navigated!");
				return "";
			}
		}

		private void ToolStripMenuItemSponsor_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens the sponsor page in a new background tab.
				AddTabBrowser("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&bn=wa_dw_2.0.0&business=sponsor@mail.example&item_name=Alvafen%20Explorer&item_number=1&return=http://www.vendor.example&undefined_quantity=0&no_shipping=0&no_note=0");
			}
			catch(Exception)
			{
			}
		}

		private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Closing the main form ends the application even if other forms are still open.
			Application.Exit();
		}

		/// <summary>
		/// Handles one custom window message, 1025, whose LParam is read as a pointer to an ANSI
		/// string and shown in the status bar; every other message goes to the default procedure.
		/// The memory at LParam must still be valid when the message is handled, because it is read
		/// only here.
		/// </summary>
		protected override void DefWndProc(ref Message m)
		{
			if(m.Msg == 1025)
	        {
				//利用指针从内存中获得托管对象
				string StatusText = Marshal.PtrToStringAnsi(m.LParam);
	            DisplayStatusText(StatusText);
	        }
	        else
	        {
	            base.DefWndProc(ref m);
	        }
		}

		private void StatusStripMain_SizeChanged(object sender, EventArgs e)
		{
			// Keeps the status label 48 pixels narrower than the strip, leaving space at its right
			// end.
			ToolStripStatusText.Width = this.StatusStripMain.Width - 48;
		}


		private void ToolStripMenuItemSyncCookie_Click(object sender, EventArgs e)
		{
			try
			{
				// Runs the same cookie copy as DocumentCompleted, on demand, for the selected tab.
				SyncCookieToCC(CurrentBrowser);
			}
			catch (Exception)
			{
			}
		}

		private void ToolStripButtonTest_Click(object sender, EventArgs e)
		{
			try
			{
				// The hidden T1 button sends a fixed status line through
				// AlvafenProtocol.SendStatusText to exercise the status display path.
				AlvafenProtocol.SendStatusText("Getting http://intranet.example/bbs/images/d_6.gif");
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}

		}

	}
}
