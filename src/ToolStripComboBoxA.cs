using System.Windows.Forms;

namespace CydeRel
{
	// The URL box.
	public class ToolStripComboBoxA : ToolStripComboBox
	{
	}
}
