using System;
using System.IO;
using System.Windows.Forms;

namespace CydeRel
{
    public partial class FormAddFavorite : Form
    {
        public FormAddFavorite(string FavoritesPath, string FolderName, string Title)
        {
            InitializeComponent();
            TextBoxTitle.Text = Title;
            // "Favorites" is the top folder; the folders under it are named by their path relative
            // to it.
            ComboBoxFolder.Items.Add("Favorites");
            foreach (string strFolder in Directory.GetDirectories(FavoritesPath, "*", SearchOption.AllDirectories))
            {
                ComboBoxFolder.Items.Add(strFolder.Substring(FavoritesPath.Length + 1));
            }
            ComboBoxFolder.SelectedIndex = 0;
            // The dialog starts on the folder whose menu was used; that menu shows the folder's
            // name as ReadFavoritesDisplayLinks gives it.
            foreach (string strFolder in ComboBoxFolder.Items)
            {
                if (Path.GetFileName(strFolder) == FolderName)
                {
                    ComboBoxFolder.SelectedItem = strFolder;
                    break;
                }
            }
        }

        public string Title
        {
            get { return TextBoxTitle.Text.Trim(); }
        }

        public string Folder
        {
            get { return ComboBoxFolder.Text; }
        }
    }
}
