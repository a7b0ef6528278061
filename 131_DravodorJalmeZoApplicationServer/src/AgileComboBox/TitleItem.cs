/*
 * Is the header row of the owner-drawn combo box. It fills its rectangle with a vertical
 * two-colour gradient and centers an optional image and its text as one block. Its ToString is
 * empty, so it renders no default text and sorts ahead of named entries. The static selection
 * handler, fed by AgileComboBoxTitleItemTracker, moves any selection that lands on a header to the
 * neighbouring row in the direction of travel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox
{
    internal class TitleItem : ItemBase
    {
        private string _Text;
        private Image _Image;
        private Color _GradientAColor;
        private Color _GradientBColor;
        /// <summary>
        /// This brush is created once per item and kept for the item's lifetime, unlike the
        /// per-draw brushes in ItemBase.
        /// </summary>
        private Brush _TextBrush;

        public TitleItem([NotNull] string text, Image image)
            : this(text, image, Color.LightGreen, Color.Green, Color.White)
        {
        }

        public TitleItem([NotNull] string text, Image image, Color gradientAColor, Color gradientBColor, Color textColor)
        {
            _Text = text;
            _Image = image;
            _GradientAColor = gradientAColor;
            _GradientBColor = gradientBColor;
            _TextBrush = new SolidBrush(textColor);
        }

        protected override void Measure(ComboBox comboBox, MeasureItemEventArgs e)
        {
            base.Measure(comboBox, e);

            if (_Image != null)
            {
                // The row grows to fit the image. For example, a 15-pixel row becomes 14 after the
                // base trim, then 16 for a 16-pixel image.
                e.ItemHeight = Math.Max(e.ItemHeight, _Image.Height);
            }
        }

        /// <summary>
        /// Returns the start coordinate that centers size s2 within size s1 starting at c. For
        /// example, c=0, s1=200 and s2=60 give 70. Integer division rounds toward zero.
        /// </summary>
        private static int _Center(int c, int s1, int s2)
        {
            return c + (s1 - s2) / 2;
        }

        protected override void Draw(ComboBox comboBox, DrawItemEventArgs e)
        {
            Graphics graphic = e.Graphics;
            Rectangle bounds = e.Bounds;
            // For bounds (0, 20, 200, 16), the gradient rectangle becomes (-2, 18, 202, 18). The
            // offset moves it one pixel up and left, and the inflate grows each side by one more.
            Rectangle reducedBounds = bounds;
            reducedBounds.Offset(-1, -1);
            reducedBounds.Inflate(1, 1);

            using (Brush bgBrush = new LinearGradientBrush(reducedBounds, _GradientAColor, _GradientBColor, LinearGradientMode.Vertical))
            {
                graphic.FillRectangle(bgBrush, bounds);
            }

            Font font = e.Font;
            SizeF textSize = graphic.MeasureString(_Text, font);

            int textXPosition = _Center(e.Bounds.X, e.Bounds.Width, (int)textSize.Width);
            int textYPosition = e.Bounds.Y;

            if (_Image != null)
            {
                // The image and text are centered as a pair. With 60-pixel text in a 200-pixel row
                // and a 16-pixel image, the image starts at 62 and the text at 78, so the 76-pixel
                // block spans 62 to 138.
                textXPosition -= _Image.Width / 2;
                graphic.DrawImageUnscaled(_Image, textXPosition, _Center(textYPosition, e.Bounds.Height, _Image.Height));
                textXPosition += _Image.Width;
            }

            graphic.DrawString(_Text, font, _TextBrush, textXPosition, _Center(textYPosition, e.Bounds.Height, (int)textSize.Height));
        }

        /// <summary>
        /// This method is automatically called by the combobox for rendering.
        /// </summary>
        /// <returns>
        /// Empty string because it should not be rendered.
        /// </returns>
        public override string ToString()
        {
            return string.Empty;
        }

        public static void ComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e, ref int state)
        {
            ComboBox comboBox = (ComboBox)sender;

            if (comboBox.SelectedIndex != -1)
            {
                if (comboBox.SelectedItem is TitleItem)
                {
                    int currentIndex = comboBox.SelectedIndex;

                    // An index above the previous one means the selection moved down.
                    if (currentIndex > state)
                    {
                        if (currentIndex != comboBox.Items.Count - 1)
                        {
                            // Setting SelectedIndex raises this event again, so consecutive
                            // headers are skipped recursively. A header in the last position stays
                            // selected.
                            comboBox.SelectedIndex = currentIndex + 1;
                        }
                    }
                    else
                    {
                        if (currentIndex != 0)
                        {
                            comboBox.SelectedIndex = currentIndex - 1;
                        }
                        else
                        {
                            if (comboBox.Items.Count > 1)
                            {
                                // State is reset before moving so the nested call sees a downward
                                // move from 0 and also steps past a header at index 1.
                                state = 0;
                                comboBox.SelectedIndex = 1;
                            }
                        }
                    } // if
                } // if

                // This records the index finally selected. For example, with [Title, A, B, Title,
                // C] and B selected, pressing down lands on 3, which is redirected to 4, and state
                // ends as 4.
                state = comboBox.SelectedIndex;
            } // if
        }
    } // TitleItem
} // Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox
