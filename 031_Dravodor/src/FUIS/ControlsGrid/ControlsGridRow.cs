using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.FUIS.ControlsGrid.Interface;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// One row of a ControlsGrid: a label in the left panel, an editor in the right panel and, in
    /// grid design mode, the show/hide button of the field at the right edge.
    /// </summary>
    public class ControlsGridRow : IControlsGridRow
    {
        private const int DesignEditorMargin = 2;

        private readonly ControlsGridRowCollection _Collection;
        private readonly ControlsGridCellDesignEditor _DesignEditor;
        private IControlsGridCellLabel _Label;
        private IControlsGridCellEdit _Edit;
        private bool _Visible = true;
        private bool _Hidden;
        private bool _ReadOnly;
        private bool _GridReadOnly;
        private int _DisplayIndex;
        private int _Height;
        private bool _ControlCreated;

        internal ControlsGridRow(ControlsGridRowCollection collection, IControlsGridCellLabel label, IControlsGridCellEdit edit, int displayIndex)
        {
            _Collection = collection;
            _Label = label;
            _DisplayIndex = displayIndex;
            _DesignEditor = new ControlsGridCellDesignEditor(this);
            _DesignEditor.RowVisible = true;
            _DesignEditor.OnRowVisibleChanged += new EventHandler(_DesignEditor_OnRowVisibleChanged);
            Edit = edit;
        }

        /// <summary>
        /// The grid that holds the row.
        /// </summary>
        public ControlsGrid ControlsGrid
        {
            get { return _Collection.ControlsGrid; }
        }

        public IControlsGridCellLabel Label
        {
            get { return _Label; }
            set { _Label = value; }
        }

        public IControlsGridCellEdit Edit
        {
            get { return _Edit; }
            set
            {
                if (_Edit != null)
                {
                    _Edit.BeforeValueChanging -= new CancelEventValueHandler(_Edit_BeforeValueChanging);
                    _Edit.AfterValueChanged -= new EventHandler(_Edit_AfterValueChanged);
                }
                _Edit = value;
                if (_Edit != null)
                {
                    _Edit.BeforeValueChanging += new CancelEventValueHandler(_Edit_BeforeValueChanging);
                    _Edit.AfterValueChanged += new EventHandler(_Edit_AfterValueChanged);
                }
            }
        }

        public object Value
        {
            get { return _Edit == null ? null : _Edit.Value; }
            set { _Edit.Value = value; }
        }

        public object Tag { get; set; }

        public int Index
        {
            get { return _Collection.IndexOf(this); }
        }

        /// <summary>
        /// Order wanted by the owner; rows are laid out by ascending DisplayIndex, rows with equal
        /// values in collection order.
        /// </summary>
        public int DisplayIndex
        {
            get { return _DisplayIndex; }
            set
            {
                if (_DisplayIndex == value)
                    return;
                _DisplayIndex = value;
                _Collection.ControlsGridViewSite.AfterRowDisplayIndexChanged(this, value);
                ControlsGrid.RepositionRows();
            }
        }

        /// <summary>
        /// Position given by the last layout, counted over the rows that are laid out.
        /// </summary>
        internal int InternalDisplayIndex { get; set; }

        internal void SetDisplayIndexSilently(int displayIndex)
        {
            _DisplayIndex = displayIndex;
        }

        /// <summary>
        /// Shown in normal mode. In grid design mode a row that is not visible is still shown, with
        /// its button in the "hidden" state, so the user can show it again.
        /// </summary>
        public bool Visible
        {
            get { return _Visible; }
            set
            {
                if (_Visible == value)
                    return;
                _Visible = value;
                if (_Visible && !ControlCreated)
                    CreateControl();
                _DesignEditor.RowVisible = value;
                ApplyVisibility();
                _Collection.ChangeVisible(this);
            }
        }

        /// <summary>
        /// Never shown, not even in grid design mode.
        /// </summary>
        public bool Hidden
        {
            get { return _Hidden; }
            set
            {
                if (_Hidden == value)
                    return;
                _Hidden = value;
                ApplyVisibility();
                ControlsGrid.RepositionRows();
            }
        }

        /// <summary>
        /// Rows left out of the layout altogether: hidden ones and those lacking a cell.
        /// </summary>
        internal bool HiddenEx
        {
            get { return _Hidden || _Label == null || _Edit == null; }
        }

        /// <summary>
        /// A required field cannot be hidden from the design mode button.
        /// </summary>
        public bool ValueRequired
        {
            get { return _DesignEditor.ValueRequired; }
            set { _DesignEditor.ValueRequired = value; }
        }

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                _ApplyReadOnly();
            }
        }

        /// <summary>
        /// Read-only state of the whole grid; the cells are read-only when the row or the grid is.
        /// </summary>
        internal bool GridReadOnly
        {
            get { return _GridReadOnly; }
            set
            {
                _GridReadOnly = value;
                _ApplyReadOnly();
            }
        }

        /// <summary>
        /// Height of the row: the tallest of its cells. Setting it sets the editor's height.
        /// </summary>
        public int Height
        {
            get
            {
                int height = _Height;
                if (_Label != null && _Label.ControlCreated)
                    height = Math.Max(height, _Label.DefaultLocation.Y + _Label.Control.Height);
                if (_Edit != null && _Edit.ControlCreated)
                    height = Math.Max(height, _Edit.DefaultLocation.Y + _Edit.Control.Height);
                if (ControlsGrid.GridDesignMode && _DesignEditor.ControlCreated)
                    height = Math.Max(height, _DesignEditor.Control.Height);
                return height;
            }
            set
            {
                _Height = value;
                if (_Edit != null && _Edit.ControlCreated)
                    _Edit.Control.Height = value;
                ControlsGrid.RepositionRows();
            }
        }

        public bool ControlCreated
        {
            get { return _ControlCreated; }
        }

        public event EventHandler OnControlCreated;

        /// <summary>
        /// Creates the cells' controls; the grid puts them into its panels on its next layout.
        /// </summary>
        public void CreateControl()
        {
            if (_ControlCreated || HiddenEx)
                return;
            _Label.CreateControl();
            _Edit.CreateControl();
            _DesignEditor.CreateControl();
            if (_Height > 0)
                _Edit.Control.Height = _Height;
            _ControlCreated = true;
            _ApplyReadOnly();
            ApplyVisibility();
            if (OnControlCreated != null)
                OnControlCreated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Puts the created controls into the grid's panels, once.
        /// </summary>
        internal void AddControlsToGrid()
        {
            if (!_ControlCreated)
                return;
            SplitContainer container = ControlsGrid._SplitContainer;
            if (_Label.Control.Parent == null)
                container.Panel1.Controls.Add(_Label.Control);
            if (_Edit.Control.Parent == null)
                container.Panel2.Controls.Add(_Edit.Control);
            if (_DesignEditor.Control.Parent == null)
                container.Panel2.Controls.Add(_DesignEditor.Control);
        }

        /// <summary>
        /// Takes the row's controls out of the grid when the row is removed.
        /// </summary>
        internal void RemoveControlsFromGrid()
        {
            if (!_ControlCreated)
                return;
            _RemoveFromParent(_Label.Control);
            _RemoveFromParent(_Edit.Control);
            _RemoveFromParent(_DesignEditor.Control);
        }

        private static void _RemoveFromParent(Control control)
        {
            if (control != null && control.Parent != null)
                control.Parent.Controls.Remove(control);
        }

        internal void ApplyVisibility()
        {
            if (!_ControlCreated)
                return;
            bool designMode = ControlsGrid.GridDesignMode;
            bool shown = !HiddenEx && (_Visible || designMode);
            _Label.Control.Visible = shown;
            _Edit.Control.Visible = shown;
            _DesignEditor.Visible = shown && designMode;
        }

        /// <summary>
        /// Places the row at the given top inside the panels; width is the editor panel's width.
        /// </summary>
        internal void SetRowYPosition(int y, int width)
        {
            Point labelLocation = _Label.DefaultLocation;
            _Label.Control.Location = new Point(labelLocation.X, y + labelLocation.Y);
            _Label.Control.Width = Math.Max(0, ControlsGrid._SplitContainer.Panel1.Width - labelLocation.X - _Label.Control.Margin.Right);

            int right = width;
            if (ControlsGrid.GridDesignMode)
            {
                right -= _DesignEditor.Control.Width + DesignEditorMargin;
                _DesignEditor.Control.Location = new Point(right + DesignEditorMargin, y);
            }
            Point editLocation = _Edit.DefaultLocation;
            _Edit.Control.Location = new Point(editLocation.X, y + editLocation.Y);
            _Edit.Control.Width = Math.Max(0, right - editLocation.X - _Edit.Control.Margin.Right);
        }

        private void _ApplyReadOnly()
        {
            if (!_ControlCreated)
                return;
            bool readOnly = _ReadOnly || _GridReadOnly;
            _Edit.ReadOnly = readOnly;
            _Label.ReadOnly = readOnly;
        }

        private void _DesignEditor_OnRowVisibleChanged(object sender, EventArgs e)
        {
            Visible = _DesignEditor.RowVisible;
        }

        private void _Edit_BeforeValueChanging(object sender, CancelEventValueArgs e)
        {
            IControlsGridDataSite dataSite = ControlsGrid.ControlsGridDataSite;
            if (dataSite == null)
                return;
            bool cancel;
            dataSite.BeforeValueChanging(this, e.Value, out cancel);
            if (cancel)
                e.Cancel = true;
        }

        private void _Edit_AfterValueChanged(object sender, EventArgs e)
        {
            IControlsGridDataSite dataSite = ControlsGrid.ControlsGridDataSite;
            if (dataSite != null)
                dataSite.AfterValueChanged(this);
        }

        public override string ToString()
        {
            return _Label == null ? base.ToString() : _Label.Text;
        }
    }
}
