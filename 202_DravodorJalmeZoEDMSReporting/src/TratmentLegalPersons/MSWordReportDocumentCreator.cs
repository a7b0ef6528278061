using System;
using System.Collections.Generic;
using MSWORD = Microsoft.Office.Interop.Word;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.EDMS.Reporting.Interface;


namespace Dravodor.JalmeZo.EDMS.Reporting.TratmentLegalPersons
{
    /// <summary>
    /// Класс, производящий заполнение MS Word документа на основе входных данных, выборка которых была произведена ранее.
    /// </summary>
    public class MSWordReportDocumentCreator
    {
        #region statics
        /// <summary>
        /// Тип формируемого репорта
        /// </summary>
        public enum ReportTypeFields
        {
            /// <summary>
            /// Репорт будет формироваться на основе не группированных по исполнителям данных
            /// </summary>
            PlainReport,
            /// <summary>
            /// Репорт будет формироваться на основе группированных по исполнителям данных
            /// </summary>
            GroupingReport,
            /// <summary>
            /// Тип репорта является не специфицированным
            /// </summary>
            Unspecified
        }

        /// <summary>
        /// Инициирование создания репорта с последующим его заполнением данными.
        /// </summary>
        /// <param name="sourceFileName">файл-образец репорта (шаблон), на основе которого будет создан будущий отчет</param>
        /// <param name="values">Перечень информационных блоков, каждый из которых содержит информацию о контроле документа</param>
        /// <param name="executor2data">Список исполнителей с группированными по ним информационными блоками</param>
        /// <param name="progressBar">шкалу загрузки, что обновляется в ходе заполнения репорта</param>
        /// <param name="session">Текущая JalmeZo-сессия</param>
        public static void Run(string sourceFileName, ControlInformation[] values, SortedDictionary<ExecutorDescription, ExecutorData> executor2data, IProgress progressBar, IJalmeZoSession session, ReportTypeFields reportType)
        {
            // Without a template, session or progress bar the report cannot be built; the user
            // gets the same message as for an empty selection.
            if(string.IsNullOrEmpty(sourceFileName) || session == null || progressBar == null)
            {
                System.Windows.Forms.MessageBox.Show(Resource.NoFindedRecords, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            bool isGrouping = false;
            // A null values array switches to the grouped mode, which reads executor2data instead.
            if(values == null)
            {
                isGrouping = true;
            }
            // Grouped rows have 6 columns and plain rows 7; this count must match what
            // ToMSWordStringArray returns for the report type.
            int colCount = reportType == ReportTypeFields.GroupingReport ? 6 : 7;
            int notNullIndex = 0;
            if(!isGrouping)
            {
                for(int i = 0; i < values.Length; i++)
                {
                    if(values[i] != null)
                        notNullIndex++;
                }
            }
            // Stops when the plain list has no non-null records or the grouped dictionary is
            // empty or null, so the catches below show only real errors.
            if( (notNullIndex <= 0 && !isGrouping) || ((executor2data == null || executor2data.Count <= 0) && isGrouping != false) )
            {
                System.Windows.Forms.MessageBox.Show(Resource.NoFindedRecords, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            MSWORD.Application app = new MSWORD.Application();
            object SourceFileName = sourceFileName;
            object noParam = System.Type.Missing;
            MSWORD.Document doc = null;
            try
            {
                doc = app.Documents.Open(ref SourceFileName, ref noParam, ref noParam, ref noParam, ref noParam, ref noParam,
                                                     ref noParam, ref noParam, ref noParam, ref noParam, ref noParam, ref noParam);
                try
                {
                    MSWORD.Table tableToUpdate = doc.Tables.Item(1); // получим шаблон таблицы
                    // Word cells are numbered from 1, so the first new cell comes right after the
                    // template's existing cells.
                    int cellsBegin = tableToUpdate.Range.Cells.Count + 1;
                    int colsCount = tableToUpdate.Columns.Count;

                    if(!isGrouping)
                        progressBar.Maximum = values.Length;
                    else
                        progressBar.Maximum = executor2data.Count;
                    if(!isGrouping)
                    {
                        int nonNullableCount = notNullIndex;
                        // Rows are added only for non-null records, so nulls in values leave no
                        // blank rows.
                        _InsertRowsToTheEnd(tableToUpdate, (int)nonNullableCount);
                        for(int i = 0; i < values.Length; i++)
                        {
                            // The progress value advances for null entries too, because Maximum is
                            // set to values.Length.
                            progressBar.Value = i;
                            if(values[i] != null)
                            {
                                string[] informationArray = new string[]{
                                    values[i].NumberInfo,
                                    values[i].DateIncomingInfo,
                                    values[i].ContentInfo,
                                    values[i].KorrespondentInfo,
                                    values[i].ExecutorInfo,
                                    values[i].DateExecutionInfo,
                                    values[i].ResolutionInfo,
                                };
                                _FillCells(tableToUpdate, informationArray, cellsBegin, 7);
                                // Advances by one full row of 7 cells; rows must be filled in
                                // order since cell indexes follow table order.
                                cellsBegin += 7;
                            }
                        }  // конец цикла по блоку информаци по сдтроке
                    }
                    else // группированые по исполнителям данные
                    {
                        int progressValue = 0;
                        foreach(KeyValuePair<ExecutorDescription, ExecutorData> kvp in executor2data)
                        {
                            progressBar.Value = progressValue;
                            int firstNewRowIndex = tableToUpdate.Rows.Count + 1;
                            // Any failure to add or fill rows throws so the outer handler shows
                            // the message instead of leaving a half-filled group unnoticed.
                            if( !_InsertRowsToTheEnd(tableToUpdate, kvp.Value.List.Count) )
                                throw new Exception();
                            Object endOfTable = tableToUpdate.Rows.Item(firstNewRowIndex);
                            MSWORD.Row newEndRow = tableToUpdate.Rows.Add(ref endOfTable);
                            // The merged row becomes the executor header spanning the whole table
                            // width.
                            newEndRow.Cells.Merge();
                            // After the merge the header row has one cell, and the rows added
                            // below it have colCount cells each, so this points at the header cell
                            // counted back from the end.
                            cellsBegin = tableToUpdate.Range.Cells.Count - colCount * kvp.Value.List.Count;
                            // Newlines around the name put blank lines above and below it inside
                            // the header cell.
                            tableToUpdate.Range.Cells.Item(cellsBegin).Range.Text = string.Format("\n{0}\n", kvp.Key.DisplayName);
                            cellsBegin++;
                            for(int i = 0; i < kvp.Value.List.Count; i++)
                            {
                                if(!_FillCells(tableToUpdate, kvp.Value.List[i].ToMSWordStringArray(reportType), cellsBegin, (int)colCount) )
                                    throw new Exception();
                                else
                                    cellsBegin += colCount;
                            }
                            progressValue++;
                        }
                    }
                }
                catch(Exception ex)
                {
                    object doNotSave = MSWORD.WdSaveOptions.wdDoNotSaveChanges;
                    doc.Close(ref doNotSave, ref noParam, ref noParam);
                    System.Windows.Forms.MessageBox.Show(ex.Message, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch(Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, Resource.TratmentLegalPersonsFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Word is shown even after an error; a document that failed while filling is closed
            // unsaved.
            app.Visible = true;
            _ReleaseCOM(app);
        }
        #region Помошники
        // Помошники
        /// <summary>
        /// Освобождение ресурсов COM
        /// </summary>
        /// <param name="comObject">COM объект</param>
        public static void _ReleaseCOM(object comObject)
        {
            try
            {
                // Releases only the Application reference; Word keeps running because it is
                // visible to the user.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
            }
            catch(System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Заполнение указанее группы ячеек в таблице
        /// </summary>
        /// <param name="destTable">Таблица с ячейками</param>
        /// <param name="values">Значения для ячеек</param>
        /// <param name="CellBeginFill">Первая игналка для заполнения</param>
        /// <param name="CellsCountToFill">Количество заполняемых ячеек</param>
        /// <returns>true в случае успешного выполнения, false в случае неудачи</returns>
        public static bool _FillCells(MSWORD.Table destTable, string[] values, int CellBeginFill, int CellsCountToFill)
        {
            // входные параметры не должны быть пустыми
            if(destTable == null || values == null || values.Length == 0 || CellBeginFill <= 0 || CellsCountToFill <= 0 || CellsCountToFill >= destTable.Range.Cells.Count)
                return false;

            // заполнение с фиксированным смещением, при этом не вызывается проверки на замещение уже имеющихся значений в ячейках.
            try
            {
                int i = CellBeginFill;
                int j = 0;
                // Fills cells CellBeginFill to CellBeginFill + CellsCountToFill - 1; e.g. begin 8
                // and count 7 writes cells 8 to 14 from values[0..6].
                while(i < CellBeginFill + CellsCountToFill)
                {
                    // values must have at least CellsCountToFill items; a shorter array throws and
                    // the method returns false.
                    destTable.Range.Cells.Item(i).Range.Text = values[j];
                    i++;
                    j++;
                }
            }
            catch(Exception)
            {
                // Cells already written before the failure keep their text.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Добавление в конец таблицы указанного количества строк
        /// </summary>
        /// <param name="destTable">Таблица, в которую нужно добавить строки</param>
        /// <param name="RowsCountToAdd">Количество добавляемых строк</param>
        /// <returns>true в случае успешного выполнения, false в случае неудачи</returns>
        public static bool _InsertRowsToTheEnd(MSWORD.Table destTable, int RowsCountToAdd)
        {
            if(destTable == null || RowsCountToAdd <= 0)
                return false;

            try
            {
                // InsertRowsBelow works on the Word selection, so the last cell is selected first
                // to add rows at the table end.
                destTable.Range.Cells.Item(destTable.Range.Cells.Count).Select();
                MSWORD.Selection selection = destTable.Application.ActiveWindow.Selection;
                object RowsCountToAdd_Object = RowsCountToAdd;
                // New rows copy the layout of the last row, so after a merged header row the
                // caller relies on the added rows having the column count it expects.
                selection.InsertRowsBelow(ref RowsCountToAdd_Object);
            }
            catch(Exception)
            {
                return false;
            }

            return true;
        }
        #endregion
        #endregion
    }
}
