/*
 * Static helpers give PDF tables a uniform look. AddTable adds a table to a section with 2-point
 * padding on every side, and AddCellText fills an existing cell of a row with centered 8-point
 * text.
 */
using System;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    public class PdfMigraHelpers
    {
        #region **Tables**

        private static readonly Unit _TABLES_PADDING = new Unit(2, UnitType.Point);

        public static Table AddTable( MigraDocCore.DocumentObjectModel.Section section)
        {
            var table = section.AddTable();
            table.LeftPadding = _TABLES_PADDING;
            table.RightPadding = _TABLES_PADDING;
            table.TopPadding = _TABLES_PADDING;
            table.BottomPadding = _TABLES_PADDING;
            return table;
        }

        public static Cell AddCellText(Row row, String text, int cellIndex) {
            // The cell is looked up, not created, so cellIndex must fall within the row's cells.
            var cell = row.Cells[cellIndex];
            var para = cell.AddParagraph( text );
            para.Format.Alignment = ParagraphAlignment.Center;
            para.Format.Font.Size = new Unit( 8, UnitType.Point );
            return cell;
        }
        #endregion
    }
}
