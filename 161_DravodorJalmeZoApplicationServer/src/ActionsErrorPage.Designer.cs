namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
    {
    partial class ActionsErrorPage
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

        #region Component Designer generated code

        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionsErrorPage));
            this.exceptionControl1 = new Dravodor.FUIS.ErrorUI.ExceptionControl();
            this._LinkLabelContactSupport = new System.Windows.Forms.LinkLabel();
            this._LabelComment = new System.Windows.Forms.Label();
            this._LinkLabelForum = new System.Windows.Forms.LinkLabel();
            this._LinkLabelMailTo = new System.Windows.Forms.LinkLabel();
            this._LabelMainDescription = new System.Windows.Forms.Label();
            this._LinkLabelCustomInstallDemo = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // exceptionControl1
            // 
            this.exceptionControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.exceptionControl1, "exceptionControl1");
            this.exceptionControl1.Name = "exceptionControl1";
            // 
            // _LinkLabelContactSupport
            // 
            resources.ApplyResources(this._LinkLabelContactSupport, "_LinkLabelContactSupport");
            this._LinkLabelContactSupport.Name = "_LinkLabelContactSupport";
            this._LinkLabelContactSupport.TabStop = true;
            this._LinkLabelContactSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelContactSupport_LinkClicked);
            // 
            // _LabelComment
            // 
            resources.ApplyResources(this._LabelComment, "_LabelComment");
            this._LabelComment.Name = "_LabelComment";
            // 
            // _LinkLabelForum
            // 
            resources.ApplyResources(this._LinkLabelForum, "_LinkLabelForum");
            this._LinkLabelForum.Name = "_LinkLabelForum";
            this._LinkLabelForum.TabStop = true;
            this._LinkLabelForum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelForum_LinkClicked);
            // 
            // _LinkLabelMailTo
            // 
            resources.ApplyResources(this._LinkLabelMailTo, "_LinkLabelMailTo");
            this._LinkLabelMailTo.Name = "_LinkLabelMailTo";
            this._LinkLabelMailTo.TabStop = true;
            this._LinkLabelMailTo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelMailTo_LinkClicked);
            // 
            // _LabelMainDescription
            // 
            resources.ApplyResources(this._LabelMainDescription, "_LabelMainDescription");
            this._LabelMainDescription.Name = "_LabelMainDescription";
            // 
            // _LinkLabelCustomInstallDemo
            // 
            resources.ApplyResources(this._LinkLabelCustomInstallDemo, "_LinkLabelCustomInstallDemo");
            this._LinkLabelCustomInstallDemo.Name = "_LinkLabelCustomInstallDemo";
            this._LinkLabelCustomInstallDemo.TabStop = true;
            this._LinkLabelCustomInstallDemo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelCustomInstallDemo_LinkClicked);
            // 
            // ActionsErrorPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LinkLabelCustomInstallDemo);
            this.Controls.Add(this._LabelMainDescription);
            this.Controls.Add(this.exceptionControl1);
            this.Controls.Add(this._LinkLabelMailTo);
            this.Controls.Add(this._LinkLabelForum);
            this.Controls.Add(this._LabelComment);
            this.Controls.Add(this._LinkLabelContactSupport);
            this.Name = "ActionsErrorPage";
            this.Load += new System.EventHandler(this.ActionsErrorPage_Load);
            this.ValidatedPage += new System.EventHandler(this.ActionsErrorPage_ValidatedPage);
            this.Controls.SetChildIndex(this._LinkLabelContactSupport, 0);
            this.Controls.SetChildIndex(this._LabelComment, 0);
            this.Controls.SetChildIndex(this._LinkLabelForum, 0);
            this.Controls.SetChildIndex(this._LinkLabelMailTo, 0);
            this.Controls.SetChildIndex(this.exceptionControl1, 0);
            this.Controls.SetChildIndex(this._LabelMainDescription, 0);
            this.Controls.SetChildIndex(this._LinkLabelCustomInstallDemo, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        #endregion

        private Dravodor.FUIS.ErrorUI.ExceptionControl exceptionControl1;
        private System.Windows.Forms.LinkLabel _LinkLabelContactSupport;
        private System.Windows.Forms.Label _LabelComment;
        private System.Windows.Forms.LinkLabel _LinkLabelForum;
        private System.Windows.Forms.LinkLabel _LinkLabelMailTo;
        private System.Windows.Forms.Label _LabelMainDescription;
        private System.Windows.Forms.LinkLabel _LinkLabelCustomInstallDemo;
        }
    }
