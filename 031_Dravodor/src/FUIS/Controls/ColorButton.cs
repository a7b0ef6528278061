using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.FUIS.Controls
{
    /// <summary>
    /// Button that shows and picks a colour: a click opens a menu with the automatic colour, a
    /// small palette and "more colours" (the colour dialog). Changed is raised when the colour
    /// changes.
    /// </summary>
    public class ColorButton : Button
    {
        private static readonly Color[] _Palette =
        {
            Color.White, Color.Black, Color.Gray, Color.Silver, Color.Red, Color.Orange,
            Color.Yellow, Color.LightYellow, Color.Lime, Color.LightGreen, Color.Cyan,
            Color.LightBlue, Color.Blue, Color.Purple, Color.Pink, Color.Brown
        };

        private Color _Color = SystemColors.Window;

        /// <summary>
        /// Text of the menu item that restores the automatic colour (the window colour).
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        public string Automatic { get; set; }

        /// <summary>
        /// Text of the menu item that opens the colour dialog.
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        public string MoreColors { get; set; }

        [Category("Appearance")]
        public Color Color
        {
            get { return _Color; }
            set
            {
                if (_Color == value)
                    return;
                _Color = value;
                Invalidate();
                if (Changed != null)
                    Changed(this, EventArgs.Empty);
            }
        }

        public event EventHandler Changed;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(Automatic ?? string.Empty, null, delegate { Color = SystemColors.Window; });
            foreach (Color color in _Palette)
            {
                Color itemColor = color;
                ToolStripMenuItem item = new ToolStripMenuItem(color.Name, _CreateSwatch(color, 16, 16), delegate { Color = itemColor; });
                menu.Items.Add(item);
            }
            menu.Items.Add(MoreColors ?? string.Empty, null, delegate
            {
                using (ColorDialog dialog = new ColorDialog())
                {
                    dialog.Color = Color;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        Color = dialog.Color;
                }
            });
            menu.Closed += delegate { BeginInvoke(new MethodInvoker(menu.Dispose)); };
            menu.Show(this, new Point(0, Height));
        }

        private static Bitmap _CreateSwatch(Color color, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, 0, 0, width, height);
                g.DrawRectangle(Pens.Black, 0, 0, width - 1, height - 1);
            }
            return bitmap;
        }

        /// <summary>
        /// Draws the chosen colour as a bar across the lower part of the button.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            Rectangle bar = new Rectangle(6, Height - 10, Math.Max(0, Width - 12), 4);
            using (SolidBrush brush = new SolidBrush(_Color))
                pevent.Graphics.FillRectangle(brush, bar);
            pevent.Graphics.DrawRectangle(SystemPens.ControlDark, bar);
        }
    }
}
