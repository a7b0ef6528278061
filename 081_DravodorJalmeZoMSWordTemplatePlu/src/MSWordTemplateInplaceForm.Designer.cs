namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    partial class MSWordTemplateInplaceForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSWordTemplateInplaceForm));
            this.label1 = new System.Windows.Forms.Label();
            this._TextBox_TemplateName = new System.Windows.Forms.TextBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this._CheckBoxDontTruncateStrings = new System.Windows.Forms.CheckBox();
            this._UseClientEngineCheckBox = new System.Windows.Forms.CheckBox();
            this._ResultInPDFCheckBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this._ErrorProvider.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.label1.Name = "label1";
            // 
            // _TextBox_TemplateName
            // 
            resources.ApplyResources(this._TextBox_TemplateName, "_TextBox_TemplateName");
            this._ErrorProvider.SetIconAlignment(this._TextBox_TemplateName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_TemplateName.IconAlignment"))));
            this._TextBox_TemplateName.Name = "_TextBox_TemplateName";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // pictureBox2
            // 
            this._ErrorProvider.SetIconAlignment(this.pictureBox2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox2.IconAlignment"))));
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // _CheckBoxDontTruncateStrings
            // 
            resources.ApplyResources(this._CheckBoxDontTruncateStrings, "_CheckBoxDontTruncateStrings");
            this._ErrorProvider.SetIconAlignment(this._CheckBoxDontTruncateStrings, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBoxDontTruncateStrings.IconAlignment"))));
            this._CheckBoxDontTruncateStrings.Name = "_CheckBoxDontTruncateStrings";
            this.toolTip1.SetToolTip(this._CheckBoxDontTruncateStrings, resources.GetString("_CheckBoxDontTruncateStrings.ToolTip"));
            this._CheckBoxDontTruncateStrings.UseVisualStyleBackColor = true;
            // 
            // _UseClientEngineCheckBox
            // 
            resources.ApplyResources(this._UseClientEngineCheckBox, "_UseClientEngineCheckBox");
            this._ErrorProvider.SetIconAlignment(this._UseClientEngineCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_UseClientEngineCheckBox.IconAlignment"))));
            this._UseClientEngineCheckBox.Name = "_UseClientEngineCheckBox";
            this.toolTip1.SetToolTip(this._UseClientEngineCheckBox, resources.GetString("_UseClientEngineCheckBox.ToolTip"));
            this._UseClientEngineCheckBox.UseVisualStyleBackColor = true;
            // 
            // _ResultInPDFCheckBox
            // 
            resources.ApplyResources(this._ResultInPDFCheckBox, "_ResultInPDFCheckBox");
            this._ResultInPDFCheckBox.Name = "_ResultInPDFCheckBox";
            this._ResultInPDFCheckBox.UseVisualStyleBackColor = true;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 25000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // MSWordTemplateInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ResultInPDFCheckBox);
            this.Controls.Add(this._UseClientEngineCheckBox);
            this.Controls.Add(this._CheckBoxDontTruncateStrings);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this._TextBox_TemplateName);
            this.Controls.Add(this.label1);
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.Name = "MSWordTemplateInplaceForm";
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.TextBox _TextBox_TemplateName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.CheckBox _CheckBoxDontTruncateStrings;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox _UseClientEngineCheckBox;
        private System.Windows.Forms.CheckBox _ResultInPDFCheckBox;
    }
}
