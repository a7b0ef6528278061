namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer.GroupedViewControl
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.GroupedViews.GroupedViewsContainer;
    using Dravodor.JalmeZo.ThreadManagement;
    using Dravodor.TemplateLibrary;
    using DS;
    using OID = DS.OID;
    using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
    using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

    /// <summary>
    /// One grouped view (report) in the grouped views container: a header with the view's icon
    /// and caption, and a list of rows with object counts. Row 0 is the total of the view; the
    /// following rows are the groups (values of the grouping attributes, nested by level, built by
    /// <see cref="RowItem"/>). The objects counted are the children (in the view's container
    /// attribute) of the source objects that match the view's filter. Selecting a row raises
    /// <see cref="SelectedRowChanged"/>; <see cref="SelectedRow"/> is the group's row item (null for
    /// the total row), whose restrictions the container form applies.
    /// Data is loaded on a worker thread; a reload asked for while the view is frozen
    /// (<see cref="Freez"/>) runs when it is unfrozen. Built in code.
    /// </summary>
    [ToolboxItem(false)]
    public class GroupedViewControl : UserControl, IGroupedViewControl
    {
        private const int _HeaderHeight = 28;
        private const int _MaxVisibleRows = 12;

        private readonly GroupedViewControlInfo _Info;
        private readonly Panel _Header;
        private readonly PictureBox _PictureBox;
        private readonly Label _CaptionLabel;
        private readonly ListView _ListView;
        private readonly List<KeyValuePair<RowItem, int>> _Rows = new List<KeyValuePair<RowItem, int>>();
        private TableRestriction _TableRestriction;
        private bool _Freez;
        private bool _ReloadPending;
        private bool _SuppressSelectionEvents;
        private bool _IsSelected;
        private bool _MouseHovered;
        private bool _ShutDown;
        private int _LoadGeneration;

        public GroupedViewControl(GroupedViewControlInfo info)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            _Info = info;
            _TableRestriction = info.Restriction ?? new TableRestriction { RestrictionType = DS.resAND.ConstVal, Restriction = new object[0] };

            Width = 260;
            Margin = new Padding(6);
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = SystemColors.Window;

            _PictureBox = new PictureBox { Dock = DockStyle.Left, Width = _HeaderHeight, SizeMode = PictureBoxSizeMode.Zoom, Image = info.Image };
            _CaptionLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true, Text = info.Caption };
            _CaptionLabel.Font = new Font(_CaptionLabel.Font, FontStyle.Bold);
            _Header = new Panel { Dock = DockStyle.Top, Height = _HeaderHeight, Padding = new Padding(2) };
            _Header.Controls.Add(_CaptionLabel);
            _Header.Controls.Add(_PictureBox);
            _CaptionLabel.MouseDown += _Header_MouseDown;
            _PictureBox.MouseDown += _Header_MouseDown;
            _Header.MouseDown += _Header_MouseDown;

            _ListView = new ListView
            {
                Dock = DockStyle.Fill,
                View = System.Windows.Forms.View.Details,
                FullRowSelect = true,
                HideSelection = false,
                MultiSelect = false,
                BorderStyle = BorderStyle.None,
                HeaderStyle = ColumnHeaderStyle.Nonclickable,
            };
            _ListView.Columns.Add(string.Empty, 190);
            _ListView.Columns.Add(Resource.CountColumnHeaderText, 60, HorizontalAlignment.Right);
            _ListView.SelectedIndexChanged += _ListView_SelectedIndexChanged;

            Controls.Add(_ListView);
            Controls.Add(_Header);

            _UpdateHeaderColors();
            _SetRows(null, 0, 0);
        }

        #region IGroupedViewControl

        public event EventHandler SelectedRowChanged;
        public event EventHandler CaptionMouseLeftButtonDown;

        public IObjectHolder Object
        {
            get { return _Info.Object; }
        }

        public TPropertyTag ContainerTag
        {
            get { return _Info.ContainerTag; }
        }

        public TableRestriction TableRestriction
        {
            get { return _TableRestriction; }
            set
            {
                _TableRestriction = value;
                Reload(ContainerAction.Modify);
            }
        }

        public List<TPropertyTag> GroupByTags
        {
            get { return _Info.GroupByTags; }
        }

        public Image Image
        {
            get { return _PictureBox.Image; }
            set { _PictureBox.Image = value; }
        }

        public string Caption
        {
            get { return _CaptionLabel.Text; }
            set { _CaptionLabel.Text = value; }
        }

        /// <summary>
        /// The row item of the selected group; null for the total row or when nothing is selected.
        /// </summary>
        public object SelectedRow
        {
            get
            {
                int index = SelectedRowIndex;
                if (index <= 0 || index >= _Rows.Count)
                    return null;
                return _Rows[index].Key;
            }
        }

        /// <summary>
        /// All sources of the view (with and without their sub-objects).
        /// </summary>
        public List<OID> SourceOIDs
        {
            get
            {
                var sources = new List<OID>(_Info.SourceOIDs);
                sources.AddRange(_Info.SourceWithChildrenOIDs);
                return sources;
            }
        }

        public bool Freez
        {
            get { return _Freez; }
            set
            {
                _Freez = value;
                if (!_Freez && _ReloadPending)
                    Reload(ContainerAction.Modify);
            }
        }

        public int SelectedRowIndex
        {
            get { return _ListView.SelectedIndices.Count == 0 ? -1 : _ListView.SelectedIndices[0]; }
            set
            {
                _SuppressSelectionEvents = true;
                try
                {
                    _ListView.SelectedIndices.Clear();
                    if (value >= 0 && value < _ListView.Items.Count)
                    {
                        _ListView.Items[value].Selected = true;
                        _ListView.Items[value].Focused = true;
                    }
                }
                finally
                {
                    _SuppressSelectionEvents = false;
                }
            }
        }

        public bool Reloading { get; set; }

        /// <summary>
        /// Reloads the counts (the kind of change does not matter: everything is counted again).
        /// </summary>
        public void Reload(ContainerAction containerAction)
        {
            if (_ShutDown)
                return;
            if (_Freez)
            {
                _ReloadPending = true;
                return;
            }
            _ReloadPending = false;
            _StartLoad();
        }

        #endregion

        /// <summary>
        /// The source objects whose changes concern this view.
        /// </summary>
        public IEnumerable<OID> ContainedOIDs
        {
            get { return SourceOIDs; }
        }

        /// <summary>
        /// Number of rows, the total row included.
        /// </summary>
        public int TotalRowsCount
        {
            get { return _Rows.Count; }
        }

        /// <summary>
        /// Whether this view is the selected one of the container (its header is highlighted).
        /// </summary>
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                _UpdateHeaderColors();
            }
        }

        /// <summary>
        /// Whether the mouse is over this view.
        /// </summary>
        public bool MouseHovered
        {
            get { return _MouseHovered; }
            set
            {
                if (_MouseHovered == value)
                    return;
                _MouseHovered = value;
                _UpdateHeaderColors();
            }
        }

        public void ClearSelection()
        {
            SelectedRowIndex = -1;
        }

        public void ShutDown()
        {
            _ShutDown = true;
            _LoadGeneration++;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Reload(ContainerAction.Modify);
        }

        private void _StartLoad()
        {
            if (!IsHandleCreated)
                return;
            int generation = ++_LoadGeneration;
            Reloading = true;
            IJalmeZoSession session = _Info.Object.Session;
            TableRestriction restriction = _TableRestriction;
            MonitoredThreadPoolLocalized.QueueUserWorkItem(delegate(object state)
            {
                RowItem root = null;
                int total = 0, unread = 0;
                try
                {
                    root = _Count(session, restriction, out total, out unread);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
                try
                {
                    SynchronizeInvoker.Invoke(this, () =>
                    {
                        if (generation != _LoadGeneration || IsDisposed)
                            return;
                        Reloading = false;
                        _SetRows(root, total, unread);
                    });
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }, "GroupedViewControl.Load");
        }

        /// <summary>
        /// Counts the objects of the view and groups them (worker thread).
        /// </summary>
        private RowItem _Count(IJalmeZoSession session, TableRestriction restriction, out int total, out int unread)
        {
            var objects = new List<OID>();
            var seen = new HashSet<OID>(OIDConverter.EqualityComparer.Instance);
            _AddChildren(session, _Info.SourceOIDs, restriction, true, objects, seen);
            _AddChildren(session, _Info.SourceWithChildrenOIDs, restriction, false, objects, seen);

            total = objects.Count;
            unread = 0;
            var root = new RowItem(session);
            if (objects.Count == 0)
                return root;

            var tags = new List<TPropertyTag>(_Info.GroupByTags);
            tags.Add(ObjectPropertyTags.ObjectReaded);
            OID[] oids = objects.ToArray();
            IPropertyValueHolder[][] properties = session.GetObjectsProperties(oids, tags.ToArray());
            for (int i = 0; i < properties.Length; i++)
            {
                IPropertyValueHolder readFlag = properties[i][tags.Count - 1];
                if (!readFlag.Exists || !readFlag.Property.GetbVal())
                    unread++;
            }
            root.Fill(properties, oids, tags, 0, null);
            return root;
        }

        private void _AddChildren(IJalmeZoSession session, OID[] sources, TableRestriction restriction, bool oneLevelOnly, List<OID> objects, HashSet<OID> seen)
        {
            if (sources == null || sources.Length == 0)
                return;
            var tags = new TPropertyTag[sources.Length];
            for (int i = 0; i < tags.Length; i++)
                tags[i] = _Info.ContainerTag;
            OID[] children = session.ObjectDataManager.GetChildren(sources, tags, restriction, oneLevelOnly);
            if (children == null)
                return;
            foreach (OID child in children)
                if (seen.Add(child))
                    objects.Add(child);
        }

        private void _SetRows(RowItem root, int total, int unread)
        {
            int selected = SelectedRowIndex;
            _Rows.Clear();
            _ListView.BeginUpdate();
            try
            {
                _ListView.Items.Clear();
                _Rows.Add(new KeyValuePair<RowItem, int>(root, 0));
                _ListView.Items.Add(_CreateItem(total == 0 && root != null ? Resource.NoObjectsText : Resource.TotalContText, total, unread, 0));
                if (root != null)
                    _AddRows(root, 1);
            }
            finally
            {
                _ListView.EndUpdate();
            }
            int visibleRows = Math.Min(_Rows.Count, _MaxVisibleRows);
            int rowHeight = _ListView.Items.Count > 0 ? _ListView.GetItemRect(0).Height : 18;
            Height = _HeaderHeight + rowHeight * (visibleRows + 1) + 8;
            if (selected >= 0)
                SelectedRowIndex = Math.Min(selected, _Rows.Count - 1);
        }

        private void _AddRows(RowItem parent, int level)
        {
            foreach (RowItem child in parent.Values.Values)
            {
                _Rows.Add(new KeyValuePair<RowItem, int>(child, level));
                object name = child.FormattedDisplayName;
                _ListView.Items.Add(_CreateItem(name == null ? Resource.PropertyNotSetText : name.ToString(),
                    child.ItemsCount, child.UnreadedItemsCount, level));
                _AddRows(child, level + 1);
            }
        }

        private ListViewItem _CreateItem(string text, int count, int unread, int level)
        {
            var item = new ListViewItem(text) { IndentCount = level };
            string countText = _Info.ShowUnreaded && unread > 0
                ? string.Format("{0}/{1}", unread, count)
                : count.ToString();
            item.SubItems.Add(countText);
            if (_Info.ShowUnreaded && unread > 0)
                item.Font = new Font(_ListView.Font, FontStyle.Bold);
            return item;
        }

        private void _ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ListView reports the old row's deselection first; only the new selection counts.
            if (_SuppressSelectionEvents || _ListView.SelectedIndices.Count == 0)
                return;
            EventHandler handler = SelectedRowChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void _Header_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            EventHandler handler = CaptionMouseLeftButtonDown;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void _UpdateHeaderColors()
        {
            if (_IsSelected)
            {
                _Header.BackColor = SystemColors.Highlight;
                _CaptionLabel.ForeColor = SystemColors.HighlightText;
            }
            else if (_MouseHovered)
            {
                _Header.BackColor = SystemColors.GradientInactiveCaption;
                _CaptionLabel.ForeColor = SystemColors.ControlText;
            }
            else
            {
                _Header.BackColor = SystemColors.Control;
                _CaptionLabel.ForeColor = SystemColors.ControlText;
            }
        }
    }
}
