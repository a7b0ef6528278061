namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using OID = DS.OID;

    /// <summary>
    /// Dialog that moves employees of a department to another department: the employees of the
    /// department are listed (several may be selected), the target department is chosen with the
    /// department selection dialog. OK returns <see cref="SelectedEmployees"/> and
    /// <see cref="SelectedDepartment"/>; the caller writes the new department to the employees.
    /// Built in code (no designer).
    /// </summary>
    public class MoveActorToAnotherDepartment : Form
    {
        private readonly IObjectHolder _Department;
        private readonly IFormManager _FormManager;
        private readonly DepartmentActorsList _ActorsList;
        private readonly Label _TargetLabel;
        private readonly Button _ChooseDepartmentButton;
        private readonly Button _OkButton;
        private readonly Button _CancelButton;
        private OID _SelectedDepartment = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        private bool _Loaded;

        public MoveActorToAnotherDepartment(IObjectHolder department, IFormManager formManager)
        {
            _Department = department;
            _FormManager = formManager;

            Text = BusinessLogic.Resource.ActionMoveUserToAnotherDep;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(520, 420);
            MinimumSize = new Size(360, 300);

            var employeesLabel = new Label { Text = BusinessLogic.Resource.EmployeesText, Dock = DockStyle.Top, Height = 22, Padding = new Padding(6, 6, 6, 0) };

            _ActorsList = new DepartmentActorsList { Dock = DockStyle.Fill };
            _ActorsList.SelectionChanged += (s, e) => _UpdateOkButton();

            _TargetLabel = new Label { Text = BusinessLogic.Resource.MoveActorNoDepartmentText, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
            _ChooseDepartmentButton = new Button { Text = BusinessLogic.Resource.MoveActorChooseDepartmentText, Dock = DockStyle.Right, Width = 110 };
            _ChooseDepartmentButton.Click += _ChooseDepartmentButton_Click;
            var targetPanel = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(6, 3, 6, 3) };
            targetPanel.Controls.Add(_TargetLabel);
            targetPanel.Controls.Add(_ChooseDepartmentButton);

            _OkButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(80, 24), Enabled = false };
            _CancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(80, 24) };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            buttons.Controls.Add(_CancelButton);
            buttons.Controls.Add(_OkButton);

            var listPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(6, 0, 6, 0) };
            listPanel.Controls.Add(_ActorsList);

            Controls.Add(listPanel);
            Controls.Add(targetPanel);
            Controls.Add(buttons);
            Controls.Add(employeesLabel);

            AcceptButton = _OkButton;
            CancelButton = _CancelButton;
        }

        /// <summary>
        /// The department the employees are moved to (unspecified until one is chosen).
        /// </summary>
        public OID SelectedDepartment
        {
            get { return _SelectedDepartment; }
        }

        /// <summary>
        /// The employees selected in the list.
        /// </summary>
        public OID[] SelectedEmployees
        {
            get { return SelectionProviderHelper.GetSelectedOIDs(_ActorsList.SelectionProvider).ToArray(); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_Loaded || _Department == null)
                return;
            _Loaded = true;
            using (new FUIS.SystemWaitCursor())
            {
                _ActorsList.SelectionProvider.SelectionMode = SelectionModeEnum.MultiSelect;
                _ActorsList.DepartmentObject = _Department;
                _ActorsList.Load(_Department.Session);
            }
            _UpdateOkButton();
        }

        private void _ChooseDepartmentButton_Click(object sender, EventArgs e)
        {
            ISelectDepartmentDialog dialog = new ViewSite().CreateSelectDepartmentDialog(_Department.Session);
            try
            {
                dialog.Text = BusinessLogic.Resource.ActionMoveUserToAnotherDep;
                dialog.Form.StartPosition = FormStartPosition.CenterParent;
                dialog.ButtonCreateNew.Enabled = false;
                if (dialog.ShowModal(this) != DialogResult.OK || dialog.SelectedDepartment == null)
                    return;
                IObjectHolder department = dialog.SelectedDepartment;
                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(department.Id, _Department.Id))
                {
                    MessageBox.Show(this, BusinessLogic.Resource.MoveActorSameDepartmentText, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                _SelectedDepartment = department.Id;
                _TargetLabel.Text = string.Format(BusinessLogic.Resource.MoveActorTargetDepartmentText, department.DisplayName);
            }
            finally
            {
                dialog.Shutdown();
            }
            _UpdateOkButton();
        }

        private void _UpdateOkButton()
        {
            _OkButton.Enabled = !Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_SelectedDepartment)
                && _ActorsList.SelectionProvider.GetSelectedRowCount() > 0;
        }
    }
}
