/*
 * Settings dialog that loads two proxy lists from the current user's Software\Alvafen\Explorer
 * registry key into list views. The user adds rows with the Add buttons or removes the selected
 * row through a Delete context menu. OK writes both lists back, together with the load-image,
 * flash, CSS and JS flags and the user agent, which also go into AlvafenProtocol's static fields.
 * Each list is stored as one string, with rows separated by '|' and name split from value by '^';
 * the constructor parses this and ButtonOK_Click rebuilds it. RefreshIESettings is a static helper
 * that needs no form instance and pushes a proxy string to WinINet.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.Security;
using SHDocVw;
using Microsoft.Win32;

namespace CydeRel
{
    public partial class FormSetting : Form
    {
        #region Windows DLLImport
        /// <summary>
        /// Sequential layout mirrors WinINet's INTERNET_PROXY_INFO: an access-type DWORD followed
        /// by two pointers to ANSI strings, so the field order must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Struct_INTERNET_PROXY_INFO
        {
            public int dwAccessType;
            public IntPtr proxy;
            public IntPtr proxyBypass;
        };

        /// <summary>
        /// SetLastError lets a caller read the Win32 error through Marshal.GetLastWin32Error after
        /// a false return.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int lpdwBufferLength);
        #endregion

        public static bool K3 = false;
        public static string RegName = "";

        #region Proxy Refresh
        public static void RefreshIESettings(string strProxy)
        {
            const int INTERNET_OPTION_PROXY = 38;
            const int INTERNET_OPEN_TYPE_PROXY = 3;
            const int INTERNET_OPEN_TYPE_DIRECT = 1;

            Struct_INTERNET_PROXY_INFO struct_IPI;
            if (String.IsNullOrEmpty(strProxy))
            {
                // Use default connection
                struct_IPI.dwAccessType = INTERNET_OPEN_TYPE_DIRECT;
            }
            else
            {
                // Use connection with specified proxy
                struct_IPI.dwAccessType = INTERNET_OPEN_TYPE_PROXY;
            }
            // The strings go into unmanaged ANSI memory because the struct carries raw pointers,
            // not managed strings.
            struct_IPI.proxy = Marshal.StringToHGlobalAnsi(strProxy);
            struct_IPI.proxyBypass = Marshal.StringToHGlobalAnsi("local");

            // StructureToPtr copies the struct into a block sized from its marshalled layout,
            // which gives InternetSetOption both a pointer and a matching byte length.
            IntPtr intptrStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(struct_IPI));
            Marshal.StructureToPtr(struct_IPI, intptrStruct, true);
            // A zero handle applies the option to the whole process rather than to one open
            // session.
            InternetSetOption(IntPtr.Zero, INTERNET_OPTION_PROXY, intptrStruct, Marshal.SizeOf(struct_IPI));
            // Each buffer is freed with the call that matches its allocator, and only after
            // InternetSetOption returns, because the struct points into them.
            Marshal.FreeHGlobal(struct_IPI.proxy);
            Marshal.FreeHGlobal(struct_IPI.proxyBypass);
            Marshal.FreeCoTaskMem(intptrStruct);
        }
        #endregion
        public FormSetting()
        {
            InitializeComponent();
            // The key is opened read-only and not created, so the constructor expects
            // Software\Alvafen\Explorer to exist under the current user before the dialog opens.
            RegistryKey mykey = Registry.CurrentUser.OpenSubKey("Software\\Alvafen\\Explorer", false);
            string strProxyList = (string)mykey.GetValue("ProxyList");
            if (!String.IsNullOrEmpty(strProxyList))
            {
                string[] arrProxyList = strProxyList.Split('|');
                foreach (string strProxy in arrProxyList)
                {
                    string[] arrProxy = strProxy.Split('^');
                    // A row without '^' is skipped, and parts after the second are dropped:
                    // "a^b^c" loads as name a, server b.
                    if (arrProxy.Length >= 2)
                    {
                        string strName = arrProxy[0];
                        string strIPPort = arrProxy[1];
                        ListViewItem itemProxy = new ListViewItem(strName);
                        itemProxy.SubItems.Add(strIPPort);
                        ListViewProxy.Items.Add(itemProxy);
                    }
                }
            }
            // Parsed the same way as ProxyList, with the second part holding a URL.
            string strAlvafenProxyList = (string)mykey.GetValue("AlvafenProxyList");
            if (!String.IsNullOrEmpty(strAlvafenProxyList))
            {
                string[] arrAlvafenProxyList = strAlvafenProxyList.Split('|');
                foreach (string strAlvafenProxy in arrAlvafenProxyList)
                {
                    string[] arrAlvafenProxy = strAlvafenProxy.Split('^');
                    if (arrAlvafenProxy.Length >= 2)
                    {
                        string strName = arrAlvafenProxy[0];
                        string strUrl = arrAlvafenProxy[1];
                        ListViewItem itemAlvafenProxy = new ListViewItem(strName);
                        itemAlvafenProxy.SubItems.Add(strUrl);
                        ListViewAlvafenProxy.Items.Add(itemAlvafenProxy);
                    }
                }
            }
            // The checkboxes and user agent are filled from AlvafenProtocol's current values, not
            // read from the registry here.
            CheckBoxLoadImage.Checked = AlvafenProtocol.LoadImage;
            CheckBoxLoadFlash.Checked = AlvafenProtocol.LoadFlash;
            CheckBoxLoadCSS.Checked = AlvafenProtocol.LoadCSS;
            CheckBoxLoadJS.Checked = AlvafenProtocol.LoadJS;
            ComboBoxUserAgent.Text = AlvafenProtocol.UserAgent;
            mykey.Close();
        }

        #region Add Proxy
        private void ButtonAddProxy_Click(object sender, EventArgs e)
        {
            // Trimming both fields means whitespace-only input counts as empty.
            string strName = TextBoxProxyName.Text.Trim();
            string strProxy = TextBoxProxyServer.Text.Trim();
            #region Empty Check
            if (String.IsNullOrEmpty(strProxy))
            {
                return;
            }
            #endregion
            #region Check Proxy Server IP
            if (!System.Text.RegularExpressions.Regex.IsMatch(strProxy, "[^:]+:\\d+$"))
            {
                MessageBox.Show("Incorrect Proxy Server! \r\nFormat: 127.0.0.1:8080");
                return;
            }
            #endregion
            #region Empty Name
            if (String.IsNullOrEmpty(strName))
            {
                // With no name given, the server text doubles as the row's label.
                strName = strProxy;
            }
            #endregion
            // Rows are appended without a duplicate check, so the same server can appear twice.
            ListViewItem itemProxy = new ListViewItem(strName);
            itemProxy.SubItems.Add(strProxy);
            ListViewProxy.Items.Add(itemProxy);
        }
        #endregion

        #region ListView Click
        /// <summary>
        /// Each click with a selected row builds a fresh one-item menu and replaces the list's
        /// ContextMenuStrip, so Delete is offered only after a row has been selected.
        /// </summary>
        private void ListViewProxy_MouseClick(object sender, MouseEventArgs e)
        {
            if (ListViewProxy.SelectedItems.Count < 1)
            {
                return;
            }
            ContextMenuStrip pmenu = new ContextMenuStrip();
            pmenu.Items.Add("Delete", null, new EventHandler(ListViewProxyRightClick));
            ListViewProxy.ContextMenuStrip = pmenu;
        }
        #endregion

        #region ListView RightClick
        private void ListViewProxyRightClick(object sender, EventArgs e) 
        {
            try
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                string strTitle = item.Text;
                // Dispatch is by the menu item's text, so it must stay "Delete" as added in
                // ListViewProxy_MouseClick.
                switch (strTitle)
                {
                    // MultiSelect is off, so index 0 is the only selected row; with none selected
                    // the index throws and the empty catch leaves the list unchanged.
                    case "Delete":
                        // Delete Selected Proxy
                        ListViewProxy.SelectedItems[0].Remove();
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region OK
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // Writable open of the same key the constructor reads.
            RegistryKey mykey = Registry.CurrentUser.OpenSubKey("Software\\Alvafen\\Explorer", true);

            // Proxy List
            string strProxyList = "";
            foreach (ListViewItem itemProxy in ListViewProxy.Items)
            {
                if (!String.IsNullOrEmpty(strProxyList))
                {
                    strProxyList += "|";
                }
                // Every row has SubItems[1] because both the constructor and the Add button add
                // exactly one subitem.
                strProxyList += itemProxy.Text + "^" + itemProxy.SubItems[1].Text;
            }
            mykey.SetValue("ProxyList", strProxyList);
            string strAlvafenProxyList = "";
            foreach (ListViewItem itemAlvafenProxy in ListViewAlvafenProxy.Items)
            {
                if (!String.IsNullOrEmpty(strAlvafenProxyList))
                {
                    strAlvafenProxyList += "|";
                }
                strAlvafenProxyList += itemAlvafenProxy.Text + "^" + itemAlvafenProxy.SubItems[1].Text;
            }
            mykey.SetValue("AlvafenProxyList", strAlvafenProxyList);
            // The static AlvafenProtocol values are set before being written, so the running
            // session uses the new choices even if later registry writes fail.
            AlvafenProtocol.LoadImage = CheckBoxLoadImage.Checked;
            AlvafenProtocol.LoadFlash = CheckBoxLoadFlash.Checked;
            AlvafenProtocol.LoadCSS = CheckBoxLoadCSS.Checked;
            AlvafenProtocol.LoadJS = CheckBoxLoadJS.Checked;
            // SetValue stores a bool through ToString, so these become the strings "True" and
            // "False" rather than DWORD values.
            mykey.SetValue("LoadImage", AlvafenProtocol.LoadImage);
            mykey.SetValue("LoadFlash", AlvafenProtocol.LoadFlash);
            mykey.SetValue("LoadCSS", AlvafenProtocol.LoadCSS);
            mykey.SetValue("LoadJS", AlvafenProtocol.LoadJS);
            // The trimmed text, typed or picked from the combo's preset list, becomes the user
            // agent.
            AlvafenProtocol.UserAgent = ComboBoxUserAgent.Text.Trim();
            mykey.SetValue("UserAgent", AlvafenProtocol.UserAgent);
            mykey.Close();
            // Close ends the dialog, so ShowDialog returns Cancel (its FormClosed also re-enables the
            // main window, which Mono needs), and Dispose frees it.
            this.Close();
            this.Dispose();
        }
        #endregion

        /// <summary>
        /// Closes without touching the registry or AlvafenProtocol, so rows added or deleted in the
        /// dialog are discarded.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        #region Add Alvafen Proxy
        private void ButtonAddAlvafenProxy_Click(object sender, EventArgs e)
        {
            string strName = TextBoxAlvafenProxyName.Text.Trim();
            string strProxy = TextBoxAlvafenProxyServer.Text.Trim();
            #region Empty Check
            if (String.IsNullOrEmpty(strProxy))
            {
                return;
            }
            #endregion
            #region Check Proxy Server IP
            if (strProxy.IndexOf("http") < 0)
            {
                MessageBox.Show("Incorrect AlvafenProxy Server! \r\nFormat: http://192.168.0.1/alvafen.php");
                return;
            }
            #endregion
            #region Empty Name
            if (String.IsNullOrEmpty(strName))
            {
                strName = strProxy;
            }
            #endregion
            ListViewItem itemProxy = new ListViewItem(strName);
            itemProxy.SubItems.Add(strProxy);
            ListViewAlvafenProxy.Items.Add(itemProxy);
        }
        #endregion

        #region ListViewAlvafenProxy Click
        /// <summary>
        /// Same menu-rebuilding pattern as ListViewProxy_MouseClick, wired to the Alvafen list's
        /// own delete handler.
        /// </summary>
        private void ListViewAlvafenProxy_MouseClick(object sender, MouseEventArgs e)
        {
            if (ListViewAlvafenProxy.SelectedItems.Count < 1)
            {
                return;
            }
            ContextMenuStrip pmenu = new ContextMenuStrip();
            pmenu.Items.Add("Delete", null, new EventHandler(ListViewAlvafenProxyRightClick));
            ListViewAlvafenProxy.ContextMenuStrip = pmenu;
        }
        #endregion

        #region ListView Alvafen Proxy Right Click
        private void ListViewAlvafenProxyRightClick(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                string strTitle = item.Text;
                switch (strTitle)
                {
                    // As in ListViewProxyRightClick, only the "Delete" text acts, and the index
                    // error from an empty selection is swallowed.
                    case "Delete":
                        // Delete Selected Proxy
                        ListViewAlvafenProxy.SelectedItems[0].Remove();
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
