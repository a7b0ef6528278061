namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2;
    using OID = DS.OID;

    /// <summary>
    /// Selection form of the employee dictionary: the department tree with its employees
    /// (<see cref="DepartmentControl2"/>) in a selection window. The window reads the chosen
    /// employees through <see cref="ISelectionProvider"/>; a double click on an employee or the
    /// "Choose selected" action raises <see cref="SelectedObjectsChoosed"/>.
    /// Callers tune the inner control through <see cref="ActorsControl"/> (e.g. department heads
    /// pick users only) before the window is shown.
    /// </summary>
    [ToolboxItem(false)]
    public class UserDepartmentInplaceForm : BasePropertiesControl, IUserDepartmentInplaceForm, ISelectionProvider2
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static readonly string UniqueName = typeof(UserDepartmentInplaceForm).FullName;

        private readonly DepartmentControl2 _DepartmentControl;
        private OID[] _Selection = new OID[0];
        private bool _Loaded;

        public UserDepartmentInplaceForm()
        {
            _DepartmentControl = new DepartmentControl2();
            _DepartmentControl.Dock = DockStyle.Fill;
            _DepartmentControl.MultiSelect = true;
            _DepartmentControl.SelectionChanged += _DepartmentControl_SelectionChanged;
            _DepartmentControl.ItemDoubleClicked += _DepartmentControl_ItemDoubleClicked;
            Controls.Add(_DepartmentControl);
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            if (_Loaded || ObjectHolder == null)
                return;
            _Loaded = true;
            _DepartmentControl.Session = ObjectHolder.Session;
            _DepartmentControl.Refresh();
            if (_Selection.Length != 0)
                _DepartmentControl.SelectedItems = _Selection;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == UserDepartmentInplaceFormActions.ActionChooseSelectedName)
                _OnSelectedObjectsChoosed();
        }

        private void _DepartmentControl_SelectionChanged(object sender, EventArgs e)
        {
            _Selection = _DepartmentControl.SelectedItems ?? new OID[0];
        }

        private void _DepartmentControl_ItemDoubleClicked(object sender, EventArgs e)
        {
            _Selection = _DepartmentControl.SelectedItems ?? new OID[0];
            _OnSelectedObjectsChoosed();
        }

        private void _OnSelectedObjectsChoosed()
        {
            if (_Selection.Length == 0)
                return;
            CancelEventHandler handler = SelectedObjectsChoosed;
            if (handler != null)
                handler(this, new CancelEventArgs());
        }

        #region IUserDepartmentInplaceForm

        public bool DepartamentSelect
        {
            get { return _DepartmentControl.DepartamentSelect; }
            set { _DepartmentControl.DepartamentSelect = value; }
        }

        public IDepartmentControl ActorsControl
        {
            get { return _DepartmentControl; }
        }

        public bool ShowAddressBooks
        {
            set { _DepartmentControl.ShowAddressBooks = value; }
        }

        public bool AllowExtendedExecutorSelection
        {
            get { return _DepartmentControl.AllowExtendedExecutorSelection; }
            set { _DepartmentControl.AllowExtendedExecutorSelection = value; }
        }

        public bool AllowDepartmentHeadSelection
        {
            get { return _DepartmentControl.AllowDepartmentHeadSelection; }
            set { _DepartmentControl.AllowDepartmentHeadSelection = value; }
        }

        #endregion

        #region ISelectionProvider2

        public event CancelEventHandler SelectedObjectsChoosed;

        public SelectionModeEnum SelectionMode
        {
            get { return _DepartmentControl.MultiSelect ? SelectionModeEnum.MultiSelect : SelectionModeEnum.SingleSelect; }
            set { _DepartmentControl.MultiSelect = value != SelectionModeEnum.SingleSelect; }
        }

        /// <summary>
        /// Not used: the department tree decides what it lists.
        /// </summary>
        public DS.TableRestriction? ContentsRestriction { get; set; }

        public bool AreAllSelected
        {
            get { return false; }
        }

        public int GetFirstSelectedIndex()
        {
            return _Selection.Length == 0 ? -1 : 0;
        }

        public int GetSelectedRowCount()
        {
            return _Selection.Length;
        }

        public int GetNextSelectedIndex(int startIndex)
        {
            int next = startIndex + 1;
            return next < _Selection.Length ? next : -1;
        }

        public OID GetObjectOID(int selectedIndex)
        {
            return _Selection[selectedIndex];
        }

        public void SetSelection(OID[] objectOIDs)
        {
            _Selection = objectOIDs ?? new OID[0];
            if (_Loaded)
                _DepartmentControl.SelectedItems = _Selection;
        }

        /// <summary>
        /// Selecting every employee of every department is not offered by this form.
        /// </summary>
        public void SelectAll()
        {
        }

        public void ResetSelection()
        {
            _Selection = new OID[0];
            if (_Loaded)
                _DepartmentControl.SelectedItems = _Selection;
        }

        #endregion
    }
}
