namespace Dravodor.AdministratorWizard.UI.MainForm
{
    partial class BaseMainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseMainForm));
            this._ToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this._StatusStrip = new System.Windows.Forms.StatusStrip();
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._NavigationPanel = new System.Windows.Forms.Panel();
            this._NavigationListView = new System.Windows.Forms.ListView();
            this._ImageList = new System.Windows.Forms.ImageList(this.components);
            this._MainPanel = new System.Windows.Forms.Panel();
            this._HelpLinkControl = new Dravodor.FUIS.HelpLink.HelpLinkControl();
            this._MainMenuStrip = new System.Windows.Forms.MenuStrip();
            this._FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._RunTheAdvancedAdministrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTools = new System.Windows.Forms.ToolStripMenuItem();
            this._OptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolStripContainer.BottomToolStripPanel.SuspendLayout();
            this._ToolStripContainer.ContentPanel.SuspendLayout();
            this._ToolStripContainer.TopToolStripPanel.SuspendLayout();
            this._ToolStripContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).BeginInit();
            this._SplitContainer.Panel1.SuspendLayout();
            this._SplitContainer.Panel2.SuspendLayout();
            this._SplitContainer.SuspendLayout();
            this._NavigationPanel.SuspendLayout();
            this._MainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ToolStripContainer.BottomToolStripPanel
            // 
            this._ToolStripContainer.BottomToolStripPanel.Controls.Add(this._StatusStrip);
            // 
            // _ToolStripContainer.ContentPanel
            // 
            this._ToolStripContainer.ContentPanel.Controls.Add(this._SplitContainer);
            resources.ApplyResources(this._ToolStripContainer.ContentPanel, "_ToolStripContainer.ContentPanel");
            resources.ApplyResources(this._ToolStripContainer, "_ToolStripContainer");
            this._ToolStripContainer.Name = "_ToolStripContainer";
            // 
            // _ToolStripContainer.TopToolStripPanel
            // 
            this._ToolStripContainer.TopToolStripPanel.Controls.Add(this._MainMenuStrip);
            // 
            // _StatusStrip
            // 
            resources.ApplyResources(this._StatusStrip, "_StatusStrip");
            this._StatusStrip.Name = "_StatusStrip";
            // 
            // _SplitContainer
            // 
            resources.ApplyResources(this._SplitContainer, "_SplitContainer");
            this._SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._SplitContainer.Name = "_SplitContainer";
            // 
            // _SplitContainer.Panel1
            // 
            this._SplitContainer.Panel1.Controls.Add(this._NavigationPanel);
            // 
            // _SplitContainer.Panel2
            // 
            this._SplitContainer.Panel2.Controls.Add(this._MainPanel);
            this._SplitContainer.Panel2.Controls.Add(this._HelpLinkControl);
            // 
            // _NavigationPanel
            // 
            this._NavigationPanel.Controls.Add(this._NavigationListView);
            resources.ApplyResources(this._NavigationPanel, "_NavigationPanel");
            this._NavigationPanel.Name = "_NavigationPanel";
            // 
            // _NavigationListView
            // 
            resources.ApplyResources(this._NavigationListView, "_NavigationListView");
            this._NavigationListView.HideSelection = false;
            this._NavigationListView.LargeImageList = this._ImageList;
            this._NavigationListView.MultiSelect = false;
            this._NavigationListView.Name = "_NavigationListView";
            this._NavigationListView.UseCompatibleStateImageBehavior = false;
            this._NavigationListView.SelectedIndexChanged += new System.EventHandler(this._NavigationListView_SelectedIndexChanged);
            // 
            // _ImageList
            // 
            this._ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this._ImageList, "_ImageList");
            this._ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _MainPanel
            // 
            resources.ApplyResources(this._MainPanel, "_MainPanel");
            this._MainPanel.Name = "_MainPanel";
            // 
            // _HelpLinkControl
            // 
            resources.ApplyResources(this._HelpLinkControl, "_HelpLinkControl");
            this._HelpLinkControl.Name = "_HelpLinkControl";
            // 
            // _MainMenuStrip
            // 
            resources.ApplyResources(this._MainMenuStrip, "_MainMenuStrip");
            this._MainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._FileToolStripMenuItem,
            this._EditToolStripMenuItem,
            this.MenuItemTools,
            this._HelpToolStripMenuItem});
            this._MainMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this._MainMenuStrip.Name = "_MainMenuStrip";
            this._MainMenuStrip.ShowItemToolTips = true;
            // 
            // _FileToolStripMenuItem
            // 
            this._FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._RunTheAdvancedAdministrationToolStripMenuItem,
            this.toolStripSeparator5,
            this._ExitToolStripMenuItem});
            this._FileToolStripMenuItem.Name = "_FileToolStripMenuItem";
            resources.ApplyResources(this._FileToolStripMenuItem, "_FileToolStripMenuItem");
            // 
            // _RunTheAdvancedAdministrationToolStripMenuItem
            // 
            this._RunTheAdvancedAdministrationToolStripMenuItem.Name = "_RunTheAdvancedAdministrationToolStripMenuItem";
            resources.ApplyResources(this._RunTheAdvancedAdministrationToolStripMenuItem, "_RunTheAdvancedAdministrationToolStripMenuItem");
            this._RunTheAdvancedAdministrationToolStripMenuItem.Click += new System.EventHandler(this._RunTheAdvancedAdministrationToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // _ExitToolStripMenuItem
            // 
            this._ExitToolStripMenuItem.Name = "_ExitToolStripMenuItem";
            resources.ApplyResources(this._ExitToolStripMenuItem, "_ExitToolStripMenuItem");
            this._ExitToolStripMenuItem.Click += new System.EventHandler(this._ExitToolStripMenuItem_Click);
            // 
            // _EditToolStripMenuItem
            // 
            this._EditToolStripMenuItem.Name = "_EditToolStripMenuItem";
            resources.ApplyResources(this._EditToolStripMenuItem, "_EditToolStripMenuItem");
            // 
            // MenuItemTools
            // 
            this.MenuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._OptionsToolStripMenuItem});
            this.MenuItemTools.Name = "MenuItemTools";
            resources.ApplyResources(this.MenuItemTools, "MenuItemTools");
            // 
            // _OptionsToolStripMenuItem
            // 
            this._OptionsToolStripMenuItem.Name = "_OptionsToolStripMenuItem";
            resources.ApplyResources(this._OptionsToolStripMenuItem, "_OptionsToolStripMenuItem");
            // 
            // _HelpToolStripMenuItem
            // 
            this._HelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._AboutToolStripMenuItem});
            this._HelpToolStripMenuItem.Name = "_HelpToolStripMenuItem";
            resources.ApplyResources(this._HelpToolStripMenuItem, "_HelpToolStripMenuItem");
            // 
            // _AboutToolStripMenuItem
            // 
            this._AboutToolStripMenuItem.Name = "_AboutToolStripMenuItem";
            resources.ApplyResources(this._AboutToolStripMenuItem, "_AboutToolStripMenuItem");
            this._AboutToolStripMenuItem.Click += new System.EventHandler(this._AboutToolStripMenuItem_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ToolStripContainer);
            this.Name = "BaseMainForm";
            this._ToolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this._ToolStripContainer.BottomToolStripPanel.PerformLayout();
            this._ToolStripContainer.ContentPanel.ResumeLayout(false);
            this._ToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this._ToolStripContainer.TopToolStripPanel.PerformLayout();
            this._ToolStripContainer.ResumeLayout(false);
            this._ToolStripContainer.PerformLayout();
            this._SplitContainer.Panel1.ResumeLayout(false);
            this._SplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).EndInit();
            this._SplitContainer.ResumeLayout(false);
            this._NavigationPanel.ResumeLayout(false);
            this._MainMenuStrip.ResumeLayout(false);
            this._MainMenuStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.ToolStripContainer _ToolStripContainer;
        protected System.Windows.Forms.StatusStrip _StatusStrip;
        private System.Windows.Forms.SplitContainer _SplitContainer;
        private System.Windows.Forms.Panel _NavigationPanel;
        protected System.Windows.Forms.Panel _MainPanel;
        private Dravodor.FUIS.HelpLink.HelpLinkControl _HelpLinkControl;
        protected System.Windows.Forms.ImageList _ImageList;
        protected System.Windows.Forms.ListView _NavigationListView;
        protected System.Windows.Forms.MenuStrip _MainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _FileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _RunTheAdvancedAdministrationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem _ExitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _EditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTools;
        private System.Windows.Forms.ToolStripMenuItem _OptionsToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem _HelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _AboutToolStripMenuItem;

    }
}
