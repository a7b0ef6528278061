namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailCopyTrigger
{
    partial class AddFromToForm
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label _Fromlabel;
        private System.Windows.Forms.Label _ToLabel;
        private ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _FromObjectReferenceValueEditorControl;
        private System.Windows.Forms.TextBox _ToTextBox;
        private System.Windows.Forms.Button _ToButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;

        // <summary>
        // Clean up any resources being used.
        // </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //  <summary>
        //  Designer generated code
        //  </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddFromToForm));
            this._Fromlabel = new System.Windows.Forms.Label();
            this._ToLabel = new System.Windows.Forms.Label();
            this._ToTextBox = new System.Windows.Forms.TextBox();
            this._ToButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._FromObjectReferenceValueEditorControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this.SuspendLayout();
            // 
            // _Fromlabel
            // 
            resources.ApplyResources(this._Fromlabel, "_Fromlabel");
            this._Fromlabel.ImageKey = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.DefaultImageKey;
            this._Fromlabel.Name = "_Fromlabel";
            // 
            // _ToLabel
            // 
            resources.ApplyResources(this._ToLabel, "_ToLabel");
            this._ToLabel.ImageKey = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.DefaultImageKey;
            this._ToLabel.Name = "_ToLabel";
            // 
            // _ToTextBox
            // 
            resources.ApplyResources(this._ToTextBox, "_ToTextBox");
            this._ToTextBox.Name = "_ToTextBox";
            this._ToTextBox.ReadOnly = true;
            this._ToTextBox.TextChanged += new System.EventHandler(this._ToTextBox_TextChanged);
            // 
            // _ToButton
            // 
            resources.ApplyResources(this._ToButton, "_ToButton");
            this._ToButton.ImageKey = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.DefaultImageKey;
            this._ToButton.Name = "_ToButton";
            this._ToButton.UseVisualStyleBackColor = true;
            this._ToButton.Click += new System.EventHandler(this._ToButton_Click);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.ImageKey = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.DefaultImageKey;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.ImageKey = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.DefaultImageKey;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _FromObjectReferenceValueEditorControl
            // 
            resources.ApplyResources(this._FromObjectReferenceValueEditorControl, "_FromObjectReferenceValueEditorControl");
            this._FromObjectReferenceValueEditorControl.Autocomplete = false;
            this._FromObjectReferenceValueEditorControl.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_FromObjectReferenceValueEditorControl.ButtonImageEdit")));
            this._FromObjectReferenceValueEditorControl.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_FromObjectReferenceValueEditorControl.ButtonImageOpen")));
            this._FromObjectReferenceValueEditorControl.ContentsRestriction = null;
            this._FromObjectReferenceValueEditorControl.DisableAutoselect = false;
            this._FromObjectReferenceValueEditorControl.DisplayAttributeTag = null;
            this._FromObjectReferenceValueEditorControl.FormManager = null;
            this._FromObjectReferenceValueEditorControl.MinimumSize = new System.Drawing.Size(0, 21);
            this._FromObjectReferenceValueEditorControl.Name = "_FromObjectReferenceValueEditorControl";
            this._FromObjectReferenceValueEditorControl.ReadOnly = false;
            this._FromObjectReferenceValueEditorControl.RecursiveDictionaryQuery = false;
            this._FromObjectReferenceValueEditorControl.SelectButtonOnly = false;
            this._FromObjectReferenceValueEditorControl.SelectIfContentMatched = false;
            this._FromObjectReferenceValueEditorControl.OnValueChanged += new System.EventHandler(this._FromObjectReferenceValueEditorControl_OnValueChanged);
            // 
            // AddFromToForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._ToButton);
            this.Controls.Add(this._ToTextBox);
            this.Controls.Add(this._FromObjectReferenceValueEditorControl);
            this.Controls.Add(this._ToLabel);
            this.Controls.Add(this._Fromlabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddFromToForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
