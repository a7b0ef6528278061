using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Simple
{
    /// <summary>
    /// Shows the detailed rights of one actor (ActorACLData) and lets the user change them one by one.
    /// </summary>
    [ToolboxItem(false)]
    public class PermissionControl : UserControl
    {
        private readonly CheckBox _CanRead = new CheckBox();
        private readonly CheckBox _CanCreateDocuments = new CheckBox();
        private readonly CheckBox _CanCreateFolders = new CheckBox();
        private readonly CheckBox _CanEditOwn = new CheckBox();
        private readonly CheckBox _CanEditAll = new CheckBox();
        private readonly CheckBox _Owner = new CheckBox();
        private readonly ComboBox _DeleteDocuments = new ComboBox();
        private readonly ComboBox _DeleteFolders = new ComboBox();

        private ActorACLData _ActorACLData;
        private bool _ReadOnly;
        private bool _Updating;

        /// <summary>
        /// Occurs when the user changes a right.
        /// </summary>
        public event EventHandler ValueChanged;

        public PermissionControl()
        {
            const int rowHeight = 17;
            CheckBox[] checkBoxes = { _CanRead, _CanCreateDocuments, _CanCreateFolders, _CanEditOwn, _CanEditAll, _Owner };
            string[] texts = { Resource.PermissionRead, Resource.PermissionCreateDocuments, Resource.PermissionCreateFolders,
                               Resource.PermissionEditOwn, Resource.PermissionEditAll, Resource.PermissionOwner };
            for (int i = 0; i < checkBoxes.Length; i++)
            {
                checkBoxes[i].Text = texts[i];
                checkBoxes[i].AutoSize = true;
                checkBoxes[i].Location = new System.Drawing.Point(0, i * rowHeight);
                checkBoxes[i].CheckedChanged += _Changed;
                Controls.Add(checkBoxes[i]);
            }

            _AddDeleteChooser(Resource.PermissionDeleteDocuments, _DeleteDocuments, 0);
            _AddDeleteChooser(Resource.PermissionDeleteFolders, _DeleteFolders, 2 * rowHeight + 4);

            AutoScroll = true;
        }

        private void _AddDeleteChooser(string text, ComboBox comboBox, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(150, top);
            Controls.Add(label);

            // Items are in DeleteType order, so the selected index is the DeleteType value.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Items.AddRange(new object[] { Resource.DeleteNotAllowed, Resource.DeleteOwn, Resource.DeleteAll });
            comboBox.Location = new System.Drawing.Point(150, top + 15);
            comboBox.Width = 140;
            comboBox.SelectedIndexChanged += _Changed;
            Controls.Add(comboBox);
        }

        /// <summary>
        /// Rights shown in the control. Setting it raises no ValueChanged; the value read back after a
        /// user change has Dirty set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ActorACLData ActorACLData
        {
            get { return _ActorACLData; }
            set
            {
                _ActorACLData = value;
                _Updating = true;
                try
                {
                    _CanRead.Checked = value.CanRead;
                    _CanCreateDocuments.Checked = value.CanCreateDocuments;
                    _CanCreateFolders.Checked = value.CanCreateFolders;
                    _CanEditOwn.Checked = value.CanEditOwn;
                    _CanEditAll.Checked = value.CanEditAll;
                    _Owner.Checked = value.Owner;
                    _DeleteDocuments.SelectedIndex = (int)value.DeleteDocumentsType;
                    _DeleteFolders.SelectedIndex = (int)value.DeleteFoldersType;
                }
                finally
                {
                    _Updating = false;
                }
            }
        }

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                foreach (Control control in Controls)
                {
                    if (!(control is Label))
                        control.Enabled = !value;
                }
            }
        }

        private void _Changed(object sender, EventArgs e)
        {
            if (_Updating)
                return;

            _ActorACLData.CanRead = _CanRead.Checked;
            _ActorACLData.CanCreateDocuments = _CanCreateDocuments.Checked;
            _ActorACLData.CanCreateFolders = _CanCreateFolders.Checked;
            _ActorACLData.CanEditOwn = _CanEditOwn.Checked;
            _ActorACLData.CanEditAll = _CanEditAll.Checked;
            _ActorACLData.Owner = _Owner.Checked;
            if (_DeleteDocuments.SelectedIndex >= 0)
                _ActorACLData.DeleteDocumentsType = (DeleteType)_DeleteDocuments.SelectedIndex;
            if (_DeleteFolders.SelectedIndex >= 0)
                _ActorACLData.DeleteFoldersType = (DeleteType)_DeleteFolders.SelectedIndex;
            _ActorACLData.Dirty = true;

            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }
}
