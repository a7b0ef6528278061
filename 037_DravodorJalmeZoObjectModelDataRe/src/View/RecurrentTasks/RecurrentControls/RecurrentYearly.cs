/*
 * A user control for picking the day and month of a yearly recurrence from two drop-down lists:
 * localized month names from the current culture, and the numbers 1 to 31. Both properties are
 * 1-based views of the 0-based selected indexes, and out-of-range input falls back to the first
 * entry. InitData records the loaded values, Dirty compares them with the current selection, and
 * changes in either list are relayed through ValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls {
    public partial class RecurrentYearly : UserControl {
        private int _Day;
        private int _Month;

        public RecurrentYearly() {
            InitializeComponent();
            string[] monthNames = new string[12];
            for(int mn = 0; mn < monthNames.Length; mn++) {
                monthNames[mn] =
                    System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(mn + 1);
            }
            this._ComboBox_Month.Items.AddRange(monthNames);
            this._ComboBox_Month.SelectedIndex = 0;
            // The day list is fixed at 31 entries whatever month is chosen.
            for(int i = 1; i < 32; i++) {
                this._ComboBox_Day.Items.Add(i);
            }
            this._ComboBox_Day.SelectedIndex = 0;
        }

        public void InitData(int day, int month) {
            this._Day = day;
            // The raw arguments are kept, so out-of-range input makes Dirty true at once: day 0
            // shows as 1, and 0 != 1.
            this.Day = this._Day;
            this._Month = month;
            this.Month = this._Month;
        }

        public bool Dirty {
            get { return (this._Day != this.Day) || (this._Month != this.Month); }
        }

        public int Day {
            get { return this._ComboBox_Day.SelectedIndex + 1; }
            set {
                if(0 < value && value <= 31) {
                    this._ComboBox_Day.SelectedIndex = value - 1;
                } else {
                    this._ComboBox_Day.SelectedIndex = 0;
                }
            }
        }

        public int Month {
            get { return this._ComboBox_Month.SelectedIndex + 1; }
            set {
                if(0 < value && value <= 12) {
                    this._ComboBox_Month.SelectedIndex = value - 1;
                } else {
                    this._ComboBox_Month.SelectedIndex = 0;
                }
            }
        }

        private void _ComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            if(this.ValueChanged != null) {
                this.ValueChanged(this, e);
            }
        }

        public event EventHandler ValueChanged;
    }
}
