/*
 * A report form that fills a Word template attached to the report object for the selected incoming
 * letter. ShowReport requires exactly one attachment, downloads it to a temp folder and opens it
 * in a new Word instance. It then lets IncominLetterExReport fill the header form fields, writes
 * resolutions into table 2 and tasks into table 3, and makes Word visible. On failure Word is quit
 * without saving; on success it stays open for the user, and in both cases the COM reference is
 * released. Saving to a file is not supported, so on-screen display is the only output.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;

using DS;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.IncomingLetterEx
{
    using Word = Microsoft.Office.Interop.Word;
    using Messaging = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

    /// <summary>
    /// Форма отчета по исполнению поручений с адресацией
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class IncomingLetterExForm : BasePropertiesControl, IReport, IReportSupport, IReportForm
    {
        /// <summary>
        /// константа, описывающая ошибку - COM объект не зарегистрирован
        /// </summary>
        public const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        /// <summary>
        /// Уникальное имя
        /// </summary>
        public static string UniqueName = typeof(IncomingLetterExForm).FullName;

        /// <summary>
        /// Контейнер
        /// </summary>
        public TPropertyTag ContainerTag
        {
            get;
            set;
        }

        /// <summary>
        /// ограничение для контейнера
        /// </summary>
        public TableRestriction ContentsRestriction
        {
            get;
            set;
        }

        /// <summary>
        /// Значение отчета
        /// </summary>
        public IReport Report
        {
            get
            {
                // The form implements IReport itself, so it returns itself as the report.
                return this;
            }
        }

        /// <summary>
        /// Режим отчета по умолчанию
        /// </summary>
        public ReportModeEnum ReportMode
        {
            get;
            set;
        }

        /// <summary>
        /// Атрибут контейнера
        /// </summary>
        public IAttributeDescriptionHolder SourceContainerAttribute
        {
            get;
            set;
        }

        /// <summary>
        /// Исходный объект для работы с данными
        /// </summary>
        public IObjectHolder SourceDataObject
        {
            get;
            set;
        }

        /// <summary>
        /// указывает контейнер данных
        /// </summary>
        public IObjectContainer SourceDataObjectContainer
        {
            get;
            set;
        }

        /// <summary>
        /// Исходные файлы
        /// </summary>
        public string[] SourceReportFiles
        {
            get;
            set;
        }
         
        /// <summary>
        /// OID файла отчетаы
        /// </summary>
        public OID FileReportOID
        {
            get;
            set;
        }

        /// <summary>
        /// Create an instance of a <see cref="IncomingLetterExForm"/> class.
        /// </summary>
        public IncomingLetterExForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Сохранить в файл
        /// </summary>
        /// <param name="path">Путь к файлу</param>
        /// <param name="fileType">Тип для выгрузки</param>
        /// <param name="progressInfo">Прогресс</param>
        /// <returns>Путь</returns>
        public string SaveToFile(string path, string fileType, IProgressInfo progressInfo)
        {
            // Every call throws; ShowReport is the only way to produce this report.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Показать отчет пользователю
        /// </summary>
        public void ShowReport()
        {
            // The wait cursor is disposed when the using block ends, on every return and exception
            // path.
            using (new FUIS.SystemWaitCursor())
            {
                // The template comes from the attachments of the object this control holds, while
                // the letter data comes from SourceDataObject.
                var vAttachesOidHolder = this.ObjectHolder[Messaging.Message.PR_MESSAGE_ATTACHMENTS];

                // A missing attachment list, or more than one attachment, ends the call with a
                // message box, and Word is never started.
                if (vAttachesOidHolder == null || !vAttachesOidHolder.Exists)
                {
                    MessageBox.Show(this.Parent, Dravodor.JalmeZo.EDMS.Reporting.Plugin.Resource.NoTemplateDocxFileFound, Dravodor.JalmeZo.EDMS.Reporting.Plugin.Resource.ErrorOccured, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (vAttachesOidHolder.OIDs.Length > 1)
                {
                    MessageBox.Show(this.Parent, Dravodor.JalmeZo.EDMS.Reporting.Plugin.Resource.MustBeOnlyOneTemplateFile, Dravodor.JalmeZo.EDMS.Reporting.Plugin.Resource.ErrorOccured, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                var vAttachedFile = vAttachesOidHolder.OIDs[0];

                // Only the long file name is requested, so index 0 is that name; without it the
                // file cannot be saved under a name.
                var vFileProperties = this.Session.GetObjectProperties(vAttachedFile, new TPropertyTag[] 
                {
                    Messaging.Attachment.PR_ATTACH_LONG_FILENAME
                });

                if (!vFileProperties[0].Exists)
                {
                    MessageBox.Show(this.Parent, Dravodor.JalmeZo.EDMS.Reporting.Plugin.Resource.TemplateFileHasNoName, Dravodor.JalmeZo.EDMS.Reporting.Plugin.Resource.ErrorOccured, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                var vFileName = vFileProperties[0].Property.GetstrVal();
                // The attachment is downloaded into a fresh temp folder under its stored name, and
                // Word opens that local copy.
                var vTextFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "Reporting");
                var vFullFileName = Attach.DownloadAttach(this.Session.Session, vAttachedFile, vTextFolder, vFileName, 0);

                // Type.Missing fills the optional by-ref COM parameters, including the read-only
                // flag, so Word applies its own defaults.
                object vOpenReadOnly = Type.Missing;
                object vMissing = Type.Missing;

                // wordApp is declared outside the try so that finally can reach it. vShown tells a
                // hand-off to the user apart from a failure.
                object wordApp = null;
                bool vShown = false;
                try
                {
                    Word.ApplicationClass vWordApplication = new Word.ApplicationClass();
                    wordApp = vWordApplication;
                    object vFileNameObj = vFullFileName;
                    Word.Document vTempWordDoc = vWordApplication.Documents.Open(ref vFileNameObj, ref vOpenReadOnly, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing);

                    var vHeadFormFields = vTempWordDoc.FormFields;

                    // Building the report fills the header form fields at once, so it has to run
                    // after Open and before the tables are changed.
                    IncominLetterExReport vDataSet = new IncominLetterExReport(
                        this.Session,
                        this.SourceDataObject.Id,
                        vHeadFormFields);

                    // Word tables are 1-based, and the template needs at least three tables, with
                    // a second row in tables 2 and 3. Row 2 is captured before new rows are
                    // appended at the end and is deleted afterwards. With three resolutions, table
                    // 2 grows from 2 rows to 5 and ends at 4: the header plus three data rows.
                    var vDocument = vTempWordDoc.Tables[2];
                    var vDeletedRow = vDocument.Rows[2];
                    if (vDataSet.Resolutions != null)
                    {
                        foreach (var vResolution in vDataSet.Resolutions)
                        {
                            // Each resolution gets a new row with date text, author and content in
                            // columns 1 to 3.
                            var CurRow = new WordRow(vDocument.Rows.Add(ref vMissing));
                            CurRow.SetCellValue(1, vResolution.DateStringValue);
                            CurRow.SetCellValue(2, vResolution.Author);
                            CurRow.SetCellValue(3, vResolution.Content);
                        }
                    }

                    // The captured row is deleted even when Resolutions is null, which leaves only
                    // the first row.
                    vDeletedRow.Delete();

                    vDocument = vTempWordDoc.Tables[3];
                    vDeletedRow = vDocument.Rows[2];
                    if (vDataSet.Tasks != null)
                    {
                        foreach (var vTasks in vDataSet.Tasks)
                        {
                            // Task rows use six columns: author, date, executor, content, planned
                            // date and report. Column 2 receives the DateTime itself, while column
                            // 5 receives the preformatted dd.MM.yyyy text.
                            var CurRow = new WordRow(vDocument.Rows.Add(ref vMissing));
                            CurRow.SetCellValue(1, vTasks.Author);
                            CurRow.SetCellValue(2, vTasks.Date);
                            CurRow.SetCellValue(3, vTasks.Executor);
                            CurRow.SetCellValue(4, vTasks.Content);
                            CurRow.SetCellValue(5, vTasks.DatePlannedStringValue);
                            CurRow.SetCellValue(6, vTasks.Report);
                        }
                    }

                    vDeletedRow.Delete();
                    // Making Word visible and setting vShown hands the instance to the user, so
                    // finally will not quit it.
                    vWordApplication.Visible = true;
                    vShown = true;
                    return;
                }
                catch (COMException se)
                {
                    // A class-not-registered COM error is reported as MsOfficeErrorNotFound, and
                    // any other COM error as MsWordError. Both exceptions leave ShowReport after
                    // finally has run.
                    if (se.ErrorCode == IncomingLetterExForm.REGDB_E_CLASSNOTREG)
                    {
                        throw new JalmeZoException(Resource.MsOfficeErrorNotFound);
                    }

                    throw new JalmeZoException(Resource.MsWordError);
                }
                catch (Exception e)
                {
                    // Any other exception is shown in an error dialog and goes no further.
                    FUIS.ErrorUI.ExceptionForm.ShowException(e.Message, e.ToString(), "Виникла помилка");
                    return;
                }
                finally
                {
                    if (wordApp != null)
                    {
                        // When Word was started but not shown, it quits without saving. COM errors
                        // from Quit are ignored so that the release below still happens.
                        if (!vShown)
                        {
                            try
                            {
                                object vSaveChanges = Word.WdSaveOptions.wdDoNotSaveChanges;
                                ((Word._Application)wordApp).Quit(ref vSaveChanges, ref vMissing, ref vMissing);
                            }
                            catch (COMException)
                            {
                            }
                        }

                        // The reference is released whenever Word was created; a visible Word
                        // keeps running for the user.
                        Marshal.ReleaseComObject(wordApp);
                    }
                }
            }
        }

        /// <summary>
        /// Функция активации формы 
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
        }

        /// <summary>
        /// Функция выполнения действия
        /// </summary>
        /// <param name="actionUniqueName">Уникальное имя</param>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
