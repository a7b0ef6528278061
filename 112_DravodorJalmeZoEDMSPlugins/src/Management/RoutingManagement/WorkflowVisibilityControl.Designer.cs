namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    partial class WorkflowVisibilityControl
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox _GroupBoxRemoveWorkflowsPolicy;
		private System.Windows.Forms.PictureBox _PictureBoxWorkflowNotifs;
		private System.Windows.Forms.Label _LabelWorkflowRemovePolicy;
		private System.Windows.Forms.CheckBox _CheckBoxRoutesVisibleToALLByDefault;
		private System.Windows.Forms.LinkLabel _LinkLabelRoutesVisibleToALLByDefault;
		
		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowVisibilityControl));
            this._GroupBoxRemoveWorkflowsPolicy = new System.Windows.Forms.GroupBox();
            this._LinkLabelRoutesVisibleToALLByDefault = new System.Windows.Forms.LinkLabel();
            this._CheckBoxRoutesVisibleToALLByDefault = new System.Windows.Forms.CheckBox();
            this._PictureBoxWorkflowNotifs = new System.Windows.Forms.PictureBox();
            this._LabelWorkflowRemovePolicy = new System.Windows.Forms.Label();
            this._GroupBoxRemoveWorkflowsPolicy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxWorkflowNotifs)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBoxRemoveWorkflowsPolicy
            // 
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._LinkLabelRoutesVisibleToALLByDefault);
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._CheckBoxRoutesVisibleToALLByDefault);
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._PictureBoxWorkflowNotifs);
            this._GroupBoxRemoveWorkflowsPolicy.Controls.Add(this._LabelWorkflowRemovePolicy);
            resources.ApplyResources(this._GroupBoxRemoveWorkflowsPolicy, "_GroupBoxRemoveWorkflowsPolicy");
            this._GroupBoxRemoveWorkflowsPolicy.Name = "_GroupBoxRemoveWorkflowsPolicy";
            this._GroupBoxRemoveWorkflowsPolicy.TabStop = false;
            // 
            // _LinkLabelRoutesVisibleToALLByDefault
            // 
            resources.ApplyResources(this._LinkLabelRoutesVisibleToALLByDefault, "_LinkLabelRoutesVisibleToALLByDefault");
            this._LinkLabelRoutesVisibleToALLByDefault.Name = "_LinkLabelRoutesVisibleToALLByDefault";
            this._LinkLabelRoutesVisibleToALLByDefault.TabStop = true;
            this._LinkLabelRoutesVisibleToALLByDefault.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelRoutesVisibleToALLByDefault_LinkClicked);
            // 
            // _CheckBoxRoutesVisibleToALLByDefault
            // 
            resources.ApplyResources(this._CheckBoxRoutesVisibleToALLByDefault, "_CheckBoxRoutesVisibleToALLByDefault");
            this._CheckBoxRoutesVisibleToALLByDefault.Name = "_CheckBoxRoutesVisibleToALLByDefault";
            this._CheckBoxRoutesVisibleToALLByDefault.UseVisualStyleBackColor = true;
            // 
            // _PictureBoxWorkflowNotifs
            // 
            this._PictureBoxWorkflowNotifs.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.branch_find;
            resources.ApplyResources(this._PictureBoxWorkflowNotifs, "_PictureBoxWorkflowNotifs");
            this._PictureBoxWorkflowNotifs.Name = "_PictureBoxWorkflowNotifs";
            this._PictureBoxWorkflowNotifs.TabStop = false;
            // 
            // _LabelWorkflowRemovePolicy
            // 
            resources.ApplyResources(this._LabelWorkflowRemovePolicy, "_LabelWorkflowRemovePolicy");
            this._LabelWorkflowRemovePolicy.Name = "_LabelWorkflowRemovePolicy";
            // 
            // WorkflowVisibilityControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxRemoveWorkflowsPolicy);
            this.Name = "WorkflowVisibilityControl";
            this._GroupBoxRemoveWorkflowsPolicy.ResumeLayout(false);
            this._GroupBoxRemoveWorkflowsPolicy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxWorkflowNotifs)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
