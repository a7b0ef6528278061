namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Localization
{
    partial class LocalizationForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalizationForm));
            this._InfoLabel = new System.Windows.Forms.Label();
            this._LocalizationComboBox = new System.Windows.Forms.ComboBox();
            this._CurrentLocalizationLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _LocalizationComboBox
            // 
            resources.ApplyResources(this._LocalizationComboBox, "_LocalizationComboBox");
            this._LocalizationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._LocalizationComboBox.FormattingEnabled = true;
            this._LocalizationComboBox.Name = "_LocalizationComboBox";
            this._LocalizationComboBox.SelectedIndexChanged += new System.EventHandler(this._LocalizationComboBox_SelectedIndexChanged);
            // 
            // _CurrentLocalizationLabel
            // 
            resources.ApplyResources(this._CurrentLocalizationLabel, "_CurrentLocalizationLabel");
            this._CurrentLocalizationLabel.Name = "_CurrentLocalizationLabel";
            // 
            // LocalizationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CurrentLocalizationLabel);
            this.Controls.Add(this._LocalizationComboBox);
            this.Controls.Add(this._InfoLabel);
            this.Name = "LocalizationForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _InfoLabel;
        private System.Windows.Forms.ComboBox _LocalizationComboBox;
        private System.Windows.Forms.Label _CurrentLocalizationLabel;
    }
}
