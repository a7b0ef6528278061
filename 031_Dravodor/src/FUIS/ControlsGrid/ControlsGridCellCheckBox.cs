/*
 * Cell editor backed by a `CheckBox`. Until `CreateControl` runs, the value lives in `_Checked`;
 * after creation, `_ApplyValue` pushes it into the box and raises the before and after events. A
 * user toggle fires `CheckedChanged`, which goes through the base class's `ComponentValueChanged`.
 * `IsEmpty` is always false, because a checkbox always holds a value.
 */
using System;

using System.Windows.Forms;
using Dravodor.FUIS.ControlsGrid;


namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// Used grid cell like checkbox
    /// </summary>
    public class ControlsGridCellCheckBox : ControlsGridCellEditBase
    {
        /// <summary>
        /// Checkbox object.
        /// </summary>
        protected CheckBox CheckBox;

        /// <summary>
        /// Holds the value before the checkbox exists and is the target that `_ApplyValue` copies
        /// in.
        /// </summary>
        private bool _Checked;

        /// <summary>
        /// Create ControlsGridCellCheckBox object.
        /// </summary>
        public ControlsGridCellCheckBox()
        {
        }

        /// <summary>
        /// Create checkbox object.
        /// </summary>
        public override void CreateControl()
        {
            // Repeat calls keep the existing checkbox.
            if (CheckBox != null) return;
            CheckBox = new CheckBox();

            this.CheckBox.SuspendLayout();

            this.CheckBox.Location = this.DefaultLocation;
            this.CheckBox.AccessibleName = this.AccessibleName;
            this.CheckBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));

            this.CheckBox.ResumeLayout();
            this.CheckBox.CheckedChanged += new EventHandler(_CheckBox_CheckedChanged);

            // Assigning `Control` makes `ControlCreated` true in the base class.
            this.Control = CheckBox;

            // Applies any value that was set before the control existed.
            _ApplyValue();
        }

        private void _CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Fires for programmatic changes too. The base class skips it while
            // `ValueManualChaning` is set.
            this.ComponentValueChanged(CheckBox.Checked);
        }

        /// <summary>
        /// Get or set inner checkbox state.
        /// </summary>
        protected override object ValueFromComponentInCell
        {
            get
            {
                if (CheckBox == null)
                    return _Checked;
                else
                    return CheckBox.Checked;
            }
            set
            {
                // Null is treated as unchecked. Any other value must be a bool, or the cast
                // throws.
                if (value == null)
                    _Checked = false;
                else
                    _Checked = (bool)value;
                this._ApplyValue();
            }
        }

        private void _ApplyValue()
        {
            if (this.CheckBox == null) return;
            // An unchanged state raises no events.
            if (this.CheckBox.Checked == this._Checked) return;
            try
            {
                // A subscriber can cancel by throwing `SetValueCanceledException`. The box is then
                // left unchanged and no after event follows.
                this.RaiseBeforeValueChanging(this._Checked);
                this.CheckBox.Checked = this._Checked;
            }
            catch (FUIS.ControlsGrid.SetValueCanceledException)
            {
                return;
            }
            this.RaiseAfterValueChanged();
        }

        /// <summary>
        /// Indicate when object don't initialization.
        /// </summary>
        public override bool IsEmpty
        {
            get { return false; }
        }

        /// <summary>
        /// Get or set the edit mode.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                // Requires `CreateControl` to have run, since `CheckBox` is read directly.
                return !this.CheckBox.Enabled;
            }
            set
            {
                this.CheckBox.Enabled = !value;
            }
        }
        
    }
}
