/*
 * Runs the "PDF from template" command: it asks the user for settings, fills the chosen Word
 * template with the document's data, and builds a PDF with QR codes from it. Generate first opens
 * the settings dialog, listing templates through SelectorDocxTemplates. A null result from the
 * dialog ends the command with nothing done. Otherwise the chosen template, the QR settings and
 * the organization name are wired into a PDFWithQRCodeCreator. Its SourceFileTemplateDownloader
 * makes the "source file" a freshly filled template rather than a stored attachment. The resulting
 * PDF is then passed to the file action manager.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.QRCodes.Plugin.Data;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileNameCompose;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.WordTemplate;

namespace Dravodor.JalmeZo.QRCodes.Plugin.FromTemplate
{
    internal class PDFFromTemplateGenerator
    {
        private IUniqFileNameComposer _UniqFileNameComposer;

        public PDFFromTemplateGenerator(IUniqFileNameComposer uniqFileNameComposer)
        {
            _UniqFileNameComposer = uniqFileNameComposer 
                ?? throw new ArgumentNullException(nameof(uniqFileNameComposer));
        }

        public void Generate(IJalmeZoSession session, IWin32Window parentWindow, 
            IViewSite viewSite, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm parentForm, 
            IObjectHolder documentHolder, 
            IDataImageGenerationSettings settings, PdfActionFileManager pdfActionFileManager)
        {
            // Only settings is checked up front; this throws before any dialog or server query
            // runs.
            if(settings == null)
                throw new ArgumentNullException(nameof(settings));

            ISession ssn = session.Session;

            var sigLoader = new FileDigitSignPreload(ssn);
            // true makes the selector load only the latest digital signature of the document for
            // each listed template.
            var fileSelector = new SelectorDocxTemplates(ssn, sigLoader, true);

            var orgNameLoader = new OrgName(session);
            string orgName = orgNameLoader.OrganizationName;
            var showForm = new GeneratePDFSettingsFormHost(fileSelector);
            // Returns null when the user cancels, and the method then returns without creating
            // anything.
            PDFSettings showFormSettings = showForm.ShowDialog(documentHolder, settings, orgName, parentWindow);
            
            if(showFormSettings == null)
            {
                return;
            }
            // The dialog may edit the organization name, so the edited value replaces the one read
            // from the session.
            orgName = showFormSettings.OrgName;

            IDataImageGenerationSettings globalSettings = showFormSettings.QRGlobalSettings;

            var templateFill = new TemplateFill(session, viewSite, parentForm);
            var filesSelectorInDocument = new FilesSelectorReady(showFormSettings.SourceFile, showFormSettings.AllFilesInDocument, null);
            // Every source-file request made by the creator fills the selected template for this
            // document again, using the template's own file name.
            var fileDownloader = new SourceFileTemplateDownloader(documentHolder.Id, templateFill, showFormSettings.SourceFile.TemplateID, showFormSettings.SourceFile.FileName);
            IDocumentRegistrationSupply rs = this._GetRegSuppy(session, documentHolder);
            var pdfCreator = new PDFWithQRCodeCreator(session, 
                    filesSelectorInDocument, 
                    templateFill, 
                    this._UniqFileNameComposer,
                    fileDownloader,
                    globalSettings,
                    rs);
            // The wait cursor covers both PDF creation and the follow-up file actions, and is
            // restored when the using block exits, even on an exception.
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                PDFResult result = pdfCreator.CreatePDF(documentHolder, globalSettings.GeneratePDFAndAddQRCodes, showFormSettings.FooterOnEachPage, showFormSettings.NotDisplayTextOnCode, showFormSettings.SingleQRDigitSign, showFormSettings.AddListOfApproval, orgName, showFormSettings.GenerateDigitalSignQRForAll);
                // A null result means no PDF was produced, so no file action runs.
                if (result == null)
                    return;

                pdfActionFileManager.DoActions(showFormSettings.Action, result.ResultFileName, result.SourceFileID);
            }
        }

        private IDocumentRegistrationSupply _GetRegSuppy(IJalmeZoSession session, IObjectHolder documentHolder)
        {
            IDocumentRegistrationSupply regSuppy;
            // Categories that are RoutePoint or inherit from it get the route-point registration
            // supply; every other category gets the general one.
            if (documentHolder.Category.IsOrInheritedFrom(RoutePoint.Category.OID))
                regSuppy = new DocumentRegistrationSupplyForRoutePoint(session.ObjectDataManager);
            else
                regSuppy = new DocumentRegistrationSupply(session.ObjectDataManager);

            return regSuppy;
        }
    }
}
