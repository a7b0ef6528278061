namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	// ReSharper disable once InconsistentNaming
	partial class СтраницаПриветствия
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label label1;
		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.CheckBox _ФлажокЗапретаПоказаЭтойСтраницы;

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором форм Windows

		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(СтраницаПриветствия));
			this.label1 = new System.Windows.Forms.Label();
			this._ФлажокЗапретаПоказаЭтойСтраницы = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _ФлажокЗапретаПоказаЭтойСтраницы
			// 
			resources.ApplyResources(this._ФлажокЗапретаПоказаЭтойСтраницы, "_ФлажокЗапретаПоказаЭтойСтраницы");
			this._ФлажокЗапретаПоказаЭтойСтраницы.Name = "_ФлажокЗапретаПоказаЭтойСтраницы";
			this._ФлажокЗапретаПоказаЭтойСтраницы.UseVisualStyleBackColor = true;
			// 
			// СтраницаПриветствия
			// 
			this.Controls.Add(this._ФлажокЗапретаПоказаЭтойСтраницы);
			this.Controls.Add(this.label1);
			this.Name = "СтраницаПриветствия";
			resources.ApplyResources(this, "$this");
			this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Interior;
			this.ValidatedPage += new System.EventHandler(this.СтраницаПриветствия_ValidatedPage);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this._ФлажокЗапретаПоказаЭтойСтраницы, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
