/*
 * Confirmation dialog whose delete button, which returns OK, stays disabled until the agreement
 * box is ticked: the constructor unchecks the box, and every CheckedChanged copies its state to
 * the button.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.DeleteObjectsOfSystem
{
	public partial class DeleteObjectsOfSystemForm : Form
	{
		public DeleteObjectsOfSystemForm()
		{
			this.InitializeComponent();

			FontApplier.ApplyFont(this);

			this._DeleteButton.Image = Resources.warningImage;

			this._AgreeСheckBox.Checked = false;
			this._RefreshButtonOkState();
		}

		private void _AgreeСheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this._RefreshButtonOkState();
		}

		private void _RefreshButtonOkState()
		{
			this._DeleteButton.Enabled = this._AgreeСheckBox.Checked;
		}
	}
}
