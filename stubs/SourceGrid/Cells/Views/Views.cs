// Stand-in for the cell views of the SourceGrid library (namespace SourceGrid.Cells.Views), written from their
// callers (part 037): how a cell is drawn (colours, border, image place, wrapping and trimming of its text).
// One view may be shared by many cells.
using System.Drawing;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;

namespace SourceGrid.Cells.Views
{
    public interface IView
    {
        bool WordWrap { get; set; }

        /// <summary>The size the cell's content needs; a maxSize width of 0 or less means "no limit".</summary>
        Size Measure(CellContext context, Size maxSize);
    }

    public enum TrimmingMode
    {
        /// <summary>Text that does not fit is cut at the cell's edge.</summary>
        None,
        /// <summary>Text that does not fit ends with an ellipsis after the last whole character.</summary>
        Char
    }

    public class Cell : IView
    {
        public Cell()
        {
            ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            Border = new RectangleBorder(Color.LightGray, 1);
        }

        /// <summary>Color.Empty takes the grid's colour.</summary>
        public Color ForeColor { get; set; }

        /// <summary>Color.Empty leaves the grid's background.</summary>
        public Color BackColor { get; set; }

        public bool WordWrap { get; set; }

        public DevAge.Drawing.ContentAlignment ImageAlignment { get; set; }

        public RectangleBorder Border { get; set; }

        public TrimmingMode TrimmingMode { get; set; }

        public Size Measure(CellContext context, Size maxSize)
        {
            return CellPainter.Measure(this, context, maxSize);
        }

        internal virtual void Draw(Graphics graphics, Rectangle bounds, CellContext context)
        {
            CellPainter.Paint(this, graphics, bounds, context);
        }
    }

    public class ColumnHeader : Cell
    {
        public ColumnHeader()
        {
            BackColor = SystemColors.Control;
            Border = new RectangleBorder(SystemColors.ControlDark, 1);
        }

        internal override void Draw(Graphics graphics, Rectangle bounds, CellContext context)
        {
            base.Draw(graphics, bounds, context);
            Cells.ColumnHeader header = context.Cell as Cells.ColumnHeader;
            if (header != null && header.SortStatus != SortStatus.None)
                CellPainter.PaintSortGlyph(graphics, bounds, header.SortStatus == SortStatus.Ascending);
        }
    }
}
