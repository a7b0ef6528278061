/*
 * Edits one user account in a Windows Forms properties view. ActivateRoutine loads the login, full
 * name, description, account option flags and, optionally, the stored photo from the session's
 * access-control and data managers. It keeps copies of the loaded values and only then subscribes
 * the change handlers. Each edit recomputes the dirty state by comparing the controls with those
 * copies, plus separate password and photo flags. On save, CanSave validates the fields;
 * SaveRoutine then creates the user or sends a mask of the changed fields, sets the password
 * encrypted with a server-supplied RSA key, and writes the photo. Shutdown unsubscribes the
 * handlers and resets all state, so each activation needs a matching shutdown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Action = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Profiles.Schema.User;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserAndGroupDeleter;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Schema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users
{
	/// <summary>
	/// Summary description for UserPropertiesControl.
	/// </summary>
	[Browsable(false)]
	[ToolboxItem(false)]
	public class UserPropertiesControl : BasePropertiesControl, IUserPropertiesControl
	{
		public const string UniqueName = "{9B23FE6D-5F08-4d4e-8EF3-51FCA4AB5E59}";

		/// <summary>
		/// Profile object that _ActivateAdministrator_Perform assigns as the user's default
		/// profile, but only when that object exists on the server.
		/// </summary>
		public readonly DS.OID _ProfileAdmin = Converters.OID.FromString("0000000060FA4673BF0E450E9904C9A86067C93C");
		/// <summary>
		/// Values as loaded or last saved. _CheckDirty and _GetChangeUserInfo compare the controls
		/// against them, and SaveCompleted and _ResetAll move them.
		/// </summary>
		private AccountOptions _AccountOptionsOld;
		private string _LoginOld = string.Empty;
		private string _FullNameOld = string.Empty;
		private string _DescriptionOld = string.Empty;

		private bool _Dirty;
		private bool _PasswordDirty;
		private bool _PhotoDirty;
		/// <summary>
		/// Last value pushed through the FullName setter. It lets the setter tell an untouched
		/// display name from one the user typed.
		/// </summary>
		private string _LastHookedFullName;
		/// <summary>
		/// Set when _ApplayFormAppiarance hid the attachments bar and tool strip, so _ResetAll
		/// knows to show them again.
		/// </summary>
		private bool _AttachAndToolStripWasHidden;

		/// <summary>
		/// Makes _ApplayFormAppiarance run once per activation. Only _ResetAll clears it.
		/// </summary>
		private bool _ApperanceApplied;

		/// <summary>
		/// Cached group check for IsUserAdministrator; null until first asked.
		/// </summary>
		private bool? _IsUserAdmin;
		/// <summary>
		/// Null means delete visibility has not been decided yet. ActivateRoutine sets it only in
		/// that case.
		/// </summary>
		private bool? _EnableDelete;

		private System.ComponentModel.IContainer components;

		private TextBox _LoginTextBox;
		private Label label1;
		private Label label2;
		private TextBox _DisplayNameTextBox;
		private Label label3;
		private TextBox _DescriptionTextBox;
		private Label label4;
		private Label label5;
		private TextBox _PasswordTextBox;
		private Label label6;
		private TextBox _PasswordConfirmTextBox;
		private CheckBox _ChangePwdOnNextLogonCheckBox;
		private CheckBox _PasswordChangeDisabledCheckBox;
		private CheckBox _PasswordNotExpiredCheckBox;
		private CheckBox _AccountDisabledCheckBox;
		private Label label7;
		private PictureBox _PhotoPictureBox;
		private Button _UpLoadPhotoButton;
		private Button _SavePhotoButton;
		private ToolTip toolTip1;
		private CheckBox _ShowPhotoCheckBox;
		private Panel _UserLoginPanel;
		private Panel _FullNamePanel;
		private Panel _PasswordPanel;
		private Panel _ConfirmPanel;
		private Panel _DescriptionPanel;
		private Panel _CheckBoxesPanel;

		public static string ActionActivateAdministratorName = "ActivateAdministrator";

		/// <summary>
		/// Called from Shutdown, so the next ActivateRoutine starts from empty controls, empty
		/// baselines and a fresh appearance pass.
		/// </summary>
		private void _ResetAll()
		{
			_ApperanceApplied = false;
			_PhotoPictureBox.Image = null;
			_LoginTextBox.Clear();
			_PasswordTextBox.Clear();
			_PasswordConfirmTextBox.Clear();
			_DisplayNameTextBox.Clear();
			_DescriptionTextBox.Clear();
			_Dirty = false;
			_LoginOld = string.Empty;
			_FullNameOld = string.Empty;
			_DescriptionOld = string.Empty;
			_PasswordDirty = false;
			_PhotoDirty = false;
			_EnableDelete = null;
			_AccountOptionsOld = AccountOptions.None;
			// Restores the bars only if this control hid them, leaving them untouched otherwise.
			if (_AttachAndToolStripWasHidden)
			{
				_AttachAndToolStripWasHidden = false;
				InplaceFormCollectionContainer.ShowAttachmentsBar = InplaceFormCollectionContainer.ToolStripVisible = true;
			}
		}

		/// <summary> 
		/// Конструктор представления для введения новых и редактирования существующих пользователей
		/// </summary>
		public UserPropertiesControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Полное имя пользователя
		/// </summary>
		public string FullName
		{
			// Applies only to new users, and only while the display name is empty or still equals
			// the previous pushed value. For example, after pushes "A" then "B", an untouched box
			// shows "B", but if the user typed "X" the box keeps "X". The pushed value is always
			// recorded, even when not shown.
			set
			{
				if (IsNew)
				{
					if (_DisplayNameTextBox.Text == _LastHookedFullName || _DisplayNameTextBox.Text == string.Empty)
					{
						_DisplayNameTextBox.Text = value;
					}
				}
				_LastHookedFullName = value;
			}
			get { return _DisplayNameTextBox.Text; }
		}

		protected override void InitializeActionsButtons()
		{
			base.InitializeActionsButtons();

			#region init admin button

			// Stays Unspecified when the entry-point property is missing. The Enabled test below
			// compares against OID.Empty.
			var profileId = Converters.OID.Unspecified;
			var pp = ObjectHolder[Schema.PropertyTags.UserEntryPoint];
			if (pp != null && pp.Exists)
				profileId = pp.OID;

			// Without the action manager or this action there is nothing to configure, so the
			// method returns early.
			var actadm = _FindActionByName(ActionActivateAdministratorName);
			if (actadm == null)
				return;
			// Hidden by default. Shown only for objects in the user category, and enabled only
			// when the current session user is in the administrators group and the user entry
			// point differs from OID.Empty.
			actadm.Visible = false;

			if (DS.OIDExtensions.IsEquals(Schema.Categories.CategoryUserOID, ObjectHolder.CategoryId))
			{
				actadm.Visible = true;
				if (actadm != null)
				{
					if (Session.IsUserInGroups(new[] { Schema.Objects.AdministratorsGroupOID})[0] &&
						DS.OIDExtensions.IsEquals(Schema.Categories.CategoryUserOID, ObjectHolder.CategoryId) &&
						!DS.OIDExtensions.IsEquals(profileId, OID.Empty))
					{
						actadm.Enabled = true;
					}
					else
					{
						actadm.Enabled = false;
					}
				}
			}

			#endregion

		}
		/// <summary>
		/// Returns null when no action manager is attached, and callers skip their work in that
		/// case.
		/// </summary>
		private Action _FindActionByName(string name)
		{
			if (_ActionManager == null)
				return null;

			return _ActionManager.FindAction(name);
		}

		/// <summary>
		/// Returns whether the user was saved
		/// </summary>
		private bool _SaveUser()
		{
			// Returns false when there is no object site or SaveObject reports Failed. Any other
			// status counts as saved.
			var saveok = false;
			if (ObjectSite != null)
			{
				if (ObjectSite.SaveObject() == DataRepresentation.ActionStatus.Failed)
					return saveok;
				saveok = true;
			}
			return saveok;
		}

		/// <summary>
		///  Action perform handler 
		/// </summary>
		private void _ActivateAdministrator_Perform()
		{
			// After confirmation, the user is saved first so the object exists on the server
			// before its properties are rewritten. If the save fails, nothing else happens.
			if (MessageBox.Show(Properties.Resources.ActivateAdministratorMessage, Properties.Resources.ActivateAdministrator, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				using (new Dravodor.FUIS.SystemWaitCursor())
				{
					if (!_SaveUser())
						return;

					// When the profile object exists, the entry point is cleared to OID.Empty, the
					// default profile is set, and the user is added to the administrators group.
					// The action is then disabled whether or not the profile existed.
					if (Session.ObjectDataManager.GetExistance(_ProfileAdmin))
					{
						var batch = new List<DS.ObjectProperty>();
						batch.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(OID.Empty, Schema.PropertyTags.UserEntryPoint));
						batch.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_ProfileAdmin, Dravodor.JalmeZo.ApplicationServer.Profiles.Schema.User.Attributes.DefaultProfile.Tag));
						Session.ObjectDataManager.SetProperties(ObjectHolder.Id, batch.ToArray());
						Session.AccessControlManager.GroupManagment.AddUsers(Schema.Objects.AdministratorsGroupOID, new DS.OID[] { ObjectHolder.Id});
					}
					var actadm = _FindActionByName(ActionActivateAdministratorName);
					if (actadm != null)
					{
						actadm.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Builds a bit mask of the changed fields. For example, editing only the login and the
		/// description gives Login | Description, and no edits give 0, which _SaveUserChanges
		/// treats as nothing to send.
		/// </summary>
		private ChangeUserInfo _GetChangeUserInfo()
		{
			ChangeUserInfo returnValue = 0;
			if (_LoginTextBox.Text != _LoginOld) returnValue |= ChangeUserInfo.Login;
			if (_DisplayNameTextBox.Text != _FullNameOld) returnValue |= ChangeUserInfo.FullName;
			if (_DescriptionTextBox.Text != _DescriptionOld) returnValue |= ChangeUserInfo.Description;
			if (_AccountOptions != _AccountOptionsOld) returnValue |= ChangeUserInfo.AccountOptions;
			return returnValue;
		}

		private void _CheckDirty()
		{
			// The photo flag is part of this check, so a changed photo alone makes the control
			// dirty.
			if (_LoginTextBox.Text != _LoginOld ||
				_DisplayNameTextBox.Text != _FullNameOld ||
				_DescriptionTextBox.Text != _DescriptionOld ||
				_AccountOptions != _AccountOptionsOld ||
				_PasswordDirty || _PhotoDirty)
				_Dirty = true;
			else
				_Dirty = false;
			// Raised on every check, even when the dirty value did not change.
			RaiseDirtyChanged(EventArgs.Empty);
		}

		public override Icon FormIcon
		{
			get
			{
				return Dravodor.JalmeZo.ObjectModel.Properties.Resources.IconUsers;
			}
			set
			{
				base.FormIcon = value;
			}
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			// Delete is enabled only on the first activation where it is still unset, and never
			// for the built-in administrator or for the user the session acts as.
			if (!_EnableDelete.HasValue && !DS.OIDExtensions.IsEquals(Schema.Objects.AdministratorUserOID, ObjectHolder.Id) &&
				!DS.OIDExtensions.IsEquals(Session.ActAsUserOID, ObjectHolder.Id))
				EnableDelete = true;
			_ApplayFormAppiarance();
			if (!IsNew)
			{
				var userInfo = Session.AccessControlManager.UserManagment.GetUserInfos(new[] { ObjectHolder.Id });
				// An existing user that the server does not return is treated as an error, not as
				// an empty form.
				if (userInfo == null || userInfo.Length == 0)
					throw new ApplicationException("User not found");
				// Each control and its baseline get the same value, so a freshly loaded form is
				// not dirty.
				_LoginTextBox.Text = _LoginOld = userInfo[0].Login;
				_DisplayNameTextBox.Text = _FullNameOld = userInfo[0].FullName;
				if (userInfo[0].Description != null)
				{
					// Collapses CRLF to LF, then expands every LF to CRLF, so mixed endings such
					// as "a\nb\r\nc" become "a\r\nb\r\nc" as a multiline TextBox expects. The
					// normalized text is also the baseline, so the conversion alone does not mark
					// the form dirty.
					_DescriptionTextBox.Text = _DescriptionOld = userInfo[0].Description.Replace("\r\n", "\n").Replace("\n", "\r\n");
				}
				else
				{
					_DescriptionTextBox.Text = _DescriptionOld = "";
				}
				// The placeholder is not a real password. It satisfies CanSave's non-empty check,
				// and because the TextChanged handlers are attached only further down, it does not
				// set _PasswordDirty, so _ChangePassword skips it on save.
				_PasswordTextBox.Text = _PasswordConfirmTextBox.Text = "********";
				_LoadCheckStates(userInfo[0].AccountOptions);
				_ShowPhotoCheckBox.Checked = Session.UserSettingsManager.Settings.UserManagmentShowUserPhoto;
				_ShowUserPhoto();
				Text = string.Format(Properties.Resources.UserManagmentUserPropertiesCaption, ObjectHolder.DisplayName);
			}
			else
			{
				_LoginTextBox.Text = string.Empty;
				_DisplayNameTextBox.Text = string.Empty;
				_AccountDisabledCheckBox.Checked = false;
				_ChangePwdOnNextLogonCheckBox.Checked = false;
				_PasswordChangeDisabledCheckBox.Checked = false;
				// New users start with "password never expires" checked. Recomputing the enabled
				// states and copying the options into the baseline keeps that default from
				// counting as an edit.
				_PasswordNotExpiredCheckBox.Checked = true;
				_UpdateCheckStates();
				_AccountOptionsOld = _AccountOptions;
				Text = Properties.Resources.UserManagmentNewUserCreation;
			}
			// Handlers are attached after loading so the assignments above do not fire them.
			// Shutdown removes each one; skipping that would make a second activation attach
			// duplicates.
			_ChangePwdOnNextLogonCheckBox.CheckedChanged += new EventHandler(_ChangePwdOnNextLoginCheckBox_CheckedChanged);
			_PasswordChangeDisabledCheckBox.CheckedChanged += new EventHandler(_PasswordChangeDisabledCheckBox_CheckedChanged);
			_PasswordNotExpiredCheckBox.CheckedChanged += new EventHandler(_PaswordNotExpiredCheckBox_CheckedChanged);
			_AccountDisabledCheckBox.CheckedChanged += new EventHandler(_AccauntDisabledCheckBox_CheckedChanged);
			_PasswordTextBox.TextChanged += new EventHandler(_PasswordTextBox_TextChanged);
			_LoginTextBox.TextChanged += new EventHandler(_LoginTextBox_TextChanged);
			_DisplayNameTextBox.TextChanged += new EventHandler(_DisplayNameTextBox_TextChanged);
			_DescriptionTextBox.TextChanged += new EventHandler(_DescriptionTextBox_TextChanged);
		}

		protected override Dravodor.JalmeZo.ObjectModel.DataRepresentation.ActionStatus DeleteRoutine()
		{
			try
			{
				// Cancelling the confirmation returns Failed without calling the server.
				// Exceptions from the delete are shown and also reported as Failed.
				using (var form = new ConfirmUsersDeleteForm(new string[] { ObjectHolder.DisplayName }))
					if (form.ShowDialog() != DialogResult.OK)
						return DataRepresentation.ActionStatus.Failed;
				Session.AccessControlManager.UserManagment.Delete(ObjectHolder.Id);
				return DataRepresentation.ActionStatus.Done;
			}
			catch (Exception ex)
			{
				ShowException(ex);
				return DataRepresentation.ActionStatus.Failed;
			}
		}

		public override void DeleteCompleted()
		{
			base.DeleteCompleted();
		}

		private void _ShowUserPhoto()
		{
			_ShowUserPhoto(_ShowPhotoCheckBox.Checked);
		}

		/// <summary>
		/// Hiding always clears the picture. New users have no stored photo to read, and an image
		/// already in the box, for example an unsaved upload, is kept rather than reloaded.
		/// </summary>
		private void _ShowUserPhoto(bool show)
		{
			_UpdateSavePhotoButton();
			if (!show)
			{
				_PhotoPictureBox.Image = null;
				_UpdateSavePhotoButton();
				return;
			}
			if (IsNew)
				return;
			if (_PhotoPictureBox.Image == null)
			{
				try
				{
					// Errors while opening or reading the photo stream are swallowed, so a missing
					// photo leaves the box empty. Errors while decoding the image are shown to the
					// user.
					using (var stream = StreamAccessOptimizer.WrapStream(Session.ObjectDataManager.UpdateBinaryStream(ObjectHolder.Id, Schema.PropertyTags.UserPhoto, BinaryStreamAccessMode.Read)))
					{
						if (stream.Length > 0)
						{
							try
							{
								const int bufferSize = 512 * 1024;
								// The stored bytes are copied into a temporary file that is
								// deleted when closed. Copying into a second Bitmap lets the image
								// outlive that file, because a GDI+ Bitmap keeps reading from its
								// source stream.
								using (var f = System.IO.File.Create(Path.GetTempPath() + Guid.NewGuid().ToString(), 16384, FileOptions.DeleteOnClose))
								{
									StreamCopy.Perform(stream, f, bufferSize);
									f.Position = 0;
									using (Bitmap th = new Bitmap(f))
										_PhotoPictureBox.Image = new Bitmap(th);
								}
							}
							catch (Exception ex)
							{
								ShowException(ex);
							}
						}
					}
				}
				catch
				{
				}
			}
			_UpdateSavePhotoButton();
		}

		private void _UpdateSavePhotoButton()
		{
			_SavePhotoButton.Enabled = _PhotoPictureBox.Image != null;
		}

		public override bool Dirty
		{
			get
			{
				return base.Dirty || _Dirty;
			}
		}

		/// <summary>
		/// Also sets the options baseline. When "change password on next logon" is stored, the
		/// other two password boxes are cleared, matching how _AccountOptions ignores them in that
		/// case.
		/// </summary>
		private void _LoadCheckStates(AccountOptions accountOptions)
		{
			_AccountOptionsOld = accountOptions;

			_AccountDisabledCheckBox.Checked = (accountOptions & AccountOptions.Disabled) != 0;
			_ChangePwdOnNextLogonCheckBox.Checked = (accountOptions & AccountOptions.ChangePasswordOnNextLogon) != 0;
			if (!_ChangePwdOnNextLogonCheckBox.Checked)
			{
				_PasswordChangeDisabledCheckBox.Checked = (accountOptions & AccountOptions.UserCannotChangePassword) != 0;
				_PasswordNotExpiredCheckBox.Checked = (accountOptions & AccountOptions.PasswordNeverExpires) != 0;
			}
			else
			{
				_PasswordChangeDisabledCheckBox.Checked = false;
				_PasswordNotExpiredCheckBox.Checked = false;
			}
			_UpdateCheckStates();
		}

		private void _ApplayFormAppiarance()
		{
			if (_ApperanceApplied)
				return;
			_ApperanceApplied = true;

			// Index 0 is membership of the administrators group and index 1 of the human resources
			// department. Any other result length skips all restrictions, but the pass is still
			// marked as applied.
			var isInAdmGroup = Session.IsUserInGroups(new[] { Schema.Objects.AdministratorsGroupOID, HumanResourcesDepartment.OID });
			if (isInAdmGroup == null || isInAdmGroup.Length != 2)
				return;
			// Non-administrators lose the login, password, confirmation and option panels and
			// cannot edit the name, description or photo.
			_DisplayNameTextBox.Enabled = _DescriptionTextBox.Enabled = _PhotoPictureBox.Enabled = _SavePhotoButton.Enabled = _UpLoadPhotoButton.Enabled = _UserLoginPanel.Visible = _UserLoginPanel.Enabled = _PasswordPanel.Visible = _PasswordPanel.Enabled = _ConfirmPanel.Visible = _ConfirmPanel.Enabled = _CheckBoxesPanel.Visible = _CheckBoxesPanel.Enabled = isInAdmGroup[0];
			var isActUser = DS.OIDExtensions.IsEquals(ObjectHolder.Id, Session.ActAsUserOID);
			foreach (IInplaceFormView inplaceFormView in InplaceFormCollectionContainer)
			{
				if (string.Equals(inplaceFormView.FormUniqueName, AttachmentsInplaceForm.UniqName))
				{
					// Attachments stay available only to administrators, human resources, or the
					// user viewing their own record. Otherwise the bar and tool strip are hidden
					// and the add-attachment action is hidden too.
					if (!isInAdmGroup[0] && !isInAdmGroup[1] && !isActUser)
					{
						inplaceFormView.Enabled = InplaceFormCollectionContainer.ShowAttachmentsBar = InplaceFormCollectionContainer.ToolStripVisible = false;
						_AttachAndToolStripWasHidden = true;
						if (inplaceFormView.InplaceForm is IAttachmentInplaceForm inplaceForm && inplaceForm.ActionManager != null)
						{
							var action = inplaceForm.ActionManager.FindFUISAction(Actions.AppendAttach);
							if (action != null)
							{
								action.Visible = false;
							}
						}
					}
				}
				// The acting-actors form, and the form with the fixed unique name checked next,
				// need administrator or human resources membership.
				if (string.Equals(inplaceFormView.FormUniqueName, ActingActors.UniqName))
				{
					if (!isInAdmGroup[0] && !isInAdmGroup[1])
					{
						inplaceFormView.Enabled = false;
					}
				}
				if (string.Equals(inplaceFormView.FormUniqueName, "{03FE1BD1-0369-47f3-AF5C-9FAC749AE69C}"))
				{
					if (!isInAdmGroup[0] && !isInAdmGroup[1])
					{
						inplaceFormView.Enabled = false;
					}
				}
                // The notifications routing form needs administrator membership or the user's own
                // record; human resources membership is not enough.
                if (inplaceFormView.FormUniqueName == "NotificationsRoutingUserForm")
                {
                    if (!isInAdmGroup[0] && !isActUser)
                    {
                        inplaceFormView.Enabled = false;
                    }
                }
            }
			// With the login panel hidden, the display-name box is moved to start 10 pixels after
			// label2's measured text while keeping its right edge. For example, label at x=5 with
			// text width 60 gives x=75; a box at x=120 with width 200 becomes width 245 and still
			// ends at 320.
			if (!isInAdmGroup[0])
			{
				var size = Dravodor.FUIS.GdiTextUtils.MeasureText(Rectangle.Empty, label2.Font, 0x20, label2.Text);
				var point = label2.Location.X + size.Width + 10;
				_DisplayNameTextBox.Bounds = new Rectangle(new Point(point, _DisplayNameTextBox.Location.Y), new Size(_DisplayNameTextBox.Location.X - point + _DisplayNameTextBox.Width, _DisplayNameTextBox.Height));
			}
		}

		public override bool CanSave
		{
			get
			{
				try
				{
					// Before activation no values are loaded, so there is nothing to validate and
					// saving is allowed.
					if (!Activated)
						return true;
					// Each failed check throws, and the catch turns it into a shown message and
					// false, so only the first problem is reported.
					if (string.IsNullOrEmpty(_LoginTextBox.Text))
						throw new ApplicationException(Properties.Resources.UserManagmentYouMustEnterUserLogin);
					if (string.IsNullOrEmpty(_DisplayNameTextBox.Text))
						throw new ApplicationException(Properties.Resources.UserManagmentYouMustEnterUserDisplayName);
					if (string.IsNullOrEmpty(_PasswordTextBox.Text))
						throw new ApplicationException(Properties.Resources.UserManagmentYouMustEnterPassword);
					_ValidatePassword();
				}
				catch (Exception ex)
				{
					ShowException(ex);
					return false;
				}
				return true;
			}
		}

		protected override void SaveRoutine()
		{
			// The base save runs before the user is created or updated.
			base.SaveRoutine();
			if (IsNew)
				_CreateNewUser();
			else
				_SaveUserChanges();
		}

		private void _SaveUserChanges()
		{
			var userInfo = new UserInfo();
			var changeUserInfo = _GetChangeUserInfo();
			var m = Session.AccessControlManager.UserManagment;
			// ChangeInfo receives the whole record but only the masked fields count. With no
			// changes it is not called, and userInfo keeps its default values.
			if (changeUserInfo != 0)
			{
				userInfo.UserOID = ObjectHolder.Id;
				userInfo.Login = _LoginTextBox.Text;
				userInfo.FullName = _DisplayNameTextBox.Text;
				userInfo.Description = _DescriptionTextBox.Text;
				userInfo.AccountOptions = _AccountOptions;
				m.ChangeInfo(userInfo, changeUserInfo);
			}
			_ChangePassword();
			// Account options are sent again after _ChangePassword, whenever the record sent above
			// carries the next-logon flag.
			if ((userInfo.AccountOptions & AccountOptions.ChangePasswordOnNextLogon) != 0)
				Session.AccessControlManager.UserManagment.ChangeInfo(userInfo, ChangeUserInfo.AccountOptions);
			_SavePhoto();
		}

		private void _ChangePassword()
		{
			if (!_PasswordDirty)
				return;
			// The server supplies the algorithm name and a public key in XML form. The password is
			// sent as its UTF-8 bytes encrypted with PKCS#1 v1.5 padding (false means no OAEP),
			// never as plain text.
			using (var passwordChanger = Session.AccessControlManager.UserManagment.ChangePassword(ObjectHolder.Id))
			{
				using (var rsa = (RSACryptoServiceProvider)RSA.Create(passwordChanger.ScramblingAlgorithmName))
				{
					rsa.FromXmlString(passwordChanger.ScramblingKeyXmlString);
					passwordChanger.ScrambledPassword = rsa.Encrypt(System.Text.Encoding.UTF8.GetBytes(_PasswordTextBox.Text), false);
				}
			}
		}

		/// <summary>
		/// Builds the option flags from the check boxes. When the next-logon box is checked, the
		/// other two password boxes are ignored, so Disabled, next-logon and never-expires all
		/// checked gives Disabled | ChangePasswordOnNextLogon.
		/// </summary>
		private AccountOptions _AccountOptions
		{
			get
			{
				AccountOptions result = 0;
				if (_AccountDisabledCheckBox.Checked)
					result = AccountOptions.Disabled;
				if (_ChangePwdOnNextLogonCheckBox.Checked)
					result |= AccountOptions.ChangePasswordOnNextLogon;
				if (!_ChangePwdOnNextLogonCheckBox.Checked)
				{
					if (_PasswordChangeDisabledCheckBox.Checked) result |= AccountOptions.UserCannotChangePassword;
					if (_PasswordNotExpiredCheckBox.Checked) result |= AccountOptions.PasswordNeverExpires;
				}
				return result;
			}
		}

		private void _CreateNewUser()
		{
			#region Setting main data

			var userInfo = new UserInfo();
			userInfo.UserOID = ObjectHolder.Id;
			userInfo.Login = _LoginTextBox.Text;
			userInfo.FullName = _DisplayNameTextBox.Text;
			userInfo.Description = _DescriptionTextBox.Text;
			userInfo.AccountOptions = _AccountOptions;

			#endregion

			#region Creating user

			Session.AccessControlManager.UserManagment.Create(userInfo);
			// Forced on because a new user needs a password whether or not the box was edited.
			// CanSave has already required a non-empty value.
			_PasswordDirty = true;
			_ChangePassword();

			if ((userInfo.AccountOptions & AccountOptions.ChangePasswordOnNextLogon) != 0)
				Session.AccessControlManager.UserManagment.ChangeInfo(userInfo, ChangeUserInfo.AccountOptions);

			#endregion

			_SavePhoto();
		}

		private bool IsUserAdministrator
		{
			get
			{
				if (!_IsUserAdmin.HasValue)
				{
					// Asked once per control lifetime; _ResetAll does not clear the cache.
					_IsUserAdmin = Session.IsUserInGroups(new[] { Schema.Objects.AdministratorsGroupOID})[0];
				}
				return _IsUserAdmin.Value;
			}
		}

		private void _SavePhoto()
		{
			// Only an upload sets _PhotoDirty, so a photo merely loaded from the server is never
			// written back.
			if (_PhotoDirty && _PhotoPictureBox.Image != null)
			{
				// Non-administrators get an exception here, after the user data above has already
				// been saved.
				if (!IsUserAdministrator)
					throw new Exception(Properties.Resources.MsgOnlyAdminsCanChangeUserSettings);
				using (var stream = StreamAccessOptimizer.WrapStream(Session.ObjectDataManager.UpdateBinaryStream(ObjectHolder.Id, Schema.PropertyTags.UserPhoto, BinaryStreamAccessMode.CreateAndReadWrite)))
				{
					_PhotoPictureBox.Image.Save(stream, ImageFormat.Png);
					// Truncating at the written length drops leftover bytes when the new PNG is
					// shorter than the stored one.
					stream.SetLength(stream.Position);
				}
			}
		}

		private void _ValidatePassword()
		{
			// An untouched password, such as the loaded placeholder, is not compared with the
			// confirmation box.
			if (!_PasswordDirty)
				return;
			if (_PasswordTextBox.Text != _PasswordConfirmTextBox.Text)
				throw new ApplicationException(Resource.PasswordNotConfirmed);
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();
			// The current values become the new baselines, so later edits are compared with what
			// was just saved.
			_Dirty = false;
			_LoginOld = _LoginTextBox.Text;
			_FullNameOld = _DisplayNameTextBox.Text;
			_DescriptionOld = _DescriptionTextBox.Text;
			_PasswordDirty = false;
			_PhotoDirty = false;
			_AccountOptionsOld = _AccountOptions;
			Text = string.Format(Properties.Resources.UserManagmentUserPropertiesCaption, _DisplayNameTextBox.Text);
		}

		private void _LoginTextBox_TextChanged(object sender, EventArgs e)
		{
			_CheckDirty();
		}

		private void _DisplayNameTextBox_TextChanged(object sender, EventArgs e)
		{
			_CheckDirty();
		}

		private void _DescriptionTextBox_TextChanged(object sender, EventArgs e)
		{
			_CheckDirty();
		}

		/// <summary>
		/// Only the password box sets the password flag. Edits to the confirmation box alone
		/// neither mark the form dirty nor trigger a password change.
		/// </summary>
		private void _PasswordTextBox_TextChanged(object sender, EventArgs e)
		{
			_PasswordDirty = true;
			_CheckDirty();
		}

		private void _ChangePwdOnNextLoginCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateCheckStates();
			_CheckDirty();
		}

		private void _PasswordChangeDisabledCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateCheckStates();
			_CheckDirty();
		}

		private void _PaswordNotExpiredCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateCheckStates();
			_CheckDirty();
		}

		private void _AccauntDisabledCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateCheckStates();
			_CheckDirty();
		}

		/// <summary>
		/// Keeps the options exclusive: next-logon disables the other two boxes, and either of
		/// those disables next-logon. This recalculation runs after every check change.
		/// </summary>
		private void _UpdateCheckStates()
		{
			if (_ChangePwdOnNextLogonCheckBox.Checked)
			{
				_PasswordChangeDisabledCheckBox.Enabled = false;
				_PasswordNotExpiredCheckBox.Enabled = false;
			}
			else
			{
				_PasswordChangeDisabledCheckBox.Enabled = true;
				_PasswordNotExpiredCheckBox.Enabled = true;
			}
			if (_PasswordChangeDisabledCheckBox.Checked || _PasswordNotExpiredCheckBox.Checked)
			{
				_ChangePwdOnNextLogonCheckBox.Enabled = false;
			}
			else
			{
				_ChangePwdOnNextLogonCheckBox.Enabled = true;
			}
		}

		private void _ShowPhotoCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			using (new Dravodor.FUIS.SystemWaitCursor())
			{
				// The show-photo choice is saved to the user settings at once, so ActivateRoutine
				// restores it for the next user opened.
				Session.UserSettingsManager.Settings.UserManagmentShowUserPhoto = _ShowPhotoCheckBox.Checked;
				Session.UserSettingsManager.SaveSettings();
				_ShowUserPhoto();
			}
		}

		private void _UpLoadPhotoButton_Click(object sender, EventArgs e)
		{
			var openFileDialog = new OpenFileDialog();
			// A single filter entry covers all accepted image extensions.
			openFileDialog.Filter = "(*.bmp;" + "*.gif;" + "*.png;" + "*.jpg;" + "*.tif;" + "*tiff)|" + "*.bmp;" + "*.gif;" + "*.png;" + "*.jpg;" + "*.tif;" + "*tiff";
			if (openFileDialog.ShowDialog() != DialogResult.OK)
				return;
			try
			{
				var oldImage = _PhotoPictureBox.Image;
				// Copying the file's bitmap lets the using block release the file. The old image
				// is disposed only after the new one is in place.
				using (var bitmap = new Bitmap(openFileDialog.FileName))
					_PhotoPictureBox.Image = new Bitmap(bitmap);
				if (oldImage != null)
					oldImage.Dispose();
				_PhotoDirty = true;
				_CheckDirty();
				_UpdateSavePhotoButton();
			}
			catch (Exception ex)
			{
				ShowException(ex);
			}
		}

		private void _SavePhotoButton_Click(object sender, EventArgs e)
		{
			// Loads the stored photo even when "show photo" is unchecked, so saving works from any
			// state. It returns when there is no photo to save.
			_ShowUserPhoto(true);
			if (_PhotoPictureBox.Image == null)
				return;
			try
			{
				var saveFileDialog = new SaveFileDialog();
				saveFileDialog.DefaultExt = "*.bmp";
				saveFileDialog.Filter = "(*.bmp)|*.bmp" + "|(*.gif)|*.gif" + "|(*.png)|*.png" + "|(*.jpg)|*.jpg" + "|(*.tif)|*.tif";
				if (saveFileDialog.ShowDialog() != DialogResult.OK)
					return;

				_PhotoPictureBox.Image.Save(saveFileDialog.FileName);
			}
			catch (Exception ex)
			{
				ShowException(ex);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void _DisplayNameTextBox_Enter(object sender, EventArgs e)
		{
			// Typing a login and then entering an empty display-name box copies the login in as a
			// starting value.
			if (string.IsNullOrEmpty(_DisplayNameTextBox.Text))
				_DisplayNameTextBox.Text = _LoginTextBox.Text;
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public string Login
		{
			get
			{
				return _LoginTextBox.Text;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public string Description
		{
			get
			{
				return _DescriptionTextBox.Text;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public bool EnableDelete
		{
			set
			{
				_EnableDelete = value;
				_UpdateDeleteActionState();
			}
			get
			{
				// Reads false until delete visibility has been decided.
				if (!_EnableDelete.HasValue)
					return false;
				return _EnableDelete.Value;
			}
		}

		private void _UpdateDeleteActionState()
		{
			// Does nothing before the container exists or while the value is unset; only a set
			// value is pushed to the container.
			if (InplaceFormCollectionContainer != null && _EnableDelete.HasValue)
				InplaceFormCollectionContainer.ActionDeleteVisibility = _EnableDelete.Value;
		}

		public override void Shutdown()
		{
			base.Shutdown();
			// Removing a new delegate works because delegates with the same target and method
			// compare equal. This undoes exactly the subscriptions made in ActivateRoutine.
			_ChangePwdOnNextLogonCheckBox.CheckedChanged -= new EventHandler(_ChangePwdOnNextLoginCheckBox_CheckedChanged);
			_PasswordChangeDisabledCheckBox.CheckedChanged -= new EventHandler(_PasswordChangeDisabledCheckBox_CheckedChanged);
			_PasswordNotExpiredCheckBox.CheckedChanged -= new EventHandler(_PaswordNotExpiredCheckBox_CheckedChanged);
			_AccountDisabledCheckBox.CheckedChanged -= new EventHandler(_AccauntDisabledCheckBox_CheckedChanged);
			_PasswordTextBox.TextChanged -= new EventHandler(_PasswordTextBox_TextChanged);
			_LoginTextBox.TextChanged -= new EventHandler(_LoginTextBox_TextChanged);
			_DisplayNameTextBox.TextChanged -= new EventHandler(_DisplayNameTextBox_TextChanged);
			_DescriptionTextBox.TextChanged -= new EventHandler(_DescriptionTextBox_TextChanged);
			_ResetAll();
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TextBox DisplayNameTextBox
		{
			get { return _DisplayNameTextBox; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TextBox LoginTextBox
		{
			get { return _LoginTextBox; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TextBox DescriptionTextBox
		{
			get { return _DescriptionTextBox; }
		}

		public override void ActionPerform(string actionUniqueName)
		{
			// The base handles the action first. This control then handles only the
			// administrator-activation action and ignores all other names.
			base.ActionPerform(actionUniqueName);
			if (actionUniqueName == ActionActivateAdministratorName)
			{
				_ActivateAdministrator_Perform();
				return;
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserPropertiesControl));
			this._LoginTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._DisplayNameTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this._DescriptionTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._PasswordTextBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this._PasswordConfirmTextBox = new System.Windows.Forms.TextBox();
			this._ChangePwdOnNextLogonCheckBox = new System.Windows.Forms.CheckBox();
			this._PasswordChangeDisabledCheckBox = new System.Windows.Forms.CheckBox();
			this._PasswordNotExpiredCheckBox = new System.Windows.Forms.CheckBox();
			this._AccountDisabledCheckBox = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this._PhotoPictureBox = new System.Windows.Forms.PictureBox();
			this._UpLoadPhotoButton = new System.Windows.Forms.Button();
			this._SavePhotoButton = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._ShowPhotoCheckBox = new System.Windows.Forms.CheckBox();
			this._UserLoginPanel = new System.Windows.Forms.Panel();
			this._FullNamePanel = new System.Windows.Forms.Panel();
			this._PasswordPanel = new System.Windows.Forms.Panel();
			this._ConfirmPanel = new System.Windows.Forms.Panel();
			this._DescriptionPanel = new System.Windows.Forms.Panel();
			this._CheckBoxesPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this._PhotoPictureBox)).BeginInit();
			this._UserLoginPanel.SuspendLayout();
			this._FullNamePanel.SuspendLayout();
			this._PasswordPanel.SuspendLayout();
			this._ConfirmPanel.SuspendLayout();
			this._DescriptionPanel.SuspendLayout();
			this._CheckBoxesPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _LoginTextBox
			// 
			resources.ApplyResources(this._LoginTextBox, "_LoginTextBox");
			this._LoginTextBox.Name = "_LoginTextBox";
			this.toolTip1.SetToolTip(this._LoginTextBox, resources.GetString("_LoginTextBox.ToolTip"));
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
			// 
			// _DisplayNameTextBox
			// 
			resources.ApplyResources(this._DisplayNameTextBox, "_DisplayNameTextBox");
			this._DisplayNameTextBox.Name = "_DisplayNameTextBox";
			this.toolTip1.SetToolTip(this._DisplayNameTextBox, resources.GetString("_DisplayNameTextBox.ToolTip"));
			this._DisplayNameTextBox.Enter += new System.EventHandler(this._DisplayNameTextBox_Enter);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
			// 
			// _DescriptionTextBox
			// 
			resources.ApplyResources(this._DescriptionTextBox, "_DescriptionTextBox");
			this._DescriptionTextBox.Name = "_DescriptionTextBox";
			this.toolTip1.SetToolTip(this._DescriptionTextBox, resources.GetString("_DescriptionTextBox.ToolTip"));
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.Name = "label4";
			this.toolTip1.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			this.toolTip1.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
			// 
			// _PasswordTextBox
			// 
			resources.ApplyResources(this._PasswordTextBox, "_PasswordTextBox");
			this._PasswordTextBox.Name = "_PasswordTextBox";
			this.toolTip1.SetToolTip(this._PasswordTextBox, resources.GetString("_PasswordTextBox.ToolTip"));
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			this.toolTip1.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
			// 
			// _PasswordConfirmTextBox
			// 
			resources.ApplyResources(this._PasswordConfirmTextBox, "_PasswordConfirmTextBox");
			this._PasswordConfirmTextBox.Name = "_PasswordConfirmTextBox";
			this.toolTip1.SetToolTip(this._PasswordConfirmTextBox, resources.GetString("_PasswordConfirmTextBox.ToolTip"));
			// 
			// _ChangePwdOnNextLogonCheckBox
			// 
			resources.ApplyResources(this._ChangePwdOnNextLogonCheckBox, "_ChangePwdOnNextLogonCheckBox");
			this._ChangePwdOnNextLogonCheckBox.Name = "_ChangePwdOnNextLogonCheckBox";
			this.toolTip1.SetToolTip(this._ChangePwdOnNextLogonCheckBox, resources.GetString("_ChangePwdOnNextLogonCheckBox.ToolTip"));
			this._ChangePwdOnNextLogonCheckBox.UseVisualStyleBackColor = true;
			// 
			// _PasswordChangeDisabledCheckBox
			// 
			resources.ApplyResources(this._PasswordChangeDisabledCheckBox, "_PasswordChangeDisabledCheckBox");
			this._PasswordChangeDisabledCheckBox.Name = "_PasswordChangeDisabledCheckBox";
			this.toolTip1.SetToolTip(this._PasswordChangeDisabledCheckBox, resources.GetString("_PasswordChangeDisabledCheckBox.ToolTip"));
			this._PasswordChangeDisabledCheckBox.UseVisualStyleBackColor = true;
			// 
			// _PasswordNotExpiredCheckBox
			// 
			resources.ApplyResources(this._PasswordNotExpiredCheckBox, "_PasswordNotExpiredCheckBox");
			this._PasswordNotExpiredCheckBox.Name = "_PasswordNotExpiredCheckBox";
			this.toolTip1.SetToolTip(this._PasswordNotExpiredCheckBox, resources.GetString("_PasswordNotExpiredCheckBox.ToolTip"));
			this._PasswordNotExpiredCheckBox.UseVisualStyleBackColor = true;
			// 
			// _AccountDisabledCheckBox
			// 
			resources.ApplyResources(this._AccountDisabledCheckBox, "_AccountDisabledCheckBox");
			this._AccountDisabledCheckBox.Name = "_AccountDisabledCheckBox";
			this.toolTip1.SetToolTip(this._AccountDisabledCheckBox, resources.GetString("_AccountDisabledCheckBox.ToolTip"));
			this._AccountDisabledCheckBox.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			this.toolTip1.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
			// 
			// _PhotoPictureBox
			// 
			resources.ApplyResources(this._PhotoPictureBox, "_PhotoPictureBox");
			this._PhotoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._PhotoPictureBox.Name = "_PhotoPictureBox";
			this._PhotoPictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this._PhotoPictureBox, resources.GetString("_PhotoPictureBox.ToolTip"));
			// 
			// _UpLoadPhotoButton
			// 
			resources.ApplyResources(this._UpLoadPhotoButton, "_UpLoadPhotoButton");
			this._UpLoadPhotoButton.AutoEllipsis = true;
			this._UpLoadPhotoButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageChooseNewPhoto;
			this._UpLoadPhotoButton.Name = "_UpLoadPhotoButton";
			this.toolTip1.SetToolTip(this._UpLoadPhotoButton, resources.GetString("_UpLoadPhotoButton.ToolTip"));
			this._UpLoadPhotoButton.UseVisualStyleBackColor = true;
			this._UpLoadPhotoButton.Click += new System.EventHandler(this._UpLoadPhotoButton_Click);
			// 
			// _SavePhotoButton
			// 
			resources.ApplyResources(this._SavePhotoButton, "_SavePhotoButton");
			this._SavePhotoButton.AutoEllipsis = true;
			this._SavePhotoButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageSavePhotoToFile;
			this._SavePhotoButton.Name = "_SavePhotoButton";
			this.toolTip1.SetToolTip(this._SavePhotoButton, resources.GetString("_SavePhotoButton.ToolTip"));
			this._SavePhotoButton.UseVisualStyleBackColor = true;
			this._SavePhotoButton.Click += new System.EventHandler(this._SavePhotoButton_Click);
			// 
			// _ShowPhotoCheckBox
			// 
			resources.ApplyResources(this._ShowPhotoCheckBox, "_ShowPhotoCheckBox");
			this._ShowPhotoCheckBox.Name = "_ShowPhotoCheckBox";
			this.toolTip1.SetToolTip(this._ShowPhotoCheckBox, resources.GetString("_ShowPhotoCheckBox.ToolTip"));
			this._ShowPhotoCheckBox.UseVisualStyleBackColor = true;
			this._ShowPhotoCheckBox.CheckedChanged += new System.EventHandler(this._ShowPhotoCheckBox_CheckedChanged);
			// 
			// _UserLoginPanel
			// 
			resources.ApplyResources(this._UserLoginPanel, "_UserLoginPanel");
			this._UserLoginPanel.Controls.Add(this._LoginTextBox);
			this._UserLoginPanel.Controls.Add(this.label1);
			this._UserLoginPanel.Name = "_UserLoginPanel";
			this.toolTip1.SetToolTip(this._UserLoginPanel, resources.GetString("_UserLoginPanel.ToolTip"));
			// 
			// _FullNamePanel
			// 
			resources.ApplyResources(this._FullNamePanel, "_FullNamePanel");
			this._FullNamePanel.Controls.Add(this._DisplayNameTextBox);
			this._FullNamePanel.Controls.Add(this.label2);
			this._FullNamePanel.Name = "_FullNamePanel";
			this.toolTip1.SetToolTip(this._FullNamePanel, resources.GetString("_FullNamePanel.ToolTip"));
			// 
			// _PasswordPanel
			// 
			resources.ApplyResources(this._PasswordPanel, "_PasswordPanel");
			this._PasswordPanel.Controls.Add(this._PasswordTextBox);
			this._PasswordPanel.Controls.Add(this.label5);
			this._PasswordPanel.Name = "_PasswordPanel";
			this.toolTip1.SetToolTip(this._PasswordPanel, resources.GetString("_PasswordPanel.ToolTip"));
			// 
			// _ConfirmPanel
			// 
			resources.ApplyResources(this._ConfirmPanel, "_ConfirmPanel");
			this._ConfirmPanel.Controls.Add(this._PasswordConfirmTextBox);
			this._ConfirmPanel.Controls.Add(this.label6);
			this._ConfirmPanel.Name = "_ConfirmPanel";
			this.toolTip1.SetToolTip(this._ConfirmPanel, resources.GetString("_ConfirmPanel.ToolTip"));
			// 
			// _DescriptionPanel
			// 
			resources.ApplyResources(this._DescriptionPanel, "_DescriptionPanel");
			this._DescriptionPanel.Controls.Add(this._DescriptionTextBox);
			this._DescriptionPanel.Controls.Add(this._ShowPhotoCheckBox);
			this._DescriptionPanel.Controls.Add(this.label3);
			this._DescriptionPanel.Controls.Add(this.label7);
			this._DescriptionPanel.Controls.Add(this._PhotoPictureBox);
			this._DescriptionPanel.Controls.Add(this._SavePhotoButton);
			this._DescriptionPanel.Controls.Add(this._UpLoadPhotoButton);
			this._DescriptionPanel.Name = "_DescriptionPanel";
			this.toolTip1.SetToolTip(this._DescriptionPanel, resources.GetString("_DescriptionPanel.ToolTip"));
			// 
			// _CheckBoxesPanel
			// 
			resources.ApplyResources(this._CheckBoxesPanel, "_CheckBoxesPanel");
			this._CheckBoxesPanel.Controls.Add(this._ChangePwdOnNextLogonCheckBox);
			this._CheckBoxesPanel.Controls.Add(this._PasswordChangeDisabledCheckBox);
			this._CheckBoxesPanel.Controls.Add(this._PasswordNotExpiredCheckBox);
			this._CheckBoxesPanel.Controls.Add(this._AccountDisabledCheckBox);
			this._CheckBoxesPanel.Name = "_CheckBoxesPanel";
			this.toolTip1.SetToolTip(this._CheckBoxesPanel, resources.GetString("_CheckBoxesPanel.ToolTip"));
			// 
			// UserPropertiesControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._CheckBoxesPanel);
			this.Controls.Add(this._DescriptionPanel);
			this.Controls.Add(this._ConfirmPanel);
			this.Controls.Add(this._PasswordPanel);
			this.Controls.Add(this._FullNamePanel);
			this.Controls.Add(this._UserLoginPanel);
			this.Controls.Add(this.label4);
			this.MinimumSize = new System.Drawing.Size(361, 344);
			this.Name = "UserPropertiesControl";
			this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			((System.ComponentModel.ISupportInitialize)(this._PhotoPictureBox)).EndInit();
			this._UserLoginPanel.ResumeLayout(false);
			this._UserLoginPanel.PerformLayout();
			this._FullNamePanel.ResumeLayout(false);
			this._FullNamePanel.PerformLayout();
			this._PasswordPanel.ResumeLayout(false);
			this._PasswordPanel.PerformLayout();
			this._ConfirmPanel.ResumeLayout(false);
			this._ConfirmPanel.PerformLayout();
			this._DescriptionPanel.ResumeLayout(false);
			this._DescriptionPanel.PerformLayout();
			this._CheckBoxesPanel.ResumeLayout(false);
			this._CheckBoxesPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
