/*
 * Dialog that lets the user pick one file of a document and set QR-code and PDF options. The
 * caller constructs it, calls Init with the document's ID and a files selector, shows it, then
 * reads the chosen file and the checkbox states through the read-only properties. Picking a file
 * in the embedded file list raises SelectedFileChanged, and its handler shows the approval-sheet
 * option only when IsDocx is true for that file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;

namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    public partial class GeneratePDFSignedForm : Form
    {
        public GeneratePDFSignedForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call this before the dialog is shown. The file list is filled before the handler is
        /// subscribed, so a selection change raised while filling is not handled here.
        /// </summary>
        public void Init(DS.OID documentID, IFilesSelector filesSelector)
        {
            _SourceFilesControl.Init(documentID, filesSelector);
            _SourceFilesControl.SelectedFileChanged += new SelectedFileChangedDelegate(_SourceFilesControl_SelectedFileChanged);
        }

        private void _SourceFilesControl_SelectedFileChanged(object sender, EventArgs e)
        {
            DocumentFileInfo selectedFile = _SourceFilesControl.SelectedFile;
            // With no file selected, the approval-sheet box keeps whatever visibility it already
            // had.
            if (selectedFile == null)
                return;

            _AddApprovalSheet.Visible = selectedFile.IsDocx();
        }

        /// <summary>
        /// Read from the file control each time, so it gives the selection at the moment of
        /// reading.
        /// </summary>
        public DocumentFileInfo SourceFile
        {
            get { return _SourceFilesControl.SelectedFile; }
        }

        public Dictionary<string, object> AllFilesInDocument
        {
            get { return _SourceFilesControl.AllFilesInDocument; }
        }

        public bool QrCodeFooterOnEachPage
        {
            get { return _FooterOnEachPageCheckBox.Checked; }
        }

        public bool DontDisplayTextOnCode
        {
            get { return _NotDisplayTextOnQRCodeCheckBox.Checked; }
        }

        public bool AddListOfApproval
        {
            get { return _AddApprovalSheet.Checked; }
        }
    }
}
