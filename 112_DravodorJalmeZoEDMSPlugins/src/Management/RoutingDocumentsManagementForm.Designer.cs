using Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement;
using Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.Notifications;
using Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management
{
    partial class RoutingDocumentsManagementForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutingDocumentsManagementForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._WorkflowVisibilityControl = new Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.WorkflowVisibilityControl();
            this._WorkflowCancelOnNegativeApprovalControl = new Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.WorkflowCancelOnNegativeApprovalControl();
            this._PointNotificationControl = new Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.PointNotificationControl();
            this._ManualTasksProcessingControl = new Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.ManualTasksProcessingControl();
            this._DeleteWorkflowsGroupPolicyControl = new Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.DeleteWorkflowsGroupPolicyControl();
            this._PersonalRoutsPolicyControl = new Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.GroupRoutsRestrictionsControl();
            this._TaskContentFromDocumentControl = new Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TaskContentFromDocumentControl();
            this._TaskNotificationControl = new Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.Notifications.TaskNotificationControl();
            this._ColorHighlightingControl = new Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.ColorHighlightingControl();
            this._TemplateRoutesControl = new Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.TemplateRoutesControl();
            this._ActingUserInPointsControl = new ActingUserInPointsControl();
            this._WorkflowsDisplayOptionsControl = new WorflowsDisplayOptionsControl();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            resources.ApplyResources(this._TableLayoutPanel, "_TableLayoutPanel");
            this._TableLayoutPanel.Controls.Add(this._WorkflowVisibilityControl, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._WorkflowCancelOnNegativeApprovalControl, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._PointNotificationControl, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._ManualTasksProcessingControl, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._DeleteWorkflowsGroupPolicyControl, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._PersonalRoutsPolicyControl, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._TaskContentFromDocumentControl, 0, 6);
            this._TableLayoutPanel.Controls.Add(this._TaskNotificationControl, 0, 7);
            this._TableLayoutPanel.Controls.Add(this._ColorHighlightingControl, 0, 8);
            this._TableLayoutPanel.Controls.Add(this._TemplateRoutesControl, 0, 9);
            this._TableLayoutPanel.Controls.Add(this._ActingUserInPointsControl, 0, 10);
            this._TableLayoutPanel.Controls.Add(this._WorkflowsDisplayOptionsControl, 0, 11);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            // 
            // _WorkflowVisibilityControl
            // 
            resources.ApplyResources(this._WorkflowVisibilityControl, "_WorkflowVisibilityControl");
            this._WorkflowVisibilityControl.HostForm = null;
            this._WorkflowVisibilityControl.Name = "_WorkflowVisibilityControl";
            // 
            // _WorkflowCancelOnNegativeApprovalControl
            // 
            resources.ApplyResources(this._WorkflowCancelOnNegativeApprovalControl, "_WorkflowCancelOnNegativeApprovalControl");
            this._WorkflowCancelOnNegativeApprovalControl.HostForm = null;
            this._WorkflowCancelOnNegativeApprovalControl.Name = "_WorkflowCancelOnNegativeApprovalControl";
            // 
            // _PointNotificationControl
            // 
            resources.ApplyResources(this._PointNotificationControl, "_PointNotificationControl");
            this._PointNotificationControl.HostForm = null;
            this._PointNotificationControl.Name = "_PointNotificationControl";
            // 
            // _ManualTasksProcessingControl
            // 
            resources.ApplyResources(this._ManualTasksProcessingControl, "_ManualTasksProcessingControl");
            this._ManualTasksProcessingControl.HostForm = null;
            this._ManualTasksProcessingControl.Name = "_ManualTasksProcessingControl";
            // 
            // _DeleteWorkflowsGroupPolicyControl
            // 
            resources.ApplyResources(this._DeleteWorkflowsGroupPolicyControl, "_DeleteWorkflowsGroupPolicyControl");
            this._DeleteWorkflowsGroupPolicyControl.HostForm = null;
            this._DeleteWorkflowsGroupPolicyControl.Name = "_DeleteWorkflowsGroupPolicyControl";
            // 
            // _PersonalRoutsPolicyControl
            // 
            resources.ApplyResources(this._PersonalRoutsPolicyControl, "_PersonalRoutsPolicyControl");
            this._PersonalRoutsPolicyControl.HostForm = null;
            this._PersonalRoutsPolicyControl.Name = "_PersonalRoutsPolicyControl";
            // 
            // _TaskContentFromDocumentControl
            // 
            resources.ApplyResources(this._TaskContentFromDocumentControl, "_TaskContentFromDocumentControl");
            this._TaskContentFromDocumentControl.HostForm = null;
            this._TaskContentFromDocumentControl.Name = "_TaskContentFromDocumentControl";
            // 
            // _TaskNotificationControl
            // 
            resources.ApplyResources(this._TaskNotificationControl, "_TaskNotificationControl");
            this._TaskNotificationControl.HostForm = null;
            this._TaskNotificationControl.Name = "_TaskNotificationControl";
            // 
            // _ColorHighlightingControl
            // 
            resources.ApplyResources(this._ColorHighlightingControl, "_ColorHighlightingControl");
            this._ColorHighlightingControl.HostForm = null;
            this._ColorHighlightingControl.Name = "_ColorHighlightingControl";
            // 
            // _TemplateRoutesControl
            // 
            resources.ApplyResources(this._TemplateRoutesControl, "_TemplateRoutesControl");
            this._TemplateRoutesControl.HostForm = null;
            this._TemplateRoutesControl.Name = "_TemplateRoutesControl";
            // 
            // _ActingUserInPointsControl
            resources.ApplyResources(this._ActingUserInPointsControl, "_ActingUserInPointsControl");
            this._ActingUserInPointsControl.HostForm = null;
            this._ActingUserInPointsControl.Name = "_ActingUserInPointsControl";
            // 
            // _WorkflowsDisplayOptionsControl
            // 
            resources.ApplyResources(this._WorkflowsDisplayOptionsControl, "_WorkflowsDisplayOptionsControl");
            this._WorkflowsDisplayOptionsControl.HostForm = null;
            this._WorkflowsDisplayOptionsControl.Name = "_WorkflowsDisplayOptionsControl";
            // 
            // RoutingDocumentsManagementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TableLayoutPanel);
            this.Name = "RoutingDocumentsManagementForm";
            this._TableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private WorkflowVisibilityControl _WorkflowVisibilityControl;
        private WorkflowCancelOnNegativeApprovalControl _WorkflowCancelOnNegativeApprovalControl;
        private PointNotificationControl _PointNotificationControl;
        private ManualTasksProcessingControl _ManualTasksProcessingControl;
        private DeleteWorkflowsGroupPolicyControl _DeleteWorkflowsGroupPolicyControl;
        private GroupRoutsRestrictionsControl _PersonalRoutsPolicyControl;
        private TaskContentFromDocumentControl _TaskContentFromDocumentControl;
        private TaskNotificationControl _TaskNotificationControl;
        private ActingUserInPointsControl _ActingUserInPointsControl;
        private ColorHighlightingControl _ColorHighlightingControl;
        private TemplateRoutesControl _TemplateRoutesControl;
        private WorflowsDisplayOptionsControl _WorkflowsDisplayOptionsControl;
        #endregion
    }
}
