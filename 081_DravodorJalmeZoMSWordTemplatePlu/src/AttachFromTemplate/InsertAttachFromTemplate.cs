using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Dravodor.JalmeZo.MSWordTemplate.Plugin.AttachFromTemplate
{
    using System.IO;

    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.IO;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.WordTemplates;
    using Dravodor.JalmeZo.MSWordTemplate.Plugin.ToPDF;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
    using Dravodor.TemplateLibrary.IO;

	using DS;
    using OID = DS.OID;

    /// <summary>
    /// Вставляет вложении из шаблона.
    /// </summary>
    internal class InsertAttachFromTemplate
    {
        /// <summary>
        /// Признак вывода в PDF.
        /// </summary>
        public const string PDF_EXT = "pdf";

        /// <summary>
        /// Признак вывода в DOCX.
        /// </summary>
        public const string DOCX_EXT = ".docx";

        /// <summary>
        /// Представление.
        /// </summary>
        private IViewSite _ViewSite;

        /// <summary>
        /// Form passed to the report viewer as its parent; the constructor rejects null, so it is
        /// always set.
        /// </summary>
        private IForm _ParentForm;
        /// <summary>
        /// Держатель объекта.
        /// </summary>
        private IObjectHolder _DocumentHolder;

        /// <summary>
        /// Форма редактирования вложений.
        /// </summary>
        private IAttachmentInplaceForm _AttachmentInplaceForm;

        /// <summary>
        /// Вставляет вложении из шаблона.
        /// </summary>
        /// <param name="viewSite">Представление.</param>
        /// <param name="parentForm"></param>
        /// <param name="documentHolder">Держатель объекта.</param>
        /// <param name="attachmentInplaceForm">Форма редактирования вложений.</param>
        public InsertAttachFromTemplate(IViewSite viewSite, IForm parentForm, IObjectHolder documentHolder, IAttachmentInplaceForm attachmentInplaceForm)
        {
            // All four dependencies are required; failing here keeps later calls from meeting a
            // null midway through building an attachment.
            _ViewSite = viewSite 
                ?? throw new ArgumentNullException(nameof(viewSite));
            _ParentForm = parentForm 
                ?? throw new ArgumentNullException(nameof(parentForm));
            _DocumentHolder = documentHolder 
                ?? throw new ArgumentNullException(nameof(documentHolder));
            _AttachmentInplaceForm = attachmentInplaceForm 
                ?? throw new ArgumentNullException(nameof(attachmentInplaceForm));
        }

        /// <summary>
        /// Вставляет вложении из шаблона.
        /// </summary>
        /// <param name="templateOID">Идентификатор шаблона.</param>
        public void InsertAttachmentFromTemplate(OID templateOID)
        {
            // The session comes from the document holder, so template lookup and filling run
            // against the same connection as the document.
            var session = _DocumentHolder.Session;

            // Сначала проверим, строится ли отчет на клиенте, если да, то выведем его через построитель отчетов
            var templateProperties = session.ObjectDataManager.GetProperties(templateOID,
                ReportWinWord.Attributes.UseClientEngine.Tag,
                ReportWinWord.Attributes.ResultInPDF.Tag,
                PropertyTags.DisplayName,
                ReportWinWord.Attributes.TemplateFileName.Tag
                );
            if (templateProperties == null)
                throw new ObjectNotExists("TemplateOID: " + templateOID.ToStringRepresentation());


            // The checks read properties by position and compare the tag, because a missing
            // attribute can shift the list; the order asked for above must stay in step with
            // indexes 0 to 3.
            if (templateProperties[0].PropertyTag.IsEquals(ReportWinWord.Attributes.UseClientEngine.Tag)
                &&templateProperties[0].Value.GetbVal())
            {
                bool resultPDF = false;
                if (templateProperties[1].PropertyTag.IsEquals(ReportWinWord.Attributes.ResultInPDF.Tag))
                {
                    resultPDF = templateProperties[1].Value.GetbVal();
                }
                // Client-side templates go through the report builder and never reach the business
                // logic module below.
                _InsertAttachmentFromTemplateOld2(templateOID, resultPDF);
                return;
            }

            // Заполним шаблон через модуль бизнес-логики.
            using (var wordTemplateManager = (IWordTemplateManager)session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IWordTemplateManager).FullName))
            {

                try
                {
                    using (var stream = wordTemplateManager.FillTemplate(_DocumentHolder.Id, templateOID, PropertyTag.Empty,
                        new TableRestriction()).WrapStream())
                    {
                        // A null stream means the server produced nothing, so the client-side
                        // builder is tried instead, without PDF output.
                        if (stream == null)
                        {
                            _InsertAttachmentFromTemplateOld2(templateOID, false);
                        }
                        else
                        {
                            string fileName;
                            // The stored template file name wins; otherwise the display name, or
                            // the identifier, gets ".docx" appended, e.g. "Order" becomes
                            // "Order.docx".
                            if (templateProperties[3].PropertyTag.IsEquals(ReportWinWord.Attributes.TemplateFileName.Tag))
                            {
                                fileName = templateProperties[3].Value.GetstrVal();
                            }
                            else
                            {
                                // Зададим имя файла шаблона
                                var displayName = templateOID.ToStringRepresentation();
                                if (templateProperties[2].PropertyTag.IsEquals(PropertyTags.DisplayName))
                                {
                                    displayName = templateProperties[2].Value.GetstrVal();
                                }
                                fileName = displayName + DOCX_EXT;
                            }

                            // создаем временный каталог
                            string reportDirectory = TempFolder.CreateTempFolder("Dravodor-On-Line", "REPORT");
                            // Characters not allowed in file names, path separators among them,
                            // are replaced with '_' before the name is combined with the temp folder.
                            foreach (char invalidChar in Path.GetInvalidFileNameChars())
                                fileName = fileName.Replace(invalidChar, '_');
                            string fileFullName = Path.Combine(reportDirectory, fileName);

                            // The stream is rewound before copying because the filled template may
                            // be left positioned at its end.
                            using (FileStream outStream = File.Create(fileFullName))
                            {
                                // копируем из потока
                                stream.Position = 0;
                                StreamCopy.Perform(stream, outStream, 65535);
                                outStream.Flush();
                                outStream.Close();
                            }

                            // The file must be fully written and closed before it is attached,
                            // since attaching reopens it for reading.
                            _AttachAndDeleteFiles(new[] { fileFullName });

                            // Failure to delete the temp folder is ignored so that an attachment
                            // already added is not reported as an error.
                            try
                            {
                                Directory.Delete(reportDirectory, true);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
                catch(NotSupportedFormatException)
                {
                    // A template format the server cannot fill falls back to the client-side
                    // builder, again without PDF output.
                    _InsertAttachmentFromTemplateOld2(templateOID, false);
                    return;
                }
            }
        }

        /// <summary>
        /// Вставляет вложении из шаблона через построитель отчетов.
        /// </summary>
        /// <param name="templateOID">Идентификатор шаблона.</param>
        /// <param name="resultToPDF">Результат в PDF.</param>
        private void _InsertAttachmentFromTemplateOld2(OID templateOID, bool resultToPDF)
        {
            // An empty or unspecified template yields no attachment and no error.
            if (templateOID.IsEmptyOrUnspecified())
                return;

            // Создаем обработчик отчета, чтобы работать с новым механизмом вставки файлового отчета.
            IReportViewerHelper reportViewer = _ViewSite.BusinessLogic.CreateReportViewer(_DocumentHolder.Session);
            // SaveToFile mode with an unspecified FileReportOID makes the viewer produce new files
            // rather than overwrite an existing report.
            reportViewer.ReportMode = ReportModeEnum.SaveToFile;
            reportViewer.ReportTemplateOID = templateOID;
            reportViewer.SourceDataObject = _DocumentHolder;
            reportViewer.ParentForm = _ParentForm;

            // Будем вставлять в новый файл, а не заменять какой-либо отчет
            reportViewer.FileReportOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

            // Вставляем отчет и получаем файл.
            reportViewer.DoReport();

            string[] fileNames = reportViewer.ReportFiles;

            // Если вывод в PDF то конвертируем.
            if (resultToPDF)
            {
                // Each report file is converted beside itself, e.g. "a.docx" becomes "a.pdf"; the
                // PDFs are attached and the source files then deleted.
                var newFileNames = new List<string>();
                // Все файлы переведем в PDF.
                foreach (string fileName in fileNames)
                {
                    // Путь к выходому файлу.
                    string outFileName = Path.ChangeExtension(fileName, InsertAttachFromTemplate.PDF_EXT);

                    // Приведем в формат PDF.
                    var toPdfConverter = new DocxToPDFConverter();
                    toPdfConverter.ConvertDOCXToPDF(fileName, outFileName);
                    newFileNames.Add(outFileName);
                }
                _AttachAndDeleteFiles(newFileNames.ToArray());
                // Удаляем исходный файл.
                foreach (string fileName in fileNames)
                {
                    // Удаляем файл-отчет.
                    try
                    {
                        // Deletion errors are swallowed; a leftover temp file must not undo an
                        // attachment already added.
                        File.Delete(fileName);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // Нет конвертации в PDF, просто подключаем файлы.
                _AttachAndDeleteFiles(fileNames);
            }
        }

        /// <summary>
        /// Добавляет файлы во вложения и удаляет их.
        /// </summary>
        /// <param name="fileNames">Файлы.</param>
        private void _AttachAndDeleteFiles(string[] fileNames)
        {
            // Null or empty input does nothing.
            if (fileNames == null || fileNames.Length < 1)
                return;

            // Все файлы подключим к документу.
            foreach (string fileName in fileNames)
            {
                // FileShare.ReadWrite lets the file be read even if another handle still has it
                // open; the stream is closed before the delete below.
                using (FileStream outFileStream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    _AttachmentInplaceForm.AttachmentContainerView.Attachments.Add(fileName, outFileStream);
                }

                // Удаляем файл.
                try
                {
                    File.Delete(fileName);
                }
                catch
                {
                }
            }
        }
    }
}
