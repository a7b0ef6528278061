/*
 * A two-pixel-high, non-tab-stop control painted as a grey top row over a white bottom row, giving
 * an etched separator line.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.FUIS
{
    public class EtchedLine : Control
    {
        public EtchedLine()
        { InitializeComponent(); }

        private void InitializeComponent()
        {
            SuspendLayout();
            TabStop = false;
            ResumeLayout(false);
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics graphics = pe.Graphics;
            // The grey pen is created here and disposed after use. Pens.White is a shared system
            // pen and is not disposed.
            using (Pen pen = new Pen(Color.FromArgb(0x80, 0x80, 0x80)))
            { graphics.DrawLine(pen, new Point(0, 0), new Point(Width, 0)); }
            graphics.DrawLine(Pens.White, new Point(0, 1), new Point(Width, 1));
            base.OnPaint(pe);
        }
        protected override Size DefaultSize
        { get { return new Size(75, 2); } }
        /// <summary>
        /// This Width hides Control.Width. Assigning through it resets the height to 2, while
        /// setting the base Width or Size directly does not.
        /// </summary>
        [Browsable(true), Category("Layout"), Description("Gets/Sets the width of the line")]
        public int Width
        {
            get { return Size.Width; }
            set { Size = new Size(value, 2); }
        }
    }
}
