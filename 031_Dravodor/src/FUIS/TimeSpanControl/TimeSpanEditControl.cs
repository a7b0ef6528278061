/*
 * A user control for entering either a span (time of day, days or weeks), a short or long date, or
 * no term at all. A combo box of TimeSpanEditType items picks the mode. _SwitchEditorType then
 * shows the DateTimePicker or the NumericUpDown in the left panel, or collapses that panel for
 * WithoutTerm. TimeSpanValue and DateTimeValue read whichever editor fits the selected mode, and
 * their setters pick the mode themselves. A change in either editor, or a user-committed combo
 * selection, raises OnValueChanged.
 */
using System;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;

namespace Dravodor.FUIS.TimeSpanControl
{
    /// <summary>
    /// Ein Control zum Festlegen von einem TimeSpan
    /// </summary>
    public partial class TimeSpanEditControl : UserControl
    {
        // Konstruktor
        #region Konstruktor
        /// <summary>
        /// Erzeugt ein neues TimeSpanEditControl
        /// </summary>
        public TimeSpanEditControl()
        {
            // InitializeComponent must run first because InitializeEditTypeCombo fills the combo
            // box it creates.
            InitializeComponent();
            InitializeEditTypeCombo();
        }
        #endregion

        // Methoden
        #region Methoden

        #region InitializeEditTypeCombo
        /// <summary>
        /// Initialisiert die ComboBox für den TimeSpanEditType
        /// </summary>
        private void InitializeEditTypeCombo()
        {
            // Days is kept in a variable so it can be selected as the default once the list is
            // filled; the order of the Add calls sets the drop-down order.
            TimeSpanEditType editType
                = new TimeSpanEditType(TimeSpanEditTypeEnum.Days);

            _InputTypeComboBox.Items.Add(editType);
            _InputTypeComboBox.Items.Add(
                new TimeSpanEditType(TimeSpanEditTypeEnum.ShortDate));
            _InputTypeComboBox.Items.Add(
                new TimeSpanEditType(TimeSpanEditTypeEnum.Time));
            _InputTypeComboBox.Items.Add(
                new TimeSpanEditType(TimeSpanEditTypeEnum.LongDate));
            _InputTypeComboBox.Items.Add(
                new TimeSpanEditType(TimeSpanEditTypeEnum.Weeks));
            _InputTypeComboBox.Items.Add(
                new TimeSpanEditType(TimeSpanEditTypeEnum.WithoutTerm));
            // SelectionChangeCommitted fires only on user actions, so a programmatic selection
            // does not switch the editor; the next line does it explicitly.
            _InputTypeComboBox.SelectedItem = editType;

            _SwitchEditorType(editType);
        }
        #endregion

        #region SwitchEditorType
        /// <summary>
        /// Zeigt den entsprechenden EDit-Typ an
        /// </summary>
        /// <param name="timeSpanEditType">Der anzuzeigende EditorTyp</param>
        private void _SwitchEditorType(
            TimeSpanEditType timeSpanEditType)
        {
            // Null arrives when the combo's selected item is not a TimeSpanEditType, for example
            // when nothing is selected; the current editor is then left as it is.
            if (timeSpanEditType == null)
            {
                return;
            }
            // The editor panel is restored first, so leaving WithoutTerm shows it again; only the
            // WithoutTerm case collapses it.
            ShowSelectorWithoutTerm(true);
            switch (timeSpanEditType.Type)
            {
                case TimeSpanEditTypeEnum.LongDate:
                    _DateTimePicker.Visible = true;
                    _NumericUpDown.Visible = false;
                    _DateTimePicker.ShowUpDown = false;
                    _DateTimePicker.Format = DateTimePickerFormat.Custom;
                    // LongDate uses this fixed day.month.year pattern with seconds whatever the
                    // culture, while ShortDate and Time follow CurrentUICulture.
                    _DateTimePicker.CustomFormat
                        = "dd.MM.yyyy HH:mm:ss";
                    break;
                case TimeSpanEditTypeEnum.ShortDate:
                    _DateTimePicker.Visible = true;
                    _NumericUpDown.Visible = false;
                    _DateTimePicker.ShowUpDown = false;
                    _DateTimePicker.Format = DateTimePickerFormat.Custom;
                    _DateTimePicker.CustomFormat
                        = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;
                    break;
                case TimeSpanEditTypeEnum.Time:
                    _DateTimePicker.Visible = true;
                    _NumericUpDown.Visible = false;
                    // ShowUpDown gives spin buttons instead of the calendar drop-down, which suits
                    // a time of day.
                    _DateTimePicker.ShowUpDown = true;
                    _DateTimePicker.Format = DateTimePickerFormat.Custom;
                    _DateTimePicker.CustomFormat
                        = CultureInfo.CurrentUICulture.DateTimeFormat.ShortTimePattern;
                    break;
                // Days and Weeks share the NumericUpDown; only the combo selection decides which
                // unit TimeSpanValue applies.
                case TimeSpanEditTypeEnum.Days:
                case TimeSpanEditTypeEnum.Weeks:
                    _DateTimePicker.Visible = false;
                    _NumericUpDown.Visible = true;
                    break;
                case TimeSpanEditTypeEnum.WithoutTerm:
                    _DateTimePicker.Visible = false;
                    _NumericUpDown.Visible = false;
                    ShowSelectorWithoutTerm(false);
                    break;
            }
        }
        #endregion

        #region SelectedSpanType
        /// <summary>
        /// Get/Set den aktuell geesetzten Typ des TimeSpan
        /// </summary>
        public TimeSpanEditTypeEnum SelectedSpanType
        {
            get
            {
                // With no TimeSpanEditType selected this throws InvalidOperationException, so
                // SelectedTypeIsSpan, SelectedTypeIsWithoutTerm, DateTimeValue and TimeSpanValue
                // throw as well.
                TimeSpanEditType editType = _InputTypeComboBox.SelectedItem as TimeSpanEditType;
                if (editType == null)
                {
                    throw new InvalidOperationException();
                }
                return editType.Type;
            }
            set
            {
                // A new instance can select the existing combo item because
                // TimeSpanEditType.Equals compares only Type. _SwitchEditorType then runs with the
                // requested type whether or not a matching item is still in the list.
                TimeSpanEditType editType = new TimeSpanEditType(value);
                _InputTypeComboBox.SelectedItem = editType;
                _SwitchEditorType(editType);
            }
        }
        #endregion

        /// <summary>
        /// The property is set-only and only removes items, never adds them back, so setting it
        /// twice keeps only the modes allowed by both values. Each mode whose flag bits are missing
        /// from value is removed, matched through TimeSpanEditType.Equals.
        /// </summary>
        public TimeSpanEditTypeEnum Filter
        {
            set
            {
                if ((value & TimeSpanEditTypeEnum.Days) == 0)
                {
                    _InputTypeComboBox.Items.Remove
                        (new TimeSpanEditType(TimeSpanEditTypeEnum.Days));
                }
                if ((value & TimeSpanEditTypeEnum.ShortDate) == 0)
                {
                    _InputTypeComboBox.Items.Remove
                        (new TimeSpanEditType(TimeSpanEditTypeEnum.ShortDate));
                }
                if ((value & TimeSpanEditTypeEnum.Time) == 0)
                {
                    _InputTypeComboBox.Items.Remove
                        (new TimeSpanEditType(TimeSpanEditTypeEnum.Time));
                }
                if ((value & TimeSpanEditTypeEnum.LongDate) == 0)
                {
                    _InputTypeComboBox.Items.Remove
                        (new TimeSpanEditType(TimeSpanEditTypeEnum.LongDate));
                }
                if ((value & TimeSpanEditTypeEnum.Weeks) == 0)
                {
                    _InputTypeComboBox.Items.Remove
                        (new TimeSpanEditType(TimeSpanEditTypeEnum.Weeks));
                }
                if ((value & TimeSpanEditTypeEnum.WithoutTerm) == 0)
                {
                    _InputTypeComboBox.Items.Remove
                        (new TimeSpanEditType(TimeSpanEditTypeEnum.WithoutTerm));
                }
            }
        }

        #region SelectedTypeIsSpan
        /// <summary>
        /// Gibt an ob der Typ eine Zeitspanne ist
        /// </summary>
        public bool SelectedTypeIsSpan
        {
            get
            {
                bool isSpanType = false;
                // Time, Days and Weeks count as spans; ShortDate, LongDate and WithoutTerm do not.
                switch (SelectedSpanType)
                {
                    case TimeSpanEditTypeEnum.Time:
                    case TimeSpanEditTypeEnum.Days:
                    case TimeSpanEditTypeEnum.Weeks:
                        isSpanType = true;
                        break;
                }
                return isSpanType;
            }
        }
        #endregion

        #region SelectTypeIsWithoutTerm
        /// <summary>
        /// Gibt an ob der Typ WithoutTerm ist
        /// </summary>
        public bool SelectedTypeIsWithoutTerm
        {
            get
            {
                bool withoutTerm = false;
                if (SelectedSpanType == TimeSpanEditTypeEnum.WithoutTerm)
                {
                    withoutTerm = true;
                }
                return withoutTerm;
            }
        }
        #endregion

        #region DateTimeValue {get;set;}
        /// <summary>
        /// Get/Set DateTimeValue
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime DateTimeValue
        {
            get
            {
                DateTime dateTime = DateTime.MinValue;
                // Only ShortDate and LongDate return the picker value. Span and WithoutTerm modes
                // return DateTime.MinValue, so callers must check the mode first.
                if (!SelectedTypeIsSpan && !SelectedTypeIsWithoutTerm)
                {
                    dateTime = _DateTimePicker.Value;
                }
                return dateTime;
            }
            set
            {
                // The value is assigned before the mode, and the picker's ValueChanged raises
                // OnValueChanged if it differs. The setter always switches to LongDate, even when
                // ShortDate was selected.
                _DateTimePicker.Value = value;
                SelectedSpanType = TimeSpanEditTypeEnum.LongDate;
            }
        }
        #endregion

        #region ShowSelector
        //Blendet die ComboBox ein/aus
        /// <summary>
        /// Schaltet die auswahl der Einheit ein oder aus
        /// </summary>
        /// <param name="show">True wenn die Auswahlbox angezeigt werden soll</param>
        public void ShowSelector(bool show)
        {            
            // Panel2 holds the mode combo box; show = false collapses it and leaves only the
            // editor.
            _SplitContainer1.Panel2Collapsed = show;
            if (show)
            {
                _SplitContainer1.Panel2Collapsed = false;
            }
            else
            {
                _SplitContainer1.Panel2Collapsed = true;
            }
        }
        #endregion

        #region ShowSelectorWithoutTerm
        /// <summary>
        /// Schaltet die große Anzeige auf der Linken Seite ein oder aus
        /// </summary>
        /// <param name="show">True wenn die Eingabe zur Einheit angezeigt werden soll</param>
        public void ShowSelectorWithoutTerm(bool show)
        {
            // Panel1 holds the picker and the numeric box; it is collapsed only for WithoutTerm.
            _SplitContainer1.Panel1Collapsed = show;
            if (show)
            {
                _SplitContainer1.Panel1Collapsed = false;
            }
            else
            {
                _SplitContainer1.Panel1Collapsed = true;
            }            
        }
        #endregion

        #region TimeSpanValue
        /// <summary>
        /// Get/Set TimeSpanValue
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TimeSpan TimeSpanValue
        {
            get
            {
                // Time mode keeps only hour, minute and second of the picker and drops its date.
                // Weeks multiplies the number by 7, so 3 becomes a span of 21 days.
                switch (SelectedSpanType)
                {
                    case TimeSpanEditTypeEnum.Time:
                        return new TimeSpan(
                            _DateTimePicker.Value.Hour,
                            _DateTimePicker.Value.Minute,
                            _DateTimePicker.Value.Second);
                    case TimeSpanEditTypeEnum.Days:
                        return new TimeSpan(
                            Convert.ToInt32(_NumericUpDown.Value), 0, 0, 0);
                    case TimeSpanEditTypeEnum.Weeks:
                        return new TimeSpan(
                            Convert.ToInt32(_NumericUpDown.Value) * 7, 0, 0, 0);
                }
                // ShortDate, LongDate and WithoutTerm have no span and return zero.
                return new TimeSpan(0);
            }
            set
            {
                // The analyser sorts the span as follows. With no whole days it becomes Time on
                // today's date, so 2 h 30 min becomes 02:30 and a zero span becomes 00:00. A day
                // count that is a multiple of 7 becomes Weeks, so 14 days becomes 2 weeks. Any
                // other day count becomes Days, so 10 days becomes 10. Hours are dropped once
                // there is at least one whole day.
                TimeSpanAnalyser analyser = new TimeSpanAnalyser(value);
                switch (analyser.Type)
                {
                    case TimeSpanEditTypeEnum.Time:
                        _DateTimePicker.Value = analyser.Time;
                        break;
                    case TimeSpanEditTypeEnum.Days:
                        // NumericUpDown.Value must lie in the designer range of 1 to 898; 900
                        // days, which is not a multiple of 7, falls outside it.
                        _NumericUpDown.Value = analyser.Days;
                        break;
                    case TimeSpanEditTypeEnum.Weeks:
                        _NumericUpDown.Value = analyser.Weeks;
                        break;
                }
                // The mode is set last, after the editor holds its value. SelectedSpanType also
                // reruns _SwitchEditorType for the new mode.
                SelectedSpanType = analyser.Type;
            }
        }        
        #endregion

        #endregion

        // Ereignisse
        #region Ereignisse

        #region OnValueChanged
        /// <summary>
        /// Wird ausglöst wenn der Wert geändert wurde
        /// </summary>
        public event ValueChanged OnValueChanged;

        /// <summary>
        /// Löst das Ereignis OnValueChanged aus
        /// </summary>
        private void _FireValueChanged()
        {
            // The delegate is null when nothing is subscribed. ValueChangedEventArgs carries no
            // data, so handlers read TimeSpanValue or DateTimeValue themselves.
            if (OnValueChanged != null)
            {
                OnValueChanged(this, new ValueChangedEventArgs());
            }
        }

        /// <summary>
        /// FUnktion die aufgerufen wird wenn der TimerSpanEditType geändert wurde
        /// </summary>
        /// <param name="sender">Das Absender</param>
        /// <param name="e">Die Ereignis Argumente</param>
        private void _InputTypeComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            TimeSpanEditType editType = _InputTypeComboBox.SelectedItem as TimeSpanEditType;
            // The editor is switched before the event is raised, so handlers see the new mode.
            // Both editors keep their values across switches.
            _SwitchEditorType(editType);
            _FireValueChanged();
        }

        /// <summary>
        /// FUnktion die aufgerufen wird wenn der DateTimePicker den Wert ändert
        /// </summary>
        /// <param name="sender">Das Absender</param>
        /// <param name="e">Die Ereignis Argumente</param>
        private void _DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // This also fires for programmatic changes, such as those made by the TimeSpanValue
            // and DateTimeValue setters, whenever the picker's value actually changes.
            _FireValueChanged();
        }

        /// <summary>
        /// FUnktion die aufgerufen wird wenn der NumerivUpDown den Wert ändert
        /// </summary>
        /// <param name="sender">Das Absender</param>
        /// <param name="e">Die Ereignis Argumente</param>
        private void _NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // As with the picker, the setters reach this handler when they change the number;
            // switching between Days and Weeks alone does not.
            _FireValueChanged();
        }
        #endregion

        #endregion

        /// <summary>
        /// Eventhandler für ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ValueChanged(object sender, ValueChangedEventArgs e);
    }

    /// <summary>
    /// Die Ereignisargumente für ValueChanged
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
    }

}
