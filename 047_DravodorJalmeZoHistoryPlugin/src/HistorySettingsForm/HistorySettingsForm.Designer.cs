namespace Dravodor.JalmeZo.History.Plugin.HistorySettingsForm
{
    partial class HistorySettingsForm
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

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistorySettingsForm));
            this._HistoryEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this._AdvancedCategorySelectionControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.AdvancedCategorySelectionControl();
            this._InfoLabel = new System.Windows.Forms.Label();
            this._HistoryUserGroupEditControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl.UserGroupEditControl();
            this.SuspendLayout();
            // 
            // _HistoryEnabledCheckBox
            // 
            resources.ApplyResources(this._HistoryEnabledCheckBox, "_HistoryEnabledCheckBox");
            this._HistoryEnabledCheckBox.Name = "_HistoryEnabledCheckBox";
            this._HistoryEnabledCheckBox.UseVisualStyleBackColor = true;
            this._HistoryEnabledCheckBox.CheckedChanged += new System.EventHandler(this._HistoryEnabledCheckBox_CheckedChanged);
            // 
            // _AdvancedCategorySelectionControl
            // 
            resources.ApplyResources(this._AdvancedCategorySelectionControl, "_AdvancedCategorySelectionControl");
            this._AdvancedCategorySelectionControl.Name = "_AdvancedCategorySelectionControl";
            this._AdvancedCategorySelectionControl.SelectedCategoriesOIDs = new DS.OID[0];
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _HistoryUserGroupEditControl
            // 
            resources.ApplyResources(this._HistoryUserGroupEditControl, "_HistoryUserGroupEditControl");
            this._HistoryUserGroupEditControl.Name = "_HistoryUserGroupEditControl";
            // 
            // HistorySettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._HistoryUserGroupEditControl);
            this.Controls.Add(this._InfoLabel);
            this.Controls.Add(this._AdvancedCategorySelectionControl);
            this.Controls.Add(this._HistoryEnabledCheckBox);
            this.Name = "HistorySettingsForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox _HistoryEnabledCheckBox;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.AdvancedCategorySelectionControl _AdvancedCategorySelectionControl;
        private System.Windows.Forms.Label _InfoLabel;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl.UserGroupEditControl _HistoryUserGroupEditControl;
    }
}
