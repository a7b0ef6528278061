/*
 * Runs the export chosen in the owning ExportWizzard as a wizard actions page. Perform reads the
 * wizard's ExportType and hands off to the Excel, attachment or EML routine, and each routine
 * reports its description and percent progress through the INotificatable it is given. The Excel
 * routine walks the wizard's object container in batches and writes the grid's visible columns as
 * separator-delimited text. The attachment routine resolves the attached files of the selected
 * rows and saves each one to the wizard's directory. Both routines poll the wizard's Cancelled
 * flag between items and can open the result afterwards, while the IAction transaction methods do
 * nothing here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.CSV;
using System.IO;
using System.ComponentModel;
using Dravodor.FUIS.ActionProgress;
using System.Diagnostics;
using Dravodor.FUIS.Wizard.Blocks;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Pages
{
    /// <summary>
    /// Страница выполнения экспорта.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class ProgressPage : ActionsPage, IAction
    {
        /// <summary>
        /// When this is true and the wizard's IncludeUniqueNamesInTheTitle is set, Excel header
        /// cells also carry each column's attribute name. The constructor sets it true, but
        /// ExportWizzard's designer code sets it false on that wizard's own ProgressPage instance.
        /// </summary>
        public bool bUniqFieldName;
        /// <summary>
        /// Конструктор.
        /// </summary>
        public ProgressPage()
        {
            this.InitializeComponent();
            bUniqFieldName = true;
        }

        #region IAction Members

        /// <summary>
        /// Описание.
        /// </summary>
        public string Description
        {
            // Returns an empty description; the progress text is set instead through the
            // notifier's Description while Perform runs.
            get { return string.Empty; }
        }

        /// <summary>
        /// Начать транзакцию.
        /// </summary>
        public void BeginTransaction()
        {
        }

        /// <summary>
        /// Выполнить операцию.
        /// </summary>
        public void Perform(INotificatable actionProgressNotificatable)
        {
            // The page must be hosted by an ExportWizzard; any other master stops the export
            // before any button state changes.
            ExportWizzard exportWizzard = this.Master as ExportWizzard;
            if (exportWizzard == null) throw new ArgumentNullException("exportWizzard");
            
            // Perform may run off the UI thread, so the button changes are marshalled to the
            // control's thread when needed. Both branches disable Next and Finish and leave only
            // Cancel active during the run.
            if (InvokeRequired)
            {
                TemplateLibrary.SynchronizeInvoker.Invoke(this, delegate
                {
                    exportWizzard.NextEnabled = exportWizzard.FinishEnabled = false;
                    exportWizzard.CancelEnabled = true;
                    exportWizzard.Update();
                });
            }
            else
            {
                exportWizzard.NextEnabled = exportWizzard.FinishEnabled = false;
                exportWizzard.CancelEnabled = true;
                exportWizzard.Update();
            }

            // Only these three export types do any work; any other value returns without writing
            // anything.
            switch (exportWizzard.ExportType)
            {
                case ExportType.Excel:
                    _ExportToExcel(exportWizzard, actionProgressNotificatable);
                    break;
                case ExportType.Attachment:
                    _ExportAttachments(exportWizzard, actionProgressNotificatable);
                    break;
                case ExportType.Eml:
                    _ExportEMLFiles(exportWizzard, actionProgressNotificatable);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// EML export is handed entirely to ExportToEmlHelper, which receives the wizard and the
        /// progress notifier.
        /// </summary>
        private void _ExportEMLFiles(ExportWizzard exportWizzard, INotificatable actionProgressNotificatable)
        {
            ExportToEmlHelper exportToEmlHelper = new ExportToEmlHelper(exportWizzard, actionProgressNotificatable);
            exportToEmlHelper.Export();
        }


        /// <summary>
        /// Экспортировать прилоежния.
        /// </summary>
        private void _ExportAttachments(ExportWizzard exportWizzard, INotificatable actionProgressNotificatable)
        {
            actionProgressNotificatable.Description = Resources.ExportAttachments;
            
            IObjectContainer container = exportWizzard.ObjectContainerControl.ObjectContainer;
            // With no container there is nothing to export, and the method returns silently.
            if (container == null) return;
            
            List<DS.OID> objectOIDs = new List<DS.OID>();
            // Walks the selection from the first selected index through each next one, stopping
            // when a negative index marks the end, and collects each row's OID.
            for (int i = exportWizzard.ObjectContainerControl.Selection.GetFirstSelectedIndex(); i >= 0; i = exportWizzard.ObjectContainerControl.Selection.GetNextSelectedIndex(i))
            {
                objectOIDs.Add(exportWizzard.ObjectContainerControl.Selection.GetObjectOID(i));
            }

            actionProgressNotificatable.Description = Resources.GetObjects;

            DS.OID[] selectionOIDs = objectOIDs.ToArray();
            if (selectionOIDs.Length == 0)
                return;

            // Fetches the attached-file child objects of all selected rows in one call. Despite
            // its name, parentOIDs holds these attachment objects, and each one is later saved as
            // a single file.
            DS.OID[] parentOIDs = exportWizzard.ObjectContainerControl.ObjectContainer.Session.ObjectDataManager.GetChildren(
                                selectionOIDs,
                                new TPropertyTag[] { ExternalModules.BusinessLogic.Schema.Document.Attributes.AttachedFiles.Tag },
                                default(TableRestriction),
                                true, true);
            if (parentOIDs == null || parentOIDs.Length < 1)
                return;
            
            // Progress reaches 5 after this lookup and 10 once the properties are read; the
            // remaining 90 points are split over the attachments.
            actionProgressNotificatable.Progress = 5;

            actionProgressNotificatable.Description = Resources.GetInfoAboutAttachments;


            Dictionary<DS.OID, AttachInfo> parentAttachInfo = new Dictionary<DS.OID, AttachInfo>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            // Properties are requested in a fixed order: position 0 is the hidden flag, 1 the long
            // file name, 2 the file name and 3 the modification time. The loop below checks each
            // position's tag to tell whether that property actually came back.
            ObjectProperty[][] objectsPropertyCollections = exportWizzard.ObjectContainerControl.ObjectContainer.Session.ObjectDataManager.GetProperties(
                                                            parentOIDs,
                                                            new TPropertyTag[] { Attachment.PR_ATTACH_HIDDEN, Attachment.PR_ATTACH_LONG_FILENAME, 
                                                                                        AttachedFile.Attributes.FileName.Tag, PropertyTags.ObjectModificationTime});


            if (objectsPropertyCollections == null || objectsPropertyCollections.Length < 1) return;
            for (int i = 0; i < objectsPropertyCollections.Length; i++)
            {
                var objectPropertyCollection = objectsPropertyCollections[i];
                if (objectPropertyCollection != null)
                {
                    DS.OID parentFileOID = parentOIDs[i];
                    // An attachment whose hidden flag is present and true gets no AttachInfo, so
                    // the save loop skips it.
                    if (!(TPropertyTagExtensions.IsEquals(objectPropertyCollection[0].PropertyTag, Attachment.PR_ATTACH_HIDDEN) && objectPropertyCollection[0].Value.GetbVal()))
                    {
                        string filename = null;
                        // The file name falls back from the long name, to the attribute file name,
                        // and finally to the object's OID text.
                        if (TPropertyTagExtensions.IsEquals(objectPropertyCollection[1].PropertyTag, Attachment.PR_ATTACH_LONG_FILENAME))
                        {
                            filename = objectPropertyCollection[1].Value.GetstrVal();
                        }
                        else if (TPropertyTagExtensions.IsEquals(objectPropertyCollection[2].PropertyTag, AttachedFile.Attributes.FileName.Tag))
                        {
                            filename = objectPropertyCollection[2].Value.GetstrVal();
                        }
                        else
                        {
                            filename = parentFileOID.ToStringRepresentation();
                        }
                        DateTime creationTime = DateTime.MinValue;
                        // The modification time arrives as a Windows file time and is converted to
                        // local time; without it the time stays DateTime.MinValue.
                        if (TPropertyTagExtensions.IsEquals(objectPropertyCollection[3].PropertyTag, PropertyTags.ObjectModificationTime))
                            creationTime = DateTime.FromFileTime(objectPropertyCollection[3].Value.GettVal()).ToLocalTime();
                        
                        AttachInfo newInfo = new AttachInfo(parentFileOID, filename, creationTime);
                        // If an OID repeats, the indexer overwrites the earlier entry instead of
                        // throwing.
                        parentAttachInfo[parentFileOID] = newInfo;
                    }
                }
            }
            actionProgressNotificatable.Progress = 10;

            actionProgressNotificatable.Description = Resources.ExportAttachments;

            int count = container.Count;
            // Each attachment adds 90 / count points. With 4 attachments that is 22.5 each, so the
            // bar shows 32, 55, 77 and 100 because the cast truncates. Hidden attachments add
            // nothing, so the bar can stop below 100.
            double iterationalProgress = ((double)90 / (double)parentOIDs.Length);
            double currentProgress = 10;
            for (int i = 0; i < parentOIDs.Length; i++)
            {
                AttachInfo attach;
                if (parentAttachInfo.TryGetValue(parentOIDs[i], out attach))
                {
                    ExportToFileHelper.SaveAttachmentToFile(exportWizzard.ObjectContainerControl.ObjectContainer.Session, attach, exportWizzard.AttachmentsDirectoryPath);
                    // Cancel is checked only after a file has been saved, so the current file is
                    // finished before the loop stops.
                    if (exportWizzard.Cancelled) break;
                    currentProgress += iterationalProgress;
                    actionProgressNotificatable.Progress = (int)currentProgress;
                }
            }

            // The export folder is passed to Process.Start, which opens it through the shell.
            if (exportWizzard.OpenAfterExport)
                System.Diagnostics.Process.Start(exportWizzard.AttachmentsDirectoryPath);
        }

        /// <summary>
        /// Экспортировать в Excel.
        /// </summary>
        private void _ExportToExcel(ExportWizzard exportWizzard, INotificatable actionProgressNotificatable)
        {
            actionProgressNotificatable.Description = Resources.ExportToExcel;
           
            string excelPath = exportWizzard.ExcelFilePath;
            // The separator is stored in a static field of CsvConverters, so it also applies to
            // every later CsvCombine call in the process, not only to this export.
            CsvConverters.cSep = exportWizzard.ListSeparator;
            
            // The target file is overwritten rather than appended to, and it is written in the
            // system's default ANSI code page.
            using (StreamWriter sw = new StreamWriter(excelPath, false, Encoding.Default))
            {
                IObjectContainer container = exportWizzard.ObjectContainerControl.ObjectContainer;
                if (container == null) throw new Exception("container == null");
                
                // The container's current position is saved here and restored in the finally
                // block, so the container returns to where it was even if the export throws or is
                // cancelled.
                int savePosition = container.Position;
                try
                {
                    // Rewinds the container so the batched reads below begin at the first object.
                    container.Position = 0;

                    int containerCount = container.Count;
                    // Each row adds 100 / count points. With 400 rows that is 0.25 per row, so the
                    // bar moves one point every four rows.
                    double iterationalProgress = (double)100 / (double)containerCount;
                    double currentProgress = 0;

                    List<int> columns = new List<int>();
                    // Collects the DisplayIndex of each visible column; that value is then used as
                    // the index into Columns for both the header cells and the data cells.
                    foreach (IDataGridViewFieldSettings field in exportWizzard.ObjectContainerControl.Columns)
                    {
                        if (field.Visible)
                            columns.Add(field.DisplayIndex);
                    }
                    // rows is reused as the cell list for the header and for every data line, and
                    // valuesList is reused for each multi-valued cell.
                    ArrayList rows = new ArrayList(columns.Count);
                    ArrayList valuesList = new ArrayList();
                    for (int j = 0; j < columns.Count; j++)
                    {
                        IDataGridViewFieldSettings column = exportWizzard.ObjectContainerControl.Columns[columns[j]];
                        // Example: a column displayed as Author whose attribute is named AuthorRef
                        // produces a header cell of Author, then a line break, then AuthorRef.
                        if (bUniqFieldName && column.Attribute != null && exportWizzard.IncludeUniqueNamesInTheTitle)
                            rows.Add(column.DisplayName.ToString() + "\n" + column.Attribute.Name.ToString());
                        else
                            rows.Add(column.DisplayName.ToString());
                    }
                    sw.WriteLine(CsvConverters.CsvCombine(rows));
                    while (true)
                    {
                        // Objects are read in batches of up to 100, and a null or empty batch ends
                        // the export.
                        IObjectHolder[] holders = container.QueryObjects(100, false);
                        if (holders == null) break;
                        if (holders.Length == 0) break;
                        for (int i = 0; i < holders.Length; i++)
                        {
                            rows.Clear();
                            for (int j = 0; j < columns.Count; j++)
                            {
                                IDataGridViewFieldSettings column = exportWizzard.ObjectContainerControl.Columns[columns[j]];
                                IObjectPropertyHolder ph = null;
                                // A column bound through a path of field names is resolved through
                                // nested objects by _ExtractValue. Otherwise the value is read
                                // directly by the column's attribute tag, and a column with
                                // neither stays null and gets an empty cell.
                                if (column.SequenceFieldNames != null && column.SequenceFieldNames.Length != 0)
                                {
                                    ph = this._ExtractValue(holders[i], 0, column.SequenceFieldNames);
                                }
                                else if (column.Attribute != null)
                                {
                                    ph = holders[i][column.Attribute.Tag];
                                }
                                if (ph != null && ph.Exists)
                                {
                                    // A single object reference is written through its display
                                    // value rather than its raw identifier.
                                    if (ph.Tag.Type == DS.ptOID.ConstVal
                                        && ph.ObjectDisplayValue.Exists)
                                    {
                                        // The object's own OID column is written as OID text, and
                                        // continue moves on to the next column so this cell gets
                                        // no second value.
                                        if (PropertyTag.Equals(ph.Tag, PropertyTags.ObjectOID))
                                        {
                                            rows.Add(Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ph.OID));
                                            continue;
                                        }

                                        switch (ph.ObjectDisplayValue.Property.Discriminator)
                                        {
                                            case DS.ptString8.ConstVal: rows.Add(ph.ObjectDisplayValue.Property.GetstrVal()); break;
                                            case DS.ptUnicodeString.ConstVal: rows.Add(ph.ObjectDisplayValue.Property.GetwstrVal()); break;
                                            default: rows.Add(Dravodor.JalmeZo.ApplicationServer.Formatters.ObjectPropertyFormatter.ToString(new DS.ObjectProperty(ph.Tag, ph.ObjectDisplayValue.Property))); break;
                                        }
                                    }
                                    else if (ph.Tag.Type == DS.ptmvOID.ConstVal && ph.Exists)
                                    {
                                        TPropertyTag tag = PropertyTags.DisplayName;
                                        if (column.Attribute != null && column.Attribute.ContainedCategory != null && column.Attribute.ContainedCategory.DisplayAttribute != null)
                                        {
                                            IAttributeDescriptionHolder attribute = ph.Attribute;
                                            if (attribute != null)
                                            {
                                                ICategoryDescriptionHolder category = attribute.ContainedCategory;
                                                if (category != null  && category.DisplayAttribute != null)
                                                {
                                                    tag = category.DisplayAttribute.Tag;
                                                }
                                            }
                                        }

                                        var result = container.Session.GetObjectsProperties(ph.OIDs, new TPropertyTag[] { tag });
                                        valuesList.Clear();

                                        for (int x = 0; x < result.Length; x++)
                                        {
                                            if (result[x][0].Exists)
                                            {
                                                valuesList.Add(result[x][0].Property.GetstrVal());
                                            }
                                            else
                                            {
                                                // A referenced object that lacks the property is
                                                // written as its OID text, so the list keeps one
                                                // entry per reference.
                                                valuesList.Add(Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ph.OIDs[x]));
                                            }
                                        }
                                        // A clone is added because valuesList is cleared and
                                        // refilled for the next such cell; adding the list itself
                                        // would make every such cell share the last values.
                                        rows.Add(valuesList.Clone());
                                    }
                                    else
                                    {
                                        rows.Add(ph.ToString());
                                    }
                                }
                                else
                                {
                                    // A missing value still adds an empty cell, so later columns
                                    // stay aligned with the header.
                                    rows.Add(string.Empty);
                                }
                            }
                            currentProgress += iterationalProgress;
                            actionProgressNotificatable.Progress = (int)currentProgress;
                            sw.WriteLine(CsvConverters.CsvCombine(rows));
                            // Cancel is checked after the row is written, so a cancelled export
                            // keeps every row processed so far; the outer check then leaves the
                            // batch loop as well.
                            if (exportWizzard.Cancelled) break;
                        }
                        if (exportWizzard.Cancelled) break;
                    }
                }
                finally
                {
                    container.Position = savePosition;
                }
                sw.Flush();
                sw.Close();
            }

            // Opens the written file with its associated application when the wizard asks for it;
            // this happens even when the export was cancelled part way.
            if (exportWizzard.OpenAfterExport)
                System.Diagnostics.Process.Start(exportWizzard.ExcelFilePath);
        }

        /// <summary>
        /// Follows sequenceFieldNames starting at index. A null or absent property returns null. A
        /// single-valued container property with names still left opens that nested object and
        /// recurses with the next name; in every other case the property itself is returned. For
        /// example, with the names Author and Name, Author is opened and Name is read from it. A
        /// path that ends on a container, or that reaches a multi-valued one, returns that property
        /// as it is.
        /// </summary>
        private IObjectPropertyHolder _ExtractValue(IObjectHolder rowObject, int index, string[] sequenceFieldNames)
        {
            IObjectPropertyHolder ph = rowObject[sequenceFieldNames[index]];
            if (ph == null || !ph.Exists) return null;
            else if (PropertyTag.IsContainerTag(ph.Tag) && !PropertyTag.IsMultivalue(ph.Tag.Type))
            {
                int newIndex; ++index;
                if (sequenceFieldNames.Length == (newIndex = index))
                {
                    return ph;
                }
                else
                {
                    // The nested holder is disposed when the recursive call returns.
                    using (IObjectHolder newRowObject = ph.OpenObject(null))
                        return _ExtractValue(newRowObject, newIndex, sequenceFieldNames);
                }
            }
            else
            {
                return ph;
            }
        }

        /// <summary>
        /// Нормаллизовать строку для сохранения в CSV.
        /// </summary>
        private string NormalizeQuotedString(string value)
        {
            // Replaces commas, semicolons, line breaks and the control character with code 7 by
            // spaces, so a value cannot split a CSV cell or record. Environment.NewLine is
            // replaced before the single characters, so a\r\nb becomes a b with one space instead
            // of two.
            value = value.Replace(",", " ");
            value = value.Replace(";", " ");
            value = value.Replace(Environment.NewLine, " ");
            value = value.Replace("\n", " ");
            value = value.Replace("\r", " ");
            value = value.Replace(((char)7).ToString(), " ");
            return value;
        }

        /// <summary>
        /// Зафиксировать транзакцию.
        /// </summary>
        public void CommitTransaction()
        {
        }

        /// <summary>
        /// Отменить транзакцию.
        /// </summary>
        public void RollbackTransaction()
        {
        }

        #endregion
    }
}
