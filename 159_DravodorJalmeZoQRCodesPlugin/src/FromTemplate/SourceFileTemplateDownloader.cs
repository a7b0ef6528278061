/*
 * Supplies the PDF creator's "source file" by filling a Word template with a document's data,
 * instead of downloading a stored file.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.WordTemplate;

namespace Dravodor.JalmeZo.QRCodes.Plugin.FromTemplate
{
    internal class SourceFileTemplateDownloader : ISourceFileDownloader
    {
        private DS.OID _DocumentID;
        private DS.OID _TemplateID;
        private ITemplateFill _TemplateFill;
        private string _FileName;

        public SourceFileTemplateDownloader(DS.OID documentID, ITemplateFill templateFill, DS.OID templateID, string fileName)
        {
            this._DocumentID = documentID;
            this._TemplateFill = templateFill
                ?? throw new ArgumentNullException(nameof(templateFill));
            this._TemplateID = templateID;
            this._FileName = fileName;
        }

        /// <summary>
        /// fileID and fileExt are ignored. Each call produces a new filled copy of the template in
        /// destFolder and returns whatever path FillNewTemplate gives.
        /// </summary>
        public string DownloadSourceFile(DS.OID fileID, string destFolder, string fileExt)
        {
            return this._TemplateFill.FillNewTemplate(this._TemplateID, this._DocumentID, this._FileName, destFolder);
        }

        public string DownloadSourceFileWithName(DS.OID fileID, string destFolder, string fileName)
        {
            // Always throws, so a creator that asks for a file under a given name cannot use this
            // downloader.
            throw new NotImplementedException("SourceFileTemplateDownloader allows work only with templates");
        }
    }
}
