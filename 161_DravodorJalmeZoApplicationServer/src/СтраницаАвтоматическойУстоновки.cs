/*
 * Wizard page that carries out the demo setup of a JalmeZo server. The constructor starts the
 * background task right after InitializeComponent. ВыполнитьРаботу creates a server instance
 * through УправлениеАвтоматическойУстановкой; it then either imports the solution dump into the
 * new database or, when the database is already prepared, just connects and reports statistics.
 * The outcome is recorded in _FinishedSuccessfully and _Exception, which the ValidatedPage handler
 * later reads to send the wizard to the finish page or to ActionsErrorPage. Analytics reporting
 * never stops the setup, because its errors are logged or swallowed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СерверJalmeZo;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.Feedback;
using Dravodor.GoogleAnalytics;
using System.Globalization;
using DS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	internal class СтраницаАвтоматическойУстоновки : БазоваяСтраница
	{
		private РежимРаботы _РежимРаботы;
		private ФабрикаФинишнойСтраницы _ФабрикаФинишнойСтраницы;
		/// <summary>
		/// Written by ВыполнитьРаботу and read by the ValidatedPage handler, so the handler's
		/// routing is only meaningful once the work has finished.
		/// </summary>
		private Boolean _FinishedSuccessfully = false;
		private Exception _Exception = null;
		LogFile _Log;
		/// <summary>
		/// Connection string of the new instance; set only on success and handed on to the finish
		/// page.
		/// </summary>
		public string СтрокаПодключения;
		private System.ComponentModel.IContainer components = null;

		public СтраницаАвтоматическойУстоновки(РежимРаботы режимРаботы, ФабрикаФинишнойСтраницы фабрикаФинишнойСтраницы)
		{
			_Log = new LogFile();
			_РежимРаботы = режимРаботы;
			_ФабрикаФинишнойСтраницы = фабрикаФинишнойСтраницы;
			InitializeComponent();
			ЗапуститьФоновуюЗадачу();
		}

		protected override void ВыполнитьРаботу()
		{
            // Receives the result text from _LoadFDMPFile; since it is an out argument, a value
            // set before an import failure, such as "jalmezo fdmp", is kept and included in the
            // failure report.
            string sqlProgress = string.Empty;
			try
			{
				_FinishedSuccessfully = false;

				_Log.Trace("________________________________________________");
				_Log.Trace("Старт демо настройки JalmeZo {0}", System.DateTime.Now);

                // 1. Определение целевого SQL Server
                ФоноваяЗадача.ReportProgress(0, Resource.SearchSQLServer);
                _Log.Trace(Resource.SearchSQLServer);

                // 2. Установка и настройка соответствующей версии SQL сервера
                ФоноваяЗадача.ReportProgress(0, Resource.ConfiguringSQLServer);
                _Log.Trace(Resource.ConfiguringSQLServer);

                // Steps 1 and 2 above only report and log their text;
                // CформироватьНовыйЭкземплярСервера below is what creates the instance.
                string t = string.Format(Resource.SettingUpAServerJalmeZo, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
                ФоноваяЗадача.ReportProgress(0, t);
				_Log.Trace(t);

				// Создание и настройка экземпляра сервера
				УправлениеАвтоматическойУстановкой автомат = new УправлениеАвтоматическойУстановкой(_РежимРаботы, _Log);
				ЭкземплярСервера инфо = автомат.CформироватьНовыйЭкземплярСервера();

			    // An unprepared database gets the solution dump imported; a prepared one is only
			    // connected to, so that its culture can be applied and its module count and server
			    // ID reported.
			    if (!инфо.DatabaseForNewInstanceReady)
		        {
		            _Log.Trace("База не подготовлена, вызов _LoadFDMPFile: " + _РежимРаботы.Авто.ФайлРешения.ПутьКФалуРешенияJalmeZo);
					_LoadFDMPFile(_РежимРаботы.Авто.ФайлРешения.ПутьКФалуРешенияJalmeZo, инфо.СтрокаПодключения, out sqlProgress);
					_Log.Trace("_LoadFDMPFile result: " + sqlProgress);
		        }
		        else
		        {
		            // Failures while connecting or reporting are swallowed, so a prepared database
		            // still counts as success.
		            try
		            {
		                // Appends the JalmeZo authentication algorithm and the administrator login
		                // to the instance's connection string.
		                string connStr = инфо.СтрокаПодключения + ";AuthenticationAlgorithm=JalmeZo;Login=Administrator;Password=123";
		                ISession session = (ISession) Connector.Connect(connStr);
						_ApplyUICulture(session);
						string resultMessage = "jalmezo fdmp";
						string action = null;
						OID[] modules = session.ExternalModulesManager.ExternalModuleOIDs;
						if (modules != null)
						{
							// Example: three external modules give the action "Modules:3"; with no
							// module list, the default action text is used.
							action = string.Format("Modules:{0}", modules.Length);
						}
						string label = null;
						ServerIdentification identification = new ServerIdentification(session);
						string serverId = identification.ServerUniqueID;
						if (!string.IsNullOrEmpty(serverId))
						{
							label = string.Format("ServerID:{0}", serverId);
						}
						_ReportGoogleAnalytics(Resource.SERVER_INSTALL_LOG_PREFIX + " " + resultMessage, session, action, label);
		            }
		            catch (Exception)
		            {
		            }
		        }

		        // Stored for the ValidatedPage handler, which passes it to the finish page.
		        СтрокаПодключения = инфо.СтрокаПодключения;
				_Log.Trace("СтрокаПодключения: {0}", СтрокаПодключения);
				_Log.Trace("Действия успешно завершены.");
				_FinishedSuccessfully = true;
                
			}
			catch (Exception ex)
			{
				_FinishedSuccessfully = false;
				// The exception is kept for ActionsErrorPage and reported without a session, so
				// the fixed analytics account is used.
				_Exception = ex;
				_Log.Trace(ex.ToString());
                _ReportGoogleAnalytics(Resource.SERVER_INSTALL_LOG_PREFIX + " " + sqlProgress + " " + ex.Message, null);
			}
		}

		/// <summary>
		/// Has three outcomes. A missing file or blank name only sets "нет fdmp" and returns. A
		/// zero-length file only connects in order to report. Otherwise the dump is imported. Only
		/// an import failure is rethrown, so a missing or empty dump still ends in success.
		/// </summary>
		private void _LoadFDMPFile(String fdmpFileName, String jalmezoConnectionString, out string resultMessage)
		{
			resultMessage = string.Empty;
			// проверка наличия перед установкой
			if (string.IsNullOrWhiteSpace(fdmpFileName) || !File.Exists(fdmpFileName))
			{
			    resultMessage = ("нет fdmp");
                _Log.Trace("Файл fdmp не найден, загрузка демо-решения не производится");
				return;
			}
			string jalmezoFullConnectionString = jalmezoConnectionString + ";AuthenticationAlgorithm=JalmeZo;Login=Administrator;Password=123";

			_Log.Trace("Строка подключения:{0}", jalmezoConnectionString);
            FileInfo myFile = new FileInfo(fdmpFileName);
			if (myFile.Length == 0)
			{
				_Log.Trace("Файл fdmp имеет нулевой размер, загрузка демо-решения не производится");
                resultMessage = "raltevan fdmp";
				try
				{
					ISession session = (ISession)Connector.Connect(jalmezoFullConnectionString);
					_ApplyUICulture(session);
					_ReportGoogleAnalytics(Resource.SERVER_INSTALL_LOG_PREFIX + " " + resultMessage, session);
				}
				catch (Exception)
				{
				}
				return;
			}

            ISession session2 = null;
			// если все проверки прошли успешно - загрузить
			try
			{
                resultMessage = "jalmezo fdmp";

                session2 = (ISession) Connector.Connect(jalmezoFullConnectionString);
			    _ApplyUICulture(session2);
                // The file is opened read-only with ReadWrite sharing and buffered with 2^17 =
                // 131072 bytes.
                using (StreamEx dravodorDbFileStream = new StreamExWrapper(new BufferedStream(File.Open(fdmpFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), (int)Math.Pow(2, 17))))
				{
				    string importMessage = "Идет подготовка демо-базы. Процесс может занять несколько минут.";
                    ФоноваяЗадача.ReportProgress(0, importMessage);
					// The import can take several minutes, which is why the progress text is
					// updated just before it.
					session2.ObjectDataManager.Deployer.Import2(dravodorDbFileStream, true, false, null);
					_Log.Trace("Файл решения '{0}' успешно импортирован", fdmpFileName);
                    // Waits 5 seconds after the import, then opens a new session for the report
                    // instead of reusing the import session.
                    System.Threading.Thread.Sleep(5000);

					session2 = (ISession)Connector.Connect(jalmezoFullConnectionString);
					_ReportGoogleAnalytics(Resource.SERVER_INSTALL_LOG_PREFIX + " " + resultMessage, session2);
				}
			}
			catch (Exception ex)
			{
                string message = string.Format("Ошибка загрузки файла решения: '{0}' {1}", fdmpFileName, ex.ToString());
				// The failure is reported with session2, which is still null if connecting failed,
				// and then rethrown so that ВыполнитьРаботу records it.
				_ReportGoogleAnalytics(Resource.SERVER_INSTALL_LOG_PREFIX + " " + resultMessage, session2);
                _Log.Trace(message);
				throw;
			}                       
		}

		private void _ApplyUICulture(ISession session)
		{
			try
			{
				// Reads the Localization value of the license; a blank value leaves the thread
				// culture unchanged, and an invalid culture name or any other error is ignored.
				string cultureName = session.LicensingManager.GetLicenseUserValue("Localization");
				if (!string.IsNullOrWhiteSpace(cultureName))
				{
					var cult = new CultureInfo(cultureName);
					// Sets both the culture and the UI culture of the calling thread, so later
					// resource lookups and formatting on that thread follow the license language.
					System.Threading.Thread.CurrentThread.CurrentCulture = cult;
					System.Threading.Thread.CurrentThread.CurrentUICulture = cult;
				}
			}
			catch (Exception)
			{
			}
		}

        private void _ReportGoogleAnalytics(string message, ISession session, string action = null, string label = null)
		{
			// Any error in the account lookup or in sending is logged and never reaches the
			// caller.
			try
			{
				string account;
				if (session == null)
				{
					// Without a session the fixed product account is used; otherwise the account
					// is derived from the session.
					account = Dravodor.JalmeZo.ApplicationServer.ProductName.GoogleAnalyticsAccount;
				}
				else
				{
					account = Dravodor.JalmeZo.ApplicationServer.ProductName.GetGoogleAnalyticsAccount(session);
				}
				_Log.Trace("_ReportGoogleAnalytics {0}", account);

                // A null action or label falls back to a fixed default; for example, a call with
                // neither sends the label "serveroperational".
                string actionMessage = action == null ? "Демо-версия JalmeZo" : action;
                string labelMessage = label == null ? "serveroperational" : label;
				Dravodor.GoogleAnalytics.AnalyticsReport report = new Dravodor.GoogleAnalytics.AnalyticsReport(account);
				report.TrackEvent(message, actionMessage, labelMessage );
			}
			catch (Exception ex)
			{
				_Log.Trace("Ошибка _ReportGoogleAnalytics: {0}", ex.ToString());
			}
		}

		private void СтраницаАвтоматическойУстоновки_ValidatedPage(object sender, EventArgs е)
		{
			if (_FinishedSuccessfully == true)
			{
				// On success the finish page closes itself in silent mode, hides its checkbox and
				// shows the connection string; SetSequence then makes it the only following page.
				_ФабрикаФинишнойСтраницы.ФинишнаяСтраница.АвтоЗакрытие = _РежимРаботы.SilentMode;
				_ФабрикаФинишнойСтраницы.ФинишнаяСтраница.ПоказЧекбокса = false;
				_ФабрикаФинишнойСтраницы.ФинишнаяСтраница.СтрокаПодключения = СтрокаПодключения;
				SetSequence(new object[] { _ФабрикаФинишнойСтраницы.ФинишнаяСтраница });
			}
			else
			{
				// On failure the error page receives the stored exception, along with the factory
				// and mode it needs to continue.
				ActionsErrorPage страница = new ActionsErrorPage(_Exception);
				страница.ФабрикаФинишнойСтраницы = _ФабрикаФинишнойСтраницы;
				страница.РежимРаботы = _РежимРаботы;
				SetSequence(new object[] { страница });
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Subscribes the ValidatedPage handler, which is what connects the success and failure
		/// routing to this page.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.Картинка)).BeginInit();
			this.SuspendLayout();
			// 
			// СтраницаАвтоматическойУстоновки
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "СтраницаАвтоматическойУстоновки";
			this.ValidatedPage += new System.EventHandler(this.СтраницаАвтоматическойУстоновки_ValidatedPage);
			((System.ComponentModel.ISupportInitialize)(this.Картинка)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
