/*
 * Finds and creates named items in one Word document: tables, identified by a name written in one
 * of their cells, and form fields, identified by their field names. Table lookups walk all tables,
 * nested ones included, into a name-to-table dictionary, which is kept between calls in fill mode.
 * Field lookups scan the form fields on every call. FillField writes values into fields and cuts
 * them to MAX_STRING_LENGTH unless DontTruncateLongStrings is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.Reporting;
using Microsoft.Office.Interop.Word;
using Convertors = Dravodor.JalmeZo.ApplicationServer.Converters;
using page = Microsoft.Office.Interop.Word.Page;
using pages = Microsoft.Office.Interop.Word.Pages;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    internal class WordDocumentHelper
    {
        public string FieldNamePrefix = "JalmeZo_Field";
        public const int MAX_STRING_LENGTH = 255;

        Microsoft.Office.Interop.Word.Document _Document;
        /// <summary>
        /// Cache for GetTableByName; null means it must be rebuilt from the document.
        /// </summary>
        Dictionary<string, Table> _DictTables;

         /// <summary>
        /// Не ограничивать длину текстового значения.
        /// </summary>
        public bool DontTruncateLongStrings { get; set; }
        

        public WordDocumentHelper(Microsoft.Office.Interop.Word.Document document)
        {
            _Document = document;
        }

        #region Работа с таблицами

        private void _FillTablesDictionary(Microsoft.Office.Interop.Word.Tables tables, Dictionary<string, Table> dictTables)
        {
            if (tables == null)
                return;
            // Word collections are 1-based, hence tables[i + 1]. A later table with the same name
            // overwrites an earlier one, and a table whose name cannot be read is skipped. The
            // recursion into nested tables runs in both cases.
            for (int i = 0; i < tables.Count; ++i)
            {
                Table tableInfo = tables[i + 1];

                // Получаем имя таблицы
                Row offsetRow;
                try
                {
                    WordTableHelper wordTableHelper = new WordTableHelper(tableInfo);
                    string tableName = wordTableHelper.GetTableName(out offsetRow);

                    if (!string.IsNullOrEmpty(tableName))
                    {
                        dictTables[tableName] = tableInfo;
                    }
                }
                catch (Exception e)
                {
                }
                _FillTablesDictionary(tableInfo.Tables, dictTables);
            }
        }

        /// <summary>
        /// Получить имя для новой таблицы.
        /// </summary>
        public string GetNextFreeTableName()
        {
            // WordTableHelper.GetTableName only accepts cell text that OID.FromString can parse,
            // so a name made here is one the table lookup can recognise later.
            return Convertors.OID.ToString(Convertors.OID.NewOID());
        }

        public Microsoft.Office.Interop.Word.Table GetTableByName(string name, bool fillMode)
        {
            Table table = null;

            // Outside fill mode the cache is dropped and rebuilt, so tables added or removed since
            // the last call are seen; in fill mode the first dictionary built is reused.
            if (!fillMode) _DictTables = null;

            if (_DictTables == null)
            {
                _DictTables = new Dictionary<string, Table>();
                _FillTablesDictionary(_Document.Tables, _DictTables);
            }
            _DictTables.TryGetValue(name, out table);

            return table;
        }

        #endregion //Работа с таблицами

        #region Работа с полями

        /// <summary>
        /// The form field of the document with the given name; null if there is none.
        /// </summary>
        public FormField GetFieldByName(string name)
        {
            foreach (FormField field in _Document.FormFields)
            {
                if (field.Name == name)
                    return field;
            }
            return null;
        }

        /// <summary>
        /// Name for a new form field: FieldNamePrefix and the first number, from 1, that no field
        /// of the document uses yet.
        /// </summary>
        public string GetNextFreeFieldName()
        {
            // Tries the prefix followed by 1, 2 and so on. With JalmeZo_Field1 and JalmeZo_Field3
            // present, JalmeZo_Field2 is returned. Each try rescans every form field.
            for (int i = 1; ; i++)
            {
                string name = FieldNamePrefix + i;
                if (GetFieldByName(name) == null)
                    return name;
            }
        }

        #endregion //Работа с полями

        /// <summary>
        /// Получение подстроки не длиннее MAX_STRING_LENGTH
        /// </summary>
        private string _GetSafeValue(string fieldValue)
        {
            string result = string.Empty;
            // Null or empty input gives an empty string; a 300-character value keeps its first 255
            // characters.
            if (!string.IsNullOrEmpty(fieldValue))
                result = (fieldValue.Length <= MAX_STRING_LENGTH) ? fieldValue : fieldValue.Substring(0, MAX_STRING_LENGTH);
            return result;
        }

        public Table AddTable(int rowsCount, int columnsCount, Selection selection)
        {
            object missing = System.Reflection.Missing.Value;
            return _Document.Tables.Add(selection.Range, rowsCount, columnsCount, ref missing, ref missing);
        }
        public void FillField(FormField field, string fieldValue)
        {
            string str = this.DontTruncateLongStrings ? fieldValue : this._GetSafeValue(fieldValue);
            try
            {
                // Line feeds are dropped before writing, and carriage returns are kept. If setting
                // Result fails, the same cleaned text goes straight into the field's range, and a
                // failure there is ignored.
                str = str.Replace("\n", "");
                field.Result = str;
            }
            catch (Exception e)
            {
                try
                {
                    field.Range.Text = str;
                }
                catch (Exception e1)
                {
                }
            }
        }
    }
}
