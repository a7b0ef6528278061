namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement.Pages
{
    partial class FinishPage
    {
		/// <summary>
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox _CheckBox_Again;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishPage));
            this._CheckBox_Again = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _CheckBox_Again
            // 
            resources.ApplyResources(this._CheckBox_Again, "_CheckBox_Again");
            this._CheckBox_Again.Name = "_CheckBox_Again";
            this._CheckBox_Again.UseVisualStyleBackColor = true;
            // 
            // FinishPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CheckBox_Again);
            this.Finished = true;
            this.Name = "FinishPage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.FinishPagecs_ValidatePage);
            this.Controls.SetChildIndex(this._CheckBox_Again, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
