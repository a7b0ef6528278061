namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard.Pages
{
    partial class SelectContacts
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectContacts));
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this.SuspendLayout();
            // 
            // _ObjectContainerControl
            // 
            resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
            this._ObjectContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID")));
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            this._ObjectContainerControl.ShowLinkedDocument = false;
            // 
            // SelectContacts
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ObjectContainerControl);
            this.Name = "SelectContacts";
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectContacts_ShowPage);
            this.ValidatedPage += new System.EventHandler(this.SelectContacts_ValidatedPage);
            this.Controls.SetChildIndex(this._ObjectContainerControl, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
    }
}
