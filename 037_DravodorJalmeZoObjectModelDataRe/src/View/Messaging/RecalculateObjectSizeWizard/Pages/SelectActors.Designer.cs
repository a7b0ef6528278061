namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.RecalculateObjectSizeWizard.Pages
{
    partial class SelectActors
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ActorsControl;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectActors));
            this._ActorsControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this.SuspendLayout();
            // 
            // _ActorsControl
            // 
            resources.ApplyResources(this._ActorsControl, "_ActorsControl");
            this._ActorsControl.IsHorizontalSplitterMoved = false;
            this._ActorsControl.IsVerticalSplitterMoved = false;
            this._ActorsControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ActorsControl.LinkedDocumentParentOID")));
            this._ActorsControl.Name = "_ActorsControl";
            this._ActorsControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._ActorsControl.SaveSettings = false;
            this._ActorsControl.ShowLinkedDocument = false;
            this._ActorsControl.ViewSite = null;
            // 
            // SelectActors
            // 
            this.Controls.Add(this._ActorsControl);
            this.Name = "SelectActors";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this._ActorsControl, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
