/*
 * A property page for a user or department account that turns an internal SMTP address on or off
 * and shows the resulting address in a label. On activation it validates the session, initializes
 * the helper from the object holder and loads the check box from the helper's stored address.
 * Toggling the check box works out the address and marks the page dirty when the label no longer
 * matches the stored address. Saving deletes the internal addresses and recreates one if the box
 * is checked. When a linked employee has to be created first, that step waits for the
 * acting-actors page's deferred saver.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.InternetMail.Plugin;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.FUIS;
using Category = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty
{
	[ToolboxItem(false)]
	[Browsable(false)]
	public class InternetMailAccountPropertyForm : BasePropertiesControl
	{
		public static string UniqueName = typeof(InternetMailAccountPropertyForm).FullName;

		/// <summary>
		/// Set when a toggle throws. While it is set, LoadForm does nothing and _UpdateLabel paints
		/// the label red.
		/// </summary>
		private bool _InErrorState;
		private IActingActors _ActingActorsControl;
		private IInplaceFormView _ActingActorsControlView;
		/// <summary>
		/// True only inside FullReload, so that LoadForm setting Checked does not run the change
		/// handler.
		/// </summary>
		private bool _Loading;
		/// <summary>
		/// True once a linked employee was requested. SaveRoutine then leaves the address save to
		/// DeferredSaver_OnSaveCompleted.
		/// </summary>
		private bool _SaveInDeferredSaver;
		/// <summary>
		/// Guards against re-entry, because the catch block flips Checked and that raises
		/// CheckedChanged again.
		/// </summary>
		private bool _Recurse;

		private IContainer components;
		private GroupBox groupBox1;
		private PictureBox pictureBox1;
		private CheckBox _SMTPCheckBox;
		private Button _AdvancedButton;
		private Label _SMTPLabel;

		public InternetMailAccountPropertyForm()
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
		}

		private InternetMailAccountPropertyHelper _InternetMailAccountPropertyHelper 
			= new InternetMailAccountPropertyHelper();

		protected override string FormUniqueName
		{
			get { return UniqueName; }
		}
		/// <summary>
		/// True when the label text differs from the text generated for the stored address. It is
		/// combined into Dirty.
		/// </summary>
		private  bool _Dirty;

		public override System.Drawing.Icon FormIcon
		{
			get 
			{
				return Category.IconManager.MakeIconFromImage(Resource.server_mail_download, 16, true);
			}
			// Assignments are ignored, so the icon always comes from the embedded image.
			set
			{
			}
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			// If validation fails, the helper is never initialized and the check box handler is
			// never attached.
			if (!ExternalModuleInternetTransportFormValidator.Validate(this, ObjectHolder.Session))
				return;

			_InternetMailAccountPropertyHelper.Initialaze(ObjectHolder);

			FullReload();
			// Attached only after the first load. Shutdown detaches it again.
			_SMTPCheckBox.CheckedChanged += _SMTPCheckBox_CheckedChanged;
		}

		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);
			// The sibling page may be absent, which leaves the field null. Callers check for that.
			_ActingActorsControl = FindInplaceForm<IActingActors>(ActingActors.UniqueName, out _ActingActorsControlView);
		}

		private void LoadForm()
		{
			if (_InErrorState)
				return;

            string address = _InternetMailAccountPropertyHelper.InternalSMTPAddress;
			if (!string.IsNullOrEmpty(address))
			{
				_SMTPCheckBox.Checked = true;
				_SetEmailAddressToLabel(address);
			}
			else
			{
				_SMTPCheckBox.Checked = false;
				_SMTPLabel.Text = string.Empty;
			}
		}

		private void _NeedToCreateLinkedEmployee()
		{
			if (_ActingActorsControl != null)
			{
				if (!_ActingActorsControl.IsLinkedEmployeeExists)
				{
					_ActingActorsControl.NeedToCreateLinkedEmployee = true;
					// The handler removes itself when it runs, so each request gets exactly one
					// callback.
					_ActingActorsControl.DeferredSaver.OnSaveCompleted += DeferredSaver_OnSaveCompleted;
					_SaveInDeferredSaver = true;
				}
			}
		}

		void DeferredSaver_OnSaveCompleted(object sender, ActingActorsDeferredSaverEventArgs e)
		{
			_ActingActorsControl.DeferredSaver.OnSaveCompleted -= DeferredSaver_OnSaveCompleted;
			// Reloads the helper's user from the OID just saved, so the address is created for
			// that new user.
			_InternetMailAccountPropertyHelper.ReloadAssociatedUserByOID(e.NewLinkedUserOID);
			_SaveSMTPAddressChanges();
			_SaveInDeferredSaver = false;
		}


		private void _SetEmailAddressToLabel(string address)
		{
			_UpdateLabel(_GenerationLabelText(address));
		}

		private string _GenerationLabelText(string address)
		{
			return string.Format(Resource.SMTPLabelText,
					address);
		}

		public override bool Dirty
		{
			get
			{
				// Either the base page or this page's own flag makes the form dirty.
				return base.Dirty | _Dirty;
			}
		}

		private void _SMTPCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_Loading)
				return;

			if (_Recurse)
				return;
			_Recurse = true;
			try
			{
				if (!_InternetMailAccountPropertyHelper.AssociatedUserExist)
				{
					_NeedToCreateLinkedEmployee();
				}

				// The address is computed even when unchecking. An exception from the helper lands
				// in the catch block below.
				string address = this._InternetMailAccountPropertyHelper.GetInternalEmailAddress(_DetectAddressForUser());
				_InErrorState = false;

				if (_SMTPCheckBox.Checked)
					_SetEmailAddressToLabel(address);
				else
				{
					_SMTPLabel.Text = string.Empty;
				}

				// For example, if the stored address is "a@b" and re-checking produces "a@b"
				// again, both texts match and _Dirty stays false.
				_Dirty = _SMTPLabel.Text.CompareTo(_GenerationLabelText(_InternetMailAccountPropertyHelper.InternalSMTPAddress)) != 0;

				RaiseDirtyChanged(EventArgs.Empty);
				_InErrorState = false;
			}
			catch (Exception exception)
			{
				// Flags the error, shows the message in red, and restores the previous check
				// state. The CheckedChanged raised by that restore is ignored through _Recurse.
				_InErrorState = true;
				_UpdateLabel(exception.Message);
				_SMTPLabel.ForeColor = Color.Red;
				_SMTPCheckBox.Checked = !_SMTPCheckBox.Checked;
			}
			finally
			{
				_Recurse = false;
			}
		}

		private void _UpdateLabel(string text)
		{
			_SMTPLabel.ForeColor = _InErrorState ? Color.Red : SystemColors.WindowText;
			_SMTPLabel.Text = text;
		}

		private void _DeleteInternalSMTPAddresses()
		{
			// The user's default account is removed first when the internal address is that
			// default.
			if (_InternetMailAccountPropertyHelper.IsAddressUsersDefault)
				_InternetMailAccountPropertyHelper.DeleteUsersDefaultAccount();

			
			_InternetMailAccountPropertyHelper.DeleteInternalSMTPAddresses();
		}

		protected override void SaveRoutine()
		{
			base.SaveRoutine();
			// The helper's changes are saved first. The address save runs here unless it waits for
			// the deferred saver.
			_InternetMailAccountPropertyHelper.SaveChanges();

			if (!_SaveInDeferredSaver)
				_SaveSMTPAddressChanges();
		}

		private void _SaveSMTPAddressChanges()
		{
			// Does nothing unless the check box changed the address state since the last load or
			// save.
			if (!_Dirty)
				return;

			// Existing internal addresses are always removed before any new one is created, so the
			// address is replaced rather than added.
			_DeleteInternalSMTPAddresses();

			if (_SMTPCheckBox.Checked)
			{
				_CreateInternalSMTPAddress();
			}

			_Dirty = false;
			RaiseDirtyChanged(EventArgs.Empty);
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();
			_Dirty = false;
			_InErrorState = false;
		}

		public override void Shutdown()
		{
			// Detaching first keeps the reset of Checked below from running the change handler.
			_SMTPCheckBox.CheckedChanged -= _SMTPCheckBox_CheckedChanged;
			base.Shutdown();
			_SMTPCheckBox.Checked = false;
			_Dirty = false;
			_InErrorState = false;
		}

		private void _CreateInternalSMTPAddress()
		{
			string address = _DetectAddressForUser();

			// Stops the save with the resource message when neither the sibling pages nor the
			// helper supply an address.
			if (string.IsNullOrEmpty(address))
				throw new InvalidOperationException(Resource.LoginCannotBeEmpty);

			_InternetMailAccountPropertyHelper.CreateInternalSMTPAddress(address);
		}

		private string _DetectAddressForUser()
		{
			string address = string.Empty;

			// While the container holds unsaved edits, the unsaved text from the sibling page
			// takes precedence. A department uses its display name and a user uses the login.
			IPersistObject persistObject = InplaceFormCollectionContainer as IPersistObject;
			bool isDepartment = _InternetMailAccountPropertyHelper.IsDepartment;
			if (persistObject != null && persistObject.Dirty)
			{
				if (isDepartment)
				{
					// The department page is looked up by its fixed unique name. The user page
					// below is found the same way.
					IDepartmentPropertyControl departmentProperty = FindInplaceForm<IDepartmentPropertyControl>("{D2810844-EA19-4398-B2DB-F435A13786DE}");

					if (departmentProperty != null)
						address = departmentProperty.DisplayNameTextBox.Text;
				}
				else
				{
					IUserPropertiesControl userPropertiesControl = FindInplaceForm<IUserPropertiesControl>("{9B23FE6D-5F08-4d4e-8EF3-51FCA4AB5E59}");
					if (userPropertiesControl != null)
						address = userPropertiesControl.LoginTextBox.Text;
				}
			}

			// Falls back to the helper's address when the container is clean, the page is missing,
			// or the text is empty.
			if (string.IsNullOrEmpty(address))
				address = _InternetMailAccountPropertyHelper.AddressForAccount;
			return address;
		}


		private void _AdvancedButton_Click(object sender, EventArgs e)
		{
			// Stops if the user declined to save or the save failed.
			if (!_SaveQuestionAndSave())
				return;

			using(new SystemWaitCursor())
			{

				IWindowForm windowForm = ObjectHolder.Category.FormInfoManager.OpenForm(FormContext.Window, this)
					as IWindowForm;

				if (windowForm != null)
				{
					WindowFormObjectSite objectSite = new WindowFormObjectSite(windowForm, ObjectHolder);
					windowForm.SetSite(ViewSite);

					IPersistObject persistObject = windowForm as IPersistObject;
					if (persistObject != null)
						persistObject.LoadObject(_InternetMailAccountPropertyHelper.AccountObjectHolder, ObjectHolder.Category[ObjectWithAddresses.AddressHierarchyTag], objectSite);

					windowForm.ShowModal();
                    // The modal window may have changed the account's addresses, so the error is
                    // cleared and everything is reloaded.
                    _InErrorState = false;
                    FullReload();
				}
			}
		}

		private bool _SaveQuestionAndSave()
		{
			if (Dirty || IsNew)
			{
                // Answering No cancels opening the advanced window.
                if (DialogResult.No == MessageBox.Show(string.Format(SaveChangesQuestion, IsNew ? ObjectHolder.Category.DisplayName : CurrentDisplayName),
                    MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    return false;

				return _CreateIfNeedAssociatedUserAndSaveObject();
			}

            // A clean, already saved object still needs a save when it is a department with no
            // associated user.
            return !_InternetMailAccountPropertyHelper.IsDepartment || _InternetMailAccountPropertyHelper.AssociatedUserExist || _CreateIfNeedAssociatedUserAndSaveObject();
        }

		private bool _CreateIfNeedAssociatedUserAndSaveObject()
		{
			_NeedToCreateLinkedEmployee();
			// A failed save leaves the helper's account holder unreloaded and reports false.
			if (ObjectSite.SaveObject() == ActionStatus.Failed)
				return false;

			_InternetMailAccountPropertyHelper.ReloadAccountObjectHolder();
            return true;
		}

		private void FullReload()
		{
			// The account holder is refreshed before LoadForm reads the stored address.
			_InternetMailAccountPropertyHelper.ReloadAccountObjectHolder();
			_Loading = true;
			try
			{
				LoadForm();
			}
			finally
			{
				_Loading = false;
			}
		}

		protected override string[] StandardActionNamesToHide
		{
			get
			{
				// This page hides only the delete action.
				return new string[] { StandardActionNames.ActionDeleteObject };
			}
		}

		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(InternetMailAccountPropertyForm));
			groupBox1 = new GroupBox();
			_SMTPLabel = new Label();
			_AdvancedButton = new Button();
			_SMTPCheckBox = new CheckBox();
			pictureBox1 = new PictureBox();
			groupBox1.SuspendLayout();
			((ISupportInitialize)pictureBox1).BeginInit();
			SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(groupBox1, "groupBox1");
			groupBox1.Controls.Add(_SMTPLabel);
			groupBox1.Controls.Add(_AdvancedButton);
			groupBox1.Controls.Add(_SMTPCheckBox);
			groupBox1.Controls.Add(pictureBox1);
			groupBox1.Name = "groupBox1";
			groupBox1.TabStop = false;
			// 
			// _SMTPLabel
			// 
			resources.ApplyResources(_SMTPLabel, "_SMTPLabel");
			_SMTPLabel.Name = "_SMTPLabel";
			// 
			// _AdvancedButton
			// 
			resources.ApplyResources(_AdvancedButton, "_AdvancedButton");
			_AdvancedButton.Name = "_AdvancedButton";
			_AdvancedButton.UseVisualStyleBackColor = true;
			_AdvancedButton.Click += _AdvancedButton_Click;
			// 
			// _SMTPCheckBox
			// 
			resources.ApplyResources(_SMTPCheckBox, "_SMTPCheckBox");
			_SMTPCheckBox.Name = "_SMTPCheckBox";
			_SMTPCheckBox.UseVisualStyleBackColor = true;
			// 
			// pictureBox1
			// 
			pictureBox1.Image = Resource.server_mail_upload;
			resources.ApplyResources(pictureBox1, "pictureBox1");
			pictureBox1.Name = "pictureBox1";
			pictureBox1.TabStop = false;
			// 
			// InternetMailAccountPropertyForm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(groupBox1);
			MinimumSize = new Size(400, 90);
			Name = "InternetMailAccountPropertyForm";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			((ISupportInitialize)pictureBox1).EndInit();
			ResumeLayout(false);
		}
	}
}
