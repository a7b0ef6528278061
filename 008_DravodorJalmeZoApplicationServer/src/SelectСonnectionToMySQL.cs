/*
 * Wizard page where the user picks either a built-in MySQL server or a remote server given by a
 * connection string, and which then writes that choice to the configurator site. The radio buttons
 * and the text box all lead to one routine that validates the string and turns the wizard's Next
 * button on or off. Showing the page loads the template and then the site's existing string, and
 * resetting the page forces that reload on the next show. As an IAction it runs BeginTransaction,
 * then Perform, then CommitTransaction or RollbackTransaction, keeping the old site string between
 * the first and the last call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator
{
	/// <summary>
	/// Страница "Выбор соединения с MySQL".
	/// </summary>
	internal partial class SelectСonnectionToMySQL : Page, IActionsConfirmationPageSupplier, IActionSupplier, IAction
	{
		/// <summary>
		/// Создаёт страницу "Выбор соединения с MySQL".
		/// </summary>
		/// <param name="nextPages">Следующие страницы.</param>
		/// <param name="configSite">Узел конфигуратора.</param>
		public SelectСonnectionToMySQL(Page[] nextPages, IConfiguratorSite configSite)
		{
			InitializeComponent();
			_NextPages = nextPages;
			_ConfigSite = configSite;

			// Remote is selected only when Embedded is missing or exactly "false", compared
			// case-sensitively; any other value, or a blank site string, keeps the built-in option
			// that the designer checks by default.
			if (!string.IsNullOrWhiteSpace(configSite.ConnectionString))
			{
				string embedded = ConnectionStringManagement.GetParameterValue(configSite.ConnectionString, "Embedded");
				if (embedded == null || embedded == "false")
				{
					// Setting Checked raises CheckedChanged, which enables the text box and
					// revalidates before the page is shown.
					_RemoteAccessToServerRadioButton.Checked = true;
				}
			}

		}

		#region Реализация свойств

		/// <summary>
		/// Строка подключения к серверу баз данных.
		/// </summary>
		private string _СтрокаПодключения
		{
			get
			{
				// In built-in mode the typed text is ignored, so confirmation and Perform see an
				// empty string.
				if(_Built_In_ServerRadioButton.Checked)
				{
					return string.Empty;
				}
				return _ConnectionStringTextBox.Text;
			}
			set
			{
				_ConnectionStringTextBox.Text = value;
			}
		}

		#endregion

		void _РазобратьСуществующуюСтрокуПодключения()
		{
			string строкаПодключения = null;
			try
			{
				строкаПодключения = _ConfigSite.ConnectionString;
				// Empty becomes null, so it compares equal to the last-parsed field while that
				// field still holds its initial null.
				if(string.IsNullOrEmpty(строкаПодключения))
				{
					строкаПодключения = null;
				}

				// Example: on the first show with no site string, both values are null, so the
				// method returns and the text box keeps the template that ShowPage wrote.
				if(строкаПодключения == _ПоследняяРазобраннаяСтрокаПодключения)
				{
					return;
				}
				_ПоследняяРазобраннаяСтрокаПодключения = строкаПодключения;

				_СтрокаПодключения = строкаПодключения;
			}
			catch(System.Threading.ThreadAbortException)
			{
				throw;
			}
			catch(Exception ошибка)
			{
				// A failure is traced and the text box is cleared; ThreadAbortException leaves
				// through the catch above without being traced.
				System.Diagnostics.Trace.WriteLine(ошибка);
				_СтрокаПодключения = null;
			}
		}


		void _СброситьСтрокуПодключения()
		{
			// string.Empty never equals the value compared in the parse method, because empty is
			// turned into null there, so the next show always rewrites the text box.
			_ПоследняяРазобраннаяСтрокаПодключения = string.Empty;
		}

		void SelectСonnectionToMySQL_ShowPage(object sender, Page.ShowEventArgs e)
		{
			_ConnectionStringTextBox.Text = НешаблонизируемыйКонфигуратор.Экземпляр.ConnectionStringTemplate;
			_РазобратьСуществующуюСтрокуПодключения();
			_ОбновитьСостояниеКнопкиДалее();
		}

		void SelectСonnectionToMySQL_ResetPage(object sender, EventArgs e)
		{
			_СброситьСтрокуПодключения();
		}

		void _ОбновитьСостояниеКнопкиДалее()
		{
			if (_RemoteAccessToServerRadioButton.Checked)
			{
				string ошибкаДанных = null;
				string connStr = this._ConnectionStringTextBox.Text;

				if (string.IsNullOrEmpty(connStr))
				{
					ошибкаДанных = Resource.ConnectionStringCannotBeEmpty;
				}
				else
				{
					// Проверяем строку подключения.
					try
					{
						НешаблонизируемыйКонфигуратор.Экземпляр.ValidateConnectionString(connStr);
					}
					catch (System.Threading.ThreadAbortException)
					{
						throw;
					}
					catch (Exception ex)
					{
						ошибкаДанных = FUIS.Linguistics.Sentence.RemoveDeclarativeSentenceEndSign(ex.Message);
					}
				}

				this._ErrorProvider.SetError(this._ConnectionStringTextBox, ошибкаДанных);

				// Validation and the error icon are updated even when the page is off-screen, but
				// the Next button is changed only for the current page.
				if (!IsCurrentPage)
				{
					return;
				}

				// Next is enabled only when the string is non-empty and ValidateConnectionString
				// threw nothing.
				this.Master.NextEnabled = (ошибкаДанных == null);
			}
			else
			{
				this._ErrorProvider.SetError(this._ConnectionStringTextBox, null);
				if (IsCurrentPage)
				{
					this.Master.NextEnabled = true;
				}
			}
		}

		private void _ConnectionStringTextBox_TextChanged(object sender, EventArgs e)
		{
			_ОбновитьСостояниеКнопкиДалее();
		}


		private void SelectСonnectionToMySQL_ValidatedPage(object sender, EventArgs e)
		{
			// The pages passed to the constructor become the wizard's continuation once this page
			// validates.
			SetSequence(_NextPages);
		}


		public string[] ActionConfirmationDescriptions
		{
			get
			{
				// One confirmation line: the remote string, or empty in built-in mode.
				string str = _СтрокаПодключения;
				return new string[]
				{
					str
				};
			}
		}


		public string Description
		{
			get
			{
				return string.Empty;
			}
		}

		public void BeginTransaction()
		{
			// Saved so that RollbackTransaction can restore the site's string after Perform has
			// replaced it.
			_СохранённаяСтрокаПодключения = _ConfigSite.ConnectionString;
		}

		public void Perform(FUIS.ActionProgress.INotificatable actionProgressNotificatable)
		{
			string str = string.Empty;
			if (_Built_In_ServerRadioButton.Checked)
			{
				// Built-in mode builds the string from the application's base directory rather
				// than from the text box.
				string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
				MySQLConnectionStringCreator simpleConnectionStringCreator = new MySQLConnectionStringCreator();
				str = simpleConnectionStringCreator.GetConnectionString(baseDirectory);
			}
			else
			{
				str = _СтрокаПодключения;
			}
			_ConfigSite.ConnectionString = str;
		}

		public void CommitTransaction()
		{
			_СохранённаяСтрокаПодключения = null;
		}

		public void RollbackTransaction()
		{
			_ConfigSite.ConnectionString = _СохранённаяСтрокаПодключения;
			_СохранённаяСтрокаПодключения = null;
		}

		private void _Built_In_ServerRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateConnectionStringState();
		}

		private void _RemoteAccessToServerRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateConnectionStringState();
		}

		private void _UpdateConnectionStringState()
		{
			// Both radio handlers call this, so switching options runs it twice, once for each
			// button.
			_ConnectionStringTextBox.Enabled = _RemoteAccessToServerRadioButton.Checked;
			_ОбновитьСостояниеКнопкиДалее();
		}
    }
}
