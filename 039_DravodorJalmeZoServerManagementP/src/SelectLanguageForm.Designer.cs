namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    partial class SelectLanguageForm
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectLanguageForm));
            this._AvailableLanguagesListBox = new System.Windows.Forms.ListBox();
            this._AvailableLanguagesLabel = new System.Windows.Forms.Label();
            this._SelectedLanguagesLabel = new System.Windows.Forms.Label();
            this._SelectedLanguagesListBox = new System.Windows.Forms.ListBox();
            this._RightButton = new System.Windows.Forms.Button();
            this._LeftButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _AvailableLanguagesListBox
            // 
            resources.ApplyResources(this._AvailableLanguagesListBox, "_AvailableLanguagesListBox");
            this._AvailableLanguagesListBox.FormattingEnabled = true;
            this._AvailableLanguagesListBox.Name = "_AvailableLanguagesListBox";
            this._AvailableLanguagesListBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._AvailableLanguagesListBox_MouseDoubleClick);
            // 
            // _AvailableLanguagesLabel
            // 
            resources.ApplyResources(this._AvailableLanguagesLabel, "_AvailableLanguagesLabel");
            this._AvailableLanguagesLabel.Name = "_AvailableLanguagesLabel";
            // 
            // _SelectedLanguagesLabel
            // 
            resources.ApplyResources(this._SelectedLanguagesLabel, "_SelectedLanguagesLabel");
            this._SelectedLanguagesLabel.Name = "_SelectedLanguagesLabel";
            // 
            // _SelectedLanguagesListBox
            // 
            resources.ApplyResources(this._SelectedLanguagesListBox, "_SelectedLanguagesListBox");
            this._SelectedLanguagesListBox.FormattingEnabled = true;
            this._SelectedLanguagesListBox.Name = "_SelectedLanguagesListBox";
            this._SelectedLanguagesListBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._SelectedLanguagesListBox_MouseDoubleClick);
            // 
            // _RightButton
            // 
            this._RightButton.Image = global::Dravodor.JalmeZo.ServerManagement.Plugin.Resources.ArrowRight_16x16;
            resources.ApplyResources(this._RightButton, "_RightButton");
            this._RightButton.Name = "_RightButton";
            this._RightButton.UseVisualStyleBackColor = true;
            this._RightButton.Click += new System.EventHandler(this._RightButton_Click);
            // 
            // _LeftButton
            // 
            this._LeftButton.Image = global::Dravodor.JalmeZo.ServerManagement.Plugin.Resources.ArrowLeft_16x16;
            resources.ApplyResources(this._LeftButton, "_LeftButton");
            this._LeftButton.Name = "_LeftButton";
            this._LeftButton.UseVisualStyleBackColor = true;
            this._LeftButton.Click += new System.EventHandler(this._LeftButton_Click);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // SelectLanguageForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._LeftButton);
            this.Controls.Add(this._RightButton);
            this.Controls.Add(this._SelectedLanguagesListBox);
            this.Controls.Add(this._SelectedLanguagesLabel);
            this.Controls.Add(this._AvailableLanguagesLabel);
            this.Controls.Add(this._AvailableLanguagesListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectLanguageForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox _AvailableLanguagesListBox;
        private System.Windows.Forms.Label _AvailableLanguagesLabel;
        private System.Windows.Forms.Label _SelectedLanguagesLabel;
        private System.Windows.Forms.ListBox _SelectedLanguagesListBox;
        private System.Windows.Forms.Button _RightButton;
        private System.Windows.Forms.Button _LeftButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
    }
}
