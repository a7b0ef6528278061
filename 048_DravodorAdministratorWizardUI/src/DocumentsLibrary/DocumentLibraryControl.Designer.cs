namespace Dravodor.AdministratorWizard.UI.DocumentsLibrary
{
    partial class DocumentLibraryControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentLibraryControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._ObjectsTreeViewControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl();
            this._ContextMenuStripObjectsTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CreateObjectToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._RemoveObjectReferenceToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ContextMenuSeparatorAfterCreateRemoveObject = new System.Windows.Forms.ToolStripSeparator();
            this._RefreshDataToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ActionSeparatorAfterCreateRemoveObject = new Dravodor.FUIS.Action(this.components);
            this._ActionRefreshData = new Dravodor.FUIS.Action(this.components);
            this._ActionRemoveObjectReference = new Dravodor.FUIS.Action(this.components);
            this._ActionCreateNewObject = new Dravodor.FUIS.Action(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this._ContextMenuStripObjectsTreeView.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this._ObjectsTreeViewControl);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // _ObjectsTreeViewControl
            // 
            resources.ApplyResources(this._ObjectsTreeViewControl, "_ObjectsTreeViewControl");
            this._ObjectsTreeViewControl.AllowDrop = true;
            this._ObjectsTreeViewControl.ContextMenuStrip = this._ContextMenuStripObjectsTreeView;
            this._ObjectsTreeViewControl.DragNDropEnabled = false;
            this._ObjectsTreeViewControl.Name = "_ObjectsTreeViewControl";
            // 
            // _ContextMenuStripObjectsTreeView
            // 
            resources.ApplyResources(this._ContextMenuStripObjectsTreeView, "_ContextMenuStripObjectsTreeView");
            this._ContextMenuStripObjectsTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CreateObjectToolStripContextMenuItem,
            this._RemoveObjectReferenceToolStripContextMenuItem,
            this._ContextMenuSeparatorAfterCreateRemoveObject,
            this._RefreshDataToolStripContextMenuItem});
            this._ContextMenuStripObjectsTreeView.Name = "_ContextMenuStripObjectsTreeView";
            this._ContextMenuStripObjectsTreeView.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this._ContextMenuStripObjectsTreeView_Closed);
            this._ContextMenuStripObjectsTreeView.Opening += new System.ComponentModel.CancelEventHandler(this._ContextMenuStripObjectsTreeView_Opening);
            // 
            // _CreateObjectToolStripContextMenuItem
            // 
            resources.ApplyResources(this._CreateObjectToolStripContextMenuItem, "_CreateObjectToolStripContextMenuItem");
            this._CreateObjectToolStripContextMenuItem.Name = "_CreateObjectToolStripContextMenuItem";
            // 
            // _RemoveObjectReferenceToolStripContextMenuItem
            // 
            resources.ApplyResources(this._RemoveObjectReferenceToolStripContextMenuItem, "_RemoveObjectReferenceToolStripContextMenuItem");
            this._RemoveObjectReferenceToolStripContextMenuItem.Name = "_RemoveObjectReferenceToolStripContextMenuItem";
            // 
            // _ContextMenuSeparatorAfterCreateRemoveObject
            // 
            resources.ApplyResources(this._ContextMenuSeparatorAfterCreateRemoveObject, "_ContextMenuSeparatorAfterCreateRemoveObject");
            this._ContextMenuSeparatorAfterCreateRemoveObject.Name = "_ContextMenuSeparatorAfterCreateRemoveObject";
            // 
            // _RefreshDataToolStripContextMenuItem
            // 
            resources.ApplyResources(this._RefreshDataToolStripContextMenuItem, "_RefreshDataToolStripContextMenuItem");
            this._RefreshDataToolStripContextMenuItem.Name = "_RefreshDataToolStripContextMenuItem";
            // 
            // _ActionSeparatorAfterCreateRemoveObject
            // 
            this._ActionSeparatorAfterCreateRemoveObject.ChildActions = null;
            resources.ApplyResources(this._ActionSeparatorAfterCreateRemoveObject, "_ActionSeparatorAfterCreateRemoveObject");
            this._ActionSeparatorAfterCreateRemoveObject.ImageTransparentColor = System.Drawing.Color.Empty;
            this._ActionSeparatorAfterCreateRemoveObject.MenuMergeIndex = -1;
            this._ActionSeparatorAfterCreateRemoveObject.MenuPath = null;
            this._ActionSeparatorAfterCreateRemoveObject.MergeIndex = -1;
            this._ActionSeparatorAfterCreateRemoveObject.Name = null;
            this._ActionSeparatorAfterCreateRemoveObject.VisibleInToolbar = true;
            // 
            // _ActionRefreshData
            // 
            this._ActionRefreshData.ChildActions = null;
            resources.ApplyResources(this._ActionRefreshData, "_ActionRefreshData");
            this._ActionRefreshData.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.Refresh1;
            this._ActionRefreshData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ActionRefreshData.MenuMergeIndex = -1;
            this._ActionRefreshData.MenuPath = null;
            this._ActionRefreshData.MergeIndex = -1;
            this._ActionRefreshData.Name = "ActionRefresh";
            this._ActionRefreshData.VisibleInToolbar = true;
            // 
            // _ActionRemoveObjectReference
            // 
            this._ActionRemoveObjectReference.ChildActions = null;
            resources.ApplyResources(this._ActionRemoveObjectReference, "_ActionRemoveObjectReference");
            this._ActionRemoveObjectReference.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.RemoveRef;
            this._ActionRemoveObjectReference.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ActionRemoveObjectReference.MenuMergeIndex = -1;
            this._ActionRemoveObjectReference.MenuPath = null;
            this._ActionRemoveObjectReference.MergeIndex = -1;
            this._ActionRemoveObjectReference.Name = "ActionRemoveObjectReference";
            this._ActionRemoveObjectReference.VisibleInToolbar = true;
            // 
            // _ActionCreateNewObject
            // 
            this._ActionCreateNewObject.ChildActions = null;
            resources.ApplyResources(this._ActionCreateNewObject, "_ActionCreateNewObject");
            this._ActionCreateNewObject.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.folder_new;
            this._ActionCreateNewObject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ActionCreateNewObject.MenuMergeIndex = -1;
            this._ActionCreateNewObject.MenuPath = null;
            this._ActionCreateNewObject.MergeIndex = -1;
            this._ActionCreateNewObject.Name = "ActionCreateNewObject";
            this._ActionCreateNewObject.VisibleInToolbar = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "DocumentLibraryControl";
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this._ContextMenuStripObjectsTreeView.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl _ObjectsTreeViewControl;
        private System.Windows.Forms.ContextMenuStrip _ContextMenuStripObjectsTreeView;
        private Dravodor.FUIS.Action _ActionCreateNewObject;
        private Dravodor.FUIS.Action _ActionRemoveObjectReference;
        private Dravodor.FUIS.Action _ActionSeparatorAfterCreateRemoveObject;
        private Dravodor.FUIS.Action _ActionRefreshData;
        private System.Windows.Forms.ToolStripMenuItem _CreateObjectToolStripContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _RemoveObjectReferenceToolStripContextMenuItem;
        private System.Windows.Forms.ToolStripSeparator _ContextMenuSeparatorAfterCreateRemoveObject;
        private System.Windows.Forms.ToolStripMenuItem _RefreshDataToolStripContextMenuItem;
    }
}
