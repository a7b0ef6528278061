/*
 * Wizard page that builds the database-provider Контроллер on a background task and exposes it to
 * the rest of the wizard. The constructor stores the server folder and then starts the task, whose
 * work reports progress and creates the Контроллер from that folder.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных;


namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки
{
	internal class СтраницаЗагрузки : БазоваяСтраницаВыполненияФоновойЗадачи
	{
		private string _ПапкаСервера;
		private Контроллер _КонтроллерКонфигураторовПоставщиковХранилищДанных;
		private System.ComponentModel.IContainer components;


		/// <summary>
		/// This constructor doesn't start the background task, so a page made with it never loads
		/// anything.
		/// </summary>
		private СтраницаЗагрузки()
		{
			InitializeComponent();
		}

		public СтраницаЗагрузки(string папкаСервера)
		{
			InitializeComponent();

			_ПапкаСервера = папкаСервера;

			// Runs after the folder is stored, because the background work reads _ПапкаСервера.
			ЗапуститьФоновуюЗадачу();
		}


		/// <summary>
		/// Null until the background work finishes, and it stays null if the Контроллер constructor
		/// throws.
		/// </summary>
		public Контроллер КонтроллерКонфигураторовПоставщиковХранилищДанных
		{
			get { return _КонтроллерКонфигураторовПоставщиковХранилищДанных; }
		}


		protected override void ВыполнитьРаботу()
		{
			ФоноваяЗадача.ReportProgress(0, "Загрузка компонентов настройки...");

			// Загрузка конфигураторов поставщиков хранилищ данных
			_КонтроллерКонфигураторовПоставщиковХранилищДанных = new Контроллер(_ПапкаСервера);
		}

		protected override string ПолучитьСообщениеОВнутреннейОшибке()
		{
			return Properties.LocalizableResources.TuningComponentLoadingInternalError;
		}


		protected override void Dispose(
			bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(СтраницаЗагрузки));
			((System.ComponentModel.ISupportInitialize)(this.Картинка)).BeginInit();
			this.SuspendLayout();
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "СтраницаЗагрузки";
			this.PageTitleImage = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.Gears2;
			((System.ComponentModel.ISupportInitialize)(this.Картинка)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
