using System;
using System.Globalization;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;

using DS;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal
{
	/// <summary>
	/// Предназначен для размещения в диалоге редактирования свойств записи журнала перемещении документов Employee.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	[System.ComponentModel.Browsable(false)]
	public partial class EntryInplaceControl : BasePropertiesControl
	{
		/// <summary>
		/// Конструктор класса.
		/// </summary>
		public EntryInplaceControl()
		{
			InitializeComponent();

			FontApplier.ApplyFont(this);

			// The pickers start at the local time now, and the load step then overwrites them from
			// the record.
			_InitializeDateTimePicker(_DateTimePicker_AcquireDate);
			_InitializeDateTimePicker(_DateTimePicker_ReturnDate);
		}

		private static void _InitializeDateTimePicker(System.Windows.Forms.DateTimePicker dateTimePicker)
		{
			dateTimePicker.Format = DateTimePickerFormat.Custom;
			// The full date-time pattern of the UI culture shows both the date and the time, so
			// two values on the same day can still be ordered and compared.
			dateTimePicker.CustomFormat = CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern;
			dateTimePicker.Value = DateTime.Now;
		}

		/// <summary>
		/// Подготовка к работе средства просмотра свойств.
		/// </summary>
		protected override void ActivateRoutine()
		{
			// Подготавливаем отображение данных объекта
			base.ActivateRoutine();

			_LoadRecordValues();
		}

		/// <summary>
		/// Возвращает признак того, что сохранение данных разрешено.
		/// </summary>
		protected override bool SaveAllowed
		{
			get
			{
				// Before activation the controls hold no loaded values, so validation is skipped
				// and saving is not blocked.
				if (!Activated)
				{
					return true;
				}

				// The && operator stops at the first failure, so when the employee check fails the
				// date check does not run and its error icon is not refreshed in that pass.
				return (base.SaveAllowed &&
					_UpdateStatusObjectReferenceValueEditor_Emploee() && 
					_ValidateDateTimeValue());
			}
		}

		/// <summary>
		/// Сохранение данных объекта, связанного с компонентом.
		/// </summary>
		protected override void SaveRoutine()
		{
			// Записываем данные объекта
			base.SaveRoutine();

			// Составляем свое представление
			if (CreateNewDisplayName)
			{
				// The result is the quoted receiver name, then the received date and the returned
				// date when their boxes are ticked, then "; " and the document type when it is
				// set. With no dates and no type, only the quoted name remains.
				ObjectHolder["Display name"].StringValue =
					string.Format("\"{0}\"{1}{2}{3}",
					RecieverEmployee,
					_DateTimePicker_AcquireDate.Checked ? Resources.Got + _DateTimePicker_AcquireDate.Value.ToString() : string.Empty,
					_DateTimePicker_ReturnDate.Checked ? Resources.Returned + _DateTimePicker_ReturnDate.Value.ToString() : string.Empty,
					_ObjectReferenceValueEditor_DocumentsType.FormattedValue != string.Empty
					? "; " + _ObjectReferenceValueEditor_DocumentsType.FormattedValue : string.Empty);
			}
		}

		/// <summary>
		/// Уничтожение ресурсов, занятых средством просмотра свойств в сеансе работы приложения.
		/// </summary>
		public override void Shutdown()
		{
			// Отключаем ресурсы, занятые в ходе работы приложения
			base.Shutdown();

			// Отключаемся от событий, которые могут возникнуть при изменении данных, требующих сохранения
			_UnadviseOnValuesChanged();
		}

		/// <summary>
		/// Загрузка значений свойств объекта.
		/// </summary>
		private void _LoadRecordValues()
		{
			// A new entry starts tracking changes before the fields are filled, so the values
			// loaded below count as edits and get saved; an existing entry starts tracking only at
			// the end, so loading marks nothing as changed.
			if (IsNew)
			{
				_AdviseOnValuesChanged();
			}

			// Заполняем контролы в зависимости от данных объекта
			_ObjectReferenceValueEditor_Employee.Attribute = ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.RecieverEmployee.Tag];
			_ObjectReferenceValueEditor_Employee.FormManager = FormManager;
			_ObjectReferenceValueEditor_DocumentsType.Attribute = ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.DocumentType.Tag];
			_ObjectReferenceValueEditor_DocumentsType.FormManager = FormManager;

			// Владелец материала
			IObjectPropertyHolder iprop = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.RecieverEmployee.Tag];
			if (iprop != null && iprop.Exists)
			{
				_ObjectReferenceValueEditor_Employee.Value =
					_Employee_InitialValueOID = iprop.OID;
			}
			// Подразделение
			iprop = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.Department.Tag];
			if (iprop != null && iprop.Exists)
			{

				_Department_InitialValueOID = iprop.OID;
				IPropertyValueHolder propHolder = iprop.ObjectDisplayValue;
				if (propHolder != null && propHolder.Exists)
				{
					_TextBox_Department.Text = propHolder.Property.GetstrVal();
				}
				else
				{
					_TextBox_Department.Text = string.Empty;
				}
			}
			else
			{
				_TextBox_Department.Text = string.Empty;
			}
			// Владелец записи
			iprop = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.SenderEmployee.Tag];
			if (iprop != null && iprop.Exists)
			{
				IPropertyValueHolder propHolder = iprop.ObjectDisplayValue;
				if (propHolder != null && propHolder.Exists)
				{
					_TextBox_SenderEmployee.Text = propHolder.Property.GetstrVal();
				}
				else
				{
					_TextBox_SenderEmployee.Text = string.Empty;
				}
			}
			else
			{
				_TextBox_SenderEmployee.Text = string.Empty;
			}

			// Типы материала
			iprop = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.DocumentType.Tag];
			if (iprop != null && iprop.Exists)
			{
				_ObjectReferenceValueEditor_DocumentsType.Value =
					_DocumentsType_InitialValueOID = iprop.OID;
			}
			else
			{
				_ObjectReferenceValueEditor_DocumentsType.Value = null;
			}
			// Дата принятия
			iprop = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.AcquireDate.Tag];
			if (iprop != null && iprop.Exists)
			{
                _DateTimePicker_AcquireDate.Checked = true;
				_DateTimePicker_AcquireDate.Value = iprop.DateValue;
			}
			else if (IsNew)
			{
				_DateTimePicker_AcquireDate.Checked = true;
				// A new entry with no received date gets the session's UTC time converted to local
				// time, not the clock of this workstation.
				_DateTimePicker_AcquireDate.Value = ObjectHolder.Session.Session.UTCTime.ToLocalTime();
			}
			else
			{
				_DateTimePicker_AcquireDate.Checked = false;
			}
			// Дата сдачи
			iprop = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.ReturnDate.Tag];
			if (iprop != null && iprop.Exists)
			{
                _DateTimePicker_ReturnDate.Checked = true;
				_DateTimePicker_ReturnDate.Value = iprop.DateValue;
			}
			else
			{
				_DateTimePicker_ReturnDate.Checked = false;
			}

			// Примечание
			iprop = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.Note.Tag];
			if (iprop != null && iprop.Exists)
			{
				_TextBox_Note.Text = iprop.StringValue;
			}
			else
			{
				_TextBox_Note.Text = string.Empty;
			}
			// Признак того, что документ должен быть возвращен
			iprop = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.ShallBeReturned.Tag];
			if (iprop != null && iprop.Exists)
			{
				// The initial flag is kept so that ProcessValueChanged can compare later changes
				// against it.
				_CheckBoxShallBeReturned.Checked = _ShallBeReturnedInitial = iprop.BoolValue;
			}
			else
			{
				_CheckBoxShallBeReturned.Checked = _ShallBeReturnedInitial = false;
			}

			// После того, как мы все установили начинаем следить за изменениями на форме
			if (!IsNew)
			{
				_AdviseOnValuesChanged();
			}

			// The note box gets typical texts resolved by this OID; this happens after tracking
			// starts, so any text it inserts is recorded as an edit.
			TypicalTextResolver.AppendTextBox(_TextBox_Note, Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000F52BE6C2246742DF9A935BBD7B045ED9"));
		}

		/// <summary>
		/// Включает слежение за значениями.
		/// </summary>
		private void _AdviseOnValuesChanged()
		{
			// Unsubscribing first keeps each handler attached at most once, even if loading runs
			// again for the same control.
			_UnadviseOnValuesChanged();

			_ObjectReferenceValueEditor_Employee.OnValueChanged += new EventHandler(_ObjectReferenceValueEditor_Employee_OnValueChanged);
			_ObjectReferenceValueEditor_DocumentsType.OnValueChanged += new EventHandler(_ObjectReferenceValueEditor_DocumentsType_OnValueChanged);

			_DateTimePicker_AcquireDate.ValueChanged += new EventHandler(_DateTimePicker_AcquireDate_ValueChanged);
			_DateTimePicker_ReturnDate.ValueChanged += new EventHandler(_DateTimePicker_ReturnDate_ValueChanged);
			
			_TextBox_Note.TextChanged += new EventHandler(_TextBox_Note_TextChanged);
			_CheckBoxShallBeReturned.CheckedChanged += new EventHandler(_CheckBoxShallBeReturned_CheckedChanged);
		}

		/// <summary>
		/// Отключает слежение за значениями.
		/// </summary>
		private void _UnadviseOnValuesChanged()
		{
			// Removing a newly built delegate works because delegate equality compares target and
			// method, so it detaches the handler added in _AdviseOnValuesChanged; when nothing is
			// attached, the removal has no effect.
			_ObjectReferenceValueEditor_Employee.OnValueChanged -= new EventHandler(_ObjectReferenceValueEditor_Employee_OnValueChanged);
			_ObjectReferenceValueEditor_DocumentsType.OnValueChanged -= new EventHandler(_ObjectReferenceValueEditor_DocumentsType_OnValueChanged);

			_DateTimePicker_AcquireDate.ValueChanged -= new EventHandler(_DateTimePicker_AcquireDate_ValueChanged);
			_DateTimePicker_ReturnDate.ValueChanged -= new EventHandler(_DateTimePicker_ReturnDate_ValueChanged);

			_TextBox_Note.TextChanged -= new EventHandler(_TextBox_Note_TextChanged);
			_CheckBoxShallBeReturned.CheckedChanged -= new EventHandler(_CheckBoxShallBeReturned_CheckedChanged);
		}

		/// <summary>
		/// Обновляет состояане управляющих элементов редактора объекта со связью объект-объект
		/// в зависимости от различных условий.
		/// </summary>
		private bool _UpdateStatusObjectReferenceValueEditor_Emploee()
		{
			// A missing receiver is an error only while the receiver field can be edited; in
			// read-only mode an empty receiver passes.
			if (!EditOnlyDocumentTypeNoteAndDate && (_ObjectReferenceValueEditor_Employee.Value == null))
			{
				_ErrorProvider.SetIconAlignment(_Label_RecieverEmployee, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
				_ErrorProvider.SetError(_Label_RecieverEmployee,
					Resources.NeedChoeseEmployee);
				return false;
			}

			// Setting an empty string removes any icon left by an earlier failed check.
			_ErrorProvider.SetError(_Label_RecieverEmployee, string.Empty);
			return true;
		}

		/// <summary>
		/// Проверка даты на корректность 
		/// </summary>
		private bool _ValidateDateTimeValue()
		{
			// The order is checked only when both dates are ticked. Equal values are rejected as
			// well, so the return must come strictly after the receipt.
			if (_DateTimePicker_AcquireDate.Checked && _DateTimePicker_ReturnDate.Checked &&
				_DateTimePicker_AcquireDate.Value >= _DateTimePicker_ReturnDate.Value)
			{
				_ErrorProvider.SetIconAlignment(_DateTimePicker_AcquireDate, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
				_ErrorProvider.SetError(_DateTimePicker_AcquireDate,
					Resources.DateTimePicker_AcquireDateValueNotCorrect);
				return false;
			}

			_ErrorProvider.SetError(_DateTimePicker_AcquireDate, string.Empty);
			return true;
		}

		private void _CheckBoxShallBeReturned_CheckedChanged(object sender, EventArgs e)
		{
			bool isChecked = _CheckBoxShallBeReturned.Checked;
			ProcessValueChanged<bool>(Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.ShallBeReturned.Name, _ShallBeReturnedInitial, isChecked);
		}

		/// <summary>
		/// Обработчик изменения данных в сотруднике.
		/// </summary>
		/// <param name="sender">Отправитель.</param>
		/// <param name="e">Аргументы обработчика события.</param>
		private void _ObjectReferenceValueEditor_Employee_OnValueChanged(object sender, EventArgs e)
		{
			// A cleared receiver is not recorded, so the previous receiver, department and sender
			// stay in the pending changes.
			if (_ObjectReferenceValueEditor_Employee.Value == null)
			{
				return;
			}

			// The cast assumes the editor's Value is a DS.OID whenever it is not null.
			DS.OID employeeOID = (DS.OID)_ObjectReferenceValueEditor_Employee.Value;

			// Обновляем статус
			_UpdateStatusObjectReferenceValueEditor_Emploee();

			// Записываем данные об изменении
			ProcessValueChanged<DS.OID>(Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.RecieverEmployee.Name, _Employee_InitialValueOID, employeeOID);

			using (new SystemWaitCursor())
			{
				// If the employee has no department, this unspecified OID is recorded in its
				// place, and the department text box is cleared.
				DS.OID departmentOID = Objects.UnspecifiedObjectOID;
				_TextBox_Department.Text = string.Empty;

				using (IObjectHolder employee = ObjectHolder.Session.OpenObject(employeeOID))
				{
					// The department attribute is fetched again so the value read below is
					// current.
					employee.ReSetFetchedAttributes(new DS.TPropertyTag[] {
						Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag
					});

					if (employee[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag].Exists)
					{
						using (IObjectHolder department = employee[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag].OpenObject())
						{
							departmentOID = department.Id;
							_TextBox_Department.Text = department.DisplayName;
						}
					}
				}

				// This is reported with the attribute's Tag, while the receiver and sender are
				// reported with Name.
				ProcessValueChanged<DS.OID>(Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.Department.Tag, _Department_InitialValueOID, departmentOID);

				IObjectPropertyHolder propHolder = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.SenderEmployee.Tag];
				// The sender is filled in only while the entry has no sender of its own: the
				// current acting user becomes the sender the first time a receiver is chosen.
				if (propHolder == null || !propHolder.Exists)
				{
					using (IObjectHolder senderEmployee = ObjectHolder.Session.OpenObject(ObjectHolder.Session.ActAsUserOID))
					{
						_TextBox_SenderEmployee.Text = senderEmployee.DisplayName;
						ProcessValueChanged<DS.OID>(Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.SenderEmployee.Name, Objects.UnspecifiedObjectOID, senderEmployee.Id);
					}
				}

			}
		}

		/// <summary>
		/// Обработчик событий изменения типа документов
		/// </summary>
		/// <param name="sender">Отправитель</param>
		/// <param name="e">Аргументы</param>
		private void _ObjectReferenceValueEditor_DocumentsType_OnValueChanged(object sender, EventArgs e)
		{
			if (_ObjectReferenceValueEditor_DocumentsType.Value == null)
			{
				return;
			}

			// When the received date is unticked, only its value is moved to now. The box stays
			// unticked, so the date is neither shown in the display name nor used in the order
			// check.
			if (!_DateTimePicker_AcquireDate.Checked)
			{
				_DateTimePicker_AcquireDate.Value = DateTime.Now;
			}

			ProcessValueChanged<DS.OID>(Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.DocumentType.Tag, _DocumentsType_InitialValueOID, (DS.OID)_ObjectReferenceValueEditor_DocumentsType.Value);
		}

		/// <summary>
		/// Обработчик изменения даты принятия
		/// </summary>
		/// <param name="sender">Отправитель</param>
		/// <param name="e">Аргументы события</param>
		private void _DateTimePicker_AcquireDate_ValueChanged(object sender, EventArgs e)
		{
			ProcessDateTimeValueChanged(_DateTimePicker_AcquireDate, Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.AcquireDate.Tag);
			// The dates are checked again on every change, so the error icon follows the values as
			// they are edited.
			_ValidateDateTimeValue();
		}

		/// <summary>
		/// Обработчик изменения даты сдачи
		/// </summary>
		/// <param name="sender">Отправитель</param>
		/// <param name="e">Аргументы события</param>
		private void _DateTimePicker_ReturnDate_ValueChanged(object sender, EventArgs e)
		{
			ProcessDateTimeValueChanged(_DateTimePicker_ReturnDate, Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.ReturnDate.Tag);
			_ValidateDateTimeValue();
		}

		/// <summary>
		/// Обработчик события изменения примечаний
		/// </summary>
		/// <param name="sender">Отправитель</param>
		/// <param name="e">Аргументы обработчика события</param>
		private void _TextBox_Note_TextChanged(object sender, EventArgs e)
		{
			ProcessStringValueChanged(_TextBox_Note, Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.Note.Tag);
		}

		/// <summary>
		/// Устанавливает и возвращает текст лейбла 
		/// в зависимости от типа действия
		/// </summary>
		public string TextSender
		{
			get
			{
				return _Label_SenderEmployee.Text;
			}
			set
			{
				_Label_SenderEmployee.Text = value;
			}
		}

		/// <summary>
		/// Отображает или возвращает признак того, что
		/// нужно показывать данные о возвращении
		/// </summary>
		public bool ShowRetunedData
		{
			get
			{
				return _ShowRetunedData;
			}
			set
			{
				// Whether the return-date pair is shown is a separate setting from their layout:
				// the layout engine sets their bounds only when this flag is true.
				_Label_ReturnDate.Visible =
					_DateTimePicker_ReturnDate.Visible =
					_ShowRetunedData = value;
			}
		}

		/// <summary>
		/// Возвращает или устанавливает признак того, что
		/// является ли поле только чтением
		/// </summary>
		public bool EditOnlyDocumentTypeNoteAndDate
		{
			get
			{
				return _ObjectReferenceValueEditor_Employee.ReadOnly;
			}
			set
			{
				// The department box is made editable together with the receiver, although its
				// text only comes from the receiver's department.
				_ObjectReferenceValueEditor_Employee.ReadOnly = value;
				_TextBox_Department.ReadOnly = value;
			}
		}

		/// <summary>
		/// Возвращает или устанавливает признак того, что
		/// нужно создавать новое отображаемое имя
		/// </summary>
		public bool CreateNewDisplayName
		{
			get
			{
				return _CreateNewDisplayName;
			}
			set
			{
				_CreateNewDisplayName = value;
			}
		}

		/// <summary>
		/// Возвращает объект информацию о владельце объекта
		/// </summary>
		public string RecieverEmployee
		{
			get
			{
				return _ObjectReferenceValueEditor_Employee.FormattedValue;
			}
		}

		/// <summary>
		/// Возвращает объект информацию об отправителе объекта
		/// </summary>
		public string SenderEmployee
		{
			get
			{
				return _TextBox_SenderEmployee.Text;
			}
		}

		/// <summary>
		/// Возвращает объект информацию о подразделении
		/// </summary>
		public string Department
		{
			get
			{
				return _TextBox_Department.Text;
			}
		}

		/// <summary>
		/// Возвращает или устанавливает признак того, что
		/// нужно отображать возвращен документ или нет
		/// </summary>
		public bool ShallBeReturnedVisible
		{
			get
			{
				return _CheckBoxShallBeReturned.Visible;
			}
			set
			{
				_CheckBoxShallBeReturned.Visible = value;
			}
		}

		/// <summary>
		/// Расположитель дочерних контролов.
		/// </summary>
		public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
		{
			// A single shared engine serves every instance. It keeps no state of its own and reads
			// all sizes from the container it is given.
			get { return EntryInplaceControlLayoutEngine.Instance; }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private DS.OID _Employee_InitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		private DS.OID _Department_InitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		private DS.OID _DocumentsType_InitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		private bool _CreateNewDisplayName = true;
		private bool _ShallBeReturnedInitial;
		private bool _ShowRetunedData;
	}
}
