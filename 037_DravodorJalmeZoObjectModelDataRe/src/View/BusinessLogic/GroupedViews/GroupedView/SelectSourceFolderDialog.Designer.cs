using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedView
{
	public partial class SelectSourceFolderDialog: Form
	{
		private System.ComponentModel.IContainer components = null;

		#region Constructor
		public SelectSourceFolderDialog()
		{
			InitializeComponent();
			
			_TreeView.AfterSelect += new System.EventHandler(_TreeView_AfterSelect);
			_TreeView.OnObjectChoosed += new System.EventHandler(_TreeView_OnObjectChoosed);

			FontApplier.ApplyFont(this);

			_OKButton.Enabled = false;
		}
		#endregion

		#region Handler
		void _TreeView_OnObjectChoosed(object sender, System.EventArgs e)
		{
			if (_TreeView.SelectedObject != null)
			{
				DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void _TreeView_AfterSelect(object sender, EventArgs e)
		{
			_OKButton.Enabled = _TreeView.SelectedObject != null;
		}
		#endregion

		#region Load
		public void Load(Dictionary<DS.OID, DS.TPropertyTag> rootToHierarchyTag, Data.IJalmeZoSession session, DS.OID selectedOID)
		{
			foreach (KeyValuePair<DS.OID, DS.TPropertyTag> pair in rootToHierarchyTag)
			{
				Data.IObjectHolder objectHolder = session.OpenObject(pair.Key);
				if (!ApplicationServer.Converters.PropertyTag.IsEmpty(pair.Value))
				{
					_TreeView.AppendRootObject(objectHolder, null, new DS.TPropertyTag[] { pair.Value });
				}
				else
				{
					_TreeView.AppendRootObject(objectHolder, null, null);
				}
			}

			Data.IObjectHolder selectedHolder = session.OpenObject(selectedOID);
			if (selectedHolder != null)
			{
				_TreeView.SelectedObject = selectedHolder;
			}

		}
		#endregion

		#region SelectedOID
		public DS.OID SelectedOID
		{
			get { return _TreeView.SelectedObject.Id; }
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region CodeGen
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSourceFolderDialog));
			this.panel1 = new System.Windows.Forms.Panel();
			this._OKButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this._TreeView = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._OKButton);
			this.panel1.Controls.Add(this._CancelButton);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// _OKButton
			// 
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			// 
			// _CancelButton
			// 
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _TreeView
			// 
			this._TreeView.AllowDrop = true;
			resources.ApplyResources(this._TreeView, "_TreeView");
			this._TreeView.DragNDropEnabled = false;
			this._TreeView.Name = "_TreeView";
			// 
			// SelectSourceFolderDialog
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add(this._TreeView);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectSourceFolderDialog";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _OKButton;
		private System.Windows.Forms.Button _CancelButton;
		private Tree.ObjectsTreeViewControl _TreeView;
		#endregion
	}

}
