/*
 * Wraps a Word table row and writes text into its cells by index. The DateTime overload writes
 * DateTime.MinValue as an empty cell and any other date as dd.MM.yyyy.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    class WordRow
    {
        private Row _Row;

        public WordRow(Row row)
        {
            _Row = row;
        }

        public void SetCellValue(int index, string text)
        {
            // The index follows Word's Cells collection, which starts at 1.
            _Row.Cells[index].Range.Text = text;
        }

        public void SetCellValue(int index, DateTime dt)
        {
            string s;
            if (dt == DateTime.MinValue)
            {
                s = string.Empty;
            }
            else
            {
                s = string.Format("{0:dd.MM.yyyy}", dt);
            }
            SetCellValue(index, s);
        }


    }
}
