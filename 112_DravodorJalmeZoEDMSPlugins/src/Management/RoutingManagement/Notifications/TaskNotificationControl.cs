/*
 * Settings panel for task reminders: whether to warn about an approaching deadline and about
 * overdue tasks, how many days ahead, how many reminders, the interval and the reminder method
 * flags. ActivateRoutine resets the fields to defaults, overwrites them from attributes in the
 * object holder, copies them into the controls, and only then subscribes the change handlers. Each
 * handler reports the attribute tag, the baseline value from the fields and the control's new
 * value to HostForm.ProcessValueChanged. SaveCompleted copies the control values back into the
 * fields so they become the new baseline, and Shutdown detaches the handlers. Dirty is always
 * false and SaveRoutine does nothing here.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.Notifications
{
	/// <summary>
	/// Контрол настройки уведомлений о задачах.
	/// </summary>
	internal class TaskNotificationControl : UserControl, IRouteManagementSettingsControl
	{
		/// <summary>
		/// These fields keep the values as last loaded or saved; the handlers send them as the old
		/// value alongside the control's new value.
		/// </summary>
		private bool _NotifyAboutApproachingTermOfTask;
		private bool _NotifyAboutOverdueTask;
		private int _NumberOfDaysApproaching;
		private short _NumberRemindersAboutApproachingTerm;
		private short _NumberRemindersAboutOverdue;
		/// <summary>
		/// Flag combination; only the MarkAsNonRead and SimpleReminderTask bits are shown, each by
		/// its own checkbox.
		/// </summary>
		private ReminderMethod _ReminderMethod;
		private short _SendIntervalMinutes;

		private System.ComponentModel.IContainer components = null;
		private GroupBox _GroupBoxTaskNotifications;
		private PictureBox _PictureBoxTaskNotifs;
		private CheckBox _NotificationsAboutTermsOfTaskcheckBox;
		private Label _NumberOfDaysLabel;
		private NumericUpDown _NumberOfDaysUpDown;
		private CheckBox _NotifyAboutOverdueTaskCheckBox;
		private Label _LabelApproachNotifCount;
		private NumericUpDown _NumberOfApproachNotificationsUpDown;
		private Label _LabelNumberOverdueNotifs;
		private NumericUpDown _NumberOfOverdueNotificationsUpDown;
		private Label _LabelNotifIntervalMinutes;
		private NumericUpDown _NotificaionsIntervalUpDown;
		private CheckBox _CheckBoxMarkAsUnRead;
		private Label _LabelNotifMethod;
		private Label _LabelSeparator3;
		private CheckBox _CheckBoxSentSimpleNotification;
		private Label _LabelSeparator1;

		/// <summary>
		/// Создание экземпляра класса TaskNotificationControl.
		/// </summary>
		public TaskNotificationControl()
		{
			InitializeComponent();
		}


		#region IRouteManagementSettingsControl Members

		/// <summary>
		/// Получение/установка родительской формы для контрола.
		/// </summary>
		public IRouteManagementHostForm HostForm { get; set; }

		/// <summary>
		/// Получение признака наличия несохраненных данных формы.
		/// </summary>
		public bool Dirty
		{
			get { return false; }
		}

		/// <summary>
		/// Обработка запроса на загрузку данных в форму.
		/// </summary>
		/// <param name="objectHolder"></param>
		public void ActivateRoutine(IObjectHolder objectHolder)
		{
			// Resets every field before reading, so an attribute missing from this holder does not
			// keep a value from an earlier activation.
			_NotifyAboutApproachingTermOfTask = false;
			_NotifyAboutOverdueTask = false;

			// Количество дней
			_NumberOfDaysApproaching = 1;

			// Метод уведомления
			_ReminderMethod = 0;

			_SendIntervalMinutes = 60;

			_NumberRemindersAboutApproachingTerm = 1;

			_NumberRemindersAboutOverdue = 1;


			// Предупреждать о приближении срока
			IObjectPropertyHolder notifApproachingTermOfTask = objectHolder[RoutingNotification.Attributes.NotifyAboutApproachingTermOfTask.Tag];
			// Each attribute is read only when its property holder exists and reports Exists;
			// otherwise the default set above stays.
			if (notifApproachingTermOfTask != null && notifApproachingTermOfTask.Exists)
			{
				_NotifyAboutApproachingTermOfTask = notifApproachingTermOfTask.BoolValue;
			}

			// Сообщать о просрочке задачи	
			IObjectPropertyHolder notifAboutOverdueTask = objectHolder[RoutingNotification.Attributes.NotifyAboutOverdueTask.Tag];
			if (notifAboutOverdueTask != null && notifAboutOverdueTask.Exists)
			{
				_NotifyAboutOverdueTask = notifAboutOverdueTask.BoolValue;
			}

			// Приближение срока (дни)
			IObjectPropertyHolder termApproximationOfTask = objectHolder[RoutingNotification.Attributes.TermApproximationOfTask.Tag];
			if (termApproximationOfTask != null && termApproximationOfTask.Exists)
			{
				_NumberOfDaysApproaching = termApproximationOfTask.IntValue;
			}

			// Количество оповещений о приближении срока задачи
			IObjectPropertyHolder numberRemindersAprroxTask = objectHolder[RoutingNotification.Attributes.NumberOfRemindersAboutTheApproachingTermOfTask.Tag];
			if (numberRemindersAprroxTask != null && numberRemindersAprroxTask.Exists)
			{
				_NumberRemindersAboutApproachingTerm = numberRemindersAprroxTask.ShortValue;
			}


			// Количество оповещений о просрочке задачи
			IObjectPropertyHolder numberRemindersOverdue = objectHolder[RoutingNotification.Attributes.NumberOfRemindersAboutOverdueTask.Tag];
			if (numberRemindersOverdue != null && numberRemindersOverdue.Exists)
			{
				_NumberRemindersAboutOverdue = numberRemindersOverdue.ShortValue;
			}

			// Список Методы уведомлений
			IObjectPropertyHolder reminderMethods = objectHolder[RoutingNotification.Attributes.ReminderMethods.Tag];
			if (reminderMethods != null && reminderMethods.Exists)
			{
				// The stored short is cast straight to the flags enum, so bits other than the two
				// shown are kept in the baseline but are not rebuilt by _GetCurrentReminderMethod.
				_ReminderMethod = ((ReminderMethod)reminderMethods.ShortValue);
			}

			// The checkboxes are set before _Subcribe runs, so these assignments do not fire
			// handlers or report changes to the host.
			_CheckBoxMarkAsUnRead.Checked = ((_ReminderMethod & ReminderMethod.MarkAsNonRead) != 0);
			_CheckBoxSentSimpleNotification.Checked = ((_ReminderMethod & ReminderMethod.SimpleReminderTask) != 0);


			// Интервал оповещений (в минутах)
			IObjectPropertyHolder sendInterval = objectHolder[RoutingNotification.Attributes.ReminderIntervalMinutes.Tag];
			if (sendInterval != null && sendInterval.Exists)
			{
				_SendIntervalMinutes = sendInterval.ShortValue;
			}


			// As above, assigning Checked here happens before subscription, so no
			// ProcessValueChanged call results.
			_NotificationsAboutTermsOfTaskcheckBox.Checked = _NotifyAboutApproachingTermOfTask;
			_NotifyAboutOverdueTaskCheckBox.Checked = _NotifyAboutOverdueTask;

			// Defaults replace zero or negative values in the controls only; for example, a stored
			// interval of 0 leaves _SendIntervalMinutes at 0 while the spinner shows 60, so the
			// first report sends 0 as the old value.
			_SetNumericUpDownValue(_NumberOfApproachNotificationsUpDown, _NumberRemindersAboutApproachingTerm, 1);
			_SetNumericUpDownValue(_NumberOfOverdueNotificationsUpDown, _NumberRemindersAboutOverdue, 1);
			_SetNumericUpDownValue(_NotificaionsIntervalUpDown, _SendIntervalMinutes, 60);
			_SetNumericUpDownValue(_NumberOfDaysUpDown, _NumberOfDaysApproaching, 1);


			// Handlers are attached only after loading; a second ActivateRoutine without Shutdown
			// in between attaches them again, and each change would then be reported twice.
			_Subcribe();
			_UpdateControls();
		}


		private void _SetNumericUpDownValue(NumericUpDown upDownControl, int val, int defaultVal)
		{
			try
			{
				// A zero or negative value is treated as unset and becomes the default; for
				// example, -5 days becomes 1.
				if (val <= 0)
				{
					val = defaultVal;
				}

				upDownControl.Value = val;
			}
			catch (Exception)
			{
				// Setting Value outside the control's Minimum or Maximum throws
				// ArgumentOutOfRangeException, so the default is used instead.
				upDownControl.Value = defaultVal;
			}

		}

		/// <summary>
		/// Requires HostForm to be set, because every handler attached here calls
		/// HostForm.ProcessValueChanged.
		/// </summary>
		private void _Subcribe()
		{
			_NumberOfApproachNotificationsUpDown.ValueChanged += new EventHandler(_NumberOfApproachNotificationsUpDown_ValueChanged);
			_NumberOfOverdueNotificationsUpDown.ValueChanged += new EventHandler(_NumberOfOverdueNotificationsUpDown_ValueChanged);
			_NotificaionsIntervalUpDown.ValueChanged += new EventHandler(_NotificaionsIntervalUpDown_ValueChanged);
			_NotificationsAboutTermsOfTaskcheckBox.CheckedChanged += new EventHandler(_NotificationsAboutTermsOfTaskcheckBox_CheckedChanged);
			_NotifyAboutOverdueTaskCheckBox.CheckedChanged += new EventHandler(_NotifyAboutOverdueTaskCheckBox_CheckedChanged);
			_NumberOfDaysUpDown.ValueChanged += new EventHandler(_NumberOfDaysUpDown_ValueChanged);
			_CheckBoxMarkAsUnRead.CheckedChanged += new EventHandler(_CheckBoxMarkAsUnRead_CheckedChanged);
			_CheckBoxSentSimpleNotification.CheckedChanged += new EventHandler(_CheckBoxSentSimpleNotification_CheckedChanged);
		}

		/// <summary>
		/// Обработчик изменения значения выбора интервала оповещений.
		/// </summary>
		/// <param name="sender">Источник события.</param>
		/// <param name="e">Аргументы события.</param>
		void _NotificaionsIntervalUpDown_ValueChanged(object sender, EventArgs e)
		{
			// The decimal-to-short cast cannot overflow because the designer caps this spinner at
			// 32767.
			short newVal = (short)_NotificaionsIntervalUpDown.Value;
			HostForm.ProcessValueChanged(RoutingNotification.Attributes.ReminderIntervalMinutes.Tag, _SendIntervalMinutes, newVal);
		}

		/// <summary>
		/// Обработчик изменения значения выбора количества оповещений о просрочке.
		/// </summary>
		/// <param name="sender">Источник события.</param>
		/// <param name="e">Аргументы события.</param>
		void _NumberOfOverdueNotificationsUpDown_ValueChanged(object sender, EventArgs e)
		{
			short newVal = (short)_NumberOfOverdueNotificationsUpDown.Value;
			HostForm.ProcessValueChanged(RoutingNotification.Attributes.NumberOfRemindersAboutOverdueTask.Tag, _NumberRemindersAboutOverdue, newVal);
		}

		/// <summary>
		/// Обработчик изменения значения выбора количества оповещений о приближении срока.
		/// </summary>
		/// <param name="sender">Источник события.</param>
		/// <param name="e">Аргументы события.</param>
		void _NumberOfApproachNotificationsUpDown_ValueChanged(object sender, EventArgs e)
		{
			short newVal = (short)_NumberOfApproachNotificationsUpDown.Value;
			HostForm.ProcessValueChanged(RoutingNotification.Attributes.NumberOfRemindersAboutTheApproachingTermOfTask.Tag, _NumberRemindersAboutApproachingTerm, newVal);
		}

		private void _UnSubscribe()
		{
			_NumberOfApproachNotificationsUpDown.ValueChanged -= new EventHandler(_NumberOfApproachNotificationsUpDown_ValueChanged);
			_NumberOfOverdueNotificationsUpDown.ValueChanged -= new EventHandler(_NumberOfOverdueNotificationsUpDown_ValueChanged);
			_NotificaionsIntervalUpDown.ValueChanged -= new EventHandler(_NotificaionsIntervalUpDown_ValueChanged);
			_NotificationsAboutTermsOfTaskcheckBox.CheckedChanged -= new EventHandler(_NotificationsAboutTermsOfTaskcheckBox_CheckedChanged);
			_NotifyAboutOverdueTaskCheckBox.CheckedChanged -= new EventHandler(_NotifyAboutOverdueTaskCheckBox_CheckedChanged);
			_NumberOfDaysUpDown.ValueChanged -= new EventHandler(_NumberOfDaysUpDown_ValueChanged);
			_CheckBoxMarkAsUnRead.CheckedChanged -= new EventHandler(_CheckBoxMarkAsUnRead_CheckedChanged);
			_CheckBoxSentSimpleNotification.CheckedChanged -= new EventHandler(_CheckBoxSentSimpleNotification_CheckedChanged);
		}

		/// <summary>
		/// Обновление зависимых контролов.
		/// </summary>
		void _UpdateControls()
		{
			// The day count and the approach reminder count apply only when approach notifications
			// are on, and the overdue count only when overdue notifications are on.
			bool notifTaskTerms = _NotificationsAboutTermsOfTaskcheckBox.Checked;
			_NumberOfDaysUpDown.Enabled = notifTaskTerms;
			_NumberOfApproachNotificationsUpDown.Enabled = notifTaskTerms;
			_NumberOfDaysLabel.Enabled = notifTaskTerms;
			_LabelApproachNotifCount.Enabled = notifTaskTerms;

			bool notifOverdueTask = _NotifyAboutOverdueTaskCheckBox.Checked;
			_LabelNumberOverdueNotifs.Enabled = notifOverdueTask;
			_NumberOfOverdueNotificationsUpDown.Enabled = notifOverdueTask;
		}


		/// <summary>
		/// Вспомогательный метод определение включенных опций оповещений относительно чекбоксов формы.
		/// </summary>
		/// <returns></returns>
		private ReminderMethod _GetCurrentReminderMethod()
		{
			// Starts with no flags and ORs in one bit per checked box; with both boxes unchecked
			// the result is 0.
			ReminderMethod currentReminderMethod = 0;

			// Пометить как непрочтенные
			if (_CheckBoxMarkAsUnRead.Checked)
			{
				currentReminderMethod |= ReminderMethod.MarkAsNonRead;
			}

			// Отправить почтовую напоминалку
			if (_CheckBoxSentSimpleNotification.Checked)
			{
				currentReminderMethod |= ReminderMethod.SimpleReminderTask;
			}
			return currentReminderMethod;
		}

		/// <summary>
		/// Обработка изменения установки способа оповещения.
		/// </summary>
		private void _ProcessReminderMethodChanged()
		{
			ReminderMethod currentReminderMethod = _GetCurrentReminderMethod();

			// Both values are sent as short to match the ShortValue the attribute is loaded from.
			short currentValue = (short)_ReminderMethod;
			short newValue = (short)currentReminderMethod;

			HostForm.ProcessValueChanged(RoutingNotification.Attributes.ReminderMethods.Tag, currentValue, newValue);
		}



		#endregion






		void _CheckBoxSentSimpleNotification_CheckedChanged(object sender, EventArgs e)
		{
			// Both method checkboxes share this path, so the host always receives the whole flag
			// set rather than a single bit.
			_ProcessReminderMethodChanged();
		}

		void _CheckBoxMarkAsUnRead_CheckedChanged(object sender, EventArgs e)
		{
			_ProcessReminderMethodChanged();
		}

		void _NotificationsAboutTermsOfTaskcheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Enablement is updated first so the dependent controls follow the checkbox before the
			// host is told about the change.
			_UpdateControls();
			HostForm.ProcessValueChanged(RoutingNotification.Attributes.NotifyAboutApproachingTermOfTask.Tag,
				_NotifyAboutApproachingTermOfTask, _NotificationsAboutTermsOfTaskcheckBox.Checked);
		}

		void _NotifyAboutOverdueTaskCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateControls();
			HostForm.ProcessValueChanged(RoutingNotification.Attributes.NotifyAboutOverdueTask.Tag,
				_NotifyAboutOverdueTask, _NotifyAboutOverdueTaskCheckBox.Checked);
		}

		void _NumberOfDaysUpDown_ValueChanged(object sender, EventArgs e)
		{
			// The day count is sent as int, matching the IntValue it is loaded from, unlike the
			// short counts and interval.
			HostForm.ProcessValueChanged(RoutingNotification.Attributes.TermApproximationOfTask.Tag, _NumberOfDaysApproaching, (int)_NumberOfDaysUpDown.Value);
		}


		#region IRouteManagementSettingsControl Members

		/// <summary>
		/// Сохранение изменений на форме и сброс признака модификации.
		/// </summary>
		public void SaveCompleted()
		{
			// Makes the values now shown on the form the baseline for the next round of change
			// reports.
			_NotifyAboutApproachingTermOfTask = _NotificationsAboutTermsOfTaskcheckBox.Checked;
			_NotifyAboutOverdueTask = _NotifyAboutOverdueTaskCheckBox.Checked;

			// The day count is taken only when approach notifications are on; otherwise the
			// previous baseline day count is kept.
			if (_NotifyAboutApproachingTermOfTask)
			{
				_NumberOfDaysApproaching = (int)_NumberOfDaysUpDown.Value;
			}

			_ReminderMethod = _GetCurrentReminderMethod();
			_SendIntervalMinutes = (short)_NotificaionsIntervalUpDown.Value;

			_NumberRemindersAboutOverdue = (short)_NumberOfOverdueNotificationsUpDown.Value;
			_NumberRemindersAboutApproachingTerm = (short)_NumberOfApproachNotificationsUpDown.Value;
		}

		/// <summary>
		/// Обработка запроса на сохранение данных на форме.
		/// </summary>
		public void SaveRoutine()
		{
		}

		/// <summary>
		/// Остановка работы контрола.
		/// </summary>
		public void Shutdown()
		{
			// Removing a new delegate works because delegates compare equal when they have the
			// same target and method.
			_UnSubscribe();
		}
		#endregion

		/// <summary>
		/// Освобождение используемых ресурсов.
		/// </summary>
		/// <param name="disposing">true, если управляемые ресурсы должны быть освобождены.</param>
		protected override void Dispose(bool disposing)
		{
			// components is only disposed when disposing is true, that is, on an explicit Dispose
			// rather than from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Builds the layout; texts and positions come from the resource file, and the three count
		/// and interval spinners are limited to 1..32767, while the day spinner has only its
		/// minimum of 1 set here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskNotificationControl));
			this._GroupBoxTaskNotifications = new System.Windows.Forms.GroupBox();
			this._LabelSeparator1 = new System.Windows.Forms.Label();
			this._LabelSeparator3 = new System.Windows.Forms.Label();
			this._CheckBoxSentSimpleNotification = new System.Windows.Forms.CheckBox();
			this._CheckBoxMarkAsUnRead = new System.Windows.Forms.CheckBox();
			this._LabelNotifMethod = new System.Windows.Forms.Label();
			this._NotificaionsIntervalUpDown = new System.Windows.Forms.NumericUpDown();
			this._LabelNotifIntervalMinutes = new System.Windows.Forms.Label();
			this._LabelNumberOverdueNotifs = new System.Windows.Forms.Label();
			this._NumberOfOverdueNotificationsUpDown = new System.Windows.Forms.NumericUpDown();
			this._LabelApproachNotifCount = new System.Windows.Forms.Label();
			this._NumberOfApproachNotificationsUpDown = new System.Windows.Forms.NumericUpDown();
			this._NotifyAboutOverdueTaskCheckBox = new System.Windows.Forms.CheckBox();
			this._NumberOfDaysUpDown = new System.Windows.Forms.NumericUpDown();
			this._NumberOfDaysLabel = new System.Windows.Forms.Label();
			this._NotificationsAboutTermsOfTaskcheckBox = new System.Windows.Forms.CheckBox();
			this._PictureBoxTaskNotifs = new System.Windows.Forms.PictureBox();
			this._GroupBoxTaskNotifications.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._NotificaionsIntervalUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._NumberOfOverdueNotificationsUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._NumberOfApproachNotificationsUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._NumberOfDaysUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxTaskNotifs)).BeginInit();
			this.SuspendLayout();
			// 
			// _GroupBoxTaskNotifications
			// 
			this._GroupBoxTaskNotifications.Controls.Add(this._LabelSeparator1);
			this._GroupBoxTaskNotifications.Controls.Add(this._LabelSeparator3);
			this._GroupBoxTaskNotifications.Controls.Add(this._CheckBoxSentSimpleNotification);
			this._GroupBoxTaskNotifications.Controls.Add(this._CheckBoxMarkAsUnRead);
			this._GroupBoxTaskNotifications.Controls.Add(this._LabelNotifMethod);
			this._GroupBoxTaskNotifications.Controls.Add(this._NotificaionsIntervalUpDown);
			this._GroupBoxTaskNotifications.Controls.Add(this._LabelNotifIntervalMinutes);
			this._GroupBoxTaskNotifications.Controls.Add(this._LabelNumberOverdueNotifs);
			this._GroupBoxTaskNotifications.Controls.Add(this._NumberOfOverdueNotificationsUpDown);
			this._GroupBoxTaskNotifications.Controls.Add(this._LabelApproachNotifCount);
			this._GroupBoxTaskNotifications.Controls.Add(this._NumberOfApproachNotificationsUpDown);
			this._GroupBoxTaskNotifications.Controls.Add(this._NotifyAboutOverdueTaskCheckBox);
			this._GroupBoxTaskNotifications.Controls.Add(this._NumberOfDaysUpDown);
			this._GroupBoxTaskNotifications.Controls.Add(this._NumberOfDaysLabel);
			this._GroupBoxTaskNotifications.Controls.Add(this._NotificationsAboutTermsOfTaskcheckBox);
			this._GroupBoxTaskNotifications.Controls.Add(this._PictureBoxTaskNotifs);
			resources.ApplyResources(this._GroupBoxTaskNotifications, "_GroupBoxTaskNotifications");
			this._GroupBoxTaskNotifications.Name = "_GroupBoxTaskNotifications";
			this._GroupBoxTaskNotifications.TabStop = false;
			// 
			// _LabelSeparator1
			// 
			this._LabelSeparator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this._LabelSeparator1, "_LabelSeparator1");
			this._LabelSeparator1.Name = "_LabelSeparator1";
			// 
			// _LabelSeparator3
			// 
			this._LabelSeparator3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this._LabelSeparator3, "_LabelSeparator3");
			this._LabelSeparator3.Name = "_LabelSeparator3";
			// 
			// _CheckBoxSentSimpleNotification
			// 
			resources.ApplyResources(this._CheckBoxSentSimpleNotification, "_CheckBoxSentSimpleNotification");
			this._CheckBoxSentSimpleNotification.Name = "_CheckBoxSentSimpleNotification";
			this._CheckBoxSentSimpleNotification.UseVisualStyleBackColor = true;
			// 
			// _CheckBoxMarkAsUnRead
			// 
			resources.ApplyResources(this._CheckBoxMarkAsUnRead, "_CheckBoxMarkAsUnRead");
			this._CheckBoxMarkAsUnRead.Name = "_CheckBoxMarkAsUnRead";
			this._CheckBoxMarkAsUnRead.UseVisualStyleBackColor = true;
			// 
			// _LabelNotifMethod
			// 
			resources.ApplyResources(this._LabelNotifMethod, "_LabelNotifMethod");
			this._LabelNotifMethod.Name = "_LabelNotifMethod";
			// 
			// _NotificaionsIntervalUpDown
			// 
			resources.ApplyResources(this._NotificaionsIntervalUpDown, "_NotificaionsIntervalUpDown");
			this._NotificaionsIntervalUpDown.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
			this._NotificaionsIntervalUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this._NotificaionsIntervalUpDown.Name = "_NotificaionsIntervalUpDown";
			this._NotificaionsIntervalUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// _LabelNotifIntervalMinutes
			// 
			resources.ApplyResources(this._LabelNotifIntervalMinutes, "_LabelNotifIntervalMinutes");
			this._LabelNotifIntervalMinutes.Name = "_LabelNotifIntervalMinutes";
			// 
			// _LabelNumberOverdueNotifs
			// 
			resources.ApplyResources(this._LabelNumberOverdueNotifs, "_LabelNumberOverdueNotifs");
			this._LabelNumberOverdueNotifs.Name = "_LabelNumberOverdueNotifs";
			// 
			// _NumberOfOverdueNotificationsUpDown
			// 
			resources.ApplyResources(this._NumberOfOverdueNotificationsUpDown, "_NumberOfOverdueNotificationsUpDown");
			this._NumberOfOverdueNotificationsUpDown.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
			this._NumberOfOverdueNotificationsUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this._NumberOfOverdueNotificationsUpDown.Name = "_NumberOfOverdueNotificationsUpDown";
			this._NumberOfOverdueNotificationsUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// _LabelApproachNotifCount
			// 
			resources.ApplyResources(this._LabelApproachNotifCount, "_LabelApproachNotifCount");
			this._LabelApproachNotifCount.Name = "_LabelApproachNotifCount";
			// 
			// _NumberOfApproachNotificationsUpDown
			// 
			resources.ApplyResources(this._NumberOfApproachNotificationsUpDown, "_NumberOfApproachNotificationsUpDown");
			this._NumberOfApproachNotificationsUpDown.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
			this._NumberOfApproachNotificationsUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this._NumberOfApproachNotificationsUpDown.Name = "_NumberOfApproachNotificationsUpDown";
			this._NumberOfApproachNotificationsUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// _NotifyAboutOverdueTaskCheckBox
			// 
			resources.ApplyResources(this._NotifyAboutOverdueTaskCheckBox, "_NotifyAboutOverdueTaskCheckBox");
			this._NotifyAboutOverdueTaskCheckBox.Name = "_NotifyAboutOverdueTaskCheckBox";
			this._NotifyAboutOverdueTaskCheckBox.UseVisualStyleBackColor = true;
			// 
			// _NumberOfDaysUpDown
			// 
			resources.ApplyResources(this._NumberOfDaysUpDown, "_NumberOfDaysUpDown");
			this._NumberOfDaysUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this._NumberOfDaysUpDown.Name = "_NumberOfDaysUpDown";
			this._NumberOfDaysUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// _NumberOfDaysLabel
			// 
			resources.ApplyResources(this._NumberOfDaysLabel, "_NumberOfDaysLabel");
			this._NumberOfDaysLabel.Name = "_NumberOfDaysLabel";
			// 
			// _NotificationsAboutTermsOfTaskcheckBox
			// 
			resources.ApplyResources(this._NotificationsAboutTermsOfTaskcheckBox, "_NotificationsAboutTermsOfTaskcheckBox");
			this._NotificationsAboutTermsOfTaskcheckBox.Name = "_NotificationsAboutTermsOfTaskcheckBox";
			this._NotificationsAboutTermsOfTaskcheckBox.UseVisualStyleBackColor = true;
			// 
			// _PictureBoxTaskNotifs
			// 
			this._PictureBoxTaskNotifs.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.lightbulb_on;
			resources.ApplyResources(this._PictureBoxTaskNotifs, "_PictureBoxTaskNotifs");
			this._PictureBoxTaskNotifs.Name = "_PictureBoxTaskNotifs";
			this._PictureBoxTaskNotifs.TabStop = false;
			// 
			// TaskNotificationControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._GroupBoxTaskNotifications);
			this.Name = "TaskNotificationControl";
			this._GroupBoxTaskNotifications.ResumeLayout(false);
			this._GroupBoxTaskNotifications.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._NotificaionsIntervalUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._NumberOfOverdueNotificationsUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._NumberOfApproachNotificationsUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._NumberOfDaysUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxTaskNotifs)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
