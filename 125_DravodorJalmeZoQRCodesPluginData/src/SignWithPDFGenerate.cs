/*
 * Builds a PDF with QR codes for a document, attaches it to the document as a new file and signs
 * that file without a dialog. A separate method signs the document itself through the dialog.
 * GeneratePDF reports progress at 0, 50 and 80 percent and creates the PDF through the supplied
 * creator. It then uploads the PDF through the EDMS file manager, flags the source file as not to
 * be sent, resets the document's cached properties and signs the new file.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin.Data
{
    using System;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.IO;
    using Dravodor.JalmeZo.ExternalModules;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
    using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

    public class SignWithPDFGenerate
    {
        private IJalmeZoSession _Session;

        public SignWithPDFGenerate(IJalmeZoSession session)
        {
            this._Session = session ?? throw new ArgumentNullException("session");
        }

        /// <summary>
        /// Uses the interactive signing path, so cancelling the dialog returns false.
        /// </summary>
        public bool SignDocument(IObjectHolder document)
        {
            return new DigitalSignDocument(this._Session).SignDocument(document, true);
        }

        public bool GeneratePDF(
            IPDFWithQRCodeCreator pdfCreator,
            IObjectHolder document,
            IProgressExecutor progress,
            bool generatePDFFromDocx)
        {
            // Shorthand that turns off the footer-on-each-page, hide-text, approval-list and
            // sign-for-all options.
            return this.GeneratePDF(
                pdfCreator,
                document,
                progress,
                generatePDFFromDocx,
                qrCodeFooterOnEachPage: false,
                dontDisplayTextOnCode: false,
                addListOfApproval: false,
                generateQRSignaturesForAll: false);
        }

        public bool GeneratePDF(
            IPDFWithQRCodeCreator pdfCreator,
            IObjectHolder document,
            IProgressExecutor progress,
            bool generatePDFFromDocx,
            bool qrCodeFooterOnEachPage,
            bool dontDisplayTextOnCode,
            bool addListOfApproval,
            bool generateQRSignaturesForAll)
        {
            // Progress is optional, and every update is skipped when it is null.
            if (progress != null)
            {
                progress.ProgressString = Resource.PDFGenerationBegin;
                progress.Progress = 0;
            }
            Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator.OrgName orgName = new Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator.OrgName(this._Session);
            string organizationName = orgName.OrganizationName;
            PDFResult pdfResult = pdfCreator.CreatePDF(document, generatePDFFromDocx, qrCodeFooterOnEachPage, dontDisplayTextOnCode, true, addListOfApproval, organizationName, generateQRSignaturesForAll);
            // A null result from the creator is turned into a JalmeZoException carrying the
            // source-docx-not-found message.
            if (pdfResult == null)
            {
                throw new JalmeZoException(Resource.SourceDocxNotFound);
            }
            string resultFileName = pdfResult.ResultFileName;
            if (progress != null)
            {
                progress.ProgressString = Resource.PDFAddToCard;
                progress.Progress = 50;
            }
            OID attachToDocumentFile;
            using (IFileManager manager = (IFileManager)this._Session.ExternalModuleManager.GetExternalModuleInterface(
                "EDMS",
                typeof(IFileManager).FullName))
            {
                // The file object is created under the document id with access rights first, and
                // its body is then uploaded from the local PDF path, so the upload has an existing
                // id to target.
                attachToDocumentFile = manager.CreateFileAndGrantACL(document.Id, resultFileName);
                Attach.UploadFileBody(this._Session.Session, attachToDocumentFile, resultFileName);
            }
            if (progress != null)
            {
                progress.ProgressString = Resource.PDFDigitalSigning;
                progress.Progress = 80;
            }
            try
            {
                // The source file is flagged as not to be sent. A NotSupportedException from
                // getting or calling the SEV interface is ignored, so attaching and signing the
                // PDF still go ahead.
                using (ISEVManager manager2 = (ISEVManager)this._Session.ExternalModuleManager.GetExternalModuleInterface(
                    "EDMS",
                    typeof(ISEVManager).FullName))
                {
                    manager2.DontSendFile(pdfResult.SourceFileID, true);
                }
            }
            catch (NotSupportedException)
            {
            }
            // The document's cached properties are reset after the new file is attached, so later
            // reads don't come from cache entries made before the attachment.
            this._Session.CacheManager.ResetProperties(document.Id, new TPropertyTag[0]);
            bool signed;
            using (IObjectHolder holder2 = this._Session.OpenObject(attachToDocumentFile))
            {
                // The generated PDF is signed without a dialog; the result of that call is
                // returned to the caller.
                signed = new DigitalSignDocument(this._Session).SignDocument(holder2, false);
            }
            return signed;
        }
    }
}
