namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl
{
    partial class SelectObjectForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <param name="disposing">true if managed resources should be disposed;
        /// otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectObjectForm));
            this._GroupBox_FindObjects = new System.Windows.Forms.GroupBox();
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this._Button_Ok = new System.Windows.Forms.Button();
            this._Button_Cancel = new System.Windows.Forms.Button();
            this._Label_Caption = new System.Windows.Forms.Label();
            this._GroupBox_FindObjects.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GroupBox_FindObjects
            // 
            resources.ApplyResources(this._GroupBox_FindObjects, "_GroupBox_FindObjects");
            this._GroupBox_FindObjects.Controls.Add(this._ObjectContainerControl);
            this._GroupBox_FindObjects.Name = "_GroupBox_FindObjects";
            this._GroupBox_FindObjects.TabStop = false;
            // 
            // _ObjectContainerControl
            // 
            resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
            this._ObjectContainerControl.IsHorizontalSplitterMoved = false;
            this._ObjectContainerControl.IsVerticalSplitterMoved = false;
            this._ObjectContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID")));
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            this._ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._ObjectContainerControl.SaveSettings = false;
            this._ObjectContainerControl.ShowLinkedDocument = false;
            this._ObjectContainerControl.ViewSite = null;
            // 
            // _Button_Ok
            // 
            resources.ApplyResources(this._Button_Ok, "_Button_Ok");
            this._Button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._Button_Ok.Name = "_Button_Ok";
            this._Button_Ok.UseVisualStyleBackColor = true;
            // 
            // _Button_Cancel
            // 
            resources.ApplyResources(this._Button_Cancel, "_Button_Cancel");
            this._Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Button_Cancel.Name = "_Button_Cancel";
            this._Button_Cancel.UseVisualStyleBackColor = true;
            // 
            // _Label_Caption
            // 
            resources.ApplyResources(this._Label_Caption, "_Label_Caption");
            this._Label_Caption.Name = "_Label_Caption";
            // 
            // SelectObjectForm
            // 
            this.AcceptButton = this._Button_Ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._Button_Cancel;
            this.Controls.Add(this._Label_Caption);
            this.Controls.Add(this._Button_Cancel);
            this.Controls.Add(this._Button_Ok);
            this.Controls.Add(this._GroupBox_FindObjects);
            this.Name = "SelectObjectForm";
            this._GroupBox_FindObjects.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.GroupBox _GroupBox_FindObjects;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
        private System.Windows.Forms.Button _Button_Ok;
        private System.Windows.Forms.Button _Button_Cancel;
        private System.Windows.Forms.Label _Label_Caption;
    }
}
