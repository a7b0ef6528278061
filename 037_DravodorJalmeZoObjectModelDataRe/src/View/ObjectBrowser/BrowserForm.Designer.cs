namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser
{
	partial class BrowserForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support. Do not change the contents of this method with the Code Editor.
		/// </summary>
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container ();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( BrowserForm ) );
			this._StatusStrip = new System.Windows.Forms.StatusStrip ();
			this._TotalStatusLabel = new System.Windows.Forms.ToolStripStatusLabel ();
			this._HelpLinkStatusLabel = new System.Windows.Forms.ToolStripStatusLabel ();
			this._ContextMenuStripObjectsTreeView = new System.Windows.Forms.ContextMenuStrip ( this.components );
			this._CreateDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._CreateObjectToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._RemoveObjectReferenceToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._ContextMenuSeparatorAfterCreateRemoveObject = new System.Windows.Forms.ToolStripSeparator ();
			this._CleanObjectsToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._RefreshDataToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._MainMenuStrip = new System.Windows.Forms.MenuStrip ();
			this._FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._MenuSeparatorCreateRemoveObject = new System.Windows.Forms.ToolStripSeparator ();
			this._RefreshDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator ();
			this._ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._ViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._ShowCategoryIconsOnCategoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._ToolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._OptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._SettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._ShowHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._MainToolStrip = new System.Windows.Forms.ToolStrip ();
			this._RefreshDataToolStripButton = new System.Windows.Forms.ToolStripButton ();
			this._RemoveObjectReferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._SaveFileDialog = new System.Windows.Forms.SaveFileDialog ();
			this._ActionCreateNewObject = new Dravodor.FUIS.Action ( this.components );
			this._ActionRemoveObjectReference = new Dravodor.FUIS.Action ( this.components );
			this._ActionRefreshData = new Dravodor.FUIS.Action ( this.components );
			this._ActionSeparatorAfterCreateRemoveObject = new Dravodor.FUIS.Action ( this.components );
			this._Splitter = new System.Windows.Forms.Splitter ();
			this._ActionCleaningObjects = new Dravodor.FUIS.Action ( this.components );
			this._ActionCreateDocument = new Dravodor.FUIS.Action ( this.components );
			this._ObjectsTreeViewControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl ();
			this._StatusStrip.SuspendLayout ();
			this._ContextMenuStripObjectsTreeView.SuspendLayout ();
			this._MainMenuStrip.SuspendLayout ();
			this._MainToolStrip.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// _StatusStrip
			// 
			resources.ApplyResources ( this._StatusStrip, "_StatusStrip" );
			this._StatusStrip.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this._TotalStatusLabel,
            this._HelpLinkStatusLabel} );
			this._StatusStrip.Name = "_StatusStrip";
			// 
			// _TotalStatusLabel
			// 
			this._TotalStatusLabel.Name = "_TotalStatusLabel";
			resources.ApplyResources ( this._TotalStatusLabel, "_TotalStatusLabel" );
			// 
			// _HelpLinkStatusLabel
			// 
			this._HelpLinkStatusLabel.IsLink = true;
			this._HelpLinkStatusLabel.Name = "_HelpLinkStatusLabel";
			resources.ApplyResources ( this._HelpLinkStatusLabel, "_HelpLinkStatusLabel" );
			// 
			// _ContextMenuStripObjectsTreeView
			// 
			this._ContextMenuStripObjectsTreeView.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this._CreateDocumentToolStripMenuItem,
            this._CreateObjectToolStripContextMenuItem,
            this._RemoveObjectReferenceToolStripContextMenuItem,
            this._ContextMenuSeparatorAfterCreateRemoveObject,
            this._CleanObjectsToolStripContextMenuItem,
            this._RefreshDataToolStripContextMenuItem} );
			this._ContextMenuStripObjectsTreeView.Name = "_ContextMenuStripObjectsTreeView";
			resources.ApplyResources ( this._ContextMenuStripObjectsTreeView, "_ContextMenuStripObjectsTreeView" );
			this._ContextMenuStripObjectsTreeView.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler ( this._ContextMenuStripObjectsTreeView_Closed );
			this._ContextMenuStripObjectsTreeView.Opening += new System.ComponentModel.CancelEventHandler ( this._ContextMenuStripObjectsTreeView_Opening );
			// 
			// _CreateDocumentToolStripMenuItem
			// 
			this._CreateDocumentToolStripMenuItem.Name = "_CreateDocumentToolStripMenuItem";
			resources.ApplyResources ( this._CreateDocumentToolStripMenuItem, "_CreateDocumentToolStripMenuItem" );
			// 
			// _CreateObjectToolStripContextMenuItem
			// 
			this._CreateObjectToolStripContextMenuItem.Name = "_CreateObjectToolStripContextMenuItem";
			resources.ApplyResources ( this._CreateObjectToolStripContextMenuItem, "_CreateObjectToolStripContextMenuItem" );
			// 
			// _RemoveObjectReferenceToolStripContextMenuItem
			// 
			this._RemoveObjectReferenceToolStripContextMenuItem.Name = "_RemoveObjectReferenceToolStripContextMenuItem";
			resources.ApplyResources ( this._RemoveObjectReferenceToolStripContextMenuItem, "_RemoveObjectReferenceToolStripContextMenuItem" );
			// 
			// _ContextMenuSeparatorAfterCreateRemoveObject
			// 
			this._ContextMenuSeparatorAfterCreateRemoveObject.Name = "_ContextMenuSeparatorAfterCreateRemoveObject";
			resources.ApplyResources ( this._ContextMenuSeparatorAfterCreateRemoveObject, "_ContextMenuSeparatorAfterCreateRemoveObject" );
			// 
			// _CleanObjectsToolStripContextMenuItem
			// 
			this._CleanObjectsToolStripContextMenuItem.Name = "_CleanObjectsToolStripContextMenuItem";
			resources.ApplyResources ( this._CleanObjectsToolStripContextMenuItem, "_CleanObjectsToolStripContextMenuItem" );
			// 
			// _RefreshDataToolStripContextMenuItem
			// 
			this._RefreshDataToolStripContextMenuItem.Name = "_RefreshDataToolStripContextMenuItem";
			resources.ApplyResources ( this._RefreshDataToolStripContextMenuItem, "_RefreshDataToolStripContextMenuItem" );
			// 
			// _MainMenuStrip
			// 
			resources.ApplyResources ( this._MainMenuStrip, "_MainMenuStrip" );
			this._MainMenuStrip.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this._FileToolStripMenuItem,
            this._EditToolStripMenuItem,
            this._ViewToolStripMenuItem,
            this._ToolsToolStripMenuItem,
            this._HelpToolStripMenuItem} );
			this._MainMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this._MainMenuStrip.Name = "_MainMenuStrip";
			this._MainMenuStrip.ShowItemToolTips = true;
			// 
			// _FileToolStripMenuItem
			// 
			this._FileToolStripMenuItem.DropDownItems.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this._MenuSeparatorCreateRemoveObject,
            this._RefreshDataToolStripMenuItem,
            this.toolStripSeparator5,
            this._ExitToolStripMenuItem} );
			this._FileToolStripMenuItem.Name = "_FileToolStripMenuItem";
			resources.ApplyResources ( this._FileToolStripMenuItem, "_FileToolStripMenuItem" );
			// 
			// _MenuSeparatorCreateRemoveObject
			// 
			this._MenuSeparatorCreateRemoveObject.Name = "_MenuSeparatorCreateRemoveObject";
			resources.ApplyResources ( this._MenuSeparatorCreateRemoveObject, "_MenuSeparatorCreateRemoveObject" );
			// 
			// _RefreshDataToolStripMenuItem
			// 
			resources.ApplyResources ( this._RefreshDataToolStripMenuItem, "_RefreshDataToolStripMenuItem" );
			this._RefreshDataToolStripMenuItem.Name = "_RefreshDataToolStripMenuItem";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources ( this.toolStripSeparator5, "toolStripSeparator5" );
			// 
			// _ExitToolStripMenuItem
			// 
			this._ExitToolStripMenuItem.Name = "_ExitToolStripMenuItem";
			resources.ApplyResources ( this._ExitToolStripMenuItem, "_ExitToolStripMenuItem" );
			this._ExitToolStripMenuItem.Click += new System.EventHandler ( this._ExitToolStripMenuItem_Click );
			// 
			// _EditToolStripMenuItem
			// 
			this._EditToolStripMenuItem.Name = "_EditToolStripMenuItem";
			resources.ApplyResources ( this._EditToolStripMenuItem, "_EditToolStripMenuItem" );
			// 
			// _ViewToolStripMenuItem
			// 
			this._ViewToolStripMenuItem.DropDownItems.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this._ShowCategoryIconsOnCategoriesToolStripMenuItem} );
			this._ViewToolStripMenuItem.Name = "_ViewToolStripMenuItem";
			resources.ApplyResources ( this._ViewToolStripMenuItem, "_ViewToolStripMenuItem" );
			// 
			// _ShowCategoryIconsOnCategoriesToolStripMenuItem
			// 
			this._ShowCategoryIconsOnCategoriesToolStripMenuItem.Name = "_ShowCategoryIconsOnCategoriesToolStripMenuItem";
			resources.ApplyResources ( this._ShowCategoryIconsOnCategoriesToolStripMenuItem, "_ShowCategoryIconsOnCategoriesToolStripMenuItem" );
			// 
			// _ToolsToolStripMenuItem
			// 
			this._ToolsToolStripMenuItem.DropDownItems.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this._OptionsToolStripMenuItem,
            this._SettingsToolStripMenuItem} );
			this._ToolsToolStripMenuItem.Name = "_ToolsToolStripMenuItem";
			resources.ApplyResources ( this._ToolsToolStripMenuItem, "_ToolsToolStripMenuItem" );
			// 
			// _OptionsToolStripMenuItem
			// 
			this._OptionsToolStripMenuItem.Name = "_OptionsToolStripMenuItem";
			resources.ApplyResources ( this._OptionsToolStripMenuItem, "_OptionsToolStripMenuItem" );
			// 
			// _SettingsToolStripMenuItem
			// 
			this._SettingsToolStripMenuItem.Name = "_SettingsToolStripMenuItem";
			resources.ApplyResources ( this._SettingsToolStripMenuItem, "_SettingsToolStripMenuItem" );
			// 
			// _HelpToolStripMenuItem
			// 
			this._HelpToolStripMenuItem.DropDownItems.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this._ShowHelpToolStripMenuItem,
            this._AboutToolStripMenuItem} );
			this._HelpToolStripMenuItem.Name = "_HelpToolStripMenuItem";
			resources.ApplyResources ( this._HelpToolStripMenuItem, "_HelpToolStripMenuItem" );
			// 
			// _ShowHelpToolStripMenuItem
			// 
			this._ShowHelpToolStripMenuItem.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.icon_Help;
			this._ShowHelpToolStripMenuItem.Name = "_ShowHelpToolStripMenuItem";
			resources.ApplyResources ( this._ShowHelpToolStripMenuItem, "_ShowHelpToolStripMenuItem" );
			this._ShowHelpToolStripMenuItem.Click += new System.EventHandler ( this._ShowHelpToolStripMenuItem_Click );
			// 
			// _AboutToolStripMenuItem
			// 
			this._AboutToolStripMenuItem.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.Info;
			this._AboutToolStripMenuItem.Name = "_AboutToolStripMenuItem";
			resources.ApplyResources ( this._AboutToolStripMenuItem, "_AboutToolStripMenuItem" );
			this._AboutToolStripMenuItem.Click += new System.EventHandler ( this._AboutToolStripMenuItem_Click );
			// 
			// _MainToolStrip
			// 
			resources.ApplyResources ( this._MainToolStrip, "_MainToolStrip" );
			this._MainToolStrip.Items.AddRange ( new System.Windows.Forms.ToolStripItem[] {
            this._RefreshDataToolStripButton} );
			this._MainToolStrip.Name = "_MainToolStrip";
			// 
			// _RefreshDataToolStripButton
			// 
			this._RefreshDataToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources ( this._RefreshDataToolStripButton, "_RefreshDataToolStripButton" );
			this._RefreshDataToolStripButton.Name = "_RefreshDataToolStripButton";
			// 
			// _RemoveObjectReferenceToolStripMenuItem
			// 
			resources.ApplyResources ( this._RemoveObjectReferenceToolStripMenuItem, "_RemoveObjectReferenceToolStripMenuItem" );
			this._RemoveObjectReferenceToolStripMenuItem.Name = "_RemoveObjectReferenceToolStripMenuItem";
			// 
			// _ActionCreateNewObject
			// 
			this._ActionCreateNewObject.ChildActions = null;
			resources.ApplyResources ( this._ActionCreateNewObject, "_ActionCreateNewObject" );
			this._ActionCreateNewObject.Image = ((System.Drawing.Image)(resources.GetObject ( "_ActionCreateNewObject.Image" )));
			this._ActionCreateNewObject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ActionCreateNewObject.MenuMergeIndex = -1;
			this._ActionCreateNewObject.MenuPath = null;
			this._ActionCreateNewObject.MergeIndex = -1;
			this._ActionCreateNewObject.Name = "ActionCreateNewObject";
			this._ActionCreateNewObject.VisibleInToolbar = true;
			// 
			// _ActionRemoveObjectReference
			// 
			this._ActionRemoveObjectReference.ChildActions = null;
			resources.ApplyResources ( this._ActionRemoveObjectReference, "_ActionRemoveObjectReference" );
			this._ActionRemoveObjectReference.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageRemoveRef;
			this._ActionRemoveObjectReference.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ActionRemoveObjectReference.MenuMergeIndex = -1;
			this._ActionRemoveObjectReference.MenuPath = null;
			this._ActionRemoveObjectReference.MergeIndex = -1;
			this._ActionRemoveObjectReference.Name = "ActionRemoveObjectReference";
			this._ActionRemoveObjectReference.VisibleInToolbar = true;
			// 
			// _ActionRefreshData
			// 
			this._ActionRefreshData.ChildActions = null;
			resources.ApplyResources ( this._ActionRefreshData, "_ActionRefreshData" );
			this._ActionRefreshData.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageRefresh2;
			this._ActionRefreshData.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ActionRefreshData.MenuMergeIndex = -1;
			this._ActionRefreshData.MenuPath = null;
			this._ActionRefreshData.MergeIndex = -1;
			this._ActionRefreshData.Name = "ActionRefresh";
			this._ActionRefreshData.VisibleInToolbar = true;
			// 
			// _ActionSeparatorAfterCreateRemoveObject
			// 
			this._ActionSeparatorAfterCreateRemoveObject.ChildActions = null;
			this._ActionSeparatorAfterCreateRemoveObject.ImageTransparentColor = System.Drawing.Color.Empty;
			this._ActionSeparatorAfterCreateRemoveObject.MenuMergeIndex = -1;
			this._ActionSeparatorAfterCreateRemoveObject.MenuPath = null;
			this._ActionSeparatorAfterCreateRemoveObject.MergeIndex = -1;
			this._ActionSeparatorAfterCreateRemoveObject.Name = null;
			resources.ApplyResources ( this._ActionSeparatorAfterCreateRemoveObject, "_ActionSeparatorAfterCreateRemoveObject" );
			this._ActionSeparatorAfterCreateRemoveObject.VisibleInToolbar = true;
			// 
			// _Splitter
			// 
			resources.ApplyResources ( this._Splitter, "_Splitter" );
			this._Splitter.Name = "_Splitter";
			this._Splitter.TabStop = false;
			// 
			// _ActionCleaningObjects
			// 
			this._ActionCleaningObjects.ChildActions = null;
			resources.ApplyResources ( this._ActionCleaningObjects, "_ActionCleaningObjects" );
			this._ActionCleaningObjects.Image = ((System.Drawing.Image)(resources.GetObject ( "_ActionCleaningObjects.Image" )));
			this._ActionCleaningObjects.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ActionCleaningObjects.MenuMergeIndex = -1;
			this._ActionCleaningObjects.MenuPath = null;
			this._ActionCleaningObjects.MergeIndex = -1;
			this._ActionCleaningObjects.Name = "ActionCleanObjects";
			this._ActionCleaningObjects.VisibleInToolbar = true;
			// 
			// _ActionCreateDocument
			// 
			this._ActionCreateDocument.ChildActions = null;
			resources.ApplyResources ( this._ActionCreateDocument, "_ActionCreateDocument" );
			this._ActionCreateDocument.Image = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.Resources.ImageCreateNew;
			this._ActionCreateDocument.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ActionCreateDocument.MenuMergeIndex = -1;
			this._ActionCreateDocument.MenuPath = null;
			this._ActionCreateDocument.MergeIndex = -1;
			this._ActionCreateDocument.Name = "ActionCreateDocument";
			this._ActionCreateDocument.VisibleInToolbar = true;
			// 
			// _ObjectsTreeViewControl
			// 
			this._ObjectsTreeViewControl.AllowDrop = true;
			this._ObjectsTreeViewControl.ContextMenuStrip = this._ContextMenuStripObjectsTreeView;
			resources.ApplyResources ( this._ObjectsTreeViewControl, "_ObjectsTreeViewControl" );
			this._ObjectsTreeViewControl.DragNDropEnabled = false;
			this._ObjectsTreeViewControl.Name = "_ObjectsTreeViewControl";
			// 
			// BrowserForm
			// 
			resources.ApplyResources ( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.MainMenuStrip = this._MainMenuStrip;
			this.Name = "BrowserForm";
			this.Load += new System.EventHandler ( this.BrowserForm_Load );
			this._StatusStrip.ResumeLayout ( false );
			this._StatusStrip.PerformLayout ();
			this._ContextMenuStripObjectsTreeView.ResumeLayout ( false );
			this._MainMenuStrip.ResumeLayout ( false );
			this._MainMenuStrip.PerformLayout ();
			this._MainToolStrip.ResumeLayout ( false );
			this._MainToolStrip.PerformLayout ();
			this.ResumeLayout ( false );
		}

		private System.Windows.Forms.ToolStrip _MainToolStrip;
		private System.Windows.Forms.ToolStripButton _RefreshDataToolStripButton;
		private System.Windows.Forms.SaveFileDialog _SaveFileDialog;
		private System.Windows.Forms.StatusStrip _StatusStrip;
		private System.Windows.Forms.MenuStrip _MainMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _FileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _ExitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _EditToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _ToolsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _OptionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _HelpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _ViewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _AboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _RemoveObjectReferenceToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator _MenuSeparatorCreateRemoveObject;
		private System.Windows.Forms.ToolStripMenuItem _RefreshDataToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _ShowCategoryIconsOnCategoriesToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip _ContextMenuStripObjectsTreeView;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl _ObjectsTreeViewControl;
		private Dravodor.FUIS.Action _ActionCreateNewObject;
		private System.Windows.Forms.ToolStripMenuItem _CreateObjectToolStripContextMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _RemoveObjectReferenceToolStripContextMenuItem;
		private Dravodor.FUIS.Action _ActionRemoveObjectReference;
		private Dravodor.FUIS.Action _ActionRefreshData;
		private System.Windows.Forms.ToolStripMenuItem _RefreshDataToolStripContextMenuItem;
		private System.Windows.Forms.ToolStripSeparator _ContextMenuSeparatorAfterCreateRemoveObject;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private Dravodor.FUIS.Action _ActionSeparatorAfterCreateRemoveObject;
		private System.Windows.Forms.ToolStripMenuItem _ShowHelpToolStripMenuItem;
		private System.Windows.Forms.Splitter _Splitter;
		private System.Windows.Forms.ToolStripMenuItem _SettingsToolStripMenuItem;
		private Dravodor.FUIS.Action _ActionCleaningObjects;
		private System.Windows.Forms.ToolStripMenuItem _CleanObjectsToolStripContextMenuItem;
		private Dravodor.FUIS.Action _ActionCreateDocument;
		private System.Windows.Forms.ToolStripMenuItem _CreateDocumentToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel _TotalStatusLabel;
		private System.Windows.Forms.ToolStripStatusLabel _HelpLinkStatusLabel;
	}
}
