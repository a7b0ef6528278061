/*
 * Shows the PDF generation settings dialog with values loaded from user-scoped Settings, then
 * turns the user's choices into a PDFSettings object for the caller. The host keeps one Settings
 * instance for its whole lifetime. After each OK, the chosen output action code and checkbox
 * states are written back and saved, so the next dialog opens with them. Setting SelectedAction
 * before calling ShowDialog forces attach-to-card mode, and a cancelled dialog returns null
 * without saving anything.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    using Data.EncodedImage;
    using Data.FileSelect;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using System;
    using System.Windows.Forms;

    internal class GeneratePDFSettingsFormHost
    {
        private IFilesSelector _FilesSelector;
        private Settings _Settings = new Settings();

        public GeneratePDFSettingsFormHost(IFilesSelector filesSelector)
        {
            // A null selector is rejected here, so the form always receives a selector.
            _FilesSelector = filesSelector ?? throw new ArgumentNullException("filesSelector");
        }

        public PDFActions SelectedAction { private get; set; }

        public PDFSettings ShowDialog(IObjectHolder documentHolder, IDataImageGenerationSettings qrSettings, string orgName, IWin32Window parentWindow)
        {
            bool busLogic = true;
            // The form is given the persisted values, including the integer action code 0 to 4
            // kept in _Settings.Action, so the user's previous choices are restored.
            GeneratePDFSettingsForm settingsForm = new GeneratePDFSettingsForm(documentHolder, qrSettings, _FilesSelector, 
                _Settings.FooterOnEachPage, _Settings.Action, _Settings.NotDisplayTextOnCode, _Settings.AddListOfApproval, _Settings.QRCodesForAllDigitalSigns, busLogic, orgName);
            PDFActions action = PDFActions.OpenFile;
            // Only AttachToDocumentCard is passed on to the form. Any other value leaves the form
            // on its own default and keeps the fallback action at OpenFile.
            if (SelectedAction == PDFActions.AttachToDocumentCard)
            {
                settingsForm.SelectedAction = SelectedAction;
                action = PDFActions.AttachToDocumentCard;
            }

            // Any result other than OK disposes the form and returns null, so callers must treat
            // null as a cancel, and nothing is saved in that case.
            if (settingsForm.ShowDialog(parentWindow) != DialogResult.OK)
            {
                settingsForm.Dispose();
                return null;
            }

            // All values are copied out of the form here because the form is disposed before the
            // method returns.
            bool sendByEmail = settingsForm.SendByEmail;
            bool saveToClipboard = settingsForm.SaveToClipboard;
            bool openFile = settingsForm.OpenFile;
            bool footerOnEachPage = settingsForm.FooterOnEachPage;
            bool notDisplayTextOnCode = settingsForm.NotDisplayTextOnCode;
            bool addListOfApproval = settingsForm.AddListOfApproval;
            bool saveToCard = settingsForm.SaveToCard;
            bool deleteBaseFile = settingsForm.DeleteBaseFile;
            bool qrCodesForAllDigitalSignatures = settingsForm.QRCodesForAllDigitalSignatures;
            bool singleQRDigitSign = settingsForm.AddDigitalSignatureQR;
            _Settings.FooterOnEachPage = footerOnEachPage;
            // The first true flag wins, checked in the order open, clipboard, email, card. For
            // example, if openFile and sendByEmail are both true, the result is OpenFile with code
            // 0. If none is true, action keeps its initial value and _Settings.Action keeps its
            // previous code.
            if (openFile)
            {
                _Settings.Action = 0;
                action = PDFActions.OpenFile;
            }
            else if (saveToClipboard)
            {
                _Settings.Action = 1;
                action = PDFActions.SaveToClipboard;
            }
            else if (sendByEmail)
            {
                _Settings.Action = 2;
                action = PDFActions.SendByEmail;
            }
            else if (saveToCard)
            {
                _Settings.Action = 3;
                action = PDFActions.AttachToDocumentCard;
                // Deleting the base file is only considered when saving to the card, and it
                // replaces code 3 with code 4.
                if (deleteBaseFile)
                {
                    _Settings.Action = 4;
                    action = PDFActions.AttachToDocumentCardAndDeleteBase;
                }
            }

            _Settings.NotDisplayTextOnCode = notDisplayTextOnCode;
            _Settings.AddListOfApproval = addListOfApproval;
            _Settings.QRCodesForAllDigitalSigns = qrCodesForAllDigitalSignatures;
            _Settings.Save();

            DocumentFileInfo sourceFile = settingsForm.SelectedWordDocument;
            // SingleQRDigitSign, AllFilesInDocument, QRSettings and OrgName are passed through
            // without being saved. OrgName is read from the form, not taken from the orgName
            // argument.
            PDFSettings result = new PDFSettings()
            {
                Action = action,
                SourceFile = sourceFile,
                NotDisplayTextOnCode = notDisplayTextOnCode,
                AddListOfApproval = addListOfApproval,
                FooterOnEachPage = footerOnEachPage,
                AllFilesInDocument = settingsForm.AllFilesInDocument,
                GenerateDigitalSignQRForAll = qrCodesForAllDigitalSignatures,
                SingleQRDigitSign = singleQRDigitSign,
                QRGlobalSettings = settingsForm.QRSettings,
                OrgName = settingsForm.OrgName
            };
            settingsForm.Dispose();
            return result;
        }
    }
}
