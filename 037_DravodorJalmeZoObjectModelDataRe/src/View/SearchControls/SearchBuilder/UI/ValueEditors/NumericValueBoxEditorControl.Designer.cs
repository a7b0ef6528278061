namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
    partial class NumericValueBoxEditorControl
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TextBox _TextBox;

        private System.Windows.Forms.ErrorProvider errorProvider1;

        private System.Windows.Forms.Button _OperationButton;

        private System.Windows.Forms.SplitContainer splitContainer1;

        private System.Windows.Forms.ToolTip toolTip1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericValueBoxEditorControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._OperationButton = new System.Windows.Forms.Button();
            this._TextBox = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.errorProvider1.SetError(this.splitContainer1, resources.GetString("splitContainer1.Error"));
            this.errorProvider1.SetIconAlignment(this.splitContainer1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitContainer1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.splitContainer1, ((int)(resources.GetObject("splitContainer1.IconPadding"))));
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this._OperationButton);
            this.errorProvider1.SetError(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.Error"));
            this.errorProvider1.SetIconAlignment(this.splitContainer1.Panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitContainer1.Panel1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.splitContainer1.Panel1, ((int)(resources.GetObject("splitContainer1.Panel1.IconPadding"))));
            this.toolTip1.SetToolTip(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.ToolTip"));
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this._TextBox);
            this.errorProvider1.SetError(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.Error"));
            this.errorProvider1.SetIconAlignment(this.splitContainer1.Panel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitContainer1.Panel2.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.splitContainer1.Panel2, ((int)(resources.GetObject("splitContainer1.Panel2.IconPadding"))));
            this.toolTip1.SetToolTip(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer1, resources.GetString("splitContainer1.ToolTip"));
            // 
            // _OperationButton
            // 
            resources.ApplyResources(this._OperationButton, "_OperationButton");
            this.errorProvider1.SetError(this._OperationButton, resources.GetString("_OperationButton.Error"));
            this.errorProvider1.SetIconAlignment(this._OperationButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_OperationButton.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._OperationButton, ((int)(resources.GetObject("_OperationButton.IconPadding"))));
            this._OperationButton.Name = "_OperationButton";
            this.toolTip1.SetToolTip(this._OperationButton, resources.GetString("_OperationButton.ToolTip"));
            this._OperationButton.UseVisualStyleBackColor = true;
            this._OperationButton.Click += new System.EventHandler(this.button1_Click);
            // 
            // _TextBox
            // 
            resources.ApplyResources(this._TextBox, "_TextBox");
            this.errorProvider1.SetError(this._TextBox, resources.GetString("_TextBox.Error"));
            this.errorProvider1.SetIconAlignment(this._TextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._TextBox, ((int)(resources.GetObject("_TextBox.IconPadding"))));
            this._TextBox.Name = "_TextBox";
            this.toolTip1.SetToolTip(this._TextBox, resources.GetString("_TextBox.ToolTip"));
            this._TextBox.TextChanged += new System.EventHandler(this._TextBox_TextChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 300;
            // 
            // NumericValueBoxEditorControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.errorProvider1.SetError(this, resources.GetString("$this.Error"));
            this.errorProvider1.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "NumericValueBoxEditorControl";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
