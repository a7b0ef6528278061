/*
 * Warning dialog that shows a suspicious file's name and extension and keeps OK disabled until the
 * risk checkbox is ticked. FileName must be set before showing, because Load copies it into the
 * labels.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;


namespace Dravodor.JalmeZo.SuspiciousFiles.Plugin
{
    public partial class SuspiciousFileForm : Form
    {
        public SuspiciousFileForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        public String FileName { get; set; }

        private void SuspiciousFileForm_Load(object sender, EventArgs e)
        {
            _LabelFileName.Text = FileName;
            String ext = System.IO.Path.GetExtension(FileName);
            // Inserts the extension, such as ".exe", into the resource text.
            _LabelExtensionFile.Text = String.Format(Resource.ExtensionFileText, ext);
            _UpdateControls();
        }

        private void _UpdateControls()
        {
            _ButtonOK.Enabled = _CheckBoxUnderstandRisk.Checked;
        }

        private void _CheckBoxUnderstandRisk_CheckedChanged(object sender, EventArgs e)
        {
            _UpdateControls();
        }
    }
}
