/*
 * A confirmation dialog that shows FileName and keeps OK disabled until the risk check box is
 * ticked; both Load and every check box change recompute this through _UpdateControls.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
	public partial class SuspiciousFileForm : Form
	{
		public SuspiciousFileForm()
		{
			InitializeComponent();
		}


		public string FileName { get; set; }


		private void SuspiciousFileForm_Load(object sender, EventArgs e)
		{
			_LabelFileName.Text = FileName;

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
