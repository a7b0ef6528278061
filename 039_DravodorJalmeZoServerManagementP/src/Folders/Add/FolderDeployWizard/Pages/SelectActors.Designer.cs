namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.Add.FolderDeployWizard.Pages
{
    partial class SelectActors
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectActors));
            this._ActorsControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.DepartmentControl2();
            this.SuspendLayout();
            // 
            // _ActorsControl
            // 
            this._ActorsControl.DistributionListsVisiblity = true;
            resources.ApplyResources(this._ActorsControl, "_ActorsControl");
            this._ActorsControl.MultiSelect = true;
            this._ActorsControl.Name = "_ActorsControl";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ActorsControl);
            this.Name = "SelectActors";
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.SelectActors_ValidatePage);
            this.Controls.SetChildIndex(this._ActorsControl, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.DepartmentControl2 _ActorsControl;
    }
}
