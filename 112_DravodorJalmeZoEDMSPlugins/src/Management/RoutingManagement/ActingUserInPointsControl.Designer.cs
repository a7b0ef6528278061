namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    partial class ActingUserInPointsControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActingUserInPointsControl));
            this._GroupBoxRemoveWorkflowsPolicy = new System.Windows.Forms.GroupBox();
            this._ButtonSetupInheritance = new System.Windows.Forms.Button();
            this._PictureBoxWorkflowNotifs = new System.Windows.Forms.PictureBox();
            this._LinkLabelActingInPoints = new System.Windows.Forms.LinkLabel();
            this._LabelActingUsers = new System.Windows.Forms.Label();
            this._GroupBoxRemoveWorkflowsPolicy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxWorkflowNotifs)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBoxRemoveWorkflowsPolicy
            // 
            resources.ApplyResources(this._GroupBoxRemoveWorkflowsPolicy, "_GroupBoxRemoveWorkflowsPolicy");
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._ButtonSetupInheritance);
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._PictureBoxWorkflowNotifs);
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._LinkLabelActingInPoints);
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._LabelActingUsers);
            this._GroupBoxRemoveWorkflowsPolicy.Name = "_GroupBoxRemoveWorkflowsPolicy";
            this._GroupBoxRemoveWorkflowsPolicy.TabStop = false;
            // 
            // _ButtonSetupInheritance
            // 
            resources.ApplyResources(this._ButtonSetupInheritance, "_ButtonSetupInheritance");
            this._ButtonSetupInheritance.Name = "_ButtonSetupInheritance";
            this._ButtonSetupInheritance.UseVisualStyleBackColor = true;
            // 
            // _PictureBoxWorkflowNotifs
            // 
            resources.ApplyResources(this._PictureBoxWorkflowNotifs, "_PictureBoxWorkflowNotifs");
            this._PictureBoxWorkflowNotifs.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.acting_executor_in_task;
            this._PictureBoxWorkflowNotifs.Name = "_PictureBoxWorkflowNotifs";
            this._PictureBoxWorkflowNotifs.TabStop = false;
            // 
            // _LinkLabelActingInPoints
            // 
            resources.ApplyResources(this._LinkLabelActingInPoints, "_LinkLabelActingInPoints");
            this._LinkLabelActingInPoints.Name = "_LinkLabelActingInPoints";
            this._LinkLabelActingInPoints.TabStop = true;
            // 
            // _LabelActingUsers
            // 
            resources.ApplyResources(this._LabelActingUsers, "_LabelActingUsers");
            this._LabelActingUsers.Name = "_LabelActingUsers";
            // 
            // ActingUserInPointsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxRemoveWorkflowsPolicy);
            this.Name = "ActingUserInPointsControl";
            this._GroupBoxRemoveWorkflowsPolicy.ResumeLayout(false);
            this._GroupBoxRemoveWorkflowsPolicy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxWorkflowNotifs)).EndInit();
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.PictureBox _PictureBoxWorkflowNotifs;
        private System.Windows.Forms.LinkLabel _LinkLabelActingInPoints;
        private System.Windows.Forms.Label _LabelActingUsers;
        private System.Windows.Forms.Button _ButtonSetupInheritance;

        #endregion

        private System.Windows.Forms.GroupBox _GroupBoxRemoveWorkflowsPolicy;

    }
}
