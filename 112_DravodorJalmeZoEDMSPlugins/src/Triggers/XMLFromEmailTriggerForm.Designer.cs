namespace Dravodor.JalmeZo.EDMS.Plugins.Triggers
{
    partial class XMLFromEmailTriggerForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XMLFromEmailTriggerForm));
            this._GroupBoxConvertOptions = new System.Windows.Forms.GroupBox();
            this._LabelConvertAllDescr = new System.Windows.Forms.Label();
            this._CheckBoxConvertAllEmail = new System.Windows.Forms.CheckBox();
            this._GroupBoxConvertOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GroupBoxConvertOptions
            // 
            resources.ApplyResources(this._GroupBoxConvertOptions, "_GroupBoxConvertOptions");
            this._GroupBoxConvertOptions.Controls.Add(this._LabelConvertAllDescr);
            this._GroupBoxConvertOptions.Controls.Add(this._CheckBoxConvertAllEmail);
            this._GroupBoxConvertOptions.Name = "_GroupBoxConvertOptions";
            this._GroupBoxConvertOptions.TabStop = false;
            // 
            // _LabelConvertAllDescr
            // 
            resources.ApplyResources(this._LabelConvertAllDescr, "_LabelConvertAllDescr");
            this._LabelConvertAllDescr.Name = "_LabelConvertAllDescr";
            // 
            // _CheckBoxConvertAllEmail
            // 
            resources.ApplyResources(this._CheckBoxConvertAllEmail, "_CheckBoxConvertAllEmail");
            this._CheckBoxConvertAllEmail.Name = "_CheckBoxConvertAllEmail";
            this._CheckBoxConvertAllEmail.UseVisualStyleBackColor = true;
            // 
            // XMLFromEmailTriggerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxConvertOptions);
            this.Name = "XMLFromEmailTriggerForm";
            this._GroupBoxConvertOptions.ResumeLayout(false);
            this._GroupBoxConvertOptions.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox _GroupBoxConvertOptions;
        private System.Windows.Forms.Label _LabelConvertAllDescr;
        private System.Windows.Forms.CheckBox _CheckBoxConvertAllEmail;
    }
}
