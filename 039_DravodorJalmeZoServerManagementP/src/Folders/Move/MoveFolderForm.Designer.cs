namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.Move
{
  partial class MoveFolderForm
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveFolderForm));
      this._ButtonClose = new System.Windows.Forms.Button();
      this._LabelMain = new System.Windows.Forms.Label();
      this._TextBoxSrcFolders = new System.Windows.Forms.TextBox();
      this._LabelDestFolder = new System.Windows.Forms.Label();
      this._TextBoxDestFolder = new System.Windows.Forms.TextBox();
      this._RadioButtonDeleteFolders = new System.Windows.Forms.RadioButton();
      this._RadioButtonMoveToNewFolder = new System.Windows.Forms.RadioButton();
      this._ButtonStart = new System.Windows.Forms.Button();
      this._BackgroundWorker = new System.ComponentModel.BackgroundWorker();
      this._ButtonStop = new System.Windows.Forms.Button();
      this._ListBoxLog = new System.Windows.Forms.ListBox();
      this._ContextMenuStripLogging = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._CopyLogToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._LabelLogging = new System.Windows.Forms.Label();
      this._PictureBoxLogo = new System.Windows.Forms.PictureBox();
      this._LabelMainHeader = new System.Windows.Forms.Label();
      this._LabelDescr = new System.Windows.Forms.Label();
      this._ButtonSelectSrcFolders = new System.Windows.Forms.Button();
      this._ButtonSelectDestFolder = new System.Windows.Forms.Button();
      this._CheckBoxRemoveOnlyEmpty = new System.Windows.Forms.CheckBox();
      this._ContextMenuStripLogging.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._PictureBoxLogo)).BeginInit();
      this.SuspendLayout();
      // 
      // _ButtonClose
      // 
      resources.ApplyResources(this._ButtonClose, "_ButtonClose");
      this._ButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._ButtonClose.Name = "_ButtonClose";
      this._ButtonClose.UseVisualStyleBackColor = true;
      // 
      // _LabelMain
      // 
      resources.ApplyResources(this._LabelMain, "_LabelMain");
      this._LabelMain.AutoEllipsis = true;
      this._LabelMain.Name = "_LabelMain";
      // 
      // _TextBoxSrcFolders
      // 
      resources.ApplyResources(this._TextBoxSrcFolders, "_TextBoxSrcFolders");
      this._TextBoxSrcFolders.Name = "_TextBoxSrcFolders";
      // 
      // _LabelDestFolder
      // 
      resources.ApplyResources(this._LabelDestFolder, "_LabelDestFolder");
      this._LabelDestFolder.AutoEllipsis = true;
      this._LabelDestFolder.Name = "_LabelDestFolder";
      // 
      // _TextBoxDestFolder
      // 
      resources.ApplyResources(this._TextBoxDestFolder, "_TextBoxDestFolder");
      this._TextBoxDestFolder.Name = "_TextBoxDestFolder";
      // 
      // _RadioButtonDeleteFolders
      // 
      resources.ApplyResources(this._RadioButtonDeleteFolders, "_RadioButtonDeleteFolders");
      this._RadioButtonDeleteFolders.Name = "_RadioButtonDeleteFolders";
      this._RadioButtonDeleteFolders.UseVisualStyleBackColor = true;
      this._RadioButtonDeleteFolders.CheckedChanged += new System.EventHandler(this._RadioButtonDeleteFolders_CheckedChanged);
      // 
      // _RadioButtonMoveToNewFolder
      // 
      resources.ApplyResources(this._RadioButtonMoveToNewFolder, "_RadioButtonMoveToNewFolder");
      this._RadioButtonMoveToNewFolder.Checked = true;
      this._RadioButtonMoveToNewFolder.Name = "_RadioButtonMoveToNewFolder";
      this._RadioButtonMoveToNewFolder.TabStop = true;
      this._RadioButtonMoveToNewFolder.UseVisualStyleBackColor = true;
      this._RadioButtonMoveToNewFolder.CheckedChanged += new System.EventHandler(this._RadioButtonMoveToNewFolder_CheckedChanged);
      // 
      // _ButtonStart
      // 
      resources.ApplyResources(this._ButtonStart, "_ButtonStart");
      this._ButtonStart.Name = "_ButtonStart";
      this._ButtonStart.UseVisualStyleBackColor = true;
      this._ButtonStart.Click += new System.EventHandler(this._ButtonStart_Click);
      // 
      // _BackgroundWorker
      // 
      this._BackgroundWorker.WorkerReportsProgress = true;
      this._BackgroundWorker.WorkerSupportsCancellation = true;
      this._BackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._BackgroundWorker_DoWork);
      this._BackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._BackgroundWorker_RunWorkerCompleted);
      // 
      // _ButtonStop
      // 
      resources.ApplyResources(this._ButtonStop, "_ButtonStop");
      this._ButtonStop.Name = "_ButtonStop";
      this._ButtonStop.UseVisualStyleBackColor = true;
      this._ButtonStop.Click += new System.EventHandler(this._ButtonStop_Click);
      // 
      // _ListBoxLog
      // 
      resources.ApplyResources(this._ListBoxLog, "_ListBoxLog");
      this._ListBoxLog.ContextMenuStrip = this._ContextMenuStripLogging;
      this._ListBoxLog.FormattingEnabled = true;
      this._ListBoxLog.Name = "_ListBoxLog";
      // 
      // _ContextMenuStripLogging
      // 
      resources.ApplyResources(this._ContextMenuStripLogging, "_ContextMenuStripLogging");
      this._ContextMenuStripLogging.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CopyLogToClipboardToolStripMenuItem});
      this._ContextMenuStripLogging.Name = "_ContextMenuStripLogging";
      // 
      // _CopyLogToClipboardToolStripMenuItem
      // 
      resources.ApplyResources(this._CopyLogToClipboardToolStripMenuItem, "_CopyLogToClipboardToolStripMenuItem");
      this._CopyLogToClipboardToolStripMenuItem.Name = "_CopyLogToClipboardToolStripMenuItem";
      this._CopyLogToClipboardToolStripMenuItem.Click += new System.EventHandler(this._CopyLogToClipboardToolStripMenuItem_Click);
      // 
      // _LabelLogging
      // 
      resources.ApplyResources(this._LabelLogging, "_LabelLogging");
      this._LabelLogging.Name = "_LabelLogging";
      // 
      // _PictureBoxLogo
      // 
      resources.ApplyResources(this._PictureBoxLogo, "_PictureBoxLogo");
      this._PictureBoxLogo.Image = global::Dravodor.JalmeZo.ServerManagement.Plugin.Resources.folder_out;
      this._PictureBoxLogo.Name = "_PictureBoxLogo";
      this._PictureBoxLogo.TabStop = false;
      // 
      // _LabelMainHeader
      // 
      resources.ApplyResources(this._LabelMainHeader, "_LabelMainHeader");
      this._LabelMainHeader.Name = "_LabelMainHeader";
      // 
      // _LabelDescr
      // 
      resources.ApplyResources(this._LabelDescr, "_LabelDescr");
      this._LabelDescr.AutoEllipsis = true;
      this._LabelDescr.Name = "_LabelDescr";
      // 
      // _ButtonSelectSrcFolders
      // 
      resources.ApplyResources(this._ButtonSelectSrcFolders, "_ButtonSelectSrcFolders");
      this._ButtonSelectSrcFolders.Name = "_ButtonSelectSrcFolders";
      this._ButtonSelectSrcFolders.UseVisualStyleBackColor = true;
      this._ButtonSelectSrcFolders.Click += new System.EventHandler(this._ButtonSelectSrcFolders_Click);
      // 
      // _ButtonSelectDestFolder
      // 
      resources.ApplyResources(this._ButtonSelectDestFolder, "_ButtonSelectDestFolder");
      this._ButtonSelectDestFolder.Name = "_ButtonSelectDestFolder";
      this._ButtonSelectDestFolder.UseVisualStyleBackColor = true;
      this._ButtonSelectDestFolder.Click += new System.EventHandler(this._ButtonSelectDestFolder_Click);
      // 
      // _CheckBoxRemoveOnlyEmpty
      // 
      resources.ApplyResources(this._CheckBoxRemoveOnlyEmpty, "_CheckBoxRemoveOnlyEmpty");
      this._CheckBoxRemoveOnlyEmpty.Name = "_CheckBoxRemoveOnlyEmpty";
      this._CheckBoxRemoveOnlyEmpty.UseVisualStyleBackColor = true;
      // 
      // MoveFolderForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._CheckBoxRemoveOnlyEmpty);
      this.Controls.Add(this._ButtonSelectDestFolder);
      this.Controls.Add(this._ButtonSelectSrcFolders);
      this.Controls.Add(this._LabelDescr);
      this.Controls.Add(this._LabelMainHeader);
      this.Controls.Add(this._PictureBoxLogo);
      this.Controls.Add(this._LabelLogging);
      this.Controls.Add(this._ListBoxLog);
      this.Controls.Add(this._ButtonStop);
      this.Controls.Add(this._ButtonStart);
      this.Controls.Add(this._RadioButtonMoveToNewFolder);
      this.Controls.Add(this._RadioButtonDeleteFolders);
      this.Controls.Add(this._TextBoxDestFolder);
      this.Controls.Add(this._LabelDestFolder);
      this.Controls.Add(this._TextBoxSrcFolders);
      this.Controls.Add(this._LabelMain);
      this.Controls.Add(this._ButtonClose);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MoveFolderForm";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MoveFolderForm_FormClosed);
      this.Load += new System.EventHandler(this.MoveFolderForm_Load);
      this._ContextMenuStripLogging.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._PictureBoxLogo)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button _ButtonClose;
    private System.Windows.Forms.Label _LabelMain;
    private System.Windows.Forms.TextBox _TextBoxSrcFolders;
    private System.Windows.Forms.Label _LabelDestFolder;
    private System.Windows.Forms.TextBox _TextBoxDestFolder;
    private System.Windows.Forms.RadioButton _RadioButtonDeleteFolders;
    private System.Windows.Forms.RadioButton _RadioButtonMoveToNewFolder;
    private System.Windows.Forms.Button _ButtonStart;
    private System.ComponentModel.BackgroundWorker _BackgroundWorker;
    private System.Windows.Forms.Button _ButtonStop;
    private System.Windows.Forms.ListBox _ListBoxLog;
    private System.Windows.Forms.Label _LabelLogging;
    private System.Windows.Forms.PictureBox _PictureBoxLogo;
    private System.Windows.Forms.Label _LabelMainHeader;
    private System.Windows.Forms.Label _LabelDescr;
    private System.Windows.Forms.Button _ButtonSelectSrcFolders;
    private System.Windows.Forms.Button _ButtonSelectDestFolder;
    private System.Windows.Forms.ContextMenuStrip _ContextMenuStripLogging;
    private System.Windows.Forms.ToolStripMenuItem _CopyLogToClipboardToolStripMenuItem;
    private System.Windows.Forms.CheckBox _CheckBoxRemoveOnlyEmpty;
  }
}
