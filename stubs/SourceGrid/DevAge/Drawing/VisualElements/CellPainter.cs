// Part of the stand-in for the DevAge drawing library (namespace DevAge.Drawing.VisualElements, which callers in
// part 037 import), written from those callers: draws and measures a cell's background, border, image and text.
using System;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
using CellView = SourceGrid.Cells.Views.Cell;

namespace DevAge.Drawing.VisualElements
{
    internal static class CellPainter
    {
        private const int _Padding = 2;

        internal static void Paint(CellView view, Graphics graphics, Rectangle bounds, CellContext context)
        {
            Grid grid = context.Grid;
            if (!view.BackColor.IsEmpty)
            {
                using (Brush brush = new SolidBrush(view.BackColor))
                    graphics.FillRectangle(brush, bounds);
            }

            Rectangle content = Rectangle.Inflate(bounds, -_Padding, -_Padding);
            System.Drawing.Image image = context.Cell is SourceGrid.Cells.ICell ? ((SourceGrid.Cells.ICell)context.Cell).Image : null;
            if (image != null)
            {
                int x = view.ImageAlignment == ContentAlignment.MiddleCenter
                    ? content.Left + (content.Width - image.Width) / 2
                    : content.Left;
                int y = content.Top + (content.Height - image.Height) / 2;
                graphics.DrawImage(image, new Rectangle(x, y, image.Width, image.Height));
                if (view.ImageAlignment == ContentAlignment.MiddleLeft)
                    content = Rectangle.FromLTRB(content.Left + image.Width + _Padding, content.Top, content.Right, content.Bottom);
            }

            string text = context.DisplayText;
            if (!string.IsNullOrEmpty(text) && content.Width > 0)
            {
                Color foreColor = view.ForeColor.IsEmpty ? grid.ForeColor : view.ForeColor;
                TextRenderer.DrawText(graphics, text, grid.Font, content, foreColor, TextFlags(view));
            }

            if (view.Border.Width > 0)
            {
                using (Pen pen = new Pen(view.Border.Color, view.Border.Width))
                {
                    graphics.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                    graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                }
            }
        }

        internal static Size Measure(CellView view, CellContext context, Size maxSize)
        {
            int width = 2 * _Padding;
            int height = 2 * _Padding;
            System.Drawing.Image image = context.Cell is SourceGrid.Cells.ICell ? ((SourceGrid.Cells.ICell)context.Cell).Image : null;
            if (image != null)
            {
                width += image.Width + _Padding;
                height += image.Height;
            }
            string text = context.DisplayText;
            if (!string.IsNullOrEmpty(text))
            {
                Font font = context.Grid != null ? context.Grid.Font : Control.DefaultFont;
                Size proposed = maxSize.Width > 0 ? new Size(Math.Max(1, maxSize.Width - width), 0) : Size.Empty;
                Size textSize = TextRenderer.MeasureText(text, font, proposed, TextFlags(view));
                width += textSize.Width;
                height = Math.Max(height, textSize.Height + 2 * _Padding);
            }
            return new Size(width, height);
        }

        internal static void PaintSortGlyph(Graphics graphics, Rectangle bounds, bool ascending)
        {
            int x = bounds.Right - 12;
            int y = bounds.Top + bounds.Height / 2;
            Point[] triangle = ascending
                ? new[] { new Point(x, y + 2), new Point(x + 8, y + 2), new Point(x + 4, y - 3) }
                : new[] { new Point(x, y - 2), new Point(x + 8, y - 2), new Point(x + 4, y + 3) };
            graphics.FillPolygon(SystemBrushes.ControlDark, triangle);
        }

        private static TextFormatFlags TextFlags(CellView view)
        {
            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.NoPrefix;
            flags |= view.WordWrap ? TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter
                                   : TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
            if (view.TrimmingMode == SourceGrid.Cells.Views.TrimmingMode.Char)
                flags |= TextFormatFlags.EndEllipsis;
            return flags;
        }
    }
}
