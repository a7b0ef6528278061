using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{
	/// <summary>
	/// Page for choosing the database server, from the servers the locator found or typed in, and
	/// for its authentication settings in the site's own control. The connection it builds is
	/// checked by the connection process page that follows.
	/// </summary>
	internal class ПодключениеКСерверуБазДанных : ВыборЭлемента, IПодключениеКСерверуБазДанных
	{
		private IConfiguratorSite _СайтКонфигуратора;
		private ЛокаторСерверов _ЛокаторСерверов;
		private ISite _СайтШаблона;
		private Control _ЭлементАутентификации;
		private ErrorProvider _ПоставщикОшибок;
		private ПроцессПодключенияКСерверуБазДанных _СтраницаПроцессаПодключения;
		private string _ПоследняяРазобраннаяСтрокаПодключения = string.Empty;
		private string _ИсходнаяСтрокаПодключения;

		public ПодключениеКСерверуБазДанных(Page[] следующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора,
			IConfiguratorSite сайтКонфигуратора, ЛокаторСерверов локаторСерверов, ISite сайтШаблона,
			INonTemplatableConfigurator нешаблонизируемыйКонфигуратор, string названиеСервераБазДанных)
		{
			_СайтКонфигуратора = сайтКонфигуратора;
			_ЛокаторСерверов = локаторСерверов;
			_СайтШаблона = сайтШаблона;

			_ПоставщикОшибок = new ErrorProvider(this);
			ErrorProviderLayout.SetInternalLayout(_ПоставщикОшибок, ТекстовоеПолеВыбранногоЭлемента);
			МеткаНазванияСписка.Text = Resource.ДоступныеСерверы;
			МеткаНазванияВыбранногоЭлемента.Text = Resource.Сервер;
			МеткаИндикатораПрогрессаПолученияЭлементов.Text = Resource.ПоискСерверов;
			ДобавкаКАвтозавершениюВыбранногоЭлемента = new string[] { сайтШаблона.DefaultDatabaseServerName };

			_ЭлементАутентификации = сайтШаблона.CreateAuthenticationUIControl();
			_ЭлементАутентификации.Dock = DockStyle.Bottom;
			Controls.Add(_ЭлементАутентификации);
			((IAuthenticationUIControl)_ЭлементАутентификации).StateChanged += delegate { _ОбновитьСостояниеКнопкиДалее(); };

			PageTitle = сайтШаблона.DatabaseServerConnectionSettingsPageTitle
				?? string.Format(Resource.ПодключениеКСерверу_PageTitle, названиеСервераБазДанных);
			PageDescription = сайтШаблона.DatabaseServerConnectionSettingsPageDescription
				?? string.Format(Resource.ПодключениеКСерверу_PageDescription, названиеСервераБазДанных);
			Логотип = сайтШаблона.ThumbnailImage;

			_СтраницаПроцессаПодключения = new ПроцессПодключенияКСерверуБазДанных(следующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора,
				сайтКонфигуратора, сайтШаблона, нешаблонизируемыйКонфигуратор, названиеСервераБазДанных);
			_СтраницаПроцессаПодключения.РежимПодключения = ПроцессПодключенияКСерверуБазДанных.РежимыПодключения.КСерверу;

			_ЛокаторСерверов.ЗавершениеПоискаИзменено += _ЛокаторСерверов_ЗавершениеПоискаИзменено;
			КнопкаОбновленияСпискаЭлементов.Click += КнопкаОбновленияСпискаСерверов_Click;
			ТекстовоеПолеВыбранногоЭлемента.TextChanged += delegate { _ОбновитьСостояниеКнопкиДалее(); };
			ShowPage += ПодключениеКСерверуБазДанных_ShowPage;
			ResetPage += delegate { _ПоследняяРазобраннаяСтрокаПодключения = string.Empty; };
			ValidatedPage += ПодключениеКСерверуБазДанных_ValidatedPage;
		}

		public IПроцессПодключенияКСерверуБазДанных СтраницаПроцессаПодключения
		{
			get { return _СтраницаПроцессаПодключения; }
		}

		private void _ОбновитьСписокСерверов()
		{
			if (_ЛокаторСерверов.ПоискЗавершён)
			{
				УстановитьСписокПолученныхЭлементов(_ЛокаторСерверов.РезультатПоиска);
			}
			else
			{
				ПолучениеСпискаЭлементовНачато();
			}
		}

		private void _ЛокаторСерверов_ЗавершениеПоискаИзменено(object sender, EventArgs e)
		{
			// Before the page has a window the list is filled when it is shown.
			if (!IsHandleCreated)
			{
				return;
			}

			// The locator also reports from its worker thread.
			BeginInvoke(new MethodInvoker(_ОбновитьСписокСерверов));
		}

		private void КнопкаОбновленияСпискаСерверов_Click(object sender, EventArgs e)
		{
			if (_ЛокаторСерверов.ПоискЗавершён)
			{
				_ЛокаторСерверов.Найти();
			}
		}

		private void ПодключениеКСерверуБазДанных_ShowPage(object sender, ShowEventArgs e)
		{
			string строкаПодключения = _СайтКонфигуратора.ConnectionString;
			if (string.IsNullOrEmpty(строкаПодключения))
			{
				строкаПодключения = null;
			}

			// The site's string is loaded into the controls only when it changed since the last
			// show, so the user's input survives going back and forth.
			if (строкаПодключения != _ПоследняяРазобраннаяСтрокаПодключения)
			{
				_ПоследняяРазобраннаяСтрокаПодключения = строкаПодключения;
				try
				{
					string имяСервера;
					_ИсходнаяСтрокаПодключения = _СайтШаблона.SetServerConnectionString(ref строкаПодключения, out имяСервера, _ЭлементАутентификации);
					ВыбранныйЭлемент = имяСервера;
				}
				catch (ThreadAbortException)
				{
					throw;
				}
				catch (Exception исключение)
				{
					Trace.WriteLine(исключение);
					_ИсходнаяСтрокаПодключения = null;
				}
			}

			_ОбновитьСписокСерверов();
			_ОбновитьСостояниеКнопкиДалее();
		}

		private void _ОбновитьСостояниеКнопкиДалее()
		{
			string имяСервера = ВыбранныйЭлемент;
			string ошибка = string.IsNullOrEmpty(имяСервера) ? Resource.ИмяСервераНеЗадано : null;
			_ПоставщикОшибок.SetError(ТекстовоеПолеВыбранногоЭлемента, ошибка);

			// Both checks always run, so each control shows its own error.
			bool настройкиВерны = ((IAuthenticationUIControl)_ЭлементАутентификации).ValidateAuthenticationSettings(имяСервера);

			if (IsCurrentPage)
			{
				Master.NextEnabled = (ошибка == null) && настройкиВерны;
			}
		}

		private void ПодключениеКСерверуБазДанных_ValidatedPage(object sender, EventArgs e)
		{
			_СтраницаПроцессаПодключения.СтрокаПодключения = _СайтШаблона.GetServerConnectionString(
				_ИсходнаяСтрокаПодключения, ВыбранныйЭлемент, _ЭлементАутентификации);
			SetSequence(_СтраницаПроцессаПодключения);
		}
	}
}
