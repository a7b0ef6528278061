

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    partial class AllParentsDocumentForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllParentsDocumentForm));
            this._OKButton = new System.Windows.Forms.Button();
            this._ParentsContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this._AddButton = new System.Windows.Forms.Button();
            this._RemoveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _ParentsContainerControl
            // 
            resources.ApplyResources(this._ParentsContainerControl, "_ParentsContainerControl");
            this._ParentsContainerControl.IsHorizontalSplitterMoved = false;
            this._ParentsContainerControl.IsVerticalSplitterMoved = false;
            this._ParentsContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ParentsContainerControl.LinkedDocumentParentOID")));
            this._ParentsContainerControl.Name = "_ParentsContainerControl";
            this._ParentsContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._ParentsContainerControl.SaveSettings = false;
            this._ParentsContainerControl.ShowLinkedDocument = false;
            this._ParentsContainerControl.ViewSite = null;
            // 
            // _AddButton
            // 
            resources.ApplyResources(this._AddButton, "_AddButton");
            this._AddButton.Name = "_AddButton";
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _RemoveButton
            // 
            resources.ApplyResources(this._RemoveButton, "_RemoveButton");
            this._RemoveButton.Name = "_RemoveButton";
            this._RemoveButton.UseVisualStyleBackColor = true;
            this._RemoveButton.Click += new System.EventHandler(this._RemoveButton_Click);
            // 
            // AllParentsDocumentForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._RemoveButton);
            this.Controls.Add(this._AddButton);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._ParentsContainerControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AllParentsDocumentForm";
            this.ResumeLayout(false);

        }

        #endregion

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ParentsContainerControl;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Button _AddButton;
        private System.Windows.Forms.Button _RemoveButton;
    }
}
