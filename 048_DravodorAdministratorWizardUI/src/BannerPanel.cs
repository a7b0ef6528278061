/*
 * Panel that paints its own background as a vertical gradient from a fixed color at the top to
 * white at the bottom, double-buffered and fully repainted on each resize.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dravodor.AdministratorWizard.UI
{
	[System.ComponentModel.DesignerCategory("Code")]
	public class BannerPanel : System.Windows.Forms.Panel
	{
		public BannerPanel() : base()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Both points share the left edge, so the gradient varies only from top to bottom; the
			// brush is disposed after each paint.
			using (LinearGradientBrush linBrush = new LinearGradientBrush(
				new Point(ClientRectangle.Left, ClientRectangle.Top),
				new Point(ClientRectangle.Left, ClientRectangle.Bottom),
				Color.FromArgb(146, 168, 208),
				Color.White))
			{
				e.Graphics.FillRectangle(linBrush, ClientRectangle);
			}
		}
	}
}
