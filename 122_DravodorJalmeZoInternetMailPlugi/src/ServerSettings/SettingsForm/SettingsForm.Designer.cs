namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm
{
  partial class SettingsForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
      this._EnabledCheckBox = new System.Windows.Forms.CheckBox();
      this._AlternatePathServiceFolderLabel = new System.Windows.Forms.Label();
      this._AlternatePathServiceFolderTextBox = new System.Windows.Forms.TextBox();
      this._TypeLoggingProtocolLabel = new System.Windows.Forms.Label();
      this._TypeLoggingProtocolComboBox = new System.Windows.Forms.ComboBox();
      this._LoggingMessageBodyCheckBox = new System.Windows.Forms.CheckBox();
      this._MessagesGroupBox = new System.Windows.Forms.GroupBox();
      this._UploadOnlyUnreadMessagesCheckBox = new System.Windows.Forms.CheckBox();
      this._CheckBoxDekegatedSending = new System.Windows.Forms.CheckBox();
      this._PictureBox = new System.Windows.Forms.PictureBox();
      this._GeneralSettingsGroupBox = new System.Windows.Forms.GroupBox();
      this.button1 = new System.Windows.Forms.Button();
      this._LoggingGroupBox = new System.Windows.Forms.GroupBox();
      this._CheckBoxDoNotSaveCopiesOfMessages = new System.Windows.Forms.CheckBox();
      this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this._MainPnel = new System.Windows.Forms.Panel();
      this._Cancel_Button = new System.Windows.Forms.Button();
      this._OK_Button = new System.Windows.Forms.Button();
      this._MessagesGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
      this._GeneralSettingsGroupBox.SuspendLayout();
      this._LoggingGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
      this._MainPnel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _EnabledCheckBox
      // 
      resources.ApplyResources(this._EnabledCheckBox, "_EnabledCheckBox");
      this._ErrorProvider.SetError(this._EnabledCheckBox, resources.GetString("_EnabledCheckBox.Error"));
      this._ErrorProvider.SetIconAlignment(this._EnabledCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_EnabledCheckBox.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._EnabledCheckBox, ((int)(resources.GetObject("_EnabledCheckBox.IconPadding"))));
      this._EnabledCheckBox.Name = "_EnabledCheckBox";
      this._EnabledCheckBox.UseVisualStyleBackColor = true;
      // 
      // _AlternatePathServiceFolderLabel
      // 
      resources.ApplyResources(this._AlternatePathServiceFolderLabel, "_AlternatePathServiceFolderLabel");
      this._AlternatePathServiceFolderLabel.AutoEllipsis = true;
      this._ErrorProvider.SetError(this._AlternatePathServiceFolderLabel, resources.GetString("_AlternatePathServiceFolderLabel.Error"));
      this._ErrorProvider.SetIconAlignment(this._AlternatePathServiceFolderLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_AlternatePathServiceFolderLabel.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._AlternatePathServiceFolderLabel, ((int)(resources.GetObject("_AlternatePathServiceFolderLabel.IconPadding"))));
      this._AlternatePathServiceFolderLabel.Name = "_AlternatePathServiceFolderLabel";
      // 
      // _AlternatePathServiceFolderTextBox
      // 
      resources.ApplyResources(this._AlternatePathServiceFolderTextBox, "_AlternatePathServiceFolderTextBox");
      this._ErrorProvider.SetError(this._AlternatePathServiceFolderTextBox, resources.GetString("_AlternatePathServiceFolderTextBox.Error"));
      this._ErrorProvider.SetIconAlignment(this._AlternatePathServiceFolderTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_AlternatePathServiceFolderTextBox.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._AlternatePathServiceFolderTextBox, ((int)(resources.GetObject("_AlternatePathServiceFolderTextBox.IconPadding"))));
      this._AlternatePathServiceFolderTextBox.Name = "_AlternatePathServiceFolderTextBox";
      // 
      // _TypeLoggingProtocolLabel
      // 
      resources.ApplyResources(this._TypeLoggingProtocolLabel, "_TypeLoggingProtocolLabel");
      this._TypeLoggingProtocolLabel.AutoEllipsis = true;
      this._ErrorProvider.SetError(this._TypeLoggingProtocolLabel, resources.GetString("_TypeLoggingProtocolLabel.Error"));
      this._ErrorProvider.SetIconAlignment(this._TypeLoggingProtocolLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TypeLoggingProtocolLabel.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._TypeLoggingProtocolLabel, ((int)(resources.GetObject("_TypeLoggingProtocolLabel.IconPadding"))));
      this._TypeLoggingProtocolLabel.Name = "_TypeLoggingProtocolLabel";
      // 
      // _TypeLoggingProtocolComboBox
      // 
      resources.ApplyResources(this._TypeLoggingProtocolComboBox, "_TypeLoggingProtocolComboBox");
      this._TypeLoggingProtocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._ErrorProvider.SetError(this._TypeLoggingProtocolComboBox, resources.GetString("_TypeLoggingProtocolComboBox.Error"));
      this._TypeLoggingProtocolComboBox.FormattingEnabled = true;
      this._ErrorProvider.SetIconAlignment(this._TypeLoggingProtocolComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TypeLoggingProtocolComboBox.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._TypeLoggingProtocolComboBox, ((int)(resources.GetObject("_TypeLoggingProtocolComboBox.IconPadding"))));
      this._TypeLoggingProtocolComboBox.Name = "_TypeLoggingProtocolComboBox";
      // 
      // _LoggingMessageBodyCheckBox
      // 
      resources.ApplyResources(this._LoggingMessageBodyCheckBox, "_LoggingMessageBodyCheckBox");
      this._ErrorProvider.SetError(this._LoggingMessageBodyCheckBox, resources.GetString("_LoggingMessageBodyCheckBox.Error"));
      this._ErrorProvider.SetIconAlignment(this._LoggingMessageBodyCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LoggingMessageBodyCheckBox.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._LoggingMessageBodyCheckBox, ((int)(resources.GetObject("_LoggingMessageBodyCheckBox.IconPadding"))));
      this._LoggingMessageBodyCheckBox.Name = "_LoggingMessageBodyCheckBox";
      this._LoggingMessageBodyCheckBox.UseVisualStyleBackColor = true;
      // 
      // _MessagesGroupBox
      // 
      resources.ApplyResources(this._MessagesGroupBox, "_MessagesGroupBox");
      this._MessagesGroupBox.Controls.Add(this._UploadOnlyUnreadMessagesCheckBox);
      this._MessagesGroupBox.Controls.Add(this._CheckBoxDekegatedSending);
      this._ErrorProvider.SetError(this._MessagesGroupBox, resources.GetString("_MessagesGroupBox.Error"));
      this._ErrorProvider.SetIconAlignment(this._MessagesGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_MessagesGroupBox.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._MessagesGroupBox, ((int)(resources.GetObject("_MessagesGroupBox.IconPadding"))));
      this._MessagesGroupBox.Name = "_MessagesGroupBox";
      this._MessagesGroupBox.TabStop = false;
      // 
      // _UploadOnlyUnreadMessagesCheckBox
      // 
      resources.ApplyResources(this._UploadOnlyUnreadMessagesCheckBox, "_UploadOnlyUnreadMessagesCheckBox");
      this._ErrorProvider.SetError(this._UploadOnlyUnreadMessagesCheckBox, resources.GetString("_UploadOnlyUnreadMessagesCheckBox.Error"));
      this._ErrorProvider.SetIconAlignment(this._UploadOnlyUnreadMessagesCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_UploadOnlyUnreadMessagesCheckBox.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._UploadOnlyUnreadMessagesCheckBox, ((int)(resources.GetObject("_UploadOnlyUnreadMessagesCheckBox.IconPadding"))));
      this._UploadOnlyUnreadMessagesCheckBox.Name = "_UploadOnlyUnreadMessagesCheckBox";
      this._UploadOnlyUnreadMessagesCheckBox.UseVisualStyleBackColor = true;
      // 
      // _CheckBoxDekegatedSending
      // 
      resources.ApplyResources(this._CheckBoxDekegatedSending, "_CheckBoxDekegatedSending");
      this._ErrorProvider.SetError(this._CheckBoxDekegatedSending, resources.GetString("_CheckBoxDekegatedSending.Error"));
      this._ErrorProvider.SetIconAlignment(this._CheckBoxDekegatedSending, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBoxDekegatedSending.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._CheckBoxDekegatedSending, ((int)(resources.GetObject("_CheckBoxDekegatedSending.IconPadding"))));
      this._CheckBoxDekegatedSending.Name = "_CheckBoxDekegatedSending";
      this._CheckBoxDekegatedSending.UseVisualStyleBackColor = true;
      // 
      // _PictureBox
      // 
      resources.ApplyResources(this._PictureBox, "_PictureBox");
      this._ErrorProvider.SetError(this._PictureBox, resources.GetString("_PictureBox.Error"));
      this._ErrorProvider.SetIconAlignment(this._PictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PictureBox.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._PictureBox, ((int)(resources.GetObject("_PictureBox.IconPadding"))));
      this._PictureBox.Image = global::Dravodor.JalmeZo.InternetMail.Plugin.Resource.MailServerOn;
      this._PictureBox.Name = "_PictureBox";
      this._PictureBox.TabStop = false;
      // 
      // _GeneralSettingsGroupBox
      // 
      resources.ApplyResources(this._GeneralSettingsGroupBox, "_GeneralSettingsGroupBox");
      this._GeneralSettingsGroupBox.Controls.Add(this.button1);
      this._GeneralSettingsGroupBox.Controls.Add(this._AlternatePathServiceFolderTextBox);
      this._GeneralSettingsGroupBox.Controls.Add(this._AlternatePathServiceFolderLabel);
      this._ErrorProvider.SetError(this._GeneralSettingsGroupBox, resources.GetString("_GeneralSettingsGroupBox.Error"));
      this._ErrorProvider.SetIconAlignment(this._GeneralSettingsGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GeneralSettingsGroupBox.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._GeneralSettingsGroupBox, ((int)(resources.GetObject("_GeneralSettingsGroupBox.IconPadding"))));
      this._GeneralSettingsGroupBox.Name = "_GeneralSettingsGroupBox";
      this._GeneralSettingsGroupBox.TabStop = false;
      // 
      // button1
      // 
      resources.ApplyResources(this.button1, "button1");
      this._ErrorProvider.SetError(this.button1, resources.GetString("button1.Error"));
      this._ErrorProvider.SetIconAlignment(this.button1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("button1.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this.button1, ((int)(resources.GetObject("button1.IconPadding"))));
      this.button1.Name = "button1";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // _LoggingGroupBox
      // 
      resources.ApplyResources(this._LoggingGroupBox, "_LoggingGroupBox");
      this._LoggingGroupBox.Controls.Add(this._CheckBoxDoNotSaveCopiesOfMessages);
      this._LoggingGroupBox.Controls.Add(this._TypeLoggingProtocolComboBox);
      this._LoggingGroupBox.Controls.Add(this._TypeLoggingProtocolLabel);
      this._LoggingGroupBox.Controls.Add(this._LoggingMessageBodyCheckBox);
      this._ErrorProvider.SetError(this._LoggingGroupBox, resources.GetString("_LoggingGroupBox.Error"));
      this._ErrorProvider.SetIconAlignment(this._LoggingGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LoggingGroupBox.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._LoggingGroupBox, ((int)(resources.GetObject("_LoggingGroupBox.IconPadding"))));
      this._LoggingGroupBox.Name = "_LoggingGroupBox";
      this._LoggingGroupBox.TabStop = false;
      // 
      // _CheckBoxDoNotSaveCopiesOfMessages
      // 
      resources.ApplyResources(this._CheckBoxDoNotSaveCopiesOfMessages, "_CheckBoxDoNotSaveCopiesOfMessages");
      this._ErrorProvider.SetError(this._CheckBoxDoNotSaveCopiesOfMessages, resources.GetString("_CheckBoxDoNotSaveCopiesOfMessages.Error"));
      this._ErrorProvider.SetIconAlignment(this._CheckBoxDoNotSaveCopiesOfMessages, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBoxDoNotSaveCopiesOfMessages.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._CheckBoxDoNotSaveCopiesOfMessages, ((int)(resources.GetObject("_CheckBoxDoNotSaveCopiesOfMessages.IconPadding"))));
      this._CheckBoxDoNotSaveCopiesOfMessages.Name = "_CheckBoxDoNotSaveCopiesOfMessages";
      this._CheckBoxDoNotSaveCopiesOfMessages.UseVisualStyleBackColor = true;
      // 
      // _ErrorProvider
      // 
      this._ErrorProvider.ContainerControl = this;
      resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
      // 
      // _MainPnel
      // 
      resources.ApplyResources(this._MainPnel, "_MainPnel");
      this._MainPnel.Controls.Add(this._Cancel_Button);
      this._MainPnel.Controls.Add(this._OK_Button);
      this._MainPnel.Controls.Add(this._PictureBox);
      this._MainPnel.Controls.Add(this._EnabledCheckBox);
      this._MainPnel.Controls.Add(this._LoggingGroupBox);
      this._MainPnel.Controls.Add(this._MessagesGroupBox);
      this._MainPnel.Controls.Add(this._GeneralSettingsGroupBox);
      this._ErrorProvider.SetError(this._MainPnel, resources.GetString("_MainPnel.Error"));
      this._ErrorProvider.SetIconAlignment(this._MainPnel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_MainPnel.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._MainPnel, ((int)(resources.GetObject("_MainPnel.IconPadding"))));
      this._MainPnel.Name = "_MainPnel";
      // 
      // _Cancel_Button
      // 
      resources.ApplyResources(this._Cancel_Button, "_Cancel_Button");
      this._Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._ErrorProvider.SetError(this._Cancel_Button, resources.GetString("_Cancel_Button.Error"));
      this._ErrorProvider.SetIconAlignment(this._Cancel_Button, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Cancel_Button.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._Cancel_Button, ((int)(resources.GetObject("_Cancel_Button.IconPadding"))));
      this._Cancel_Button.Name = "_Cancel_Button";
      this._Cancel_Button.UseVisualStyleBackColor = true;
      // 
      // _OK_Button
      // 
      resources.ApplyResources(this._OK_Button, "_OK_Button");
      this._ErrorProvider.SetError(this._OK_Button, resources.GetString("_OK_Button.Error"));
      this._ErrorProvider.SetIconAlignment(this._OK_Button, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_OK_Button.IconAlignment"))));
      this._ErrorProvider.SetIconPadding(this._OK_Button, ((int)(resources.GetObject("_OK_Button.IconPadding"))));
      this._OK_Button.Name = "_OK_Button";
      this._OK_Button.UseVisualStyleBackColor = true;
      // 
      // SettingsForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._Cancel_Button;
      this.Controls.Add(this._MainPnel);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SettingsForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this._MessagesGroupBox.ResumeLayout(false);
      this._MessagesGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
      this._GeneralSettingsGroupBox.ResumeLayout(false);
      this._GeneralSettingsGroupBox.PerformLayout();
      this._LoggingGroupBox.ResumeLayout(false);
      this._LoggingGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
      this._MainPnel.ResumeLayout(false);
      this._MainPnel.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.CheckBox _EnabledCheckBox;
    private System.Windows.Forms.Label _AlternatePathServiceFolderLabel;
    private System.Windows.Forms.TextBox _AlternatePathServiceFolderTextBox;
    private System.Windows.Forms.Label _TypeLoggingProtocolLabel;
    private System.Windows.Forms.ComboBox _TypeLoggingProtocolComboBox;
    private System.Windows.Forms.CheckBox _LoggingMessageBodyCheckBox;
    private System.Windows.Forms.GroupBox _MessagesGroupBox;
    private System.Windows.Forms.PictureBox _PictureBox;
    private System.Windows.Forms.GroupBox _GeneralSettingsGroupBox;
    private System.Windows.Forms.GroupBox _LoggingGroupBox;
    private System.Windows.Forms.ErrorProvider _ErrorProvider;
    private System.Windows.Forms.CheckBox _CheckBoxDekegatedSending;
    private System.Windows.Forms.Panel _MainPnel;
    private System.Windows.Forms.Button _Cancel_Button;
    private System.Windows.Forms.Button _OK_Button;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.CheckBox _CheckBoxDoNotSaveCopiesOfMessages;
    private System.Windows.Forms.CheckBox _UploadOnlyUnreadMessagesCheckBox;
  }
}
