/*
 * A split button with a Checked state; when it is set, a highlighted background and border are
 * painted before the normal drawing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CydeRel
{
	// A split button that can be checked, drawn then as a checked ToolStripButton is.
	public class ToolStripSplitButtonA : ToolStripSplitButton
	{
		private bool IsChecked = false;

		public bool Checked
		{
			get
			{
				return IsChecked;
			}
			set
			{
				IsChecked = value;
				// Repaints so the new state shows at once.
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(IsChecked)
			{
				// Width and height less one keep the border's right and bottom edges inside the
				// control.
				Rectangle ButtonRect = new Rectangle(Point.Empty, new Size(this.Width - 1, this.Height - 1));
				using(Brush CheckedBrush = new SolidBrush(ProfessionalColors.ButtonCheckedHighlight))
				{
					e.Graphics.FillRectangle(CheckedBrush, ButtonRect);
				}
				using(Pen CheckedPen = new Pen(ProfessionalColors.ButtonSelectedHighlightBorder))
				{
					e.Graphics.DrawRectangle(CheckedPen, ButtonRect);
				}
			}
			base.OnPaint(e);
		}
	}
}
