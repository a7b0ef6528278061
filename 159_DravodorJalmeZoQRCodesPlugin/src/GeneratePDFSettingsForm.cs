/*
 * Shows a settings dialog for generating a PDF from one of the document's files, and reports the
 * user's choices back to the caller. The constructor only stores the initial values, and the Load
 * handler applies them to the controls, fills the file list from the files selector and then
 * attaches the change handlers. The list allows only one checked file, and the OK button stays
 * disabled until a file is checked. After the dialog closes, the caller reads the public
 * properties, which read the controls directly, plus the QR settings object, which the
 * advanced-settings dialog may have replaced.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using Dravodor.JalmeZo.QRCodes.UI.HotSettings;

namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    public partial class GeneratePDFSettingsForm : Form
    {
        private readonly IObjectHolder _CurrentDocumentHolder;
        private readonly IFilesSelector _FilesSelector;
        /// <summary>
        /// Not readonly because _ButtonAdvSettings_Click replaces it when the advanced dialog is
        /// confirmed.
        /// </summary>
        private IDataImageGenerationSettings _QRSettings;

        /// <summary>
        /// The single checked list item; null means no file is selected.
        /// </summary>
        private ListViewItem _LastItemChecked;
        private readonly bool _FooterOnEachPage;
        private readonly bool _NotDisplayTextOnCode;
        /// <summary>
        /// Initial action code decoded in the Load switch: 0 open, 1 clipboard, 2 mail, 3 save to
        /// card, 4 save to card and delete the base file.
        /// </summary>
        private readonly int _ActionValue;
        private readonly bool _AddListOfApproval;
        private readonly bool _QRCodesForAllDigitalSigns;
        private readonly bool _AddSingleQRWithDigitalSign;
        private readonly string _OrgName;

        public GeneratePDFSettingsForm(IObjectHolder currentDocumentHolder, IDataImageGenerationSettings qrSettings, IFilesSelector filesSelector, bool footerOnEachPage, int actionValue, bool notDisplayTextOnCode, bool addListOfApproval, bool qrCodesForAllDigitalSigns, bool addSingleQRWithDigitalSign, string orgName)
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);

            _FilesSelector = filesSelector ?? throw new ArgumentNullException(nameof(filesSelector));
            _CurrentDocumentHolder = currentDocumentHolder;
            _QRSettings = qrSettings ?? throw new ArgumentNullException(nameof(qrSettings));
            _FooterOnEachPage = footerOnEachPage;
            _ActionValue = actionValue;
            _NotDisplayTextOnCode = notDisplayTextOnCode;
            _AddListOfApproval = addListOfApproval;
            _QRCodesForAllDigitalSigns = qrCodesForAllDigitalSigns;
            _AddSingleQRWithDigitalSign = addSingleQRWithDigitalSign;
            _OrgName = orgName;
        }

        /// <summary>
        /// Returns null when the user unchecked the box, so the caller can add the organisation
        /// name only when asked.
        /// </summary>
        public string OrgName
        {
            get
            {
                if (!_CheckBoxAddOrgNameToQR.Checked)
                    return null;

                return _OrgName;
            }
        }
        /// <summary>
        /// Read by the Load handler, so the caller must set it before the form is shown.
        /// </summary>
        internal PDFActions SelectedAction { get; set; }

        public Dictionary<string, object> AllFilesInDocument { get; private set; }

        private void GeneratePDFSettingsForm_Load(object sender, EventArgs e)
        {
            _OKButton.Enabled = false;

            // The organisation option is both shown and pre-checked only when a non-empty name was
            // supplied; otherwise it stays hidden and OrgName returns null.
            bool hasOrgName = !string.IsNullOrEmpty(_OrgName);
            _CheckBoxAddOrgNameToQR.Visible = hasOrgName;
            _CheckBoxAddOrgNameToQR.Checked = hasOrgName;

            _FooterOnEachPageCheckBox.Checked = _FooterOnEachPage;
            _NotDisplayTextOnQRCodeCheckBox.Checked = _NotDisplayTextOnCode;
            _AddListOfApprovalCheckBox.Checked = _AddListOfApproval;
            _DeleteCheckBox.Enabled = false;

            _CheckBoxAddAllDigitalSignsQRCodes.Checked = _QRCodesForAllDigitalSigns;
            _CheckBoxIncludeSignatureQRCode.Checked = _AddSingleQRWithDigitalSign;

            // Values outside 0 to 4 change nothing, so the open option that the designer checks
            // stays selected.
            switch (_ActionValue)
            {
                case 0:
                    _OpenRadioButton.Checked = true;
                    break;
                case 1:
                    _SaveToClipboardRadioButton.Checked = true;
                    break;
                case 2:
                    _SendByMailRadioButton.Checked = true;
                    break;
                case 3:
                    _SaveToCardRadioButton.Checked = true;
                    _DeleteCheckBox.Enabled = true;
                    _DeleteCheckBox.Checked = false;
                    break;
                case 4:
                    _SaveToCardRadioButton.Checked = true;
                    _DeleteCheckBox.Enabled = true;
                    _DeleteCheckBox.Checked = true;
                    break;
            }

            // When the requested action is SaveToClipboard, save-to-card is forced and the whole
            // action group is locked against changes.
            if (SelectedAction == PDFActions.SaveToClipboard)
            {
                _SaveToCardRadioButton.Checked = true;
                _ActionsGroupBox.Enabled = false;
            }

            var files = _FilesSelector.GetSourceFiles(_CurrentDocumentHolder.Id, out var allFilesInDocument);
            // With no files the method returns here: the list stays empty, AllFilesInDocument
            // stays null, OK stays disabled and the radio-button handlers are never attached.
            if (files == null || files.Length == 0)
            {
                return;
            }

            AllFilesInDocument = allFilesInDocument;

            ListViewItem preselect = null;
            foreach (var f in files)
            {
                // prohledani vsech dokumentu a aktivovani prvku, ktere se maji udelat
                ListViewItem newListViewItem = new ListViewItem(f.FileName)
                {
                    Tag = f
                };

                // If several files are preferred, the last one wins because preselect is
                // overwritten each time.
                if (f.Preffered)
                {
                    preselect = newListViewItem;
                }

                if (f.TemplateID.IsEmptyOrUnspecified())
                {
                    _WordFilesListView.Items.Add(newListViewItem);
                }
                else
                {
                    _WordFilesListView.Items.Add(newListViewItem);
                }
            }

            // Attached after the items are added and before the preselection, so checking the
            // preselected item runs the handler, which enables OK and shows the signer name.
            _WordFilesListView.ItemCheck += new ItemCheckEventHandler(_WordFilesListView_ItemCheck);

            if (preselect != null)
            {
                preselect.Checked = true;
            }
            else if (files.Length == 1 && _WordFilesListView.Items.Count > 0)
            {
                _WordFilesListView.Items[0].Checked = true;
            }

            // Attached only after the switch has set the initial state; attached earlier, the
            // switch's radio changes would reset the delete box, undoing a case-4 start with
            // deletion checked.
            _OpenRadioButton.CheckedChanged += new EventHandler(_RadioButtons_CheckedChanged);
            _SaveToClipboardRadioButton.CheckedChanged += new EventHandler(_RadioButtons_CheckedChanged);
            _SendByMailRadioButton.CheckedChanged += new EventHandler(_RadioButtons_CheckedChanged);
            _SaveToCardRadioButton.CheckedChanged += new EventHandler(_RadioButtons_CheckedChanged);
        }

        /// <summary>
        /// Runs for both the button losing its check and the one gaining it. The delete box is
        /// therefore always left unchecked after any switch, and it is enabled only while
        /// save-to-card is selected.
        /// </summary>
        private void _RadioButtons_CheckedChanged(object sender, EventArgs e)
        {
            _DeleteCheckBox.Enabled = false;
            _DeleteCheckBox.Checked = false;

            if (_SaveToCardRadioButton.Checked)
            {
                _DeleteCheckBox.Enabled = true;
            }
        }

        /// <summary>
        /// ItemCheck fires before the item's Checked value changes, so the new state is taken from
        /// e.NewValue.
        /// </summary>
        private void _WordFilesListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            _OKButton.Enabled = true;
            _CertificateTextBox.Text = string.Empty;

            // This keeps only one item checked. The previous item is unchecked with the handler
            // detached, so that change does not re-enter this method. For example, with A checked,
            // checking B silently unchecks A, and B becomes the last checked item.
            if ((_LastItemChecked != null) && _LastItemChecked.Checked)
            {
                _WordFilesListView.ItemCheck -= _WordFilesListView_ItemCheck;
                _LastItemChecked.Checked = false;
                _WordFilesListView.ItemCheck += _WordFilesListView_ItemCheck;
            }

            if (e.NewValue == CheckState.Checked)
            {
                _LastItemChecked = _WordFilesListView.Items[e.Index];
            }
            else
            {
                _LastItemChecked = null;
            }

            if (_LastItemChecked == null)
            {
                _OKButton.Enabled = false;
                return;
            }

            // SelectedWordDocument reads the Tag of the item just stored, so this shows the newly
            // checked file's signer even though its Checked value has not changed yet.
            _CertificateTextBox.Text = SelectedWordDocument.SignerDisplayName;
        }

        public DocumentFileInfo SelectedWordDocument
        {
            get
            {
                if (_LastItemChecked == null)
                {
                    return null;
                }

                // The Tag holds the file object that Load attached to the item.
                return (DocumentFileInfo)_LastItemChecked.Tag;
            }
        }

        /// <summary>
        /// These properties read the live controls and are meant to be read after the dialog
        /// closes.
        /// </summary>
        public bool SendByEmail => _SendByMailRadioButton.Checked;

        public bool SaveToClipboard => _SaveToClipboardRadioButton.Checked;

        public bool OpenFile => _OpenRadioButton.Checked;

        public bool FooterOnEachPage => _FooterOnEachPageCheckBox.Checked;

        public bool NotDisplayTextOnCode => _NotDisplayTextOnQRCodeCheckBox.Checked;

        public bool AddListOfApproval => _AddListOfApprovalCheckBox.Checked;
        public bool SaveToCard => _SaveToCardRadioButton.Checked;
        public bool DeleteBaseFile => _DeleteCheckBox.Checked;
        public bool QRCodesForAllDigitalSignatures => _CheckBoxAddAllDigitalSignsQRCodes.Checked;
        public bool AddDigitalSignatureQR => _CheckBoxIncludeSignatureQRCode.Checked;
        public IDataImageGenerationSettings QRSettings => _QRSettings;

        private void _ButtonAdvSettings_Click(object sender, EventArgs e)
        {
            using (SettingQRCodesHotForm form = new SettingQRCodesHotForm())
            {
                // The advanced dialog starts from the current settings; on cancel they are kept,
                // and on OK they are replaced by the dialog's result.
                form.Init(_QRSettings);

                if (form.ShowDialog(this) != DialogResult.OK)
                    return;

                _QRSettings = form.ResultSettings;
            }
        }
    }
}
