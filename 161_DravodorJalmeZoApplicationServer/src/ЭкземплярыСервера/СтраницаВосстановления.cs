/*
 * Runs as a background wizard step that goes through every server instance known to the controller
 * and reattaches it. For each instance it looks up the data storage provider configurator by the
 * instance's provider type name and attaches a new site that wraps that instance. Progress and
 * trace output are reported for each instance. An exception on one instance is traced and the loop
 * moves on to the next. Once the page is validated, the next page depends on whether any instance
 * was processed and on the wizard's action, silent mode and installation-update flags. This can
 * close the wizard outright in restore mode.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
	internal class СтраницаВосстановления: БазоваяСтраницаВыполненияФоновойЗадачи
	{
		private РежимРаботы _РежимРаботыМастера;
		private СтраницаЗагрузки _СтраницаЗагрузкиКомпонентовНастройки;
		private Контроллер _КонтроллерЭкземпляровСервера;
		private ФабрикаФинишнойСтраницы _ФабрикаФинишнойСтраницы;
		/// <summary>
		/// Set as soon as the loop reaches any instance, whether or not attaching it then succeeds.
		/// It therefore means that at least one instance existed.
		/// </summary>
		private bool _ЭкземплярыСервераБылиВосстановлены;
		private System.ComponentModel.IContainer components;

		public СтраницаВосстановления(
			РежимРаботы режимРаботыМастера,
			Контроллер контроллерЭкземпляровСервера,
			СтраницаЗагрузки страницаЗагрузкиКомпонентовНастройки,
			ФабрикаФинишнойСтраницы фабрикаФинишнойСтраницы
		) {
			InitializeComponent();
			_РежимРаботыМастера = режимРаботыМастера;
			_КонтроллерЭкземпляровСервера = контроллерЭкземпляровСервера;
			_СтраницаЗагрузкиКомпонентовНастройки = страницаЗагрузкиКомпонентовНастройки;
			_ФабрикаФинишнойСтраницы = фабрикаФинишнойСтраницы;

			PageDescription = string.Format(Resource.СтраницаВосстановления_PageDescription, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
		}

		protected override void ВыполнитьРаботу()
		{
			ФоноваяЗадача.ReportProgress(0, Resource.String52);
			КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных.Контроллер контроллерКонфигураторовПоставщиковХранилищДанных = _СтраницаЗагрузкиКомпонентовНастройки.КонтроллерКонфигураторовПоставщиковХранилищДанных;
			// Used as the divisor in the progress calculation. With zero instances the loop body
			// never runs, so there is no division by zero.
			int длинаПрогресса = _КонтроллерЭкземпляровСервера.ЭкземплярыСервера.Length;
			int i = 0;
			foreach (ЭкземплярСервера экземплярСервера in _КонтроллерЭкземпляровСервера.ЭкземплярыСервера)
			{
				_ЭкземплярыСервераБылиВосстановлены = true;
				string текущийЭкземпляр = string.Format(Resource.String51, экземплярСервера);
				// The percentage is taken before the instance is processed. With 4 instances the
				// loop reports 0, 25, 50 and 75.
				ФоноваяЗадача.ReportProgress(i * 100 / длинаПрогресса, текущийЭкземпляр);
				Trace.TraceInformation(текущийЭкземпляр);
				Trace.Indent();
				try
				{
					Trace.TraceInformation(Resource.String50);
					// The delegate looks up the configurator for the instance's provider type.
					// When none is found it only traces and returns, so that instance gets no site
					// attached.
					экземплярСервера.Присоединить(delegate
					{
						IConfigurator конфигураторДанных = контроллерКонфигураторовПоставщиковХранилищДанных.НайтиКонфигуратор(экземплярСервера.ПоставщикХранилищаДанных);
						if (конфигураторДанных == null)
						{
							Trace.TraceInformation(Resource.String49);
							return;
						}

						Trace.TraceInformation(Resource.String48, конфигураторДанных.DisplayName);
						// Each instance gets its own site, so a configurator attached here reads
						// and writes only this instance's connection string and dependencies.
						СайтКонфигуратораПоставщикаХранилищаДанных сайтКонфигуратораПоставщикаХранилищаДанных = new СайтКонфигуратораПоставщикаХранилищаДанных(экземплярСервера);
						конфигураторДанных.Attach(сайтКонфигуратораПоставщикаХранилищаДанных);
					}, null);
					Trace.TraceInformation(Resource.String47);
				}
				catch (System.Threading.ThreadAbortException)
				{
					throw;
				}
				catch (Exception x)
				{
					Trace.TraceError(x.ToString());
				}
				finally
				{
					// Unindent runs in finally, so trace indentation stays balanced with the
					// Indent above even when an instance fails.
					Trace.Unindent();
				}
				i++;
			}
		}

		private void СтраницаВосстановления_ValidatedPage(object sender, EventArgs e)
		{
			// After a failed background task no next page is set.
			if (ПроизошлаОшибкаПриВыполненииФоновойЗадачи) return;

			Page следующаяСтраница = new СтраницаВыбораДействия(
				_РежимРаботыМастера,
				_КонтроллерЭкземпляровСервера,
				_СтраницаЗагрузкиКомпонентовНастройки,
				_ФабрикаФинишнойСтраницы
			);
			// This branch covers a fresh installation (not an update) that found instances. In
			// silent mode it jumps to the finish page, which closes itself and hides its checkbox.
			// Otherwise a page about the restored instances is placed in front of the
			// action-selection page.
			if (_ЭкземплярыСервераБылиВосстановлены && _РежимРаботыМастера.Действие == РежимРаботы.Действия.Инсталляция && !_РежимРаботыМастера.ОбновлениеИнсталляции)
			{
				if (_РежимРаботыМастера.SilentMode)
				{
					_ФабрикаФинишнойСтраницы.ФинишнаяСтраница.АвтоЗакрытие = true;
					_ФабрикаФинишнойСтраницы.ФинишнаяСтраница.ПоказЧекбокса = false;
					следующаяСтраница = _ФабрикаФинишнойСтраницы.ФинишнаяСтраница;
				}
				else
				{
					следующаяСтраница = new СтраницаОФактическиВосстановленныхЭкземплярахСервера(следующаяСтраница);
				}
			}
			// In restore mode with at least one instance, the wizard closes with OK. The sequence
			// below is still set afterwards.
			if (_РежимРаботыМастера.Действие == РежимРаботы.Действия.Восстановление && _ЭкземплярыСервераБылиВосстановлены)
			{
				Finished = true;
				Master.DialogResult = DialogResult.OK;
				Master.Close();
			}

			SetSequence(следующаяСтраница);
		}

		protected override void СтраницаПоказана()
		{
			// Cancel is disabled before the task starts, so the user cannot interrupt the
			// reattachment from the wizard.
			Master.CancelEnabled = false;
			ЗапуститьФоновуюЗадачу();
		}

		#region Код, автоматически добавленный конструктором компонентов

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(СтраницаВосстановления));
			((System.ComponentModel.ISupportInitialize)(this.Картинка)).BeginInit();
			this.SuspendLayout();
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "СтраницаВосстановления";
			this.PageTitleImage = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.DataContainer_NewRecordHS;
			this.ValidatedPage += new System.EventHandler(this.СтраницаВосстановления_ValidatedPage);
			((System.ComponentModel.ISupportInitialize)(this.Картинка)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
