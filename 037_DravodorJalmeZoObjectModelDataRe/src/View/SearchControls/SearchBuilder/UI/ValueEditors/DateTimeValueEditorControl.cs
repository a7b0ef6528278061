/*
 * Edits a date, a time, or both as a search value through one DateTimePicker. The Mode flags drive
 * _ApplyMode, which sets the picker's format. _ApplyMode also uses the UTC flag to decide whether
 * BuildExpression passes the value on with its own Kind or marks it as UTC. _ApplyMode runs on
 * every Mode change and again in OnLoad. BuildExpression depends on the state it leaves behind,
 * and for time-only modes it keeps just hours and minutes on the picker's minimum date.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
    internal partial class DateTimeValueEditorControl : ValueEditorBaseControl
    {
        #region Enumerations (1) 

        /// <summary>
        /// The Date and Time bits choose what the picker shows. The UTC bit makes BuildExpression
        /// mark the value's Kind as Utc. _ApplyMode handles only the six Date or Time combinations,
        /// with or without UTC. Any other value, such as UTC alone or 0, makes it throw.
        /// </summary>
        [Flags]
        public enum Modes
        {
            Date         = 1,
            Time         = 2,
            UTC          = 4,

            DateUTC      = Date | UTC,
            TimeUTC      = Time | UTC,
            DateTime     = Date | Time,
            DateTimeUTC  = Date | Time | UTC
        }

        #endregion Enumerations 

        #region Fields (1) 

        /// <summary>
        /// This default never passes through the setter, which is why OnLoad applies it explicitly.
        /// </summary>
        private Modes _Mode = Modes.DateTime;

        #endregion Fields 

        #region Constructors (1) 

        public DateTimeValueEditorControl()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Properties (2) 

        /// <summary>
        /// True for the three modes without the UTC bit, in which case BuildExpression keeps the
        /// value's Kind. It stays false until _ApplyMode first runs, so before then even the
        /// default DateTime mode marks values as UTC.
        /// </summary>
        private bool _ConvertToUTC
        {
            get;
            set;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Modes Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                if(value == _Mode)
                    return;

                _Mode = value;
                _ApplyMode();
            }
        }

        #endregion Properties 

        #region Methods (6) 

        // Public Methods (3) 

        public override Expression BuildExpression()
        {
            if (Mode == Modes.Time || Mode == Modes.TimeUTC)
            {
                // Example: the picker shows 14:37 and has its default minimum date of 1 January
                // 1753. The result is 1753-01-01 14:37:00, and seconds are dropped.
                DateTime createdTime = new DateTime(_DateTimePicker.MinDate.Year, _DateTimePicker.MinDate.Month, _DateTimePicker.MinDate.Day, _DateTimePicker.Value.Hour, _DateTimePicker.Value.Minute, 0, 0);
                // The freshly built DateTime has Kind Unspecified, and that Kind is passed on
                // unchanged in this branch.
                if (_ConvertToUTC)
                    return new PrimitiveValueExpression(createdTime);


                // SpecifyKind only relabels the value: 14:37 stays 14:37, but it is now marked as
                // UTC rather than converted.
                return new PrimitiveValueExpression(DateTime.SpecifyKind(createdTime, DateTimeKind.Utc));
            }
            if(_ConvertToUTC)
                return new PrimitiveValueExpression(_DateTimePicker.Value);


            // The clock time the user picked is kept exactly; only its Kind becomes Utc.
            return new PrimitiveValueExpression(DateTime.SpecifyKind(_DateTimePicker.Value, DateTimeKind.Utc));
        }

        public override void LoadExpressionValue(Expression expression)
        {
            var pre = (PrimitiveValueExpression)expression;
            // Throws unless the expression holds a DateTime. The picker also rejects values
            // outside its MinDate to MaxDate range.
            _DateTimePicker.Value = (DateTime)pre.Value;
        }

        public override void ResetValue()
        {
            // Uses the local current time in every mode, so the UTC modes will later only relabel
            // it.
            _DateTimePicker.Value = DateTime.Now;
        }

        // Protected Methods (1) 

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            _ApplyMode();
        }

        // Private Methods (2) 

        private void _ApplyMode()
        {
            switch(_Mode)
            {
                case Modes.Date:
                case Modes.DateUTC:
                    _DateTimePicker.Format = DateTimePickerFormat.Long;
                    // Clears any pattern left by an earlier time or date-time mode.
                    _DateTimePicker.CustomFormat = null;
                    _DateTimePicker.ShowUpDown = false;

                    _ConvertToUTC = (_Mode == Modes.Date);
                    break;

                case Modes.Time:
                case Modes.TimeUTC:
                    _DateTimePicker.Format = DateTimePickerFormat.Custom;
                    // Shows 24-hour hours and minutes with up-down arrows instead of a calendar.
                    _DateTimePicker.CustomFormat = "H:mm";
                    _DateTimePicker.ShowUpDown = true;

                    _ConvertToUTC = (_Mode == Modes.Time);
                    break;


                case Modes.DateTime:
                case Modes.DateTimeUTC:
                    _DateTimePicker.Format = DateTimePickerFormat.Custom;
                    _DateTimePicker.ShowUpDown = true;

                    _ConvertToUTC = (_Mode == Modes.DateTime);

                    // The current culture's full pattern is read only here, so a later culture
                    // change takes effect only when the mode is applied again.
                    string pattern = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
                    _DateTimePicker.CustomFormat = pattern;
                    break;

                default:
                    // Reached for flag values that match no case above, such as UTC alone or 0.
                    throw new InvalidOperationException();
            }

        }

        private void _DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }


        #endregion Methods 
    }
}
