/*
 * Builds a report on how citizens' requests were handled: it reads the period, report kind,
 * reminder days and chosen executors from the form, queries request documents and their tasks,
 * turns them into ControlInformation rows and shows them in a ReportViewer with a layout loaded
 * from a message attachment. ActivateRoutine prepares the form, and the action or GenerateReport
 * then runs _ActionGenerateReport_Perform, which calls GenerateDocumentFields, binds its rows and
 * finally loads the layout through OpenRDLCStream. GenerateDocumentFields calls _GetRestriction
 * before its task loop; in reminder mode that call sets _DeadlineDate, which the loop then reads.
 * _ReportType is shared state that changes each time the combo box selection changes.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Dravodor.FUIS;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Interfaces;
using System.Windows.Forms;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.EDMS.Reporting.Components;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using PhisicalPersonsRequests = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.PhisicalPersonsRequests;

namespace Dravodor.JalmeZo.EDMS.Reporting.PhisicalPersonsRequest
{
	/// <summary>
	/// Этот класс содержит реализацию формы для отчета об отработке обращений физических лиц.
	/// </summary>
	public partial class PhisicalPersonsRequestForm : BasePropertiesControl
	{
		#region константные поля

		/// <summary>
		/// The full type name of the form, returned by FormUniqueName.
		/// </summary>
		public  static string UniqueName = typeof(PhisicalPersonsRequestForm).FullName;

		/// <summary>
		/// Display name of the external module that GenerateDocumentFields asks for an
		/// IPhysicalPersonManager, which formats authors' addresses.
		/// </summary>
		private const string PHYSICAL_MODULE_NAME = "Подсистема физических лиц";

		#endregion

		#region Приватные поля

		/// <summary>
		/// Stays Unspecified until the combo box first raises SelectedIndexChanged. The handler
		/// casts the selected index straight to ReportType, so the enum's numeric values have to
		/// follow the item order set in _FillComboBoxes: reminder, with grouping, without grouping.
		/// </summary>
		private ReportType _ReportType = ReportType.Unspecified;

		/// <summary>
		/// Registered in InitializeActionsButtons; its Perform handler builds and shows the report.
		/// </summary>
		private Dravodor.FUIS.Action _ActionGenerateReport = new Dravodor.FUIS.Action();

		/// <summary>
		/// Upper bound for task deadlines in reminder mode. Set by _GetRestriction to now plus the
		/// reminder days plus one, and read later in the GenerateDocumentFields task loop.
		/// </summary>
		private DateTime _DeadlineDate;
		/// <summary>
		/// Attachment container opened in _FindAttachmentList on activation and disposed in
		/// Shutdown.
		/// </summary>
		private IObjectContainer _AttachmentContainer;
		private IObjectHolder[] _AttachmentList;

		private string _SelectedRdlcFileName = string.Empty;

		#endregion

		

		/// <summary> 
		/// Инициализация формы.
		/// </summary>
		public PhisicalPersonsRequestForm()
		{
			// Creates the split container, department control, report viewer, pickers and binding
			// sources.
			InitializeComponent();
		}

		protected override void InitializeActionsButtons()
		{
			_ActionGenerateReport.Description = Resource.ActionGenerateReport_Description;
			_ActionGenerateReport.Name = "_ActionGenerateReport_ParamsForm";
			_ActionGenerateReport.Text = Resource.ActionGenerateReport_Description;
			_ActionGenerateReport.Image = Dravodor.JalmeZo.EDMS.Reporting.ReportOnControl.Resource.document_gear;
			_ActionGenerateReport.Perform += _ActionGenerateReport_Perform;
			// Adds the generate action to the form's action manager before the base class sets up
			// its own buttons.
			_ActionManager.AppendAction(_ActionGenerateReport);

			base.InitializeActionsButtons();
		}

        /// <summary>
        /// Получить уникальное имя класса.
        /// </summary>
        protected override string FormUniqueName
		{
			get { return UniqueName; }
		}

		/// <summary>
		/// Активация формы.
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			// Events are subscribed before _FillComboBoxes runs. Setting SelectedIndex to 0 there
			// therefore already raises SelectedIndexChanged, which sets _ReportType from index 0
			// and enables the reminder-days box.
			_AdviseOnEvents();

			_FindAttachmentList();
			_FillComboBoxes();
			_LoadDepartmentControl();

			// The period defaults to the first day of the current month. The end picker is left at
			// its designer value.
			DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			_DateTimePickerBeginOfPeriod.Value = dt;
		}

		/// <summary>
		/// Перечень исключаемых из работы программы действий
		/// </summary>
		protected override string[] StandardActionNamesToHide
		{
			// Hides the standard delete action for this form.
			get { return new string[] { StandardActionNames.ActionDeleteObject }; }
		}

		/// <summary>
		/// Поиск вложения
		/// </summary>
		private void _FindAttachmentList()
		{
			// Opens the attachments of the current message. When there is no container, a warning
			// is shown and _AttachmentList stays unset.
			_AttachmentContainer = ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer();
			if (_AttachmentContainer == null)
			{
				System.Windows.Forms.MessageBox.Show(this,
					Resource.FilesNotFoundString, Resource.TratmentLegalPersonsFormOptions_Name,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			// The query result is kept in _AttachmentList. A null result only shows the same
			// warning.
			_AttachmentList = _AttachmentContainer.QueryObjects(0, false);
			if (_AttachmentList == null)
			{
				System.Windows.Forms.MessageBox.Show(this,
					Resource.FilesNotFoundString, Resource.TratmentLegalPersonsFormOptions_Name,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}

        /// <summary>
        /// Закрывает окно и освобождает ресурсы
        /// </summary>
        public override void Shutdown()
		{
			// Shuts the base class down first, then removes the combo box handler and disposes the
			// attachment container opened on activation.
			base.Shutdown();
			_UnadviseOnEvents();
			Disposable.TryDisposeAndClear( ref _AttachmentContainer );
        }

        /// <summary>
        /// Подключиться к событиям контролов.
        /// </summary>
        private void _AdviseOnEvents()
		{
			// Subscribes to combo box changes. _UnadviseOnEvents removes this in Shutdown.
			_ComboBoxTratmentType.SelectedIndexChanged += _ComboBoxTratmentType_SelectedIndexChanged;
		}

		private void _ComboBoxTratmentType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The reminder-days box is enabled only for the first item, the reminder report,
			// because only that mode uses the value (through _DeadlineDate).
			if (_ComboBoxTratmentType.SelectedIndex == 0) {
				_NumericUpDownDeadlineReminders.Enabled = true;
			}
			else {
				_NumericUpDownDeadlineReminders.Enabled = false;
			}

			// The new index becomes the current report type, which TypeOfReport exposes to the
			// report builder.
			_ReportType = (ReportType)_ComboBoxTratmentType.SelectedIndex;
		}

		/// <summary>
		/// Заполнить выпадающие списки значениями погсле инициализации
		/// </summary>
		private void _FillComboBoxes()
		{
			using ( new SystemWaitCursor() )
			{
				// The default is seven reminder days. The designer sets the minimum to 1, so
				// _DeadlineDate is at least two days ahead.
				_NumericUpDownDeadlineReminders.Value = 7;
				_ComboBoxTratmentType.Items.Add( Resource.ReminderReport );
				_ComboBoxTratmentType.Items.Add( Resource.WithGroupReport );
				_ComboBoxTratmentType.Items.Add( Resource.WithoutGroupReport );
				// Selecting the first item raises SelectedIndexChanged, since the handler is
				// already attached.
				_ComboBoxTratmentType.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Добавить значение в словарь исполнителей
		/// </summary>
		private void _AddValueToDictionary(SortedDictionary<ExecutorDescription, ExecutorData> executor2data,
			ExecutorDescription executorDescription, ControlInformation controlInformation)
		{
			ExecutorData executorData;

			// Gets the executor's existing bucket, or creates an empty one the first time the key
			// appears. Equal keys are decided by the dictionary's comparer.
			if (!executor2data.TryGetValue(executorDescription, out executorData))
			{
				executorData = new ExecutorData();
			}
			executorData.List.Add(controlInformation);
			// Writing the bucket back adds new keys. For existing keys the same entry is simply
			// assigned again.
			executor2data[executorDescription] = executorData;
		}

		/// <summary>
		/// Загрузка элемента "Подразделения"
		/// </summary>
		private void _LoadDepartmentControl()
		{
			// The control needs the session before Refresh can load the address book of delivery
			// groups.
			_DepartmentControl.Session = ObjectHolder.Session;
			_DepartmentControl.AddressBookOID = AddressBook.GroupsOfDeliveryOID;
			// Overrides the designer's single-select setting, so SelectedExecutors can return
			// several executors.
			_DepartmentControl.MultiSelect = true;
			_DepartmentControl.Refresh();
			_DepartmentControl.LoadComponentSettings();

		}

		/// <summary>
		/// Генерировать формы документов
		/// </summary>
		public SortedDictionary<ExecutorDescription, ExecutorData> GenerateDocumentFields(ReportType mode, OID[] selectedActors, out ControlInformation[] docFields)
		{
			int j, i;
			string number = string.Empty;
			string consideratioResult = string.Empty;
			string content = string.Empty;
			string dateExecution = string.Empty;
			string executor = string.Empty;
			string userName = string.Empty;
			string notes = string.Empty;
			string address = string.Empty;
			bool reported = false;
			bool all = true;

			List<ControlInformation> arrayList = new List<ControlInformation>();
            IObjectDataManager objectDataManager = ObjectHolder.Session.ObjectDataManager;
			// Maps each employee OID from the employees dictionary folder to its display name. In
			// grouping mode with chosen executors, this supplies the group name.
			Dictionary<OID, string> employeesDictionary = new Dictionary<OID, string>(OIDConverter.EqualityComparer.Instance);
			OID[] employeesArray = objectDataManager.GetChildren(new[]{ Folders.DictionaryEmployees },
				new[] { EmployeeDictionary.Attributes.Employees.Tag }, default(TableRestriction), true, true);
			string[] dispalyNames = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayNames(employeesArray);

			for (i = 0; i < employeesArray.Length; i++)
			{
				// Relies on GetObjectDisplayNames returning one name per OID, in the same order as
				// employeesArray.
				employeesDictionary[employeesArray[i]] = dispalyNames[i];
			}
			
			// Every early return leaves docFields null. The caller treats null rows plus a null
			// dictionary as "no records".
			docFields = null;

			SortedDictionary<ExecutorDescription, ExecutorData> executor2data = null;

			OID citizenRequestsFolder;

			// Gets the citizen-requests folder from the EDMS module's IDepartment. An
			// ApplicationException and any other exception show different warnings, and both make
			// the method return null.
			try
			{
				using (Dravodor.JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<IDepartment> department =
					new InterfaceHolder<IDepartment>(ObjectHolder.Session, "EDMS", typeof(IDepartment).ToString()))
				{
					citizenRequestsFolder = department.Interface.CitizenRequestsFolder;
				}
			}
			catch (System.ApplicationException ex)
			{
				System.Windows.Forms.MessageBox.Show(this, Resource.CitizenRequestsNotFound,
					Resource.TratmentLegalPersonsFormOptions_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return null;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, Resource.ObjectIsNotAnEmployerString,
					Resource.TratmentLegalPersonsFormOptions_Name,
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return null;
			}

			// For reminder mode this call also sets _DeadlineDate, which the task loop below
			// needs. It returns null for an unknown mode, after it has shown its own message.
			TableRestrictionHelper restsriction = _GetRestriction(mode);

			if (restsriction == null)
			{
				return null;
			}

			// Finds documents in the folder's Documents attribute that pass the category, period,
			// open-request and task filters.
			OID[] listCitizensRequests = ObjectHolder.Session.ObjectDataManager.GetChildren( new[] { citizenRequestsFolder},
				new[] { Folder.Attributes.Documents.Tag }, restsriction, true, true);

            if(listCitizensRequests.Length <= 0)
			{
				return null;
			}

			// Column order is used by index below: 0 registration number, 1 creation date, 2
			// content, 3 author, 4 execution tasks.
			ObjectProperty[][] citizenRequests = ObjectHolder.Session.ObjectDataManager.GetProperties(listCitizensRequests,
				new TPropertyTag[] { PropertyTags.CitizensRequests_Request.PR_REGNUMBER,
				PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION,
				PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_CONTENT,
				PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR,
				PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_EXECUTION});

			int numCitizensRequests = citizenRequests.Length;

			if (numCitizensRequests <= 0)
			{
				return null;
			}

			// Only the grouping mode builds the executor dictionary. The other modes return null
			// here and put their rows in docFields.
			if (mode == ReportType.ExpiredWithGroupingByExecutor)
			{
				executor2data = new SortedDictionary<ExecutorDescription, ExecutorData>(new Comparer());
			}

			_ProgressBar.Visible = true;
			_ProgressBar.Maximum = numCitizensRequests;
			// The manager is disposed in the finally block below.
			var physicalPersonManager = (IPhysicalPersonManager)ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface(PHYSICAL_MODULE_NAME,
					typeof(IPhysicalPersonManager).FullName);

			try
			{
				for (i = 0; i < numCitizensRequests; i++)
				{
					// Values are reset for each request, so fields missing on one request do not
					// carry over from the previous one.
					number = string.Empty;
					consideratioResult = string.Empty;
					content = string.Empty;
					dateExecution = string.Empty;
					executor = string.Empty;
					address = string.Empty;
					userName = string.Empty;
					notes = string.Empty;
					reported = false;
					all = true;
					ControlInformation arrayListInfo = null;
					_ProgressBar.Value = i;

					// Each column is read only when it holds the expected value type. Otherwise
					// the field stays an empty string.
					if (citizenRequests[i][0].Value.Discriminator == PrimitiveValue.TypeCode.StrVal)
					{
						number = citizenRequests[i][0].Value.GetstrVal();
					}

					if (citizenRequests[i][1].Value.Discriminator == PrimitiveValue.TypeCode.TVal)
					{
						// The stored value is a Windows file time. consideratioResult receives the
						// creation date as a local short date and later fills DateIncomingInfo.
						DateTime dt = DateTime.FromFileTime((long)citizenRequests[i][1].Value.GettVal());
						consideratioResult = dt.ToShortDateString();
					}

					if (citizenRequests[i][2].Value.Discriminator == PrimitiveValue.TypeCode.StrVal)
					{
						content = citizenRequests[i][2].Value.GetstrVal();
					}

					// For a non-empty author, the display name and the first formatted address
					// (physical person, employee or staff) fill the name and address fields.
					if (citizenRequests[i][3].Value.Discriminator == PrimitiveValue.TypeCode.OidVal)
					{
						OID employeeOid = citizenRequests[i][3].Value.GetoidVal();

						if(!OIDConverter.IsEmptyOrUnspecified(employeeOid))
						{
							userName = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(employeeOid);
							string[] addresses =
								physicalPersonManager.GetFormattedPhysicalPersonAddress(new[] { employeeOid },
									PhysicalPersonAddressFormat.PhysicalPersonAddress |
									PhysicalPersonAddressFormat.EmployeeAddress |
									PhysicalPersonAddressFormat.Staff);
							address = addresses[0];
						}
					}

					OID[] listTasks;

	                // Any value other than an error is read as a multi-valued OID list of tasks.
	                // An error value means the request has no tasks to check.
	                if (citizenRequests[i][4].Value.Discriminator != PrimitiveValue.TypeCode.ErrorVal)
					{
						listTasks = citizenRequests[i][4].Value.GetMVoidVal();
					}
					else
					{
						listTasks = null;
					}


					if (listTasks != null)
					{
						// Task columns by index: 0 executor, 1 deadline, 2 content, 3 task type, 4
						// report date, 5 real finish date.
						ObjectProperty[][] tasks = ObjectHolder.Session.ObjectDataManager.GetProperties(listTasks,
							new[] { PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR,
							PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
							PropertyTags.CA_Agreement.EDMS_FIELD_DOCUMENT_CONTENT,
							PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE,
							PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
							PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL});

						int numTask = tasks.Length;

						for (j = 0; j < numTask; j++)
						{
							// Per-task fields are reset. all = true marks the task as included
							// until one of the checks below rejects it.
							dateExecution = string.Empty;
							notes = string.Empty;
							executor = string.Empty;
							all = true;

							if(tasks[j][3].Value.Discriminator == PrimitiveValue.TypeCode.OidVal)
							{
								OID taskType = tasks[j][3].Value.GetoidVal();

								// Examination tasks are skipped.
								if (OIDConverter.Equals(taskType, Documents.Task.TaskType.Examination))
								{
									all = false;
									continue;
								}
							}

							// A task is skipped when its report-date or real-finish-date column
							// comes back under its own tag.
							if (PropertyTag.Equals(tasks[j][4].PropertyTag, PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE) ||
								PropertyTag.Equals(tasks[j][5].PropertyTag, PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL))
							{
								all = false;
								continue;
							}

							// Tasks without a time-valued deadline pass this check with an empty
							// execution date.
							if (tasks[j][1].Value.Discriminator == PrimitiveValue.TypeCode.TVal)
							{
								DateTime deadLineDate = DateTime.FromFileTime((long)tasks[j][1].Value.GettVal()).ToLocalTime();

								// Reminder mode keeps deadlines after now and before
								// _DeadlineDate. Example: with 7 days at 09:00 on the 10th,
								// _DeadlineDate is the 18th 09:00, so a deadline on the 15th is
								// kept and deadlines on the 9th or 19th are skipped.
								if (mode == ReportType.Reminder)
								{
									if (DateTime.Compare(deadLineDate, DateTime.Now) == 1 &&
										DateTime.Compare(_DeadlineDate, deadLineDate) == 1)
									{
										dateExecution = deadLineDate.ToShortDateString();
									}
									else
									{
										all = false;
										continue;
									}
								}
								else
								{
									// The other modes keep only deadlines already past.
									if (DateTime.Compare(DateTime.Now, deadLineDate) == 1)
									{
										dateExecution = deadLineDate.ToShortDateString();
									}
									else
									{
										all = false;
										continue;
									}
								}
							}

							if (tasks[j][2].Value.Discriminator == PrimitiveValue.TypeCode.StrVal)
							{
								notes = tasks[j][2].Value.GetstrVal();
							}

							// In grouping mode the row is built before the executor check and has
							// no ExecutorInfo. _ActionGenerateReport_Perform later fills that from
							// the dictionary key.
							if (mode == ReportType.ExpiredWithGroupingByExecutor)
							{
								arrayListInfo = new ControlInformation();
								arrayListInfo.NumberInfo = number;
								arrayListInfo.DateIncomingInfo = consideratioResult;
								arrayListInfo.ContentInfo = content;
								arrayListInfo.FullNameInfo = userName;
								arrayListInfo.NotesInfo = notes;
								arrayListInfo.AddressInfo = address;
								arrayListInfo.ConsiderationResultInfo = string.Empty;
								arrayListInfo.DateExecutionInfo = dateExecution;
							}

							if (tasks[j][0].Value.Discriminator == PrimitiveValue.TypeCode.OidVal)
							{
								OID tasksOid = tasks[j][0].Value.GetoidVal();

								if (!OIDConverter.IsEmptyOrUnspecified(tasksOid))
								{
									// With executors chosen, the task executor is compared with
									// each of them. A match in grouping mode files the row under
									// the executor's name from employeesDictionary, or an empty
									// name if the executor is not there. A match in the other
									// modes sets all to true. Each non-match before a match sets
									// all to false.
									if (selectedActors != null && selectedActors.Length > 0)
									{
										for (int k = 0; k < selectedActors.Length; k++ )
										{
											if (OIDConverter.Equals(tasksOid, selectedActors[k]))
											{
												if (mode == ReportType.ExpiredWithGroupingByExecutor)
												{
													string employerName;

													if (!employeesDictionary.TryGetValue(tasksOid, out employerName) )
													{
														employerName = string.Empty;
													}

													ExecutorDescription key = new ExecutorDescription(tasksOid, employerName);
													_AddValueToDictionary(executor2data, key, arrayListInfo);
													break;
												}
												else
												{
													all = true;
													break;
												}
											}
											else
											{
												all = false;
											}
										}
									}
									else
									{
										// Without a chosen executor, grouping mode files every
										// task under its executor, named by the data manager. The
										// other modes keep all true.
										if (mode == ReportType.ExpiredWithGroupingByExecutor)
										{
											string employeDisplayName = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(tasksOid);
											ExecutorDescription key = new ExecutorDescription(tasksOid, employeDisplayName);
											_AddValueToDictionary(executor2data, key, arrayListInfo);
										}
									}

									// In the flat modes the executor's name is filled in only for
									// included tasks.
									if (mode != ReportType.ExpiredWithGroupingByExecutor)
									{
										if (all)
										{
											executor = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(tasksOid);
										}
										else
										{
											executor = string.Empty;
										}
									}
								}
								else
								{
									executor = string.Empty;
								}
							}
							else
							{
								executor = string.Empty;
							}

							// The flat modes add one row per included task. reported then
							// suppresses the request-level row below.
							if(mode != ReportType.ExpiredWithGroupingByExecutor)
							{
								if (all)
								{
									ControlInformation info = new ControlInformation();
									info.NumberInfo = number;
									info.DateIncomingInfo = consideratioResult;
									info.ContentInfo = content;
									info.FullNameInfo = userName;
									info.ExecutorInfo = executor;
									info.DateExecutionInfo = dateExecution;
									info.NotesInfo = notes;
									info.AddressInfo = address;
									arrayList.Add(info);
									reported = true;
								}
							}
						}
					}

					// Every task either sets reported or leaves all false. So this request-level
					// row, with empty executor and date, is added only when the request had no
					// tasks to examine.
					if (!reported && mode != ReportType.ExpiredWithGroupingByExecutor)
					{
						if (all)
						{
							ControlInformation info = new ControlInformation();
							info.NumberInfo = number;
							info.DateIncomingInfo = consideratioResult;
							info.ContentInfo = content;
							info.FullNameInfo = userName;
							info.ExecutorInfo = executor;
							info.DateExecutionInfo = dateExecution;
							info.NotesInfo = notes;
							info.AddressInfo = address;
							arrayList.Add(info);
						}
					}
				}
			}
			finally
			{
				// Releases the physical person manager obtained above.
				if (physicalPersonManager != null)
				{
					((IDisposable)physicalPersonManager).Dispose();
				}
			}
			_ProgressBar.Visible = false;

			// An empty row list becomes null, so the caller can spot an empty result.
			if (arrayList.Count == 0)
			{
				docFields = null;
			}
			else
			{
				docFields = arrayList.ToArray();
			}

			// Returns the dictionary in grouping mode and null in the other modes.
			return executor2data;
		}


		/// <summary>
		/// Получить фильтр поиска документов
		/// </summary>
		private TableRestrictionHelper _GetRestriction(ReportType mode)
		{
			// Restricts the results to objects of the citizen request category.
			PropertyRestrictionHelper restrictByObjectCategory = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, 
				CitizensRequests_Request.CategoryId, RelationOp.Equal);

			//берем минимальную дату периода
			PropertyRestrictionHelper dataRegistrationsNotLess = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, 
					_DateTimePickerBeginOfPeriod.Value, RelationOp.GreaterOrEqual);

			//берем максимальную дату периода
			PropertyRestrictionHelper dataRegistrationsNotMore = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, 
					_DateTimePickerEndOfPeriod.Value, RelationOp.LessOrEqual);

			// Not(Exist(date closed)) keeps only requests that have no closing date.
			ExistRestrictionHelper noRest = new ExistRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CLOSED);
			TableRestrictionHelper resultRes = new TableRestrictionHelper(RestrictionType.Exist, noRest );
			TableRestrictionHelper newDeadLineRest = new TableRestrictionHelper(RestrictionType.Not, resultRes);
			SubRestrictionHelper subReq = null;

			// Maps the report type to a case number for the switch below.
			int selectedValue = -1;

			if (mode == ReportType.Reminder)
			{
				selectedValue = 0;
			}
			else if (mode == ReportType.ExpiredWithGroupingByExecutor)
			{
				selectedValue = 1;
			}
			else if (mode == ReportType.Expired)
			{
				selectedValue = 2;
			}

			switch (selectedValue)
			{
				case 0:
					// Also stored in the field, because GenerateDocumentFields applies the same
					// bound again on each task it reads.
					_DeadlineDate = DateTime.Now.AddDays( (double)_NumericUpDownDeadlineReminders.Value + 1 );

					// Sub-restriction on the execution attribute: a request qualifies if it has an
					// active, unreported task whose deadline lies between now and _DeadlineDate.
					PropertyRestrictionHelper notExpRest = new PropertyRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, 
						DateTime.UtcNow.ToLocalTime(), RelationOp.GreaterOrEqual);

					PropertyRestrictionHelper expNotDeclaredRest = new PropertyRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, 
						_DeadlineDate, RelationOp.LessOrEqual);

					TableRestrictionHelper requaltRes = new TableRestrictionHelper(RestrictionType.And, 
						new IRestrictionHelper[] {  notExpRest,                      
                                                    expNotDeclaredRest,
                                                    CommonRestricts.GetRestrictActiveTask(),
                                                    CommonRestricts.GetRestrictNonReportedTask()
												});

					subReq = new SubRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_EXECUTION, requaltRes);
					break;

				case 1:
				case 2:
					// Both overdue modes share one filter: an active, unreported task whose
					// deadline is already past.
					PropertyRestrictionHelper exp = new PropertyRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, 
						DateTime.Now, RelationOp.LessOrEqual);

					TableRestrictionHelper requaltRes2 = new TableRestrictionHelper(RestrictionType.And, new IRestrictionHelper[] { exp,
                                                 CommonRestricts.GetRestrictActiveTask(),
                                                        CommonRestricts.GetRestrictNonReportedTask()}
                                                );
					subReq = new SubRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_EXECUTION, requaltRes2);
					break;

				// Any other report type, such as Unspecified, shows the no-records message and
				// leaves subReq null, so the method returns null.
				default:
					System.Windows.Forms.MessageBox.Show(this, Resource.NoFindedRecords, Resource.PhisicalPersonsRequestForm_Text,
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					break;
			}

			if (subReq == null)
			{
				return null;
			}

			// Citizen request category and registration date between the two pickers, inclusive,
			// combined with the open-request and task filters.
			TableRestrictionHelper resultRequrement = new TableRestrictionHelper(RestrictionType.And, restrictByObjectCategory, dataRegistrationsNotLess, dataRegistrationsNotMore,
				newDeadLineRest, subReq);

			return resultRequrement;
		}

		/// <summary>
		/// Кнопка для создания отчета с заданными параметрами
		/// </summary>
		public void GenerateReport()
		{
			// Runs the same handler as the action, with a placeholder sender.
			_ActionGenerateReport_Perform(new object(), EventArgs.Empty);
		}

		/// <summary>
		/// Получить поток RDLC файла отчета выбранного типа 
		/// </summary>
		/// <returns></returns>
		private Stream OpenRDLCStream()
		{
			// Opens a fresh attachments container that fetches only the long file name of each
			// attachment.
			using (IObjectContainer container = ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer())
			{
				((IFetchedAttributes)container).ReSetFetchedAttributes(new TPropertyTag[] { Attachment.PR_ATTACH_LONG_FILENAME });
				IObjectHolder[] files = container.QueryObjects(0, false);
				IObjectHolder selectedAttachment = null;
				// The report subsystem folder holds the layout file names for both report kinds.
				// It is disposed in the finally block.
				IObjectHolder folder = ObjectHolder.Session.OpenObject(PhisicalPersonsRequests.ReportSubsystem_Folder.OID);

				try
				{
					IObjectPropertyHolder nameRdlcFileHolder = 
						folder[PhisicalPersonsRequests.Category.Attributes.RdlcFileWithGroup.Tag];
					IObjectPropertyHolder nameRdlcFileWithoutGroup = 
						folder[PhisicalPersonsRequests.Category.Attributes.RdlcFileWithoutGroup.Tag];

					string filename = string.Empty;
					string filenameWithout = string.Empty;

					if (nameRdlcFileHolder.Exists)
					{
						filename = nameRdlcFileHolder.StringValue;
					}

					if (nameRdlcFileWithoutGroup.Exists)
					{
						filenameWithout = nameRdlcFileWithoutGroup.StringValue;
					}

					// Grouping mode needs the with-group file name and the other modes need the
					// without-group name. If the needed name is missing, an ApplicationException
					// carries "extended info" for the caller's error window.
					if (string.IsNullOrEmpty(filename) && this.TypeOfReport == Reporting.ReportType.ExpiredWithGroupingByExecutor)
					{
						ApplicationException ex = new ApplicationException(Resource.RdlcFileNotSet);

						ex.Data["extended info"] =
							string.Format(Resource.AttrNotSetMessage, OIDConverter.ToString(PhisicalPersonsRequests.ReportSubsystem_Folder.OID),
							"Rdlc file for report with group") + "\t";

						throw ex;
					}

					if (string.IsNullOrEmpty(filenameWithout) && TypeOfReport != Reporting.ReportType.ExpiredWithGroupingByExecutor)
					{
						ApplicationException ex = new ApplicationException(Resource.RdlcFileNotSet);

						ex.Data["extended info"] =
							string.Format(Resource.AttrNotSetMessage, OIDConverter.ToString(PhisicalPersonsRequests.ReportSubsystem_Folder.OID),
							"Rdlc file for report without group") + "\t";

						throw ex;

					}
					
					// Picks the first attachment whose long file name matches the needed name,
					// ignoring case.
					for (int i = 0; i < files.Length; i++)
					{
						IObjectPropertyHolder nameFile = files[i][Attachment.PR_ATTACH_LONG_FILENAME];

						if (nameFile.Exists)
						{
							if (TypeOfReport == Reporting.ReportType.ExpiredWithGroupingByExecutor)
							{
								if (string.Compare(filename, nameFile.StringValue, true) != 0)
								{
									continue;
								}

								selectedAttachment = files[i];
								break;
							}
							else
							{
								if (string.Compare(filenameWithout, nameFile.StringValue, true) == 0)
								{
									selectedAttachment = files[i];
									break;
								}
							}
						}
					}

					// If no attachment matches, an ApplicationException names the file that was
					// looked for.
					if (selectedAttachment == null)
					{
						string fileName;

						if (TypeOfReport == Reporting.ReportType.ExpiredWithGroupingByExecutor)
						{
							fileName = nameRdlcFileHolder.StringValue;
						}
						else
						{
							fileName = nameRdlcFileWithoutGroup.StringValue;
						}

						ApplicationException ex = new ApplicationException(string.Format(
							Resource.MsgFileNotFound, fileName));

						ex.Data["extended info"] = string.Format(Resource.ExtInfoFileNotFound,
							OIDConverter.ToString(PhisicalPersonsRequests.ReportSubsystem_Folder.OID), "Rdlc file for report with group") + "\t";

						throw ex;
					}

					// Returns a read stream over the attachment's binary data. The caller disposes
					// it.
					return selectedAttachment[Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.Read,
						false);
				}
				finally
				{
					if (folder != null)
					{
						folder.Dispose();
					}
				}
			}
		}


		/// <summary>
		/// Кнопка для создания отчета с заданными параметрами
		/// </summary>
		private void _ActionGenerateReport_Perform(object sender, EventArgs e)
		{
			ControlInformation[] docFields;

			SortedDictionary<ExecutorDescription, ExecutorData> executor2data;

			using (SystemWaitCursor aWaitCursor = new SystemWaitCursor())
			{
				// Builds the rows from the current combo box mode and the executors chosen in the
				// department control.
				executor2data = GenerateDocumentFields(TypeOfReport, SelectedExecutors, out docFields);

				// Both results null means nothing was found or an earlier step gave up, so the
				// viewer is cleared. In grouping mode an empty but non-null dictionary passes this
				// check and gives an empty report.
				if (executor2data == null && docFields == null)
				{
					System.Windows.Forms.MessageBox.Show(this, Resource.NoFindedRecords, Resource.PhisicalPersonsRequestForm_Text,
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					_ReportViewer.Clear();
					return;
				}

				ControlReport controlReport = new ControlReport();

				if (docFields != null)
				{
					// Flat modes copy each row into the report object.
					for (int i = 0; i < docFields.Length; i++)
					{
						ControlInformation controlInforamtion = new ControlInformation();
						controlInforamtion.NumberInfo = docFields[i].NumberInfo;
						controlInforamtion.DateIncomingInfo = docFields[i].DateIncomingInfo;
						controlInforamtion.ContentInfo = docFields[i].ContentInfo;
						controlInforamtion.FullNameInfo = docFields[i].FullNameInfo;
						controlInforamtion.ExecutorInfo = docFields[i].ExecutorInfo;
						controlInforamtion.DateExecutionInfo = docFields[i].DateExecutionInfo;
						controlInforamtion.NotesInfo = docFields[i].NotesInfo;
						controlInforamtion.AddressInfo = docFields[i].AddressInfo;
						controlReport.ControlInformations.Add(controlInforamtion);
					}
				}
				else
				{
					// The sorted dictionary yields executors in its comparer's order, so rows come
					// out grouped by executor. Each row's executor name comes from the key.
					foreach (KeyValuePair<ExecutorDescription, ExecutorData> pair in executor2data)
					{
						for (int i = 0; i < pair.Value.List.Count; i++)
						{
							ControlInformation controlInforamtion = new ControlInformation();
							controlInforamtion.NumberInfo = pair.Value.List[i].NumberInfo;
							controlInforamtion.DateIncomingInfo = pair.Value.List[i].DateIncomingInfo;
							controlInforamtion.ContentInfo = pair.Value.List[i].ContentInfo;
							controlInforamtion.FullNameInfo = pair.Value.List[i].FullNameInfo;
							controlInforamtion.DateExecutionInfo = pair.Value.List[i].DateExecutionInfo;
							controlInforamtion.NotesInfo = pair.Value.List[i].NotesInfo;
							controlInforamtion.AddressInfo = pair.Value.List[i].AddressInfo;
							controlInforamtion.ExecutorInfo = pair.Key.DisplayName;
							controlReport.ControlInformations.Add(controlInforamtion);
						}
					}
				}

				// Sets the report heading. The two overdue modes share one heading text.
				switch (TypeOfReport)
				{
					case ReportType.Reminder:
						controlReport.ReportTypeText = Resource.ReportReminderText;
						break;

					case ReportType.ExpiredWithGroupingByExecutor:
					case ReportType.Expired:
						controlReport.ReportTypeText = Resource.ReportOverdueText;
						break;
				}

				// Reset clears the local report, so both data sources are added again. Their names
				// have to match the dataset names in the RDLC definition.
				_ReportViewer.Reset();
				_ReportViewer.ProcessingMode = Microsoft.Reporting.WinForms.ProcessingMode.Local;

				Microsoft.Reporting.WinForms.ReportDataSource informationDataSource = new Microsoft.Reporting.WinForms.ReportDataSource();
				informationDataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_PhisicalPersonsRequest_ControlInformation";
				informationDataSource.Value = ControlInformationBindingSource;

				Microsoft.Reporting.WinForms.ReportDataSource reportDataSource = new Microsoft.Reporting.WinForms.ReportDataSource();
				reportDataSource.Name =
					"Dravodor_JalmeZo_EDMS_Reporting_PhisicalPersonsRequest_ControlReport";
				reportDataSource.Value = ControlReportBindingSource;

				_ReportViewer.LocalReport.DataSources.Add(informationDataSource);
				_ReportViewer.LocalReport.DataSources.Add(reportDataSource);

				// The binding sources get their data after the sources are registered. The layout
				// is loaded afterwards, outside the wait cursor.
				ControlReportBindingSource.DataSource = controlReport;
				ControlInformationBindingSource.DataSource = controlReport.ControlInformations;
			}
			{
				try
				{
					// Loads the layout and renders it. An ApplicationException from OpenRDLCStream
					// is shown with its extended info and full text. Other exception types are not
					// caught here.
					using (Stream stream = OpenRDLCStream())
					{
						if (stream != null)
						{
							_ReportViewer.LocalReport.LoadReportDefinition(stream);
							_ReportViewer.LocalReport.Refresh();
							_ReportViewer.RefreshReport();
						}
					}
				}
				catch (ApplicationException exc)
				{
					string extInfo = string.Empty;

					if (exc.Data.Contains("extended info"))
					{
						extInfo += (string)exc.Data["extended info"];
					}

					extInfo += exc.ToString();
					Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc.Message, extInfo,
						Resource.PhisicalPersonsRequestForm_Text);
				}
			}
		}

		private void _UnadviseOnEvents()
		{
			// Removes the handler added in _AdviseOnEvents.
			_ComboBoxTratmentType.SelectedIndexChanged -= _ComboBoxTratmentType_SelectedIndexChanged;
		}

		#region Public properties

		/// <summary>
		///Тип отчета
		/// </summary>
		public ReportType TypeOfReport
		{
			// Current report type, set by the combo box handler.
			get { return _ReportType; }
		}

		/// <summary>
		/// Выбранные исполнители
		/// </summary>
		public OID[] SelectedExecutors
		{
			// The executors chosen in the department control. Multi-select is enabled in
			// _LoadDepartmentControl.
			get { return _DepartmentControl.SelectedItems; }
		}

		#endregion
	}
}
