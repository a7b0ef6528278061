/*
 * Dialog for choosing a new due date that is not earlier than the current moment. On load the
 * picker starts at tomorrow. Each change shows or clears an error mark, and closing with OK is
 * refused until the value is valid, at which point NewDueDate is set.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV.NPA
{
    /// <summary>
    /// Форма задания нового срока
    /// </summary>
    public partial class SetNewDueDateForm : Form
    {
        public SetNewDueDateForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Новий термін виконання
        /// </summary>
        public DateTime NewDueDate { get; private set; }

        private bool _ValidateDueDate()
        {
            // Time of day counts too: a value set to today but one hour ago fails.
            if (_DateTimePickerDueDate.Value >= DateTime.Now)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void SetNewDueDateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (!_ValidateDueDate())
                {
                    // Keeps the dialog open, and NewDueDate keeps its earlier value, which is
                    // DateTime.MinValue if it was never set.
                    e.Cancel = true;
                    return;
                }

                NewDueDate = _DateTimePickerDueDate.Value;
                return;
            }
        }

        private void _DateTimePickerDueDate_ValueChanged(object sender, EventArgs e)
        {
            // Clearing first lets a valid value remove an earlier mark.
            _ErrorProvider.SetError(_DateTimePickerDueDate, null);
            if (!_ValidateDueDate())
            {
                _ErrorProvider.SetError(_DateTimePickerDueDate, Resource.DueDateCantBeLessToday);
            }
        }

        private void SetNewDueDateForm_Load(object sender, EventArgs e)
        {
            // Tomorrow passes validation, so the dialog opens without an error.
            _DateTimePickerDueDate.Value = DateTime.Now.AddDays(1);
        }
    }
}
