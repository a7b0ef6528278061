using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
	/// <summary>
	/// Forms for selecting the user and secret key.
	/// </summary>
	public class ChooseUserAndPrivateKeyForm : Form
	{
		/// <summary>
		/// Current session with an application server.
		/// </summary>
		private ApplicationServer.ISession _Session;
		/// <summary>
		/// Permission to display the password.
		/// </summary>
		private bool _ShowPwd = false;

		private System.ComponentModel.IContainer components = null;
		private PictureBox pictureBox1;
		private Label _LabelMain;
		private Label _LabelDescr;
		private Label _EmployeeLabel;
		private ComboBox _EmployeeComboBox;
		private Label _PrivateKeyPathLabel;
		private TextBox _PrivateKeyPathTextBox;
		private Label _PrivateKeyPasswordLabel;
		private TextBox _PrivateKeyPasswordTextBox;
		private Button _OKButton;
		private Button _CancelButton;
		private Button _SelFileButton;
		private Button _ShowPwdButton;

		/// <summary>
		/// Instantiates a <see cref="ChooseUserAndPrivateKeyForm"/> class.
		/// </summary>
		/// <param name="session">Current session with an application server.</param>
		/// <param name="userOIDs">User records that can select the form<c>null</c>,
		/// if all users can be selected.</param>
		public ChooseUserAndPrivateKeyForm(ApplicationServer.ISession session, DS.OID[] userOIDs)
		{
			InitializeComponent();
			_Session = session;
			// A null or empty array adds no items, so the combo box stays empty and OK can never
			// be enabled.
			if (userOIDs != null)
			{
				if (userOIDs.Length != 0)
				{
					// The display names are taken to line up by index with userOIDs.
					var names = _Session.ObjectDataManager.GetObjectDisplayNames(userOIDs);
					for (var i = 0; i < userOIDs.Length; i++)
					{
						var item = new UserComboBoxItem();
						item.UserOID = userOIDs[i];
						item.Text = names[i];
						_EmployeeComboBox.Items.Add(item);
					}
				}
			}
			// OK starts disabled, and only _SetOKButtonState enables it.
			_OKButton.Enabled = false;
		}

		/// <summary>
		/// Creates and initializes a new <see cref="ChooseUserAndPrivateKeyForm"/> 
		/// class instance.
		/// </summary>
		/// <param name="session">Current session with an application server.</param>
		/// <param name="userOID">User record data is referenced by the user's identifier.</param>
		/// <param name="privateKeyPath">Secret key path.</param>
		/// <param name="privateKeyPdw">Secret key password.</param>
		public ChooseUserAndPrivateKeyForm(ApplicationServer.ISession session, DS.OID userOID,
		  string privateKeyPath, string privateKeyPdw)
		{
			InitializeComponent();
			_Session = session;
			var userName = _Session.ObjectDataManager.GetObjectDisplayName(userOID);
			var item = new UserComboBoxItem();
			item.UserOID = userOID;
			item.Text = userName;
			_EmployeeComboBox.Items.Add(item);
			// Setting the index and the two texts fires their change handlers. OK is therefore
			// already enabled when both the path and the password are non-empty.
			_EmployeeComboBox.SelectedIndex = 0;
			_EmployeeComboBox.Enabled = false;
			_PrivateKeyPathTextBox.Text = privateKeyPath;
			_PrivateKeyPasswordTextBox.Text = privateKeyPdw;
			// Focus goes to the path when it is missing, otherwise to the password.
			if (string.IsNullOrEmpty(privateKeyPath))
				_PrivateKeyPathTextBox.Select();
			else
				_PrivateKeyPasswordTextBox.Select();
		}

		/// <summary>
		/// Selected user.
		/// </summary>
		public DS.OID SelectedUser
		{
			// This throws when nothing is selected. OK cannot be pressed in that state, so it is
			// meant to be read only after DialogResult.OK.
			get { return ((UserComboBoxItem)_EmployeeComboBox.SelectedItem).UserOID; }
		}
		/// <summary>
		/// The name and path to the file containing the secret key.
		/// </summary>
		public string PrivateKeyFilePath
		{
			get { return _PrivateKeyPathTextBox.Text; }
		}
		/// <summary>
		/// Password of the secret key.
		/// </summary>
		public string PrivateKeyPassword
		{
			get { return _PrivateKeyPasswordTextBox.Text; }
		}

		/// <summary>
		/// Selecting a user is to change.
		/// </summary>
		/// <param name="sender">The object calling the event handler.</param>
		/// <param name="e">Event parameters.</param>
		private void _EmployeeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			_SetOKButtonState();
		}

		/// <summary>
		/// The button is clicked to select a file with your secret key.
		/// </summary>
		/// <param name="sender">The object calling the event handler.</param>
		/// <param name="e">Event parameters.</param>
		private void _SelFileButton_Click(object sender, EventArgs e)
		{
			using (var openDlg = new OpenFileDialog())
			{
				openDlg.Multiselect = false;
				// Cancelling the file dialog leaves the current path unchanged.
				if (openDlg.ShowDialog() != DialogResult.OK)
					return;
				_PrivateKeyPathTextBox.Text = openDlg.FileName;
			}
			_SetOKButtonState();
		}
		/// <summary>
		/// Change the name of a file that has your secret key.
		/// </summary>
		/// <param name="sender">The object calling the event handler.</param>
		/// <param name="e">Event parameters.</param>
		private void _PrivateKeyPathTextBox_TextChanged(object sender, EventArgs e)
		{
			_SetOKButtonState();
		}

		/// <summary>
		/// Change your secret key password.
		/// </summary>
		/// <param name="sender">The object calling the event handler.</param>
		/// <param name="e">Event parameters.</param>
		private void _PrivateKeyPasswordTextBox_TextChanged(object sender, EventArgs e)
		{
			_SetOKButtonState();
		}

		/// <summary>
		/// Update the state OK button, depending on the selected items.
		/// </summary>
		private void _SetOKButtonState()
		{
			_OKButton.Enabled = false;
			// The path is only checked for being non-empty here. Whether it is a readable key file
			// is checked on OK.
			if ((_EmployeeComboBox.SelectedIndex != -1) &&
			  (!string.IsNullOrEmpty(_PrivateKeyPathTextBox.Text)) &&
			  (!string.IsNullOrEmpty(_PrivateKeyPasswordTextBox.Text)))
			{
				_OKButton.Enabled = true;
			}
		}

		/// <summary>
		/// Confirm the current selection of a user and a private key and close the dialog.
		/// </summary>
		/// <param name="sender">The object calling the event handler.</param>
		/// <param name="e">Event parameters.</param>
		private void _OKButton_Click(object sender, EventArgs e)
		{
			var selectedUserOID = SelectedUser;
			// The selected user must be the user currently acted as, or one the current user may
			// act as. Otherwise the dialog stays open.
			if (!DS.OIDExtensions.IsEquals(_Session.AccessControlManager.RoleManager.ActAsUserOID, selectedUserOID) &&
			  (!_Session.AccessControlManager.RoleManager.CanCurrentUserActAsUser(selectedUserOID)))
			{
				MessageBox.Show(Resources.DelegateErrorText, Resources.DSParametersSettingCaption,
				  MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			var res = 0;
			EUSignCP.IEUSignCP.EU_CERT_OWNER_INFO info;
			// UI mode is off only while the key file is read. A non-zero result code is shown here
			// through GetErrorDesc, and the dialog stays open.
			EUSignCP.IEUSignCP.SetUIMode(false);
			res = EUSignCP.IEUSignCP.ReadPrivateKeyFile(_PrivateKeyPathTextBox.Text,
			  _PrivateKeyPasswordTextBox.Text, out info);
			EUSignCP.IEUSignCP.SetUIMode(true);
			if (res != 0)
			{
				MessageBox.Show(EUSignCP.IEUSignCP.GetErrorDesc(res),
				  Resources.ErrorReadingPrivateKeyCaption,
				  MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// DialogResult.OK is set only after the key file was read with the given password.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		///  Button is pressed for toggling password display mode.
		/// </summary>
		/// <param name="sender">The object calling the event handler.</param>
		/// <param name="e">Event parameters.</param>
		private void _ShowPwdButton_Click(object sender, EventArgs e)
		{
			_ShowPwd = !_ShowPwd;
			// The password is masked while _ShowPwd is false.
			_PrivateKeyPasswordTextBox.UseSystemPasswordChar = !_ShowPwd;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseUserAndPrivateKeyForm));
			this.pictureBox1 = new PictureBox();
			this._LabelMain = new Label();
			this._LabelDescr = new Label();
			this._EmployeeLabel = new Label();
			this._EmployeeComboBox = new ComboBox();
			this._PrivateKeyPathLabel = new Label();
			this._PrivateKeyPathTextBox = new TextBox();
			this._PrivateKeyPasswordLabel = new Label();
			this._PrivateKeyPasswordTextBox = new TextBox();
			this._OKButton = new Button();
			this._CancelButton = new Button();
			this._SelFileButton = new Button();
			this._ShowPwdButton = new Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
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
			// _EmployeeLabel
			// 
			resources.ApplyResources(this._EmployeeLabel, "_EmployeeLabel");
			this._EmployeeLabel.Name = "_EmployeeLabel";
			// 
			// _EmployeeComboBox
			// 
			resources.ApplyResources(this._EmployeeComboBox, "_EmployeeComboBox");
			this._EmployeeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this._EmployeeComboBox.FormattingEnabled = true;
			this._EmployeeComboBox.Name = "_EmployeeComboBox";
			this._EmployeeComboBox.SelectedIndexChanged += new EventHandler(this._EmployeeComboBox_SelectedIndexChanged);
			// 
			// _PrivateKeyPathLabel
			// 
			resources.ApplyResources(this._PrivateKeyPathLabel, "_PrivateKeyPathLabel");
			this._PrivateKeyPathLabel.Name = "_PrivateKeyPathLabel";
			// 
			// _PrivateKeyPathTextBox
			// 
			resources.ApplyResources(this._PrivateKeyPathTextBox, "_PrivateKeyPathTextBox");
			this._PrivateKeyPathTextBox.Name = "_PrivateKeyPathTextBox";
			this._PrivateKeyPathTextBox.TextChanged += new EventHandler(this._PrivateKeyPathTextBox_TextChanged);
			// 
			// _PrivateKeyPasswordLabel
			// 
			resources.ApplyResources(this._PrivateKeyPasswordLabel, "_PrivateKeyPasswordLabel");
			this._PrivateKeyPasswordLabel.Name = "_PrivateKeyPasswordLabel";
			// 
			// _PrivateKeyPasswordTextBox
			// 
			resources.ApplyResources(this._PrivateKeyPasswordTextBox, "_PrivateKeyPasswordTextBox");
			this._PrivateKeyPasswordTextBox.Name = "_PrivateKeyPasswordTextBox";
			this._PrivateKeyPasswordTextBox.UseSystemPasswordChar = true;
			this._PrivateKeyPasswordTextBox.TextChanged += new EventHandler(this._PrivateKeyPasswordTextBox_TextChanged);
			// 
			// _OKButton
			// 
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Click += new EventHandler(this._OKButton_Click);
			// 
			// _CancelButton
			// 
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _SelFileButton
			// 
			resources.ApplyResources(this._SelFileButton, "_SelFileButton");
			this._SelFileButton.Name = "_SelFileButton";
			this._SelFileButton.UseVisualStyleBackColor = true;
			this._SelFileButton.Click += new EventHandler(this._SelFileButton_Click);
			// 
			// _ShowPwdButton
			// 
			resources.ApplyResources(this._ShowPwdButton, "_ShowPwdButton");
			this._ShowPwdButton.Name = "_ShowPwdButton";
			this._ShowPwdButton.UseVisualStyleBackColor = true;
			this._ShowPwdButton.Click += new EventHandler(this._ShowPwdButton_Click);
			// 
			// ChooseUserAndPrivateKeyForm
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add(this._ShowPwdButton);
			this.Controls.Add(this._SelFileButton);
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._PrivateKeyPasswordTextBox);
			this.Controls.Add(this._PrivateKeyPasswordLabel);
			this.Controls.Add(this._PrivateKeyPathTextBox);
			this.Controls.Add(this._PrivateKeyPathLabel);
			this.Controls.Add(this._EmployeeComboBox);
			this.Controls.Add(this._EmployeeLabel);
			this.Controls.Add(this._LabelDescr);
			this.Controls.Add(this._LabelMain);
			this.Controls.Add(this.pictureBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChooseUserAndPrivateKeyForm";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// A helper class for works with elements of a combo box.
		/// </summary>
		private class UserComboBoxItem
		{
			/// <summary>
			/// Instantiates a UserComboBoxItem class.
			/// </summary>
			public UserComboBoxItem()
			{
			}

			/// <summary>
			/// Text items.
			/// </summary>
			public string Text { get; set; }
			/// <summary>
			/// User record that corresponds to the item.
			/// </summary>
			public DS.OID UserOID { get; set; }

			/// <summary>
			/// Returns a string representation of the item.
			/// </summary>
			/// <returns>The text item.</returns>
			public override string ToString()
			{
				// The combo box shows each item through ToString.
				return Text;
			}
		}
	}
}
