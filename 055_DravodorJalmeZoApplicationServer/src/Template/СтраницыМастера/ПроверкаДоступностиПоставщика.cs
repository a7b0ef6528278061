using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.FUIS.Linguistics;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{
	/// <summary>
	/// First page of a configurator whose site supports availability ensurance: runs
	/// ISite.EnsureAvailability in the background, then leaves the chain and moves on to the
	/// connection page. On failure it stays, shows the error and keeps Next disabled.
	/// </summary>
	internal class ПроверкаДоступностиПоставщика : Базовая
	{
		private ISite _СайтШаблона;
		private string _НазваниеСервераБазДанных;
		private Page _СтраницаПодключения;
		private Label _МеткаСостояния;
		private ProgressBar _ИндикаторПрогресса;
		private BackgroundWorker _ФоноваяПроверка;

		private ПроверкаДоступностиПоставщика(ISite сайтШаблона, string названиеСервераБазДанных, Page страницаПодключения)
		{
			_СайтШаблона = сайтШаблона;
			_НазваниеСервераБазДанных = названиеСервераБазДанных;
			_СтраницаПодключения = страницаПодключения;

			_МеткаСостояния = new Label { Location = new Point(20, 40), Size = new Size(420, 60) };
			_ИндикаторПрогресса = new ProgressBar { Location = new Point(20, 110), Size = new Size(420, 20), Style = ProgressBarStyle.Marquee };
			Controls.Add(_МеткаСостояния);
			Controls.Add(_ИндикаторПрогресса);
			_ФоноваяПроверка = new BackgroundWorker();
			_ФоноваяПроверка.DoWork += delegate { _СайтШаблона.EnsureAvailability(); };
			_ФоноваяПроверка.RunWorkerCompleted += _ФоноваяПроверка_RunWorkerCompleted;

			PageTitle = string.Format(Resource.ПроверкаДоступности_PageTitle, названиеСервераБазДанных);
			PageDescription = string.Format(Resource.ПроверкаДоступности_Выполняется, названиеСервераБазДанных);
			Логотип = сайтШаблона.ThumbnailImage;
			ShowPage += ПроверкаДоступностиПоставщика_ShowPage;
		}

		/// <summary>
		/// Builds the configurator's pages and returns the first one to show: the connection string
		/// page when the site offers only that UI, otherwise the server page; preceded by an
		/// availability check page when the site supports one.
		/// </summary>
		public static Page ПолучитьОтображаемуюСтраницу(Page[] следующиеСтраницы, IConfiguratorSite сайтКонфигуратора,
			ЛокаторСерверов локаторСерверов, ISite сайтШаблона, INonTemplatableConfigurator нешаблонизируемыйКонфигуратор,
			string названиеСервераБазДанных)
		{
			Page страницаПодключения;
			if (сайтШаблона.ConnectionStringUIOnly)
			{
				страницаПодключения = new ВводСтрокиПодключенияКСерверуБазДанных(следующиеСтраницы, сайтКонфигуратора,
					локаторСерверов, сайтШаблона, нешаблонизируемыйКонфигуратор, названиеСервераБазДанных);
			}
			else
			{
				страницаПодключения = new ПодключениеКСерверуБазДанных(следующиеСтраницы, сайтКонфигуратора,
					локаторСерверов, сайтШаблона, нешаблонизируемыйКонфигуратор, названиеСервераБазДанных);
			}

			if (!сайтШаблона.AvailabilityEnsuranceSupported)
			{
				return страницаПодключения;
			}

			return new ПроверкаДоступностиПоставщика(сайтШаблона, названиеСервераБазДанных, страницаПодключения);
		}

		private void ПроверкаДоступностиПоставщика_ShowPage(object sender, ShowEventArgs e)
		{
			_МеткаСостояния.Text = string.Empty;
			_ИндикаторПрогресса.Visible = true;
			Master.NextEnabled = false;
			Master.BackEnabled = false;
			if (!_ФоноваяПроверка.IsBusy)
			{
				_ФоноваяПроверка.RunWorkerAsync();
			}
		}

		private void _ФоноваяПроверка_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			_ИндикаторПрогресса.Visible = false;
			if (HasNoMaster)
			{
				return;
			}

			Master.BackEnabled = true;
			if (e.Error != null)
			{
				_МеткаСостояния.Text = string.Format(Resource.ПроверкаДоступности_Ошибка, _НазваниеСервераБазДанных,
					Sentence.EnsureDeclarativeSentenceEndSign(e.Error.Message));
				return;
			}

			// Taken out of the chain so that Back from the connection page does not run the check
			// again.
			SetSequence(_СтраницаПодключения);
			Master.RemovePage(this);
			if (IsCurrentPage)
			{
				Master.NextEnabled = true;
				Master.MoveNext();
			}
		}
	}
}
