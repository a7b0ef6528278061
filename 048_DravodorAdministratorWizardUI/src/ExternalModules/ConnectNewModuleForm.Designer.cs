namespace Dravodor.AdministratorWizard.UI.ExternalModules
{
    partial class ConnectNewModuleForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectNewModuleForm));
            this._ChooseModuleLabel = new System.Windows.Forms.Label();
            this._ExternalModuleComboBox = new System.Windows.Forms.ComboBox();
            this._RunButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._DescriptionLabel = new System.Windows.Forms.Label();
            this._MoreInformationLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // _ChooseModuleLabel
            // 
            resources.ApplyResources(this._ChooseModuleLabel, "_ChooseModuleLabel");
            this._ChooseModuleLabel.Name = "_ChooseModuleLabel";
            // 
            // _ExternalModuleComboBox
            // 
            resources.ApplyResources(this._ExternalModuleComboBox, "_ExternalModuleComboBox");
            this._ExternalModuleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ExternalModuleComboBox.FormattingEnabled = true;
            this._ExternalModuleComboBox.Name = "_ExternalModuleComboBox";
            this._ExternalModuleComboBox.Sorted = true;
            this._ExternalModuleComboBox.SelectedIndexChanged += new System.EventHandler(this._ExternalModuleComboBox_SelectedIndexChanged);
            // 
            // _RunButton
            // 
            resources.ApplyResources(this._RunButton, "_RunButton");
            this._RunButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._RunButton.Name = "_RunButton";
            this._RunButton.UseVisualStyleBackColor = true;
            this._RunButton.Click += new System.EventHandler(this._RunButton_Click);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _DescriptionLabel
            // 
            resources.ApplyResources(this._DescriptionLabel, "_DescriptionLabel");
            this._DescriptionLabel.Name = "_DescriptionLabel";
            // 
            // _MoreInformationLinkLabel
            // 
            resources.ApplyResources(this._MoreInformationLinkLabel, "_MoreInformationLinkLabel");
            this._MoreInformationLinkLabel.Name = "_MoreInformationLinkLabel";
            this._MoreInformationLinkLabel.TabStop = true;
            this._MoreInformationLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._MoreInformationLinkLabel_LinkClicked);
            // 
            // ConnectNewModuleForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._MoreInformationLinkLabel);
            this.Controls.Add(this._DescriptionLabel);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._RunButton);
            this.Controls.Add(this._ExternalModuleComboBox);
            this.Controls.Add(this._ChooseModuleLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectNewModuleForm";
            this.Load += new System.EventHandler(this.ConnectNewModuleForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _ChooseModuleLabel;
        private System.Windows.Forms.ComboBox _ExternalModuleComboBox;
        private System.Windows.Forms.Button _RunButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Label _DescriptionLabel;
        private System.Windows.Forms.LinkLabel _MoreInformationLinkLabel;
    }
}
