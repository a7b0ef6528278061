/*
 * Edits the properties of a recurring task object in a WinForms panel: display name, execution
 * period, next start time, enabled flag and responsible external module name. ActivateRoutine
 * resets every control, fills the module list from the session's external module manager, and, for
 * an existing object, loads stored values into both the controls and private baseline fields. It
 * then subscribes the change handlers. Each handler passes a property tag, the baseline and the
 * control's current value to ProcessValueChanged (or ProcessValueDeleted when the start time is
 * cleared), then re-runs _ValidateControls. CanSave blocks saving while validation fails,
 * SaveCompleted copies the control values into the baselines, and Shutdown unsubscribes the
 * handlers.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks
{
    
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Globalization;

    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ApplicationServer.ExternalModules;

    /// <summary>
    /// Форма свойств для <see cref="Task"/>.
    /// </summary>
    [Browsable(false), ToolboxItem(false)]
    public class SystemTaskForm : BasePropertiesControl
    {
        #region Fields

        /// <summary>
        /// Returned by FormUniqueName; built from the type's full name, so renaming the class or
        /// moving it to another namespace changes the form's identifier.
        /// </summary>
        public static string UniqName = typeof(SystemTaskForm).FullName;

        /// <summary>
        /// Имя.
        /// </summary>
        /// <remarks>
        /// Буфферное значение.
        /// </remarks>
        private string _Name = String.Empty;

        /// <summary>
        /// Parsed period, set on load and after save; change reporting compares the text form in
        /// _PeriodAsString instead.
        /// </summary>
        private TimeSpan _Period;

        /// <summary>
        /// Baseline start time; DateTime.MinValue is used when no start time is set, both on reset
        /// and after saving with the picker unchecked.
        /// </summary>
        private DateTime _StartTime;

        /// <summary>
        /// Baseline period text passed as the old value for ExecutionPeriod; stays empty until a
        /// stored period parses or a save completes.
        /// </summary>
        private string _PeriodAsString = String.Empty;

        /// <summary>
        /// Baseline enabled flag passed as the old value when the Active check box changes.
        /// </summary>
        private bool _Enabled;

        /// <summary>
        /// Baseline module name; null until the first ActivateRoutine sets it to an empty string.
        /// </summary>
        private string _ExternalModuleName;

        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор.
        /// </summary>
        public SystemTaskForm()
        {
            // Must run before the picker settings below, because it creates the controls they
            // touch.
            InitializeComponent();

            // Установка шрифта на элементы управления
            FontApplier.ApplyFont(this);

            // A custom format using the current culture's FullDateTimePattern shows both the date
            // and the time of day, so the user can edit the exact start moment.
            _DateTimePickerStartTime.Format = DateTimePickerFormat.Custom;
            _DateTimePickerStartTime.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
        }

        #endregion

        #region Overrided methods

        protected override string FormUniqueName
        {
            get
            {
                return UniqName;
            }
        }

        /// <summary>
        /// Метод активации панели свойств, отображает все свойства объекта по ссылке РМ.
        /// </summary>
        protected override void ActivateRoutine()
        {
            // Обязательно обратиться к базовому методу - события подписываются там.
            base.ActivateRoutine();
            
            // Captured once so that every default date built below falls on the same day.
            var now = DateTime.Now;

            // The reset runs for new and existing objects alike, so any property an existing
            // object lacks keeps these defaults.
            _TextBoxName.Text = _Name = String.Empty;
            _NumericUpDownDays.Value = 0;
            _StartTime = DateTime.MinValue;
            _CheckBoxActive.Checked = _Enabled = false;
            // Defaults to today at 23:59:59 but unchecked, so no start time counts as set until
            // the user ticks the picker.
            _DateTimePickerStartTime.Value = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);
            _DateTimePickerStartTime.Checked = false;
            // The hours picker shows a time of day whose hours, minutes and seconds form the
            // period; midnight means a zero time part.
            var hours = new DateTime(
                now.Year,
                now.Month,
                now.Day,
                0, 0, 0);
            _DateTimePickerHours.Value = hours;
            _Period = new TimeSpan();
            _PeriodAsString = String.Empty;
            _ExternalModuleName = String.Empty;
            // Rebuilt on every activation so that names from an earlier activation are not added
            // twice.
            _ComboBoxExternalModule.Items.Clear();
            _ComboBoxExternalModule.Text = String.Empty;

            var moduleManager = Session.ExternalModuleManager;
            var moduleOIDs = moduleManager.ExternalModuleOIDs;
            // A null or empty OID array leaves the list empty; the combo box still accepts typed
            // text.
            if (moduleOIDs != null && moduleOIDs.Length > 0)
            {
                var modules = moduleManager.GetExternalModules(moduleOIDs);
                foreach (var module in modules)
                {
                    // Null entries returned by the manager are skipped.
                    if (module != null)
                    {
                        _ComboBoxExternalModule.Items.Add(module.UniqueName);
                    }
                }
            }

            // For existing objects, each property is copied only when its holder is non-null and
            // Exists; otherwise the reset value stays.
            if (!IsNew)
            {
                // Abstract

                var nameHolder = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
                if (nameHolder != null && nameHolder.Exists)
                {
                    _TextBoxName.Text = _Name = nameHolder.StringValue;
                }

                // Task

                //  Часовой период обновления

                var execPeriodHolder = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.ExecutionPeriod];
                if (execPeriodHolder != null && execPeriodHolder.Exists)
                {
                    var periodAsString = execPeriodHolder.StringValue;
                    TimeSpan exPeriodHolderSpan;
                    // Unparsable text leaves the zero period and the empty baseline from the
                    // reset.
                    if (TimeSpan.TryParse(periodAsString, out exPeriodHolderSpan))
                    {
                        _Period = exPeriodHolderSpan;
                        // The baseline keeps the stored text exactly as read, not the parsed
                        // span's ToString form.
                        _PeriodAsString = periodAsString;

                        // Example: "1.02:30:00" gives Days 1 and the picker shows 02:30:00 on
                        // today's date; "02:30:00" leaves the days control at 0.
                        if (exPeriodHolderSpan.Days > 0)
                        {
                            _NumericUpDownDays.Value = exPeriodHolderSpan.Days;
                        }

                        var hour = exPeriodHolderSpan.Hours;
                        var minute = exPeriodHolderSpan.Minutes;
                        var second = exPeriodHolderSpan.Seconds;

                        var dateTimePeriodUpdate = new DateTime(
                            now.Year,
                            now.Month,
                            now.Day,
                            hour,
                            minute,
                            second);
                        _DateTimePickerHours.Value = dateTimePeriodUpdate;
                    }
                }

                var startTimeHolder = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.StartTime];
                if (startTimeHolder != null && startTimeHolder.Exists)
                {
                    // One assignment sets both picker and baseline; ticking Checked marks the
                    // start time as present.
                    _DateTimePickerStartTime.Value = _StartTime = startTimeHolder.DateValue;
                    _DateTimePickerStartTime.Checked = true;
                }

                var enabledHolder = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.Enabled];
                if (enabledHolder != null && enabledHolder.Exists)
                {
                    _CheckBoxActive.Checked = _Enabled = enabledHolder.BoolValue;
                }

                var exModuleHolder = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.ResponsibleExternalModuleName];
                if (exModuleHolder != null && exModuleHolder.Exists)
                {
                    _ExternalModuleName = exModuleHolder.StringValue;
                    // Text is set directly so a stored name that is not in the list is still
                    // shown.
                    _ComboBoxExternalModule.Text = _ExternalModuleName;
                }
            }

            // Обновить состояние контролов формы.
            _ValidateControls(true);

            // Подписать события компонентов.
            _SubscribeEvents();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Подписка на события компонентов, обрабатываемые.
        /// </summary>
        private void _SubscribeEvents()
        {
            // Handlers are attached only after ActivateRoutine has filled the controls, so those
            // assignments are not reported as user edits when the handlers were detached
            // beforehand.
            _TextBoxName.TextChanged            += new EventHandler(_TextBoxName_TextChanged);

            _NumericUpDownDays.ValueChanged     += new EventHandler(_NumericUpDownDays_ValueChanged);
            _DateTimePickerHours.ValueChanged   += new EventHandler(_DateTimePickerHours_ValueChanged);

            _CheckBoxActive.CheckedChanged      += new EventHandler(_CheckBoxActive_CheckedChanged);
            _DateTimePickerStartTime.ValueChanged += new EventHandler(_DateTimePickerStartTime_ValueChanged);

            _ComboBoxExternalModule.TextChanged += new EventHandler(_ComboBoxExternalModule_TextChanged);
        }

        /// <summary>
        /// Отписка от событий компонентов, обрабатываемых.
        /// </summary>
        private void _UnsubscribeEvents()
        {
            // A new delegate for the same method and target compares equal, so each -= removes the
            // handler added by _SubscribeEvents.
            _TextBoxName.TextChanged            -= new EventHandler(_TextBoxName_TextChanged);

            _NumericUpDownDays.ValueChanged     -= new EventHandler(_NumericUpDownDays_ValueChanged);
            _DateTimePickerHours.ValueChanged   -= new EventHandler(_DateTimePickerHours_ValueChanged);

            _CheckBoxActive.CheckedChanged      -= new EventHandler(_CheckBoxActive_CheckedChanged);
            _DateTimePickerStartTime.ValueChanged -= new EventHandler(_DateTimePickerStartTime_ValueChanged);

            _ComboBoxExternalModule.TextChanged -= new EventHandler(_ComboBoxExternalModule_TextChanged);
        }

        private void _ComboBoxExternalModule_TextChanged(object sender, EventArgs e)
        {
            // Raised by typing as well as by picking a list item; the baseline is the stored or
            // last saved module name.
            ProcessValueChanged(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.ResponsibleExternalModuleName, _ExternalModuleName, _ComboBoxExternalModule.Text);
        }

        private void _DateTimePickerStartTime_ValueChanged(object sender, EventArgs e)
        {
            // ValueChanged also fires when the picker's check box toggles. Unchecking deletes the
            // StartTime property and clears Active, because validation rejects an active task
            // without a start time. Clearing Active raises CheckedChanged, which reports the
            // Enabled change as well.
            if (!_DateTimePickerStartTime.Checked)
            {
                ProcessValueDeleted(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.StartTime);
                _CheckBoxActive.Checked = false;
            }
            else
            {
                ProcessValueChanged(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.StartTime, _StartTime, _DateTimePickerStartTime.Value);
            }
            
            _ValidateControls(false);
        }

        private void _CheckBoxActive_CheckedChanged(object sender, EventArgs e)
        {
            // Compares against the baseline _Enabled, then revalidates because the start time
            // rules depend on this flag.
            ProcessValueChanged(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.Enabled, _Enabled, _CheckBoxActive.Checked);

            _ValidateControls(false);
        }

        private void _NumericUpDownDays_ValueChanged(object sender, EventArgs e)
        {
            _ProcessSpanChanged();
        }

        private void _DateTimePickerHours_ValueChanged(object sender, EventArgs e)
        {
            _ProcessSpanChanged();
        }

        /// <summary>
        /// Both period controls route here so the period is always reported as one combined value.
        /// </summary>
        private void _ProcessSpanChanged()
        {
            var span = _GetSpanFromControls();

            // TimeSpan.ToString uses the constant format: 1 day and 02:30:00 gives "1.02:30:00", 0
            // days gives "02:30:00".
            var currentSpanAsString = span.ToString();
            ProcessValueChanged(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.ExecutionPeriod, _PeriodAsString, currentSpanAsString);

            _ValidateControls(false);
        }

        private TimeSpan _GetSpanFromControls()
        {
            // Only the time of day of the hours picker is used; its date part and milliseconds are
            // dropped.
            var days = (int)_NumericUpDownDays.Value;
            var time = _DateTimePickerHours.Value;
            return new TimeSpan(days, time.Hour, time.Minute, time.Second);
        }

        private void _TextBoxName_TextChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, _Name, _TextBoxName.Text);

            _ValidateControls(false);
        }

        /// <summary>
        /// Метод проверяет правильность заполнения управляющих элементов формы.
        /// </summary>
        /// <param name="fromActivateRoutine">Выполняется ли проверка из метода активации электронного объекта.</param>
        /// <returns>Результат проверки заполнения: true - все верно, false - существуют ошибки.</returns>
        /// <remarks>
        /// В случае обнаружения ошибок, пользователь уведомляется об этом с помощью
        /// элемента управления <see cref="ErrorProvider"/>.
        /// </remarks>
        private bool _ValidateControls(bool fromActivateRoutine)
        {
            // Errors are cleared first so only the current failure shows; rules are checked in the
            // order name, period, start time, and the first failure returns.
            _ErrorProvider.SetError(_TextBoxName, String.Empty);
            _ErrorProvider.SetError(_DateTimePickerHours, String.Empty);
            _ErrorProvider.SetError(_DateTimePickerStartTime, String.Empty);

            // During activation only the clearing happens, so a freshly opened form shows no error
            // icons.
            if (fromActivateRoutine)
            {
                return true;
            }

            // Название, NOT NULL
            if (String.IsNullOrWhiteSpace(_TextBoxName.Text))
            {
                _ErrorProvider.SetError(_TextBoxName, Resources.NameNotSpecified);
                // Negative padding moves the icon 20 pixels toward the text box instead of beyond
                // its right edge.
                _ErrorProvider.SetIconPadding(_TextBoxName, -20);
               
                return false;
            }

            var enabled = _CheckBoxActive.Checked;

            // Период не меньше 1 минуты
            var span = _GetSpanFromControls();
            // Example: 0 days and 00:00:45 gives 0.75 minutes and is rejected; 00:01:00 passes,
            // and any value of one day or more passes.
            if (span.TotalMinutes < 1)
            {
                _ErrorProvider.SetError(_DateTimePickerHours, Resources.PeriodCannotBeLessThanMinute);

                return false;
            }

            // Если задача запущена - сообщить пользователю.
            if (enabled)
            {
                // Only an active task needs a checked start time; an inactive task passes whether
                // or not a start time is set.
                if (_DateTimePickerStartTime.Checked)
                {
                    // Compared with the clock at each call, so a start time that was in the future
                    // when entered can fail later when CanSave checks it.
                    if (_DateTimePickerStartTime.Value < DateTime.Now)
                    {
                        _ErrorProvider.SetError(_DateTimePickerStartTime, Resources.DateOfNextStartMustBeMoreCurrentTime);

                        return false;
                    }
                }
                else
                {
                    _ErrorProvider.SetError(_DateTimePickerStartTime, Resources.DateOfNextStartMustBeSpecifiedForActiveTask);

                    return false;
                }
            }

            return true;
        }

        #endregion

        #region ISaveableComponent Members

        /// <summary>
        /// Выполняется проверка заполненности полей формы.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // Validation runs only while the form is activated; otherwise the result comes
                // from base.CanSave alone.
                if (Activated)
                {
                    // При проверке выявлены ошибки - запретить сохранение.
                    if (!_ValidateControls(false))
                    {
                        return false;
                    }
                }

                return base.CanSave;
            }
        }

        /// <summary>
        /// Завершение сохранения
        /// </summary>
        public override void SaveCompleted()
        {
            // Обязательно вызвать базовый метод
            base.SaveCompleted();

            // Запомнить последнее сохраненное значение

            // Наименование
            _Name = _TextBoxName.Text;

            // Период между обновлениями
            var span = _GetSpanFromControls();
            // The new baseline uses the span's ToString form, which may differ in text from the
            // form loaded from the object.
            _PeriodAsString = span.ToString();
            _Period = span;

            _Enabled = _CheckBoxActive.Checked;

            _StartTime = _DateTimePickerStartTime.Value;
            // An unchecked picker stores DateTime.MinValue, matching the value the reset in
            // ActivateRoutine uses.
            if (!_DateTimePickerStartTime.Checked)
            {
                _StartTime = DateTime.MinValue;
            }

            // Taken as typed, whether or not the name is in the list.
            _ExternalModuleName = _ComboBoxExternalModule.Text;
        }

        #endregion

        #region IViewComponent Members

        /// <summary>
        /// Выполняется завершение работы контрола.
        /// </summary>
        /// <remarks>
        /// Все внешние события отписываются, данные закрываются для записи.
        /// </remarks>
        public override void Shutdown()
        {
            // Вызвать базовый метод.
            base.Shutdown();

            // Отписаться от всех событий.
            _UnsubscribeEvents();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Освобождение занятых ресурсов.
        /// </summary>
        /// <param name="disposing">True - освободить все управляемые и не управляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the ErrorProvider created in InitializeComponent, so
            // disposing it releases that provider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label _LabelName;
        private System.Windows.Forms.TextBox _TextBoxName;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Up-down time picker whose hours, minutes and seconds supply the time part of the period.
        /// </summary>
        private System.Windows.Forms.DateTimePicker _DateTimePickerHours;
        /// <summary>
        /// Days part of the period; InitializeComponent sets its Maximum to 365.
        /// </summary>
        private System.Windows.Forms.NumericUpDown _NumericUpDownDays;
        private System.Windows.Forms.Label _LabelHours;
        private System.Windows.Forms.Label _LabelDays;
        /// <summary>
        /// Shows validation messages next to controls; created inside the components container.
        /// </summary>
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.CheckBox _CheckBoxActive;
        /// <summary>
        /// Its check box tells whether a start time is set; it is unchecked by default.
        /// </summary>
        private System.Windows.Forms.DateTimePicker _DateTimePickerStartTime;
        private System.Windows.Forms.Label _LabelStartTime;
        private Label _LabelExModule;
        private ComboBox _ComboBoxExternalModule;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemTaskForm));
            this._LabelName = new System.Windows.Forms.Label();
            this._TextBoxName = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._DateTimePickerStartTime = new System.Windows.Forms.DateTimePicker();
            this._LabelStartTime = new System.Windows.Forms.Label();
            this._CheckBoxActive = new System.Windows.Forms.CheckBox();
            this._DateTimePickerHours = new System.Windows.Forms.DateTimePicker();
            this._NumericUpDownDays = new System.Windows.Forms.NumericUpDown();
            this._LabelHours = new System.Windows.Forms.Label();
            this._LabelDays = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._LabelExModule = new System.Windows.Forms.Label();
            this._ComboBoxExternalModule = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDownDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelName
            // 
            resources.ApplyResources(this._LabelName, "_LabelName");
            this._ErrorProvider.SetError(this._LabelName, resources.GetString("_LabelName.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelName.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelName, ((int)(resources.GetObject("_LabelName.IconPadding"))));
            this._LabelName.Name = "_LabelName";
            // 
            // _TextBoxName
            // 
            resources.ApplyResources(this._TextBoxName, "_TextBoxName");
            this._ErrorProvider.SetError(this._TextBoxName, resources.GetString("_TextBoxName.Error"));
            this._ErrorProvider.SetIconAlignment(this._TextBoxName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBoxName.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBoxName, ((int)(resources.GetObject("_TextBoxName.IconPadding"))));
            this._TextBoxName.Name = "_TextBoxName";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._DateTimePickerStartTime);
            this.groupBox1.Controls.Add(this._LabelStartTime);
            this.groupBox1.Controls.Add(this._CheckBoxActive);
            this.groupBox1.Controls.Add(this._DateTimePickerHours);
            this.groupBox1.Controls.Add(this._NumericUpDownDays);
            this.groupBox1.Controls.Add(this._LabelHours);
            this.groupBox1.Controls.Add(this._LabelDays);
            this._ErrorProvider.SetError(this.groupBox1, resources.GetString("groupBox1.Error"));
            this._ErrorProvider.SetIconAlignment(this.groupBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.groupBox1, ((int)(resources.GetObject("groupBox1.IconPadding"))));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _DateTimePickerStartTime
            // 
            resources.ApplyResources(this._DateTimePickerStartTime, "_DateTimePickerStartTime");
            this._DateTimePickerStartTime.Checked = false;
            this._ErrorProvider.SetError(this._DateTimePickerStartTime, resources.GetString("_DateTimePickerStartTime.Error"));
            this._ErrorProvider.SetIconAlignment(this._DateTimePickerStartTime, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DateTimePickerStartTime.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._DateTimePickerStartTime, ((int)(resources.GetObject("_DateTimePickerStartTime.IconPadding"))));
            this._DateTimePickerStartTime.Name = "_DateTimePickerStartTime";
            this._DateTimePickerStartTime.ShowCheckBox = true;
            // 
            // _LabelStartTime
            // 
            resources.ApplyResources(this._LabelStartTime, "_LabelStartTime");
            this._ErrorProvider.SetError(this._LabelStartTime, resources.GetString("_LabelStartTime.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelStartTime, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelStartTime.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelStartTime, ((int)(resources.GetObject("_LabelStartTime.IconPadding"))));
            this._LabelStartTime.Name = "_LabelStartTime";
            // 
            // _CheckBoxActive
            // 
            resources.ApplyResources(this._CheckBoxActive, "_CheckBoxActive");
            this._ErrorProvider.SetError(this._CheckBoxActive, resources.GetString("_CheckBoxActive.Error"));
            this._ErrorProvider.SetIconAlignment(this._CheckBoxActive, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBoxActive.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._CheckBoxActive, ((int)(resources.GetObject("_CheckBoxActive.IconPadding"))));
            this._CheckBoxActive.Name = "_CheckBoxActive";
            this._CheckBoxActive.UseVisualStyleBackColor = true;
            // 
            // _DateTimePickerHours
            // 
            resources.ApplyResources(this._DateTimePickerHours, "_DateTimePickerHours");
            this._ErrorProvider.SetError(this._DateTimePickerHours, resources.GetString("_DateTimePickerHours.Error"));
            this._DateTimePickerHours.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._ErrorProvider.SetIconAlignment(this._DateTimePickerHours, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DateTimePickerHours.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._DateTimePickerHours, ((int)(resources.GetObject("_DateTimePickerHours.IconPadding"))));
            this._DateTimePickerHours.Name = "_DateTimePickerHours";
            this._DateTimePickerHours.ShowUpDown = true;
            // 
            // _NumericUpDownDays
            // 
            resources.ApplyResources(this._NumericUpDownDays, "_NumericUpDownDays");
            this._ErrorProvider.SetError(this._NumericUpDownDays, resources.GetString("_NumericUpDownDays.Error"));
            this._ErrorProvider.SetIconAlignment(this._NumericUpDownDays, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_NumericUpDownDays.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._NumericUpDownDays, ((int)(resources.GetObject("_NumericUpDownDays.IconPadding"))));
            this._NumericUpDownDays.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this._NumericUpDownDays.Name = "_NumericUpDownDays";
            // 
            // _LabelHours
            // 
            resources.ApplyResources(this._LabelHours, "_LabelHours");
            this._ErrorProvider.SetError(this._LabelHours, resources.GetString("_LabelHours.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelHours, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelHours.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelHours, ((int)(resources.GetObject("_LabelHours.IconPadding"))));
            this._LabelHours.Name = "_LabelHours";
            // 
            // _LabelDays
            // 
            resources.ApplyResources(this._LabelDays, "_LabelDays");
            this._ErrorProvider.SetError(this._LabelDays, resources.GetString("_LabelDays.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelDays, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelDays.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelDays, ((int)(resources.GetObject("_LabelDays.IconPadding"))));
            this._LabelDays.Name = "_LabelDays";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // _LabelExModule
            // 
            resources.ApplyResources(this._LabelExModule, "_LabelExModule");
            this._ErrorProvider.SetError(this._LabelExModule, resources.GetString("_LabelExModule.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelExModule, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelExModule.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelExModule, ((int)(resources.GetObject("_LabelExModule.IconPadding"))));
            this._LabelExModule.Name = "_LabelExModule";
            // 
            // _ComboBoxExternalModule
            // 
            resources.ApplyResources(this._ComboBoxExternalModule, "_ComboBoxExternalModule");
            this._ErrorProvider.SetError(this._ComboBoxExternalModule, resources.GetString("_ComboBoxExternalModule.Error"));
            this._ComboBoxExternalModule.FormattingEnabled = true;
            this._ErrorProvider.SetIconAlignment(this._ComboBoxExternalModule, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ComboBoxExternalModule.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._ComboBoxExternalModule, ((int)(resources.GetObject("_ComboBoxExternalModule.IconPadding"))));
            this._ComboBoxExternalModule.Name = "_ComboBoxExternalModule";
            // 
            // SystemTaskForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ComboBoxExternalModule);
            this.Controls.Add(this._LabelExModule);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._TextBoxName);
            this.Controls.Add(this._LabelName);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "SystemTaskForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDownDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
