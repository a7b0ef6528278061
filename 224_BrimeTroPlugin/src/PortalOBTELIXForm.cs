/*
 * Property page for one department's portal integration settings. ActivateRoutine copies the
 * stored properties from ObjectHolder into the controls and into baseline fields, then attaches
 * handlers; each handler passes the baseline and the new value to ProcessValueChanged. The
 * password is handled apart: editing it only marks the page dirty, and after a successful server
 * save AfterSave encrypts it with the manager's RSA key and applies it. The validate button saves,
 * checks the required boxes, starts basic setup and sets a flag that the timer clears once both
 * last-activity dates exist. Shutdown detaches the handlers, disposes the manager and deletes the
 * temp folder of error files.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using S = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using BrimeTro.ExternalModule.Schema;
using BrimeTro.ExternalModule;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Diagnostics;
using Dravodor.TemplateLibrary.IO;
using System.IO;
using Dravodor.TemplateLibrary;
using System.Text;
using System.Security.Cryptography;
using Dravodor.FUIS.ErrorUI;

namespace BrimeTro.Plugin 
{
	/// <summary>
	/// Window with properties for a Department.
	/// </summary>
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.ToolboxItem(false)]
	public class PortalOBTELIXForm : S.View.BasePropertiesControl
	{
		#region Constants

		/// <summary>
		/// Passed as the second argument to TempFolder.CreateTempFolder when the error-text folder
		/// is first needed.
		/// </summary>
		public const string OBTELIX_PORTAL_DEPARTMENT = "OBTELIX_PORTAL_DEP";

		/// <summary>
		/// The {0} slot receives a new GUID string, so each error file written gets its own name.
		/// </summary>
		public const string ERROR_FILE_NAME = "Error_{0}.txt";

		#endregion

		#region Form Controls

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label _LabelMain;
		private System.Windows.Forms.Label _LabelDescr;
		private System.Windows.Forms.LinkLabel _LinkLabelHelp;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ErrorProvider _ErrorProvider;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox _GroupBoxMain;
		private System.Windows.Forms.TextBox _TextBoxPass;
		private System.Windows.Forms.Label _LabelPass;
		private System.Windows.Forms.TextBox _TextBoxOrgID;
		private System.Windows.Forms.Label _LabelOrgID;
		private System.Windows.Forms.TextBox _TextBoxSystemID;
		private System.Windows.Forms.Label _LabelSystemID;
		private System.Windows.Forms.TextBox _TextBoxURL;
		private System.Windows.Forms.Label _LabelURL;
		private System.Windows.Forms.CheckBox _CheckBoxEnable;
		private System.Windows.Forms.TextBox _TextBoxDepartmentID;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox _GroupBoxLastActivity;
		private System.Windows.Forms.Label _LabelDocumentsLoad;
		private System.Windows.Forms.Label _LabelAddressBookUpdate;
		private System.Windows.Forms.Label _LabelDateDocumentsLoad;
		private System.Windows.Forms.Label _LabelDateAddressBookUpdate;
		private System.Windows.Forms.Label _LabelResultDocumentsLoad;
		private System.Windows.Forms.Label _LabelResultAddressBookUpdate;
		private System.Windows.Forms.Timer _Timer;
		private System.Windows.Forms.Button _ButtonValidateAndConnect;
		private System.Windows.Forms.PictureBox _PictureBoxLoading;
		private System.Windows.Forms.Label _LabelWarnAboutDownload;
		private System.Windows.Forms.CheckBox _CheckBoxDownloadDocumentsOnlyForThisDepartment;
		private System.Windows.Forms.PictureBox _PictureBoxInfo;
		private GroupBox _GroupBoxAttachmentsSaverOptions;
		private Label _LabelAttachmentsSaverPath;
		private CheckBox _CheckBoxAttachmentsSaverEnabled;
		private Button _ButtonSelectPath;
		private TextBox _TextBoxAttachmentsSaverPath;
		private PictureBox pictureBox2;
		private Label _LabelWarnAboutSaveAttachments;

		#endregion

		#region Initialization

		public PortalOBTELIXForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Always returns the embedded portal icon, and the setter discards any value assigned to
		/// it.
		/// </summary>
		public override Icon FormIcon 
		{
			get { return Resource.icon_PortalIntegration; }
			set{}
		}

		#endregion

		#region Activation and Shutdown

        /// <summary>
        /// The boxes that _ValidateInputControls requires to be non-blank and that _UpdateState
        /// clears of errors when integration is off; the attachments path box is not among them and
        /// has its own rules.
        /// </summary>
        private TextBox[] _TextBoxesToValidate;

		/// <summary>
		/// Resets the page and reloads it from ObjectHolder. Handlers are attached only near the
		/// end, in _AdviseOnEvents, so filling the controls here never reaches ProcessValueChanged
		/// and never sets _PasswordDirty.
		/// </summary>
		protected override void ActivateRoutine()
		{
			_ConnectionCheckInProgress = false;

            _TextBoxesToValidate = new [] { _TextBoxURL, _TextBoxOrgID, _TextBoxSystemID, _TextBoxPass, _TextBoxDepartmentID };

			_PictureBoxLoading.Visible = false;
			_CheckBoxEnable.Enabled = true;
			_LabelDateAddressBookUpdate.Text = string.Empty;
			_LabelDateDocumentsLoad.Text = string.Empty;
			_LabelResultAddressBookUpdate.Text = string.Empty;
			_LabelResultDocumentsLoad.Text = string.Empty;

			// The baseline fields and boxes are cleared only after the base call, so any property
			// missing below leaves a null baseline and an empty box.
			base.ActivateRoutine();
			
			_URL = null; _OrgID = null; _SystemID = null; _DepartmentID = null;_AttachmentsSaverPath = null;_UseOtherDepartmentID = OID.Unspecified;
			_TextBoxURL.Text = _TextBoxOrgID.Text = _TextBoxSystemID.Text = _TextBoxPass.Text = _TextBoxDepartmentID.Text = _TextBoxAttachmentsSaverPath.Text = string.Empty;
			_CheckBoxEnable.Checked = false;

			IObjectPropertyHolder urlProp = base.ObjectHolder[PortalSettings.Attributes.URL.Tag];
			if 	(urlProp != null && urlProp.Exists)
			{
				_URL = _TextBoxURL.Text = urlProp.StringValue;
			}

			IObjectPropertyHolder fromOrgProp = base.ObjectHolder[PortalSettings.Attributes.FromOrgId.Tag];
			if 	(fromOrgProp != null && fromOrgProp.Exists)
			{
				_OrgID = _TextBoxOrgID.Text = fromOrgProp.StringValue;
			}

			bool isEnabled = false;
			IObjectPropertyHolder enabledProp = base.ObjectHolder[PortalSettings.Attributes.IntegrationEnabled.Tag];
			if 	(enabledProp != null && enabledProp.Exists)
			{
				isEnabled = enabledProp.BoolValue;
			}
			_Enabled = _CheckBoxEnable.Checked = isEnabled;

			IObjectPropertyHolder enableAttachmentsSaverProp = base.ObjectHolder[PortalSettings.Attributes.AttachmentsSaverEnabled.Tag];
			// An absent property counts as false, so the checkbox starts unchecked.
			_CheckBoxAttachmentsSaverEnabled.Checked = _AttachmentsSaverEnabled = (enableAttachmentsSaverProp != null && enableAttachmentsSaverProp.Exists && enableAttachmentsSaverProp.BoolValue);

			IObjectPropertyHolder attachmentsSaverPathProp = base.ObjectHolder[PortalSettings.Attributes.AttachmentsSaverPath.Tag];
			if (attachmentsSaverPathProp != null && attachmentsSaverPathProp.Exists)
			{
				_AttachmentsSaverPath = _TextBoxAttachmentsSaverPath.Text = attachmentsSaverPathProp.StringValue;
			}
			// Runs at load when saving attachments is on, so a missing or nonexistent path is
			// marked before the user edits anything.
			if (_AttachmentsSaverEnabled)
			{
				_ValidateTextControl(_TextBoxAttachmentsSaverPath);
			}       

			IObjectPropertyHolder systemIdProp = base.ObjectHolder[PortalSettings.Attributes.SystemID.Tag];
			if 	(systemIdProp != null && systemIdProp.Exists)
			{
				_SystemID = _TextBoxSystemID.Text = systemIdProp.StringValue;
			}

			IObjectPropertyHolder departmentIDProp = base.ObjectHolder[PortalSettings.Attributes.FromDepartment.Tag];
			if 	(departmentIDProp != null && departmentIDProp.Exists)
			{
				_DepartmentID = _TextBoxDepartmentID.Text = departmentIDProp.StringValue;
			}

			IObjectPropertyHolder passwordProp = base.ObjectHolder[PortalSettings.Attributes.SystemPassword.Tag];
			if 	(passwordProp != null && passwordProp.Exists)
			{
				// Only whether a stored password exists is checked; its value is never read. Any
				// fixed non-empty text here lets the required-field check pass, and because
				// handlers are not attached yet it does not mark the password dirty.
				_TextBoxPass.Text = "1234567890";
			}

			bool downloadOnlyThisDepartment = false;
			IObjectPropertyHolder downloadOnlyThisDepartmentProp = base.ObjectHolder[PortalSettings.Attributes.DownloadDocumentsOnlyForThisDepartment.Tag];
			if (downloadOnlyThisDepartmentProp != null && downloadOnlyThisDepartmentProp.Exists)
			{
				downloadOnlyThisDepartment = downloadOnlyThisDepartmentProp.BoolValue;
			}
			_DownloadOnlyForThisDepartment = _CheckBoxDownloadDocumentsOnlyForThisDepartment.Checked = downloadOnlyThisDepartment;


			// Initial setup is needed only when integration is off and all four identifiers are
			// empty; AfterSave then runs basic setup on the first successful save with integration
			// checked.
			_NeedInitialSetup = false;
			if (!_Enabled 
				&& string.IsNullOrEmpty(_URL) 
				&& string.IsNullOrEmpty(_OrgID) 
				&& string.IsNullOrEmpty(_SystemID) 
				&& string.IsNullOrEmpty(_DepartmentID))
				 _NeedInitialSetup = true;

			_UpdateStateLabels(PortalSettings.Attributes.LastAddressBookUpdateStatus.Tag, PortalSettings.Attributes.LastAddressBookUpdateDate.Tag, _LabelResultAddressBookUpdate, _LabelDateAddressBookUpdate);
			_UpdateStateLabels(PortalSettings.Attributes.LastDocumentLoadStatus.Tag,  PortalSettings.Attributes.LastDocumentsLoadDate.Tag, _LabelResultDocumentsLoad, _LabelDateDocumentsLoad);

			IJalmeZoSession session = ((ISessionHolder)base.ObjectHolder).Session;
			// The module is fetched from the session by name and interface type name; the cast
			// throws if the returned object does not implement IPortal.
			_Manager = (IPortal)session.ExternalModuleManager.GetExternalModuleInterface("BrimeTro", typeof(IPortal).ToString());

			_PasswordDirty = false;

			_AdviseOnEvents();

			// The timer polls only while integration is on; SaveCompleted keeps it in step with
			// _Enabled after later saves.
			if (_Enabled)
			{
				_Timer.Enabled = true;
			}

			_UpdateState();
		}

		/// <summary>
		/// Fills one last-activity row and returns true only when the date property exists. Date
		/// present, status absent: green "OK", true. Date present, status present: the status text
		/// in red, true. Date absent: the status label is emptied even if status text exists, and
		/// false is returned; the date label keeps whatever text it had.
		/// </summary>
		private bool _UpdateStateLabels(DS.TPropertyTag stateTextTag, DS.TPropertyTag lastOperationDateTag, Label statusLabel, Label dateLabel)
		{
			statusLabel.ForeColor = SystemColors.ControlText;

			bool isOk = true;

			bool doingSomething = false;
			IObjectPropertyHolder dateLastOperationStatusText = base.ObjectHolder[lastOperationDateTag];
			if (dateLastOperationStatusText != null && dateLastOperationStatusText.Exists)
			{
				dateLabel.Text = dateLastOperationStatusText.DateValue.ToString();
				doingSomething = true;
			}

			IObjectPropertyHolder lastOperationStatusText = base.ObjectHolder[stateTextTag];
			if (lastOperationStatusText != null && lastOperationStatusText.Exists)
			{
				statusLabel.Text = lastOperationStatusText.StringValue;
				isOk = false;
			}

			if (!doingSomething)
			{
				statusLabel.Text = string.Empty;
				return false;
			}

			if(isOk)
			{
				statusLabel.ForeColor = Color.Green;
				statusLabel.Text = "OK";
			}
			else
			{
				statusLabel.ForeColor = Color.Red;
			}
			return true;
		}

		/// <summary>
		/// Must run after the controls are filled in ActivateRoutine; _UnAdviseOnEvents removes the
		/// same handlers, and a delegate built anew for the same method and target compares equal,
		/// so removal works.
		/// </summary>
		private void _AdviseOnEvents() 
		{         
			_TextBoxURL.TextChanged += new EventHandler(_TextBoxURL_TextChanged);
			_TextBoxOrgID.TextChanged += new EventHandler(_TextBoxOrgID_TextChanged);
			_TextBoxPass.TextChanged += new EventHandler(_TextBoxPass_TextChanged);
			_TextBoxSystemID.TextChanged += new EventHandler(_TextBoxSystemID_TextChanged);
			_CheckBoxEnable.CheckedChanged += new EventHandler(_CheckBoxEnable_CheckedChanged);
			_LinkLabelHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(_LinkLabelHelp_LinkClicked);
			_TextBoxDepartmentID.TextChanged += new EventHandler(_TextBoxDepartmentID_TextChanged);
			_Timer.Tick += new EventHandler(_Timer_Tick);
			_ButtonValidateAndConnect.Click += new EventHandler(_ButtonValidateAndConnect_Click);
			_CheckBoxDownloadDocumentsOnlyForThisDepartment.CheckedChanged += new EventHandler(_CheckBoxDownloadDocumentsOnlyForThisDepartment_CheckedChanged);
			_CheckBoxAttachmentsSaverEnabled.CheckedChanged += new EventHandler(_CheckBoxAttachmentsSaverEnabled_CheckedChanged);
            _TextBoxAttachmentsSaverPath.TextChanged += new EventHandler(_TextBoxAttachmentsSaverPath_TextChanged);
			_ButtonSelectPath.Click += new EventHandler(_ButtonSelectPath_Click);
			_LabelResultDocumentsLoad.Click += new EventHandler(_LabelResultDocumentsLoad_Click);
			_LabelResultAddressBookUpdate.Click += new EventHandler(_LabelResultAddressBookUpdate_Click);

			this.ObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
		}

		private void _UnAdviseOnEvents() 
		{
			_TextBoxURL.TextChanged -= new EventHandler(_TextBoxURL_TextChanged);
			_TextBoxOrgID.TextChanged -= new EventHandler(_TextBoxOrgID_TextChanged);
			_TextBoxPass.TextChanged -= new EventHandler(_TextBoxPass_TextChanged);
			_TextBoxSystemID.TextChanged -= new EventHandler(_TextBoxSystemID_TextChanged);
			_CheckBoxEnable.CheckedChanged -= new EventHandler(_CheckBoxEnable_CheckedChanged);
			_LinkLabelHelp.LinkClicked -= new LinkLabelLinkClickedEventHandler(_LinkLabelHelp_LinkClicked);
			_TextBoxDepartmentID.TextChanged -= new EventHandler(_TextBoxDepartmentID_TextChanged);
            _TextBoxAttachmentsSaverPath.TextChanged -= new EventHandler(_TextBoxAttachmentsSaverPath_TextChanged);
			// The timer is stopped before its Tick handler is removed, so no further polls run
			// after Shutdown.
			_Timer.Enabled = false;
			_Timer.Tick -= new EventHandler(_Timer_Tick);
			_ButtonValidateAndConnect.Click -= new EventHandler(_ButtonValidateAndConnect_Click);
			_CheckBoxDownloadDocumentsOnlyForThisDepartment.CheckedChanged -= new EventHandler(_CheckBoxDownloadDocumentsOnlyForThisDepartment_CheckedChanged);
			_CheckBoxAttachmentsSaverEnabled.CheckedChanged -= new EventHandler(_CheckBoxAttachmentsSaverEnabled_CheckedChanged);
			_ButtonSelectPath.Click -= new EventHandler(_ButtonSelectPath_Click);
			_LabelResultDocumentsLoad.Click -= new EventHandler(_LabelResultDocumentsLoad_Click);
			_LabelResultAddressBookUpdate.Click -= new EventHandler(_LabelResultAddressBookUpdate_Click);
			// ObjectHolder is checked for null only here, because it is the one source not owned
			// by this control.
			if (this.ObjectHolder != null)
			{
				this.ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
			}
		}

		private void _ButtonSelectPath_Click(object sender, EventArgs e)
		{
			// The dialog starts at the current path when one is typed and is disposed on every
			// exit from the block.
			using (FolderBrowserDialog fbd = new FolderBrowserDialog())
			{
				fbd.ShowNewFolderButton = true;
				fbd.Description = _LabelAttachmentsSaverPath.Text;
				if (!string.IsNullOrWhiteSpace(_TextBoxAttachmentsSaverPath.Text))
				{
					fbd.SelectedPath = _TextBoxAttachmentsSaverPath.Text;
				}
				if (fbd.ShowDialog(this.Control) != DialogResult.OK)
				{
					return;
				}
				_TextBoxAttachmentsSaverPath.Text = fbd.SelectedPath;
			}
			// The handler is run directly after the dialog so the chosen path is processed and
			// validated; Cancel returns before it.
			_TextBoxAttachmentsSaverPath_TextChanged(sender, e);
		}

		private void _CheckBoxDownloadDocumentsOnlyForThisDepartment_CheckedChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PortalSettings.Attributes.DownloadDocumentsOnlyForThisDepartment.Tag, _DownloadOnlyForThisDepartment, _CheckBoxDownloadDocumentsOnlyForThisDepartment.Checked);
			_UpdateState();
		}

		private void _CheckBoxAttachmentsSaverEnabled_CheckedChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PortalSettings.Attributes.AttachmentsSaverEnabled.Tag, _AttachmentsSaverEnabled, _CheckBoxAttachmentsSaverEnabled.Checked);

			// The path box and browse button follow the checkbox, and validation reruns so the
			// error marker appears or clears at once.
			_ButtonSelectPath.Enabled = _TextBoxAttachmentsSaverPath.Enabled = _CheckBoxAttachmentsSaverEnabled.Checked;
			_ValidateTextControl(_TextBoxAttachmentsSaverPath);
		}

		private void _CheckBoxEnable_CheckedChanged(object sender, EventArgs e)
		{
			// _UpdateState follows because every other input is enabled or disabled by this
			// checkbox.
			ProcessValueChanged(PortalSettings.Attributes.IntegrationEnabled.Tag, _Enabled, _CheckBoxEnable.Checked);
			_UpdateState();
		}

		private void _TextBoxDepartmentID_TextChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PortalSettings.Attributes.FromDepartment.Tag, _DepartmentID, _TextBoxDepartmentID.Text);
		}

		private void _TextBoxAttachmentsSaverPath_TextChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PortalSettings.Attributes.AttachmentsSaverPath.Tag, _AttachmentsSaverPath, _TextBoxAttachmentsSaverPath.Text); 
			
			_ValidateTextControl(_TextBoxAttachmentsSaverPath);
		}

		private void _TextBoxSystemID_TextChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PortalSettings.Attributes.SystemID.Tag, _SystemID, _TextBoxSystemID.Text);
		}

		/// <summary>
		/// The password is not reported through ProcessValueChanged; only the flag is set, which
		/// the Dirty override reads and AfterSave uses to decide whether to send the password.
		/// </summary>
		private void _TextBoxPass_TextChanged(object sender, EventArgs e)
		{
			_PasswordDirty = true;
			this.RaiseDirtyChanged(new EventArgs());
		}

		private void _TextBoxOrgID_TextChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PortalSettings.Attributes.FromOrgId.Tag, _OrgID, _TextBoxOrgID.Text);
		}

		private void _TextBoxURL_TextChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PortalSettings.Attributes.URL.Tag, _URL, _TextBoxURL.Text); 
		}

		#endregion

		/// <summary>
		/// Central enable rule: inputs are editable only while integration is checked and no
		/// connection check is running, and the enable checkbox itself is locked during a check.
		/// </summary>
		private void _UpdateState() 
		{            
			bool en = !_ConnectionCheckInProgress && _CheckBoxEnable.Checked;
			_ButtonValidateAndConnect.Enabled = en;
			_CheckBoxEnable.Enabled = !_ConnectionCheckInProgress;
			_TextBoxOrgID.Enabled = en;
			_TextBoxPass.Enabled = en;
			_TextBoxSystemID.Enabled = en;
			_TextBoxURL.Enabled = en;
			_TextBoxDepartmentID.Enabled = en;
			_CheckBoxDownloadDocumentsOnlyForThisDepartment.Enabled = en;
			_CheckBoxAttachmentsSaverEnabled.Enabled = en;
			// The path controls additionally need the attachments checkbox, matching its
			// CheckedChanged handler.
			_ButtonSelectPath.Enabled = _TextBoxAttachmentsSaverPath.Enabled = en && _CheckBoxAttachmentsSaverEnabled.Checked;
			_PictureBoxLoading.Visible = _ConnectionCheckInProgress;


			// Turning integration off removes the error markers from the required boxes, since
			// those fields are no longer edited.
			if (!_CheckBoxEnable.Checked)
			{
                foreach (var tb in _TextBoxesToValidate)
				{
					_ErrorProvider.SetError(tb, null);
				}
			}

			bool downloadOnlyThisDepartment = _CheckBoxDownloadDocumentsOnlyForThisDepartment.Checked;
			_PictureBoxInfo.Visible = downloadOnlyThisDepartment;
			_LabelWarnAboutDownload.Visible = downloadOnlyThisDepartment;
		}

		#region IObjectViewControl Members

		/// <summary>
		/// Adds the password flag to the base dirty state, because password edits never reach the
		/// base change tracking.
		/// </summary>
		public override bool Dirty
		{
			get
			{
				if (_PasswordDirty)
					return true;
				return base.Dirty;
			}
		}

		private void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			// Runs only after a save to the server that succeeded, so neither the password nor the
			// initial setup is sent for a local or failed save.
			if (e.SavingToServer && e.Succeeded)
			{
				if (_PasswordDirty)
				{
					string password = _TextBoxPass.Text;
					// An emptied box sends nothing, and _PasswordDirty stays set until
					// SaveCompleted resets it.
					if (!string.IsNullOrEmpty(password))
					{
						// The manager doubles as the password changer, supplying the algorithm
						// name and an RSA public key as XML.
						Dravodor.JalmeZo.ApplicationServer.AccessControl.IPasswordChanger passwordChanger = _Manager;

						byte [] unscrambledPassword = Encoding.UTF8.GetBytes(password);
						using (RSACryptoServiceProvider rsa = (RSACryptoServiceProvider) RSACryptoServiceProvider.Create(passwordChanger.ScramblingAlgorithmName))
						{
							rsa.FromXmlString(passwordChanger.ScramblingKeyXmlString);
							// The password's UTF-8 bytes are encrypted; false selects PKCS#1 v1.5
							// padding instead of OAEP. The ciphertext is stored on the manager
							// before ApplyPasswordToDepartment is called with the department's Id.
							passwordChanger.ScrambledPassword = rsa.Encrypt(unscrambledPassword, false);
						}
						_Manager.ApplyPasswordToDepartment(base.ObjectHolder.Id);
					}
				}

				if (_NeedInitialSetup)
				{
					// Setup is deferred while integration is unchecked, so _NeedInitialSetup stays
					// true for a later save.
					if (_CheckBoxEnable.Checked)
					{
						_Manager.ApplyBasicSetup(base.ObjectHolder.Id);
						_NeedInitialSetup = false;
					}
				}
			}
		}

		/// <summary>
		/// Makes the current control values the new baseline for later ProcessValueChanged calls
		/// and clears the password flag.
		/// </summary>
		public override void SaveCompleted()
		{
			base.SaveCompleted();

			_URL = _TextBoxURL.Text;
			_OrgID = _TextBoxOrgID.Text;
			_SystemID = _TextBoxSystemID.Text;
			_Enabled = _CheckBoxEnable.Checked;
			_DepartmentID = _TextBoxDepartmentID.Text;
			_DownloadOnlyForThisDepartment = _CheckBoxDownloadDocumentsOnlyForThisDepartment.Checked;
			_AttachmentsSaverEnabled = _CheckBoxAttachmentsSaverEnabled.Checked;
			_AttachmentsSaverPath = _TextBoxAttachmentsSaverPath.Text;
			_PasswordDirty = false;

			if (_Enabled != _Timer.Enabled)
			{
				_Timer.Enabled = _Enabled;
			}
		}

		public override void Shutdown()
		{
			this._UnAdviseOnEvents();
			try
			{
				// Any exception while disposing the manager is swallowed so the temp folder and
				// base shutdown still run.
				Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _Manager);
			}
			catch(Exception)
			{}

			this._TryRemoveTempFolder();

            base.Shutdown();
        }

		#endregion

		#region  Private members

		#region Members for start working in portal mode

		/// <summary>
		/// Values as last loaded or saved; handlers pass them to ProcessValueChanged beside the
		/// current control values.
		/// </summary>
		private string _URL, _OrgID, _SystemID, _DepartmentID;
		private bool _Enabled;
		private bool _PasswordDirty;
		private DS.OID _UseOtherDepartmentID;
		private bool _NeedInitialSetup;
		private bool _DownloadOnlyForThisDepartment;
		private bool _AttachmentsSaverEnabled;
		private string _AttachmentsSaverPath;

		/// <summary>
		/// Obtained in ActivateRoutine and disposed and cleared in Shutdown; AfterSave and the
		/// validate button call it.
		/// </summary>
		private IPortal _Manager;

		#endregion

		private void _LinkLabelHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// A failure to open the browser is ignored.
				Process.Start("https://portal-help.example/uk/integration/");
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// Created lazily by _GetTempFolderForErrorMessages and reused for every error file until
		/// _TryRemoveTempFolder deletes it.
		/// </summary>
		private string _TempFolder;

		private string _GetTempFolderForErrorMessages()
		{
			if (_TempFolder == null)
			{
				_TempFolder = TempFolder.CreateTempFolder("Vendor-On-Line", OBTELIX_PORTAL_DEPARTMENT);
			}
			return _TempFolder;
		}

		private void _TryRemoveTempFolder()
		{
			if (_TempFolder != null)
			{
				try
				{
					// Deletes the folder with all error files in it; if deletion throws, the field
					// keeps the path and the folder remains.
					Directory.Delete(_TempFolder, true);
					_TempFolder = null;
				}
				catch (Exception)
				{}
			}
		}		

		/// <summary>
		/// The label text, even "OK" or empty, is written to a new file in the temp folder and
		/// opened with the shell's default program for .txt files. Any failure is ignored, so the
		/// user simply sees nothing.
		/// </summary>
		private void _OpenErrorTextInNotePad(string errText)
		{
			try
			{
				string guid = Guid.NewGuid().ToString();
				string errFile = string.Format(ERROR_FILE_NAME, guid);
				string fullPath = Path.Combine(_GetTempFolderForErrorMessages(), errFile);

				File.WriteAllText(fullPath, errText);

				Process.Start(fullPath);
			}
			catch (Exception)
			{
			}
		}

		private void _LabelResultAddressBookUpdate_Click(object sender, EventArgs e)
		{
			string statusText = _LabelResultAddressBookUpdate.Text;
			this._OpenErrorTextInNotePad(statusText);
		}

		private void _LabelResultDocumentsLoad_Click(object sender, EventArgs e)
		{
			string statusText = _LabelResultDocumentsLoad.Text;
			this._OpenErrorTextInNotePad(statusText);
		}

		/// <summary>
		/// Order matters: the object is saved first, because basic setup works on the stored
		/// department, and a failed save stops before validation.
		/// </summary>
		private void _ButtonValidateAndConnect_Click(object sender, EventArgs e)
		{
			try
			{
				if (!_CheckBoxEnable.Checked)
				{
					return;
				}

                // save before validation because updating object may be required

				S.IObjectSite site = this.ObjectSite;
				if (site.SaveObject() == S.ActionStatus.Failed)
					return;

                // Validation runs after the save, so blank fields are marked but the values typed
                // so far are already stored.
                if (!_ValidateInputControls())
				{
					return;
				}

				// Clearing the labels shows the user that fresh results are awaited from the
				// polling timer.
				_LabelResultAddressBookUpdate.Text = string.Empty;
				_LabelDateAddressBookUpdate.Text = string.Empty;
				_LabelResultDocumentsLoad.Text = string.Empty;
				_LabelDateDocumentsLoad.Text = string.Empty;

				_Manager.ApplyBasicSetup(base.ObjectHolder.Id);
				_NeedInitialSetup = false;

				// Setting the flag and then calling _UpdateState locks the inputs and shows the
				// loading picture until _Timer_Tick sees both dates.
				_ConnectionCheckInProgress = true;
				if (!_Timer.Enabled)
				{
					_Timer.Enabled = true;
				}
				_UpdateState();
			}
			catch (Exception ex) 
			{
				// Any exception from saving, validation or setup is shown in a dialog titled with
				// the button's text.
				ExceptionForm.ShowException(ex, this._ButtonValidateAndConnect.Text);
			}
		}

		/// <summary>
		/// Every box is checked even after a failure, so all blank boxes get their error markers in
		/// a single pass.
		/// </summary>
		private bool _ValidateInputControls()
        {
			bool success = true;
            foreach (var tb in _TextBoxesToValidate)
			{
				if (!this._ValidateTextControl(tb))
				{
					success = false;
				}
			}
			return success;
		}

		private bool _ValidateTextControl(TextBox textBox)
		{
			// The path box is required only while saving attachments is on; it must then be
			// non-blank and an existing directory, otherwise any text passes.
			if (textBox.Equals(_TextBoxAttachmentsSaverPath))
			{
				if (_CheckBoxAttachmentsSaverEnabled.Checked)
				{
					if (string.IsNullOrWhiteSpace(textBox.Text))
					{
						// Negative padding draws the error icon 16 pixels inward, over the right
						// edge of the box.
						_ErrorProvider.SetIconPadding(textBox, -16);
						_ErrorProvider.SetError(textBox, Resource.PathRequired);
						return false;
					}
					if (!Directory.Exists(textBox.Text))
					{
						_ErrorProvider.SetIconPadding(textBox, -16);
						_ErrorProvider.SetError(textBox, Resource.PathNotExist);
						return false;
					}
				}
				_ErrorProvider.SetError(textBox, null);
				return true;
			}

			if (string.IsNullOrWhiteSpace(textBox.Text))
			{
				_ErrorProvider.SetIconPadding(textBox, -16);
				_ErrorProvider.SetError(textBox, Resource.FieldRequired);
				return false;
			}
			_ErrorProvider.SetError(textBox, null);
			return true;
		}

		/// <summary>
		/// Runs every 5000 ms while the timer is on and refreshes both rows from ObjectHolder. A
		/// running check ends on the first tick where both date properties exist, whatever their
		/// status.
		/// </summary>
		private void _Timer_Tick(object sender, System.EventArgs e)
		{
			bool res1 = this._UpdateStateLabels(PortalSettings.Attributes.LastAddressBookUpdateStatus.Tag,
												PortalSettings.Attributes.LastAddressBookUpdateDate.Tag,
												_LabelResultAddressBookUpdate, _LabelDateAddressBookUpdate);

			bool res2 = this._UpdateStateLabels(PortalSettings.Attributes.LastDocumentLoadStatus.Tag,
												PortalSettings.Attributes.LastDocumentsLoadDate.Tag,
												_LabelResultDocumentsLoad, _LabelDateDocumentsLoad);
			// Both results are computed before this test, so both rows are always refreshed and no
			// short-circuit skips the second.
			if (_ConnectionCheckInProgress && res1 && res2)
			{
				_ConnectionCheckInProgress = false;
				this._UpdateState();
			}
		}

		#region Connection check state

		/// <summary>
		/// True from a validate click until _Timer_Tick sees both dates; ActivateRoutine resets it
		/// to false.
		/// </summary>
		private bool _ConnectionCheckInProgress;

		#endregion

		#endregion

		#region Dispose

		/// <summary>
		/// Disposes the designer container, which owns the tool tip, error provider and timer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortalOBTELIXForm));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._LabelMain = new System.Windows.Forms.Label();
			this._LabelDescr = new System.Windows.Forms.Label();
			this._LinkLabelHelp = new System.Windows.Forms.LinkLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._CheckBoxEnable = new System.Windows.Forms.CheckBox();
			this._CheckBoxAttachmentsSaverEnabled = new System.Windows.Forms.CheckBox();
			this._GroupBoxMain = new System.Windows.Forms.GroupBox();
			this._PictureBoxInfo = new System.Windows.Forms.PictureBox();
			this._LabelWarnAboutDownload = new System.Windows.Forms.Label();
			this._CheckBoxDownloadDocumentsOnlyForThisDepartment = new System.Windows.Forms.CheckBox();
			this._TextBoxDepartmentID = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._TextBoxPass = new System.Windows.Forms.TextBox();
			this._LabelPass = new System.Windows.Forms.Label();
			this._TextBoxOrgID = new System.Windows.Forms.TextBox();
			this._LabelOrgID = new System.Windows.Forms.Label();
			this._TextBoxSystemID = new System.Windows.Forms.TextBox();
			this._LabelSystemID = new System.Windows.Forms.Label();
			this._TextBoxURL = new System.Windows.Forms.TextBox();
			this._LabelURL = new System.Windows.Forms.Label();
			this._GroupBoxLastActivity = new System.Windows.Forms.GroupBox();
			this._LabelResultDocumentsLoad = new System.Windows.Forms.Label();
			this._LabelResultAddressBookUpdate = new System.Windows.Forms.Label();
			this._LabelDateDocumentsLoad = new System.Windows.Forms.Label();
			this._LabelDateAddressBookUpdate = new System.Windows.Forms.Label();
			this._LabelDocumentsLoad = new System.Windows.Forms.Label();
			this._LabelAddressBookUpdate = new System.Windows.Forms.Label();
			this._ButtonValidateAndConnect = new System.Windows.Forms.Button();
			this._PictureBoxLoading = new System.Windows.Forms.PictureBox();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._Timer = new System.Windows.Forms.Timer(this.components);
			this._GroupBoxAttachmentsSaverOptions = new System.Windows.Forms.GroupBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this._LabelWarnAboutSaveAttachments = new System.Windows.Forms.Label();
			this._LabelAttachmentsSaverPath = new System.Windows.Forms.Label();
			this._ButtonSelectPath = new System.Windows.Forms.Button();
			this._TextBoxAttachmentsSaverPath = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this._GroupBoxMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).BeginInit();
			this._GroupBoxLastActivity.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxLoading)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this._GroupBoxAttachmentsSaverOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			base.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::BrimeTro.Plugin.Resource.ImagePortal;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// _LabelMain
			// 
			resources.ApplyResources(this._LabelMain, "_LabelMain");
			this._LabelMain.Name = "_LabelMain";
			// 
			// _LabelDescr
			// 
			resources.ApplyResources(this._LabelDescr, "_LabelDescr");
			this._LabelDescr.Name = "_LabelDescr";
			// 
			// _LinkLabelHelp
			// 
			resources.ApplyResources(this._LinkLabelHelp, "_LinkLabelHelp");
			this._LinkLabelHelp.Name = "_LinkLabelHelp";
			this._LinkLabelHelp.TabStop = true;
			// 
			// _CheckBoxEnable
			// 
			resources.ApplyResources(this._CheckBoxEnable, "_CheckBoxEnable");
			this._CheckBoxEnable.Name = "_CheckBoxEnable";
			this.toolTip1.SetToolTip(this._CheckBoxEnable, resources.GetString("_CheckBoxEnable.ToolTip"));
			this._CheckBoxEnable.UseVisualStyleBackColor = true;
			// 
			// _CheckBoxAttachmentsSaverEnabled
			// 
			resources.ApplyResources(this._CheckBoxAttachmentsSaverEnabled, "_CheckBoxAttachmentsSaverEnabled");
			this._CheckBoxAttachmentsSaverEnabled.Name = "_CheckBoxAttachmentsSaverEnabled";
			this.toolTip1.SetToolTip(this._CheckBoxAttachmentsSaverEnabled, resources.GetString("_CheckBoxAttachmentsSaverEnabled.ToolTip"));
			this._CheckBoxAttachmentsSaverEnabled.UseVisualStyleBackColor = true;
			// 
			// _GroupBoxMain
			// 
			resources.ApplyResources(this._GroupBoxMain, "_GroupBoxMain");
			this._GroupBoxMain.Controls.Add(this._PictureBoxInfo);
			this._GroupBoxMain.Controls.Add(this._LabelWarnAboutDownload);
			this._GroupBoxMain.Controls.Add(this._CheckBoxDownloadDocumentsOnlyForThisDepartment);
			this._GroupBoxMain.Controls.Add(this._TextBoxDepartmentID);
			this._GroupBoxMain.Controls.Add(this.label1);
			this._GroupBoxMain.Controls.Add(this._TextBoxPass);
			this._GroupBoxMain.Controls.Add(this._LabelPass);
			this._GroupBoxMain.Controls.Add(this._TextBoxOrgID);
			this._GroupBoxMain.Controls.Add(this._LabelOrgID);
			this._GroupBoxMain.Controls.Add(this._TextBoxSystemID);
			this._GroupBoxMain.Controls.Add(this._LabelSystemID);
			this._GroupBoxMain.Controls.Add(this._TextBoxURL);
			this._GroupBoxMain.Controls.Add(this._LabelURL);
			this._GroupBoxMain.Controls.Add(this._CheckBoxEnable);
			this._GroupBoxMain.Name = "_GroupBoxMain";
			this._GroupBoxMain.TabStop = false;
			// 
			// _PictureBoxInfo
			// 
			this._PictureBoxInfo.Image = global::BrimeTro.Plugin.Resource.small_info;
			resources.ApplyResources(this._PictureBoxInfo, "_PictureBoxInfo");
			this._PictureBoxInfo.Name = "_PictureBoxInfo";
			this._PictureBoxInfo.TabStop = false;
			// 
			// _LabelWarnAboutDownload
			// 
			resources.ApplyResources(this._LabelWarnAboutDownload, "_LabelWarnAboutDownload");
			this._LabelWarnAboutDownload.Name = "_LabelWarnAboutDownload";
			// 
			// _CheckBoxDownloadDocumentsOnlyForThisDepartment
			// 
			resources.ApplyResources(this._CheckBoxDownloadDocumentsOnlyForThisDepartment, "_CheckBoxDownloadDocumentsOnlyForThisDepartment");
			this._CheckBoxDownloadDocumentsOnlyForThisDepartment.Name = "_CheckBoxDownloadDocumentsOnlyForThisDepartment";
			this._CheckBoxDownloadDocumentsOnlyForThisDepartment.UseVisualStyleBackColor = true;
			// 
			// _TextBoxDepartmentID
			// 
			resources.ApplyResources(this._TextBoxDepartmentID, "_TextBoxDepartmentID");
			this._TextBoxDepartmentID.Name = "_TextBoxDepartmentID";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _TextBoxPass
			// 
			resources.ApplyResources(this._TextBoxPass, "_TextBoxPass");
			this._TextBoxPass.Name = "_TextBoxPass";
			// 
			// _LabelPass
			// 
			resources.ApplyResources(this._LabelPass, "_LabelPass");
			this._LabelPass.Name = "_LabelPass";
			// 
			// _TextBoxOrgID
			// 
			resources.ApplyResources(this._TextBoxOrgID, "_TextBoxOrgID");
			this._TextBoxOrgID.Name = "_TextBoxOrgID";
			// 
			// _LabelOrgID
			// 
			resources.ApplyResources(this._LabelOrgID, "_LabelOrgID");
			this._LabelOrgID.Name = "_LabelOrgID";
			// 
			// _TextBoxSystemID
			// 
			resources.ApplyResources(this._TextBoxSystemID, "_TextBoxSystemID");
			this._TextBoxSystemID.Name = "_TextBoxSystemID";
			// 
			// _LabelSystemID
			// 
			resources.ApplyResources(this._LabelSystemID, "_LabelSystemID");
			this._LabelSystemID.Name = "_LabelSystemID";
			// 
			// _TextBoxURL
			// 
			resources.ApplyResources(this._TextBoxURL, "_TextBoxURL");
			this._TextBoxURL.Name = "_TextBoxURL";
			// 
			// _LabelURL
			// 
			resources.ApplyResources(this._LabelURL, "_LabelURL");
			this._LabelURL.Name = "_LabelURL";
			// 
			// _GroupBoxLastActivity
			// 
			resources.ApplyResources(this._GroupBoxLastActivity, "_GroupBoxLastActivity");
			this._GroupBoxLastActivity.Controls.Add(this._LabelResultDocumentsLoad);
			this._GroupBoxLastActivity.Controls.Add(this._LabelResultAddressBookUpdate);
			this._GroupBoxLastActivity.Controls.Add(this._LabelDateDocumentsLoad);
			this._GroupBoxLastActivity.Controls.Add(this._LabelDateAddressBookUpdate);
			this._GroupBoxLastActivity.Controls.Add(this._LabelDocumentsLoad);
			this._GroupBoxLastActivity.Controls.Add(this._LabelAddressBookUpdate);
			this._GroupBoxLastActivity.Name = "_GroupBoxLastActivity";
			this._GroupBoxLastActivity.TabStop = false;
			// 
			// _LabelResultDocumentsLoad
			// 
			resources.ApplyResources(this._LabelResultDocumentsLoad, "_LabelResultDocumentsLoad");
			this._LabelResultDocumentsLoad.AutoEllipsis = true;
			this._LabelResultDocumentsLoad.Cursor = System.Windows.Forms.Cursors.Hand;
			this._LabelResultDocumentsLoad.Name = "_LabelResultDocumentsLoad";
			// 
			// _LabelResultAddressBookUpdate
			// 
			resources.ApplyResources(this._LabelResultAddressBookUpdate, "_LabelResultAddressBookUpdate");
			this._LabelResultAddressBookUpdate.AutoEllipsis = true;
			this._LabelResultAddressBookUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
			this._LabelResultAddressBookUpdate.Name = "_LabelResultAddressBookUpdate";
			// 
			// _LabelDateDocumentsLoad
			// 
			resources.ApplyResources(this._LabelDateDocumentsLoad, "_LabelDateDocumentsLoad");
			this._LabelDateDocumentsLoad.Name = "_LabelDateDocumentsLoad";
			// 
			// _LabelDateAddressBookUpdate
			// 
			resources.ApplyResources(this._LabelDateAddressBookUpdate, "_LabelDateAddressBookUpdate");
			this._LabelDateAddressBookUpdate.Name = "_LabelDateAddressBookUpdate";
			// 
			// _LabelDocumentsLoad
			// 
			resources.ApplyResources(this._LabelDocumentsLoad, "_LabelDocumentsLoad");
			this._LabelDocumentsLoad.Name = "_LabelDocumentsLoad";
			// 
			// _LabelAddressBookUpdate
			// 
			resources.ApplyResources(this._LabelAddressBookUpdate, "_LabelAddressBookUpdate");
			this._LabelAddressBookUpdate.Name = "_LabelAddressBookUpdate";
			// 
			// _ButtonValidateAndConnect
			// 
			resources.ApplyResources(this._ButtonValidateAndConnect, "_ButtonValidateAndConnect");
			this._ButtonValidateAndConnect.Name = "_ButtonValidateAndConnect";
			this._ButtonValidateAndConnect.UseVisualStyleBackColor = true;
			// 
			// _PictureBoxLoading
			// 
			this._PictureBoxLoading.Image = global::BrimeTro.Plugin.Resource.Loading;
			resources.ApplyResources(this._PictureBoxLoading, "_PictureBoxLoading");
			this._PictureBoxLoading.Name = "_PictureBoxLoading";
			this._PictureBoxLoading.TabStop = false;
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// _Timer
			// 
			this._Timer.Interval = 5000;
			// 
			// _GroupBoxAttachmentsSaverOptions
			// 
			resources.ApplyResources(this._GroupBoxAttachmentsSaverOptions, "_GroupBoxAttachmentsSaverOptions");
			this._GroupBoxAttachmentsSaverOptions.Controls.Add(this.pictureBox2);
			this._GroupBoxAttachmentsSaverOptions.Controls.Add(this._LabelWarnAboutSaveAttachments);
			this._GroupBoxAttachmentsSaverOptions.Controls.Add(this._LabelAttachmentsSaverPath);
			this._GroupBoxAttachmentsSaverOptions.Controls.Add(this._CheckBoxAttachmentsSaverEnabled);
			this._GroupBoxAttachmentsSaverOptions.Controls.Add(this._ButtonSelectPath);
			this._GroupBoxAttachmentsSaverOptions.Controls.Add(this._TextBoxAttachmentsSaverPath);
			this._GroupBoxAttachmentsSaverOptions.Name = "_GroupBoxAttachmentsSaverOptions";
			this._GroupBoxAttachmentsSaverOptions.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::BrimeTro.Plugin.Resource.small_info;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// _LabelWarnAboutSaveAttachments
			// 
			resources.ApplyResources(this._LabelWarnAboutSaveAttachments, "_LabelWarnAboutSaveAttachments");
			this._LabelWarnAboutSaveAttachments.Name = "_LabelWarnAboutSaveAttachments";
			// 
			// _LabelAttachmentsSaverPath
			// 
			resources.ApplyResources(this._LabelAttachmentsSaverPath, "_LabelAttachmentsSaverPath");
			this._LabelAttachmentsSaverPath.Name = "_LabelAttachmentsSaverPath";
			// 
			// _ButtonSelectPath
			// 
			resources.ApplyResources(this._ButtonSelectPath, "_ButtonSelectPath");
			this._ButtonSelectPath.Name = "_ButtonSelectPath";
			this._ButtonSelectPath.UseVisualStyleBackColor = true;
			// 
			// _TextBoxAttachmentsSaverPath
			// 
			resources.ApplyResources(this._TextBoxAttachmentsSaverPath, "_TextBoxAttachmentsSaverPath");
			this._TextBoxAttachmentsSaverPath.Name = "_TextBoxAttachmentsSaverPath";
			// 
			// PortalOBTELIXForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._GroupBoxAttachmentsSaverOptions);
			this.Controls.Add(this._PictureBoxLoading);
			this.Controls.Add(this._ButtonValidateAndConnect);
			this.Controls.Add(this._GroupBoxLastActivity);
			this.Controls.Add(this._GroupBoxMain);
			this.Controls.Add(this._LinkLabelHelp);
			this.Controls.Add(this._LabelDescr);
			this.Controls.Add(this._LabelMain);
			this.Controls.Add(this.pictureBox1);
			this.Name = "PortalOBTELIXForm";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this._GroupBoxMain.ResumeLayout(false);
			this._GroupBoxMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).EndInit();
			this._GroupBoxLastActivity.ResumeLayout(false);
			this._GroupBoxLastActivity.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxLoading)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this._GroupBoxAttachmentsSaverOptions.ResumeLayout(false);
			this._GroupBoxAttachmentsSaverOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}

}
