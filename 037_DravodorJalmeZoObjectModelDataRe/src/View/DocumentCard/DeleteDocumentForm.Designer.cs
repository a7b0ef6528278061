

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    partial class DeleteDocumentForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteDocumentForm));
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._DocumentsGroupBox = new System.Windows.Forms.GroupBox();
            this._DocumentsObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this._AgreeСheckBox = new System.Windows.Forms.CheckBox();
            this._ShowAllCheckBox = new System.Windows.Forms.CheckBox();
            this._DocumentsGroupBox.SuspendLayout();
            this.SuspendLayout();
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
            this._OKButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.warning;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _DocumentsGroupBox
            // 
            resources.ApplyResources( this._DocumentsGroupBox, "_DocumentsGroupBox" );
            this._DocumentsGroupBox.Controls.Add( this._DocumentsObjectContainerControl );
            this._DocumentsGroupBox.Name = "_DocumentsGroupBox";
            this._DocumentsGroupBox.TabStop = false;
            // 
            // _DocumentsObjectContainerControl
            // 
            resources.ApplyResources( this._DocumentsObjectContainerControl, "_DocumentsObjectContainerControl" );
            this._DocumentsObjectContainerControl.IsHorizontalSplitterMoved = false;
            this._DocumentsObjectContainerControl.IsVerticalSplitterMoved = false;
            this._DocumentsObjectContainerControl.LinkedDocumentParentOID = ( (DS.OID)( resources.GetObject( "_DocumentsObjectContainerControl.LinkedDocumentParentOID" ) ) );
            this._DocumentsObjectContainerControl.Name = "_DocumentsObjectContainerControl";
            this._DocumentsObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size( 0, 0 );
            this._DocumentsObjectContainerControl.SaveSettings = false;
            this._DocumentsObjectContainerControl.ShowLinkedDocument = false;
            this._DocumentsObjectContainerControl.ViewSite = null;
            // 
            // _AgreeСheckBox
            // 
            resources.ApplyResources(this._AgreeСheckBox, "_AgreeСheckBox");
            this._AgreeСheckBox.Name = "_AgreeСheckBox";
            this._AgreeСheckBox.UseVisualStyleBackColor = true;
            this._AgreeСheckBox.CheckedChanged += new System.EventHandler( this._AgreeСheckBox_CheckedChanged );
            // 
            // _ShowAllCheckBox
            // 
            resources.ApplyResources(this._ShowAllCheckBox, "_ShowAllCheckBox");
            this._ShowAllCheckBox.Name = "_ShowAllCheckBox";
            this._ShowAllCheckBox.UseVisualStyleBackColor = true;
            this._ShowAllCheckBox.CheckedChanged += new System.EventHandler( this._ShowAllCheckBox_CheckedChanged );
            // 
            // DeleteDocumentForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._ShowAllCheckBox);
            this.Controls.Add(this._AgreeСheckBox);
            this.Controls.Add(this._DocumentsGroupBox);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteDocumentForm";
            this._DocumentsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _DocumentsObjectContainerControl;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.GroupBox _DocumentsGroupBox;
        private System.Windows.Forms.CheckBox _AgreeСheckBox;
        private System.Windows.Forms.CheckBox _ShowAllCheckBox;
    }
}
