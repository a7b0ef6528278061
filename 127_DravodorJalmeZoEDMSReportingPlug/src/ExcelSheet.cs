/*
 * Small wrapper over an Excel interop worksheet that writes single cells addressed by row number
 * and column letter. Integers are stored as numbers, while strings and dates are written as text
 * so Excel keeps them exactly as given.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Diagnostics.Contracts;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    class ExcelSheet
    {
        private Worksheet _Sheet;

        public ExcelSheet(Worksheet sheet)
        {
            _Sheet = sheet;
        }

        public void SetCellValue(int row, string cell, int val)
        {
            ((Range)_Sheet.Cells[row, cell]).Value = val;
        }

        /// <summary>
        /// The "@" text format is set before the value, so strings such as leading-zero numbers are
        /// not converted by Excel.
        /// </summary>
        public void SetCellValue(int row, string cell, string val)
        {
            Range r = (Range)_Sheet.Cells[row, cell];
            r.NumberFormat = "@";
            r.Value = val;
        }

        /// <summary>
        /// The date is written as dd.MM.yyyy text through the string overload; DateTime.MinValue
        /// stands for no date and gives an empty cell.
        /// </summary>
        public void SetCellValue(int row, string cell, DateTime dt)
        {
            string val = string.Empty;
            if (dt != DateTime.MinValue)
            {
                val = string.Format("{0:dd.MM.yyyy}", dt);
            }
            SetCellValue(row, cell, val);
        }
    }
}
