/*
 * Wizard page where the user picks or types a database name on a database server: it keeps the
 * server part of a connection string separately from the chosen name, fetches the list of existing
 * databases in a background worker, and validates the name to turn the wizard's Next button on or
 * off. The same object also acts as an undoable action, with a required call order of
 * BeginTransaction, then Perform, then CommitTransaction or RollbackTransaction; the guard methods
 * throw InvalidOperationException when this order is broken. Perform writes the new connection
 * string, creates the database if allowed, and sets service dependencies. It records what it
 * changed so that rollback can undo it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using Dravodor.FUIS;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Linguistics;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Properties;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{
	internal partial class ВыборБазыДанных
		: ВыборЭлемента
		, IActionsConfirmationPageSupplier, IActionSupplier, IAction
	{
		private IConfiguratorSite _СайтКонфигуратора;
		private ISite _СайтШаблона;
		private INonTemplatableConfigurator _НешаблонизируемыйКонфигуратор;
		private string _НазваниеСервераБазДанных;
		private string _СтрокаПодключения;
		/// <summary>
		/// Database name last taken from an assigned connection string. The setter applies the name
		/// and the create flag only when the incoming name differs from this one, so assigning the
		/// same string again does not overwrite the user's edit.
		/// </summary>
		private string _ПоследняяПроанализированнаяБазаДанных;
		/// <summary>
		/// Null means the list is not known: either it was never fetched or the last fetch failed.
		/// While it is null, the Next validation skips the check that the database exists.
		/// </summary>
		private string[] _СуществующиеБазыДанных;
		/// <summary>
		/// Set when a refresh is requested while the worker is busy. The worker loop and the
		/// completion handler read it and fetch the list again.
		/// </summary>
		private bool _ПолучаемыйНаФонеСписокБазДанныхУстарел;
		/// <summary>
		/// Initial checkbox state, taken in the constructor so that ResetPage can restore it.
		/// </summary>
		private bool _НачальноеЗначениеФлагаСозданияБазыДанныхЕслиОнаНеСуществует;
		private bool _ТранзакцияНачата;
		private string _ПредыдущаяСтрокаПодключения;
		private string _НоваяБазаДанных;
		/// <summary>
		/// Both dependency arrays are filled by SetServicesDependentOn during Perform. Rollback
		/// uses them to swap the dependencies back.
		/// </summary>
		private string[] _СтарыеЗависимостиСлужбы;
		private string[] _НовыеЗависимостиСлужбы;
		/// <summary>
		/// Name placed in the text box by ticking the create checkbox. It is remembered so that
		/// unticking clears only this name and never one the user typed.
		/// </summary>
		private string _УстановленноеРекомендуемоеИмяНовойБазыДанных;

		private object _КлючСобытияОНеобнаруженииБазДанных = new object();


		private ВыборБазыДанных()
			: base()
		{
			InitializeComponent();
		}


		public ВыборБазыДанных(IConfiguratorSite сайтКонфигуратора,
			ISite сайтШаблона, INonTemplatableConfigurator нешаблонизируемыйКонфигуратор,
				string названиеСервераБазДанных)
			: this()
		{
			// The controls are already built here because this() ran InitializeComponent first.
			// The checkbox value is read before any assignment to СтрокаПодключения can force it
			// on.
			ErrorProviderLayout.SetInternalLayout(_ПоставщикОшибок,
				new Control[] { ТекстовоеПолеВыбранногоЭлемента });

			_НачальноеЗначениеФлагаСозданияБазыДанныхЕслиОнаНеСуществует =
				_СоздаватьБазуДанныхЕслиОнаНеСуществует;

			_СайтКонфигуратора = сайтКонфигуратора;
			_СайтШаблона = сайтШаблона;
			_НешаблонизируемыйКонфигуратор = нешаблонизируемыйКонфигуратор;
			_НазваниеСервераБазДанных = названиеСервераБазДанных;

			Логотип = _СайтШаблона.ThumbnailImage;

			_FormatToolTipText(ТекстовоеПолеВыбранногоЭлемента);
		}


		/// <summary>
		/// The resource tooltip is used as a format string and filled with the server name. The
		/// constructor calls this once.
		/// </summary>
		private void _FormatToolTipText(Control control)
		{
			_ToolTip.SetToolTip(control,
				string.Format(_ToolTip.GetToolTip(control),
					_НазваниеСервераБазДанных));
		}


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string СтрокаПодключения
		{
			// MethodImplOptions.Synchronized locks on the instance, so the getter and setter never
			// run at the same time on two threads.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get
			{
				// Joins the stored server-only connection string with the name currently in the
				// text box.
				return _СайтШаблона.SetConnectionStringDatabase(_СтрокаПодключения,
					_БазаДанных);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				// Example: a value naming database X gives value2 = X and stores the string
				// without X. A changed server part clears the last analysed name and fetches the
				// list again. Because that name is now null, X then replaces the selection. For a
				// new configuration the create flag is also forced on.
				string value2 = _СайтШаблона.GetConnectionStringDatabase(value) ?? string.Empty;
				string connectionStringWithoutDatabase = _СайтШаблона.RemoveConnectionStringDatabase(value);

				if (_СтрокаПодключения != connectionStringWithoutDatabase)
				{
					_ПоследняяПроанализированнаяБазаДанных = null;
					_СтрокаПодключения = connectionStringWithoutDatabase;
					_ОбновитьСписокСуществующихБазДанных();
				}

				if (_ПоследняяПроанализированнаяБазаДанных != value2)
				{
					if (_БазаДанных != value2)
					{
						_БазаДанных = value2;
					}

					if (_СайтКонфигуратора.IsNew)
					{
						_СоздаватьБазуДанныхЕслиОнаНеСуществует = true;
					}

					_ПоследняяПроанализированнаяБазаДанных = value2;
				}
			}
		}


		private string _БазаДанных
		{
			get
			{
				return ВыбранныйЭлемент;
			}
			set
			{
				ВыбранныйЭлемент = value;
			}
		}


		/// <summary>
		/// Fetches until no newer request arrived during the fetch, so e.Result matches the latest
		/// _СтрокаПодключения. A rethrown exception reaches the completion handler as e.Error.
		/// </summary>
		private void _ФоновыйПолучательСуществующихБазДанных_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				while (true)
				{
					e.Result = _СайтШаблона.GetAllExistingDatabases(_СтрокаПодключения);

					if (_ПолучаемыйНаФонеСписокБазДанныхУстарел == false)
					{
						break;
					}

					_ПолучаемыйНаФонеСписокБазДанныхУстарел = false;
				}
			}
			catch
			{
				// The flag is cleared when the fetch throws, so a failed run does not start
				// an extra loop on the next refresh.
				_ПолучаемыйНаФонеСписокБазДанныхУстарел = false;
				throw;
			}
		}


		private void _ФоновыйПолучательСуществующихБазДанных_RunWorkerCompleted(object sender,
			RunWorkerCompletedEventArgs e)
		{
			// A request that arrived after the worker's last check makes this result outdated. The
			// fetch is restarted instead of publishing it.
			if (_ПолучаемыйНаФонеСписокБазДанныхУстарел == true)
			{
				_ПолучаемыйНаФонеСписокБазДанныхУстарел = false;
				_ОбновитьСписокСуществующихБазДанных();
				return;
			}

			if (e.Error == null)
			{
				_СуществующиеБазыДанных = (string[])e.Result;
			}
			else
			{
				// A failed fetch leaves the list unknown, which turns off the existence check in
				// validation.
				_СуществующиеБазыДанных = null;
			}

			_ОбновитьСостояниеСпискаСуществующихБазДанных();
		}


		/// <summary>
		/// Shows the in-progress state while the worker runs; otherwise it passes the possibly null
		/// list to the base page. In both cases it then re-validates the name.
		/// </summary>
		private void _ОбновитьСостояниеСпискаСуществующихБазДанных()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(_ОбновитьСостояниеСпискаСуществующихБазДанных));
				return;
			}

			if (_ФоновыйПолучательСуществующихБазДанных.IsBusy == true)
			{
				ПолучениеСпискаЭлементовНачато();
			}
			else
			{
				УстановитьСписокПолученныхЭлементов(_СуществующиеБазыДанных);
			}

			_ОбновитьСостояниеКнопкиДалее();
		}


		/// <summary>
		/// Starts the worker when idle. It is busy right after RunWorkerAsync, so the following
		/// state update shows progress. When the worker is already busy, it only marks the running
		/// fetch as stale.
		/// </summary>
		private void _ОбновитьСписокСуществующихБазДанных()
		{
			if (_ФоновыйПолучательСуществующихБазДанных.IsBusy == false)
			{
				_ФоновыйПолучательСуществующихБазДанных.RunWorkerAsync();
				_ОбновитьСостояниеСпискаСуществующихБазДанных();
			}
			else
			{
				_ПолучаемыйНаФонеСписокБазДанныхУстарел = true;
			}
		}


		private bool _СоздаватьБазуДанныхЕслиОнаНеСуществует
		{
			get
			{
				// Calls from a non-UI thread, such as during Perform, are marshalled to the UI
				// thread. The setter instead throws NotSupportedException there.
				if (InvokeRequired == true)
				{
					return SynchronizeInvoker.Invoke<bool>(this, delegate() {
						return _СоздаватьБазуДанныхЕслиОнаНеСуществует;
					});
				}

				return _ФлажокСозданияБазыДанных.Checked;
			}
			set
			{
				if (InvokeRequired == true)
				{
					throw new NotSupportedException();
				}

				_ФлажокСозданияБазыДанных.Checked = value;
			}
		}


		private void _КнопкаОбновленияСпискаСуществующихБазДанных_Click(object sender, EventArgs e)
		{
			_ОбновитьСписокСуществующихБазДанных();
		}


		/// <summary>
		/// Starts a fetch only when there is no list and none is running. Otherwise it only
		/// refreshes the displayed state.
		/// </summary>
		private void ВыборБазыДанных_ShowPage(object sender, ShowEventArgs e)
		{
			if ((_СуществующиеБазыДанных == null) &&
				(_ФоновыйПолучательСуществующихБазДанных.IsBusy == false))
			{
				_ОбновитьСписокСуществующихБазДанных();
			}
			else
			{
				_ОбновитьСостояниеСпискаСуществующихБазДанных();
			}
		}

		public event EventHandler БазыДанныхНеОбнаружены
		{
			add
			{
				base.Events.AddHandler(_КлючСобытияОНеобнаруженииБазДанных, value);
			}
			remove
			{
				base.Events.RemoveHandler(_КлючСобытияОНеобнаруженииБазДанных, value);
			}
		}

		/// <summary>
		/// Looks up the handler in base.Events by the private key and does nothing when no handler
		/// is subscribed.
		/// </summary>
		protected void СгенерироватьСобытиеОНеобнаруженииБазДанных(EventArgs e)
		{
			EventHandler handler = (EventHandler)(base.Events[_КлючСобытияОНеобнаруженииБазДанных]);

			if (handler != null)
			{
				handler(this, e);
			}
		}

		private void КнопкаОбновленияСпискаЭлементов_Click(object sender, EventArgs e)
		{
			_ОбновитьСписокСуществующихБазДанных();
		}

		#region IActionsConfirmationPageSupplier Members

		/// <summary>
		/// Lines for the confirmation page: a server header, then tab-indented lines for the server
		/// name, the database name, an optional create line, and the display form of the connection
		/// string. The list has room for five lines, the most it can hold.
		/// </summary>
		public string[] ActionConfirmationDescriptions
		{
			get
			{
				string connectionString = СтрокаПодключения;
				List<string> списокОписаний = new List<string>(5);

				// A null site string falls back to the resource. Either one is used as a format
				// string with the server name.
				string connectionToDatabaseServerString =
					_СайтШаблона.ConnectionToDatabaseServerString
					?? Resource.СтрокаПодключенияКСерверуБД;
				connectionToDatabaseServerString = string.Format(
					connectionToDatabaseServerString, _НазваниеСервераБазДанных);

				списокОписаний.Add(connectionToDatabaseServerString);
				списокОписаний.Add("\t" + string.Format(Resource.ОбработчикСостояния_ИмяСервераБД,
					_НешаблонизируемыйКонфигуратор.GetServerDisplayNameFromConnectionString(connectionString)));
				списокОписаний.Add("\t" + string.Format(Resource._180_ИмяСозданиеБ, _БазаДанных));

				if (_СоздаватьБазуДанныхЕслиОнаНеСуществует == true)
				{
					списокОписаний.Add("\t" + Resource.СоздаватьБазуДанныхЕслиОнаНеСуществует);
				}

				списокОписаний.Add("\t" + string.Format(Resource.ОбработчикСостояния_СтрокаПодключенияБазыДанных,
					_НешаблонизируемыйКонфигуратор.GetConnectionStringDisplayForm(connectionString)));

				return списокОписаний.ToArray();
			}
		}

		#endregion

		#region IActionSupplier Members

		public string Description
		{
			get
			{
				return string.Format(Resource.ОбработчикСостояния_ИзменениеСтрокиПодключенияБазыДанных,
					_НазваниеСервераБазДанных);
			}
		}

		private void _УбедитьсяЧтоТранзакцияНачата()
		{
			if (_ТранзакцияНачата == false)
			{
				throw new InvalidOperationException();
			}
		}

		private void _УбедитьсяЧтоТранзакцияНеНачата()
		{
			if (_ТранзакцияНачата == true)
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Saves the configurator's current connection string before Perform replaces it, so that
		/// rollback can restore it.
		/// </summary>
		public void BeginTransaction()
		{
			_УбедитьсяЧтоТранзакцияНеНачата();

			_ПредыдущаяСтрокаПодключения = _СайтКонфигуратора.ConnectionString;
			_ТранзакцияНачата = true;
		}


		/// <summary>
		/// Adds a created database to the list box and to the cached array, so validation does not
		/// later report it missing. If the list box already has it, nothing changes. If the array
		/// is unknown, only the list box is updated.
		/// </summary>
		private void _ДобавитьНовуюБазуДанныхВСписокСуществующих()
		{
			if (InvokeRequired == true)
			{
				Invoke(new MethodInvoker(_ДобавитьНовуюБазуДанныхВСписокСуществующих));
				return;
			}

			if (СписокЭлементов.Items.Contains(_НоваяБазаДанных) == true)
			{
				return;
			}

			СписокЭлементов.Items.Add(_НоваяБазаДанных);

			if (_СуществующиеБазыДанных == null)
			{
				return;
			}

			List<string> списокСуществующихБазДанных =
				new List<string>(_СуществующиеБазыДанных);
			списокСуществующихБазДанных.Add(_НоваяБазаДанных);
			_СуществующиеБазыДанных = списокСуществующихБазДанных.ToArray();
		}

		/// <summary>
		/// Reverses the add. The cached array is rebuilt only when it contained the name.
		/// </summary>
		private void _УдалитьНовуюБазуДанныхИзСпискаСуществующих()
		{
			if (InvokeRequired == true)
			{
				Invoke(new MethodInvoker(_УдалитьНовуюБазуДанныхИзСпискаСуществующих));
				return;
			}

			СписокЭлементов.Items.Remove(_НоваяБазаДанных);

			if (_СуществующиеБазыДанных == null)
			{
				return;
			}

			List<string> списокСуществующихБазДанных =
				new List<string>(_СуществующиеБазыДанных);

			if (списокСуществующихБазДанных.Remove(_НоваяБазаДанных) == false)
			{
				return;
			}

			_СуществующиеБазыДанных = списокСуществующихБазДанных.ToArray();
		}

		/// <summary>
		/// The connection string is written first, then the database's existence is checked. A
		/// missing database is created only when the flag allows it; otherwise Perform throws.
		/// _НоваяБазаДанных is set only after creation succeeds, so rollback drops only a database
		/// this call created.
		/// </summary>
		public void Perform(INotificatable actionProgressNotificatable)
		{
			_УбедитьсяЧтоТранзакцияНачата();

			string connectionString = СтрокаПодключения;
			actionProgressNotificatable.Description = Resource.ОбработчикСостояния_УстановитьСтрокуПодключенияВалидациРаботоспособности;
			_СайтКонфигуратора.ConnectionString = connectionString;

			string databaseName = _БазаДанных;
			actionProgressNotificatable.Description = string.Format(Resource.ОбработчикСостояния_ПроверитьСуществованиеИмяБазыДанных,
				databaseName);
			if (_СайтШаблона.IsDatabaseExists(_СтрокаПодключения, databaseName) == false)
			{
				if (_СоздаватьБазуДанныхЕслиОнаНеСуществует == true)
				{
					actionProgressNotificatable.Description = string.Format(Resource.ОбработчикСостояния_СоздатьБазуДанных,
						databaseName);
					try
					{
						_СайтШаблона.CreateDatabase(_СтрокаПодключения, databaseName);
					}
					catch (Exception ex)
					{
						// Wraps any creation failure in an exception that names the database,
						// keeping the cause as the inner exception.
						throw new ApplicationException(
							string.Format(Resource._170_ОперацияСозданияБД, databaseName), ex);
					}
					_НоваяБазаДанных = databaseName;
					_ДобавитьНовуюБазуДанныхВСписокСуществующих();
				}
				else
				{
					throw new ApplicationException(string.Format(
						Resource._160_БазаДанныхНеСуществует, databaseName));
				}
			}

			if (_СайтШаблона.CanManageServiceDependencies == true)
			{
				actionProgressNotificatable.Description = Resource.ОбработчикСостояния_УстановитьЗависимыеСлужбы;

				_СайтШаблона.SetServicesDependentOn(_СайтКонфигуратора, connectionString,
					out _СтарыеЗависимостиСлужбы, out _НовыеЗависимостиСлужбы);
			}
		}

		public void CommitTransaction()
		{
			_УбедитьсяЧтоТранзакцияНачата();

			_ЗабытьТранзакцию();
		}

		/// <summary>
		/// Undoes Perform in reverse order: dependencies, then the created database, then the
		/// connection string. Each step is skipped when its field is still null because Perform
		/// never got that far. A failure to drop the database is ignored, but the name is still
		/// removed from the lists.
		/// </summary>
		public void RollbackTransaction()
		{
			_УбедитьсяЧтоТранзакцияНачата();

			if (_НовыеЗависимостиСлужбы != null)
			{
				_СайтКонфигуратора.RemoveServicesDependedOn(
					ServiceNameMatch.Strict, _НовыеЗависимостиСлужбы);
			}
			if (_СтарыеЗависимостиСлужбы != null)
			{
				_СайтКонфигуратора.AddServicesDependedOn(_СтарыеЗависимостиСлужбы);
			}

			if (_НоваяБазаДанных != null)
			{
				try
				{
					_СайтШаблона.RemoveDatabase(_СтрокаПодключения, _НоваяБазаДанных);
				}
				catch
				{
					// Ничего не делаем - отмена транзакции.
				}

				_УдалитьНовуюБазуДанныхИзСпискаСуществующих();
			}

			_СайтКонфигуратора.ConnectionString = _ПредыдущаяСтрокаПодключения;

			_ЗабытьТранзакцию();
		}

		/// <summary>
		/// Clears all transaction state, so the next BeginTransaction passes its guard.
		/// </summary>
		private void _ЗабытьТранзакцию()
		{
			_НоваяБазаДанных = null;
			_ПредыдущаяСтрокаПодключения = null;
			_СтарыеЗависимостиСлужбы = null;
			_НовыеЗависимостиСлужбы = null;
			_ТранзакцияНачата = false;
		}

		#endregion

		/// <summary>
		/// Checks in order: an empty name, then a name over the length limit (a limit of 0 means no
		/// limit), then the site's own validation. The message from the site's exception has its
		/// final sentence mark removed. Example: with a limit of 8, a 10-character name gives the
		/// length error and skips site validation.
		/// </summary>
		private void _ОбновитьСостояниеКнопкиДалее()
		{
			if (HasNoMaster)
			{
				return;
			}

			string databaseName = _БазаДанных;
			string errorMessage = null;

			int maxDatabaseNameLength = _СайтШаблона.MaxDatabaseNameLength;
			if (string.IsNullOrEmpty(databaseName))
			{
				errorMessage = Resource.ЗначениеИмениБДНеЗадано;
			}
			else if ((maxDatabaseNameLength != 0) && (databaseName.Length > maxDatabaseNameLength))
			{
				errorMessage = string.Format(
					Resource.МаксимальнаяДлинаИмениБазыДанных,
					maxDatabaseNameLength);
			}
			else
			{
				try
				{
					_СайтШаблона.ValidateDatabaseName(databaseName);
				}
				catch (Exception ex)
				{
					errorMessage = Sentence.RemoveDeclarativeSentenceEndSign(ex.Message);
				}
			}

			// Only when the create flag is off and the list is known is an exact, case-sensitive
			// Array.IndexOf miss reported. The message names the checkbox's text as the way out.
			if ((errorMessage == null) && (_СоздаватьБазуДанныхЕслиОнаНеСуществует == false) &&
				(_СуществующиеБазыДанных != null) &&
				(Array.IndexOf(_СуществующиеБазыДанных, databaseName) == -1))
			{
				errorMessage = string.Format(
					Resource.БазаДанныхНеСуществуетВыбранСнятьФлаг,
					databaseName, _ФлажокСозданияБазыДанных.Text);
			}

			_ПоставщикОшибок.SetError(ТекстовоеПолеВыбранногоЭлемента, errorMessage);

			// The Next button is changed only while this page is the current page. The error icon
			// is updated either way.
			if (Master.CurrentPage == this)
			{
				Master.NextEnabled = (errorMessage == null);
			}
		}

		private void ТекстовоеПолеВыбранногоЭлемента_TextChanged(object sender, EventArgs e)
		{
			_ОбновитьСостояниеКнопкиДалее();
		}

		/// <summary>
		/// Ticking the box with an empty name fills in the recommended name and selects it.
		/// Unticking clears the name only if it still matches the remembered recommendation,
		/// ignoring case. Example: with "Store" recommended and not edited, unticking clears it; a
		/// typed "Other" is kept.
		/// </summary>
		private void _ФлажокСозданияБазыДанных_CheckedChanged(object sender, EventArgs e)
		{
			string recommendedNewDataStorageName =
				_СайтКонфигуратора.RecommendedNewDataStorageName;

			if (!string.IsNullOrEmpty(recommendedNewDataStorageName))
			{
				if (_ФлажокСозданияБазыДанных.Checked == true)
				{
					if (string.IsNullOrEmpty(_БазаДанных) == true)
					{
						_УстановленноеРекомендуемоеИмяНовойБазыДанных =
							_БазаДанных = recommendedNewDataStorageName;

						ТекстовоеПолеВыбранногоЭлемента.SelectAll();
						ТекстовоеПолеВыбранногоЭлемента.Select();
					}
				}
				else if ((_УстановленноеРекомендуемоеИмяНовойБазыДанных != null) &&
						(_БазаДанных.ToLower() == _УстановленноеРекомендуемоеИмяНовойБазыДанных.ToLower()))
				{
					_БазаДанных = string.Empty;
				}
			}

			_ОбновитьСостояниеКнопкиДалее();
		}

		/// <summary>
		/// Clearing the last analysed name makes the next connection string assignment apply its
		/// database name and create flag again.
		/// </summary>
		private void ВыборБазыДанных_ResetPage(object sender, EventArgs e)
		{
			_СоздаватьБазуДанныхЕслиОнаНеСуществует =
				_НачальноеЗначениеФлагаСозданияБазыДанныхЕслиОнаНеСуществует;

			_ПоследняяПроанализированнаяБазаДанных = null;
		}
	}
}
