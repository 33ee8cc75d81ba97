/*
 * An About dialog owned by the main form; it shows the assembly's version and, depending on
 * FormSetting.K3, the registered name or an unregistered notice.
 */
using System;
using System.Windows.Forms;

namespace CydeRel
{
    public partial class FormAbout : Form
    {
        public FormAbout(FormMain Main)
        {
            InitializeComponent();
            this.Owner = Main;
            LabelName.Text = "CydeRel " + typeof(FormAbout).Assembly.GetName().Version.ToString();
            if (FormSetting.K3)
            {
                LabelReg.Text = "Registered to " + FormSetting.RegName;
            }
            else
            {
                LabelReg.Text = "This copy is unregistered.";
            }
        }
    }
}
