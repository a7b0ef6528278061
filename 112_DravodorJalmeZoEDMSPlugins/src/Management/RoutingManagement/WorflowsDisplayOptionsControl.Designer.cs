namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    partial class WorflowsDisplayOptionsControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorflowsDisplayOptionsControl));
            this._GroupBoxMain = new System.Windows.Forms.GroupBox();
            this._LinkLabelWorkflowsDisplayOptions = new System.Windows.Forms.LinkLabel();
            this._CheckBoxAutoExpandActiveWorkflows = new System.Windows.Forms.CheckBox();
            this._PictureBoxWorkflowExpand = new System.Windows.Forms.PictureBox();
            this._LabelWorkflowsAutoExpand = new System.Windows.Forms.Label();
            this._GroupBoxMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxWorkflowExpand)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBoxMain
            // 
            resources.ApplyResources(this._GroupBoxMain, "_GroupBoxMain");
            this._GroupBoxMain.Controls.Add(this._LinkLabelWorkflowsDisplayOptions);
            this._GroupBoxMain.Controls.Add(this._CheckBoxAutoExpandActiveWorkflows);
            this._GroupBoxMain.Controls.Add(this._PictureBoxWorkflowExpand);
            this._GroupBoxMain.Controls.Add(this._LabelWorkflowsAutoExpand);
            this._GroupBoxMain.Name = "_GroupBoxMain";
            this._GroupBoxMain.TabStop = false;
            // 
            // _LinkLabelWorkflowsDisplayOptions
            // 
            resources.ApplyResources(this._LinkLabelWorkflowsDisplayOptions, "_LinkLabelWorkflowsDisplayOptions");
            this._LinkLabelWorkflowsDisplayOptions.Name = "_LinkLabelWorkflowsDisplayOptions";
            this._LinkLabelWorkflowsDisplayOptions.TabStop = true;
            // 
            // _CheckBoxAutoExpandActiveWorkflows
            // 
            resources.ApplyResources(this._CheckBoxAutoExpandActiveWorkflows, "_CheckBoxAutoExpandActiveWorkflows");
            this._CheckBoxAutoExpandActiveWorkflows.Name = "_CheckBoxAutoExpandActiveWorkflows";
            this._CheckBoxAutoExpandActiveWorkflows.UseVisualStyleBackColor = true;
            // 
            // _PictureBoxWorkflowExpand
            // 
            resources.ApplyResources(this._PictureBoxWorkflowExpand, "_PictureBoxWorkflowExpand");
            this._PictureBoxWorkflowExpand.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.branch_expanded;
            this._PictureBoxWorkflowExpand.Name = "_PictureBoxWorkflowExpand";
            this._PictureBoxWorkflowExpand.TabStop = false;
            // 
            // _LabelWorkflowsAutoExpand
            // 
            resources.ApplyResources(this._LabelWorkflowsAutoExpand, "_LabelWorkflowsAutoExpand");
            this._LabelWorkflowsAutoExpand.Name = "_LabelWorkflowsAutoExpand";
            // 
            // WorflowsDisplayOptionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxMain);
            this.Name = "WorflowsDisplayOptionsControl";
            this._GroupBoxMain.ResumeLayout(false);
            this._GroupBoxMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxWorkflowExpand)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox _GroupBoxMain;
        private System.Windows.Forms.LinkLabel _LinkLabelWorkflowsDisplayOptions;
        private System.Windows.Forms.CheckBox _CheckBoxAutoExpandActiveWorkflows;
        private System.Windows.Forms.PictureBox _PictureBoxWorkflowExpand;
        private System.Windows.Forms.Label _LabelWorkflowsAutoExpand;
    }
}
