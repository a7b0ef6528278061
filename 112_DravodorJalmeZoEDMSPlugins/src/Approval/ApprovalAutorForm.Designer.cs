namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
	partial class ApprovalAutorForm
	{
		/// <summary>
		/// Контейнер компонентов
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Освобождение ресурсов
		/// </summary>
		/// <param name="disposing">true, если управляемые ресурсы должны быть освобождены</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ApprovalAutorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ApprovalAutorForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
