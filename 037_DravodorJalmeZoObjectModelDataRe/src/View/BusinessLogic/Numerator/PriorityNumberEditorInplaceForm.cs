/*
 * Edits a reserved number's Number and Used attributes in a properties control. On activation an
 * existing object copies its stored number and Used flag into the text box and checkbox and leaves
 * the number read-only. A new object keeps the box editable and subscribes handlers that admit
 * only digit keys and report each parsed value through ProcessValueChanged. SaveCompleted
 * recomputes the read-only state from IsNew, and Shutdown removes the handlers.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class PriorityNumberEditorInplaceForm : BasePropertiesControl
    {
        public static string UniqName = typeof(PriorityNumberEditorInplaceForm).FullName;
        public static string FormName = Properties.Resources.PriorityNumberFormName;
        public static string Description = Properties.Resources.PriorityNumberFormDescription;
        /// <summary>
        /// Old value passed to ProcessValueChanged; it is set only for an existing object, so for a
        /// new one it keeps its default of 0.
        /// </summary>
        private int _InitialNumber;

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

		public PriorityNumberEditorInplaceForm()
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			// For an existing object each attribute is copied only if it exists, and the early
			// return skips _AdviceOnEvents, so edits are never reported.
			if (!ObjectHolder.IsNew)
			{
				if (ObjectHolder[ReservedNumber.Attributes.Number.Tag].Exists)
				{
					_InitialNumber = (int)ObjectHolder[ReservedNumber.Attributes.Number.Tag].IntValue;
					_NumberTextBox.Text = _InitialNumber.ToString();
				}

				if (ObjectHolder[ReservedNumber.Attributes.Used.Tag].Exists)
				{
					_UsedCheckBox.Checked = (bool)ObjectHolder[ReservedNumber.Attributes.Used.Tag].BoolValue;
				}
				_UpdateControlState();
                return;
            }
			_UpdateControlState();
			_AdviceOnEvents();

		}

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            _UpdateControlState();
        }
		private void _UpdateControlState()
		{
			// True for an existing object and false for a new one.
			_NumberTextBox.ReadOnly = !ObjectHolder.IsNew;
        }

		private void _AdviceOnEvents()
		{
			_NumberTextBox.KeyPress += new KeyPressEventHandler(_NumberTextBox_KeyPress);
			_NumberTextBox.TextChanged += new EventHandler(_NumberTextBox_TextChanged);
        }
        
		private void _NumberTextBox_TextChanged(object sender, EventArgs e)
        {
			// Text such as "42" reports 42 against _InitialNumber, while empty text or
			// "99999999999" fails TryParse and nothing is reported.
			int newValue = -1;

            if (int.TryParse(_NumberTextBox.Text, out newValue))
                ProcessValueChanged<int>(ReservedNumber.Attributes.Number.Tag, _InitialNumber, newValue);
		}

		private void _NumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Non-digit printable keys are marked handled so they never reach the box, and control
			// keys such as Backspace still pass; pasted text skips KeyPress, which leaves TryParse
			// as the check.
			e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
		}

        public override void Shutdown()
        {
            base.Shutdown();

			// Removing a handler that was never added leaves the event unchanged, so this also
			// holds for existing objects.
			_UnadviceFromEvents();
        }

		private void _UnadviceFromEvents()
		{
			_NumberTextBox.KeyPress -= new KeyPressEventHandler(_NumberTextBox_KeyPress);
			_NumberTextBox.TextChanged -= new EventHandler(_NumberTextBox_TextChanged);
        }

    }
}
