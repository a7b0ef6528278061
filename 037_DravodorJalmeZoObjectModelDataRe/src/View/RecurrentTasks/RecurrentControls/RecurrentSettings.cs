/*
 * Edits the recurrence rule of a task object: the rule type is chosen in a combo box filled from a
 * dictionary object, its parameters in six nested editors, and the enabled flag, start time and
 * optional end time in a collapsible group. ActivateRoutine reads the stored properties into
 * cached fields and pushes them into the editors. Edits go through _ValueChanged, which asks the
 * session's recurrent task manager for the next run date and shows it in the start picker.
 * SaveRoutine writes back only what differs from the cache, and SaveAllowed runs the ErrorProvider
 * checks. Layout is done by hand: the top group's height depends on the type, and the link label
 * and lower group are placed below it, raising HeightControlChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using ObjectDataSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Globalization;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls
{
	/// <summary>
	/// Контрол создания правил повторяемости
	/// </summary>
	[ToolboxItem(false), Browsable(false)]
	public class RecurrentSettings : BasePropertiesControl
	{
		#region const
		/// <summary>
		/// Уникальное имя для контрола.
		/// </summary>
		private static string _UniqueName = @"{9850019E-C882-4211-998F-6ABA4A0D04AA}";
		#endregion const

		#region Public members
		/// <summary>
		/// исходная высота группы типов повторяемости
		/// </summary>
		private int _HeightGroupBoxRecurrentSettingsDefault = 45;

		/// <summary>
		/// исходная высота групты дополнительных настроек, при положении дополнительных настроек открыто
		/// </summary>
		private int _HeightGroupBoxAdditionalSettingsDefaultIfShow = 94;

		/// <summary>
		/// исходная высоа групты дополнительных настроек, при положении дополнительных настроек закрыто
		/// </summary>
		private int _HeightGroupBoxAdditionalSettingsDefaultIfHide = 2;

		#region Cash
		/// <summary>
		/// Включен
		/// </summary>
		private bool _Enabled;
		/// <summary>
		/// Время первого запуска
		/// </summary>
		private DateTime _StartTime;
		/// <summary>
		/// Конечная дата повторения
		/// </summary>
		private DateTime _FinishTime;
		/// <summary>
		/// Конечная дата повторения выбрана
		/// </summary>
		private bool _FinishTimeIsCheked;
		/// <summary>
		/// Кеш типа повторяемости
		/// </summary>
		private IObjectHolder[] _TypesOfRecurrentsCache = null;
		/// <summary>
		/// Тип повторяемости
		/// </summary>
		private IObjectHolder _TypesOfRecurrent;
		/// <summary>
		/// день недели
		/// </summary>
		private int _Day;
		/// <summary>
		/// Месяц
		/// </summary>
		private int _Month;
		/// <summary>
		/// Height last given to the top group by _ResizeGroupBoxRecurrentSettings; the link label,
		/// the lower group and ControlHeight are all placed or summed from it.
		/// </summary>
		private int _CurrentHeightGroupBoxRecurrentSettings;
		/// <summary>
		/// Whether the lower group is expanded; starts false, so the group opens collapsed and the
		/// link label carries its validation errors.
		/// </summary>
		private bool _ShowAdditionalSettings;
		/// <summary>
		/// Фактор увелечения высоты
		/// </summary>
		private float _FactorScaleHeight;
		/// <summary>
		/// Контрол активирован
		/// </summary>
		private bool _IsActivetedForm;
		/// <summary>
		/// Документ сохранен
		/// </summary>
		private bool _DocumnetSaved = false;
		/// <summary>
		/// Кеш стартового времени
		/// </summary>
		private DateTime _CahsedStartTime;
		/// <summary>
		/// Кеш типа повторяемости
		/// </summary>
		private RecurrentTypes _CahsedRecurrentTypes;
		/// <summary>
		/// Кеш первого параметра
		/// </summary>
		private int _CahsedDay = -1;
		/// <summary>
		/// Кеш второго параметра
		/// </summary>
		private int _CahsedMonth = -1;
		#endregion Cash
		#endregion Public members

		#region Controls (Public)
		/// <summary>
		/// Событие вызываемое при изменении высоты групповых элементов
		/// </summary>
		public event EventHandler HeightControlChanged;
		#endregion

		#region Constructors
		/// <summary>
		/// Конструктор
		/// </summary>
		public RecurrentSettings()
		{
			// Designer setup runs first, so the child controls exist before the height and format
			// code below touches them.
			InitializeComponent();
			FontApplier.ApplyFont(this);


			// Design heights plus a fixed margin are both multiplied by the height factor stored
			// by ScaleControl; at factor 1.25 the top group is 45*1.25+15*1.25 = 75, the shown
			// lower group 94*1.25+3*1.25 = 121.25 → 121, the hidden one 2*1.25+3*1.25 = 6.25 → 6.
			_HeightGroupBoxRecurrentSettingsDefault = (int)Math.Round(_HeightGroupBoxRecurrentSettingsDefault * _FactorScaleHeight + 15 * _FactorScaleHeight);
			_HeightGroupBoxAdditionalSettingsDefaultIfShow = (int)Math.Round(_HeightGroupBoxAdditionalSettingsDefaultIfShow * _FactorScaleHeight + 3 * _FactorScaleHeight);
			_HeightGroupBoxAdditionalSettingsDefaultIfHide = (int)Math.Round(_HeightGroupBoxAdditionalSettingsDefaultIfHide * _FactorScaleHeight + 3 * _FactorScaleHeight);
			// Lays out the top group with no type editor space yet; _SetstatusDateTimeControl adds
			// that once a type is selected.
			_ResizeGroupBoxes(_HeightGroupBoxRecurrentSettingsDefault);

			// Both pickers use the current culture's full date-time pattern so the time of day is
			// visible and editable, not just the date.
			_DateTimePicker_StratTime.Format = DateTimePickerFormat.Custom;
			_DateTimePicker_StratTime.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
			_DateTimePicker_FinishTime.Format = DateTimePickerFormat.Custom;
			_DateTimePicker_FinishTime.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
		}
		#endregion Constructors

		#region Overrided methods

		/// <summary>
		/// Keeps the vertical scale factor so the constructor can scale the hand-coded group
		/// heights, which the framework does not scale itself.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			_FactorScaleHeight = factor.Height;
			base.ScaleControl(factor, specified);
		}

		/// <summary>
		/// Уникальное строковое имя.
		/// </summary>
		public string UniqueName { get { return _UniqueName; } }

		/// <summary>
		/// Подгружает данные
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			//заполняем кеш на основе данных загруженного объекта
			DateTime tomorrow = DateTime.Now.AddDays(1);
			// Default first run is tomorrow at 00:00:01 when neither the user setting nor the
			// stored object provides one.
			_StartTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 0, 1);
			DateTime tmp;
			// A parseable user setting replaces the default; for a time-only string TryParse fills
			// in today's date, so adding one day gives tomorrow at that time.
			if (!String.IsNullOrWhiteSpace(ObjectHolder.Session.UserSettingsManager.Settings.RecurrentTaskTime) && DateTime.TryParse(ObjectHolder.Session.UserSettingsManager.Settings.RecurrentTaskTime, out tmp))
			{
				_StartTime = tmp.AddDays(1);
			}
			// The end time defaults to the start time but stays unchecked, so no end date is
			// stored unless the user ticks it.
			_FinishTime = _StartTime;
			_FinishTimeIsCheked = false;

			// Stored values are read only for an existing object or one this control has already
			// saved; a fresh object keeps the defaults above.
			if (!IsNew || _DocumnetSaved)
			{
				if (ObjectHolder[PropertyTags.Enabled].Exists)
				{
					_Enabled = ObjectHolder[PropertyTags.Enabled].BoolValue;
					_CheckBox_Enabled.Checked = _Enabled;
				}

				if (ObjectHolder[PropertyTags.StartTime].Exists)
				{
					_StartTime = ObjectHolder[PropertyTags.StartTime].DateValue;
				}

				if (ObjectHolder[PropertyTags.TypeOfRecurrent].Exists)
				{
					// Goes through the property setter, which replaces the combo contents with
					// just this one opened type and selects it; the other types are loaded later
					// on drop-down or key press.
					TypesOfRecurrent = ObjectHolder[PropertyTags.TypeOfRecurrent].OID;
				}

				if (ObjectHolder[PropertyTags.Day].Exists)
					_Day = ObjectHolder[PropertyTags.Day].ShortValue;

				if (ObjectHolder[PropertyTags.Month].Exists)
					_Month = ObjectHolder[PropertyTags.Month].ShortValue;

				if (ObjectHolder[PropertyTags.FinishTime].Exists)
				{
					_FinishTimeIsCheked = true;
					_FinishTime = ObjectHolder[PropertyTags.FinishTime].DateValue;
				}

			}
			else
			{
				// For a new object the box is ticked while _Enabled stays false, so IsEnableDirty
				// is true and the first save writes Enabled.
				_CheckBox_Enabled.Checked = true;
			}

			// The same cached _Day and _Month feed every type editor below, whatever type is
			// selected; each editor interprets them in its own way.
			_ReccurentDaily.InitData(_StartTime);
			try
			{
				// _IsActivetedForm is raised only while the start picker is set during activation.
				// _RefreshNextDate uses it to force a recompute for a new Once rule even when
				// its cache matches.
				_IsActivetedForm = true;
				_DateTimePicker_StratTime.Value = _StartTime;
			}
			finally
			{
				_IsActivetedForm = false;
			}
			// Picker Value is set before Checked so the unchecked state read back by
			// _IsFinishTimeDirty matches _FinishTimeIsCheked.
			_DateTimePicker_FinishTime.Value = _FinishTime;
			_DateTimePicker_FinishTime.Checked = _FinishTimeIsCheked;
			_ReccurentWeekly.InitData((DayOfWeek)_Day);
			_ReccurentMonthly.InitData(_Day);
			_ReccurentQuarter.InitData(_Day, _Month);
			_ReccurentYearly.InitData(_Day, _Month);
			_ReccurentPeriodInDays.InitData(_Day);

			// Sets the error icons for the loaded values at once, before the user edits anything.
			_ValidateDateTimeFileds();
		}

		/// <summary>
		/// Выгружает ненужные данные
		/// </summary>
		public override void Shutdown()
		{
			base.Shutdown();
			// Disposes every holder in the combo and drops the cache, so the next load reopens the
			// dictionary object.
			_TypeOfRecurrentClearData();
		}

		private void _LoadTypeOfRecurrent()
		{
			if (ObjectHolder==null)
                return;

            //INFO: Если кэш пустой - необходимо создать его
			//и заполнить содержимым. В противном случае данные
			//тянутся из кэша, пока он не будет очищен во время
			//события Shutdown
            if (_TypesOfRecurrentsCache == null)
            {
                // Opens the dictionary object, takes the children of its type-of-recurrence
                // attribute and fetches only their display names; the holders are kept with
                // AutoDisposeQueryObjects off because they become combo items, which
                // _TypeOfRecurrentClearData disposes.
                using (IObjectHolder typeOfRecurrentsDictionary = ObjectHolder.Session.OpenObject(Objects.RecurrentDictionaryOID))
                {
                    IObjectPropertyHolder attribute = typeOfRecurrentsDictionary[PropertyTags.DictionaryValueTypeOfRecurrent];
                    if (attribute != null && attribute.Exists)
                    {
                        using (IObjectContainer objectContainer = attribute.OpenChildrenObjectsContainer())
                        {
                            	objectContainer.FetchedAttributes.Clear();
								objectContainer.FetchedAttributes.Add(ObjectDataSchema.PropertyTags.DisplayName);
                                objectContainer.AutoDisposeQueryObjects = false;
                            _TypesOfRecurrentsCache = objectContainer.QueryObjects(objectContainer.Count, false);
                        }
                    }
                }
            }
			// Runs on every call, cache new or reused, and adds only entries not already in the
			// combo.
			_LoadTypeOfRecurrentFromCache();
		}

        protected override bool SaveAllowed
        {
            get
            {
                // An inactive control has loaded nothing, so it does not block saving.
                if (!Activated)
                    return true;

                // Single & instead of && so all three checks run and each sets or clears its own
                // error icon even after an earlier one fails.
                return base.SaveAllowed & _UpdateStatusComboBoxTypeOfRecurrent() & _ValidateDateTimeFileds();
            }
        }

		private bool _ValidateDateTimeFileds()
		{

			// Both picker checks run before the result is used, so both icons are refreshed
			// together.
			bool fildsValid = _UpdateStatus_DateTimePicker_FinishTime();
			fildsValid &= _UpdateStatus_DateTimePicker_StartTime();

			// With the lower group collapsed its icons are hidden, so a summary error is put on
			// the link label instead; expanding the group clears it.
			if (!ShowAdditionalSettings && !fildsValid)
			{
                errorProvider.SetIconPadding(_LinkLabel_AdditionalSettings, 0);
				errorProvider.SetError(_LinkLabel_AdditionalSettings, Resources.OneOrMoreFiledsAreEmpty);
			}
			else
			{
			errorProvider.SetError(_LinkLabel_AdditionalSettings, String.Empty);
			}

			return fildsValid;
		}

		private bool _UpdateStatus_DateTimePicker_StartTime()
		{
			if (ObjectHolder == null)
				return false;

			// The start must lie after the session's UTC time converted to local time, checked
			// only while the rule is enabled; a disabled rule may keep a past start.
			if (_DateTimePicker_StratTime.Value < ObjectHolder.Session.Session.UTCTime.ToLocalTime() && _CheckBox_Enabled.Checked)
			{
                errorProvider.SetIconPadding(_DateTimePicker_StratTime, -34);
				errorProvider.SetError(_DateTimePicker_StratTime, Resources.DateOfNextStartMustBeMoreCurrentTime);
				// Daily shows its editor in the top group, so the same error is mirrored there
				// where the user can see it.
				if (_GetCurrentSelectedTypeOfRecurrent() == RecurrentTypes.Daily)
				{
					errorProvider.SetIconPadding(_ReccurentDaily, -34);
					errorProvider.SetError(_ReccurentDaily, Resources.DateOfNextStartMustBeMoreCurrentTime);
				}
				else
				{
					errorProvider.SetError(_ReccurentDaily, String.Empty);
				}
				return false;
			}
			errorProvider.SetError(_DateTimePicker_StratTime, String.Empty);
			errorProvider.SetError(_ReccurentDaily, String.Empty);
			return true;
		}

		private bool _UpdateStatus_DateTimePicker_FinishTime()
		{
			// An unchecked end picker means no end date and always passes; a checked one must not
			// be earlier than the start picker.
			if (_DateTimePicker_FinishTime.Checked && _DateTimePicker_FinishTime.Value < _DateTimePicker_StratTime.Value)
			{
                errorProvider.SetIconPadding(_DateTimePicker_FinishTime, -34);
                errorProvider.SetError(_DateTimePicker_FinishTime, Resources.FinishDateMustBeMoreDateOfNextStart);
				return false;
			}
			errorProvider.SetError(_DateTimePicker_FinishTime, String.Empty);
			return true;
		}

		private bool _UpdateStatusComboBoxTypeOfRecurrent()
		{
			// Index -1 means no type chosen; FillThisFild is shown and SaveAllowed turns false.
			if (_ComboBox_TypeOfRecurrent.SelectedIndex == -1)
			{
                errorProvider.SetIconPadding(_ComboBox_TypeOfRecurrent, -34);
                errorProvider.SetError(_ComboBox_TypeOfRecurrent, Resources.FillThisFild);
				return false;
			}
			errorProvider.SetError(_ComboBox_TypeOfRecurrent,String.Empty);
			return true;
		}

		/// <summary>
		/// Сохраняет данные
		/// </summary>
		protected override void SaveRoutine()
		{
			base.SaveRoutine();

			// Each block writes a property only when its field differs from the cache, then
			// updates the cache so Dirty turns false after the save.
			if (IsEnableDirty)
			{
				ObjectHolder[PropertyTags.Enabled].BoolValue = _CheckBox_Enabled.Checked;
				_Enabled = _CheckBox_Enabled.Checked;
			}

			// A new object always gets StartTime written, even if the picker still equals the
			// default.
			if (_IsStartTimeDirty || IsNew)
			{
				ObjectHolder[PropertyTags.StartTime].DateValue = _DateTimePicker_StratTime.Value;
				_StartTime = _DateTimePicker_StratTime.Value;
			}

			if (_IsFinishTimeDirty)
			{
				if (_DateTimePicker_FinishTime.Checked)
                {
					ObjectHolder[PropertyTags.FinishTime].DateValue = _DateTimePicker_FinishTime.Value;
                }
				else if (ObjectHolder[PropertyTags.FinishTime].Exists)
                {
					ObjectHolder[PropertyTags.FinishTime].DeleteValue();
                }

				_FinishTime = _DateTimePicker_FinishTime.Value;
				_FinishTimeIsCheked = _DateTimePicker_FinishTime.Checked;
			}

			bool dirtyComboBor=false;

			// The chosen holder becomes the new cached type and its id the stored TypeOfRecurrent;
			// dirtyComboBor then forces the parameters below to be written for the new type.
			if (_IsTypesOfRecurrentDirty && _ComboBox_TypeOfRecurrent.SelectedIndex != -1)
			{
				_TypesOfRecurrent = (IObjectHolder)_ComboBox_TypeOfRecurrent.Items[_ComboBox_TypeOfRecurrent.SelectedIndex];
				ObjectHolder[PropertyTags.TypeOfRecurrent].OID = _TypesOfRecurrent.Id;
				dirtyComboBor = true;
			}

			if (_IsTypesOfRecurrentControlDirty || IsNew || dirtyComboBor)
			{
				if (_ComboBox_TypeOfRecurrent.SelectedIndex != -1)
				{
					switch (_GetCurrentSelectedTypeOfRecurrent())
					{
						case RecurrentTypes.Daily:
							// Daily stores the full date-time from the daily editor, overwriting
							// the StartTime written a few lines above.
							ObjectHolder[PropertyTags.StartTime].DateValue = _ReccurentDaily.ExcutionDate;
							break;

						case RecurrentTypes.Once:
							// Example: cached start day D at 00:00:01 and editor time 14:30:00
							// give day D at 14:30:00, stored as StartTime.
							DateTime iExcutionDate = _ReccurentDaily.ExcutionDate;
							// Once keeps the cached start date and takes only the time of day
							// from the daily editor.
							_StartTime = new DateTime(_StartTime.Year, _StartTime.Month, _StartTime.Day, iExcutionDate.Hour, iExcutionDate.Minute, iExcutionDate.Second);
							// Picker and editor are brought back to the saved value so the
							// start-time and editor dirty checks compare equal afterwards.
							_DateTimePicker_StratTime.Value = _StartTime;
							_ReccurentDaily.InitData(_StartTime);
							ObjectHolder[PropertyTags.StartTime].DateValue = _StartTime;
                        break;

						case RecurrentTypes.Weekly:
							_Day = (int)_ReccurentWeekly.DayOfWeek;
							// Each editor is re-initialised with the value just read from it, the
							// same call ActivateRoutine uses when loading.
							_ReccurentWeekly.InitData((DayOfWeek)_Day);
							ObjectHolder[PropertyTags.Day].ShortValue = (short)_Day;
							break;

						case RecurrentTypes.Monthly:
							_Day = _ReccurentMonthly.Day;
							_ReccurentMonthly.InitData(_Day);
							ObjectHolder[PropertyTags.Day].ShortValue = (short)_Day;
							break;

						case RecurrentTypes.Quarter:
							_Day = _ReccurentQuarter.Day;
							_Month = _ReccurentQuarter.Month;
							_ReccurentQuarter.InitData(_Day, _Month);
							ObjectHolder[PropertyTags.Day].ShortValue = (short)_Day;
							ObjectHolder[PropertyTags.Month].ShortValue = (short)_Month;
							break;

						case RecurrentTypes.Yearly:
							_Day = _ReccurentYearly.Day;
							_Month = _ReccurentYearly.Month;
							_ReccurentYearly.InitData(_Day, _Month);
							ObjectHolder[PropertyTags.Day].ShortValue = (short)_Day;
							ObjectHolder[PropertyTags.Month].ShortValue = (short)_Month;
							break;

						case RecurrentTypes.PeriodInDays:
							_Day = _ReccurentPeriodInDays.Day;
							_ReccurentPeriodInDays.InitData(_Day);
							ObjectHolder[PropertyTags.Day].ShortValue = (short)_Day;
							break;
					}

				}
			}
			
			// After this, ActivateRoutine reads from the object even if it is new, and
			// _IsTypesOfRecurrentDirty no longer treats a new object as changed.
			_DocumnetSaved = true;
		}

		/// <summary>
		/// Формирует имя правила повторяемости
		/// </summary>
		public string FormatedName
		{
			get
			{
				// Throws ArgumentException when no type is selected, through
				// _GetCurrentSelectedTypeOfRecurrent; an unknown type gives null at the end.
				switch (_GetCurrentSelectedTypeOfRecurrent())
				{
					case RecurrentTypes.Daily:
						// For Daily and Once the label uses _StartTime, which is updated only
						// on save, not the current picker value.
						return String.Format(Resources.FormatedNameDaily, _ComboBox_TypeOfRecurrent.SelectedItem, _StartTime.ToString(CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern));

					case RecurrentTypes.Once:
						// Once reuses the Daily format string but shows only the time of day,
						// since its date is not part of the rule text.
						return String.Format(Resources.FormatedNameDaily, _ComboBox_TypeOfRecurrent.SelectedItem, _StartTime.ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern));

					case RecurrentTypes.Weekly:
						// _Day is used as a DayOfWeek here, 0 being Sunday, to get the culture's
						// day name.
						return String.Format(Resources.FormatedNameWeekly, 
							_ComboBox_TypeOfRecurrent.SelectedItem, 
							CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((DayOfWeek)(_Day)));

					case RecurrentTypes.Monthly:
						return String.Format(Resources.FormatedNameMonthly, _ComboBox_TypeOfRecurrent.Items[_ComboBox_TypeOfRecurrent.SelectedIndex], _Day);

					case RecurrentTypes.Quarter:
						return String.Format(Resources.FormatedNameQuarter, _ComboBox_TypeOfRecurrent.SelectedItem, _Day, _Month);

					case RecurrentTypes.Yearly:
						return String.Format(Resources.FormatedNameYearly, _ComboBox_TypeOfRecurrent.SelectedItem, _Day, _Month);

					case RecurrentTypes.PeriodInDays:
						// A period of one day has its own wording; any other count is passed as a
						// number.
						if (_Day == 1)
							return String.Format(Resources.FormatedNamePeriodInDays, _ComboBox_TypeOfRecurrent.SelectedItem);
						else
							return String.Format(Resources.FormatedNamePeriodInDaysMoreOneDay, _ComboBox_TypeOfRecurrent.SelectedItem, _Day);

				}
				return null;
			}
		}
		#endregion Overrided methods

		#region Overrided events
		/// <summary>
		/// Инициализация с прегененными данными
		/// </summary>
		public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			base.InitNewObject(newObject, contextContainerAttribute, objectSite);
			// New and loaded objects both fill the type list and select its first entry.
			_InitComboBoxOfRecurrent();
		}

		/// <summary>
		/// Инициализация с подгрузкой данных
		/// </summary>
		public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
			_InitComboBoxOfRecurrent();
		}

		private void _InitComboBoxOfRecurrent()
		{
			_LoadTypeOfRecurrent();
			_SetFirstSelectedItem();
		}

		private void _SetFirstSelectedItem()
		{
			//что бы пустой был только в новом, он устанавливается специально
			if (_ComboBox_TypeOfRecurrent.Items.Count > 0)
				_ComboBox_TypeOfRecurrent.SelectedIndex = 0;
		}
		#endregion Overrided events

		/// <summary>
		/// Get control dirty status.
		/// </summary>
		public override bool Dirty
		{
			get
			{
				if (!Activated)
				{ return false; }

				// Combines the base state with every local check; inactive controls report clean
				// whatever their editors hold.
				return base.Dirty || IsEnableDirty || _IsStartTimeDirty || _IsTypesOfRecurrentDirty || _IsTypesOfRecurrentControlDirty || _IsFinishTimeDirty;
			}
		}

		private bool _IsFinishTimeDirty
		{
			get
			{
				// Toggling the checkbox counts as a change; while unchecked the picker value is
				// ignored.
				if (_DateTimePicker_FinishTime.Checked != _FinishTimeIsCheked)
					return true;
				if (_DateTimePicker_FinishTime.Checked)
					return _DateTimePicker_FinishTime.Value != _FinishTime;

				return false;
			}
		}

		public bool IsEnableDirty
		{
			// True when the checkbox differs from the last loaded or saved Enabled value.
			get { return !(_CheckBox_Enabled.Checked == _Enabled); }
		}

		public bool Status
		{
			// Write-only; setting it fires CheckedChanged and so _ValueChanged.
			set { _CheckBox_Enabled.Checked = value; }
		}

		private bool _IsStartTimeDirty
		{
			// Any difference counts, including one produced by the server-computed next date in
			// _RefreshNextDate.
			get { return _DateTimePicker_StratTime.Value != _StartTime; }
		}

		private bool _IsTypesOfRecurrentDirty
		{
			get
			{
				if (_ComboBox_TypeOfRecurrent.SelectedIndex == -1)
					return false;

				// A new object not yet saved counts as dirty as soon as any type is selected, so
				// the first save writes the type.
				if (IsNew && !_DocumnetSaved)
					return true;

				// Compares holder references, not ids: a dictionary entry with the same id as the
				// cached holder but a different instance counts as a change.
				return !(((IObjectHolder)_ComboBox_TypeOfRecurrent.Items[_ComboBox_TypeOfRecurrent.SelectedIndex]) == _TypesOfRecurrent);
			}
		}

		private bool _IsTypesOfRecurrentControlDirty
		{
			get
			{
				if (_ComboBox_TypeOfRecurrent.SelectedIndex == -1)
					return false;
				switch (_GetCurrentSelectedTypeOfRecurrent())
				{
					// Daily has no case and returns false; its edits surface through
					// _IsStartTimeDirty, because _RefreshNextDate copies the computed date into
					// the start picker.
					case RecurrentTypes.Once: return _ReccurentDaily.Dirty;
					case RecurrentTypes.Weekly: return _ReccurentWeekly.Dirty;
					case RecurrentTypes.Monthly: return _ReccurentMonthly.Dirty;
					case RecurrentTypes.Quarter: return _ReccurentQuarter.Dirty;
					case RecurrentTypes.Yearly: return _ReccurentYearly.Dirty;
					case RecurrentTypes.PeriodInDays: return _ReccurentPeriodInDays.Dirty;
				}
				return false;
			}
		}

		/// <summary>
		/// Событие возникающее при смене значения в выбраном типе повторяемости,
		/// или при смене значения в стартовой дате
		/// </summary>
		private void _ValueChanged(object sender, EventArgs e)
		{
			// Under Daily the start picker and the daily editor hold the same date-time, so an
			// edit in the picker is pushed into the editor before the next date is computed from
			// it.
			if (sender == _DateTimePicker_StratTime && _GetCurrentSelectedTypeOfRecurrent() == RecurrentTypes.Daily)
				_ReccurentDaily.ExcutionDate = _DateTimePicker_StratTime.Value;

			_RefreshNextDate();

			_ValidateDateTimeFileds();

			// Raised after validation so listeners reading SaveAllowed or Dirty see the updated
			// error state.
			RaiseDirtyChanged(EventArgs.Empty);
		}

		#region Public properties
		/// <summary>
		/// Чистит данные о типе повторения
		/// </summary>
		private void _TypeOfRecurrentClearData()
		{
			// Disposes every holder in the combo, including the one _TypesOfRecurrent points to,
			// before emptying the list.
			for (int i = 0; i < _ComboBox_TypeOfRecurrent.Items.Count; i++)
			{
				((IObjectHolder)_ComboBox_TypeOfRecurrent.Items[i]).Dispose();
			}

			_ComboBox_TypeOfRecurrent.Items.Clear();
			Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _TypesOfRecurrent);
			_TypesOfRecurrent = null;
			// Nulling the cache makes the next _LoadTypeOfRecurrent query the dictionary again.
			_TypesOfRecurrentsCache = null;
		}

		/// <summary>
		/// Выбранный тип повторяемости
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OID TypesOfRecurrent
		{
			get 
			{
				// Without a cached type the unspecified OID is returned rather than null.
				if (_TypesOfRecurrent == null)
					return ObjectDataSchema.Objects.UnspecifiedObjectOID;
				return _TypesOfRecurrent.Id; 
			}
			set
			{
				if (ObjectHolder == null)
					return;

				// Empty or unspecified ids are ignored and leave the current list and selection
				// unchanged.
				if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(value))
				{
					return;
				}

				_TypeOfRecurrentClearData();

				_TypesOfRecurrent = ObjectHolder.Session.OpenObject(value);
				_ComboBox_TypeOfRecurrent.Items.Add(_TypesOfRecurrent);
				// Selecting index 0 fires SelectedIndexChanged, which lays out the type editor and
				// refreshes the next date.
				_ComboBox_TypeOfRecurrent.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Подгружает значения типов повторяемости из кеша
		/// </summary>
		private void _LoadTypeOfRecurrentFromCache()
		{
			if (_TypesOfRecurrentsCache != null)
			{
				for (Int32 i = 0; i < _TypesOfRecurrentsCache.Length; i++)
				{
					// Skips holders already in the combo so repeated drop-downs and key presses do
					// not add entries again.
					if (!_ComboBox_TypeOfRecurrent.Items.Contains(
						_TypesOfRecurrentsCache[i]))
						_ComboBox_TypeOfRecurrent.Items.Add(
							_TypesOfRecurrentsCache[i]);
				}
			}
		}
		#endregion Public properties

		#region Private event fired by controls
		/// <summary>
		/// обработка события измениения текушего типа повторения
		/// </summary>
		private void _ComboBox_TypeOfRecurrent_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Dirty is raised and the combo validated even when the selection is cleared; layout
			// and date refresh need a selection.
			RaiseDirtyChanged(EventArgs.Empty);
			_UpdateStatusComboBoxTypeOfRecurrent();

			if (_ComboBox_TypeOfRecurrent.SelectedIndex != -1)
			{
				RecurrentTypes rt = _GetCurrentSelectedTypeOfRecurrent();

				_SetstatusDateTimeControl(rt);
				_RefreshNextDate();
			}
		}

		/// <summary>
		/// Returns current selected type of reccurent
		/// </summary>
		private RecurrentTypes _GetCurrentSelectedTypeOfRecurrent()
		{
			//Проверяем чтобы был выбран тип
			if (_ComboBox_TypeOfRecurrent.SelectedIndex == -1)
				throw new ArgumentException("_ComboBox_TypeOfRecurrent.SelectedIndex == -1");

			// The type is derived from the selected holder's id through RecurrentTypesConvertres,
			// not from its display text.
			IObjectHolder selectedTypeOfReccurent = (IObjectHolder)_ComboBox_TypeOfRecurrent.Items[_ComboBox_TypeOfRecurrent.SelectedIndex];
			//Проверка чтобы объект у которого берется данные был не нал.
			if (selectedTypeOfReccurent == null)
				throw new ArgumentException("iObjectHolder == null");

			return RecurrentTypesConvertres.GetRecurrentTypeFromOID(selectedTypeOfReccurent.Id);
		}

		/// <summary>
		/// Делает ненужные контроли невидимыми, а нужные видимыми
		/// </summary>
		private void _SetstatusDateTimeControl(RecurrentTypes recurrentTypes)
		{
			// Extra height for the visible editor: 28 for single-row editors, 55 for Quarter and
			// Yearly, which take a day and a month. At factor 1.25 Daily gives 75 + 28 = 103; the
			// extra itself is not scaled.
			int heightDifferent=0;

			switch (recurrentTypes)
			{
				case RecurrentTypes.Daily:
					// Daily and Once share the daily editor; FullDate is on for Daily and off for
					// Once, which takes its date from the cached start.
					_ReccurentDaily.FullDate = true;
					heightDifferent = 28;

					_ReccurentDaily.Visible = true;
					_ReccurentWeekly.Visible = false;
					_ReccurentMonthly.Visible = false;
					_ReccurentQuarter.Visible = false;
					_ReccurentYearly.Visible = false;
					_ReccurentPeriodInDays.Visible = false;

					break;

				case RecurrentTypes.Once:
					_ReccurentDaily.FullDate = false;
					heightDifferent = 28;

					_ReccurentDaily.Visible = true;
					_ReccurentWeekly.Visible = false;
					_ReccurentMonthly.Visible = false;
					_ReccurentQuarter.Visible = false;
					_ReccurentYearly.Visible = false;
					_ReccurentPeriodInDays.Visible = false;
					break;

				case RecurrentTypes.Weekly:
					heightDifferent = 28;

					_ReccurentDaily.Visible = false;
					_ReccurentWeekly.Visible = true;
					_ReccurentMonthly.Visible = false;
					_ReccurentQuarter.Visible = false;
					_ReccurentYearly.Visible = false;
					_ReccurentPeriodInDays.Visible = false;
					break;

				case RecurrentTypes.Monthly:
					heightDifferent = 28;
					_ReccurentDaily.Visible = false;
					_ReccurentWeekly.Visible = false;
					_ReccurentMonthly.Visible = true;
					_ReccurentQuarter.Visible = false;
					_ReccurentYearly.Visible = false;
					_ReccurentPeriodInDays.Visible = false;
					break;

				case RecurrentTypes.Quarter:
					heightDifferent = 55;

					_ReccurentDaily.Visible = false;
					_ReccurentWeekly.Visible = false;
					_ReccurentMonthly.Visible = false;
					_ReccurentQuarter.Visible = true;
					_ReccurentYearly.Visible = false;
					_ReccurentPeriodInDays.Visible = false;
					break;

				case RecurrentTypes.Yearly:
					heightDifferent = 55;

					_ReccurentMonthly.Visible = false;
					_ReccurentWeekly.Visible = false;
					_ReccurentDaily.Visible = false;
					_ReccurentQuarter.Visible = false;
					_ReccurentYearly.Visible = true;
					_ReccurentPeriodInDays.Visible = false;
					break;

				case RecurrentTypes.PeriodInDays:
					heightDifferent = 28;

					_ReccurentMonthly.Visible = false;
					_ReccurentWeekly.Visible = false;
					_ReccurentDaily.Visible = false;
					_ReccurentQuarter.Visible = false;
					_ReccurentYearly.Visible = false;
					_ReccurentPeriodInDays.Visible = true;
					break;

				default:
					heightDifferent = 0;
					break;
			}

			// Rebuilds the whole layout, including the lower group and the height event.
			_ResizeGroupBoxes(_HeightGroupBoxRecurrentSettingsDefault + heightDifferent);
		}

		/// <summary>
		/// Обработка события нажатия клавиш на контроле выбора типов повторяемости
		/// </summary>
		private void _ComboBox_TypeOfRecurrent_KeyDownUp(object sender, KeyEventArgs e)
		{
			// Bound to both KeyDown and KeyUp so keyboard selection also gets the full list;
			// repeat calls reuse the cache.
			_LoadTypeOfRecurrent();
		}

		/// <summary>
		/// Обработка события выпадающего списка на контроле выбора типов повторяемости
		/// </summary>
		private void _ComboBox_TypeOfRecurrent_DropDown(object sender, EventArgs e)
		{
			_LoadTypeOfRecurrent();
		}
		#endregion Private event fired by controls

		private void _RefreshNextDate()
		{
			// Skips work before activation and without a selection, when there are no inputs to
			// send.
			if (ObjectHolder==null || _ComboBox_TypeOfRecurrent.SelectedIndex == -1 || !Activated)
				return;

			RecurrentTypes rt = _GetCurrentSelectedTypeOfRecurrent();

			DateTime data = default(DateTime);
			int day = 0;
			int month = 0;

			switch (rt)
			{
				// Once combines the cached start date with the editor's time, as SaveRoutine does;
				// only Once and Daily send a date, the other types send day and month with a
				// default date.
				case RecurrentTypes.Once:
					DateTime inDate = _ReccurentDaily.ExcutionDate;
					data = new DateTime(_StartTime.Year, _StartTime.Month, _StartTime.Day, inDate.Hour, inDate.Minute, inDate.Second);
					break;

				case RecurrentTypes.Daily:
					data = _ReccurentDaily.ExcutionDate;
					break;

				case RecurrentTypes.Weekly:
					day = (int)_ReccurentWeekly.DayOfWeek;
					break;

				case RecurrentTypes.Monthly:
					day = _ReccurentMonthly.Day;
					break;

				case RecurrentTypes.Quarter:
					day = _ReccurentQuarter.Day;
					month = _ReccurentQuarter.Month;
					break;

				case RecurrentTypes.Yearly:
					day = _ReccurentYearly.Day;
					month = _ReccurentYearly.Month;
					break;
				case RecurrentTypes.PeriodInDays:
					day = _ReccurentPeriodInDays.Day;
					break;
			}

			// The server is asked only when an input changes, which stops the ValueChanged loop.
			// The extra term forces one recompute for a new Once rule during activation.
			if (_CahsedRecurrentTypes != rt || _CahsedStartTime != data || _CahsedDay != day || _CahsedMonth != month || 
				_IsActivetedForm && (rt == RecurrentTypes.Once) && IsNew)
			{
				// The computed date goes into the start picker, which fires _ValueChanged; the
				// second pass finds the same inputs and ends.
				DateTime dt = ObjectHolder.Session.Session.ReccurentTaskManager.GetNextReccurentDateFromCurrentDate(data, day, month, rt);
				_CahsedRecurrentTypes = rt;
				_CahsedStartTime = data;
				_CahsedDay = day;
				_CahsedMonth = month;
				_DateTimePicker_StratTime.Value = dt;
			}
		}

		/// <summary>
		/// Order matters: the top group stores its height first, and the link label and lower group
		/// are placed from that value.
		/// </summary>
		private void _ResizeGroupBoxes(int groupHeight)
		{
			_ResizeGroupBoxRecurrentSettings(groupHeight);
			_ChangeLocationLinkLabelAdditionalSettings();
			_ResizeAdditionalSettingsGroupBox();
		}

		private void _ResizeGroupBoxRecurrentSettings(int newSize)
		{
			Size tmp = _GroupBox_RecurrentSettings.Size;
			tmp.Height = newSize;
			_CurrentHeightGroupBoxRecurrentSettings =  newSize;
			_GroupBox_RecurrentSettings.Size = tmp;
		}

		private void _ChangeLocationLinkLabelAdditionalSettings()
		{
			Point tmp = _LinkLabel_AdditionalSettings.Location;
			// The link label sits 3 pixels below the top group.
			tmp.Y = _CurrentHeightGroupBoxRecurrentSettings + 3;
			_LinkLabel_AdditionalSettings.Location = tmp;
		}

		private void _ResizeAdditionalSettingsGroupBox()
		{
			Size tmp = _GroupBox_AdditionalSettings.Size;
			tmp.Height = _GetHeightGroupBoxAdditionalSettings();
			_GroupBox_AdditionalSettings.Size = tmp;

			Point tmpLocation = _GroupBox_AdditionalSettings.Location;
			if (_ShowAdditionalSettings)
			{
				// The lower group sits 5 pixels below the top group when expanded and 10 when
				// collapsed.
				tmpLocation.Y = _CurrentHeightGroupBoxRecurrentSettings + 5;
			}
			else
			{
				tmpLocation.Y = _CurrentHeightGroupBoxRecurrentSettings + 10;
			}
			_GroupBox_AdditionalSettings.Location = tmpLocation;

			// Fired on every resize so a host can re-read ControlHeight and lay itself out again.
			if (HeightControlChanged != null)
				HeightControlChanged(this, EventArgs.Empty);
		}

		private int _GetHeightGroupBoxAdditionalSettings()
		{
			if (_ShowAdditionalSettings)
			{
				return _HeightGroupBoxAdditionalSettingsDefaultIfShow;
			}
			else
			{
				return _HeightGroupBoxAdditionalSettingsDefaultIfHide;
			}

		}

		public int ControlHeight
		{
			get
			{
				//height of componentes
				int height = _CurrentHeightGroupBoxRecurrentSettings;

				//height of componenet status on and off
				if (_ShowAdditionalSettings)
				{
                    height += _HeightGroupBoxAdditionalSettingsDefaultIfShow + 5;
                }
                else
                {
                    height += 16;
                }
				return height;
			}
		}

		public bool ShowAdditionalSettings
		{
			get 
			{ 
				return _ShowAdditionalSettings;
			}
			set 
			{
				// Relayout first, then revalidation, so the summary error moves between the link
				// label and the now visible fields.
				_ShowAdditionalSettings = value;
				_ResizeAdditionalSettingsGroupBox();
                _ValidateDateTimeFileds();
			}
		}

		private void _LinkLabel_AdditionalSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowAdditionalSettings = !ShowAdditionalSettings;
		}

		public override bool ReadOnly
		{
			set
			{
				// Only the two groups are disabled; the link label stays usable, so the settings
				// can still be opened to view.
				_GroupBox_RecurrentSettings.Enabled
					= _GroupBox_AdditionalSettings.Enabled
						= !value;
			}
		}

		#region Designer code
		protected override void Dispose(bool disposing)
		{
			// components holds the error provider, so it is released here along with the
			// container.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Every type editor, both pickers and the checkbox share _ValueChanged, so any edit takes
		/// the same refresh, validate and dirty path.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurrentSettings));
			this._GroupBox_RecurrentSettings = new System.Windows.Forms.GroupBox();
			this._ReccurentYearly = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls.RecurrentYearly();
			this._ReccurentWeekly = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls.RecurrentWeekly();
			this._ReccurentQuarter = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls.RecurrentQuarter();
			this._ReccurentMonthly = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls.RecurrentMonthly();
			this._ReccurentDaily = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls.RecurrentDaily();
			this._ReccurentPeriodInDays = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls.RecurrentPeriodInDays();
			this._ComboBox_TypeOfRecurrent = new System.Windows.Forms.ComboBox();
			this._Label_TypeOfRecurrent = new System.Windows.Forms.Label();
			this._GroupBox_AdditionalSettings = new System.Windows.Forms.GroupBox();
			this._DateTimePicker_FinishTime = new System.Windows.Forms.DateTimePicker();
			this._DateTimePicker_StratTime = new System.Windows.Forms.DateTimePicker();
			this._Label_FinishTime = new System.Windows.Forms.Label();
			this._CheckBox_Enabled = new System.Windows.Forms.CheckBox();
			this._Label_StartTime = new System.Windows.Forms.Label();
			this._LinkLabel_AdditionalSettings = new System.Windows.Forms.LinkLabel();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._GroupBox_RecurrentSettings.SuspendLayout();
			this._GroupBox_AdditionalSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _GroupBox_RecurrentSettings
			// 
			this._GroupBox_RecurrentSettings.Controls.Add(this._ReccurentYearly);
			this._GroupBox_RecurrentSettings.Controls.Add(this._ReccurentWeekly);
			this._GroupBox_RecurrentSettings.Controls.Add(this._ReccurentQuarter);
			this._GroupBox_RecurrentSettings.Controls.Add(this._ReccurentMonthly);
			this._GroupBox_RecurrentSettings.Controls.Add(this._ReccurentDaily);
			this._GroupBox_RecurrentSettings.Controls.Add(this._ReccurentPeriodInDays);
			this._GroupBox_RecurrentSettings.Controls.Add(this._ComboBox_TypeOfRecurrent);
			this._GroupBox_RecurrentSettings.Controls.Add(this._Label_TypeOfRecurrent);
			resources.ApplyResources(this._GroupBox_RecurrentSettings, "_GroupBox_RecurrentSettings");
			this._GroupBox_RecurrentSettings.Name = "_GroupBox_RecurrentSettings";
			this._GroupBox_RecurrentSettings.TabStop = false;
			// 
			// _ReccurentYearly
			// 
			resources.ApplyResources(this._ReccurentYearly, "_ReccurentYearly");
			this._ReccurentYearly.Day = 1;
			this._ReccurentYearly.Month = 1;
			this._ReccurentYearly.Name = "_ReccurentYearly";
			this._ReccurentYearly.ValueChanged += new System.EventHandler(this._ValueChanged);
			// 
			// _ReccurentWeekly
			// 
			resources.ApplyResources(this._ReccurentWeekly, "_ReccurentWeekly");
			this._ReccurentWeekly.DayOfWeek = System.DayOfWeek.Monday;
			this._ReccurentWeekly.Name = "_ReccurentWeekly";
			this._ReccurentWeekly.ValueChanged += new System.EventHandler(this._ValueChanged);
			// 
			// _ReccurentQuarter
			// 
			resources.ApplyResources(this._ReccurentQuarter, "_ReccurentQuarter");
			this._ReccurentQuarter.Day = 1;
			this._ReccurentQuarter.Month = 1;
			this._ReccurentQuarter.Name = "_ReccurentQuarter";
			this._ReccurentQuarter.ValueChanged += new System.EventHandler(this._ValueChanged);
			// 
			// _ReccurentMonthly
			// 
			resources.ApplyResources(this._ReccurentMonthly, "_ReccurentMonthly");
			this._ReccurentMonthly.Day = 1;
			this._ReccurentMonthly.Name = "_ReccurentMonthly";
			this._ReccurentMonthly.ValueChanged += new System.EventHandler(this._ValueChanged);
			// 
			// _ReccurentDaily
			// 
			resources.ApplyResources(this._ReccurentDaily, "_ReccurentDaily");
			this._ReccurentDaily.Name = "_ReccurentDaily";
			this._ReccurentDaily.ValueChanged += new System.EventHandler(this._ValueChanged);
			// 
			// _ReccurentPeriodInDays
			// 
			resources.ApplyResources(this._ReccurentPeriodInDays, "_ReccurentPeriodInDays");
			this._ReccurentPeriodInDays.Day = 1;
			this._ReccurentPeriodInDays.Name = "_ReccurentPeriodInDays";
			this._ReccurentPeriodInDays.ValueChanged += new System.EventHandler(this._ValueChanged);
			// 
			// _ComboBox_TypeOfRecurrent
			// 
			resources.ApplyResources(this._ComboBox_TypeOfRecurrent, "_ComboBox_TypeOfRecurrent");
			this._ComboBox_TypeOfRecurrent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ComboBox_TypeOfRecurrent.Name = "_ComboBox_TypeOfRecurrent";
			this._ComboBox_TypeOfRecurrent.DropDown += new System.EventHandler(this._ComboBox_TypeOfRecurrent_DropDown);
			this._ComboBox_TypeOfRecurrent.SelectedIndexChanged += new System.EventHandler(this._ComboBox_TypeOfRecurrent_SelectedIndexChanged);
			this._ComboBox_TypeOfRecurrent.KeyDown += new System.Windows.Forms.KeyEventHandler(this._ComboBox_TypeOfRecurrent_KeyDownUp);
			this._ComboBox_TypeOfRecurrent.KeyUp += new System.Windows.Forms.KeyEventHandler(this._ComboBox_TypeOfRecurrent_KeyDownUp);
			// 
			// _Label_TypeOfRecurrent
			// 
			resources.ApplyResources(this._Label_TypeOfRecurrent, "_Label_TypeOfRecurrent");
			this._Label_TypeOfRecurrent.Name = "_Label_TypeOfRecurrent";
			// 
			// _GroupBox_AdditionalSettings
			// 
			this._GroupBox_AdditionalSettings.Controls.Add(this._DateTimePicker_FinishTime);
			this._GroupBox_AdditionalSettings.Controls.Add(this._DateTimePicker_StratTime);
			this._GroupBox_AdditionalSettings.Controls.Add(this._Label_FinishTime);
			this._GroupBox_AdditionalSettings.Controls.Add(this._CheckBox_Enabled);
			this._GroupBox_AdditionalSettings.Controls.Add(this._Label_StartTime);
			resources.ApplyResources(this._GroupBox_AdditionalSettings, "_GroupBox_AdditionalSettings");
			this._GroupBox_AdditionalSettings.Name = "_GroupBox_AdditionalSettings";
			this._GroupBox_AdditionalSettings.TabStop = false;
			// 
			// _DateTimePicker_FinishTime
			// 
			resources.ApplyResources(this._DateTimePicker_FinishTime, "_DateTimePicker_FinishTime");
			this._DateTimePicker_FinishTime.Checked = false;
			this._DateTimePicker_FinishTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._DateTimePicker_FinishTime.Name = "_DateTimePicker_FinishTime";
			this._DateTimePicker_FinishTime.ShowCheckBox = true;
			this._DateTimePicker_FinishTime.ValueChanged += new System.EventHandler(this._ValueChanged);
			// 
			// _DateTimePicker_StratTime
			// 
			resources.ApplyResources(this._DateTimePicker_StratTime, "_DateTimePicker_StratTime");
			this._DateTimePicker_StratTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._DateTimePicker_StratTime.Name = "_DateTimePicker_StratTime";
			this._DateTimePicker_StratTime.ValueChanged += new System.EventHandler(this._ValueChanged);
			// 
			// _Label_FinishTime
			// 
			resources.ApplyResources(this._Label_FinishTime, "_Label_FinishTime");
			this._Label_FinishTime.Name = "_Label_FinishTime";
			// 
			// _CheckBox_Enabled
			// 
			resources.ApplyResources(this._CheckBox_Enabled, "_CheckBox_Enabled");
			this._CheckBox_Enabled.Name = "_CheckBox_Enabled";
			this._CheckBox_Enabled.UseVisualStyleBackColor = true;
			this._CheckBox_Enabled.CheckedChanged += new System.EventHandler(this._ValueChanged);
			// 
			// _Label_StartTime
			// 
			resources.ApplyResources(this._Label_StartTime, "_Label_StartTime");
			this._Label_StartTime.Name = "_Label_StartTime";
			// 
			// _LinkLabel_AdditionalSettings
			// 
			resources.ApplyResources(this._LinkLabel_AdditionalSettings, "_LinkLabel_AdditionalSettings");
			this._LinkLabel_AdditionalSettings.Name = "_LinkLabel_AdditionalSettings";
			this._LinkLabel_AdditionalSettings.TabStop = true;
			this._LinkLabel_AdditionalSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabel_AdditionalSettings_LinkClicked);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// RecurrentSettings
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._LinkLabel_AdditionalSettings);
			this.Controls.Add(this._GroupBox_AdditionalSettings);
			this.Controls.Add(this._GroupBox_RecurrentSettings);
			this.Name = "RecurrentSettings";
			this._GroupBox_RecurrentSettings.ResumeLayout(false);
			this._GroupBox_RecurrentSettings.PerformLayout();
			this._GroupBox_AdditionalSettings.ResumeLayout(false);
			this._GroupBox_AdditionalSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox _GroupBox_RecurrentSettings;
		private RecurrentYearly _ReccurentYearly;
		private RecurrentWeekly _ReccurentWeekly;
		private RecurrentQuarter _ReccurentQuarter;
		private RecurrentMonthly _ReccurentMonthly;
		private RecurrentDaily _ReccurentDaily;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls.RecurrentPeriodInDays _ReccurentPeriodInDays;
		private System.Windows.Forms.ComboBox _ComboBox_TypeOfRecurrent;
		private System.Windows.Forms.Label _Label_TypeOfRecurrent;
		private System.Windows.Forms.GroupBox _GroupBox_AdditionalSettings;
		private System.Windows.Forms.LinkLabel _LinkLabel_AdditionalSettings;
		private System.Windows.Forms.DateTimePicker _DateTimePicker_StratTime;
		private System.Windows.Forms.CheckBox _CheckBox_Enabled;
		private System.Windows.Forms.Label _Label_StartTime;
		private ErrorProvider errorProvider;
		private DateTimePicker _DateTimePicker_FinishTime;
		private Label _Label_FinishTime;
		#endregion Controls
	}
}
