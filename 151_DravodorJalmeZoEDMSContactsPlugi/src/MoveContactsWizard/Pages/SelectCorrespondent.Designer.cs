namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard.Pages
{
    partial class SelectCorrespondent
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCorrespondent));
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this._ErrorText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _ObjectContainerControl
            // 
            this._ObjectContainerControl.IsHorizontalSplitterMoved = false;
            this._ObjectContainerControl.IsVerticalSplitterMoved = false;
            this._ObjectContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID")));
            resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            this._ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._ObjectContainerControl.SaveSettings = false;
            this._ObjectContainerControl.ShowLinkedDocument = false;
            // 
            // _ErrorText
            // 
            resources.ApplyResources(this._ErrorText, "_ErrorText");
            this._ErrorText.ForeColor = System.Drawing.Color.Red;
            this._ErrorText.Name = "_ErrorText";
            // 
            // SelectCorrespondent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ErrorText);
            this.Controls.Add(this._ObjectContainerControl);
            this.Name = "SelectCorrespondent";
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectCorrespondent_ShowPage);
            this.ValidatedPage += new System.EventHandler(this.SelectCorrespondent_ValidatedPage);
            this.Controls.SetChildIndex(this._ObjectContainerControl, 0);
            this.Controls.SetChildIndex(this._ErrorText, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
        private System.Windows.Forms.Label _ErrorText;
    }
}
