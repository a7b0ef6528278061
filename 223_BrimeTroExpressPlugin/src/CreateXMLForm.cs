/*
 * Dialog that collects a correspondent, a registration number and date, content text and attached
 * files, and exposes them through read-only properties once it closes. Load requires Session and
 * Organization to be set beforehand and fills in the sender label and its tooltip. Each edit
 * revalidates only its own field by passing one flag to _Validate, which shows messages through
 * the error provider. A close with DialogResult OK revalidates every field plus the
 * document-readiness check, and it cancels the close if any check fails.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using BrimeTro.Client.Components;
using Dravodor.FUIS.ErrorUI;

namespace BrimeTro.Express.Plugin
{
	public partial class CreateXMLForm : Form
	{
		public CreateXMLForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must be assigned before the form is shown, or Load throws ArgumentNullException; it is
		/// also passed on to the correspondent picker.
		/// </summary>
		public IJalmeZoSession Session { get; set; }

		internal IOrganization Organization { get; set; }

		/// <summary>
		/// Assigned only together with SelectedContact, and only when the picker returns OK with
		/// both non-null; it stays null until then, which the correspondent check reports.
		/// </summary>
		internal Correspondent SelectedCorrespondent { get; private set; }

		internal ContactEmail SelectedContact { get; private set; }

		internal DocumentFile[] Files { get { return _FilesControl.Files; } }

		internal string Content { get { return _TextBoxContent.Text; } }

		internal string RegNumber { get { return _TextBoxRegNumber.Text; } }

		internal DateTime RegDate { get { return _DateTimePickerRegistration.Value; } }

		#region Events

		private void CreateXMLForm_Load(object sender, EventArgs e)
		{
			if (Session == null)
				throw new ArgumentNullException("Session");

			if (Organization == null)
				throw new ArgumentNullException("Organization");

			// The registration date defaults to the current moment each time the form loads.
			_DateTimePickerRegistration.Value = DateTime.Now;
			_FilesControl.AllowAddRemoveFiles = true;
			_LabelFrom.Text = string.Format(Resource.FromOrgInfo, Organization.Name);
			// set the tooltip
			string additionalInfo = string.Format(Resource.FromOrgAdditionalInfo, Organization.OrganizationID, Organization.DepartmentID);
			_ToolTip.SetToolTip(_LabelFrom, additionalInfo);
		}

		/// <summary>
		/// Checks only the fields whose flags are set, clearing each field's old error first so a
		/// corrected field loses its icon, and returns false if any checked field fails. For
		/// example, Correspondent|Files with no correspondent and zero files sets two errors and
		/// returns false.
		/// </summary>
		private bool _Validate(ValidationControls validationControls, bool validateECPFiles)
		{
			bool ok = true;

            if ((validationControls & ValidationControls.Correspondent) != ValidationControls.None)
            {
                _ErrorProvider.SetError(_TextBoxCorrespondent, null);

                if (SelectedCorrespondent == null)
                {
                    _ErrorProvider.SetError(_TextBoxCorrespondent, Resource.CorrespondentRequired);
                    ok = false;
                }

            }
			if ((validationControls & ValidationControls.RegNumber) != ValidationControls.None)
			{
				_ErrorProvider.SetError(_TextBoxRegNumber, null);

				if (string.IsNullOrWhiteSpace(_TextBoxRegNumber.Text))
				{
					_ErrorProvider.SetError(_TextBoxRegNumber, Resource.RegNumberRequired);
					ok = false;
				}
			}
			if ((validationControls & ValidationControls.Content) != ValidationControls.None)
			{
				_ErrorProvider.SetError(_TextBoxContent, null);

				if (string.IsNullOrWhiteSpace(_TextBoxContent.Text))
				{
					_ErrorProvider.SetError(_TextBoxContent, Resource.ContentRequired);
					ok = false;
				}
			}
			if ((validationControls & ValidationControls.Files) != ValidationControls.None)
			{
				_ErrorProvider.SetError(_FilesControl, null);

				if (_FilesControl.FilesCount == 0)
				{
					_ErrorProvider.SetError(_FilesControl, Resource.FilesRequired);
					ok = false;
				}
				else
				{
					string errMessage;
					// The readiness confirmation runs only when validateECPFiles is true and at
					// least one file exists; its own message becomes the field error.
					if (validateECPFiles && !DocumentReadyUI.ConfirmReady(this, _FilesControl.Files, out errMessage))
					{
						_ErrorProvider.SetError(_FilesControl, errMessage);
						ok = false;
					}
				}
			}

			return ok;
		}

		private void _ButtonSelectCorrespondent_Click(object sender, EventArgs e)
		{
			try
			{
				using (SelectCorrespondentForm dlg = new SelectCorrespondentForm() {Session = this.Session })
				{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;

				// If the choice is incomplete, the previous selection and text are left untouched.
				if (dlg.SelectedCorrespondent == null || dlg.SelectedContact == null)
					return;

				SelectedCorrespondent = dlg.SelectedCorrespondent;
				SelectedContact = dlg.SelectedContact;

				// One name is shown when the correspondent and contact names match; otherwise it
				// shows "correspondent - contact".
				if (SelectedCorrespondent.Name == SelectedContact.Name)
					_TextBoxCorrespondent.Text = SelectedContact.Name;
				else
				{
                    string contactinfo = SelectedCorrespondent.Name + " - " + SelectedContact.Name;
					_TextBoxCorrespondent.Text = contactinfo;
				}

				_Validate(ValidationControls.Correspondent, false);
				}
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex, Resource.ErrorOccured);
			}
		}

		private void CreateXMLForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only CloseReason.None is handled here, which WinForms reports when a modal dialog
			// closes through DialogResult; user or system closes skip validation.
			if (e.CloseReason != CloseReason.None)
				return;

			if (this.DialogResult != DialogResult.OK)
				return;

			//If the form is being closed with DialogResult ok, validate all data
			if (!_Validate(ValidationControls.Correspondent | ValidationControls.RegNumber | ValidationControls.RegDate | ValidationControls.Content | ValidationControls.Files, true))
			{
				// Cancelling keeps the dialog open with its error icons visible so the user can
				// correct the fields.
				e.Cancel = true;
				return;
			}
		}

		private void _TextBoxRegNumber_TextChanged(object sender, EventArgs e)
		{
			_Validate(ValidationControls.RegNumber, false);
		}

		private void _TextBoxContent_TextChanged(object sender, EventArgs e)
		{
			_Validate(ValidationControls.Content, false);
		}

		private void _LinkLabelAddFiles_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				if (_OpenFileDialog.ShowDialog(this) != DialogResult.OK)
					return;

				// Multiselect is on, so several paths can arrive; each becomes a DocumentFile
				// appended to the control.
				string[] files = _OpenFileDialog.FileNames;
				if (files == null || files.Length == 0)
					return;

				DocumentFile[] docfiles = files.Select((f) => new DocumentFile(f)).ToArray();
				_FilesControl.AddFiles(docfiles);

				// Clears the "files required" error; the readiness check is left for the final OK
				// close.
				_Validate(ValidationControls.Files, false);

			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex, Resource.ErrorOccured);
			}
		}

        #endregion
	}
}
