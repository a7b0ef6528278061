using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using BLSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
    /// <summary>
    /// The list part of DepartmentControl (a list view in a control): the objects of the node chosen in the
    /// tree, one column per display attribute, filled from an object container or from the department and
    /// user infos of the users-and-departments manager. With MultiSelect the items carry check boxes and the
    /// checked items are remembered across refreshes; otherwise the selected item is the choice. Hidden users
    /// are never listed; disabled items are shown grey and cannot be chosen. A click on a column header sorts
    /// by it (departments first, then employees, then the rest).
    /// </summary>
    [ToolboxItem(false)]
    public class ContainerListView : UserControl
    {
        private const int _PT_OBJECT = 3840;

        private readonly ListView _ListView = new ListView();
        private readonly Dictionary<OID, object> _Checked = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        private readonly Dictionary<OID, object> _Hidden = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        private readonly Dictionary<OID, object> _Disabled = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        private bool _MultiSelect;
        private bool _Filling;
        private int _SortColumn = -1;
        private SortOrder _SortOrder = SortOrder.Ascending;

        public ContainerListView()
        {
            _ListView.Dock = DockStyle.Fill;
            _ListView.View = System.Windows.Forms.View.Details;
            _ListView.FullRowSelect = true;
            _ListView.HideSelection = false;
            _ListView.MultiSelect = false;
            _ListView.SmallImageList = IconManager.ImageList;
            _ListView.ItemCheck += _ListView_ItemCheck;
            _ListView.ItemChecked += _ListView_ItemChecked;
            _ListView.ItemSelectionChanged += _ListView_ItemSelectionChanged;
            _ListView.MouseDown += _ListView_MouseDown;
            _ListView.DoubleClick += _ListView_DoubleClick;
            _ListView.ColumnClick += _ListView_ColumnClick;
            Controls.Add(_ListView);
        }

        public event OnBeforeItemClickedEventHandler OnBeforeContextMenuShow;
        public event OnBeforeItemClickedEventHandler OnBeforeItemSelect;
        public event OnItemCheckedEventHandler OnItemChecked;
        public event EventHandler OnItemDoubleClicked;

        /// <summary>
        /// Several items can be chosen (with check boxes).
        /// </summary>
        [DefaultValue(false)]
        public bool MultiSelect
        {
            get { return _MultiSelect; }
            set
            {
                _MultiSelect = value;
                _ListView.CheckBoxes = value;
            }
        }

        /// <summary>
        /// Whether the owner filters the listed objects (kept for the owner; the list shows what it is given).
        /// </summary>
        [DefaultValue(false)]
        public bool Filter { get; set; }

        /// <summary>
        /// The context menu of the list.
        /// </summary>
        public override ContextMenuStrip ContextMenuStrip
        {
            get { return _ListView.ContextMenuStrip; }
            set { _ListView.ContextMenuStrip = value; }
        }

        /// <summary>
        /// The chosen items: the checked ones (also those of other nodes) or the selected one.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OID[] SelectedItems
        {
            get
            {
                if (_MultiSelect)
                    return new List<OID>(_Checked.Keys).ToArray();
                ListViewItem item = _ListView.SelectedItems.Count > 0 ? _ListView.SelectedItems[0] : null;
                return item == null ? new OID[0] : new[] { ((ListViewItemData)item.Tag).OID };
            }
            set
            {
                _Fill(_Checked, value);
                _Filling = true;
                try
                {
                    foreach (ListViewItem item in _ListView.Items)
                    {
                        bool chosen = _Checked.ContainsKey(((ListViewItemData)item.Tag).OID);
                        if (_MultiSelect)
                            item.Checked = chosen;
                        else
                            item.Selected = chosen;
                    }
                }
                finally
                {
                    _Filling = false;
                }
            }
        }

        /// <summary>
        /// Users that are never listed.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OID[] HiddenUsers
        {
            get { return new List<OID>(_Hidden.Keys).ToArray(); }
            set { _Fill(_Hidden, value); }
        }

        /// <summary>
        /// Items that are listed but cannot be chosen.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OID[] DisabledItems
        {
            get { return new List<OID>(_Disabled.Keys).ToArray(); }
            set { _Fill(_Disabled, value); }
        }

        /// <summary>
        /// Lists the objects of the container; the cells show the row object's attributes whose display
        /// names are the column names. A null container empties the list.
        /// </summary>
        public void Refresh(IObjectContainer container, string[] columnNames)
        {
            var rows = new List<ListViewItem>();
            if (container != null)
            {
                container.Position = 0;
                IObjectHolder[] holders = container.QueryObjects(container.Count, false) ?? new IObjectHolder[0];
                foreach (IObjectHolder holder in holders)
                {
                    if (holder == null)
                        continue;
                    var cells = new string[columnNames.Length];
                    for (int i = 0; i < columnNames.Length; i++)
                        cells[i] = _CellText(holder, columnNames[i]);
                    if (columnNames.Length == 0)
                        cells = new[] { holder.DisplayName };
                    rows.Add(_CreateItem(holder.Session, holder.Id, holder.Category.Id, cells, true));
                }
            }
            _Show(columnNames, rows);
        }

        /// <summary>
        /// Lists the sub-departments and the users of the department. With groupUsers set only the users
        /// in it are listed.
        /// </summary>
        public void RefreshByDeparmentInfos(IJalmeZoSession session, DeparmentInfo departmentInfo, Dictionary<OID, object> groupUsers, string[] columnNames)
        {
            var rows = new List<ListViewItem>();
            if (departmentInfo.Departments != null)
            {
                foreach (DeparmentInfo department in departmentInfo.Departments)
                {
                    var cells = new string[Math.Max(1, columnNames.Length)];
                    cells[0] = department.Name;
                    rows.Add(_CreateItem(session, department.DeparmentOID, department.CategoryID, cells, true));
                }
            }
            _AddUsers(session, departmentInfo.Users, groupUsers, columnNames, rows);
            _Show(columnNames, rows);
        }

        /// <summary>
        /// Lists the users found by a search. With groupUsers set only the users in it are listed.
        /// </summary>
        public void RefreshByUserInfos(IJalmeZoSession session, UserInfo[] userInfos, Dictionary<OID, object> groupUsers, string[] columnNames)
        {
            var rows = new List<ListViewItem>();
            _AddUsers(session, userInfos, groupUsers, columnNames, rows);
            _Show(columnNames, rows);
        }

        /// <summary>
        /// Takes the item off the chosen ones.
        /// </summary>
        public void UncheckItem(OID oid)
        {
            _Checked.Remove(oid);
            _Filling = true;
            try
            {
                foreach (ListViewItem item in _ListView.Items)
                {
                    if (DS.OIDExtensions.IsEquals(((ListViewItemData)item.Tag).OID, oid))
                        item.Checked = false;
                }
            }
            finally
            {
                _Filling = false;
            }
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            return _ListView.PreProcessMessage(ref msg);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _ListView.Focus();
        }

        private void _AddUsers(IJalmeZoSession session, UserInfo[] users, Dictionary<OID, object> groupUsers, string[] columnNames, List<ListViewItem> rows)
        {
            if (users == null)
                return;
            // The columns are display names of employee attributes; each is matched to the info field of
            // the attribute that bears it.
            ICategoryDescriptionHolder employee = session.CategoriesManager.GetCategories(new[] { BLSchema.Employee.Category.OID })[0];
            var fields = new string[columnNames.Length];
            for (int i = 0; i < columnNames.Length; i++)
                fields[i] = _FieldOf(employee, columnNames[i]);

            foreach (UserInfo user in users)
            {
                if (user == null || (groupUsers != null && !groupUsers.ContainsKey(user.UserOID)))
                    continue;
                var cells = new string[Math.Max(1, columnNames.Length)];
                cells[0] = user.Name;
                for (int i = 0; i < fields.Length; i++)
                {
                    if (fields[i] == "Position") cells[i] = user.PositionName;
                    else if (fields[i] == "Department") cells[i] = user.UserDepartmentName;
                    else if (fields[i] == "Description") cells[i] = user.Description;
                    else if (fields[i] == "Display name") cells[i] = user.Name;
                }
                rows.Add(_CreateItem(session, user.UserOID, user.CategoryID, cells, user.UserOnline));
            }
        }

        private static string _FieldOf(ICategoryDescriptionHolder employee, string columnName)
        {
            foreach (string field in new[] { "Display name", "Position", "Department", "Description" })
            {
                IAttributeDescriptionHolder attribute = employee == null ? null : employee[field];
                if (attribute != null && attribute.DisplayName == columnName)
                    return field;
            }
            return null;
        }

        private static string _CellText(IObjectHolder holder, string columnName)
        {
            foreach (IAttributeDescriptionHolder attribute in holder.Category.Attributes)
            {
                if (attribute.DisplayName != columnName)
                    continue;
                IObjectPropertyHolder property = holder[attribute.Tag];
                if (property == null || !property.Exists)
                    return string.Empty;
                if (property.Tag.Type == _PT_OBJECT)
                    return holder.Session.GetObjectsDisplayNames(new[] { property.OID })[0];
                return property.Value == null ? string.Empty : property.Value.ToString();
            }
            return string.Empty;
        }

        private ListViewItem _CreateItem(IJalmeZoSession session, OID oid, OID categoryOID, string[] cells, bool active)
        {
            var item = new ListViewItem(cells[0] ?? string.Empty);
            for (int i = 1; i < cells.Length; i++)
                item.SubItems.Add(cells[i] ?? string.Empty);
            item.Tag = new ListViewItemData(oid, categoryOID);
            item.ImageIndex = IconManager.GetIconIndex(session, categoryOID);
            if (!active || _Disabled.ContainsKey(oid))
                item.ForeColor = SystemColors.GrayText;
            item.Checked = _MultiSelect && _Checked.ContainsKey(oid);
            return item;
        }

        private void _Show(string[] columnNames, List<ListViewItem> rows)
        {
            _Filling = true;
            _ListView.BeginUpdate();
            try
            {
                _ListView.ListViewItemSorter = null;
                _ListView.Items.Clear();
                _ListView.Columns.Clear();
                foreach (string name in columnNames)
                    _ListView.Columns.Add(name, -2);
                foreach (ListViewItem row in rows)
                {
                    if (!_Hidden.ContainsKey(((ListViewItemData)row.Tag).OID))
                        _ListView.Items.Add(row);
                }
                if (columnNames.Length > 0)
                    _ListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                if (_SortColumn >= 0 && _SortColumn < columnNames.Length)
                    _ListView.ListViewItemSorter = new ContainerListViewItemComparer(_SortColumn, _SortOrder);
            }
            finally
            {
                _ListView.EndUpdate();
                _Filling = false;
            }
        }

        private static void _Fill(Dictionary<OID, object> set, OID[] oids)
        {
            set.Clear();
            if (oids == null)
                return;
            foreach (OID oid in oids)
                set[oid] = null;
        }

        private bool _IsDisabled(ListViewItem item)
        {
            return _Disabled.ContainsKey(((ListViewItemData)item.Tag).OID);
        }

        private void _ListView_ItemCheck(object sender, ItemCheckEventArgs ice)
        {
            if (!_Filling && ice.NewValue == CheckState.Checked && _IsDisabled(_ListView.Items[ice.Index]))
                ice.NewValue = ice.CurrentValue;
        }

        private void _ListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_Filling)
                return;
            OID oid = ((ListViewItemData)e.Item.Tag).OID;
            if (e.Item.Checked)
                _Checked[oid] = null;
            else
                _Checked.Remove(oid);
            if (OnItemChecked != null)
                OnItemChecked(oid, e.Item.Checked);
        }

        private void _ListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (_Filling || !e.IsSelected)
                return;
            if (_IsDisabled(e.Item))
            {
                e.Item.Selected = false;
                return;
            }
            if (OnBeforeItemSelect != null)
                OnBeforeItemSelect(((ListViewItemData)e.Item.Tag).OID);
        }

        private void _ListView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || OnBeforeContextMenuShow == null)
                return;
            ListViewItem item = _ListView.GetItemAt(e.X, e.Y);
            OnBeforeContextMenuShow(item == null ? default(OID) : ((ListViewItemData)item.Tag).OID);
        }

        private void _ListView_DoubleClick(object sender, EventArgs e)
        {
            if (OnItemDoubleClicked != null)
                OnItemDoubleClicked(this, e);
        }

        private void _ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            _SortOrder = (_SortColumn == e.Column && _SortOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            _SortColumn = e.Column;
            _ListView.ListViewItemSorter = new ContainerListViewItemComparer(_SortColumn, _SortOrder);
        }
    }
}
