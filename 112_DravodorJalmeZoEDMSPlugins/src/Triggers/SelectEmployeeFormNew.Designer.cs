namespace Dravodor.JalmeZo.EDMS.Plugins.Triggers
{
    partial class SelectEmployeeFormNew
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectEmployeeFormNew));
            this._EmployeesGroupBox = new System.Windows.Forms.GroupBox();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._AddButton = new System.Windows.Forms.Button();
            this._EmployeesListView = new System.Windows.Forms.ListView();
            this._EmployeesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _EmployeesGroupBox
            // 
            this._EmployeesGroupBox.Controls.Add(this._DeleteButton);
            this._EmployeesGroupBox.Controls.Add(this._AddButton);
            this._EmployeesGroupBox.Controls.Add(this._EmployeesListView);
            resources.ApplyResources(this._EmployeesGroupBox, "_EmployeesGroupBox");
            this._EmployeesGroupBox.Name = "_EmployeesGroupBox";
            this._EmployeesGroupBox.TabStop = false;
            // 
            // _DeleteButton
            // 
            resources.ApplyResources(this._DeleteButton, "_DeleteButton");
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _AddButton
            // 
            resources.ApplyResources(this._AddButton, "_AddButton");
            this._AddButton.Name = "_AddButton";
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _EmployeesListView
            // 
            resources.ApplyResources(this._EmployeesListView, "_EmployeesListView");
            this._EmployeesListView.HideSelection = false;
            this._EmployeesListView.Name = "_EmployeesListView";
            this._EmployeesListView.UseCompatibleStateImageBehavior = false;
            this._EmployeesListView.View = System.Windows.Forms.View.List;
            this._EmployeesListView.SelectedIndexChanged += new System.EventHandler(this._EmployeesListView_SelectedIndexChanged);
            // 
            // SelectEmployeeFormNew
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._EmployeesGroupBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectEmployeeFormNew";
            this.Load += new System.EventHandler(this.SelectEmployeeFormNew_Load);
            this._EmployeesGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox _EmployeesGroupBox;
        private System.Windows.Forms.ListView _EmployeesListView;
        private System.Windows.Forms.Button _DeleteButton;
        private System.Windows.Forms.Button _AddButton;
    }
}
