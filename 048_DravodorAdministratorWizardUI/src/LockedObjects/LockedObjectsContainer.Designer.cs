namespace Dravodor.AdministratorWizard.UI.LockedObjects {
    partial class LockedObjectsContainer {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LockedObjectsContainer));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._UnlocktoolStripButton = new System.Windows.Forms.ToolStripButton();
            this._UnlockObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(46, 46);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._UnlocktoolStripButton});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // _UnlocktoolStripButton
            // 
            this._UnlocktoolStripButton.Image = global::Dravodor.AdministratorWizard.UI.Resources.UnLockedObjectIco;
            resources.ApplyResources(this._UnlocktoolStripButton, "_UnlocktoolStripButton");
            this._UnlocktoolStripButton.Name = "_UnlocktoolStripButton";
            this._UnlocktoolStripButton.Click += new System.EventHandler(this._UnlocktoolStripButton_Click);
            // 
            // _UnlockObjectContainerControl
            // 
            resources.ApplyResources(this._UnlockObjectContainerControl, "_UnlockObjectContainerControl");
            this._UnlockObjectContainerControl.IsHorizontalSplitterMoved = false;
            this._UnlockObjectContainerControl.IsVerticalSplitterMoved = false;
            this._UnlockObjectContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_UnlockObjectContainerControl.LinkedDocumentParentOID")));
            this._UnlockObjectContainerControl.Name = "_UnlockObjectContainerControl";
            this._UnlockObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._UnlockObjectContainerControl.SaveSettings = false;
            this._UnlockObjectContainerControl.ShowLinkedDocument = false;
            // 
            // LockedObjectsContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._UnlockObjectContainerControl);
            this.Controls.Add(this.toolStrip1);
            this.Name = "LockedObjectsContainer";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton _UnlocktoolStripButton;
        private JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _UnlockObjectContainerControl;
    }
}
