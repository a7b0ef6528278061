/*
 * A user control for picking one weekday of a weekly recurrence, shown as localized day names from
 * the current culture in a drop-down list. The list runs from Monday at index 0 to Sunday at index
 * 6, unlike the DayOfWeek enum where Sunday is 0. For that reason the DayOfWeek property maps
 * between the two by hand in both directions. InitData records the loaded day in a field and
 * selects it, and Dirty compares that field with the current selection. Every selection change is
 * passed on through ValueChanged.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls {
    public partial class RecurrentWeekly : UserControl {
        /// <summary>
        /// Holds the day from the last InitData call, or Monday from the constructor; Dirty
        /// measures change against it.
        /// </summary>
        private DayOfWeek _DayOfWeek;

        public RecurrentWeekly() {
            InitializeComponent();
            this._ComboBox_DayOfWeek.Items.Clear();
            this._ComboBox_DayOfWeek.Items.Add(
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(DayOfWeek.Monday));
            this._ComboBox_DayOfWeek.Items.Add(
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(DayOfWeek.Tuesday));
            this._ComboBox_DayOfWeek.Items.Add(
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(DayOfWeek.Wednesday));
            this._ComboBox_DayOfWeek.Items.Add(
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(DayOfWeek.Thursday));
            this._ComboBox_DayOfWeek.Items.Add(
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(DayOfWeek.Friday));
            this._ComboBox_DayOfWeek.Items.Add(
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(DayOfWeek.Saturday));
            this._ComboBox_DayOfWeek.Items.Add(
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(DayOfWeek.Sunday));
            // Index 0 is Monday, matching the field set next, so a fresh control is not Dirty.
            // ValueChanged cannot have subscribers yet, so this selection raises nothing outside
            // the control.
            this._ComboBox_DayOfWeek.SelectedIndex = 0;
            this._DayOfWeek = DayOfWeek.Monday;
        }

        public void InitData(DayOfWeek dayOfWeek) {
            this._DayOfWeek = dayOfWeek;
            // Setting the property raises ValueChanged when the index actually changes. Afterwards
            // Dirty is false for any of the seven defined DayOfWeek values.
            this.DayOfWeek = this._DayOfWeek;
        }

        public bool Dirty {
            get { return this._DayOfWeek != this.DayOfWeek; }
        }

        public DayOfWeek DayOfWeek {
            get {
                // Monday is also the result for index 0 and for no selection (index -1).
                DayOfWeek result = DayOfWeek.Monday;
                if(this._ComboBox_DayOfWeek.SelectedIndex == 1) {
                    result = DayOfWeek.Tuesday;
                } else if(this._ComboBox_DayOfWeek.SelectedIndex == 2) {
                    result = DayOfWeek.Wednesday;
                } else if(this._ComboBox_DayOfWeek.SelectedIndex == 3) {
                    result = DayOfWeek.Thursday;
                } else if(this._ComboBox_DayOfWeek.SelectedIndex == 4) {
                    result = DayOfWeek.Friday;
                } else if(this._ComboBox_DayOfWeek.SelectedIndex == 5) {
                    result = DayOfWeek.Saturday;
                } else if(this._ComboBox_DayOfWeek.SelectedIndex == 6) {
                    result = DayOfWeek.Sunday;
                }
                return result;
            }
            set {
                // Values outside the seven enum members match no case and leave the selection as
                // it was.
                switch(value) {
                    case DayOfWeek.Monday:
                        this._ComboBox_DayOfWeek.SelectedIndex = 0;
                        break;
                    case DayOfWeek.Tuesday:
                        this._ComboBox_DayOfWeek.SelectedIndex = 1;
                        break;
                    case DayOfWeek.Wednesday:
                        this._ComboBox_DayOfWeek.SelectedIndex = 2;
                        break;
                    case DayOfWeek.Thursday:
                        this._ComboBox_DayOfWeek.SelectedIndex = 3;
                        break;
                    case DayOfWeek.Friday:
                        this._ComboBox_DayOfWeek.SelectedIndex = 4;
                        break;
                    case DayOfWeek.Saturday:
                        this._ComboBox_DayOfWeek.SelectedIndex = 5;
                        break;
                    case DayOfWeek.Sunday:
                        this._ComboBox_DayOfWeek.SelectedIndex = 6;
                        break;
                }
            }
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// Relays the combo box event with this control as sender, keeping the original event
        /// arguments.
        /// </summary>
        private void _ComboBox_DayOfWeek_SelectedIndexChanged(object sender, EventArgs e) {
            if(this.ValueChanged != null) {
                this.ValueChanged(this, e);
            }
        }

    }
}
