namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TextEditorForm
{
    using System.Windows.Forms;
    using System.CodeDom.Compiler;

    public partial class TextEditorForm : Form
    {
        private System.ComponentModel.IContainer components;
        
        private Label _InfoLabel;
        private Button _CancelButton;
        private Button _OKButton;
        private TextBox _CollectionTextBox;
        
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextEditorForm));
            this._InfoLabel = new System.Windows.Forms.Label();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._CollectionTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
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
            // _CollectionTextBox
            // 
            resources.ApplyResources(this._CollectionTextBox, "_CollectionTextBox");
            this._CollectionTextBox.Name = "_CollectionTextBox";
            this._CollectionTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._CollectionTextBox_KeyDown);
            // 
            // TextEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._CollectionTextBox);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._InfoLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextEditorForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
