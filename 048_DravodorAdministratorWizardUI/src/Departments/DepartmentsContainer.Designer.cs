namespace Dravodor.AdministratorWizard.UI.Departments
{
    partial class DepartmentsContainer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepartmentsContainer));
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._ObjectsTreeViewControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl();
            this._DepartmentActorsList = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.DepartmentActorsList();
            this._ToolStrip = new System.Windows.Forms.ToolStrip();
            this._AddDepartmentToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._EditDepartmentToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._DeleteDepartamentToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._MoveDepartmentToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._AddActorToDepartmentToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._MoveActorToolStripButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).BeginInit();
            this._SplitContainer.Panel1.SuspendLayout();
            this._SplitContainer.Panel2.SuspendLayout();
            this._SplitContainer.SuspendLayout();
            this._ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SplitContainer
            // 
            resources.ApplyResources(this._SplitContainer, "_SplitContainer");
            this._SplitContainer.Name = "_SplitContainer";
            // 
            // _SplitContainer.Panel1
            // 
            this._SplitContainer.Panel1.Controls.Add(this._ObjectsTreeViewControl);
            // 
            // _SplitContainer.Panel2
            // 
            this._SplitContainer.Panel2.Controls.Add(this._DepartmentActorsList);
            // 
            // _ObjectsTreeViewControl
            // 
            this._ObjectsTreeViewControl.AllowDrop = true;
            resources.ApplyResources(this._ObjectsTreeViewControl, "_ObjectsTreeViewControl");
            this._ObjectsTreeViewControl.DragNDropEnabled = false;
            this._ObjectsTreeViewControl.Name = "_ObjectsTreeViewControl";
            // 
            // _DepartmentActorsList
            // 
            this._DepartmentActorsList.ActorsVisibility = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsListEx.ActorsVisibilityEnum.User;
            resources.ApplyResources(this._DepartmentActorsList, "_DepartmentActorsList");
            this._DepartmentActorsList.HideAdministrator = true;
            this._DepartmentActorsList.HideAdministratorsGroup = true;
            this._DepartmentActorsList.Name = "_DepartmentActorsList";
            this._DepartmentActorsList.SelectionMode = Dravodor.JalmeZo.ObjectModel.DataRepresentation.SelectionModeEnum.SingleSelect;
            this._DepartmentActorsList.ShowFilter = false;
            // 
            // _ToolStrip
            // 
            resources.ApplyResources(this._ToolStrip, "_ToolStrip");
            this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._ToolStrip.ImageScalingSize = new System.Drawing.Size(48, 48);
            this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._AddDepartmentToolStripButton,
            this._EditDepartmentToolStripButton,
            this._DeleteDepartamentToolStripButton,
            this._MoveDepartmentToolStripButton,
            this._AddActorToDepartmentToolStripButton,
            this._MoveActorToolStripButton});
            this._ToolStrip.Name = "_ToolStrip";
            // 
            // _AddDepartmentToolStripButton
            // 
            this._AddDepartmentToolStripButton.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.Department_add;
            resources.ApplyResources(this._AddDepartmentToolStripButton, "_AddDepartmentToolStripButton");
            this._AddDepartmentToolStripButton.Name = "_AddDepartmentToolStripButton";
            this._AddDepartmentToolStripButton.Click += new System.EventHandler(this._AddDepartmentToolStripButton_Click);
            // 
            // _EditDepartmentToolStripButton
            // 
            this._EditDepartmentToolStripButton.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.Department_edit;
            resources.ApplyResources(this._EditDepartmentToolStripButton, "_EditDepartmentToolStripButton");
            this._EditDepartmentToolStripButton.Name = "_EditDepartmentToolStripButton";
            this._EditDepartmentToolStripButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // _DeleteDepartamentToolStripButton
            // 
            this._DeleteDepartamentToolStripButton.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.Department_delete;
            resources.ApplyResources(this._DeleteDepartamentToolStripButton, "_DeleteDepartamentToolStripButton");
            this._DeleteDepartamentToolStripButton.Name = "_DeleteDepartamentToolStripButton";
            this._DeleteDepartamentToolStripButton.Click += new System.EventHandler(this._DeleteDepartamentToolStripButton_Click);
            // 
            // _MoveDepartmentToolStripButton
            // 
            this._MoveDepartmentToolStripButton.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.Department_move;
            resources.ApplyResources(this._MoveDepartmentToolStripButton, "_MoveDepartmentToolStripButton");
            this._MoveDepartmentToolStripButton.Name = "_MoveDepartmentToolStripButton";
            this._MoveDepartmentToolStripButton.Click += new System.EventHandler(this._MoveDepartmentToolStripButton_Click);
            // 
            // _AddActorToDepartmentToolStripButton
            // 
            this._AddActorToDepartmentToolStripButton.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.user1_add;
            resources.ApplyResources(this._AddActorToDepartmentToolStripButton, "_AddActorToDepartmentToolStripButton");
            this._AddActorToDepartmentToolStripButton.Name = "_AddActorToDepartmentToolStripButton";
            this._AddActorToDepartmentToolStripButton.Click += new System.EventHandler(this._AddActorToDepartmentToolStripButton_Click);
            // 
            // _MoveActorToolStripButton
            // 
            this._MoveActorToolStripButton.Image = Resources.user1_move;
            resources.ApplyResources(this._MoveActorToolStripButton, "_MoveActorToolStripButton");
            this._MoveActorToolStripButton.Name = "_MoveActorToolStripButton";
            this._MoveActorToolStripButton.Click += new System.EventHandler(this._ToolStripItemMoveActor_Click);
            // 
            // DepartmentsContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SplitContainer);
            this.Controls.Add(this._ToolStrip);
            this.Name = "DepartmentsContainer";
            this._SplitContainer.Panel1.ResumeLayout(false);
            this._SplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).EndInit();
            this._SplitContainer.ResumeLayout(false);
            this._DepartmentActorsList.LoadComponentSettings();
            this._ToolStrip.ResumeLayout(false);
            this._ToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip _ToolStrip;
        private System.Windows.Forms.ToolStripButton _AddDepartmentToolStripButton;
        private System.Windows.Forms.ToolStripButton _EditDepartmentToolStripButton;
        private System.Windows.Forms.ToolStripButton _DeleteDepartamentToolStripButton;
        private System.Windows.Forms.SplitContainer _SplitContainer;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl _ObjectsTreeViewControl;
        private System.Windows.Forms.ToolStripButton _AddActorToDepartmentToolStripButton;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.DepartmentActorsList _DepartmentActorsList;
        private System.Windows.Forms.ToolStripButton _MoveActorToolStripButton;
        private System.Windows.Forms.ToolStripButton _MoveDepartmentToolStripButton;


    }
}
