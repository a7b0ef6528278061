namespace BrimeTro.Express.Plugin
{
    partial class DocumentForm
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

        private void InitializeComponent()
        {
            this._DocumentFoundControl = new DocumentFoundControl();
            this._NoDocumentControl = new NoDocumentControl();
            this._DocumentControl = new DocumentControl();
            this.SuspendLayout();
            // 
            // _DocumentFoundControl
            // 
            this._DocumentFoundControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._DocumentFoundControl.Location = new System.Drawing.Point(0, 0);
            this._DocumentFoundControl.Name = "_DocumentFoundControl";
            this._DocumentFoundControl.Size = new System.Drawing.Size(666, 155);
            this._DocumentFoundControl.TabIndex = 1;
            this._DocumentFoundControl.Visible = false;
            // 
            // _NoDocumentControl
            // 
            this._NoDocumentControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._NoDocumentControl.Location = new System.Drawing.Point(0, 0);
            this._NoDocumentControl.Name = "_NoDocumentControl";
            this._NoDocumentControl.Size = new System.Drawing.Size(666, 124);
            this._NoDocumentControl.TabIndex = 0;
            this._NoDocumentControl.Visible = false;
            // 
            // _DocumentControl
            // 
            this._DocumentControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._DocumentControl.Location = new System.Drawing.Point(0, 0);
            this._DocumentControl.Name = "_DocumentControl";
            this._DocumentControl.Size = new System.Drawing.Size(660, 411);
            this._DocumentControl.TabIndex = 2;
            this._DocumentControl.Visible = false;
            // 
            // DocumentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DocumentControl);
            this.Controls.Add(this._DocumentFoundControl);
            this.Controls.Add(this._NoDocumentControl);
            this.Name = "DocumentForm";
            this.Size = new System.Drawing.Size(666, 426);
            this.ResumeLayout(false);
        }

        private NoDocumentControl _NoDocumentControl;
        private DocumentFoundControl _DocumentFoundControl;
        private DocumentControl _DocumentControl;
    }
}
