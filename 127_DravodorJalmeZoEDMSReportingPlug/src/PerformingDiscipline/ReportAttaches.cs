/*
 * Downloads every attachment of a report message into a temp folder and remembers the spreadsheet
 * among them. The constructor only stores the holder, the session and the exact number of
 * attachments expected. Download checks that number, reads all file names in one batch and saves
 * each file. XLSXFilePath is meant to be read after Download; it throws before that, or when no
 * .xlsx or .xls file was found.
 */
using System;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline
{
    /// <summary>
    /// Работа с вложениями в сообщении-отчете по дисциплине исполнения.
    /// </summary>
    internal class ReportAttaches
    {
        private IObjectHolder _ReportHolder;
        private IJalmeZoSession _Session;
        /// <summary>
        /// The attachment count must equal this number exactly; it is not a minimum.
        /// </summary>
        private int _RequiredFilesCount;
        /// <summary>
        /// Stays null until Download saves a file ending in .xlsx or .xls.
        /// </summary>
        private string _XLSXFilePath = null;

        public ReportAttaches(IObjectHolder reportHolder, IJalmeZoSession session, int requiredFilesCount)
        {
            this._ReportHolder = reportHolder;
            this._Session = session;
            this._RequiredFilesCount = requiredFilesCount;
        }

        /// <summary>
        /// Файл шаблона отчета, вложенный как вложение в шаблон отчета
        /// </summary>
        public string XLSXFilePath
        {
            get
            {
                // A null path means Download was not called or found no spreadsheet, and both
                // cases throw the same template-not-found error.
                if (_XLSXFilePath == null)
                {
                    throw new ApplicationException(Resources.ReportTemplateFileNotFoundErrorText);
                }
                return this._XLSXFilePath;
            }
        }

        /// <summary>
        /// Загрузить все вложения из сообщения-отчета во временный каталог.
        /// </summary>
        public void Download()
        {
            var vAttachesOidHolder = _ReportHolder[Message.PR_MESSAGE_ATTACHMENTS];
            if (vAttachesOidHolder == null || !vAttachesOidHolder.Exists)
            {
                throw new ApplicationException(Resources.TemplateFilesReportNotFoundErrorText);
            }

            var vAttachedFiles = vAttachesOidHolder.OIDs;

            // For example, a requirement of 2 with 3 attachments throws, and the message shows 2
            // and 3.
            if (vAttachedFiles.Length != _RequiredFilesCount)
            {
                throw new ApplicationException(String.Format(Resources.ReportHaveFilesErrorText, _RequiredFilesCount, vAttachesOidHolder.OIDs.Length));
            }

            var vTextFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "EDMSReporting");

            // Row i of the batched result belongs to vAttachedFiles[i], and index 0 in each row is
            // the long file name.
            IPropertyValueHolder[][] vFilesProperties = _Session.GetObjectsProperties(vAttachedFiles, new TPropertyTag[] 
            {
                Attachment.PR_ATTACH_LONG_FILENAME
            });

            for (int i = 0; i < vAttachedFiles.Length; i++)
            {
                var vFileProperties = vFilesProperties[i];
                // A null row or a missing name stops the loop, and files already saved stay in the
                // temp folder.
                if (vFileProperties == null)
                {
                    throw new ApplicationException(String.Format(Resources.FileDoesNotExistErrorText, vAttachedFiles[i].ToStringRepresentation()));
                }

                if (!vFileProperties[0].Exists)
                {
                    throw new ApplicationException(String.Format(Resources.UntitledFileErrorText, vAttachedFiles[i].ToStringRepresentation()));
                }

                var vFileName = vFileProperties[0].Property.GetstrVal();
                var vFullFileName = Attach.DownloadAttach(_Session.Session, vAttachedFiles[i], vTextFolder, vFileName, 0);

                // Lowercasing makes the extension check case-insensitive. With several
                // spreadsheets the last one wins, and all other files are still downloaded.
                var vName = vFullFileName.ToLower();
                if (vName.EndsWith(".xlsx") || vName.EndsWith(".xls"))
                {
                    this._XLSXFilePath = vFullFileName;
                }
            }
        }
    } 
}
