namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    partial class NotFoundMainContactForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotFoundMainContactForm));
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._OKbutton = new System.Windows.Forms.Button();
            this._LabelMain = new System.Windows.Forms.Label();
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._NoBoxLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _OKbutton
            // 
            resources.ApplyResources(this._OKbutton, "_OKbutton");
            this._OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKbutton.Name = "_OKbutton";
            this._OKbutton.UseVisualStyleBackColor = true;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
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
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::Dravodor.JalmeZo.EDMS.Contacts.Plugin.Resource.warning;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _NoBoxLabel
            // 
            resources.ApplyResources(this._NoBoxLabel, "_NoBoxLabel");
            this._NoBoxLabel.Name = "_NoBoxLabel";
            // 
            // NotFoundMainContactForm
            // 
            this.AcceptButton = this._OKbutton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._NoBoxLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._ObjectContainerControl);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._OKbutton);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NotFoundMainContactForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NotFoundMainContactForm_FormClosed);
            this.Load += new System.EventHandler(this.NotFoundMainContactForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.Button _OKbutton;
        private System.Windows.Forms.Label _LabelMain;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _NoBoxLabel;
    }
}
