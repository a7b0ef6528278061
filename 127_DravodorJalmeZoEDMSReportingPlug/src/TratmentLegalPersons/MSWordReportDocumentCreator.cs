/*
 * Fills the first table of a Word template with report rows through COM interop and then shows
 * Word to the user. Run checks its input and chooses one of two layouts: a flat list of records
 * with seven cells each, or groups with one merged heading row per executor followed by that
 * executor's records. _InsertRowsToTheEnd and _FillCells add rows to the table and write into it,
 * addressing cells by their 1-based position across the whole table, so Run tracks the next free
 * cell position between calls. Any failure while filling closes the document unsaved.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;



using Microsoft.Office.Interop.Word;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.Interface;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.TratmentLegalPersons
{
    public class MSWordReportDocumentCreator
    {
        /// <summary>
        /// Only GroupingReport changes the layout, to six cells per record row; PlainReport and
        /// Unspecified both use seven. The value is also passed to ToMSWordStringArray.
        /// </summary>
        public enum ReportTypeFields { PlainReport, GroupingReport, Unspecified };

       /// <param name="executor2data"> null, если подготовка вида по исполнителям не требуется</param>
       public static void Run(string sourceFileName, ControlInformation[] values, SortedDictionary<ExecutorDescription, ExecutorData> executor2data, IProgress progressBar, Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session, ReportTypeFields reportType)
        {
            // A missing file name, session or progress reporter gets the same "no records" message
            // as an empty data set.
            if (string.IsNullOrEmpty(sourceFileName) || session == null || progressBar == null)
            {
                MessageBox.Show(Resource.NoFindedRecords, Resource.ReportFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // A null values array selects the per-executor layout, which then reads only
            // executor2data.
            bool bByExecutor = false;
            if (values == null)
                bByExecutor = true;

            int GroupByExecutorsColumnsCount = reportType == ReportTypeFields.GroupingReport ? 6 : 7;
            int valuesLength = 0;

            if (!bByExecutor)
                for (int i = 0; i < values.Length; i++)
                {
                    // Null entries are skipped, so only non-null records get rows, while the
                    // progress maximum below still uses the full array length.
                    if (values[i] != null)
                        valuesLength++;
                }
            // An empty or null dictionary counts as "no records", so the catches below show only
            // real errors.
            if ( (valuesLength <= 0 && !bByExecutor) || ( (executor2data == null || executor2data.Count <= 0) && bByExecutor))
            {
                MessageBox.Show(Resource.NoFindedRecords, Resource.ReportFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Create an instance of Word.
            ApplicationClass wordApplication = new ApplicationClass();
            // Create a reference to what we hope will be the template.
            Object Template = (Object)sourceFileName;
            // Passed by ref for every optional Open parameter, so Word uses its defaults.
            Object oMissing = System.Reflection.Missing.Value;
            Document document = null;
            try
            {
                // The template file itself is opened and filled, not a copy made from it, and this
                // code never saves it. If opening fails, only the outer catch runs.
                document = wordApplication.Documents.Open(ref Template, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref _SaveChanges_2, ref _DoNotPromptForConvert_2, ref _OriginalFormat_OriginalForm, ref _Revert_2);
                try
                {
                    // Word collections are 1-based, so this is the template's first table. A
                    // template without a table throws here and lands in the inner catch.
                    Table currentTable = document.Tables[1];
                    int iNumberOfCells = currentTable.Range.Cells.Count;
                    int iNumberOfColumns = currentTable.Columns.Count;
                    // Position of the first cell in the rows about to be appended. For a template
                    // holding one header row of 7 cells, filling starts at cell 8.
                    int CellForFill = iNumberOfCells + 1;

                    if (!bByExecutor)
                    {
                        progressBar.Maximum = values.Length;
                    }
                    else
                    {
                        progressBar.Maximum = executor2data.Count;
                    }
                    if (!bByExecutor)
                    {
                        int iRowsNeedToBeInserted = valuesLength;
                        // Rows copy the structure of the last row, and filling assumes 7 cells per
                        // row: with a 7-cell header, records fill cells 8–14, then 15–21.
                        _InsertRowsToTheEnd(currentTable, iRowsNeedToBeInserted);
                        for (int i = 0; i < values.Length; i++)
                        {
                            progressBar.Value = i;
                            if (values[i] != null)
                            {
                                string[] valuesToFill2Table = new string[] { values[i].NumberInfo, values[i].DateIncomingInfo, values[i].ContentInfo,
                            values[i].KorrespondentInfo, values[i].ExecutorInfo,values[i].DateExecutionInfo, values[i].ResolutionInfo};
                                _FillCells(currentTable, valuesToFill2Table, CellForFill, 7);
                                CellForFill = CellForFill + 7;
                            }
                        }
                    }
                    else
                    {
                        int ExecutorsCounter = 0;
                        foreach (KeyValuePair<ExecutorDescription, ExecutorData> pair in executor2data)
                        {
                            progressBar.Value = ExecutorsCounter;
                            // The executor heading goes in a new row added after the current last
                            // row, above the group's record rows, with its cells merged into one,
                            // so each group starts on a single-cell line.
                            int firstNewRow = currentTable.Rows.Count + 1;
                            // An executor with an empty list makes this return false, which aborts
                            // the whole report through the inner catch.
                            if (!_InsertRowsToTheEnd(currentTable, pair.Value.List.Count))
                                throw new Exception();
                            object currentRowObject = currentTable.Rows[firstNewRow];
                            // Rows.Add with a row argument inserts the new row before that row, so
                            // the heading sits above the rows just appended. Example: a 6-cell
                            // header row and 2 records leave heading row 2 and record rows 3–4.
                            // The table then holds 6 + 1 + 12 = 19 cells, so the calculation below
                            // gives cell 7.
                            currentTable.Rows.Add(ref currentRowObject).Cells.Merge();
                            // Right after the merge, the heading is the only cell of its row,
                            // followed by the group's record rows of GroupByExecutorsColumnsCount
                            // cells each, so counting them back from the end lands on it.
                            CellForFill = currentTable.Range.Cells.Count - GroupByExecutorsColumnsCount * pair.Value.List.Count;
                            currentTable.Range.Cells[CellForFill].Range.Text = string.Format("\n{0}\n", pair.Key.DisplayName);
                            // Record cells begin right after the heading cell, in the rows below it.
                            CellForFill++;
                            for (int i = 0; i < pair.Value.List.Count; i++)
                            {

                                if (!_FillCells(currentTable, pair.Value.List[i].ToMSWordStringArray(reportType), CellForFill, GroupByExecutorsColumnsCount))
                                    throw new Exception();
                                CellForFill = CellForFill + GroupByExecutorsColumnsCount;
                            }
                            ExecutorsCounter++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Discards everything written so far. The message box then shows the failure.
                    Object doNotSave = WdSaveOptions.wdDoNotSaveChanges;
                    document.Close(ref doNotSave, ref oMissing, ref oMissing);
                    MessageBox.Show(ex.Message, Resource.ReportFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resource.ReportFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Word is shown even after a failure; a report that failed while filling is closed unsaved.
            wordApplication.Visible = true;

            // Only the Application wrapper is released. Word keeps running and stays visible for
            // the user.
            _ReleaseCOM(wordApplication);
        }
        static public void _ReleaseCOM(object comObject)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// Writes values[0..CellsCountToFill-1] into consecutive cells, starting at CellBeginFill.
        /// If values is shorter than the cell count, the index error is caught and false is
        /// returned, with the earlier cells already written. Requests for as many cells as the
        /// table holds, or more, are refused.
        /// </summary>
        static public bool _FillCells( Table destTable, string[] values, int CellBeginFill , int CellsCountToFill)
        {
            if (destTable == null || values == null || values.Length == 0 || CellBeginFill <= 0 || CellsCountToFill <= 0 || CellsCountToFill >= destTable.Range.Cells.Count)
                return false;
            try
            {
                int currentCellForFill = CellBeginFill;
                int ValueFillStart = 0;
                while (currentCellForFill < (CellBeginFill + CellsCountToFill) )
                {
                    destTable.Range.Cells[currentCellForFill].Range.Text = values[ValueFillStart];
                    currentCellForFill++;
                    ValueFillStart++;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// All four hold Type.Missing. They are static fields so they can be passed by ref as the
        /// last four Open arguments.
        /// </summary>
        static Object _SaveChanges_2 = System.Type.Missing, _DoNotPromptForConvert_2 = System.Type.Missing,  _OriginalFormat_OriginalForm = System.Type.Missing, _Revert_2 = System.Type.Missing;
                static public bool _InsertRowsToTheEnd(Table destTable, int RowsCountToAdd)
        {
            if (destTable == null || RowsCountToAdd <= 0)
                return false;
            try
            {
                // Selects the table's last cell, so InsertRowsBelow adds the rows at the end of
                // the table. This works through the active window's selection, not through the
                // table range.
                destTable.Range.Cells[destTable.Range.Cells.Count].Select();
                Selection currentSelection = destTable.Application.ActiveWindow.Selection;
                Object stat = RowsCountToAdd;
                currentSelection.InsertRowsBelow(ref stat);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
