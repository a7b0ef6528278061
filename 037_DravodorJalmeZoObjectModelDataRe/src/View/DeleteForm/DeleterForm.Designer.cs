namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DeleteForm
{
  partial class DeleterForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleterForm));
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this._DeadObjectOIDsCheckedListBox = new System.Windows.Forms.CheckedListBox();
      this._PropsTextBox = new System.Windows.Forms.TextBox();
      this._ButtonCancel = new System.Windows.Forms.Button();
      this._ButtonApply = new System.Windows.Forms.Button();
      this._ButtonSelectAll = new System.Windows.Forms.Button();
      this._ButtonSelectionResetAll = new System.Windows.Forms.Button();
      this._TextBoxOIDToSearch = new System.Windows.Forms.TextBox();
      this._ButtonDoSearchOID = new System.Windows.Forms.Button();
      this._ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this._ContextMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.splitContainer1.Location = new System.Drawing.Point(2, 27);
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this._DeadObjectOIDsCheckedListBox);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this._PropsTextBox);
      this.splitContainer1.Size = new System.Drawing.Size(538, 273);
      this.splitContainer1.SplitterDistance = 178;
      this.splitContainer1.TabIndex = 0;
      // 
      // _DeadObjectOIDsCheckedListBox
      // 
      this._DeadObjectOIDsCheckedListBox.ContextMenuStrip = this._ContextMenu;
      this._DeadObjectOIDsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this._DeadObjectOIDsCheckedListBox.FormattingEnabled = true;
      this._DeadObjectOIDsCheckedListBox.Location = new System.Drawing.Point(0, 0);
      this._DeadObjectOIDsCheckedListBox.Name = "_DeadObjectOIDsCheckedListBox";
      this._DeadObjectOIDsCheckedListBox.Size = new System.Drawing.Size(178, 259);
      this._DeadObjectOIDsCheckedListBox.TabIndex = 2;
      this._DeadObjectOIDsCheckedListBox.SelectedIndexChanged += new System.EventHandler(this._DeadObjectOIDsCheckedListBox_SelectedIndexChanged);
      this._DeadObjectOIDsCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._DeadObjectOIDsCheckedListBox_ItemCheck);
      // 
      // _PropsTextBox
      // 
      this._PropsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this._PropsTextBox.Location = new System.Drawing.Point(0, 0);
      this._PropsTextBox.Multiline = true;
      this._PropsTextBox.Name = "_PropsTextBox";
      this._PropsTextBox.ReadOnly = true;
      this._PropsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this._PropsTextBox.Size = new System.Drawing.Size(356, 273);
      this._PropsTextBox.TabIndex = 0;
      // 
      // _ButtonCancel
      // 
      this._ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._ButtonCancel.Location = new System.Drawing.Point(455, 306);
      this._ButtonCancel.Name = "_ButtonCancel";
      this._ButtonCancel.Size = new System.Drawing.Size(75, 23);
      this._ButtonCancel.TabIndex = 6;
      this._ButtonCancel.Text = "Закрыть";
      this._ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // _ButtonApply
      // 
      this._ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._ButtonApply.Location = new System.Drawing.Point(374, 306);
      this._ButtonApply.Name = "_ButtonApply";
      this._ButtonApply.Size = new System.Drawing.Size(75, 23);
      this._ButtonApply.TabIndex = 5;
      this._ButtonApply.Text = "Удалить";
      this._ButtonApply.UseVisualStyleBackColor = true;
      this._ButtonApply.Click += new System.EventHandler(this._ButtonApply_Click);
      // 
      // _ButtonSelectAll
      // 
      this._ButtonSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._ButtonSelectAll.Location = new System.Drawing.Point(12, 306);
      this._ButtonSelectAll.Name = "_ButtonSelectAll";
      this._ButtonSelectAll.Size = new System.Drawing.Size(100, 23);
      this._ButtonSelectAll.TabIndex = 3;
      this._ButtonSelectAll.Text = "Выделить все";
      this._ButtonSelectAll.UseVisualStyleBackColor = true;
      this._ButtonSelectAll.Click += new System.EventHandler(this._ButtonSelectAll_Click);
      // 
      // _ButtonSelectionResetAll
      // 
      this._ButtonSelectionResetAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._ButtonSelectionResetAll.Location = new System.Drawing.Point(118, 306);
      this._ButtonSelectionResetAll.Name = "_ButtonSelectionResetAll";
      this._ButtonSelectionResetAll.Size = new System.Drawing.Size(100, 23);
      this._ButtonSelectionResetAll.TabIndex = 4;
      this._ButtonSelectionResetAll.Text = "Очистить все";
      this._ButtonSelectionResetAll.UseVisualStyleBackColor = true;
      this._ButtonSelectionResetAll.Click += new System.EventHandler(this._ButtonSelectionResetAll_Click);
      // 
      // _TextBoxOIDToSearch
      // 
      this._TextBoxOIDToSearch.Location = new System.Drawing.Point(2, 1);
      this._TextBoxOIDToSearch.Name = "_TextBoxOIDToSearch";
      this._TextBoxOIDToSearch.Size = new System.Drawing.Size(417, 20);
      this._TextBoxOIDToSearch.TabIndex = 0;
      // 
      // _ButtonDoSearchOID
      // 
      this._ButtonDoSearchOID.Location = new System.Drawing.Point(425, 0);
      this._ButtonDoSearchOID.Name = "_ButtonDoSearchOID";
      this._ButtonDoSearchOID.Size = new System.Drawing.Size(115, 24);
      this._ButtonDoSearchOID.TabIndex = 1;
      this._ButtonDoSearchOID.Text = "Искать в списке";
      this._ButtonDoSearchOID.UseVisualStyleBackColor = true;
      this._ButtonDoSearchOID.Click += new System.EventHandler(this._ButtonDoSearchOID_Click);
      // 
      // _ContextMenu
      // 
      this._ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CopyToolStripMenuItem});
      this._ContextMenu.Name = "_ContextMenu";
      this._ContextMenu.Size = new System.Drawing.Size(155, 48);
      // 
      // _CopyToolStripMenuItem
      // 
      this._CopyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_CopyToolStripMenuItem.Image")));
      this._CopyToolStripMenuItem.Name = "_CopyToolStripMenuItem";
      this._CopyToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
      this._CopyToolStripMenuItem.Text = "Копировать..";
      this._CopyToolStripMenuItem.Click += new System.EventHandler(this._CopyToolStripMenuItem_Click);
      // 
      // DeleterForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._ButtonCancel;
      this.ClientSize = new System.Drawing.Size(542, 341);
      this.Controls.Add(this._ButtonDoSearchOID);
      this.Controls.Add(this._TextBoxOIDToSearch);
      this.Controls.Add(this._ButtonSelectionResetAll);
      this.Controls.Add(this._ButtonSelectAll);
      this.Controls.Add(this._ButtonApply);
      this.Controls.Add(this._ButtonCancel);
      this.Controls.Add(this.splitContainer1);
      this.Name = "DeleterForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Выберите объекты для удаления";
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.Panel2.PerformLayout();
      this.splitContainer1.ResumeLayout(false);
      this._ContextMenu.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.CheckedListBox _DeadObjectOIDsCheckedListBox;
    private System.Windows.Forms.TextBox _PropsTextBox;
    private System.Windows.Forms.Button _ButtonCancel;
    private System.Windows.Forms.Button _ButtonApply;
    private System.Windows.Forms.Button _ButtonSelectAll;
    private System.Windows.Forms.Button _ButtonSelectionResetAll;
    private System.Windows.Forms.TextBox _TextBoxOIDToSearch;
    private System.Windows.Forms.Button _ButtonDoSearchOID;
    private System.Windows.Forms.ContextMenuStrip _ContextMenu;
    private System.Windows.Forms.ToolStripMenuItem _CopyToolStripMenuItem;
  }
}
