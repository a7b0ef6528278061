using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.FUIS.Linguistics;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{
	/// <summary>
	/// Page that checks the connection string in the background. On success it leaves the chain and
	/// moves on: to the database choice page when only the server was checked, otherwise straight
	/// to the pages after this configurator. On failure it stays, shows the error and keeps Next
	/// disabled.
	/// </summary>
	internal class ПроцессПодключенияКСерверуБазДанных : Базовая, IПроцессПодключенияКСерверуБазДанных
	{
		public enum РежимыПодключения
		{
			КСерверу,
			КСерверуИБазеДанных
		}

		private Page[] _СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора;
		private IConfiguratorSite _СайтКонфигуратора;
		private ISite _СайтШаблона;
		private INonTemplatableConfigurator _НешаблонизируемыйКонфигуратор;
		private string _НазваниеСервераБазДанных;
		private РежимыПодключения _РежимПодключения;
		private string _СтрокаПодключения;
		private ВыборБазыДанных _СтраницаВыбораБазыДанных;
		private Label _МеткаСостояния;
		private ProgressBar _ИндикаторПрогресса;
		private BackgroundWorker _ФоновоеПодключение;

		public ПроцессПодключенияКСерверуБазДанных(Page[] следующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора,
			IConfiguratorSite сайтКонфигуратора, ISite сайтШаблона, INonTemplatableConfigurator нешаблонизируемыйКонфигуратор,
			string названиеСервераБазДанных)
		{
			_СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора = следующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора;
			_СайтКонфигуратора = сайтКонфигуратора;
			_СайтШаблона = сайтШаблона;
			_НешаблонизируемыйКонфигуратор = нешаблонизируемыйКонфигуратор;
			_НазваниеСервераБазДанных = названиеСервераБазДанных;

			_МеткаСостояния = new Label { Location = new Point(20, 40), Size = new Size(420, 60) };
			_ИндикаторПрогресса = new ProgressBar { Location = new Point(20, 110), Size = new Size(420, 20), Style = ProgressBarStyle.Marquee };
			Controls.Add(_МеткаСостояния);
			Controls.Add(_ИндикаторПрогресса);
			_ФоновоеПодключение = new BackgroundWorker();
			_ФоновоеПодключение.DoWork += _ФоновоеПодключение_DoWork;
			_ФоновоеПодключение.RunWorkerCompleted += _ФоновоеПодключение_RunWorkerCompleted;

			PageTitle = string.Format(Resource.ПроцессПодключения_PageTitle, названиеСервераБазДанных);
			PageDescription = string.Format(Resource.ПроцессПодключения_Выполняется, названиеСервераБазДанных);
			Логотип = сайтШаблона.ThumbnailImage;
			ShowPage += ПроцессПодключенияКСерверуБазДанных_ShowPage;
		}

		public РежимыПодключения РежимПодключения
		{
			get { return _РежимПодключения; }
			set { _РежимПодключения = value; }
		}

		public string СтрокаПодключения
		{
			get { return _СтрокаПодключения; }
			set { _СтрокаПодключения = value; }
		}

		public Page[] СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора
		{
			get { return _СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора; }
			set { _СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора = value; }
		}

		private void ПроцессПодключенияКСерверуБазДанных_ShowPage(object sender, ShowEventArgs e)
		{
			_МеткаСостояния.Text = string.Empty;
			_ИндикаторПрогресса.Visible = true;
			Master.NextEnabled = false;
			Master.BackEnabled = false;
			if (!_ФоновоеПодключение.IsBusy)
			{
				// The string and mode are handed over at start, so the worker never reads fields
				// that the UI thread may change.
				_ФоновоеПодключение.RunWorkerAsync(new object[] { _СтрокаПодключения, _РежимПодключения });
			}
		}

		private void _ФоновоеПодключение_DoWork(object sender, DoWorkEventArgs e)
		{
			object[] аргументы = (object[])e.Argument;
			string строкаПодключения = (string)аргументы[0];
			if ((РежимыПодключения)аргументы[1] == РежимыПодключения.КСерверу)
			{
				_НешаблонизируемыйКонфигуратор.CheckConnectionToServer(строкаПодключения);
			}
			else
			{
				_НешаблонизируемыйКонфигуратор.CheckConnectionToServerAndDatabase(строкаПодключения);
			}
			e.Result = строкаПодключения;
		}

		private void _ФоновоеПодключение_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			_ИндикаторПрогресса.Visible = false;
			if (HasNoMaster)
			{
				return;
			}

			Master.BackEnabled = true;
			if (e.Error != null)
			{
				_МеткаСостояния.Text = string.Format(Resource.ПроцессПодключения_Ошибка, _НазваниеСервераБазДанных,
					Sentence.EnsureDeclarativeSentenceEndSign(e.Error.Message));
				return;
			}

			if (_РежимПодключения == РежимыПодключения.КСерверу)
			{
				// Built once, so the database list and choices survive a second pass through the
				// server page.
				if (_СтраницаВыбораБазыДанных == null)
				{
					_СтраницаВыбораБазыДанных = new ВыборБазыДанных(_СайтКонфигуратора, _СайтШаблона,
						_НешаблонизируемыйКонфигуратор, _НазваниеСервераБазДанных);
				}
				_СтраницаВыбораБазыДанных.СтрокаПодключения = (string)e.Result;
				SetSequence(_СтраницаВыбораБазыДанных, _СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора);
			}
			else
			{
				SetSequence(_СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора);
			}

			// Taken out of the chain so that Back from the next page returns to the page where the
			// connection was entered.
			Master.RemovePage(this);
			if (IsCurrentPage)
			{
				Master.NextEnabled = true;
				Master.MoveNext();
			}
		}
	}
}
