/*
 * Shows the given page source in a read-only, unwrapped, unlimited-length text box.
 */
using System;
using System.Windows.Forms;

namespace CydeRel
{
    public partial class FormViewSource : Form
    {
        public FormViewSource(string Source)
        {
            InitializeComponent();
            TextBoxSource.Text = Source;
        }
    }
}
