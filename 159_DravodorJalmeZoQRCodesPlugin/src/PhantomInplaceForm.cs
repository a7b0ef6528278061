/*
 * Adds QR-code actions to an object's card and carries them out: printing a QR code of the
 * object's id onto a page, and building PDF versions of the document stamped with QR codes,
 * document information, a signer list, a template stamp or a digital signature. Init decides from
 * a license value, the EDMS module's status and the object's category which actions to register
 * with each inplace form that accepts external actions. ActionPerform later dispatches by action
 * name to a handler, and every handler saves the object before working and stops if that save is
 * ignored. Printing keeps its layout in shared fields that the page handler reads and the
 * end-print handler persists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.QRCodes.Plugin.Data;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileNameCompose;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.WordTemplate;
using Dravodor.JalmeZo.QRCodes.Plugin.FromTemplate;
using Dravodor.JalmeZo.QRCodes.UI;
using Dravodor.JalmeZo.QRCodes.UI.SignaturesList;
using Dravodor.FUIS;
using QRCoder;
using DocumentCategory = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category;
using ObjectWithDigitalSignatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Category;
using QRWithInfo = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes.QRWithInfo.Category;
using QRWithInfoFromTemplate = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes.QRWithInfoFromTemplate.Category;
using QRWithPersonsWhoDigitallySigned = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes.QRWithPersonsWhoDigitallySigned.Category;
using SignDocumentAndAddSignedPDF = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes.SignDocumentAndAddSignedPDF.Category;
using QRCode = QRCoder.QRCode;

namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    /// <summary>
    /// The attributes hide the form from the designer toolbox and property browser; it is built by
    /// the host, not placed by hand.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class PhantomInplaceForm
        : BasePropertiesControl, IQRCodesPhantomForm, IBaseControlWithQuietActivation
    {
        #region Actions names

        /// <summary>
        /// Печать QR-кода
        /// </summary>
        public const string ActionPrintName = "_ActionPrintQRCode";
        /// <summary>
        /// Создание PDF версии документа, с информацией
        /// </summary>
        public const string ActionGeneratePDFName = "_ActionGeneratePDFWithInformationAboutDocument";

        /// <summary>
        /// Action name for building a PDF that lists the document's digital signers; Init registers
        /// it only for categories inheriting from QRWithPersonsWhoDigitallySigned.
        /// </summary>
        public const string ActionGeneratePDFWithSignaturesListName = "_ActionGeneratePDFWithDocumentDigitalSignaturesList";
        /// <summary>
        /// Создание PDF версии документа с цифровой подписью
        /// </summary>
        public const string ActionSignAndAddPDFWithDigitalSignName = "_ActionSignAndAddPDFWithDigitalSign";

        /// <summary>
        /// Создание PDF версии документа с штампом, генерируемым из шаблона
        /// </summary>
        public const string ActionGeneratePDFFromTemplateName = "_ActionGeneratePDFFromTemplate";
        #endregion

        /// <summary>
        /// The COM HRESULT for a class that is not registered; every PDF handler maps it to the
        /// MsOfficeErrorNotFound message and rethrows other COM errors unchanged.
        /// </summary>
        public const int REGDB_E_CLASSNOTREG = -2147221164;

        #region Variables

        /// <summary>
        /// Persisted print layout: read at the start of each print action and written back only in
        /// _PrintDocument_EndPrint, so a cancelled print leaves the stored values as they were.
        /// </summary>
        private readonly Settings _Settings = new Settings();
        /// <summary>
        /// One print document is reused for every print, which is why its handlers are detached
        /// before being attached again.
        /// </summary>
        private readonly PrintDocument _PrintDocument = new PrintDocument();
        /// <summary>
        /// Bitmap drawn by the page handler; the generator disposes the previous one before
        /// replacing it.
        /// </summary>
        private Bitmap _QrCodeImage;
        /// <summary>
        /// Working copies of the layout, filled from _Settings, overwritten by the settings dialog,
        /// read while printing and saved after printing.
        /// </summary>
        private int _PaddingX, _PaddingY, _QRSize;
        private Position _QRPosition;
        private IObjectHolder _ObjectHolder;
        private IObjectSite _ObjectSite;
        /// <summary>
        /// Created in Init from the session's object data manager and handed to every PDF
        /// generator, so actions invoked before Init have no image settings.
        /// </summary>
        private IDataImageGenerationSettings _ImageSettings;

        /// <summary>
        /// Доступен ли в данный момент EDMS модуль
        /// </summary>
        private bool _EDMS_Module_Active = false;

        #endregion

        /// <summary>
        /// No control is supplied; the form's work is done through the actions it registers in Init
        /// and handles in ActionPerform.
        /// </summary>
        public override Control Control
        {
            get { return null; }
        }

        protected override string FormUniqueName
        {
            get { return PhantomInplaceFormInfo.UniqueName; }
        }

        /// <summary>
        /// Walks the container as a plain enumerable and keeps only the items that are inplace form
        /// views; the result is an empty array, never null, when none match.
        /// </summary>
        private static IInplaceFormView[] _GetInplaceFormView(IInplaceFormCollectionContainer container)
        {
            var properties = new System.Collections.Generic.List<IInplaceFormView>();

            foreach (var item in (System.Collections.IEnumerable)container)
            {
                var property = item as IInplaceFormView;
                if (property != null)
                {
                    properties.Add(property);
                }
            }

            return properties.ToArray();
        }

        /// <summary>
        /// Registers actions only when the EDMS_BarcodingDocuments license parses as true; a
        /// missing, empty or unparseable value leaves the flag false and nothing is added. For each
        /// form view that accepts external actions, each action is added when it exists and the
        /// object's category inherits from the matching schema category. Printing also needs the
        /// view to be a document card, and signing needs the digital-signature category, a started
        /// EDMS module and the SignDocumentAndAddSignedPDF category.
        /// </summary>
        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);
            this._ObjectHolder = objectHolder;
            this._ObjectSite = objectSite;
            this._ImageSettings = new QRSettings(objectHolder.Session.ObjectDataManager);
            var inplaceFormView = _GetInplaceFormView(this.InplaceFormCollectionContainer);
            // The license value is a string, so Boolean.TryParse turns "True" or "true" into true;
            // any other text keeps false.
            var licenseEDMS_Barcode = Session.GetLicenseValue("EDMS_BarcodingDocuments");
            var licEDMS_Barcode = false;
            if (!string.IsNullOrEmpty(licenseEDMS_Barcode))
            {
                Boolean.TryParse(licenseEDMS_Barcode, out licEDMS_Barcode);
            }
            // The flag is reset on every Init, so it reflects the module state at the latest
            // initialisation.
            _EDMS_Module_Active = false;
            try
            {
                // NotFound from the lookup is swallowed, leaving the module treated as inactive; a
                // module that exists but is not Started also counts as inactive.
                var edmsExternalModuleInfo = Session.ExternalModuleManager.GetExternalModuleByName("EDMS");
                if (edmsExternalModuleInfo != null && edmsExternalModuleInfo.Status == ExternalModuleInformation.StatusEnum.Started)
                {
                    _EDMS_Module_Active = true;
                }
            }
            catch (NotFound)
            {
            }
            var inherited_ObjectWithDigitalSignatures = objectHolder.Category.IsOrInheritedFrom(ObjectWithDigitalSignatures.OID);
            if (inplaceFormView != null && inplaceFormView.Length != 0)
            {
                for (var i = 0; i < inplaceFormView.Length; i++)
                {
                    var item = inplaceFormView[i];
                    var extActions = item.InplaceForm as IObjectContainerInplaceFormExternalActions;
                    var docCard = item.InplaceForm as IDocumentCardInplaceForm;
                    // The lookups do not depend on the loop item, so every accepting form receives
                    // the same action objects.
                    var actionPrint = _FindFUISActionByName(ActionPrintName);
                    var actionGeneratePDF = _FindFUISActionByName(ActionGeneratePDFName);
                    var actionPDFFromTemplate = _FindFUISActionByName(ActionGeneratePDFFromTemplateName);
                    var actionGeneratePDFWithSignersList = _FindFUISActionByName(ActionGeneratePDFWithSignaturesListName);

                    var actionSignPDF = _FindFUISActionByName(ActionSignAndAddPDFWithDigitalSignName);

                    if (licEDMS_Barcode && extActions != null)
                    {
                        if (actionPrint != null && docCard != null && _IsInherited(objectHolder.Category, DocumentCategory.OID))
                        {
                            extActions.AddExternalAction(actionPrint);
                        }
                        if (actionGeneratePDF != null && _IsInherited(objectHolder.Category, QRWithInfo.ID))
                        {
                            extActions.AddExternalAction(actionGeneratePDF);
                        }
                        if (actionPDFFromTemplate != null && _IsInherited(objectHolder.Category, QRWithInfoFromTemplate.ID))
                        {
                            extActions.AddExternalAction(actionPDFFromTemplate);
                        }
                        if (actionGeneratePDFWithSignersList != null && _IsInherited(objectHolder.Category, QRWithPersonsWhoDigitallySigned.ID))
                        {
                            extActions.AddExternalAction(actionGeneratePDFWithSignersList);
                        }
                        if (actionSignPDF != null && inherited_ObjectWithDigitalSignatures && _EDMS_Module_Active && _IsInherited(objectHolder.Category, SignDocumentAndAddSignedPDF.ID))
                        {
                            extActions.AddExternalAction(actionSignPDF);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Kept as a helper so each category test in Init reads the same way; true also when the
        /// category is the given one itself.
        /// </summary>
        private bool _IsInherited(ICategoryDescriptionHolder cat, OID fromCatID)
        {
            return cat.IsOrInheritedFrom(fromCatID);
        }

        #region FUIS Actions

        /// <summary>
        /// Returns null when there is no action manager, which makes Init skip every action.
        /// </summary>
        private Dravodor.FUIS.Action _FindFUISActionByName(string name)
        {
            if (this._ActionManager == null) return null;
            return this._ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Saves the object first and returns if the save is ignored, so the QR code always encodes
        /// the saved object's id. The dialog is seeded with the stored layout and its values are
        /// used only on OK; the printer dialog then picks the printer, and Print raises the page
        /// and end-print events handled below.
        /// </summary>
        private void _ActionPrint_Perform()
        {
            if (this._ObjectHolder == null || this._ObjectSite == null) return;
            if (this._ObjectSite.SaveObject() == ActionStatus.Ignored)
                return;
            //Читаем последние настройки.
            _QRPosition = (Position)_Settings.Position;
            _PaddingX = _Settings.PaddingX;
            _PaddingY = _Settings.PaddingY;
            _QRSize = _Settings.Size;
            var printForm = new PrintSettingsForm();
            printForm.QRPosition = _QRPosition;
            printForm.QRSize = _QRSize;
            printForm.PaddingX = _PaddingX;
            printForm.PaddingY = _PaddingY;
            if (printForm.ShowDialog() == DialogResult.OK)
            {
                _QRPosition = printForm.QRPosition;
                _QRSize = printForm.QRSize;
                _PaddingX = printForm.PaddingX;
                _PaddingY = printForm.PaddingY;
                // Removing before adding keeps exactly one subscription of each handler; without
                // it every repeated print would draw the code and save the settings once more per
                // earlier print.
                _PrintDocument.PrintPage -= _PrintDocument_PrintPage;
                _PrintDocument.EndPrint -= _PrintDocument_EndPrint;
                _PrintDocument.PrintPage += _PrintDocument_PrintPage;
                _PrintDocument.EndPrint += _PrintDocument_EndPrint;
                _PrintDocument.DocumentName = this.ObjectHolder.DisplayName;
                // The bitmap must be generated after the dialog has set _QRSize and before Print,
                // because the page handler only draws the stored image.
                _QRCodeGenerator();
                var printDialog = new PrintDialog();
                printDialog.Document = _PrintDocument;
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    _PrintDocument.PrinterSettings = printDialog.PrinterSettings;
                    _PrintDocument.Print();
                }
            }
        }

        /// <summary>
        /// Converts the padding, treated as millimetres, to hundredths of an inch, the default unit
        /// of the printer Graphics: divided by 10 for centimetres, by 2.54 for inches, times 100.
        /// For example 20 gives 2 cm, about 0.787 in, about 78.7 units. Each corner case places the
        /// image from that padding, the bitmap size and the printable area; subtracting
        /// PrintableArea.X or Y compensates for the Graphics origin sitting at the printable area's
        /// corner.
        /// </summary>
        private void _PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            var cm = 2.54f;
            var paddingX = (_PaddingX / 10f) / cm * 100f;
            var paddingY = (_PaddingY / 10f) / cm * 100f;
            // A position outside the four named values draws nothing on the page.
            switch (_QRPosition)
            {
                case Position.TopLeft:
                    e.Graphics.DrawImage(_QrCodeImage, paddingX - e.PageSettings.PrintableArea.X, paddingY - e.PageSettings.PrintableArea.Y);
                    break;
                case Position.TopRight:
                    e.Graphics.DrawImage(_QrCodeImage, e.PageSettings.PrintableArea.Width - _QrCodeImage.Width - paddingX + e.PageSettings.PrintableArea.X, paddingY - e.PageSettings.PrintableArea.Y);
                    break;
                case Position.BottonLeft:
                    e.Graphics.DrawImage(_QrCodeImage, paddingX - e.PageSettings.PrintableArea.X, e.PageSettings.PrintableArea.Height - _QrCodeImage.Height - paddingY + e.PageSettings.PrintableArea.Y);
                    break;
                case Position.BottonRight:
                    e.Graphics.DrawImage(_QrCodeImage, e.PageSettings.PrintableArea.Width - _QrCodeImage.Width - paddingX + e.PageSettings.PrintableArea.X, e.PageSettings.PrintableArea.Height - _QrCodeImage.Height - paddingY + e.PageSettings.PrintableArea.Y);
                    break;
            }
        }

        /// <summary>
        /// Runs once after the print job ends and persists the layout the user chose, so the next
        /// print action starts from it.
        /// </summary>
        private void _PrintDocument_EndPrint(object sender, PrintEventArgs e)
        {
            //Записываем последние настройки.
            _Settings.Position = (int)_QRPosition;
            _Settings.Size = _QRSize;
            _Settings.PaddingX = _PaddingX;
            _Settings.PaddingY = _PaddingY;
            _Settings.Save();
        }

        /// <summary>
        /// Encodes the object's id string with error correction level Q; _QRSize is passed to
        /// GetGraphic as the pixel size of each module, so the bitmap grows with both the size
        /// setting and the length of the id.
        /// </summary>
        private void _QRCodeGenerator()
        {
            using (QRCodeGenerator qrGenerator = new QRCodeGenerator())
            using (QRCodeData qrCodeData = qrGenerator.CreateQrCode(this._ObjectHolder.Id.ToStringRepresentation(), QRCodeGenerator.ECCLevel.Q))
            using (QRCode qrCode = new QRCode(qrCodeData))
            {
                if (_QrCodeImage != null)
                    _QrCodeImage.Dispose();
                _QrCodeImage = qrCode.GetGraphic(_QRSize);
            }
        }

        #endregion

        /// <summary>
        /// Detaches the print handlers and drops the references; any action run after this finds a
        /// null holder or site and returns early in the print path.
        /// </summary>
        public override void Shutdown()
        {
            this._QrCodeImage = null;
            this._ObjectHolder = null;
            this._ObjectSite = null;
            if (_PrintDocument != null)
            {
                _PrintDocument.PrintPage -= this._PrintDocument_PrintPage;
                _PrintDocument.EndPrint -= this._PrintDocument_EndPrint;
            }
        }

        /// <summary>
        /// Shows the settings dialog, which returns null on cancel, then builds a PDF creator from
        /// the chosen source file, organisation name and QR settings. A null result from CreatePDF
        /// ends the action quietly; otherwise the file manager performs the chosen action with the
        /// result file and the source file id.
        /// </summary>
        private void _ActionGeneratePDF_Perform()
        {
            try
            {
                if (this.ObjectSite != null && this.ObjectSite.SaveObject() == ActionStatus.Ignored)
                    return;
                var orgName = new OrgName(this.Session).OrganizationName;
                var supply = new FileDigitSignPreload(this.Session.Session);

                var ui = new GeneratePDFSettingsFormHost(new FilesSelector(this.Session.Session, supply, false, new[] { ".docx", ".pdf", ".rtf" })
                {
                    AllowChoiseIfPrefferedFound = true
                });
                var display = ui.ShowDialog(this.ObjectHolder, _ImageSettings, orgName, this.Parent);
                if (display == null)
                {
                    return;
                }
                orgName = display.OrgName;
                var imgSettings = display.QRGlobalSettings;
                var templateData = new TemplateFill(this.Session, this.ViewSite, this);
                // No signature preload is given here, unlike the signing action, which supplies
                // one for the same type.
                var docFileInfo = new FilesSelectorReady(display.SourceFile, display.AllFilesInDocument, (IFileDigitSignPreload)null);
                var nameComposer = new UniqFileNameComposer();
                var srcDownloader = new SourceFileDownloader(this.Session.ObjectDataManager);
                var regNumDataSup = new DocumentRegistrationSupply(this.Session.ObjectDataManager);
                var gen = new PDFWithQRCodeCreator(this.Session, docFileInfo, templateData, nameComposer, srcDownloader, imgSettings, regNumDataSup);

                // The wait cursor covers both PDF creation and the follow-up file actions.
                using (new SystemWaitCursor())
                {
                    var pdfParams = gen.CreatePDF(this.ObjectHolder, imgSettings.GeneratePDFAndAddQRCodes, display.FooterOnEachPage, display.NotDisplayTextOnCode, display.SingleQRDigitSign, display.AddListOfApproval, orgName, display.GenerateDigitalSignQRForAll);
                    if (pdfParams == null)
                    {
                        return;
                    }
                    var qrActivation = (IBaseControlWithQuietActivation)this;
                    new PdfActionFileManager(this.ObjectHolder,
                        this.InplaceFormCollectionContainer,
                        this.ViewSite, qrActivation)
                        .DoActions(display.Action, pdfParams.ResultFileName, pdfParams.SourceFileID);
                }
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode == REGDB_E_CLASSNOTREG)
                {
                    throw new JalmeZoException(Resource.MsOfficeErrorNotFound, ex);
                }
                throw;
            }
            catch (Exception ex)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.GeneratePDFWithInformationAboutDoc);
            }
        }

        /// <summary>
        /// Формирование PDF версии документа, содержащего QR-код, на основе шаблона
        /// </summary>
        private void _ActionGeneratePDFFromTemplate_Perform()
        {
            try
            {
                if (this.ObjectSite != null && this.ObjectSite.SaveObject() == ActionStatus.Ignored)
                    return;

                var nameComposer = new UniqFileNameComposer();
                var qrActivation = (IBaseControlWithQuietActivation)this;
                var actionManager = new PdfActionFileManager(this.ObjectHolder, this.InplaceFormCollectionContainer, this.ViewSite, qrActivation);
                var generator = new PDFFromTemplateGenerator((IUniqFileNameComposer)nameComposer);
                generator.Generate(this.Session, this.Parent, this.ViewSite, this, this.ObjectHolder, _ImageSettings, actionManager);
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode == REGDB_E_CLASSNOTREG)
                {
                    throw new JalmeZoException(Resource.MsOfficeErrorNotFound, ex);
                }
                throw;
            }
            catch (Exception ex)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.GeneratePDFWithInformationAboutDoc);
            }
        }

        /// <summary>
        /// Same pattern as the template action, but the generator also receives a signature preload
        /// so it can read the document's signatures for the list.
        /// </summary>
        private void _ActionGeneratePDFWithSignaturesList_Perform()
        {
            try
            {
                if (this.ObjectSite != null && this.ObjectSite.SaveObject() == ActionStatus.Ignored)
                    return;
                var nameComposer = new UniqFileNameComposer();
                var qrActivation = (IBaseControlWithQuietActivation)this;
                var actionManager = new PdfActionFileManager(this.ObjectHolder, this.InplaceFormCollectionContainer, this.ViewSite, qrActivation);
                var generator = new PDFWithSignaturesListGenerator(nameComposer);
                var supply = new FileDigitSignPreload(this.Session.Session);
                generator.Generate(this.Session, this.Parent, this.ViewSite, this, supply, this.ObjectHolder, _ImageSettings, actionManager);
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode == REGDB_E_CLASSNOTREG)
                {
                    throw new JalmeZoException(Resource.MsOfficeErrorNotFound, ex);
                }
                throw;
            }
            catch (Exception ex)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.GeneratePDFWithInformationAboutDoc);
            }
        }

        /// <summary>
        /// Returns true only when signing and PDF generation both succeed. The group check runs
        /// before the save, so a user outside AuthorityDocumentsSign gets a warning and the object
        /// is not saved. Cancelling the source dialog, having no selected file, or a failed
        /// SignDocument each return false before any PDF work starts.
        /// </summary>
        private bool _ActionSignAndAddPDFWithDigitalSign_Perform()
        {
            try
            {
                // A single group is asked about, so the first element of the returned array is its
                // answer.
                var isSess = Session.IsUserInGroups(new OID[] { Groups.AuthorityDocumentsSign.OID })[0];
                if (isSess == false)
                {
                    MessageBox.Show(this.Parent, Resource.DocumentSignGroupMembershipRequired, Resource.SignAndAddPDFWithDigitalSign, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (this.ObjectSite != null && this.ObjectSite.SaveObject() == ActionStatus.Ignored)
                    return false;

                var templateData = new TemplateFill(this.Session, this.ViewSite, this);
                var supply = new FileDigitSignPreload(this.Session.Session);
                var ui = new FilesSelector(this.Session.Session, supply, true, new[] { ".docx", ".pdf", ".rtf" })
                {
                    AllowChoiseIfPrefferedFound = true
                };
                var sourceSelector = new GeneratePDFSignedForm();
                sourceSelector.Init(ObjectHolder.Id, ui);
                if (sourceSelector.ShowDialog(this.Parent) != DialogResult.OK)
                    return false;
                var footerOnEachPage = sourceSelector.QrCodeFooterOnEachPage;
                var dontDisplayTextOnQR = sourceSelector.DontDisplayTextOnCode;
                var addApprovalSheet = sourceSelector.AddListOfApproval;
                // This path never creates a digital-signature QR for every signer, whatever the
                // dialog offers.
                var generateDigitalSignQRForAll = false;
                var selectedSrcFile = sourceSelector.SourceFile;
                if (selectedSrcFile == null)
                {
                    return false;
                }
                // The approval sheet is dropped for any source that is not .docx.
                if (!selectedSrcFile.IsDocx())
                {
                    addApprovalSheet = false;
                }
                //Создание генератора
                var pdfGen = new SignWithPDFGenerate(this.Session);
                if (!pdfGen.SignDocument(this.ObjectHolder))
                    return false;
                var progressForm = new ProgressExecutor()
                {
                    ManualProgress = true,
                    Progress = 0,
                    Text = Resource.SignAndAddPDFWithDigitalSign,
                    ProgressString = Resource.PDFGenerationBegin,
                    ShowStopButton = false
                };
                // The progress form receives the application's font before it is shown.
                FontApplier.ApplyFont(progressForm.ProgressForm.Form);
                var result = false;
                var nameComposer = new UniqFileNameComposer();
                var supplyGen = new FileDigitSignPreload(this.Session.Session);
                var docFileInfo = new FilesSelectorReady(selectedSrcFile, sourceSelector.AllFilesInDocument, supplyGen);
                var srcDownloader = new SourceFileDownloader(this.Session.ObjectDataManager);
                var regNumDataSup = new DocumentRegistrationSupply(this.Session.ObjectDataManager);
                // The current date and time are used as the registration date in the stamped PDF
                // when the document has no stored one.
                regNumDataSup.ForceDateTimeNowAsRegistrationDate = true;
                var pdfCreator = new PDFWithQRCodeCreator(this.Session, docFileInfo, templateData, nameComposer, srcDownloader, _ImageSettings, regNumDataSup);
                // The lambda runs under the progress form and sets result; result stays false if
                // generation does not complete.
                progressForm.ExecuteWithProgressForm(Parent, () =>
                {
                    progressForm.Progress = 0;
                    result = pdfGen.GeneratePDF(pdfCreator, this.ObjectHolder, progressForm, _ImageSettings.GeneratePDFAndAddQRCodes, footerOnEachPage, dontDisplayTextOnQR, addApprovalSheet, generateDigitalSignQRForAll);
                });
                // Attachments preview is reloaded whether or not generation succeeded.
                this.InplaceFormCollectionContainer.ReloadAttachmentsPreview();
                return result;
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode == REGDB_E_CLASSNOTREG)
                {
                    throw new JalmeZoException(Resource.MsOfficeErrorNotFound, ex);
                }
                throw;
            }
            catch (Exception ex)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.SignAndAddPDFWithDigitalSign);
                return false;
            }
        }

        /// <summary>
        /// Public entry to the signing flow that also returns its outcome, which ActionPerform
        /// discards.
        /// </summary>
        public bool SignAndAddPDFWithDigitalSign()
        {
            return _ActionSignAndAddPDFWithDigitalSign_Perform();
        }

        public void DoPerformQuietActivation(IInplaceFormView formView)
        {
            this.QuietActivation(formView);
        }

        /// <summary>
        /// The base implementation runs first for every name; names not listed here are handled
        /// only by the base class.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == PhantomInplaceForm.ActionPrintName)
            {
                _ActionPrint_Perform();
            }
            else if (actionUniqueName == PhantomInplaceForm.ActionGeneratePDFName)
            {
                _ActionGeneratePDF_Perform();
            }
            else if (actionUniqueName == ActionGeneratePDFFromTemplateName)
            {
                _ActionGeneratePDFFromTemplate_Perform();
            }
            else if (actionUniqueName == ActionSignAndAddPDFWithDigitalSignName)
            {
                _ActionSignAndAddPDFWithDigitalSign_Perform();
            }
            else if (actionUniqueName == ActionGeneratePDFWithSignaturesListName)
            {
                _ActionGeneratePDFWithSignaturesList_Perform();
            }
        }
    }
}
