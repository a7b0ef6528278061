namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    partial class SettingGroupedViews
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingGroupedViews));
            this._GroupingSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this._ContainTabGroupingcheckBox = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._GroupingSettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupingSettingsGroupBox
            // 
            resources.ApplyResources(this._GroupingSettingsGroupBox, "_GroupingSettingsGroupBox");
            this._GroupingSettingsGroupBox.Controls.Add(this._ContainTabGroupingcheckBox);
            this._GroupingSettingsGroupBox.Controls.Add(this.pictureBox1);
            this._GroupingSettingsGroupBox.Name = "_GroupingSettingsGroupBox";
            this._GroupingSettingsGroupBox.TabStop = false;
            // 
            // _ContainTabGroupingcheckBox
            // 
            resources.ApplyResources(this._ContainTabGroupingcheckBox, "_ContainTabGroupingcheckBox");
            this._ContainTabGroupingcheckBox.Name = "_ContainTabGroupingcheckBox";
            this._ContainTabGroupingcheckBox.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SettingGroupedViews
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupingSettingsGroupBox);
            this.Name = "SettingGroupedViews";
            this._GroupingSettingsGroupBox.ResumeLayout(false);
            this._GroupingSettingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox _GroupingSettingsGroupBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox _ContainTabGroupingcheckBox;
    }
}
