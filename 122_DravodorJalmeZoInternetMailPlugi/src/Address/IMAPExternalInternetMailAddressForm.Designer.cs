namespace Dravodor.JalmeZo.InternetMail.Plugin.Address
{
    partial class IMAPExternalInternetMailAddressForm
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IMAPExternalInternetMailAddressForm));
            this._GroupBoxUserInfo = new System.Windows.Forms.GroupBox();
            this._AddressTextBox = new System.Windows.Forms.TextBox();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this._LabelAddress = new System.Windows.Forms.Label();
            this._LabelName = new System.Windows.Forms.Label();
            this._GroupBoxServerInfo = new System.Windows.Forms.GroupBox();
            this._OutgoingMailServerTextBox = new System.Windows.Forms.TextBox();
            this._IncomingMailServerTextBox = new System.Windows.Forms.TextBox();
            this._LabelOutgoingMailServer = new System.Windows.Forms.Label();
            this._LabelIncomingMailServer = new System.Windows.Forms.Label();
            this._GroupBoxLogonInfo = new System.Windows.Forms.GroupBox();
            this._PasswordTextBox = new System.Windows.Forms.TextBox();
            this._UserNameTextBox = new System.Windows.Forms.TextBox();
            this._LabelUserName = new System.Windows.Forms.Label();
            this._LabelPassword = new System.Windows.Forms.Label();
            this._GroupBoxTestAccount = new System.Windows.Forms.GroupBox();
            this._CopyErrorButton = new System.Windows.Forms.Button();
            this._StatusLabel = new System.Windows.Forms.Label();
            this._StatusPictureBox = new System.Windows.Forms.PictureBox();
            this._TestButton = new System.Windows.Forms.Button();
            this._LabelTestInfo = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PanelUserInfo = new System.Windows.Forms.Panel();
            this._PanelServerInfo = new System.Windows.Forms.Panel();
            this._PanelLogonInfo = new System.Windows.Forms.Panel();
            this._PanelTestAccount = new System.Windows.Forms.Panel();
            this._WarningProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._GroupBoxUserInfo.SuspendLayout();
            this._GroupBoxServerInfo.SuspendLayout();
            this._GroupBoxLogonInfo.SuspendLayout();
            this._GroupBoxTestAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._StatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this._TableLayoutPanel.SuspendLayout();
            this._PanelUserInfo.SuspendLayout();
            this._PanelServerInfo.SuspendLayout();
            this._PanelLogonInfo.SuspendLayout();
            this._PanelTestAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._WarningProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBoxUserInfo
            // 
            resources.ApplyResources(this._GroupBoxUserInfo, "_GroupBoxUserInfo");
            this._GroupBoxUserInfo.Controls.Add(this._AddressTextBox);
            this._GroupBoxUserInfo.Controls.Add(this._NameTextBox);
            this._GroupBoxUserInfo.Controls.Add(this._LabelAddress);
            this._GroupBoxUserInfo.Controls.Add(this._LabelName);
            this._ErrorProvider.SetError(this._GroupBoxUserInfo, resources.GetString("_GroupBoxUserInfo.Error"));
            this._WarningProvider.SetError(this._GroupBoxUserInfo, resources.GetString("_GroupBoxUserInfo.Error1"));
            this._WarningProvider.SetIconAlignment(this._GroupBoxUserInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBoxUserInfo.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._GroupBoxUserInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBoxUserInfo.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._GroupBoxUserInfo, ((int)(resources.GetObject("_GroupBoxUserInfo.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._GroupBoxUserInfo, ((int)(resources.GetObject("_GroupBoxUserInfo.IconPadding1"))));
            this._GroupBoxUserInfo.Name = "_GroupBoxUserInfo";
            this._GroupBoxUserInfo.TabStop = false;
            this.toolTip1.SetToolTip(this._GroupBoxUserInfo, resources.GetString("_GroupBoxUserInfo.ToolTip"));
            // 
            // _AddressTextBox
            // 
            resources.ApplyResources(this._AddressTextBox, "_AddressTextBox");
            this._WarningProvider.SetError(this._AddressTextBox, resources.GetString("_AddressTextBox.Error"));
            this._ErrorProvider.SetError(this._AddressTextBox, resources.GetString("_AddressTextBox.Error1"));
            this._WarningProvider.SetIconAlignment(this._AddressTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_AddressTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._AddressTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_AddressTextBox.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._AddressTextBox, ((int)(resources.GetObject("_AddressTextBox.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._AddressTextBox, ((int)(resources.GetObject("_AddressTextBox.IconPadding1"))));
            this._AddressTextBox.Name = "_AddressTextBox";
            this.toolTip1.SetToolTip(this._AddressTextBox, resources.GetString("_AddressTextBox.ToolTip"));
            this._AddressTextBox.TextChanged += new System.EventHandler(this._AddressTextBox_TextChanged);
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._WarningProvider.SetError(this._NameTextBox, resources.GetString("_NameTextBox.Error"));
            this._ErrorProvider.SetError(this._NameTextBox, resources.GetString("_NameTextBox.Error1"));
            this._WarningProvider.SetIconAlignment(this._NameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_NameTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._NameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_NameTextBox.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._NameTextBox, ((int)(resources.GetObject("_NameTextBox.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._NameTextBox, ((int)(resources.GetObject("_NameTextBox.IconPadding1"))));
            this._NameTextBox.Name = "_NameTextBox";
            this.toolTip1.SetToolTip(this._NameTextBox, resources.GetString("_NameTextBox.ToolTip"));
            this._NameTextBox.TextChanged += new System.EventHandler(this._NameTextBox_TextChanged);
            // 
            // _LabelAddress
            // 
            resources.ApplyResources(this._LabelAddress, "_LabelAddress");
            this._WarningProvider.SetError(this._LabelAddress, resources.GetString("_LabelAddress.Error"));
            this._ErrorProvider.SetError(this._LabelAddress, resources.GetString("_LabelAddress.Error1"));
            this._ErrorProvider.SetIconAlignment(this._LabelAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelAddress.IconAlignment"))));
            this._WarningProvider.SetIconAlignment(this._LabelAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelAddress.IconAlignment1"))));
            this._WarningProvider.SetIconPadding(this._LabelAddress, ((int)(resources.GetObject("_LabelAddress.IconPadding"))));
            this._ErrorProvider.SetIconPadding(this._LabelAddress, ((int)(resources.GetObject("_LabelAddress.IconPadding1"))));
            this._LabelAddress.Name = "_LabelAddress";
            this.toolTip1.SetToolTip(this._LabelAddress, resources.GetString("_LabelAddress.ToolTip"));
            // 
            // _LabelName
            // 
            resources.ApplyResources(this._LabelName, "_LabelName");
            this._WarningProvider.SetError(this._LabelName, resources.GetString("_LabelName.Error"));
            this._ErrorProvider.SetError(this._LabelName, resources.GetString("_LabelName.Error1"));
            this._ErrorProvider.SetIconAlignment(this._LabelName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelName.IconAlignment"))));
            this._WarningProvider.SetIconAlignment(this._LabelName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelName.IconAlignment1"))));
            this._WarningProvider.SetIconPadding(this._LabelName, ((int)(resources.GetObject("_LabelName.IconPadding"))));
            this._ErrorProvider.SetIconPadding(this._LabelName, ((int)(resources.GetObject("_LabelName.IconPadding1"))));
            this._LabelName.Name = "_LabelName";
            this.toolTip1.SetToolTip(this._LabelName, resources.GetString("_LabelName.ToolTip"));
            // 
            // _GroupBoxServerInfo
            // 
            resources.ApplyResources(this._GroupBoxServerInfo, "_GroupBoxServerInfo");
            this._GroupBoxServerInfo.Controls.Add(this._OutgoingMailServerTextBox);
            this._GroupBoxServerInfo.Controls.Add(this._IncomingMailServerTextBox);
            this._GroupBoxServerInfo.Controls.Add(this._LabelOutgoingMailServer);
            this._GroupBoxServerInfo.Controls.Add(this._LabelIncomingMailServer);
            this._ErrorProvider.SetError(this._GroupBoxServerInfo, resources.GetString("_GroupBoxServerInfo.Error"));
            this._WarningProvider.SetError(this._GroupBoxServerInfo, resources.GetString("_GroupBoxServerInfo.Error1"));
            this._WarningProvider.SetIconAlignment(this._GroupBoxServerInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBoxServerInfo.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._GroupBoxServerInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBoxServerInfo.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._GroupBoxServerInfo, ((int)(resources.GetObject("_GroupBoxServerInfo.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._GroupBoxServerInfo, ((int)(resources.GetObject("_GroupBoxServerInfo.IconPadding1"))));
            this._GroupBoxServerInfo.Name = "_GroupBoxServerInfo";
            this._GroupBoxServerInfo.TabStop = false;
            this.toolTip1.SetToolTip(this._GroupBoxServerInfo, resources.GetString("_GroupBoxServerInfo.ToolTip"));
            // 
            // _OutgoingMailServerTextBox
            // 
            resources.ApplyResources(this._OutgoingMailServerTextBox, "_OutgoingMailServerTextBox");
            this._WarningProvider.SetError(this._OutgoingMailServerTextBox, resources.GetString("_OutgoingMailServerTextBox.Error"));
            this._ErrorProvider.SetError(this._OutgoingMailServerTextBox, resources.GetString("_OutgoingMailServerTextBox.Error1"));
            this._WarningProvider.SetIconAlignment(this._OutgoingMailServerTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_OutgoingMailServerTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._OutgoingMailServerTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_OutgoingMailServerTextBox.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._OutgoingMailServerTextBox, ((int)(resources.GetObject("_OutgoingMailServerTextBox.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._OutgoingMailServerTextBox, ((int)(resources.GetObject("_OutgoingMailServerTextBox.IconPadding1"))));
            this._OutgoingMailServerTextBox.Name = "_OutgoingMailServerTextBox";
            this.toolTip1.SetToolTip(this._OutgoingMailServerTextBox, resources.GetString("_OutgoingMailServerTextBox.ToolTip"));
            this._OutgoingMailServerTextBox.TextChanged += new System.EventHandler(this._OutgoingMailServerTextBox_TextChanged);
            this._OutgoingMailServerTextBox.Enter += new System.EventHandler(this._OutgoingMailServerTextBox_Enter);
            // 
            // _IncomingMailServerTextBox
            // 
            resources.ApplyResources(this._IncomingMailServerTextBox, "_IncomingMailServerTextBox");
            this._WarningProvider.SetError(this._IncomingMailServerTextBox, resources.GetString("_IncomingMailServerTextBox.Error"));
            this._ErrorProvider.SetError(this._IncomingMailServerTextBox, resources.GetString("_IncomingMailServerTextBox.Error1"));
            this._WarningProvider.SetIconAlignment(this._IncomingMailServerTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_IncomingMailServerTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._IncomingMailServerTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_IncomingMailServerTextBox.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._IncomingMailServerTextBox, ((int)(resources.GetObject("_IncomingMailServerTextBox.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._IncomingMailServerTextBox, ((int)(resources.GetObject("_IncomingMailServerTextBox.IconPadding1"))));
            this._IncomingMailServerTextBox.Name = "_IncomingMailServerTextBox";
            this.toolTip1.SetToolTip(this._IncomingMailServerTextBox, resources.GetString("_IncomingMailServerTextBox.ToolTip"));
            this._IncomingMailServerTextBox.TextChanged += new System.EventHandler(this._IncomingMailServerTextBox_TextChanged);
            // 
            // _LabelOutgoingMailServer
            // 
            resources.ApplyResources(this._LabelOutgoingMailServer, "_LabelOutgoingMailServer");
            this._WarningProvider.SetError(this._LabelOutgoingMailServer, resources.GetString("_LabelOutgoingMailServer.Error"));
            this._ErrorProvider.SetError(this._LabelOutgoingMailServer, resources.GetString("_LabelOutgoingMailServer.Error1"));
            this._ErrorProvider.SetIconAlignment(this._LabelOutgoingMailServer, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelOutgoingMailServer.IconAlignment"))));
            this._WarningProvider.SetIconAlignment(this._LabelOutgoingMailServer, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelOutgoingMailServer.IconAlignment1"))));
            this._WarningProvider.SetIconPadding(this._LabelOutgoingMailServer, ((int)(resources.GetObject("_LabelOutgoingMailServer.IconPadding"))));
            this._ErrorProvider.SetIconPadding(this._LabelOutgoingMailServer, ((int)(resources.GetObject("_LabelOutgoingMailServer.IconPadding1"))));
            this._LabelOutgoingMailServer.Name = "_LabelOutgoingMailServer";
            this.toolTip1.SetToolTip(this._LabelOutgoingMailServer, resources.GetString("_LabelOutgoingMailServer.ToolTip"));
            // 
            // _LabelIncomingMailServer
            // 
            resources.ApplyResources(this._LabelIncomingMailServer, "_LabelIncomingMailServer");
            this._WarningProvider.SetError(this._LabelIncomingMailServer, resources.GetString("_LabelIncomingMailServer.Error"));
            this._ErrorProvider.SetError(this._LabelIncomingMailServer, resources.GetString("_LabelIncomingMailServer.Error1"));
            this._ErrorProvider.SetIconAlignment(this._LabelIncomingMailServer, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelIncomingMailServer.IconAlignment"))));
            this._WarningProvider.SetIconAlignment(this._LabelIncomingMailServer, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelIncomingMailServer.IconAlignment1"))));
            this._WarningProvider.SetIconPadding(this._LabelIncomingMailServer, ((int)(resources.GetObject("_LabelIncomingMailServer.IconPadding"))));
            this._ErrorProvider.SetIconPadding(this._LabelIncomingMailServer, ((int)(resources.GetObject("_LabelIncomingMailServer.IconPadding1"))));
            this._LabelIncomingMailServer.Name = "_LabelIncomingMailServer";
            this.toolTip1.SetToolTip(this._LabelIncomingMailServer, resources.GetString("_LabelIncomingMailServer.ToolTip"));
            // 
            // _GroupBoxLogonInfo
            // 
            resources.ApplyResources(this._GroupBoxLogonInfo, "_GroupBoxLogonInfo");
            this._GroupBoxLogonInfo.Controls.Add(this._PasswordTextBox);
            this._GroupBoxLogonInfo.Controls.Add(this._UserNameTextBox);
            this._GroupBoxLogonInfo.Controls.Add(this._LabelUserName);
            this._GroupBoxLogonInfo.Controls.Add(this._LabelPassword);
            this._ErrorProvider.SetError(this._GroupBoxLogonInfo, resources.GetString("_GroupBoxLogonInfo.Error"));
            this._WarningProvider.SetError(this._GroupBoxLogonInfo, resources.GetString("_GroupBoxLogonInfo.Error1"));
            this._WarningProvider.SetIconAlignment(this._GroupBoxLogonInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBoxLogonInfo.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._GroupBoxLogonInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBoxLogonInfo.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._GroupBoxLogonInfo, ((int)(resources.GetObject("_GroupBoxLogonInfo.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._GroupBoxLogonInfo, ((int)(resources.GetObject("_GroupBoxLogonInfo.IconPadding1"))));
            this._GroupBoxLogonInfo.Name = "_GroupBoxLogonInfo";
            this._GroupBoxLogonInfo.TabStop = false;
            this.toolTip1.SetToolTip(this._GroupBoxLogonInfo, resources.GetString("_GroupBoxLogonInfo.ToolTip"));
            // 
            // _PasswordTextBox
            // 
            resources.ApplyResources(this._PasswordTextBox, "_PasswordTextBox");
            this._WarningProvider.SetError(this._PasswordTextBox, resources.GetString("_PasswordTextBox.Error"));
            this._ErrorProvider.SetError(this._PasswordTextBox, resources.GetString("_PasswordTextBox.Error1"));
            this._WarningProvider.SetIconAlignment(this._PasswordTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PasswordTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._PasswordTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PasswordTextBox.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._PasswordTextBox, ((int)(resources.GetObject("_PasswordTextBox.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._PasswordTextBox, ((int)(resources.GetObject("_PasswordTextBox.IconPadding1"))));
            this._PasswordTextBox.Name = "_PasswordTextBox";
            this.toolTip1.SetToolTip(this._PasswordTextBox, resources.GetString("_PasswordTextBox.ToolTip"));
            this._PasswordTextBox.UseSystemPasswordChar = true;
            this._PasswordTextBox.TextChanged += new System.EventHandler(this._PasswordTextBox_TextChanged);
            // 
            // _UserNameTextBox
            // 
            resources.ApplyResources(this._UserNameTextBox, "_UserNameTextBox");
            this._WarningProvider.SetError(this._UserNameTextBox, resources.GetString("_UserNameTextBox.Error"));
            this._ErrorProvider.SetError(this._UserNameTextBox, resources.GetString("_UserNameTextBox.Error1"));
            this._WarningProvider.SetIconAlignment(this._UserNameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_UserNameTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._UserNameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_UserNameTextBox.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._UserNameTextBox, ((int)(resources.GetObject("_UserNameTextBox.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._UserNameTextBox, ((int)(resources.GetObject("_UserNameTextBox.IconPadding1"))));
            this._UserNameTextBox.Name = "_UserNameTextBox";
            this.toolTip1.SetToolTip(this._UserNameTextBox, resources.GetString("_UserNameTextBox.ToolTip"));
            this._UserNameTextBox.TextChanged += new System.EventHandler(this._UserNameTextBox_TextChanged);
            // 
            // _LabelUserName
            // 
            resources.ApplyResources(this._LabelUserName, "_LabelUserName");
            this._WarningProvider.SetError(this._LabelUserName, resources.GetString("_LabelUserName.Error"));
            this._ErrorProvider.SetError(this._LabelUserName, resources.GetString("_LabelUserName.Error1"));
            this._ErrorProvider.SetIconAlignment(this._LabelUserName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelUserName.IconAlignment"))));
            this._WarningProvider.SetIconAlignment(this._LabelUserName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelUserName.IconAlignment1"))));
            this._WarningProvider.SetIconPadding(this._LabelUserName, ((int)(resources.GetObject("_LabelUserName.IconPadding"))));
            this._ErrorProvider.SetIconPadding(this._LabelUserName, ((int)(resources.GetObject("_LabelUserName.IconPadding1"))));
            this._LabelUserName.Name = "_LabelUserName";
            this.toolTip1.SetToolTip(this._LabelUserName, resources.GetString("_LabelUserName.ToolTip"));
            // 
            // _LabelPassword
            // 
            resources.ApplyResources(this._LabelPassword, "_LabelPassword");
            this._WarningProvider.SetError(this._LabelPassword, resources.GetString("_LabelPassword.Error"));
            this._ErrorProvider.SetError(this._LabelPassword, resources.GetString("_LabelPassword.Error1"));
            this._ErrorProvider.SetIconAlignment(this._LabelPassword, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelPassword.IconAlignment"))));
            this._WarningProvider.SetIconAlignment(this._LabelPassword, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelPassword.IconAlignment1"))));
            this._WarningProvider.SetIconPadding(this._LabelPassword, ((int)(resources.GetObject("_LabelPassword.IconPadding"))));
            this._ErrorProvider.SetIconPadding(this._LabelPassword, ((int)(resources.GetObject("_LabelPassword.IconPadding1"))));
            this._LabelPassword.Name = "_LabelPassword";
            this.toolTip1.SetToolTip(this._LabelPassword, resources.GetString("_LabelPassword.ToolTip"));
            // 
            // _GroupBoxTestAccount
            // 
            resources.ApplyResources(this._GroupBoxTestAccount, "_GroupBoxTestAccount");
            this._GroupBoxTestAccount.Controls.Add(this._CopyErrorButton);
            this._GroupBoxTestAccount.Controls.Add(this._StatusLabel);
            this._GroupBoxTestAccount.Controls.Add(this._StatusPictureBox);
            this._GroupBoxTestAccount.Controls.Add(this._TestButton);
            this._GroupBoxTestAccount.Controls.Add(this._LabelTestInfo);
            this._ErrorProvider.SetError(this._GroupBoxTestAccount, resources.GetString("_GroupBoxTestAccount.Error"));
            this._WarningProvider.SetError(this._GroupBoxTestAccount, resources.GetString("_GroupBoxTestAccount.Error1"));
            this._WarningProvider.SetIconAlignment(this._GroupBoxTestAccount, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBoxTestAccount.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._GroupBoxTestAccount, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBoxTestAccount.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._GroupBoxTestAccount, ((int)(resources.GetObject("_GroupBoxTestAccount.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._GroupBoxTestAccount, ((int)(resources.GetObject("_GroupBoxTestAccount.IconPadding1"))));
            this._GroupBoxTestAccount.Name = "_GroupBoxTestAccount";
            this._GroupBoxTestAccount.TabStop = false;
            this.toolTip1.SetToolTip(this._GroupBoxTestAccount, resources.GetString("_GroupBoxTestAccount.ToolTip"));
            // 
            // _CopyErrorButton
            // 
            resources.ApplyResources(this._CopyErrorButton, "_CopyErrorButton");
            this._ErrorProvider.SetError(this._CopyErrorButton, resources.GetString("_CopyErrorButton.Error"));
            this._WarningProvider.SetError(this._CopyErrorButton, resources.GetString("_CopyErrorButton.Error1"));
            this._ErrorProvider.SetIconAlignment(this._CopyErrorButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CopyErrorButton.IconAlignment"))));
            this._WarningProvider.SetIconAlignment(this._CopyErrorButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CopyErrorButton.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._CopyErrorButton, ((int)(resources.GetObject("_CopyErrorButton.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._CopyErrorButton, ((int)(resources.GetObject("_CopyErrorButton.IconPadding1"))));
            this._CopyErrorButton.Name = "_CopyErrorButton";
            this.toolTip1.SetToolTip(this._CopyErrorButton, resources.GetString("_CopyErrorButton.ToolTip"));
            this._CopyErrorButton.UseVisualStyleBackColor = true;
            this._CopyErrorButton.Click += new System.EventHandler(this._CopyErrorButton_Click);
            // 
            // _StatusLabel
            // 
            resources.ApplyResources(this._StatusLabel, "_StatusLabel");
            this._WarningProvider.SetError(this._StatusLabel, resources.GetString("_StatusLabel.Error"));
            this._ErrorProvider.SetError(this._StatusLabel, resources.GetString("_StatusLabel.Error1"));
            this._StatusLabel.ForeColor = System.Drawing.Color.Red;
            this._ErrorProvider.SetIconAlignment(this._StatusLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_StatusLabel.IconAlignment"))));
            this._WarningProvider.SetIconAlignment(this._StatusLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_StatusLabel.IconAlignment1"))));
            this._WarningProvider.SetIconPadding(this._StatusLabel, ((int)(resources.GetObject("_StatusLabel.IconPadding"))));
            this._ErrorProvider.SetIconPadding(this._StatusLabel, ((int)(resources.GetObject("_StatusLabel.IconPadding1"))));
            this._StatusLabel.Name = "_StatusLabel";
            this.toolTip1.SetToolTip(this._StatusLabel, resources.GetString("_StatusLabel.ToolTip"));
            // 
            // _StatusPictureBox
            // 
            resources.ApplyResources(this._StatusPictureBox, "_StatusPictureBox");
            this._WarningProvider.SetError(this._StatusPictureBox, resources.GetString("_StatusPictureBox.Error"));
            this._ErrorProvider.SetError(this._StatusPictureBox, resources.GetString("_StatusPictureBox.Error1"));
            this._ErrorProvider.SetIconAlignment(this._StatusPictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_StatusPictureBox.IconAlignment"))));
            this._WarningProvider.SetIconAlignment(this._StatusPictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_StatusPictureBox.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._StatusPictureBox, ((int)(resources.GetObject("_StatusPictureBox.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._StatusPictureBox, ((int)(resources.GetObject("_StatusPictureBox.IconPadding1"))));
            this._StatusPictureBox.Image = global::Dravodor.JalmeZo.InternetMail.Plugin.Resource.test_ok;
            this._StatusPictureBox.Name = "_StatusPictureBox";
            this._StatusPictureBox.TabStop = false;
            this.toolTip1.SetToolTip(this._StatusPictureBox, resources.GetString("_StatusPictureBox.ToolTip"));
            // 
            // _TestButton
            // 
            resources.ApplyResources(this._TestButton, "_TestButton");
            this._ErrorProvider.SetError(this._TestButton, resources.GetString("_TestButton.Error"));
            this._WarningProvider.SetError(this._TestButton, resources.GetString("_TestButton.Error1"));
            this._ErrorProvider.SetIconAlignment(this._TestButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TestButton.IconAlignment"))));
            this._WarningProvider.SetIconAlignment(this._TestButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TestButton.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._TestButton, ((int)(resources.GetObject("_TestButton.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._TestButton, ((int)(resources.GetObject("_TestButton.IconPadding1"))));
            this._TestButton.Name = "_TestButton";
            this.toolTip1.SetToolTip(this._TestButton, resources.GetString("_TestButton.ToolTip"));
            this._TestButton.UseVisualStyleBackColor = true;
            this._TestButton.Click += new System.EventHandler(this._TestButton_Click);
            // 
            // _LabelTestInfo
            // 
            resources.ApplyResources(this._LabelTestInfo, "_LabelTestInfo");
            this._WarningProvider.SetError(this._LabelTestInfo, resources.GetString("_LabelTestInfo.Error"));
            this._ErrorProvider.SetError(this._LabelTestInfo, resources.GetString("_LabelTestInfo.Error1"));
            this._ErrorProvider.SetIconAlignment(this._LabelTestInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelTestInfo.IconAlignment"))));
            this._WarningProvider.SetIconAlignment(this._LabelTestInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelTestInfo.IconAlignment1"))));
            this._WarningProvider.SetIconPadding(this._LabelTestInfo, ((int)(resources.GetObject("_LabelTestInfo.IconPadding"))));
            this._ErrorProvider.SetIconPadding(this._LabelTestInfo, ((int)(resources.GetObject("_LabelTestInfo.IconPadding1"))));
            this._LabelTestInfo.Name = "_LabelTestInfo";
            this.toolTip1.SetToolTip(this._LabelTestInfo, resources.GetString("_LabelTestInfo.ToolTip"));
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // _TableLayoutPanel
            // 
            resources.ApplyResources(this._TableLayoutPanel, "_TableLayoutPanel");
            this._TableLayoutPanel.Controls.Add(this._PanelUserInfo, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._PanelServerInfo, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._PanelLogonInfo, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._PanelTestAccount, 0, 3);
            this._ErrorProvider.SetError(this._TableLayoutPanel, resources.GetString("_TableLayoutPanel.Error"));
            this._WarningProvider.SetError(this._TableLayoutPanel, resources.GetString("_TableLayoutPanel.Error1"));
            this._WarningProvider.SetIconAlignment(this._TableLayoutPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TableLayoutPanel.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._TableLayoutPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TableLayoutPanel.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._TableLayoutPanel, ((int)(resources.GetObject("_TableLayoutPanel.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._TableLayoutPanel, ((int)(resources.GetObject("_TableLayoutPanel.IconPadding1"))));
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this.toolTip1.SetToolTip(this._TableLayoutPanel, resources.GetString("_TableLayoutPanel.ToolTip"));
            // 
            // _PanelUserInfo
            // 
            resources.ApplyResources(this._PanelUserInfo, "_PanelUserInfo");
            this._PanelUserInfo.Controls.Add(this._GroupBoxUserInfo);
            this._ErrorProvider.SetError(this._PanelUserInfo, resources.GetString("_PanelUserInfo.Error"));
            this._WarningProvider.SetError(this._PanelUserInfo, resources.GetString("_PanelUserInfo.Error1"));
            this._WarningProvider.SetIconAlignment(this._PanelUserInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PanelUserInfo.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._PanelUserInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PanelUserInfo.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._PanelUserInfo, ((int)(resources.GetObject("_PanelUserInfo.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._PanelUserInfo, ((int)(resources.GetObject("_PanelUserInfo.IconPadding1"))));
            this._PanelUserInfo.Name = "_PanelUserInfo";
            this.toolTip1.SetToolTip(this._PanelUserInfo, resources.GetString("_PanelUserInfo.ToolTip"));
            // 
            // _PanelServerInfo
            // 
            resources.ApplyResources(this._PanelServerInfo, "_PanelServerInfo");
            this._PanelServerInfo.Controls.Add(this._GroupBoxServerInfo);
            this._ErrorProvider.SetError(this._PanelServerInfo, resources.GetString("_PanelServerInfo.Error"));
            this._WarningProvider.SetError(this._PanelServerInfo, resources.GetString("_PanelServerInfo.Error1"));
            this._WarningProvider.SetIconAlignment(this._PanelServerInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PanelServerInfo.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._PanelServerInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PanelServerInfo.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._PanelServerInfo, ((int)(resources.GetObject("_PanelServerInfo.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._PanelServerInfo, ((int)(resources.GetObject("_PanelServerInfo.IconPadding1"))));
            this._PanelServerInfo.Name = "_PanelServerInfo";
            this.toolTip1.SetToolTip(this._PanelServerInfo, resources.GetString("_PanelServerInfo.ToolTip"));
            // 
            // _PanelLogonInfo
            // 
            resources.ApplyResources(this._PanelLogonInfo, "_PanelLogonInfo");
            this._PanelLogonInfo.Controls.Add(this._GroupBoxLogonInfo);
            this._ErrorProvider.SetError(this._PanelLogonInfo, resources.GetString("_PanelLogonInfo.Error"));
            this._WarningProvider.SetError(this._PanelLogonInfo, resources.GetString("_PanelLogonInfo.Error1"));
            this._WarningProvider.SetIconAlignment(this._PanelLogonInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PanelLogonInfo.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._PanelLogonInfo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PanelLogonInfo.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._PanelLogonInfo, ((int)(resources.GetObject("_PanelLogonInfo.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._PanelLogonInfo, ((int)(resources.GetObject("_PanelLogonInfo.IconPadding1"))));
            this._PanelLogonInfo.Name = "_PanelLogonInfo";
            this.toolTip1.SetToolTip(this._PanelLogonInfo, resources.GetString("_PanelLogonInfo.ToolTip"));
            // 
            // _PanelTestAccount
            // 
            resources.ApplyResources(this._PanelTestAccount, "_PanelTestAccount");
            this._PanelTestAccount.Controls.Add(this._GroupBoxTestAccount);
            this._ErrorProvider.SetError(this._PanelTestAccount, resources.GetString("_PanelTestAccount.Error"));
            this._WarningProvider.SetError(this._PanelTestAccount, resources.GetString("_PanelTestAccount.Error1"));
            this._WarningProvider.SetIconAlignment(this._PanelTestAccount, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PanelTestAccount.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this._PanelTestAccount, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PanelTestAccount.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this._PanelTestAccount, ((int)(resources.GetObject("_PanelTestAccount.IconPadding"))));
            this._WarningProvider.SetIconPadding(this._PanelTestAccount, ((int)(resources.GetObject("_PanelTestAccount.IconPadding1"))));
            this._PanelTestAccount.Name = "_PanelTestAccount";
            this.toolTip1.SetToolTip(this._PanelTestAccount, resources.GetString("_PanelTestAccount.ToolTip"));
            // 
            // _WarningProvider
            // 
            this._WarningProvider.ContainerControl = this;
            resources.ApplyResources(this._WarningProvider, "_WarningProvider");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TableLayoutPanel);
            this._WarningProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error1"));
            this._WarningProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment1"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this._WarningProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding1"))));
            this.MinimumSize = new System.Drawing.Size(744, 517);
            this.Name = "IMAPExternalInternetMailAddressForm";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this._GroupBoxUserInfo.ResumeLayout(false);
            this._GroupBoxUserInfo.PerformLayout();
            this._GroupBoxServerInfo.ResumeLayout(false);
            this._GroupBoxServerInfo.PerformLayout();
            this._GroupBoxLogonInfo.ResumeLayout(false);
            this._GroupBoxLogonInfo.PerformLayout();
            this._GroupBoxTestAccount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._StatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this._TableLayoutPanel.ResumeLayout(false);
            this._PanelUserInfo.ResumeLayout(false);
            this._PanelServerInfo.ResumeLayout(false);
            this._PanelLogonInfo.ResumeLayout(false);
            this._PanelTestAccount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._WarningProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _GroupBoxUserInfo;
        private System.Windows.Forms.Label _LabelName;
        private System.Windows.Forms.Label _LabelAddress;
        private System.Windows.Forms.TextBox _AddressTextBox;
        private System.Windows.Forms.TextBox _NameTextBox;
        private System.Windows.Forms.GroupBox _GroupBoxServerInfo;
        private System.Windows.Forms.Label _LabelOutgoingMailServer;
        private System.Windows.Forms.Label _LabelIncomingMailServer;
        private System.Windows.Forms.TextBox _OutgoingMailServerTextBox;
        private System.Windows.Forms.TextBox _IncomingMailServerTextBox;
        private System.Windows.Forms.GroupBox _GroupBoxLogonInfo;
        private System.Windows.Forms.TextBox _PasswordTextBox;
        private System.Windows.Forms.TextBox _UserNameTextBox;
        private System.Windows.Forms.Label _LabelUserName;
        private System.Windows.Forms.Label _LabelPassword;
        private System.Windows.Forms.GroupBox _GroupBoxTestAccount;
        private System.Windows.Forms.Label _LabelTestInfo;
        private System.Windows.Forms.Button _TestButton;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.PictureBox _StatusPictureBox;
        private System.Windows.Forms.Label _StatusLabel;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Panel _PanelUserInfo;
        private System.Windows.Forms.Panel _PanelServerInfo;
        private System.Windows.Forms.Panel _PanelLogonInfo;
        private System.Windows.Forms.Panel _PanelTestAccount;
        private System.Windows.Forms.ErrorProvider _WarningProvider;
        private System.Windows.Forms.Button _CopyErrorButton;
        private System.Windows.Forms.ToolTip toolTip1;

    }
}
