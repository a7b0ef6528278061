namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    partial class WorkflowCancelOnNegativeApprovalControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowCancelOnNegativeApprovalControl));
            this._GroupBoxDoNotDemandCancelRoute = new System.Windows.Forms.GroupBox();
            this._LabelApprovalCancellation = new System.Windows.Forms.Label();
            this._LinkLabelCancelWorkflows = new System.Windows.Forms.LinkLabel();
            this._PictureBoxApprovalCancellation = new System.Windows.Forms.PictureBox();
            this._DoNotDemandCancelRouteCheckBox = new System.Windows.Forms.CheckBox();
            this._GroupBoxDoNotDemandCancelRoute.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxApprovalCancellation)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBoxDoNotDemandCancelRoute
            // 
            this._GroupBoxDoNotDemandCancelRoute.Controls.Add(this._LabelApprovalCancellation);
            this._GroupBoxDoNotDemandCancelRoute.Controls.Add(this._LinkLabelCancelWorkflows);
            this._GroupBoxDoNotDemandCancelRoute.Controls.Add(this._PictureBoxApprovalCancellation);
            this._GroupBoxDoNotDemandCancelRoute.Controls.Add(this._DoNotDemandCancelRouteCheckBox);
            resources.ApplyResources(this._GroupBoxDoNotDemandCancelRoute, "_GroupBoxDoNotDemandCancelRoute");
            this._GroupBoxDoNotDemandCancelRoute.Name = "_GroupBoxDoNotDemandCancelRoute";
            this._GroupBoxDoNotDemandCancelRoute.TabStop = false;
            // 
            // _LabelApprovalCancellation
            // 
            resources.ApplyResources(this._LabelApprovalCancellation, "_LabelApprovalCancellation");
            this._LabelApprovalCancellation.Name = "_LabelApprovalCancellation";
            // 
            // _LinkLabelCancelWorkflows
            // 
            resources.ApplyResources(this._LinkLabelCancelWorkflows, "_LinkLabelCancelWorkflows");
            this._LinkLabelCancelWorkflows.Name = "_LinkLabelCancelWorkflows";
            this._LinkLabelCancelWorkflows.TabStop = true;
            this._LinkLabelCancelWorkflows.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelCancelWorkflows_LinkClicked);
            // 
            // _PictureBoxApprovalCancellation
            // 
            this._PictureBoxApprovalCancellation.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.user1_into;
            resources.ApplyResources(this._PictureBoxApprovalCancellation, "_PictureBoxApprovalCancellation");
            this._PictureBoxApprovalCancellation.Name = "_PictureBoxApprovalCancellation";
            this._PictureBoxApprovalCancellation.TabStop = false;
            // 
            // _DoNotDemandCancelRouteCheckBox
            // 
            resources.ApplyResources(this._DoNotDemandCancelRouteCheckBox, "_DoNotDemandCancelRouteCheckBox");
            this._DoNotDemandCancelRouteCheckBox.Name = "_DoNotDemandCancelRouteCheckBox";
            this._DoNotDemandCancelRouteCheckBox.UseVisualStyleBackColor = true;
            // 
            // WorkflowCancelOnNegativeApprovalControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxDoNotDemandCancelRoute);
            this.Name = "WorkflowCancelOnNegativeApprovalControl";
            this._GroupBoxDoNotDemandCancelRoute.ResumeLayout(false);
            this._GroupBoxDoNotDemandCancelRoute.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxApprovalCancellation)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox _GroupBoxDoNotDemandCancelRoute;
        private System.Windows.Forms.Label _LabelApprovalCancellation;
        private System.Windows.Forms.LinkLabel _LinkLabelCancelWorkflows;
        private System.Windows.Forms.PictureBox _PictureBoxApprovalCancellation;
        private System.Windows.Forms.CheckBox _DoNotDemandCancelRouteCheckBox;
    }
}
