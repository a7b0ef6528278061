using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    public class PropertiesForm : Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label label1;
        private TextBox _DocumentIdentifierTextBox;
        private TextBox _NumericDocumentIdentifierTextBox;
        private Label label2;
        private Button _CopyOIDButton;
        private Button _CopyIDButton;
        private ToolTip toolTip1;

        public PropertiesForm(DS.OID objectOID, int objectID)
        {
            InitializeComponent();
            this._DocumentIdentifierTextBox.Text = DS.OIDExtensions.ToStringRepresentation(objectOID);
            this._NumericDocumentIdentifierTextBox.Text = objectID.ToString();
            this.toolTip1.SetToolTip(this._CopyOIDButton, Resources.CopyOIDToolTipText);
            this.toolTip1.SetToolTip(this._CopyIDButton, Resources.CopyIDToolTipText);
        }

        private void _CopyOIDButton_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Clipboard.SetText(this._DocumentIdentifierTextBox.Text);
        }

        private void _CopyIDButton_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Clipboard.SetText(this._NumericDocumentIdentifierTextBox.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesForm));
            this.label1 = new System.Windows.Forms.Label();
            this._DocumentIdentifierTextBox = new System.Windows.Forms.TextBox();
            this._NumericDocumentIdentifierTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._CopyOIDButton = new System.Windows.Forms.Button();
            this._CopyIDButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _DocumentIdentifierTextBox
            // 
            resources.ApplyResources(this._DocumentIdentifierTextBox, "_DocumentIdentifierTextBox");
            this._DocumentIdentifierTextBox.Name = "_DocumentIdentifierTextBox";
            this._DocumentIdentifierTextBox.ReadOnly = true;
            // 
            // _NumericDocumentIdentifierTextBox
            // 
            resources.ApplyResources(this._NumericDocumentIdentifierTextBox, "_NumericDocumentIdentifierTextBox");
            this._NumericDocumentIdentifierTextBox.Name = "_NumericDocumentIdentifierTextBox";
            this._NumericDocumentIdentifierTextBox.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _CopyOIDButton
            // 
            this._CopyOIDButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.CopyHS;
            resources.ApplyResources(this._CopyOIDButton, "_CopyOIDButton");
            this._CopyOIDButton.Name = "_CopyOIDButton";
            this._CopyOIDButton.UseVisualStyleBackColor = true;
            this._CopyOIDButton.Click += new System.EventHandler(this._CopyOIDButton_Click);
            // 
            // _CopyIDButton
            // 
            this._CopyIDButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.CopyHS;
            resources.ApplyResources(this._CopyIDButton, "_CopyIDButton");
            this._CopyIDButton.Name = "_CopyIDButton";
            this._CopyIDButton.UseVisualStyleBackColor = true;
            this._CopyIDButton.Click += new System.EventHandler(this._CopyIDButton_Click);
            // 
            // PropertiesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CopyIDButton);
            this.Controls.Add(this._CopyOIDButton);
            this.Controls.Add(this._NumericDocumentIdentifierTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._DocumentIdentifierTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertiesForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
