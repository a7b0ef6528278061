using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Columns;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ExecutorsLabel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2
{
    /// <summary>
    /// The list part of DepartmentControl2 (a list view in a control): the users (and other addressees) of the node chosen
    /// in the tree, one column per display attribute. With MultiSelect the items carry check boxes
    /// and the checked items are remembered across refreshes; otherwise the selected item is the
    /// choice.
    /// </summary>
    [ToolboxItem(false)]
    public class ContainerListView2 : UserControl
    {
        private readonly ListView _ListView = new ListView();
        private readonly Dictionary<OID, object> _Checked = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        private readonly Dictionary<OID, object> _Hidden = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        private bool _MultiSelect;
        private bool _DepartamentSelect = true;
        private bool _Filling;

        public ContainerListView2()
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
                return item == null ? new OID[0] : new[] { ((ObjectData)item.Tag).ID };
            }
            set
            {
                _Checked.Clear();
                if (value != null)
                {
                    foreach (OID oid in value)
                        _Checked[oid] = null;
                }
                _Filling = true;
                try
                {
                    foreach (ListViewItem item in _ListView.Items)
                    {
                        bool chosen = _Checked.ContainsKey(((ObjectData)item.Tag).ID);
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
            set
            {
                _Hidden.Clear();
                if (value != null)
                {
                    foreach (OID oid in value)
                        _Hidden[oid] = null;
                }
            }
        }

        /// <summary>
        /// Lists the objects the loader gives for the node: one column per display attribute;
        /// the names go into the names cache. Departments can be chosen only with
        /// departamentSelect.
        /// </summary>
        internal void Refresh2(IJalmeZoSession session, NodeData nodeData, IObjectDataLoader loader, ColumnData[] columns,
            INamesCache namesCache, bool departamentSelect, OID restrictUserGroup)
        {
            _DepartamentSelect = departamentSelect;
            ObjectData[] datas = loader.Load(nodeData, restrictUserGroup) ?? new ObjectData[0];

            _Filling = true;
            _ListView.BeginUpdate();
            try
            {
                _ListView.Items.Clear();
                _ListView.Columns.Clear();
                foreach (ColumnData column in columns)
                    _ListView.Columns.Add(column.DisplayName, -2);

                foreach (ObjectData data in datas)
                {
                    if (_Hidden.ContainsKey(data.ID))
                        continue;
                    if (namesCache != null)
                        namesCache.Add(data);

                    ListViewItem item = new ListViewItem(_CellText(data, columns.Length > 0 ? columns[0].UniqueName : null));
                    for (int i = 1; i < columns.Length; i++)
                        item.SubItems.Add(_CellText(data, columns[i].UniqueName));
                    item.Tag = data;
                    item.ImageIndex = IconManager.GetIconIndex(session, data.CategoryID);
                    if (!data.UserOnline && data.Contact == null && !_IsDepartment(data))
                        item.ForeColor = SystemColors.GrayText;
                    item.Checked = _MultiSelect && _Checked.ContainsKey(data.ID);
                    _ListView.Items.Add(item);
                }
                if (columns.Length > 0)
                    _ListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            }
            finally
            {
                _ListView.EndUpdate();
                _Filling = false;
            }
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
                    if (DS.OIDExtensions.IsEquals(((ObjectData)item.Tag).ID, oid))
                        item.Checked = false;
                }
            }
            finally
            {
                _Filling = false;
            }
        }

        private static string _CellText(ObjectData data, string uniqueName)
        {
            CellProperty property;
            if (uniqueName != null && data.Properties.TryGetValue(uniqueName, out property))
                return property.Value;
            return uniqueName == null ? data.ToString() : string.Empty;
        }

        private static bool _IsDepartment(ObjectData data)
        {
            return DS.OIDExtensions.IsEquals(data.CategoryID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID);
        }

        private void _ListView_ItemCheck(object sender, ItemCheckEventArgs ice)
        {
            // A department cannot be checked when only users may be chosen.
            if (!_Filling && !_DepartamentSelect && ice.NewValue == CheckState.Checked && _IsDepartment((ObjectData)_ListView.Items[ice.Index].Tag))
                ice.NewValue = ice.CurrentValue;
        }

        private void _ListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_Filling)
                return;
            ObjectData data = (ObjectData)e.Item.Tag;
            if (e.Item.Checked)
                _Checked[data.ID] = null;
            else
                _Checked.Remove(data.ID);
            if (OnItemChecked != null)
                OnItemChecked(data, e.Item.Checked);
        }

        private void _ListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (_Filling || !e.IsSelected)
                return;
            ObjectData data = (ObjectData)e.Item.Tag;
            if (!_DepartamentSelect && _IsDepartment(data))
            {
                e.Item.Selected = false;
                return;
            }
            if (OnBeforeItemSelect != null)
                OnBeforeItemSelect(data);
        }

        private void _ListView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || OnBeforeContextMenuShow == null)
                return;
            ListViewItem item = _ListView.GetItemAt(e.X, e.Y);
            OnBeforeContextMenuShow(item == null ? null : (ObjectData)item.Tag);
        }

        private void _ListView_DoubleClick(object sender, EventArgs e)
        {
            if (OnItemDoubleClicked != null)
                OnItemDoubleClicked(this, e);
        }
    }
}
