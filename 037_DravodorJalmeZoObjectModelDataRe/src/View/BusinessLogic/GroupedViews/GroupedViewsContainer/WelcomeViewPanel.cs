/*
 * Shows a panel with one link label, carrying either loading text or welcome text, and centres it
 * on each layout pass. Only the welcome mode wires the label's click to CreateNewClick. OnLayout
 * sizes the label from its measured text plus padding.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Dravodor.FUIS;

    public class WelcomeViewPanel : Panel
    {
        private LinkLabel _LinkLabel;

        public WelcomeViewPanel(Boolean loading)
        {
            this.SuspendLayout();
            try
            {
                this._LinkLabel = new LinkLabel();
                this._LinkLabel.Size = new System.Drawing.Size(100, 23);
                this._LinkLabel.Text = loading ? Resource.LoadingText : Resource.WelcomeViewText;

                // In loading mode no handler is attached, so clicking the label raises nothing.
                if (!loading)
                {
                    this._LinkLabel.Click += new EventHandler(_Button_Click);
                }

                this._LinkLabel.Parent = this;
            }
            finally
            {
                // Passing false defers layout, so the label is first positioned on a later
                // OnLayout.
                this.ResumeLayout(false);
            }
        }

        public event EventHandler CreateNewClick;

        private void _Button_Click(Object sender, EventArgs e)
        {
            if (CreateNewClick != null)
            {
                CreateNewClick(sender, e);
            }
        }

        private Size GetTextPreferredSize()
        {
            // Text is measured within the panel's bounds using left, top and word-break flags.
            Size s = GdiTextUtils.MeasureText(this.Bounds, _LinkLabel.Font, (int)TextFormatFlags.Left | (int)TextFormatFlags.Top | (int)TextFormatFlags.WordBreak, _LinkLabel.Text);

            // Padding: text measuring 184 wide becomes 200; in a 300-wide client area spaceX is
            // (300-200)/2 = 50.
            s.Width += 16;
            s.Height += 10;

            return s;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            Point origin = new Point();

            Size s = this.GetTextPreferredSize();

            int spaceX = (this.ClientRectangle.Width - s.Width) / 2;

            // A panel narrower than the label pins it to the left edge, so it overflows to the
            // right instead of off the left.
            if (spaceX < 0)
            {
                spaceX = 0;
            }

            int spaceY = (this.ClientRectangle.Height - s.Height) / 2;

            if (spaceY < 0)
            {
                spaceY = 0;
            }

            origin.X = spaceX;
            origin.Y = spaceY;

            // The label keeps its full preferred size and is not clipped to the client area.
            _LinkLabel.Bounds = new Rectangle(origin, s);
        }
    }
}
