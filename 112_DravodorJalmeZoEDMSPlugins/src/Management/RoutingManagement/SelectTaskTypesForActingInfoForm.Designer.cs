namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    partial class SelectTaskTypesForActingInfoForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTaskTypesForActingInfoForm));
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._PictureBoxWorkflowNotifs = new System.Windows.Forms.PictureBox();
            this._ListViewTaskCategories = new System.Windows.Forms.ListView();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxWorkflowNotifs)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            this._ButtonOK.Click += new System.EventHandler(this._ButtonOK_Click);
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _PictureBoxWorkflowNotifs
            // 
            resources.ApplyResources(this._PictureBoxWorkflowNotifs, "_PictureBoxWorkflowNotifs");
            this._PictureBoxWorkflowNotifs.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.acting_executor_in_task;
            this._PictureBoxWorkflowNotifs.Name = "_PictureBoxWorkflowNotifs";
            this._PictureBoxWorkflowNotifs.TabStop = false;
            // 
            // _ListViewTaskCategories
            // 
            resources.ApplyResources(this._ListViewTaskCategories, "_ListViewTaskCategories");
            this._ListViewTaskCategories.CheckBoxes = true;
            this._ListViewTaskCategories.FullRowSelect = true;
            this._ListViewTaskCategories.Name = "_ListViewTaskCategories";
            this._ListViewTaskCategories.UseCompatibleStateImageBehavior = false;
            this._ListViewTaskCategories.View = System.Windows.Forms.View.List;
            // 
            // SelectTaskTypesForActingInfoForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._ListViewTaskCategories);
            this.Controls.Add(this._PictureBoxWorkflowNotifs);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectTaskTypesForActingInfoForm";
            this.Load += new System.EventHandler(this.SelectTaskTypesForActingInfoForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxWorkflowNotifs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.PictureBox _PictureBoxWorkflowNotifs;
        private System.Windows.Forms.ListView _ListViewTaskCategories;
    }
}
