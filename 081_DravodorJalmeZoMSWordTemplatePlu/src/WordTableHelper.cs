using System;
using Dravodor.JalmeZo.Reporting;
using Dravodor.JalmeZo.Reporting.Templates;
using Microsoft.Office.Interop.Word;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    /// <summary>
    /// Reads the template table layout: row 1 holds column headers, row 2 holds attribute unique
    /// names, row 3 holds the table name, and data starts at row 4.
    /// </summary>
    internal class WordTableHelper
    {
        #region Константы

        // Строка с заголовками колонок 
        private const int COLUMNS_HEADERS_ROW = 1;
        //Строка с уникальными именами колонок (атрибутов)
        private const int UNIQUE_NAMES_ROW = 2;
        // Строка с именем таблицы
        private const int TABLE_NAME_ROW = 3;

        private const int DATA_ROW = 4;

        #endregion //Константы

        Microsoft.Office.Interop.Word.Table _Table;

        public WordTableHelper(Table table)
        {
            _Table = table;
        }

        public Cell GetTableNameCell()
        {
            return _Table.Cell(TABLE_NAME_ROW, 1);
        }
        /// <summary>
        /// Получить ячейку с именем атрибута (колонки)
        /// </summary>
        public Cell GetColumnHeaderCell(int index)
        {
            return _Table.Cell(COLUMNS_HEADERS_ROW, index);
        }
        /// <summary>
        /// Получить ячейку с уникальным именем атрибута (колонки)
        /// </summary>
        public Cell GetColumnUniqueNameCell(int index)
        {
            return _Table.Cell(UNIQUE_NAMES_ROW, index);
        }
        /// <summary>
        /// Получить строку, в которой начинаются данные
        /// </summary>
        public int FirstDataRow
        {
            get { return DATA_ROW; }
        }
        /// <summary>
        /// Количество рядов в таблице
        /// </summary>
        public int TableRowCount
        {
            get { return _Table.Rows.Count; }
        }
        /// <summary>
        /// Количество колонок в таблице
        /// </summary>
        public int TableColumnCount
        {
            get { return _Table.Columns.Count; }
        }

        public Cell GetTableCell(int rowIndex, int columnIndex)
        {
            return _Table.Cell(rowIndex, columnIndex);
        }

        /// <summary>
        /// Получить имя таблицы и строку, в которой оно находится.
        /// </summary>
        public string GetTableName(out Row nameRow)
        {
            string result = string.Empty;

            nameRow = null;

            // Scans column by column and returns the first cell whose text, with '$' removed,
            // parses as an OID.
            for (int i = 1; i <= TableColumnCount; ++i)
            {
                for (int j = 1; j <= TableRowCount; ++j)
                {
                    Cell cell;
                    try
                    {
                        // Cell throws for positions that merged or uneven rows do not have; such
                        // positions are skipped.
                        cell = GetTableCell(j, i);
                    }
                    catch
                    {
                        continue;
                    }
                    // A null cell ends the scan and returns the text of the last cell read, not
                    // necessarily a valid name.
                    if (cell == null) return result;

                    result = TemplateFieldSettings.RemoveSepator(cell.Range.Text, '$');

                    try
                    {
                        Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(result);

                        nameRow = cell.Row;
                        return result;
                    }
                    catch 
                    {
                        continue;
                    }                    
                }
            }

            // With no OID found, this returns the text of the last cell read, or empty if no cell
            // was read; nameRow stays null.
            return result;
        }

       
    }
}
