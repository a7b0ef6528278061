/*
 * Send dialog in which the user picks one view file from a drop-down list and a set of signature
 * authors through SelectDigitSignsForm. Init must run before the form loads and before the link is
 * clicked, because both read the stored arrays. The chosen authors live in an ID set that is
 * refilled after each confirmed signer dialog and shown as a semicolon-joined name summary.
 * _UpdateState checks the file first, then the signers, and shows one error icon at a time.
 * FormClosing uses it to refuse OK, and FormClosed then publishes the chosen file ID.
 */
namespace Dravodor.JalmeZo.EDI.Plugin
{
    using System;
    using System.Windows.Forms;

    using Dravodor.JalmeZo.ExternalModules.EDI;

    using ATL = Dravodor.JalmeZo.ApplicationServer.Converters;
    using TL = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

    public partial class SendForm : Form
    {
        public SendForm()
        {
            this.InitializeComponent();
        }

        public void Init(Dravodor.JalmeZo.EDI.Plugin.FileInfos.FileInfo[] viewFiles, Dravodor.JalmeZo.EDI.Plugin.FileInfos.FileInfo[] otherFiles, DS.OID currentUserID, UserSignature[] signAuthors)
        {
            this._ViewFiles = viewFiles;
            this._OtherFiles = otherFiles;
            this._CurrentUserID = currentUserID;
            this._SignAuthors = signAuthors;
        }

        public DS.OID SelectedFileID { get; private set; }

        /// <summary>
        /// Returns a new array built from the current ID set. It is empty until signers are
        /// confirmed.
        /// </summary>
        public DS.OID[] SelectedSignatureAuthors
        {
            get
            {
                return this._SignAuthorsSelected.ToArray();
            }
        }

        private void _SendForm_Load(object sender, EventArgs e)
        {
            this._ComboBoxPDFFile.Items.Clear();
            this._ComboBoxPDFFile.Items.AddRange(this._ViewFiles);
            // The handler is attached only after the list is filled and the selection cleared, so
            // this setup does not trigger validation. No error icon shows until the user acts.
            this._ComboBoxPDFFile.SelectedItem = null;
            this._ComboBoxPDFFile.SelectedIndexChanged += new EventHandler(this._ComboBoxPDFFile_SelectedIndexChanged);

            this._LinkLabelSelectSigns.LinkClicked += new LinkLabelLinkClickedEventHandler(this._LinkLabelSelectSigns_LinkClicked);
            this._LabelSummarySignatures.Text = string.Empty;
        }

        private void _LinkLabelSelectSigns_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UserSignatureEx[] digitalSignsForSelection = new UserSignatureEx[_SignAuthors.Length];
            for (int index = 0; index < _SignAuthors.Length; index++)
            {
                UserSignature signAuthor = _SignAuthors[index];
                UserSignatureEx signAuthorEx = new UserSignatureEx();
                signAuthorEx.UserID = signAuthor.UserID;
                signAuthorEx.UserName = signAuthor.UserName;
                // Marks authors chosen in an earlier round, so the dialog reopens with the
                // previous choice instead of its current-user default.
                signAuthorEx.Selected = this._SignAuthorsSelected.ContainsKey(signAuthor.UserID);
                digitalSignsForSelection[index] = signAuthorEx;
            }

            SelectDigitSignsForm sdsForm = new SelectDigitSignsForm();
            sdsForm.Init(digitalSignsForSelection, this._CurrentUserID);
            // On Cancel the existing selection and summary stay unchanged.
            if (sdsForm.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            this._SignAuthorsSelected.Clear();
            System.Text.StringBuilder signAuthorsBuilder = new System.Text.StringBuilder();
            foreach (UserSignatureEx signAuthorEx in sdsForm.DigitalSignsResult)
            {
                this._SignAuthorsSelected.Add(signAuthorEx.UserID);
                // The separator goes only between names: for A and B the summary text is "A;B".
                if (signAuthorsBuilder.Length > 0)
                {
                    signAuthorsBuilder.Append(";");
                }
                signAuthorsBuilder.Append(signAuthorEx.UserName);
            }


            this._LabelSummarySignatures.Text = string.Format(Resource.DigitalSignsForSend, signAuthorsBuilder.ToString());
            this._UpdateState();
        }

        private void _ComboBoxPDFFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._UpdateState();
        }

        private void SendForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reset first, so any close other than OK, or OK with no selected item, yields
            // Unspecified.
            this.SelectedFileID = ATL.OID.Unspecified;
            if (this.DialogResult == DialogResult.OK)
            {
                FileInfos.FileInfo selectedItem = (FileInfos.FileInfo)this._ComboBoxPDFFile.SelectedItem;
                if (selectedItem != null)
                {
                    this.SelectedFileID = selectedItem.FileID;
                }
            }
        }

        /// <summary>
        /// Clears both icons first so only the current failure is shown. Returns true only when a
        /// file is selected and at least one author is chosen.
        /// </summary>
        private bool _UpdateState()
        {
            this._ErrorProvider.SetError(this._LinkLabelSelectSigns, null);
            this._ErrorProvider.SetError(this._ComboBoxPDFFile, null);

            if (this._ComboBoxPDFFile.SelectedItem == null)
            {
                this._ErrorProvider.SetError(this._ComboBoxPDFFile, Resource.SelectPDFViewFile);
                return false;
            }

            if (this._SignAuthorsSelected.Count == 0)
            {
                this._ErrorProvider.SetError(this._LinkLabelSelectSigns, Resource.SelectDigitalSignAuthor);
                return false;
            }

            return true;
        }

        private void SendForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }

            // Keeps the form open on OK while validation fails, so FormClosed only sees OK with a
            // file selected.
            if (!this._UpdateState())
            {
                e.Cancel = true;
                return;
            }
        }


        private FileInfos.FileInfo[] _ViewFiles;

        private FileInfos.FileInfo[] _OtherFiles;

        private UserSignature[] _SignAuthors;

        private DS.OID _CurrentUserID;


        private TL.OIDSet _SignAuthorsSelected = new TL.OIDSet();
    }
}
