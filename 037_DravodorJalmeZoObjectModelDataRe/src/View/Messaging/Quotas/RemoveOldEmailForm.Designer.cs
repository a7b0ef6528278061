namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Quotas
{
    partial class RemoveOldEmailForm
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveOldEmailForm));
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._CheckBoxEnable = new System.Windows.Forms.CheckBox();
            this._LabelInboxCount = new System.Windows.Forms.Label();
            this._LabelSentCount = new System.Windows.Forms.Label();
            this._InboxLimitCount = new Dravodor.FUIS.Controls.NumericUpDownEx();
            this._SentLimitCount = new Dravodor.FUIS.Controls.NumericUpDownEx();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._GroupBox_Info = new System.Windows.Forms.GroupBox();
            this._LabelHelpAbout = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._InboxLimitCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SentLimitCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this._GroupBox_Info.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._ErrorProvider.SetError(this._PictureBox, resources.GetString("_PictureBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._PictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PictureBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._PictureBox, ((int)(resources.GetObject("_PictureBox.IconPadding"))));
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._ErrorProvider.SetError(this._LabelMain, resources.GetString("_LabelMain.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelMain, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelMain.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelMain, ((int)(resources.GetObject("_LabelMain.IconPadding"))));
            this._LabelMain.Name = "_LabelMain";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this._ErrorProvider.SetError(this.label1, resources.GetString("label1.Error"));
            this._ErrorProvider.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            // 
            // _CheckBoxEnable
            // 
            resources.ApplyResources(this._CheckBoxEnable, "_CheckBoxEnable");
            this._ErrorProvider.SetError(this._CheckBoxEnable, resources.GetString("_CheckBoxEnable.Error"));
            this._ErrorProvider.SetIconAlignment(this._CheckBoxEnable, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBoxEnable.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._CheckBoxEnable, ((int)(resources.GetObject("_CheckBoxEnable.IconPadding"))));
            this._CheckBoxEnable.Name = "_CheckBoxEnable";
            this._CheckBoxEnable.UseVisualStyleBackColor = true;
            // 
            // _LabelInboxCount
            // 
            resources.ApplyResources(this._LabelInboxCount, "_LabelInboxCount");
            this._ErrorProvider.SetError(this._LabelInboxCount, resources.GetString("_LabelInboxCount.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelInboxCount, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelInboxCount.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelInboxCount, ((int)(resources.GetObject("_LabelInboxCount.IconPadding"))));
            this._LabelInboxCount.Name = "_LabelInboxCount";
            // 
            // _LabelSentCount
            // 
            resources.ApplyResources(this._LabelSentCount, "_LabelSentCount");
            this._ErrorProvider.SetError(this._LabelSentCount, resources.GetString("_LabelSentCount.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelSentCount, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelSentCount.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelSentCount, ((int)(resources.GetObject("_LabelSentCount.IconPadding"))));
            this._LabelSentCount.Name = "_LabelSentCount";
            // 
            // _InboxLimitCount
            // 
            resources.ApplyResources(this._InboxLimitCount, "_InboxLimitCount");
            this._ErrorProvider.SetError(this._InboxLimitCount, resources.GetString("_InboxLimitCount.Error"));
            this._ErrorProvider.SetIconAlignment(this._InboxLimitCount, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_InboxLimitCount.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._InboxLimitCount, ((int)(resources.GetObject("_InboxLimitCount.IconPadding"))));
            this._InboxLimitCount.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this._InboxLimitCount.Name = "_InboxLimitCount";
            // 
            // _SentLimitCount
            // 
            resources.ApplyResources(this._SentLimitCount, "_SentLimitCount");
            this._ErrorProvider.SetError(this._SentLimitCount, resources.GetString("_SentLimitCount.Error"));
            this._ErrorProvider.SetIconAlignment(this._SentLimitCount, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SentLimitCount.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SentLimitCount, ((int)(resources.GetObject("_SentLimitCount.IconPadding"))));
            this._SentLimitCount.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this._SentLimitCount.Name = "_SentLimitCount";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // _GroupBox_Info
            // 
            resources.ApplyResources(this._GroupBox_Info, "_GroupBox_Info");
            this._GroupBox_Info.Controls.Add(this._LabelHelpAbout);
            this._GroupBox_Info.Controls.Add(this.pictureBox3);
            this._ErrorProvider.SetError(this._GroupBox_Info, resources.GetString("_GroupBox_Info.Error"));
            this._ErrorProvider.SetIconAlignment(this._GroupBox_Info, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBox_Info.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._GroupBox_Info, ((int)(resources.GetObject("_GroupBox_Info.IconPadding"))));
            this._GroupBox_Info.Name = "_GroupBox_Info";
            this._GroupBox_Info.TabStop = false;
            // 
            // _LabelHelpAbout
            // 
            resources.ApplyResources(this._LabelHelpAbout, "_LabelHelpAbout");
            this._ErrorProvider.SetError(this._LabelHelpAbout, resources.GetString("_LabelHelpAbout.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelHelpAbout, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelHelpAbout.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelHelpAbout, ((int)(resources.GetObject("_LabelHelpAbout.IconPadding"))));
            this._LabelHelpAbout.Name = "_LabelHelpAbout";
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this._ErrorProvider.SetError(this.pictureBox3, resources.GetString("pictureBox3.Error"));
            this._ErrorProvider.SetIconAlignment(this.pictureBox3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox3.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.pictureBox3, ((int)(resources.GetObject("pictureBox3.IconPadding"))));
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // RemoveOldEmailForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBox_Info);
            this.Controls.Add(this._SentLimitCount);
            this.Controls.Add(this._InboxLimitCount);
            this.Controls.Add(this._LabelSentCount);
            this.Controls.Add(this._LabelInboxCount);
            this.Controls.Add(this._CheckBoxEnable);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._PictureBox);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "RemoveOldEmailForm";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._InboxLimitCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SentLimitCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this._GroupBox_Info.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox _CheckBoxEnable;
        private System.Windows.Forms.Label _LabelInboxCount;
        private System.Windows.Forms.Label _LabelSentCount;
        private Dravodor.FUIS.Controls.NumericUpDownEx _InboxLimitCount;
        private Dravodor.FUIS.Controls.NumericUpDownEx _SentLimitCount;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.GroupBox _GroupBox_Info;
        private System.Windows.Forms.Label _LabelHelpAbout;
        private System.Windows.Forms.PictureBox pictureBox3;
    }
}
