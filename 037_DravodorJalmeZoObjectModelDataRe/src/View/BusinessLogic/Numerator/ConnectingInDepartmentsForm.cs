namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using DepartmentDictionary = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary;
    using RegistrationDepartment = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Department;

    /// <summary>
    /// Page of a numerator listing every department with a check box: a checked department has
    /// the numerator among its used numerators. The changes are written to the departments once
    /// the numerator itself is saved (a new numerator has no server object before). Built in code.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ConnectingInDepartmentsForm : BasePropertiesControl
    {
        /// <summary>
        /// Identity and display texts under which the host registers this form.
        /// </summary>
        public static string UniqName = typeof(ConnectingInDepartmentsForm).FullName;
        public static string FormName = Resources.ConnectingInDepartmentsFormName;
        public static string Description = Resources.ConnectingInDepartmentsFormDescription;

        private readonly CheckedListBox _DepartmentsList;
        private OID[] _Departments = new OID[0];
        private bool[] _Connected = new bool[0];
        private bool[] _Checked = new bool[0];
        private bool _Loading;

        public ConnectingInDepartmentsForm()
        {
            _DepartmentsList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
            _DepartmentsList.ItemCheck += _DepartmentsList_ItemCheck;
            Controls.Add(_DepartmentsList);
        }

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            _Loading = true;
            try
            {
                var dataManager = ObjectHolder.Session.ObjectDataManager;
                _Departments = dataManager.GetChildren(DepartmentDictionary.Folder.OID, DepartmentDictionary.Attributes.AllDepartments.Tag) ?? new OID[0];
                OID[] connected = IsNew ? null : dataManager.GetParents(new[] { ObjectHolder.Id },
                    new[] { RegistrationDepartment.Attributes.UsedNumerators.Tag }, default(TableRestriction), true, false);
                string[] names = _Departments.Length == 0 ? new string[0] : ObjectHolder.Session.GetObjectsDisplayNames(_Departments);

                _Connected = new bool[_Departments.Length];
                _DepartmentsList.Items.Clear();
                for (int i = 0; i < _Departments.Length; i++)
                {
                    OID department = _Departments[i];
                    _Connected[i] = connected != null && Array.Exists(connected, parent => parent.IsEquals(department));
                    _DepartmentsList.Items.Add(names[i], _Connected[i]);
                }
                _Checked = (bool[])_Connected.Clone();
            }
            finally
            {
                _Loading = false;
            }
        }

        private void _DepartmentsList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_Loading)
                return;
            _Checked[e.Index] = e.NewValue == CheckState.Checked;
            RaiseDirtyChanged(EventArgs.Empty);
        }

        public override bool Dirty
        {
            get
            {
                for (int i = 0; i < _Checked.Length; i++)
                    if (_Checked[i] != _Connected[i])
                        return true;
                return base.Dirty;
            }
        }

        /// <summary>
        /// Adds the numerator to the used numerators of each newly checked department and removes
        /// it from each unchecked one. A department that cannot be saved is reported and stays
        /// marked as changed; the others are still written.
        /// </summary>
        public override void SaveCompleted()
        {
            for (int i = 0; i < _Departments.Length; i++)
            {
                if (_Checked[i] == _Connected[i])
                    continue;
                try
                {
                    using (IObjectHolder department = ObjectHolder.Session.OpenObject(_Departments[i]))
                    {
                        if (_Checked[i])
                            department.AddObjects(RegistrationDepartment.Attributes.UsedNumerators.Tag, ObjectHolder.Id);
                        else
                            department.RemoveObjects(RegistrationDepartment.Attributes.UsedNumerators.Tag, ObjectHolder.Id);
                        department.SaveChanges();
                    }
                    _Connected[i] = _Checked[i];
                }
                catch (Exception ex)
                {
                    ShowException(new ApplicationException(Resources.ConnectInDepartmentsErrorText, ex));
                }
            }
            base.SaveCompleted();
        }
    }
}
