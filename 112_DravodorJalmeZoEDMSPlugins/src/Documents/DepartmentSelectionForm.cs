// No part held this dialog; written from its caller (DocumentProjectForm: reserving a registration number when the
// document's departments have several numerators): it is built with the session and the departments, shown modally,
// and gives back the chosen department as ID.
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using OID = DS.OID;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
    /// <summary>
    /// Lets the user pick one of the given departments (by display name).
    /// </summary>
    public class DepartmentSelectionForm : Form
    {
        private readonly OID[] _Departments;
        private readonly ListBox _ListBox;
        private readonly Button _ButtonOK;

        public DepartmentSelectionForm(IJalmeZoSession session, OID[] departments)
        {
            _Departments = departments;

            Text = Resources.DepartmentSelectionForm_Text;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Width = 400;
            Height = 300;

            _ListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            _ListBox.Items.AddRange(session.GetObjectsDisplayNames(departments));
            _ListBox.SelectedIndexChanged += (s, e) => _ButtonOK.Enabled = _ListBox.SelectedIndex >= 0;
            _ListBox.DoubleClick += (s, e) => { if (_ListBox.SelectedIndex >= 0) DialogResult = DialogResult.OK; };

            _ButtonOK = new Button { Text = Resources.DepartmentSelectionForm_OK, DialogResult = DialogResult.OK, Enabled = false, Dock = DockStyle.Right };
            var buttonCancel = new Button { Text = Resources.DepartmentSelectionForm_Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
            buttons.Controls.Add(_ButtonOK);
            buttons.Controls.Add(buttonCancel);

            Controls.Add(_ListBox);
            Controls.Add(buttons);
            AcceptButton = _ButtonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// The chosen department (Unspecified while none is chosen).
        /// </summary>
        public OID ID
        {
            get
            {
                return _ListBox.SelectedIndex < 0
                    ? Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified
                    : _Departments[_ListBox.SelectedIndex];
            }
        }
    }
}
