namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    partial class DeleteWorkflowsGroupPolicyControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteWorkflowsGroupPolicyControl));
            this._GroupBoxRemoveWorkflowsPolicy = new System.Windows.Forms.GroupBox();
            this._EnabledDeleteRoutesCheckBox = new System.Windows.Forms.CheckBox();
            this._PictureBoxWorkflowNotifs = new System.Windows.Forms.PictureBox();
            this._LinkLabelEnableRemoveRoutesPolicy = new System.Windows.Forms.LinkLabel();
            this._LabelWorkflowRemovePolicy = new System.Windows.Forms.Label();
            this._GroupBoxRemoveWorkflowsPolicy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxWorkflowNotifs)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBoxRemoveWorkflowsPolicy
            // 
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._EnabledDeleteRoutesCheckBox);
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._PictureBoxWorkflowNotifs);
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._LinkLabelEnableRemoveRoutesPolicy);
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._LabelWorkflowRemovePolicy);
            resources.ApplyResources(this._GroupBoxRemoveWorkflowsPolicy, "_GroupBoxRemoveWorkflowsPolicy");
            this._GroupBoxRemoveWorkflowsPolicy.Name = "_GroupBoxRemoveWorkflowsPolicy";
            this._GroupBoxRemoveWorkflowsPolicy.TabStop = false;
            // 
            // _EnabledDeleteRoutesCheckBox
            // 
            resources.ApplyResources(this._EnabledDeleteRoutesCheckBox, "_EnabledDeleteRoutesCheckBox");
            this._EnabledDeleteRoutesCheckBox.Name = "_EnabledDeleteRoutesCheckBox";
            this._EnabledDeleteRoutesCheckBox.UseVisualStyleBackColor = true;
            // 
            // _PictureBoxWorkflowNotifs
            // 
            this._PictureBoxWorkflowNotifs.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.branch_delete;
            resources.ApplyResources(this._PictureBoxWorkflowNotifs, "_PictureBoxWorkflowNotifs");
            this._PictureBoxWorkflowNotifs.Name = "_PictureBoxWorkflowNotifs";
            this._PictureBoxWorkflowNotifs.TabStop = false;
            // 
            // _LinkLabelEnableRemoveRoutesPolicy
            // 
            resources.ApplyResources(this._LinkLabelEnableRemoveRoutesPolicy, "_LinkLabelEnableRemoveRoutesPolicy");
            this._LinkLabelEnableRemoveRoutesPolicy.Name = "_LinkLabelEnableRemoveRoutesPolicy";
            this._LinkLabelEnableRemoveRoutesPolicy.TabStop = true;
            this._LinkLabelEnableRemoveRoutesPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelEnableRemoveRoutesPolicy_LinkClicked);
            // 
            // _LabelWorkflowRemovePolicy
            // 
            resources.ApplyResources(this._LabelWorkflowRemovePolicy, "_LabelWorkflowRemovePolicy");
            this._LabelWorkflowRemovePolicy.Name = "_LabelWorkflowRemovePolicy";
            // 
            // DeleteWorkflowsGroupPolicyControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxRemoveWorkflowsPolicy);
            this.Name = "DeleteWorkflowsGroupPolicyControl";
            this._GroupBoxRemoveWorkflowsPolicy.ResumeLayout(false);
            this._GroupBoxRemoveWorkflowsPolicy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxWorkflowNotifs)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _GroupBoxRemoveWorkflowsPolicy;
        private System.Windows.Forms.PictureBox _PictureBoxWorkflowNotifs;
        private System.Windows.Forms.LinkLabel _LinkLabelEnableRemoveRoutesPolicy;
        private System.Windows.Forms.Label _LabelWorkflowRemovePolicy;
        private System.Windows.Forms.CheckBox _EnabledDeleteRoutesCheckBox;
    }
}
