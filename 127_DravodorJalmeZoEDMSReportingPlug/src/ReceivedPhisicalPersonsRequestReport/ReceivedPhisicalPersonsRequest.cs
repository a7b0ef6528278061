using System;
using Report = Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.FieldSetting.Report;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.XPath;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.FieldSetting;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration;

using FUIS = Dravodor.FUIS;

using ErrorUIForm = Dravodor.FUIS.ErrorUI.ExceptionForm;

using Converter = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport
{
	/// <summary>
	/// Сравнение входящей записки по годам
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public partial class ReceivedPhisicalPersonsRequest : BasePropertiesControl, IReportProgress
	{
		/// <summary>
		/// Сериалайзер объекта "Отчет"
		/// </summary>
		private static readonly XmlSerializer _Serializer = new XmlSerializer(typeof(Report));

		/// <summary>
		/// Исходные папки
		/// </summary>
		private ReportSourceFolders _SourceFolders;

		/// <summary>
		/// Региональные параметры (для асинхронных методов)
		/// </summary>
		private System.Globalization.CultureInfo _Culture;

		/// <summary>
		/// Сессия JalmeZo
		/// </summary>
		private IJalmeZoSession _Session;

		/// <summary>
		/// Билдер данных для построения
		/// </summary>
		private ReceivedPhisicalPersonsRequestBuilder _Builder;


		public ReceivedPhisicalPersonsRequest()
        {
            InitializeComponent();
			FontApplier.ApplyFont(this);

			//Запрашиваемое значение размера шрифта
			int textSize = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;
			// The font size is capped at 12, so every larger setting gets the same splitter offset
			// as 12.
			if (textSize > 12)//Выбранное пользователем значение размера шрифта
			{
				textSize = 12;
			}
			//Добавление размера секции
			int addSplitNumber = 0;
			//Определение добавочного значения размера секции
			switch (textSize)
			{
				// Each step of font size adds 10 to the splitter distance, from 9 to 40; sizes
				// below 9 add nothing.
				case 12:
					addSplitNumber = 40;
					break;

				case 11:
					addSplitNumber = 30;
					break;

				case 10:
					addSplitNumber = 20;
					break;

				case 9:
					addSplitNumber = 10;
					break;
			}
			//Добавление размера секции
			_SplitContainer.SplitterDistance += addSplitNumber;
        }

		/// <summary>
		/// Сохраняем файл отчета
		/// </summary>
		private void _ActionSaveReport_Perform()
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = Resource.HtmlFilter;

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					//Записываем текст
					File.WriteAllText(dlg.FileName, _WebBrowser.Document.Body.Parent.OuterHtml, Encoding.GetEncoding(_WebBrowser.Document.Encoding));
				}
			}
		}

		protected override void ActivateRoutine()
		{
			_ButtonStop.Visible = false;
			_LabelSearchMode.Text = string.Empty;
			base.ActivateRoutine();
			// The folder selection is created anew on every activation, so folders chosen earlier
			// are not kept.
			_SourceFolders = new ReportSourceFolders(this);

			//Устанавливаем значения по умолчанию для дат
			_FirstDateTimePicker.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

			// The second picker defaults to the same day one year later. Only the years of the two
			// pickers are passed to the query.
			_SecondDateTimePicker.Value = DateTime.Today.AddYears(1);

			//Сессию
			_Session = (this.ObjectHolder as ISessionHolder).Session;
			//Обновить состояние элементов управления
			_UpdateControls();
			//Подписка на события
			_SubscribeEvents();
		}

		public override void Shutdown()
		{
			//Отписка от событий
			_UnsubscribeEvents();
			base.Shutdown();
		}

		/// <summary>
		/// Обновить состояние элементов управления
		/// </summary>
		private void _UpdateControls()
		{
			//Готовность данных
			bool readyData = false;
			//Если построение выполнено успешно
			if (_Builder != null && _Builder.Finished)
			{
				readyData = true;
			}

			//Действие "Сохранить отчет"
			IAction actionSaveReport = _FindActionByName(ActionSaveReportName);
			//Если действие не null
			if (actionSaveReport != null)
			{
				// Saving is allowed only after a build has finished, so the browser holds a
				// transformed report.
				actionSaveReport.Enabled = readyData;
			}

			//Действие "Построить отчет"
			IAction actionBuildReport = _FindActionByName(ActionGenerateReportName);
			//Если действие не null
			if (actionBuildReport != null)
			{
				// A new build is blocked while the worker runs, because one worker and one builder
				// field are shared by every build.
				actionBuildReport.Enabled = (!_BackgroundWorker.IsBusy);
			}

			_ButtonStop.Visible = _BackgroundWorker.IsBusy;
			_LabelBuildProgress.Visible = _BackgroundWorker.IsBusy;
		}

		/// <summary>
		/// Подписаться на события
		/// </summary>
		private void _SubscribeEvents()
		{
			//Отмена построения
			_ButtonStop.Click += new EventHandler(_ButtonStop_Click);
			// These handlers are removed again in Shutdown, so the subscribe and unsubscribe lists
			// must stay matched.
			_BackgroundWorker.DoWork += new DoWorkEventHandler(_BackgroundWorker_DoWork);
			_BackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_BackgroundWorker_RunWorkerCompleted);
		}

		/// <summary>
		/// Обработка события завершения работы асинхронного построения результирующих данных отчета
		/// </summary>
		private void _BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			//Обновить состояние конрола
			_UpdateControls();

			//Если возникло исключение при работе фонового процесса
			if (e.Error != null)
			{
				// After a failed build the old browser content is left in place; results are
				// filled only when the worker raised no error.
				ErrorUIForm.ShowException(e.Error);
				return;
			}

			try
			{
				//Заполнить результаты отчета
				_FillReportResults();
			}
			catch (Exception exc)
			{
				ErrorUIForm.ShowException(exc);
			}
		}

		/// <summary>
		/// Отображение информации о процессе построения
		/// </summary>
		/// <param name="message">Текст сообщения</param>
		public void ReportProgress(string message)
		{
			//Если требуется invoke
			if (InvokeRequired)
			{
				// Progress comes from the worker thread. Invoke marshals it to the UI thread and
				// blocks the worker until the label is set.
				this.Invoke(new MethodInvoker(delegate
				{
					ReportProgress(message);
				}));

				return;
			}

			_LabelBuildProgress.Text = message;
		}

		/// <summary>
		/// Обработка события из фонового процесса (DoWork)
		/// </summary>		
		private void _BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The worker thread takes the solution culture that was captured on the UI thread
			// before the start, so formatting inside Build follows the solution settings.
			Thread.CurrentThread.CurrentCulture = _Culture;
			Thread.CurrentThread.CurrentUICulture = _Culture;
			//Составить запрос
			_Builder.Build();
		}

		/// <summary>
		/// Отписка от событий
		/// </summary>
		private void _UnsubscribeEvents()
		{
			_ButtonStop.Click -= new EventHandler(_ButtonStop_Click);
			_BackgroundWorker.DoWork -= new DoWorkEventHandler(_BackgroundWorker_DoWork);
			_BackgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(_BackgroundWorker_RunWorkerCompleted);
		}

		/// <summary>
		/// Останов формирования отчета
		/// </summary>
		private void _ButtonStop_Click(object sender, EventArgs e)
		{
			if (_Builder != null)
			{
				// Cancellation goes through the builder rather than the worker, so Build must
				// notice it and return on its own.
				_Builder.Cancel();
			}
		}

		/// <summary>
		/// Заполнить результаты отчета
		/// </summary>
		private void _FillReportResults()
		{
			//Если документ не null, то очищаем документ
			if (_WebBrowser.Document != null) _WebBrowser.Document.OpenNew(true);

			//Если построитель null или вызвана отмена
			if (_Builder == null || _Builder.Cancelled)
			{
				// The browser is cleared before this check, so a cancelled build leaves an empty
				// page.
				return;
			}

			//Результат Data
			List<ReportData> outDatas = _Builder.ResultReportDatas;
			//Результат Settings
			List<ReportSettings> outSettings = _Builder.ResultReportSettings;

			//Получение всех data и settings
			Report rp = new Report();

			// The arrays keep the builder's list length. A null entry in a list stays a null slot
			// at the same index.
			rp.childElementArray = new ReportData[outDatas.Count];
			for (int i = 0; i < outDatas.Count; i++)
			{
				if (outDatas[i] != null)
					rp.childElementArray[i] = outDatas[i];
			}

			rp.childReportSettings = new ReportSettings[outSettings.Count];
			for (int i = 0; i < outSettings.Count; i++)
			{
				if (outSettings[i] != null)
					rp.childReportSettings[i] = outSettings[i];
			}

			// The XSL transform reads its input from files, so the report XML and the template are
			// written to a temporary folder that is removed in finally.
			_FolderPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "REPORT");
			_FileXMLPath = Path.Combine(_FolderPath, "report.xml");

			try
			{
				//Запись в файл .xml
				using (var stream = File.Create(_FileXMLPath))
				{
					_Serializer.Serialize(stream, rp);
				}

				//Получить свойства отчета
				DS.ObjectProperty prop = (this.ObjectHolder as ISessionHolder).Session.ObjectDataManager.GetProperties(this.ObjectHolder.Id, new DS.TPropertyTag[] {
				ObjectWithAttachedFile.Attributes.AttachedFiles.Tag
			})[0];

				//Если присоединенные файлы найдены
				if (Converter.Equals(prop.PropertyTag, ObjectWithAttachedFile.Attributes.AttachedFiles.Tag))
				{
					//Простая проверка значения свойства
					DS.OID[] xsl = prop.Value.GetMVoidVal();
					// Only the first attached file is used as the template; a report record with
					// no attachment shows nothing.
					if (xsl != null && xsl.Length != 0)
					{
						//Получить первый присоединенный файл
						DS.ObjectProperty property = (this.ObjectHolder as ISessionHolder).Session.ObjectDataManager.GetProperties(xsl[0], new DS.TPropertyTag[] { Attachment.PR_ATTACH_DATA_BIN })[0];

						//Если тег, то устанавливаем
						if (Converter.Equals(property.PropertyTag, Attachment.PR_ATTACH_DATA_BIN))
						{
							//Полный путь к xsl-файлу шаблона
							_FileXSLPath = Path.Combine(_FolderPath, "report.xsl");

							//Attachment
							byte[] attach = property.Value.GetbinVal();

							//Запись содержимого XSL-файла
							using (FileStream fs = File.Create(_FileXSLPath))
							{
								// XSL errors are reported with the report's display name below, so
								// the temporary files are still removed afterwards.
								fs.Write(attach, 0, attach.Length);
								fs.Flush();
							}

							try
							{
								//Объект для записи результата преобразования
								StringWriter output = new StringWriter(new StringBuilder());

								//Считывание входного документа XML
								XPathDocument data = new XPathDocument(_FileXMLPath);

								//Создание объекта XslCompiledTransform
								XslCompiledTransform xslt = new XslCompiledTransform();
								//Загрузка шаблона XSL
								xslt.Load(_FileXSLPath);
								//Выполнение преобразования с сохранением результата
								xslt.Transform(data, null, output);

								//Запись в HTML документ
								_WebBrowser.DocumentText = output.ToString();
							}
							catch (Exception exc)
							{
								ErrorUIForm.ShowException(exc, this.ObjectHolder.DisplayName);
							}
						}
					}
				}
			}
			finally
			{
				//Удаление файла XML
				if (File.Exists(_FileXMLPath))
				{
					// The files must be deleted before the folder, because Directory.Delete
					// without the recursive flag fails on a folder that is not empty.
					File.Delete(_FileXMLPath);
				}

				//Удаление файла XSL
				if (File.Exists(_FileXSLPath))
				{
					File.Delete(_FileXSLPath);
				}

				//Удаление папки REPORT в Temp
				if (Directory.Exists(_FolderPath))
				{
					Directory.Delete(_FolderPath);
				}
			}
		}

		/// <summary>
		/// Пути к временной папке и файлам XML и XSL
		/// </summary>
		private string _FolderPath = string.Empty;
		private string _FileXMLPath = string.Empty;
		private string _FileXSLPath = string.Empty;

		/// <summary>
		/// Представление тега свойства объекта ObjectFilterCodifier.ObjectType
		/// </summary>
		private DS.TPropertyTag _TagFielCodifierContents = Converter.FromString("0x858D0003");

		public static string ActionGenerateReportName = "ReceivedPhisicalPersonsRequest.ActionGenerateReport";

		/// <summary>
		/// Выполнить построение отчета
		/// </summary>
		private void _ActionGenerateReport_Perform()
		{
			try
			{
				// A second click while a build is running is ignored, so a running worker is never
				// restarted.
				if (_BackgroundWorker.IsBusy)
				{
					return;
				}

				using (new FUIS.SystemWaitCursor())
				{
					//Содержит значение тега ObjectFilterCodifier.ObjectType/ContainerTag
					DS.TPropertyTag tag = new DS.TPropertyTag();
					//Определяет ли свойство объекта ObjectFilterCodifier.ObjectType содержит значение тега ObjectFilterCodifier.ObjectType.ContainerTag
					bool useObjectType;

					//Идентификатор объекта "Поиск документов"
					DS.OID findId = this.ObjectHolder.Id;
					//Получить свойства объекта "Поиск документов"
					DS.ObjectProperty prop = _Session.ObjectDataManager.GetProperties(findId, new DS.TPropertyTag[] { _TagFielCodifierContents })[0];
					//Простая проверка значения свойства
					if (Converter.Equals(prop.PropertyTag, _TagFielCodifierContents))
					{
						//Значение тега объекта
						int number = prop.Value.GetlVal();

						//Представление тега
						try
						{
							// A stored number that is not a valid tag is reported as a
							// user-readable invalid-value error.
							tag = Converter.FromInt32(number);
						}
						catch
						{
							//Если свойство объекта ObjectFilterCodifier.ObjectType содержит недопустимое значение
							throw new ApplicationException(Resource.InvalidValueText);
						}

						//Если атрибут не встроен, если не является типом контейнера
						if (Converter.IsContainerTag(tag) == false)
						{
							//Если свойство объекта ObjectFilterCodifier.ObjectType содержит тег, который не относится к группе контейнерного типа
							throw new ApplicationException(Resource.DoesNotContainerTypeTagText);
						}

						//Свойство объекта ObjectFilterCodifier.ObjectType определено и содержит тег ObjectFilterCodifier.ObjectType.ContainerTag
						useObjectType = true;
					}
					else
					{
						//Свойство объекта ObjectFilterCodifier.ObjectType не определено или задано значение NULL
						useObjectType = false;
					}

					//Региональные параметры представления данных ложатся в настройках решения
					_Culture = _Session.Session.LocalizationManager.SolutionCultureInfo;

					//Создать объект класса DocumentQueries
					DocumentQueries filter = new DocumentQueries(_Session.Session, _FirstDateTimePicker.Value.Year, _SecondDateTimePicker.Value.Year, useObjectType, tag);
					//Проставить исходные папки
					filter.SourceFolderIDs = _SourceFolders.SelectedFolders;

					//Сформировать информационное сообщение по исходным папкам
					string infoMessage = SourceFoldersInfoMessage.GetSourceFoldersInfoMessage(_Session.ObjectDataManager, filter.SourceFolderIDs);
					// The message is built from the folder IDs as stored on the filter, so it
					// always matches what the query uses.
					_LabelSearchMode.Text = infoMessage;

					//Создать объект
					_Builder = new ReceivedPhisicalPersonsRequestBuilder(_Session.Session, filter, this);
					//Запустить процесс построения
					_BackgroundWorker.RunWorkerAsync();
					//Обновить состояние элементов управления
					_UpdateControls();
				}
			}
			catch (Exception exception)
			{
				// Any failure during preparation shows an error, and no build is started.
				FUIS.ErrorUI.ExceptionForm.ShowException(exception, this.DisplayName);
			}
		}
		/// <summary>
		/// Выбрать исходные папки
		/// </summary>
		private void _ActionActionSelectFolders_Perform()
		{
			_SourceFolders.SelectFolders((ObjectHolder as ISessionHolder).Session);
		}


		#region Действия

		public static string ActionSaveReportName = "ReceivedPhisicalPersonsRequest.ActionSaveReport";

		private IAction _FindActionByName(string name)
		{
			// Actions cannot be found before the action manager exists; callers then skip the
			// enable update.
			if (this._ActionManager == null)
			{
				return null;
			}

			return this._ActionManager.FindAction(name);
		}

		/// <summary>
		/// Выполнить комадну
		/// </summary>
		public override void ActionPerform(string actionUniqueName)
		{
			// The base control handles its own actions first; names not matched here fall through
			// without effect.
			base.ActionPerform(actionUniqueName);

			//Выбрать исходные папки
			if (actionUniqueName == CBaseReportForm.ActionSelectFoldersName)
			{
				//Выбрать исходные папки
				_ActionActionSelectFolders_Perform();
				return;
			}

			//Построить отчет
			if (actionUniqueName == ActionGenerateReportName)
			{
				_ActionGenerateReport_Perform();
				return;
			}

			//Сохранить отчет
			if (actionUniqueName == ActionSaveReportName)
			{
				_ActionSaveReport_Perform();
				return;
			}
		}

		#endregion
	}
}
