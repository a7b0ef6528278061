namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
	partial class SignatureAuthorExecutorForm
	{
		/// <summary>
		/// Контейнер компонентов формы
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Освободить используемые ресурсы
		/// </summary>
		/// <param name="disposing">true, если управляемые ресурсы должны быть освобождены</param>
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
		/// Инициализация компонентов формы
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		#endregion
	}
}
