using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data;
using SW = Dravodor.FUIS.SystemWaitCursor;

using DS;
namespace Dravodor.JalmeZo.TagIDSearchFree.Plugin.Forms
{
    partial class TagIDSearchFreeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button _ButtonCopy;
        private System.Windows.Forms.Button _ButtonClose;
		private System.Windows.Forms.ListBox _ListBoxResults;
		private System.Windows.Forms.TextBox _TextBoxLowID;
		private System.Windows.Forms.TextBox _TextBoxHighID;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button _ButtonSearch;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagIDSearchFreeForm));
            this._ButtonCopy = new System.Windows.Forms.Button();
            this._ButtonClose = new System.Windows.Forms.Button();
            this._ListBoxResults = new System.Windows.Forms.ListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TextBoxLowID = new System.Windows.Forms.TextBox();
            this._TextBoxHighID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._ButtonSearch = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ButtonCopy
            // 
            resources.ApplyResources(this._ButtonCopy, "_ButtonCopy");
            this._ButtonCopy.Name = "_ButtonCopy";
            this._ButtonCopy.UseVisualStyleBackColor = true;
            this._ButtonCopy.Click += new System.EventHandler(this.button_Copy_Click);
            // 
            // _ButtonClose
            // 
            resources.ApplyResources(this._ButtonClose, "_ButtonClose");
            this._ButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonClose.Name = "_ButtonClose";
            this._ButtonClose.UseVisualStyleBackColor = true;
            this._ButtonClose.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // _ListBoxResults
            // 
            this._ListBoxResults.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this._ListBoxResults, "_ListBoxResults");
            this._ListBoxResults.FormattingEnabled = true;
            this._ListBoxResults.MinimumSize = new System.Drawing.Size(247, 134);
            this._ListBoxResults.Name = "_ListBoxResults";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::Dravodor.JalmeZo.TagIDSearchFree.Plugin.Resource.copy;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // _TextBoxLowID
            // 
            resources.ApplyResources(this._TextBoxLowID, "_TextBoxLowID");
            this._TextBoxLowID.MinimumSize = new System.Drawing.Size(101, 20);
            this._TextBoxLowID.Name = "_TextBoxLowID";
            // 
            // _TextBoxHighID
            // 
            resources.ApplyResources(this._TextBoxHighID, "_TextBoxHighID");
            this._TextBoxHighID.MinimumSize = new System.Drawing.Size(101, 20);
            this._TextBoxHighID.Name = "_TextBoxHighID";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _ButtonSearch
            // 
            resources.ApplyResources(this._ButtonSearch, "_ButtonSearch");
            this._ButtonSearch.Name = "_ButtonSearch";
            this._ButtonSearch.UseVisualStyleBackColor = true;
            this._ButtonSearch.Click += new System.EventHandler(this.button_Search_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._TextBoxLowID);
            this.groupBox1.Controls.Add(this._TextBoxHighID);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.MinimumSize = new System.Drawing.Size(253, 72);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this._ListBoxResults);
            this.groupBox2.MinimumSize = new System.Drawing.Size(253, 155);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // TagIDSearchFreeForm
            // 
            this.AcceptButton = this._ButtonSearch;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonClose;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._ButtonCopy);
            this.Controls.Add(this._ButtonClose);
            this.Controls.Add(this._ButtonSearch);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TagIDSearchFreeForm";
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        #endregion
    }
}
