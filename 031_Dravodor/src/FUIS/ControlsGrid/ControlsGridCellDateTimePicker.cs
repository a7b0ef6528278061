using System;
using System.Globalization;
using System.Windows.Forms;
using Dravodor.FUIS.ControlsGrid;
using Dravodor.TemplateLibrary;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// Grid cell window control for edit value date or time or date time.
    /// </summary>
    public class ControlsGridCellDateTimePicker : ControlsGridCellEditBase
    {
        /// <summary>
        /// Inner control
        /// </summary>
        protected NullableDateTimePicker DateTimePicker;

        private object _Value = null;
        private ControlsGridCellDateTimePickerFormat _Format;

        /// <summary>
        /// Create ControlsGridCellDateTimePicker object.
        /// </summary>
        public ControlsGridCellDateTimePicker()
        { }

        /// <summary>
        /// Create ControlsGridCellDateTimePicker object using define field type (time or date).
        /// </summary>
        /// <param name="format">Fild type.</param>
        public ControlsGridCellDateTimePicker(ControlsGridCellDateTimePickerFormat format)
        {
            // Before the picker exists, the format is only stored. _InitializationComponent
            // applies it.
            this.Format = format;
        }

        /// <summary>
        /// Create ControlsGridCellDateTimePicker object using define field type (time or date) and custom format.
        /// </summary>
        /// <param name="format">Fild type.</param>
        /// <param name="customFormat">Uses custom format. See <paramref name="CustomFormat"/></param>
        public ControlsGridCellDateTimePicker(ControlsGridCellDateTimePickerFormat format, string customFormat)
        {
            this.Format = format;
            this.CustomFormat = customFormat;
        }

        private void _InitializationComponent()
        {
            this.DateTimePicker = new NullableDateTimePicker();
            
            this.DateTimePicker.SuspendLayout();

            this.DateTimePicker.Location = this.DefaultLocation;
            this.DateTimePicker.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left |  AnchorStyles.Right));
            this.DateTimePicker.AccessibleName = this.AccessibleName;
            // Without a custom format, the culture's full date-time pattern is used. It shows only
            // for DateAndTime, since Date and Time switch to built-in formats.
            this.DateTimePicker.CustomFormat = string.IsNullOrEmpty(CustomFormat) ? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern : CustomFormat;

            this.DateTimePicker.ResumeLayout();
            this.DateTimePicker.ValueChanged += new EventHandler(_DateTimePicker_ValueChanged);

            // The standard picker checkbox marks whether a value is set.
            this.DateTimePicker.ShowCheckBox = true;

            // Format and value are applied only here, once the picker exists. Setting them earlier
            // only stores them.
            this._ApplyFormat(Format);
            this._ApplyValue();
        }

        private void _DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            this.ComponentValueChanged(this.DateTimePicker.Value);
        }

        /// <summary>
        /// Get or set the value.
        /// </summary>
        protected override object ValueFromComponentInCell
        {
            get
            {
                // Before creation, the stored value stands in for the picker.
                if (DateTimePicker == null) return _Value;

                // In Time mode, only hour and minute are kept. For example, 14:35:50 gives
                // CreateMinDateTime(14, 35, 0).
                if (this.Format == ControlsGridCellDateTimePickerFormat.Time && DateTimePicker.Value != null)
                {
                    DateTime dt = (DateTime)this.DateTimePicker.Value;
                    return Dravodor.TemplateLibrary.DravodorDateTime.CreateMinDateTime(dt.Hour, dt.Minute, 0);
                }
                return DateTimePicker.Value;
            }
            set
            {
                _Value = value;
                this._ApplyValue();
            }
        }

        private void _ApplyValue()
        {
            if (this.DateTimePicker == null) return;
            if (object.Equals(this.DateTimePicker.Value, _Value)) return;
            try
            {
                // Cancelling leaves the picker unchanged and raises no after event.
                RaiseBeforeValueChanging(_Value);
                DateTimePicker.Value = _Value;
            }
            catch (FUIS.ControlsGrid.SetValueCanceledException)
            {
                return;
            }
            RaiseAfterValueChanged();
        }

        /// <summary>
        /// Indicate when object don't initialization.
        /// </summary>
        public override bool IsEmpty
        {
            get { 
                // With no picker created yet, the cell counts as empty.
                if (this.DateTimePicker == null) 
                    return true;
                else
                    return this.DateTimePicker.Value == null;
            }
        }

        /// <summary>
        /// Get or set custom format of ControlsGridCellDateTimePicker.<br/>
        /// Option of formating can be <see cref="CultureInfo.DateTimeFormat()">found here</see>.
        /// </summary>
        public string CustomFormat
        {
            get { return _CustomFormat; }
            set { _CustomFormat = value; }
        }
        /// <summary>
        /// <see cref="CustomFormat"/>
        /// </summary>
        protected string _CustomFormat;

        /// <summary>
        /// Get or set field type.
        /// </summary>
        public ControlsGridCellDateTimePickerFormat Format
        {
            get { return _Format; }
            set 
            { 
                _Format = value; 
                this._ApplyFormat(value);
            }
        }

        private void _ApplyFormat(ControlsGridCellDateTimePickerFormat value)
        {
            if (this.DateTimePicker == null) return;
            // Starts from Custom so DateAndTime uses CustomFormat. Date and Time switch to
            // built-in formats only when no custom format is set. Time mode always uses the
            // up-down spinner instead of the calendar.
            this.DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePicker.ShowUpDown = value == ControlsGridCellDateTimePickerFormat.Time;

            if (string.IsNullOrEmpty(this.CustomFormat))
            {
                switch (value)
                {
                    case ControlsGridCellDateTimePickerFormat.DateAndTime:
                        break;
                    case ControlsGridCellDateTimePickerFormat.Date:
                        this.DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Long;
                        break;
                    case ControlsGridCellDateTimePickerFormat.Time:
                        this.DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
                        break;
                }
            }
        }


        /// <summary>
        /// Get or set the edit mode.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                // Requires CreateControl to have run, because DateTimePicker is null before that.
                return !this.DateTimePicker.Enabled;
            }
            set
            {
                this.DateTimePicker.Enabled = !value;
                // Unlike the checkbox cell, this raises ReadOnlyChanged.
                this.RaiseReadOnlyChanged();
            }
        }

        /// <summary>
        /// Create DateTimePicker object.
        /// </summary>
        public override void CreateControl()
        {
            if (DateTimePicker != null) return;
            _InitializationComponent();
            Control = DateTimePicker;
        }

        /// <summary>
        /// Get or set the error point.
        /// </summary>
        public override int ErrorProviderPosition
        {
            // A larger leftward offset than the base -24.
            get { return -52; }
        }

        /// <summary>
        /// Call choice interface.
        /// </summary>
        public override void ChoiceObject()
        {
            // Does nothing before the picker exists.
            if (!this.ControlCreated) return;
            // SendKeys goes to the focused control, so focus comes first. F4 opens the picker's
            // drop-down calendar.
            this.Control.Focus();
            SendKeys.Send("{F4}");
        }
    }
}
