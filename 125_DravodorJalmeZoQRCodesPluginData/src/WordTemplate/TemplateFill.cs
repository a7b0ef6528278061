/*
 * Produces filled Word files from report templates for a document. FillNewTemplate asks the
 * business-logic template manager to fill a template and writes the result into a destination
 * folder. FillTemplateFile first reads the template's UseClientEngine flag. When that flag is set,
 * or when server-side filling returns no stream or rejects the format, it downloads the stored
 * file and runs the client report viewer over it. Otherwise it writes the server-filled stream
 * into the temp folder, and both methods return the local path.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.WordTemplate
{
    using System;
    using System.IO;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.IO;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.ReportWinWord;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.WordTemplates;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
    using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.TemplateLibrary;

    public class TemplateFill : ITemplateFill
    {
        private IJalmeZoSession _Session;

        private IViewSite _ViewSite;

        private IForm _ParentForm;

        /// <summary>
        /// All three dependencies are required, though the view site and parent form are used only
        /// by the client report viewer path.
        /// </summary>
        public TemplateFill(IJalmeZoSession session, IViewSite viewSite, IForm parentForm)
        {
            this._Session = session ?? throw new ArgumentNullException("session");
            this._ViewSite = viewSite ?? throw new ArgumentNullException("viewSite");
            this._ParentForm = parentForm ?? throw new ArgumentNullException("parentForm");
        }

        /// <summary>
        /// File.Create overwrites any file of the same name in destFolder. The template stream and
        /// the file are both disposed by the using blocks before the path is returned.
        /// </summary>
        public string FillNewTemplate(DS.OID templateID, DS.OID documentID, string templateFileName, string destFolder)
        {
            using (IWordTemplateManager templateManager = (IWordTemplateManager)this._Session.ExternalModuleManager.GetExternalModuleInterface(
                "Business logic",
                typeof(IWordTemplateManager).FullName))
            using (Stream stream2 = StreamAccessOptimizer.WrapStream(templateManager.FillTemplate(documentID, templateID, PropertyTag.Empty, new DS.TableRestriction())))
            {
                string path = Path.Combine(destFolder, templateFileName);
                using (FileStream stream3 = File.Create(path))
                {
                    Dravodor.TemplateLibrary.StreamCopy.Copy(stream2, stream3);
                    stream3.Flush();
                }
                return path;
            }
        }

        public string FillTemplateFile(DocumentFileInfo sourceFile, DS.OID documentID, string tempPDFFolder)
        {
            string str = null;
            IObjectDataManager objectDataManager = this._Session.ObjectDataManager;
            // Only the UseClientEngine attribute is requested. A null array is treated as a
            // missing template and becomes ObjectNotExists with the template id in the message.
            ObjectProperty[] propertyArray = objectDataManager.GetProperties(
                sourceFile.TemplateID,
                new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.ReportWinWord.Attributes.UseClientEngine.Tag });
            if (propertyArray == null)
            {
                throw new JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists("sourceFile.TemplateID: " + sourceFile.TemplateID.ToStringRepresentation());
            }
            bool useClientEngine = false;
            // The flag is read only when the first returned property carries that tag. Any other
            // answer leaves useClientEngine false and selects server-side filling.
            if (TPropertyTagExtensions.IsEquals(propertyArray[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.ReportWinWord.Attributes.UseClientEngine.Tag))
            {
                useClientEngine = propertyArray[0].Value.GetbVal();
            }
            if (useClientEngine)
            {
                // The client path downloads the stored file into tempPDFFolder and has the report
                // viewer process it. The method returns the downloaded path.
                str = Attach.DownloadAttach(objectDataManager, sourceFile.FileID, tempPDFFolder, sourceFile.FileName, 0);
                this._InsertAttachmentFromTemplateOld(sourceFile.TemplateID, str, documentID);
            }
            else
            {
                using (IWordTemplateManager templateManager = (IWordTemplateManager)this._Session.ExternalModuleManager.GetExternalModuleInterface(
                    "Business logic",
                    typeof(IWordTemplateManager).FullName))
                {
                    try
                    {
                        // FillTemplate2 fills using both the template and the stored file id. Its
                        // wrapped stream is disposed in the finally block below.
                        Stream stream = StreamAccessOptimizer.WrapStream(templateManager.FillTemplate2(documentID, sourceFile.TemplateID, sourceFile.FileID, PropertyTag.Empty, new DS.TableRestriction()));
                        try
                        {
                            // A null stream falls back to the same download-and-viewer path as the
                            // client engine.
                            if (stream == null)
                            {
                                str = Attach.DownloadAttach(objectDataManager, sourceFile.FileID, tempPDFFolder, sourceFile.FileName, 0);
                                this._InsertAttachmentFromTemplateOld(sourceFile.TemplateID, str, documentID);
                            }
                            else
                            {
                                str = Path.Combine(tempPDFFolder, sourceFile.FileName);
                                using (FileStream stream2 = File.Create(str))
                                {
                                    // The position is reset to 0 so copying starts at the
                                    // beginning of the filled stream.
                                    stream.Position = 0L;
                                    Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(stream, stream2, 0xffff);
                                    stream2.Flush();
                                    stream2.Close();
                                }
                            }
                        }
                        finally
                        {
                            if (stream != null)
                            {
                                stream.Dispose();
                            }
                        }
                    }
                    catch (NotSupportedFormatException)
                    {
                        // A NotSupportedFormatException from filling or copying also falls back to
                        // the download-and-viewer path, so a path is still returned.
                        str = Attach.DownloadAttach(objectDataManager, sourceFile.FileID, tempPDFFolder, sourceFile.FileName, 0);
                        this._InsertAttachmentFromTemplateOld(sourceFile.TemplateID, str, documentID);
                    }
                }
            }
            return str;
        }

        private void _InsertAttachmentFromTemplateOld(DS.OID templateOID, string sourceTemplateFile, DS.OID documentID)
        {
            // An empty or unspecified template id skips the viewer and leaves the downloaded file
            // unchanged.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(templateOID))
            {
                return;
            }
            using (IObjectHolder holder = this._Session.OpenObject(documentID))
            {
                // The viewer runs in SaveToFile mode on the document holder, with the downloaded
                // file as its only source file and the parent form as owner. The holder is
                // disposed after DoReport returns.
                IReportViewerHelper reportViewer = this._ViewSite.BusinessLogic.CreateReportViewer(this._Session);
                reportViewer.ReportMode = ReportModeEnum.SaveToFile;
                reportViewer.ReportTemplateOID = templateOID;
                reportViewer.SourceDataObject = holder;
                reportViewer.ParentForm = this._ParentForm;
                reportViewer.SourceReportFiles = new string[] { sourceTemplateFile };
                reportViewer.DoReport();
            }
        }
    }
}
