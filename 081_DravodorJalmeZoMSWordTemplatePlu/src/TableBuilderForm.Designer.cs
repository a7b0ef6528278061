using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
	partial class TableBuilderForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if ( components != null )
					components.Dispose();
			}

			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableBuilderForm));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this._AttributeTreeViewControl2 = new AttributeTreeViewControl2();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._PreviewContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
			this._Button_Cancel = new System.Windows.Forms.Button();
			this._Button_OK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this._AttributeTreeViewControl2);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
			// 
			// _AttributeTreeViewControl2
			// 
			this._AttributeTreeViewControl2.ChangeSelectionPath = false;
			this._AttributeTreeViewControl2.CheckBoxInsertAsListEnabled = true;
			this._AttributeTreeViewControl2.CheckBoxInsertAsTableEnabled = true;
			this._AttributeTreeViewControl2.CheckedNodes = new string[] {
        };
			resources.ApplyResources(this._AttributeTreeViewControl2, "_AttributeTreeViewControl2");
			this._AttributeTreeViewControl2.ExpandedNodes = new string[] {
        };
			this._AttributeTreeViewControl2.Name = "_AttributeTreeViewControl2";
			this._AttributeTreeViewControl2.SelectionPath = null;
			this._AttributeTreeViewControl2.Session = null;
			this._AttributeTreeViewControl2.ShowHiddenAttributes = false;
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this._PreviewContainerControl);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _PreviewContainerControl
			// 
			resources.ApplyResources(this._PreviewContainerControl, "_PreviewContainerControl");
			this._PreviewContainerControl.IsHorizontalSplitterMoved = false;
			this._PreviewContainerControl.IsVerticalSplitterMoved = false;
			this._PreviewContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_PreviewContainerControl.LinkedDocumentParentOID")));
			this._PreviewContainerControl.Name = "_PreviewContainerControl";
			this._PreviewContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
			this._PreviewContainerControl.SaveSettings = false;
			this._PreviewContainerControl.ShowLinkedDocument = false;
			this._PreviewContainerControl.ViewSite = null;
			// 
			// _Button_Cancel
			// 
			resources.ApplyResources(this._Button_Cancel, "_Button_Cancel");
			this._Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._Button_Cancel.Name = "_Button_Cancel";
			this._Button_Cancel.UseVisualStyleBackColor = true;
			this._Button_Cancel.Click += new System.EventHandler(this._Button_Cancel_Click);
			// 
			// _Button_OK
			// 
			resources.ApplyResources(this._Button_OK, "_Button_OK");
			this._Button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._Button_OK.Name = "_Button_OK";
			this._Button_OK.UseVisualStyleBackColor = true;
			this._Button_OK.Click += new System.EventHandler(this._Button_OK_Click);
			// 
			// TableBuilderForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this._Button_Cancel);
			this.Controls.Add(this._Button_OK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TableBuilderForm";
			this.TopMost = true;
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.SplitContainer splitContainer1;
		private AttributeTreeViewControl2 _AttributeTreeViewControl2;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _PreviewContainerControl;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button _Button_Cancel;
		private System.Windows.Forms.Button _Button_OK;
	}
}
