namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
    partial class AssignedTypeSelectionForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssignedTypeSelectionForm));
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._AssignedType = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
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
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _AssignedType
            // 
            resources.ApplyResources(this._AssignedType, "_AssignedType");
            this._AssignedType.IsHorizontalSplitterMoved = false;
            this._AssignedType.IsVerticalSplitterMoved = false;
            this._AssignedType.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_AssignedType.LinkedDocumentParentOID")));
            this._AssignedType.Name = "_AssignedType";
            this._AssignedType.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._AssignedType.SaveSettings = false;
            this._AssignedType.ShowLinkedDocument = false;
            this._AssignedType.ViewSite = null;
            // 
            // AssignedTypeSelectionForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._AssignedType);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AssignedTypeSelectionForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AssignedTypeSelectionForm_FormClosing);
            this.Load += new System.EventHandler(this.AssignedTypeSelectionForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _AssignedType;
    }
}
