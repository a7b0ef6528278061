namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    partial class SetFlagsPage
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetFlagsPage));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._CheckBoxNoRefs = new System.Windows.Forms.CheckBox();
            this._DeepLevelCheckBox = new System.Windows.Forms.CheckBox();
            this._DeepLevelRangeControl = new System.Windows.Forms.NumericUpDown();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DeepLevelRangeControl)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._DeepLevelRangeControl);
            this.groupBox1.Controls.Add(this._DeepLevelCheckBox);
            this.groupBox1.Controls.Add(this._CheckBoxNoRefs);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _CheckBoxNoRefs
            // 
            resources.ApplyResources(this._CheckBoxNoRefs, "_CheckBoxNoRefs");
            this._CheckBoxNoRefs.Name = "_CheckBoxNoRefs";
            this._CheckBoxNoRefs.UseVisualStyleBackColor = true;
            // 
            // _DeepLevelCheckBox
            // 
            resources.ApplyResources(this._DeepLevelCheckBox, "_DeepLevelCheckBox");
            this._DeepLevelCheckBox.Checked = true;
            this._DeepLevelCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this._DeepLevelCheckBox.Name = "_DeepLevelCheckBox";
            this._DeepLevelCheckBox.UseVisualStyleBackColor = true;
            this._DeepLevelCheckBox.CheckedChanged += new System.EventHandler(this._DeepLevelCheckBox_CheckedChanged);
            // 
            // _DeepLevelRangeControl
            // 
            resources.ApplyResources(this._DeepLevelRangeControl, "_DeepLevelRangeControl");
            this._DeepLevelRangeControl.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this._DeepLevelRangeControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._DeepLevelRangeControl.Name = "_DeepLevelRangeControl";
            this._DeepLevelRangeControl.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // SetFlagsPage
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "SetFlagsPage";
            resources.ApplyResources(this, "$this");
            this.ValidatedPage += new System.EventHandler(this.SetFlagsPage_ValidatedPage);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DeepLevelRangeControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown _DeepLevelRangeControl;
        private System.Windows.Forms.CheckBox _DeepLevelCheckBox;
        private System.Windows.Forms.CheckBox _CheckBoxNoRefs;
    }
}
