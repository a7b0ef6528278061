/*
 * A dialog that writes one day's event into an iCal calendar. The caller passes the date, the
 * calendar wrapper, the starting summary and non-working flag, and an event index, where -1 means
 * create a new event. Load fills the controls and records them as a baseline. The OK handler then
 * either builds a new event or rewrites the indexed one, setting HOLIDAYSTATUS, End and Duration
 * so the day is marked as working or non-working. NeedSave tells the caller afterwards whether
 * anything was written.
 */
namespace Dravodor.JalmeZo.Calendar.Plugin
{
    internal partial class DateEventForm : System.Windows.Forms.Form
    {
        private System.DateTime _SelectedDate;
        /// <summary>
        /// Wrapper whose inner _Calendar is the iCal calendar that events are read from and written
        /// into.
        /// </summary>
        private Calendar _Calendar;
        /// <summary>
        /// _Check and _Summary hold the baseline that SaveFirstValues captures during Load; the
        /// edit path compares against them to skip unchanged edits.
        /// </summary>
        private bool _Check;
        private string _Summary = string.Empty;

        /// <summary>
        /// These are the caller's starting values. They are copied into the controls during Load,
        /// not in the constructor.
        /// </summary>
        private bool _NotWorkCheckBoxChecked;
        private string _SummaryTextBoxText = string.Empty;
        /// <summary>
        /// Index into the inner calendar's Events collection, or -1 to create a new event.
        /// </summary>
        private int _PositionEditEvent;
        //Была ли изменена хоть одна запись . Нужно чтобы изменить текущий календарь или нет
        private bool _NeedSave;

        public DateEventForm(System.DateTime selectedDate, Calendar calendar, string summaryTextBoxText, bool notWorkCheckBoxChecked, int positionEditEvent)
        {
            InitializeComponent();
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);

            this._SelectedDate = selectedDate;

            this._Calendar = calendar;

            this._SummaryTextBoxText = summaryTextBoxText;

            this._NotWorkCheckBoxChecked = notWorkCheckBoxChecked;

            this._PositionEditEvent = positionEditEvent;

            // Appends the date as day.month.year to the label's resource text.
            _EventLabel.Text += string.Format(" {0}", _SelectedDate.Date.ToString("dd.MM.yyyy"));
        }

        /// <summary>
        /// Закрыть форму
        /// </summary>
        private void _CancelButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Добавить описание к событию
        /// </summary>
        private void _OKButton_Click(object sender, System.EventArgs e)
        {
            #region Проверки

            // Empty summary: shows the error marker and returns without touching the calendar or
            // NeedSave.
            if (string.IsNullOrEmpty(_SummaryTextBox.Text))
            {
                _ErrorProvider.SetError(_SummaryTextBox, Resources.NotDescriptionOfEvent);
                // Negative padding draws the error icon 18 pixels into the text box instead of
                // beside it.
                _ErrorProvider.SetIconPadding(_SummaryTextBox, -18);
                return;
            }
            #endregion

            // Set before branching. The edit path clears it again when nothing changed, so every
            // other exit past this point reports a change.
            this._NeedSave = true;

            if (this._PositionEditEvent == -1)
            {
                DDay.iCal.Components.Event newEvent = new DDay.iCal.Components.Event(this._Calendar._Calendar);
                newEvent.UID = new DDay.iCal.DataTypes.Text();
                // A new GUID string gives each created event its own UID.
                newEvent.UID = System.Guid.NewGuid().ToString();
                newEvent.Start = new DDay.iCal.DataTypes.iCalDateTime(_SelectedDate);
                newEvent.Summary = _SummaryTextBox.Text;
                // A non-working day spans a full day: a start at midnight of day D ends at
                // midnight of D+1. A working-day note instead has End equal to Start and a zero
                // Duration.
                if (_NotWorkCheckBox.Checked)
                {
                    newEvent.End = newEvent.Start.AddDays(1);
                    newEvent.AddProperty("HOLIDAYSTATUS", "TRUE");
                }
                else
                {
                    newEvent.End = new DDay.iCal.DataTypes.iCalDateTime(_SelectedDate);
                    newEvent.AddProperty("HOLIDAYSTATUS", "FALSE");
                    newEvent.Duration = new DDay.iCal.DataTypes.Duration(new System.TimeSpan(0, 0, 0, 0, 0));
                }
            }
            else
            {
                int posSummery = 0;
                int posHolidaystatus = 0;
                // Each flag becomes 1 when its value still equals the baseline. CompareTo is
                // culture-sensitive, so strings the culture treats as equal count as unchanged.
                if (_Summary.CompareTo(_SummaryTextBox.Text) == 0)
                    posSummery = 1;
                if (_Check.Equals(_NotWorkCheckBox.Checked))
                    posHolidaystatus = 1;
                // When both values are unchanged, the dialog closes with NeedSave false and the
                // event untouched.
                if (posHolidaystatus == 1 && posSummery == 1)
                {
                    this._NeedSave = false;
                    this.Close();
                    return;
                }
                this._Calendar._Calendar.Events[this._PositionEditEvent].Summary = this._SummaryTextBox.Text;

                // An event without a HOLIDAYSTATUS property gets one added; otherwise the existing
                // value is overwritten. Both branches set End and Duration the same way.
                if (!this._Calendar._Calendar.Events[this._PositionEditEvent].Properties.ContainsKey("HOLIDAYSTATUS"))
                {
                    //Эта проверка нужна потому-что предыдущие праздничные записи не имееют свойств!!! только значение True или Fale выбранного CheckBox-a
                    if (_NotWorkCheckBox.Checked)
                    {
                        this._Calendar._Calendar.Events[this._PositionEditEvent].AddProperty("HOLIDAYSTATUS", "TRUE");
                        // End is built from Start.Date, so any time of day is dropped. A start on
                        // day D at 14:00 gives an End of D+1 at midnight and a one-day Duration.
                        this._Calendar._Calendar.Events[this._PositionEditEvent].End = new DDay.iCal.DataTypes.iCalDateTime(this._Calendar._Calendar.Events[this._PositionEditEvent].Start.Date.AddDays(1));
                        this._Calendar._Calendar.Events[this._PositionEditEvent].Duration = new DDay.iCal.DataTypes.Duration(new System.TimeSpan(1, 0, 0, 0, 0));
                    }
                    else
                    {
                        this._Calendar._Calendar.Events[this._PositionEditEvent].AddProperty("HOLIDAYSTATUS", "FALSE");
                        this._Calendar._Calendar.Events[this._PositionEditEvent].End = new DDay.iCal.DataTypes.iCalDateTime(this._Calendar._Calendar.Events[this._PositionEditEvent].Start.Date);
                        this._Calendar._Calendar.Events[this._PositionEditEvent].Duration = new DDay.iCal.DataTypes.Duration(new System.TimeSpan(0, 0, 0, 0, 0));
                    }

                }
                else
                {
                    //присваиваем End и Duration соответсвенно таким образом чтобы полный день был или рабочим или нет в календаре.
                    if (_NotWorkCheckBox.Checked)
                    {
                        this._Calendar._Calendar.Events[this._PositionEditEvent].Properties["HOLIDAYSTATUS"].Value = "TRUE";
                        this._Calendar._Calendar.Events[this._PositionEditEvent].End = new DDay.iCal.DataTypes.iCalDateTime(this._Calendar._Calendar.Events[this._PositionEditEvent].Start.Date.AddDays(1));
                        this._Calendar._Calendar.Events[this._PositionEditEvent].Duration = new DDay.iCal.DataTypes.Duration(new System.TimeSpan(1, 0, 0, 0, 0));

                    }
                    else
                    {
                        this._Calendar._Calendar.Events[this._PositionEditEvent].Properties["HOLIDAYSTATUS"].Value = "FALSE";
                        this._Calendar._Calendar.Events[this._PositionEditEvent].End = new DDay.iCal.DataTypes.iCalDateTime(this._Calendar._Calendar.Events[this._PositionEditEvent].Start.Date);
                        this._Calendar._Calendar.Events[this._PositionEditEvent].Duration = new DDay.iCal.DataTypes.Duration(new System.TimeSpan(0, 0, 0, 0, 0));
                    }
                }
            }

            this.Close();
        }

        /// <summary>
        /// Отобразить ошибку о вводе описания, задачи. 
        /// Блокировка кнопки подтверждения события в случае не заполнения поля с описанием события
        /// </summary>
        private void _SummaryTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // OK is re-enabled on every change and disabled only when the box is empty.
            _OKButton.Enabled = true;

            if (string.IsNullOrEmpty(_SummaryTextBox.Text))
            {
                _ErrorProvider.SetError(_SummaryTextBox, Resources.NotDescriptionOfEvent);
                _ErrorProvider.SetIconPadding(_SummaryTextBox, -18);
                _OKButton.Enabled = false;
                return;
            }
            _ErrorProvider.SetError(_SummaryTextBox, string.Empty);
        }

        /// <summary>
        /// Инициализация формы
        /// </summary>
        private void DateEventForm_Load(object sender, System.EventArgs e)
        {
            // Setting a non-empty text next raises TextChanged, which enables OK; an empty
            // starting text leaves it disabled.
            this._OKButton.Enabled = false;

            _SummaryTextBox.Text = this._SummaryTextBoxText;

            _NotWorkCheckBox.Checked = this._NotWorkCheckBoxChecked;

            // Must run after the controls are filled; otherwise an unchanged event would be
            // compared against empty values and treated as edited.
            this.SaveFirstValues();

            this._SummaryTextBox.Select();
        }

        /// <summary>
        /// Сохранить для сравнения первоначальные значения
        /// </summary>
        private void SaveFirstValues()
        {
            this._Summary = _SummaryTextBox.Text;

            this._Check = this._NotWorkCheckBox.Checked;
        }

        /// <summary>
        /// Была ли изменена хоть 1 запись , что необходимо сохранить календарь
        /// </summary>
        public bool NeedSave
        {
            // True only after OK added an event or changed an existing one. It stays false after
            // cancel, a failed check or an unchanged edit.
            get
            {
                return this._NeedSave;
            }
            set
            {
                this._NeedSave = value;
            }

        }
    }
}
