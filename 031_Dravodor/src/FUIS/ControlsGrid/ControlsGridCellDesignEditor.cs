/*
 * Design-mode companion for one grid row: a 24-pixel-wide panel holding a flat eye button. A click
 * toggles `RowVisible` unless the value is required, refreshes the icon and tooltip, marks the
 * grid's settings dirty and raises `OnRowVisibleChanged`. Values set before `CreateControl` are
 * kept in fields and applied when the panel is built. `Tag`, `DefaultLocation` and `ReadOnly`
 * throw `NotSupportedException`.
 */
using System;
using Dravodor.FUIS.ControlsGrid.Interface;
using System.Windows.Forms;
using Dravodor.FUIS.Properties;
using Dravodor.FUIS.ControlsGrid;
using System.Drawing;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// The internal editor visible field in grid From, used in designer mode. 
    /// </summary>
    public class ControlsGridCellDesignEditor : Interface.IControlsGridCellDesignEditor
    {
        /// <summary>
        /// Owning row, used to reach the grid and mark its settings dirty.
        /// </summary>
        private ControlsGridRow _ControlsGridRow;
        private bool _RowVisible;
        private bool _Visible;
        private Panel _PanelControl;
        private Button _ButtonShow;
        private ToolTip _ToolTip;

        public ControlsGridCellDesignEditor(ControlsGridRow controlsGridRow)
        {
            this._ControlsGridRow = controlsGridRow;
        }

        public bool RowVisible
        {
            get { return _RowVisible; }
            set 
            { 
                _RowVisible = value;
                // After creation, any set, including one from code, marks the grid's settings
                // dirty.
                this._RefreshRowVisibleButton();
            }
        }

        private void _RefreshRowVisibleButton()
        {
            // Before the panel exists there is nothing to refresh, and the dirty flag is left
            // alone.
            if (!this.ControlCreated) return;

            // Priority: required shows the gray eye, otherwise the eye or eye-off icon depending
            // on `RowVisible`.
            this._ButtonShow.Image = this.ValueRequired ? Resources.eye_gray : (this.RowVisible ? Resources.eye : Resources.eye_off);
            _ToolTip.SetToolTip(_ButtonShow, this.ValueRequired ? Resources.RequiredField : (this.RowVisible ? Resources.VisibleField : Resources.HiddenField));
            _ControlsGridRow.ControlsGrid.FieldsSettingsDirty = true;
        }

        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                // Before creation the value is only stored, then applied in `CreateControl`.
                if (this.ControlCreated) this._PanelControl.Visible = value;
            }
        }

        public bool Disable { get; set; }

        public bool ControlCreated { get; protected set; }

        /// <summary>
        /// Builds a new panel, button and tooltip each time it is called.
        /// </summary>
        public void CreateControl()
        {
            _PanelControl = new Panel();
            _PanelControl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _PanelControl.Visible = this.Visible;
            _PanelControl.TabStop = false;

            _ButtonShow = new Button();
            _ButtonShow.FlatStyle = FlatStyle.Flat;
            _ButtonShow.FlatAppearance.BorderSize = 0;
            _ButtonShow.TabStop = false;
            _ButtonShow.Click += new EventHandler(_ButtonShow_Click);

            Size sz = _ButtonShow.Size;
            // Only the width is fixed at 24. The height keeps the Button default.
            sz.Width = 24;
            _ButtonShow.Size = sz;
            _ButtonShow.Location = new Point(0, 0);

            sz = _PanelControl.Size;

            sz.Width = 24;
            // The panel matches the button, so it is exactly 24 wide.
            sz.Height = _ButtonShow.Size.Height;

            _PanelControl.Size = sz;
            _PanelControl.Controls.Add(_ButtonShow);

            _ToolTip = new ToolTip();
            // The initial icon uses the same rule as the refresh but does not mark the grid dirty.
            _ButtonShow.Image = this.ValueRequired ? Resources.eye_gray : (this.RowVisible ? Resources.eye : Resources.eye_off);
            _ToolTip.SetToolTip(_ButtonShow, this.ValueRequired ? Resources.RequiredField : (this.RowVisible ? Resources.VisibleField : Resources.HiddenField));

            // From here on, the `RowVisible` and `ValueRequired` setters update the button.
            ControlCreated = true;
        }

        public event EventHandler OnRowVisibleChanged;
        private void _ButtonShow_Click(object sender, EventArgs e)
        {
            // Required rows cannot be hidden. The click is ignored and no event is raised.
            if (this.ValueRequired) return;

            // Going through the property refreshes the icon and the dirty flag before listeners
            // are told.
            this.RowVisible = !this.RowVisible;
            this._FireOnRowVisibleChanged();
        }

        private void _FireOnRowVisibleChanged()
        {
            if (this.OnRowVisibleChanged != null) this.OnRowVisibleChanged(this, new EventArgs());
        }

        public Control Control
        {
            // Null until `CreateControl` has run.
            get { return this._PanelControl; }
        }

        public object Tag
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Point DefaultLocation
        {
            get { throw new NotSupportedException(); }
        }

        public bool ReadOnly
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        private bool _ValueRequired;

        public bool ValueRequired
        {
            get { return _ValueRequired; }
            set 
            {
                // Switching required on or off changes the icon and tooltip at once and marks the
                // grid dirty.
                _ValueRequired = value;
                this._RefreshRowVisibleButton();
            }
        }
    }
}
