/*
 * Shows the objects of an IObjectContainer in a virtual-mode grid that loads only the rows on
 * screen, and can host a preview form for the single selected object beside or below the grid.
 * Assigning ObjectContainer clears the old state, adds each column's attribute to the container's
 * fetched attributes, applies the combined restriction and sort orders, sizes the grid from the
 * container's OID list and subscribes to its row events. CellValueNeeded calls _CacheData, which
 * keeps one holder per row index in _LoadedObjects; the other grid events look up that holder and
 * pass it to the column value provider. Sort, restrict and reload paths store the selection by
 * OID, rebuild the rows and restore it. The resulting selection change drives the preview through
 * the SelectionContext's BeforeSelect and AfterSelect events.
 */
#region ============================================================ Using def

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using SortOrder = System.Windows.Forms.SortOrder;
using String = System.String;

#endregion


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    public partial class ObjectContainerControl : UserControl, IObjectContainerView, IContainerTableEvents, ISelectionContext, IPersistComponentSettings
    {
        #region ======================================================== Fields

        #region -------------------------------------------------- IObjectContainerView implementation

        /// <summary>
        /// Stored even while no FormsSupport exists: the setter passes the value to an existing
        /// FormsSupport under the lock, and _UpdatePreviewStatus copies it into each new one, so
        /// the value survives hiding and showing the preview.
        /// </summary>
        public virtual bool ShowLinkedDocument
            { get { return _ShowLinkedDocument; }
              set { _ShowLinkedDocument = value;
                      lock (this)
                      { if (_FormsSupport != null)
                        _FormsSupport.ShowLinkedDocument = value; } } }

        /// <summary>
        /// Kept and forwarded in the same way as ShowLinkedDocument: written to an existing
        /// FormsSupport under the lock and copied into each FormsSupport that _UpdatePreviewStatus
        /// creates later.
        /// </summary>
        [Browsable(false)]
        public virtual DS.OID LinkedDocumentParentOID
            { get { return _LinkedDocumentParentOID; }
              set { _LinkedDocumentParentOID = value;
                      lock (this)
                      { if (_FormsSupport != null)
                        _FormsSupport.LinkedDocumentParentOID = value; } } }

        /// <summary>
        /// Null until the preview is shown while a ViewSite is available, and null again after
        /// HideFormPreview or Dispose. It is read under the lock because the layout engine and the
        /// preview methods also read and replace it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FormsSupport FormsSupport
            { get { lock (this)
                    return _FormsSupport; } }

        #endregion // IObjectContainerView implementation


        /// <summary>
        /// OIDs of all rows in grid order, refreshed by _InternalGetDataCount. Grid row i shows
        /// object _ObjectOIDs[i], and SelectionState relies on this to map rows to OIDs and back.
        /// Null until a container is loaded and again after it is released, which turns
        /// SelectionState.Store and Restore into no-ops.
        /// </summary>
        DS.OID[] _ObjectOIDs;
        /// <summary>
        /// The data source. Null means an empty grid, and most handlers return early on null. It is
        /// written under the lock in _LoadContainer and _ReleaseObjectContainer.
        /// </summary>
        IObjectContainer _ObjectContainer;
        /// <summary>
        /// Set while _CacheData runs, so that a nested call made while rows are being queried or
        /// styled returns at once instead of loading again.
        /// </summary>
        bool _IsDataCachedNow;
        FormsSupport _FormsSupport;
        bool _ShowLinkedDocument;
        DS.OID _LinkedDocumentParentOID;
        /// <summary>
        /// Set while ReloadSelectionInplaceFormsPreview runs and while _LoadContainer picks the
        /// first selection, so that a selection change made in the meantime does not reach the
        /// preview.
        /// </summary>
        bool _InUpdateFormsSupportSelection;

        #region ---------------------------------------------------------- Restrict

        /// <summary>
        /// Named restrictions supplied by callers. _PrepareRestrict combines all of them with
        /// _Restriction and with the selection provider's ContentsRestriction.
        /// </summary>
        private readonly Dictionary<String, TableRestriction> _Restrictions = new Dictionary<string, TableRestriction>();
        /// <summary>
        /// Restriction from the last RestrictObjectContainer call. Null adds nothing to the
        /// combined restriction.
        /// </summary>
        private TableRestriction? _Restriction;

        #endregion // Restrict

        #region ------------------------------------ Columns

        /// <summary>
        /// Exposed as Columns. Each grid column's Tag points back to its DataGridViewFieldSettings,
        /// and this is how every handler here finds the settings for a column index.
        /// </summary>
        DataGridViewFieldSettings.DataGridViewFieldSettingsCollection _FieldSettingsCollection;

        #endregion // Columns



        /// <summary>
        /// Preferred grid size while the preview is visible: the layout engine uses the height when
        /// the splitter is docked Top and the width when it is docked Left, clamps it and writes it
        /// back. It is persisted as _Settings.PreviewPanelSize.
        /// </summary>
        Size _ObjectContainerInplaceFormSizeWithPreview;

        /// <summary>
        /// Holders keyed by grid row index. _CacheData fills it and _ClearObjects disposes and
        /// clears it. Every cell event looks its row up here and does nothing for a row that is not
        /// loaded yet.
        /// </summary>
        readonly Dictionary<int, IObjectHolder> _LoadedObjects = new Dictionary<int, IObjectHolder>();
        /// <summary>
        /// Fallback that the StyleFormatter getter returns whenever no formatter has been set.
        /// </summary>
        readonly DefaultStyleFormatterClass _DefaultStyleFormatter;
        /// <summary>
        /// Optional formatter set by callers. While it is null, the StyleFormatter getter fills it
        /// with _DefaultStyleFormatter.
        /// </summary>
        IStyleFormatter _StyleFormatter;
        /// <summary>
        /// Keeps the selection by OID across row rebuilds; see SelectionState.
        /// </summary>
        SelectionState _SelectionState;
        /// <summary>
        /// True only inside _ReloadData, so the ISelectionContext Count reports 0 during a rebuild.
        /// </summary>
        bool _InReloadData;
        /// <summary>
        /// Row range loaded by the last _CacheData call. A value of -1 makes the next call query
        /// the container even when the displayed range has not changed.
        /// </summary>
        private int _FirstCachedRow = -1;
        private int _LastCachedRow = -1;
        /// <summary>
        /// Created on first use by InvalidateTimer and stopped by its own tick handler, so it
        /// repaints the grid once, 300 ms after the last reload.
        /// </summary>
        private Timer _InvalidateTimer;
        private SelectionProvider _SelectionProvider;
        /// <summary>
        /// ViewSite set explicitly; when it is null, the ViewSite getter falls back to the
        /// container session's.
        /// </summary>
        private IViewSite _ViewSite;
        /// <summary>
        /// Text behind SearchCompletedMessage; its setter also drives the empty-results label.
        /// </summary>
        private string _SearchCompletedMessage;

        #endregion // Fields

        #region ============================================== LifeCycle

        #region -------------------------------------------------------------- ctor

        /// <summary>
        /// The order of the steps matters: InitializeComponent creates the grid, then
        /// SelectionState and the field settings collection read it through DataGridView, and the
        /// grid handlers are attached last, once the objects they use exist.
        /// </summary>
        public ObjectContainerControl()
        {
            InitializeComponent();

            // _Settings is static, so the first control created makes it and later instances share
            // the same object and its key.
            if (_Settings == null)
            {
                _Settings = new Settings();
                // The key starts as the control's full type name. Setting SettingsKey on any
                // instance later changes it for all of them.
                _Settings.SettingsKey = typeof(ObjectContainerControl).FullName;
            }

            this.InternalLoadComponentSettings();

            _SelectionState = new SelectionState(this);
            // Runs after InitializeComponent, so these values replace the designer's. For example,
            // EditMode becomes EditOnKeystrokeOrF2 instead of EditProgrammatically.
            _SetupDataGridView(_DataGridView);

            _FieldSettingsCollection = new DataGridViewFieldSettings.DataGridViewFieldSettingsCollection(this);
            // The default formatter keeps the grid so that it can reach real rows and
            // CellBorderStyle.
            _DefaultStyleFormatter = new DefaultStyleFormatterClass(_DataGridView);

            this._AdviseOnDataGridEvents();
        }
        #endregion // ctor

        #region ------------------------------------------------------ Properties

        /// <summary>
        /// Attribute, that aggregated <see cref="ObjectContainer" />
        /// </summary>
        public IAttributeDescriptionHolder ContainerAttribute
        {
            // Null when no container is loaded.
            get
            {
                if (_ObjectContainer != null)
                    return _ObjectContainer.ContainerAttribute;
                return null;
            }
        }

        #endregion // properties

        #region ---------------------------------------------- DataGridView events

        /// <summary>
        /// Called by the constructor and again by _ClearColumns after the grid's columns have been
        /// cleared.
        /// </summary>
        private void _AdviseOnDataGridEvents()
        {
            _DataGridView.MouseDown += new MouseEventHandler(_DataGridView_MouseDown);
            _DataGridView.KeyDown += new KeyEventHandler(_DataGridView_KeyDown);
            _DataGridView.MouseDoubleClick += new MouseEventHandler(_DataGridView_MouseDoubleClick);
            // Each column added to the grid later has its attribute added to the container's
            // fetched attributes through Columns_CollectionChanged.
            _DataGridView.Columns.CollectionChanged += new CollectionChangeEventHandler(Columns_CollectionChanged);
            _DataGridView.CellContentClick += new DataGridViewCellEventHandler(_DataGridView_CellContentClick);
            _DataGridView.SelectionChanged += new EventHandler(_DataGridView_SelectionChanged);
            _DataGridView.CellBeginEdit += new DataGridViewCellCancelEventHandler(_DataGridView_CellBeginEdit);
            _DataGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(_DataGridView_ColumnHeaderMouseClick);
            // The grid is in VirtualMode, so this handler is where every displayed cell value
            // comes from, and it is also where the row cache gets loaded.
            _DataGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(_DataGridView_CellValueNeeded);
            _DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(_DataGridView_CellFormatting);
            _DataGridView.CellParsing += new DataGridViewCellParsingEventHandler(_DataGridView_CellParsing);
            _DataGridView.CellEndEdit += new DataGridViewCellEventHandler(_DataGridView_CellEndEdit);
            _DataGridView.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(_DataGridView_EditingControlShowing);
            _DataGridView.CellValuePushed += new DataGridViewCellValueEventHandler(_DataGridView_CellValuePushed);
            _DataGridView.CellContentDoubleClick += new DataGridViewCellEventHandler(_DataGridView_CellContentDoubleClick);
            _DataGridView.CellPainting += new DataGridViewCellPaintingEventHandler(_DataGridView_CellPainting);
            _DataGridView.CellClick += new DataGridViewCellEventHandler(_DataGridView_CellClick);
            _DataGridView.CellMouseMove += new DataGridViewCellMouseEventHandler(_DataGridView_CellMouseMove);
            _DataGridView.MouseMove += new MouseEventHandler(_DataGridView_MouseMove);
            _DataGridView.DataError += new DataGridViewDataErrorEventHandler(_DataGridView_DataError);

        }

        /// <summary>
        /// Because the event is handled, the grid does not show its default error dialog. Every
        /// data error is cancelled, so a bad value leaves the cell as it was.
        /// </summary>
        private void _DataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        private void _DataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            // The provider gets grid-wide mouse moves inside an ExecutionTimeTrace scope. When no
            // provider is set, the move is ignored.
            using (new ApplicationServer.ExecutionTimeTrace("ObjectContainerControl._DataGridView_MouseMove()"))
            {

                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                if (columnValueProvider == null)
                    return;

                columnValueProvider.MouseMove(_DataGridView, e);
            }
        }

        private void _DataGridView_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            using (new ApplicationServer.ExecutionTimeTrace("ObjectContainerControl._DataGridView_CellMouseMove()"))
            {

                // Header cells (row -1) are ignored, and so are rows without a loaded holder, so
                // the provider only sees objects already in the cache.
                if (e.RowIndex < 0)
                    return;

                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                if (columnValueProvider == null)
                    return;
                IObjectHolder holder;
                if (_LoadedObjects.TryGetValue(e.RowIndex, out holder))
                    columnValueProvider.CellMouseMove(holder, (_DataGridView.Columns[e.ColumnIndex].Tag as IDataGridViewFieldSettings), e);
            }
        }

        private void _DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            using (new ApplicationServer.ExecutionTimeTrace("ObjectContainerControl._DataGridView_CellClick()"))
            {

                // Same filtering as in CellMouseMove: header row and rows not yet loaded are
                // dropped before the provider is called.
                if (e.RowIndex < 0)
                    return;

                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                if (columnValueProvider == null)
                    return;
                IObjectHolder holder;
                if (_LoadedObjects.TryGetValue(e.RowIndex, out holder))
                    columnValueProvider.CellClick(holder, (_DataGridView.Columns[e.ColumnIndex].Tag as IDataGridViewFieldSettings), e);
            }
        }

        /// <summary>
        /// Visible columns quantity 
        /// </summary>
        public int VisibleColumnsCount
        {
            get
            {
                // Counts through the field settings collection, so the result follows
                // DataGridViewColumn.Visible of each column.
                int count = 0;
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    if (this.Columns[i].Visible)
                        count++;
                }
                return count;
            }
        }

        private void _DataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only header cells (row -1) of icon columns are drawn by hand: the header is painted
            // without its content, and then the column image is drawn centred in its place.
            if (e.RowIndex == -1)
            {
                IFieldSettings settings = this.Columns[e.ColumnIndex];

                if (settings != null)
                {
                    if (settings.DisplayImage != null && settings.DisplayFlags == DisplayFlags.Icon)
                    {
                          // Draw the background of the cell.
                        int vOffset = ( e.CellBounds.Height - settings.DisplayImage.Height) / 2;
                        if (vOffset < 0)
                        vOffset = 0;
                        int hOfSset = (e.CellBounds.Width - settings.DisplayImage.Width) / 2;
                        if ( hOfSset < 0 )
                        hOfSset = 0;


                        // Content and ContentForeground are left out of the parts, so the header
                        // text is not drawn under the image.
                        e.Paint( e.CellBounds,
                            DataGridViewPaintParts.SelectionBackground |
                            DataGridViewPaintParts.Background |
                            DataGridViewPaintParts.Focus |
                            DataGridViewPaintParts.ContentBackground |
                            DataGridViewPaintParts.Border |
                            DataGridViewPaintParts.ErrorIcon  );

                        e.Graphics.DrawImageUnscaled(settings.DisplayImage, e.CellBounds.Left + hOfSset, e.CellBounds.Top + vOffset);
                        // Handled keeps the grid from painting the header again over the image.
                        e.Handled = true;
                    }
                }
            }
        }

        #region event SelectedObjectsChoosed

        /// <summary>
        /// Raised for a left double click on a cell, or for Enter, and only while at least one row
        /// is selected. The same args are then passed to the selection provider's event of the same
        /// name.
        /// </summary>
        public event CancelEventHandler SelectedObjectsChoosed;

        protected virtual void OnSelectedObjectsChoosed(CancelEventArgs e)
        {
            if (SelectedObjectsChoosed != null)
                SelectedObjectsChoosed(this,e);
            if (this._SelectionProvider != null)
                this._SelectionProvider.OnSelectedObjectsChoosed(e);
        }

        #endregion // event SelectedObjectsChoosed

        void _DataGridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Checks in order: the click must hit a cell, some row must be selected, and the
            // button must be the left one. Headers and empty space do nothing.
            if (_DataGridView.HitTest(e.X, e.Y).Type != DataGridViewHitTestType.Cell)
                return;
            
            if (this.Selection.GetSelectedRowCount() == 0)
                return;

            if (e.Button != MouseButtons.Left)
                return;

            this.OnSelectedObjectsChoosed(new CancelEventArgs());
        }



        void _DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with no row selected does nothing, and other keys are left to the grid.
            if (e.KeyCode == Keys.Enter)
            {
                if (this.Selection.GetSelectedRowCount() == 0)
                    return;
                this.OnSelectedObjectsChoosed(new CancelEventArgs());
            }
        }

        private void _UnadviseFromDataGridEvents()
        {
            // Detaches the grid handlers; used by Dispose and by _ClearColumns around
            // Columns.Clear.
            _DataGridView.MouseDown -= new MouseEventHandler(_DataGridView_MouseDown);
            _DataGridView.KeyDown -= new KeyEventHandler(_DataGridView_KeyDown);
            _DataGridView.MouseDoubleClick -= new MouseEventHandler(_DataGridView_MouseDoubleClick);
            _DataGridView.Columns.CollectionChanged -= new CollectionChangeEventHandler(Columns_CollectionChanged);
            _DataGridView.CellContentClick -= new DataGridViewCellEventHandler(_DataGridView_CellContentClick);
            _DataGridView.SelectionChanged -= new EventHandler(_DataGridView_SelectionChanged);
            _DataGridView.CellBeginEdit -= new DataGridViewCellCancelEventHandler(_DataGridView_CellBeginEdit);
            _DataGridView.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(_DataGridView_ColumnHeaderMouseClick);
            _DataGridView.CellValueNeeded -= new DataGridViewCellValueEventHandler(_DataGridView_CellValueNeeded);
            _DataGridView.CellFormatting -= new DataGridViewCellFormattingEventHandler(_DataGridView_CellFormatting);
            _DataGridView.CellParsing -= new DataGridViewCellParsingEventHandler(_DataGridView_CellParsing);
            _DataGridView.CellEndEdit -= new DataGridViewCellEventHandler(_DataGridView_CellEndEdit);
            _DataGridView.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(_DataGridView_EditingControlShowing);
            _DataGridView.CellValuePushed -= new DataGridViewCellValueEventHandler(_DataGridView_CellValuePushed);
            _DataGridView.CellClick -= new DataGridViewCellEventHandler(_DataGridView_CellClick);
            _DataGridView.CellMouseMove -= new DataGridViewCellMouseEventHandler(_DataGridView_CellMouseMove);
            _DataGridView.MouseMove -= new MouseEventHandler(_DataGridView_MouseMove);

        }

        void _DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Between SelectionState.Store and Restore the selection changes made by the rebuild
            // are ignored. Restore then calls DoSelectionChanged itself, once, when it finishes.
            if (_SelectionState.SelectionStored)
                return;
            DoSelectionChanged();
        }

        protected void DoSelectionChanged()
        {
            // When the preview context has both BeforeSelect and AfterSelect handlers,
            // SelectionChanged is raised only if ReloadSelectionInplaceFormsPreview accepts the
            // change. A veto or a multiple selection keeps listeners from hearing about it.
            if (_SelectionContext.IsEventSubscribtionValid)
                if (!this.ReloadSelectionInplaceFormsPreview())
                    return;
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }


        /// <summary>
        /// One-item context that the preview's FormsSupport is built on. It holds the clone of the
        /// object now being previewed.
        /// </summary>
        readonly SelectionContext _SelectionContext = new SelectionContext();

        /// <summary>
        /// Object and row last handed to the preview. They let a repeated selection of the same
        /// object be skipped, and a cancelled BeforeSelect put the grid back on that row.
        /// </summary>
        private DS.OID _LastSelectedObjectOID = ApplicationServer.Converters.OID.Unspecified;
        private int _LastSelectedIndex = -1;

        /// <summary>
        /// Update <see cref="FormsSupport"/> selected item
        /// </summary>
        public bool ReloadSelectionInplaceFormsPreview()
        {
            // Called from another thread, the method runs itself again on the control's thread
            // through SynchronizeInvoker and returns that result.
            if (this.InvokeRequired)
            {
                bool result = false;
                SynchronizeInvoker.Invoke( this,
                    delegate(){ result = ReloadSelectionInplaceFormsPreview(); });
                return result;
            }
            
            // Guards against re-entry: deselecting rows after a cancel raises SelectionChanged
            // again, which would call back into this method.
            if (_InUpdateFormsSupportSelection)
                return false;

            _InUpdateFormsSupportSelection = true;

            try
            {
                // Without both subscribers there is no preview to drive, so the change is reported
                // as not accepted.
                if (!_SelectionContext.IsEventSubscribtionValid)
                    return false;
                DS.OID currentObjectOID = ApplicationServer.Converters.OID.Unspecified;
                int firstIndex = this.Selection.GetFirstSelectedIndex();
                if (firstIndex >= 0)
                    currentObjectOID = this.Selection.GetObjectOID(firstIndex);

                // Same object as last time with at most one row selected: nothing needs reloading
                // and the change is accepted. With several rows selected the method goes on, so
                // BeforeSelect still runs.
                if ((!_LastSelectedObjectOID.IsEmptyOrUnspecified()) &&
                    currentObjectOID.IsEquals(_LastSelectedObjectOID))
                    if (_DataGridView.SelectedRows.Count <= 1)
                        return true;

                // BeforeSelect lets the preview refuse to leave the object it shows.
                CancelEventArgs beforeSelectArgs = _SelectionContext.RaiseBeforeSelect();

                // _Label stands in the preview area while no single object is shown; it is hidden
                // only once one object has been loaded or the old row is reselected.
                _Label.Visible = true;
                if (beforeSelectArgs.Cancel)
                {
                    _Label.Visible = false;
                    for (int i = this.Selection.GetFirstSelectedIndex(); i >= 0; i = this.Selection.GetNextSelectedIndex(i))
                        if (i != _LastSelectedIndex)
                            DataGridView.Rows[i].Selected = false;

                    if (_LastSelectedIndex >= 0 && _LastSelectedIndex < DataGridView.RowCount)
                        DataGridView.Rows[_LastSelectedIndex].Selected = true;
                    else
                    {
                        _LastSelectedObjectOID = ApplicationServer.Converters.OID.Unspecified;
                        _LastSelectedIndex = -1;
                        _Label.Visible = true;
                    }
                    return false;
                }

                // From here on the previous object is forgotten, so a later cancel cannot jump
                // back to it.
                _LastSelectedObjectOID = ApplicationServer.Converters.OID.Unspecified;
                _LastSelectedIndex = -1;

                // No row selected: the change is accepted and the placeholder label stays.
                if (firstIndex < 0)
                    return true;

                // Returning false here also stops DoSelectionChanged from raising SelectionChanged
                // for a multiple selection.
                if (this.Selection.GetNextSelectedIndex(firstIndex) >= 0)
                {
                    // Не внедряем ничего, если выделено несколько объектов
                    return false;
                }
                this.Selection.GetObjectOID(firstIndex);
                // The preview gets a clone of the object that the ISelectionContext indexer
                // queries from the container at that position; the row cache is not used here.
                _SelectionContext.SelectedItem = new SelectedItem(this[firstIndex].Object.Clone(), this[firstIndex].ContainerAttribute);
                _LastSelectedObjectOID = this.Selection.GetObjectOID(firstIndex);
                _LastSelectedIndex = firstIndex;
                _Label.Visible = false;
                // AfterSelect is raised only after SelectedItem and the last-selected memory have
                // been updated.
                _SelectionContext.RasieAfterSelect();
                
            }
            finally
            {
                _InUpdateFormsSupportSelection = false;
            }
            return true;
        }

        private void _DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            IObjectHolder holder;

            // Only loaded rows reach the style formatter. FormattingApplied tells the grid whether
            // the formatter has already converted the value; the default formatter always reports
            // false.
            if (_LoadedObjects.TryGetValue(e.RowIndex, out holder))
            {
                bool applyed;
                this.StyleFormatter.ApplyCellStyle(
                    holder, e.CellStyle,
                    _DataGridView.Columns[e.ColumnIndex].Tag as IDataGridViewFieldSettings,
                    e.RowIndex, e.ColumnIndex, out applyed);
                e.FormattingApplied = applyed;
            }


        }

        private void _DataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // The next direction comes from the header glyph: None or Descending becomes
            // Ascending, and Ascending becomes Descending.
            SortOrder order = _DataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection;
            if (order == SortOrder.None || order == SortOrder.Descending)
                order = SortOrder.Ascending;
            else
                order = SortOrder.Descending;

            IDataGridViewFieldSettings dataGridViewFieldSettings = _DataGridView.Columns[e.ColumnIndex].Tag as IDataGridViewFieldSettings;
            // Columns whose SortMode is not Automatic, columns without an attribute and columns
            // with a type that cannot be sorted are ignored, before any sort state is touched.
            if (dataGridViewFieldSettings != null &&
                dataGridViewFieldSettings.DataGridViewColumn.SortMode != DataGridViewColumnSortMode.Automatic)
                return;
            if (dataGridViewFieldSettings != null)
                if (dataGridViewFieldSettings.Attribute == null ||
                    !_IsSortedType(dataGridViewFieldSettings.Attribute.Tag.Type))
                    return;

            // Every column's sort index and order are reset first. With Shift held, the columns
            // that already sort get their state back from the header glyphs below.
            foreach (IDataGridViewFieldSettings settings in (IEnumerable<IDataGridViewFieldSettings>)this.Columns)
            {
                IFieldSettings fieldSettings = settings;
                fieldSettings.SortIndex = -1;
                fieldSettings.SortOrder = SortOrder.None;
            }


            // Without Shift the clicked column becomes the only sort key. A click on a header
            // without field settings only resets the sort state of all columns.
            if ((Control.ModifierKeys & Keys.Shift) == 0)
            {
                if (dataGridViewFieldSettings != null)
                {
                    dataGridViewFieldSettings.SortIndex = 0;
                    dataGridViewFieldSettings.SortOrder = order;
                    this.Sort(new IDataGridViewFieldSettings[] { dataGridViewFieldSettings }, new SortOrder[] { order });
                    return;
                }
            }
            else
            {
                // With Shift, columns that already show a glyph keep their direction and are
                // numbered in grid order, and the clicked column goes last. Example: A ascending
                // and B descending, then Shift and a click on C, gives keys A, B, C with C
                // ascending.
                List<IDataGridViewFieldSettings> settingss = new List<IDataGridViewFieldSettings>();
                List<SortOrder> orders = new List<SortOrder>();
                int i = 0;
                for (int index = 0; index < _DataGridView.Columns.Count; index++)
                {
                    if (e.ColumnIndex != index && _DataGridView.Columns[index].HeaderCell.SortGlyphDirection != SortOrder.None)
                    {
                        IDataGridViewFieldSettings baseFieldSettings =
                            _DataGridView.Columns[index].Tag as IDataGridViewFieldSettings;
                        if (baseFieldSettings != null)
                        {
                            baseFieldSettings.SortIndex = i;
                            baseFieldSettings.SortOrder = _DataGridView.Columns[index].HeaderCell.SortGlyphDirection;
                            i++;
                            settingss.Add(baseFieldSettings);
                            orders.Add(_DataGridView.Columns[index].HeaderCell.SortGlyphDirection);
                        }
                    }
                }
                // The clicked column, when it has field settings, goes last in the sort key. Its
                // earlier glyph is skipped in the loop above, so the column is not added twice.
                if (dataGridViewFieldSettings != null)
                {
                    settingss.Add(dataGridViewFieldSettings);
                    orders.Add(order);
                }
                Sort(settingss.ToArray(), orders.ToArray());
            }
        }

        private void _DataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // e.Value is set to null first, so every early return and both catch blocks leave the
            // cell empty instead of showing an old value.
            try
            {
                DataGridViewCellValueEventArgs args = new DataGridViewCellValueEventArgs(e.ColumnIndex, e.RowIndex);
                e.Value = null;

                // Without a container there is nothing to show.
                if (_ObjectContainer == null)
                    return;

                // CacheDirty is set on layout and reload, and the first cell request afterwards
                // loads the rows now displayed.
                // Mono marks rows Displayed one by one as it paints them, so a row outside the cached
                // window is loaded when it is first asked for.
                if (_DataGridView.CacheDirty || !_LoadedObjects.ContainsKey(args.RowIndex))
                {
                    // The flag is cleared before loading. A load that fails leaves it cleared, and
                    // the next load then happens only when a requested row is missing from the
                    // cache.
                    _DataGridView.CacheDirty = false;
                    _CacheData();
                }

                // A column without field settings in its Tag stays empty.
                IDataGridViewFieldSettings settings = _DataGridView.Columns[args.ColumnIndex].Tag as IDataGridViewFieldSettings;
                if (settings == null)
                    return;
                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                if (columnValueProvider == null)
                    return;
                IObjectHolder holder;
                if (_LoadedObjects.TryGetValue(args.RowIndex, out holder))
                {
                    e.Value = columnValueProvider.QueryCellValue(holder, settings, args);
                    // A BackColorStyle property on the object sets this cell's background; an
                    // index that DesignColors.IndexToColor does not contain leaves the style as it
                    // is.
                    if (holder[PropertyTags.BackColorStyle].Exists)
                    {
                        short backColorIndex = holder[PropertyTags.BackColorStyle].ShortValue;
                        Color backColor;
                        if (DesignColors.IndexToColor.TryGetValue(backColorIndex, out backColor))
                            _DataGridView[e.ColumnIndex, e.RowIndex].Style.BackColor = backColor;
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                // A disposed holder or control shows as an empty cell instead of raising an error.
                e.Value = null;
            }
            catch (Exception)
            {
                // Этого не должно происходить,
                //  но если все-таки это случилось, отобразим что-нибудь
                e.Value = null;
            }

        }

        void _DataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            using (new ApplicationServer.ExecutionTimeTrace("ObjectContainerControl._DataGridView_EditingControlShowing()"))
            {

                // Gives the provider the editing control before the user types into it.
                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                if (columnValueProvider == null)
                    return;
                columnValueProvider.EditingControlShowing(e);
            }
        }

        void _DataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            using (new ApplicationServer.ExecutionTimeTrace("ObjectContainerControl._DataGridView_MouseDown()"))
            {
                // Clicks outside rows (headers, empty space) return before anything is forwarded.
                DataGridView.HitTestInfo hit = DataGridView.HitTest(e.X, e.Y);

                if (hit.RowIndex < 0)
                    return;

                // Only providers that also implement IColumnValueProvider2 get CellMouseDown.
                IColumnValueProvider2 columnValueProvider = this.ColumnValueProvider as IColumnValueProvider2;

                // A right click on a row that is not selected makes it the only selection, before
                // the provider sees the event, so a right click acts on the row under the cursor.
                if ((e.Button == MouseButtons.Right)
                    && (!DataGridView.Rows[hit.RowIndex].Selected))
                {
                    DataGridView.ClearSelection();
                    DataGridView.Rows[hit.RowIndex].Selected = true;
                }


                IObjectHolder holder;
                if (columnValueProvider != null && _LoadedObjects.TryGetValue(hit.RowIndex, out holder))
                    columnValueProvider.CellMouseDown(
                        holder,
                        (_DataGridView.Columns[hit.ColumnIndex].Tag as IDataGridViewFieldSettings), e);
            }
        }

        void _DataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            using (new ApplicationServer.ExecutionTimeTrace("ObjectContainerControl._DataGridView_CellContentClick()"))
            {

                // Header row and rows not yet loaded are ignored, as in CellClick.
                if (e.RowIndex < 0)
                    return;

                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                if (columnValueProvider == null)
                    return;
                IObjectHolder holder;
                if (_LoadedObjects.TryGetValue(e.RowIndex, out holder))
                    columnValueProvider.CellContentClick(holder, (_DataGridView.Columns[e.ColumnIndex].Tag as IDataGridViewFieldSettings), e);
            }
        }

        void _DataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            using (new ApplicationServer.ExecutionTimeTrace("ObjectContainerControl._DataGridView_CellContentClick()"))
            {

                // Same filtering as CellContentClick, forwarded as CellContentDoubleClick.
                if (e.RowIndex < 0)
                    return;

                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                if (columnValueProvider == null)
                    return;

                IObjectHolder holder;
                if (_LoadedObjects.TryGetValue(e.RowIndex, out holder))
                    columnValueProvider.CellContentDoubleClick(holder, (_DataGridView.Columns[e.ColumnIndex].Tag as IDataGridViewFieldSettings), e);
            }
        }

        void _DataGridView_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            using (new ApplicationServer.ExecutionTimeTrace("ObjectContainerControl._DataGridView_CellValuePushed()"))
            {

                // In VirtualMode the grid passes edited values here; they reach the provider as
                // CellValueCommited together with the cached holder of the row.
                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                if (columnValueProvider == null)
                    return;

                IObjectHolder holder;
                if (_LoadedObjects.TryGetValue(e.RowIndex, out holder))
                    columnValueProvider.CellValueCommited(
                        holder,
                        (_DataGridView.Columns[e.ColumnIndex].Tag as IDataGridViewFieldSettings), e);
            }
        }

        void _DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            using (new ApplicationServer.ExecutionTimeTrace("ObjectContainerControl._DataGridView_CellBeginEdit()"))
            {

                // Editing is refused when there is no provider or the row is not cached, because
                // then there is no holder to write into.
                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                if (columnValueProvider == null)
                {
                    e.Cancel = true;
                    return;
                }
                IObjectHolder holder;
                if (_LoadedObjects.TryGetValue(e.RowIndex, out holder))
                    columnValueProvider.CellBeginEdit(holder, (_DataGridView.Columns[e.ColumnIndex].Tag as IDataGridViewFieldSettings), e);
                else
                    e.Cancel = true;
            }
        }

        void _DataGridView_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            using (new ApplicationServer.ExecutionTimeTrace("ObjectContainerControl._DataGridView_CellParsing()"))
            {

                // The provider can convert the typed text into the cell value; rows not cached are
                // left to the grid.
                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                if (columnValueProvider == null)
                    return;

                IObjectHolder holder;
                if (_LoadedObjects.TryGetValue(e.RowIndex, out holder))
                    columnValueProvider.CellParsing(holder, (_DataGridView.Columns[e.ColumnIndex].Tag as IDataGridViewFieldSettings), e);
            }
        }

        void _DataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            using (new ApplicationServer.ExecutionTimeTrace("ObjectContainerControl._DataGridView_CellEndEdit()"))
            {

                // Ends the edit on the provider's side for rows that have a holder.
                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                if (columnValueProvider == null)
                    return;

                IObjectHolder holder;
                if (_LoadedObjects.TryGetValue(e.RowIndex, out holder))
                    columnValueProvider.CellEndEdit(holder, (_DataGridView.Columns[e.ColumnIndex].Tag as IDataGridViewFieldSettings), e);
            }
        }

        /// <summary>
        /// Loads the holders for the rows now displayed: it reads the displayed range, queries that
        /// many objects from the container at that position, lets the provider cache them, keeps
        /// holders already cached, stores clones for new rows and then applies row styles.
        /// </summary>
        private void _CacheData()
        {
            if (_IsDataCachedNow)
                return;

            _IsDataCachedNow = true;
            try
            {
                if (_ObjectContainer == null || _ObjectContainer.Count == 0)
                    return;

                int firstIndex = this.DataGridView.Rows.GetFirstRow(DataGridViewElementStates.Displayed);
                int lastIndex = this.DataGridView.Rows.GetLastRow(DataGridViewElementStates.Displayed);

                int rowCount = this.DataGridView.Rows.GetRowCount(DataGridViewElementStates.Displayed);

                // FIX hack -- some problem with estimation rows count visible on the screen
                if (lastIndex - firstIndex > rowCount)
                {
                    // Fallback that derives the range from the scroll position, taking every row
                    // to be RowTemplate.Height high. Example: scroll value 400, row height 20 and
                    // large change 200 give rows 20 to 29.
                    firstIndex = _DataGridView.VerticalScrollBar.Value / _DataGridView.RowTemplate.Height;
                    lastIndex = firstIndex + _DataGridView.VerticalScrollBar.LargeChange / _DataGridView.RowTemplate.Height - 1;
                    if (lastIndex < 0)
                        lastIndex = 0;
                }
                


                // The same range as last time needs no query. _InvalidateCache and _ClearObjects
                // reset the range to -1 to force one.
                if ((_FirstCachedRow == firstIndex) && (_LastCachedRow == lastIndex))
                    return;
                if (firstIndex < 0 || lastIndex < 0)
                    return;
                _FirstCachedRow = firstIndex;
                _LastCachedRow = lastIndex;
                // The count includes both ends: rows 20 to 29 are 10 objects.
                int count = lastIndex - firstIndex;
                count++;
                if (count == 0)
                    return;
                IColumnValueProvider columnValueProvider = this.ColumnValueProvider;
                // Position is set first, so QueryObjects starts at the first displayed row.
                _ObjectContainer.Position = firstIndex;
                IObjectHolder[] objects = _ObjectContainer.QueryObjects(count, false);
                // The provider sees the freshly queried holders for the range, before cached ones
                // replace them in the array.
                if (columnValueProvider != null)
                    columnValueProvider.CacheData(firstIndex, lastIndex, objects);

                IStyleFormatter styleFormatter = this.StyleFormatter;

                for (int i = 0; i < objects.Length; i++)
                {
                    IObjectHolder loaded;
                    // A row already cached keeps its earlier holder, so state on that holder
                    // survives scrolling, and the array entry is swapped so that styling uses it.
                    // A new row stores a clone of the queried holder.
                    if (_LoadedObjects.TryGetValue(firstIndex + i, out loaded))
                    {
                        objects[i] = loaded;
                    }
                    else
                    {
                        _LoadedObjects[firstIndex + i] = objects[i].Clone();
                    }
                }

                if (styleFormatter != null)
                    for (int i = 0; i < objects.Length; i++)
                        styleFormatter.ApplyRowStyle(objects[i], _DataGridView.Rows.SharedRow(firstIndex + i),
                                                      firstIndex + i);

            }
            finally
            {
                // Cleared in finally, so an exception during loading does not block every later
                // load.
                _IsDataCachedNow = false;
            }
        }

        /// <summary>
        /// Marks the cache dirty, resets the range and disposes every cached holder. The holders
        /// are copied out and the dictionary emptied before Dispose, so a Dispose that throws (the
        /// error is swallowed) cannot leave disposed holders in the cache.
        /// </summary>
        private void _ClearObjects()
        {
            _DataGridView.CacheDirty = true;

            _FirstCachedRow = -1;
            _LastCachedRow = -1;
            IObjectHolder[] holders = new IObjectHolder[_LoadedObjects.Values.Count];
            _LoadedObjects.Values.CopyTo(holders, 0);

            _LoadedObjects.Clear();
            foreach (IObjectHolder holder in holders)
                if (holder != null)
                    try
                    {
                        holder.Dispose();
                    }
                    catch { }


        }

        #endregion // DataGridViewEvents

        private void _ClearHeadersSortGlyphDirection()
        {
            // Removes the sort arrow from every header; Sort then sets the arrows again for the
            // new sort columns.
            for (int i = 0; i < _DataGridView.Columns.Count; i++)
            {
                _DataGridView.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;
            }
        }

        /// <summary>
        /// Runs after InitializeComponent, so these settings replace the designer's values: no
        /// automatic column sizing, header height sized automatically, no wrapping in headers and
        /// no cell borders.
        /// </summary>
        private static void _SetupDataGridView(DataGridView dataGridView)
        {
            dataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
        }

        void Columns_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Without a container there is nothing to fetch into. A null element, as a Refresh
            // action passes, is ignored by _AppendFetchedAttribute.
            if (_ObjectContainer == null)
                return;
            this._AppendFetchedAttribute((DataGridViewColumn)e.Element);
        }

        /// <summary>
        /// Adds the column's attribute tag to the container's fetched attributes. For an attribute
        /// of type 0x0F00 (flags removed) whose category has a display attribute, it also adds a
        /// TableObjectRule that ties the index just added (Count - 1 right after the Add) to that
        /// display attribute.
        /// </summary>
        private void _AppendFetchedAttribute(DataGridViewColumn dataGridViewColumn)
        {
            if (_ObjectContainer == null)
                return;
            if (dataGridViewColumn == null)
                return;
            IFieldSettings fieldSettings = dataGridViewColumn.Tag as IFieldSettings;

            if (fieldSettings == null)
                return;
            if (fieldSettings.Attribute == null)
                return;

            _ObjectContainer.FetchedAttributes.Add(fieldSettings.Attribute.Tag);

            ICategoryDescriptionHolder categoryDescriptionHolder = GetFieldSettingsCategoryForDisplayAttribute(fieldSettings);
            if (PropertyTag.TypeRemoveFlags(fieldSettings.Attribute.Tag.Type) == 0x0F00 &&
                categoryDescriptionHolder != null &&
                categoryDescriptionHolder.DisplayAttribute != null)
                _ObjectContainer.ObjectRules.Add(new DS.TableObjectRule(
                    _ObjectContainer.FetchedAttributes.Count - 1, categoryDescriptionHolder.DisplayAttribute.Tag));
        }

        /// <summary>
        /// ContainedCategory is used first and ViewCategory is the fallback. The result is null
        /// when the settings have no attribute or neither category exists. _FillSortOrders also
        /// tries ParentCategory; this method does not.
        /// </summary>
        internal static ICategoryDescriptionHolder GetFieldSettingsCategoryForDisplayAttribute(IFieldSettings fieldSettings)
        {
            if (fieldSettings.Attribute == null)
                return null;
            ICategoryDescriptionHolder categoryDescriptionHolder = fieldSettings.Attribute.ContainedCategory;
            if (categoryDescriptionHolder == null)
                categoryDescriptionHolder = fieldSettings.Attribute.ViewCategory;
            return categoryDescriptionHolder;
        }

        #endregion

        #region --------------------------------------------------- Restricting

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDictionary<string, TableRestriction> Restrictions
        {
            // Changes take effect only at the next _PrepareRestrict, that is on
            // RestrictObjectContainer, on a reload that reloads the container, or when a container
            // is loaded.
            get { return _Restrictions; }
        }


        /// <summary>
        /// Restricts current container with restrict -- block messages container
        /// </summary>
        /// <param name="restriction"></param>
        public void RestrictObjectContainer(TableRestriction? restriction)
        {
            // The selection is stored by OID, the container restricted and its row count re-read,
            // and the selection restored with a scroll back to the first selected row that was on
            // screen. ContentChanged and a preview refresh follow.
            using (new SystemWaitCursor())
            {

                _SelectionState.Store(_ObjectOIDs);
                try
                {
                    _Restriction = restriction;
                    this._PrepareRestrict();
                    // false means _ObjectContainer.Reload is not called; _InvalidateCache re-reads
                    // the OID list through GetObjectOIDs.
                    _ReloadData(false);
                }
                finally
                {
                    _SelectionState.Restore(_ObjectOIDs, true);
                }
                if (ContentChanged != null)
                    ContentChanged(this, EventArgs.Empty);

                ReloadSelectionInplaceFormsPreview();
            }
        }

        /// <summary>
        /// Combines the named restrictions, the current one and the selection provider's
        /// ContentsRestriction as parts of one restriction of type DS.resAND. With no parts at all,
        /// the container's restriction is cleared instead of being set to an empty one.
        /// </summary>
        private void _PrepareRestrict()
        {
            if (_ObjectContainer == null)
                return;

            TableRestriction mainRestrict = new TableRestriction();
            mainRestrict.RestrictionType = DS.resAND.ConstVal;

            TableRestriction[] restrictions = Sets.GetValueArray(this.Restrictions);
            List<object> restrictions1 = new List<object>();
            for (int i = 0; i < restrictions.Length; i++)
            {
                restrictions1.Add(restrictions[i]);
            }

            if (_Restriction != null)
                restrictions1.Add(_Restriction.Value);

            // Reading Selection creates the SelectionProvider on first use, so this also works
            // before anything else has asked for it.
            if (this.Selection != null)
                if (((ISelectionProvider2)Selection).ContentsRestriction != null)
                    restrictions1.Add(((ISelectionProvider2)Selection).ContentsRestriction.Value);

            mainRestrict.Restriction = restrictions1.ToArray();

            if (
                mainRestrict.Restriction.Length == 0
                )
            {
                _ObjectContainer.ClearRestriction();
                return;
            }
            _ObjectContainer.Restriction = mainRestrict;
        }



        #endregion // Restricting

        #region  --------------------------------------- IObjectContainerView implementation
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDataGridViewFieldSettingsCollection Columns
        {
            // Columns added here create real grid columns whose Tag is their settings.
            get { return _FieldSettingsCollection;}
        }

        /// <summary>
        /// Raised after RestrictObjectContainer and after each row event that the container
        /// reports.
        /// </summary>
        public event EventHandler ContentChanged;
        public event EventHandler SelectionChanged;

       
        /// <summary>
        /// Gets <see cref="DataGridView"/>, for outher interactions.
        /// </summary>
        public DataGridView DataGridView
        {
            // The inner grid; handlers here assume each of its columns carries field settings in
            // Tag.
            get { return _DataGridView; }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IObjectContainer ObjectContainer
        {
            // Setting the property always goes through _LoadContainer, even for the same container
            // or for null, so the old container, the cache and the preview are torn down first.
            get { return _ObjectContainer; }
            set { _LoadContainer(value); }
        }

        private void _LoadContainer(IObjectContainer objectContainer)
        {
            // The preview form is shut down and its changes are forgotten; once the handle exists
            // this happens on the control's thread through SynchronizeInvoker.
            if (this.Created)
                SynchronizeInvoker.Invoke(this, this.ForceShutdownFormPreview);
            else
                ForceShutdownFormPreview();

            // _ClearAll unadvises and drops the old container, then empties the grid rows and the
            // cache.
            _ClearAll();
            
            lock (this)
            {
                _ObjectContainer = objectContainer;
                if (objectContainer == null)
                    return;

                // Containers whose attribute has a contained category also fetch the ObjectReaded
                // flag, and the default formatter then shows objects that are not yet read in
                // bold.
                if (_ObjectContainer.ContainerAttribute != null && _ObjectContainer.ContainerAttribute.ContainedCategory != null)
                {
                    _ObjectContainer.FetchedAttributes.Add(PropertyTags.ObjectReaded);
                    _DefaultStyleFormatter.FormatUnreadedObjects = true;
                }
            }

            // Fetched attributes, restriction and sort orders are set on the container before
            // _InternalGetDataCount asks it for the OIDs.
            _InitializeObjectContainer();
            this._PrepareRestrict();
            this._PrepareSortOrders();
            // Set so that the selection made below does not drive the preview; the preview is
            // updated once, after the finally block.
            _InUpdateFormsSupportSelection = true;

            try
            {
                _InternalGetDataCount();

                this._UpdatePreviewStatus();
                // A selection requested through SetSelection before any container existed is
                // applied now. Otherwise the first row is selected if no row is.
                if (this._SelectionProvider != null
                    && this._SelectionProvider.DefferedObjectsToSelect != null)
                {
                    this._SelectionProvider.SetSelection(this._SelectionProvider.DefferedObjectsToSelect);
                }
                else
                {
                    this._SetSelectionOnFirstItem(DataGridViewElementStates.None);
                }


                try
                {
                    // Row event subscription comes last, and a failure there is swallowed, which
                    // leaves the grid filled but not updated by the container.
                    _ObjectContainer.Advise(this);
                }
                catch { }
            }
            finally
            {
                _InUpdateFormsSupportSelection = false;
            }
            ReloadSelectionInplaceFormsPreview();

        }

        private void _SetSelectionOnFirstItem(DataGridViewElementStates additionalState)
        {
            // Selects row 0 only when no row has Selected plus additionalState; with None this
            // means no row is selected at all. An empty grid stays unselected.
            if (this.DataGridView.Rows.GetFirstRow(
                DataGridViewElementStates.Selected | additionalState) == -1)
            {
                if (this.DataGridView.RowCount > 0)
                    this.DataGridView.Rows[0].Selected = true;
            }
        }

        void _ReleaseObjectContainer()
        {
            // Unadvise errors are swallowed, so the container is always dropped. _ObjectOIDs goes
            // with it, which makes SelectionState.Store and Restore no-ops until the next count.
            lock (this)
            {
                if (_ObjectContainer == null)
                    return;
                try
                {
                    _ObjectContainer.Unadvise(this);
                }
                catch
                {
                }
                _ObjectContainer = null;
                _ObjectOIDs = null;
            }
        }

        private void _PrepareSortOrders()
        {
            // Fixed sort orders are added before the column sorts, so they come first in the
            // container's list. A container without SortOrders is left as it is.
            if (_ObjectContainer == null || _ObjectContainer.SortOrders == null)
                return;

            _ObjectContainer.SortOrders.Clear();
            foreach (DS.SortOrder order in _FixedSortOrders)
            {
                _ObjectContainer.SortOrders.Add(order);
            }

            foreach (DS.SortOrder order in _SortOrders)
            {
                _ObjectContainer.SortOrders.Add(order);
            }

            
        }

        /// <summary>
        /// _FixedSortOrders is set by SetFixedSort only; header clicks and Sort rebuild
        /// _SortOrders.
        /// </summary>
        private ObjectModel.Data.Collections.SortOrders _FixedSortOrders = new ObjectModel.Data.Collections.SortOrders();
        private ObjectModel.Data.Collections.SortOrders _SortOrders = new ObjectModel.Data.Collections.SortOrders();

        /// <summary>
        /// Appends columns to <see cref="IObjectContainer.FetchedAttributes"/>
        /// </summary>
        private void _InitializeObjectContainer()
        {
            // Columns that existed before the container was assigned are added here; columns added
            // later arrive through Columns_CollectionChanged.
            for (int i = 0; i < _DataGridView.Columns.Count; i++)
            {
                _AppendFetchedAttribute(_DataGridView.Columns[i]);
            }
        }

        /// <summary>
        /// Marks the row cache stale. With a container, it re-reads the OID list, first reapplying
        /// restrictions and calling Reload when asked to. Without a container it empties the grid
        /// instead.
        /// </summary>
        private void _InvalidateCache(bool reloadObjectContainer)
        {
            _DataGridView.CacheDirty = true;

            _FirstCachedRow = -1;
            _LastCachedRow = -1;

            if (_ObjectContainer != null)
            {
                if (reloadObjectContainer)
                {
                    this._PrepareRestrict();
                    _ObjectContainer.Reload();
                    _InternalGetDataCount();
                    return;
                }
                _InternalGetDataCount();
                return;
            }

            _DataGridViewClearRows();
        }

        private void _DataGridViewClearRows()
        {
            // Runs on the grid's thread; errors while clearing rows or the cache are swallowed.
            if (_DataGridView.InvokeRequired)
            {
                SynchronizeInvoker.Invoke(_DataGridView, _DataGridViewClearRows);
                return;
            }

            using (new SystemWaitCursor())
            {
                try
                {
                    _DataGridView.RowCount = 0;
                    this._ClearObjects();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Получить количество объектов, на которое рассчитана таблица
        /// </summary>
        private void _InternalGetDataCount()
        {
            // Refreshes _ObjectOIDs and resizes the grid, keeping the scroll position when that
            // row still exists. Callers make sure _ObjectContainer is not null. Example: row 50 on
            // top and 30 rows after a reload leaves the grid at the top; 80 rows keeps row 50 on
            // top.
            int count;

            lock (this)
            {
                _ObjectOIDs = _ObjectContainer.GetObjectOIDs(0, true);
                count = _ObjectOIDs.Length;
            }

            // An empty result clears the rows and the cache through _DataGridViewClearRows.
            if (count == 0)
            {
                this._DataGridViewClearRows();
                return;
            }

            if (_DataGridView.InvokeRequired)
            {
                SynchronizeInvoker.Invoke(_DataGridView,
                    delegate
                    {
                        int firstIndex = _DataGridView.FirstDisplayedScrollingRowIndex;
                        // RowCount drops to 0 before the new count is set, so the grid rebuilds
                        // all its virtual rows even when the count has not changed.
                        _DataGridView.Rows.Clear();
                        _DataGridView.RowCount = 0;
                        _DataGridView.RowCount = count;
                        if (firstIndex >= 0 && _DataGridView.RowCount > firstIndex)
                            _DataGridView.FirstDisplayedScrollingRowIndex = firstIndex;

                    });
            }
            else
            {
                int firstIndex = _DataGridView.FirstDisplayedScrollingRowIndex;
                _DataGridView.Rows.Clear();
                _DataGridView.RowCount = 0;
                _DataGridView.RowCount = count;
                if (firstIndex >= 0 && _DataGridView.RowCount > firstIndex)
                    _DataGridView.FirstDisplayedScrollingRowIndex = firstIndex;
            }



            // Cached holders are dropped because their row indexes may now refer to other objects.
            _ClearObjects();
        }

        private void _ClearAll()
        {
            // The container is released first, so _InvalidateCache(false) finds none and clears
            // the grid rows.
            _ReleaseObjectContainer();
            _InvalidateCache(false);
            _ClearObjects();
        }
        #endregion // IObjectContainerView implementation

        #region ------------------------------------------------ PreviewSupport

        /// <summary>
        /// Hides (and shutdown all visible inplace forms) Preview form
        /// </summary>
        public bool HideFormPreview()
        {
            // Returns false only when the user cancels closing the preview form. Otherwise it
            // hides the splitter, which is what FormPreviewVisible reads, disposes the
            // FormsSupport and resets the preview to the placeholder.
            if (!this.FormPreviewVisible)
                return true;
            if (this.ShutdownPreviewForm() == ShutdownStatus.UserCancel)
                return false;

            _Splitter.Visible = false;

            lock (this)
            {
                if (_FormsSupport != null)
                {
                    _FormsSupport.InplaceFormCreated -= this._FormsSupport_InplcaeFormCreated;
                    Disposable.TryDisposeAndClear(ref _FormsSupport);
                }
            }
            this._UpdatePreviewStatus();
            this.ReloadSelectionInplaceFormsPreview();

            return true;
        }

        public void ShowFormPreview()
        {
            // Showing the splitter turns preview mode on; _UpdatePreviewStatus then creates the
            // FormsSupport if a ViewSite is available, and the current selection is loaded into
            // it.
            if (this.FormPreviewVisible)
                return;

            _Splitter.Visible = true;
            this._UpdatePreviewStatus();
            this.ReloadSelectionInplaceFormsPreview();
        }

        public Size ObjectContainerInplaceFormSizeWithPreview
        {
            // Updated by the layout engine on every layout with preview, and saved by
            // SaveComponentSettings.
            get { return _ObjectContainerInplaceFormSizeWithPreview; }
            set { _ObjectContainerInplaceFormSizeWithPreview = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FormPreviewVisible
        {
            // The splitter's visibility is the only flag for preview mode.
            get { return _Splitter.Visible; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Orientation FormPreviewOrientation
        {
            // Horizontal puts the preview below the grid (splitter docked Top) and Vertical beside
            // it (docked Left). The getter reports Horizontal for any dock other than Left, and
            // the setter ignores other values.
            get
            {
                if (_Splitter.Dock != DockStyle.Left)
                    return Orientation.Horizontal;
                return Orientation.Vertical;
            }
            set
            {
                switch (value)
                {
                    case Orientation.Horizontal:
                        _Splitter.Dock = DockStyle.Top;
                        break;
                    case Orientation.Vertical:
                        _Splitter.Dock = DockStyle.Left;
                        break;
                    default:
                        break;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SplitterDistance { get; set; }

        public IForm ActivePreviewInplaceForm
        {
            get
            {
                // Null without a FormsSupport; the value is read under the lock.
                lock (this)
                {
                    if (_FormsSupport != null)
                        return _FormsSupport.CurrentInplaceForm;
                    return null;
                }
            }
        }

        public ShutdownStatus ShutdownPreviewForm()
        {
            // Asks the current preview form. UserCancel is passed back; UserWantSaveChanges saves,
            // showing any error, and then closes; any other answer closes. Every result other than
            // UserCancel returns Done.
            if (this.FormPreviewVisible == false)
                return ShutdownStatus.Done;

            ShutdownStatus state = this.FormPreviewQueryShutdown(ShutdownMode.QuerySaveChanges);

            switch (state)
            {
                case ShutdownStatus.UserCancel:
                    return state;
                case ShutdownStatus.UserWantSaveChanges:
                    {
                        try
                        {
                            FormsSupport formsSupport;
                            lock (this)
                            {
                                // The field is copied under the lock and used outside it, so
                                // SaveObject does not run while the lock is held.
                                formsSupport = _FormsSupport;
                            }
                            if (formsSupport != null)
                                formsSupport.SaveObject();
                        }
                        catch (Exception ex)
                        {
                            FUIS.ErrorUI.ExceptionForm.ShowException(ex, String.Empty);
                        }
                        goto default;
                    }
                case ShutdownStatus.Done:
                default:
                    this.ForceShutdownFormPreview();
                    break;
            }
            return ShutdownStatus.Done;
        }

        public ShutdownStatus FormPreviewQueryShutdown(ShutdownMode shutdownMode)
        {
            // Done when there is no preview form to ask.
            FormsSupport formsSupport;
            lock (this)
            {
                formsSupport = _FormsSupport;
            }

            if (formsSupport != null &&
                formsSupport.CurrentInplaceForm != null)
                return formsSupport.CurrentInplaceForm.QueryShutdown(shutdownMode);
            return ShutdownStatus.Done;
        }

        public void ForceShutdownFormPreview()
        {
            // Also forgets the last previewed object, so the next selection reload does not skip
            // as the same object.
            _LastSelectedIndex = -1;
            _LastSelectedObjectOID = ApplicationServer.Converters.OID.Unspecified;
            FormsSupport formsSupport;
            lock (this)
            {
                formsSupport = _FormsSupport;
            }
            if (formsSupport != null)
                formsSupport.ShutdownInplaceForm(ShutdownMode.ForgetChanges);
        }

        private void _UpdatePreviewStatus()
        {
            // FormsSupport is created only in preview mode and only once a ViewSite is known; it
            // gets the current linked document values.
            if (!this.FormPreviewVisible)
                return;

            lock (this)
            {
                if (_FormsSupport == null && this.ViewSite != null)
                {
                    _FormsSupport = new FormsSupport(_SelectionContext, ViewSite, null, null);
                    _FormsSupport.InplaceFormCreated += this._FormsSupport_InplcaeFormCreated;
                    _FormsSupport.ShowLinkedDocument = this.ShowLinkedDocument;
                    _FormsSupport.LinkedDocumentParentOID = this.LinkedDocumentParentOID;
                }
            }
        }

        /// <summary>
        /// Adds the control of a new preview form to this control so the layout engine can place
        /// it. A form whose control already has a handle is not added again.
        /// </summary>
        private void _FormsSupport_InplcaeFormCreated(object sender, EventArgs e)
        {
            FormsSupport formsSupport;
            lock (this)
            {
                formsSupport = _FormsSupport;
            }
            if (formsSupport == null)
                return;

            if (!formsSupport.IsInplaceFormInstanceCreated)
                return;

            if (formsSupport.CurrentInplaceForm.Control.Created)
                return;

            this.Controls.Add(formsSupport.CurrentInplaceForm.Control);
        }

        #endregion // PreviewSupport

        #region ---------------------------------------------------- Cell Support

        /// <summary>
        /// Gets or sets <see cref="IColumnValueProvider"/>.
        /// </summary>
        /// <remarks>
        /// Used for additional functionality.
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IColumnValueProvider ColumnValueProvider
        {
            // Defaults to DataGridViewColumnValueProvider.Instance. With null, every cell stays
            // empty, edits are refused and the other events are ignored.
            get { return _ColumnValueProvider; }
            set { _ColumnValueProvider = value; }
        }


        /// <summary>
        /// Gets <see cref="IColumnValueProvider2"/> - default <see cref="IColumnValueProvider"/>
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IColumnValueProvider2 DefaultColumnValueProvider
        {
            // Always the shared DataGridViewColumnValueProvider.Instance, whatever
            // ColumnValueProvider is now.
            get { return DataGridViewColumnValueProvider.Instance; }
        }

        IColumnValueProvider _ColumnValueProvider = DataGridViewColumnValueProvider.Instance;
        #endregion // CellSupport

        #region --------------------------------------------------- StyleFormatter

        /// <summary>
        /// Gets default <see cref="IStyleFormatter"/>.
        /// </summary>
        public IDefaultStyleFormatter DefaultStyleFormatter
        {

            // The same object that StyleFormatter returns while none has been set.
            get { return _DefaultStyleFormatter; }
        }

        /// <summary>
        /// Row formatter used when no other is set. Row styling depends only on the ObjectReaded
        /// flag, and only while FormatUnreadedObjects is on; cell styles are never changed.
        /// </summary>
        private class DefaultStyleFormatterClass : IDefaultStyleFormatter, IStyleFormatter
        {
            public DefaultStyleFormatterClass(DataGridView dataGridView)
            {
                _DataGridView = dataGridView;
            }

            private DataGridView _DataGridView;

            public void ApplyRowStyle(IObjectHolder rowObject, DataGridViewRow row, int rowIndex)
            {
                // Read objects lose a bold font; objects not read, or with the flag not set,
                // become bold. A shared row (Index -1) is replaced by the real row before it is
                // made bold, since a style set on a shared row applies to every row sharing it.
                if (this.FormatUnreadedObjects && rowObject != null)
                {
                    IObjectPropertyHolder readedProperty = rowObject[PropertyTags.ObjectReaded];
                    if (readedProperty != null)
                        if (readedProperty.Exists && readedProperty.BoolValue)
                        {
                            if (row.Index >= 0)
                                if (row.DefaultCellStyle.Font != null && row.DefaultCellStyle.Font.Bold)
                                    row.DefaultCellStyle.Font = null;
                        }
                        else
                        {
                            if (row.Index < 0 && rowIndex >= 0)
                                row = _DataGridView.Rows[rowIndex];
                            if (row.DefaultCellStyle.Font != null && row.DefaultCellStyle.Font.Bold)
                                return;
                            // The bold font is built from the grid's default cell font.
                            row.DefaultCellStyle.Font = new Font(row.DataGridView.DefaultCellStyle.Font, FontStyle.Bold);
                        }
                    else
                    if (row.Index >= 0)
                        if (row.DefaultCellStyle.Font != null && row.DefaultCellStyle.Font.Bold)
                            row.DefaultCellStyle.Font = null;
                }
            }


            /// <summary>
            /// Gets or sets indication, that to draw bolded rows for unreaded objects.
            /// </summary>
            internal bool FormatUnreadedObjects { get; set; }


            public void ApplyCellStyle(IObjectHolder rowObject, DataGridViewCellStyle dataGridViewCellStyle, IDataGridViewFieldSettings columnFieldSettings, int rowIndex, int columnIndex, out bool applyed)
            {
                // Cell styles stay as they are and nothing is reported as applied, so the grid
                // formats the values itself.
                applyed = false;
            }
            


            #region IDefaultStyleFormatter Members

            public DataGridViewCellBorderStyle CellBorderStyle
            {
                get
                {
                    // Passes straight through to the grid.
                    return _DataGridView.CellBorderStyle;
                }
                set
                {
                    _DataGridView.CellBorderStyle = value;
                }
            }

            #endregion
        }

        /// <summary>
        /// Gets or sets <see cref="IStyleFormatter"/> - object, that is responsible for the
        /// cell style and row style applying.
        /// </summary>
        /// <remarks>
        /// If the value is <b>null</b> use <see cref="IDefaultStyleFormatter"/>, witch applies system specified styles.
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStyleFormatter StyleFormatter
        {
            get
            {
                // Setting null only means the default formatter is filled in again at the next
                // read.
                if (_StyleFormatter == null)
                    _StyleFormatter = this._DefaultStyleFormatter;
                return _StyleFormatter;

            }
            set { _StyleFormatter = value; }
        }

        /// <summary>
        /// Gets the control itself.
        /// </summary>
        public Control Control
        {
            // Lets callers reach this control through the view interface.
            get { return this; }
        }

        #endregion // StyleFormatter

        #region ---------------------------------------------------- Sorting

        public void SetFixedSort(IDataGridViewFieldSettings[] fields, SortOrder[] orders)
        {
            // Records fixed orders only; they reach the container through _PrepareSortOrders at
            // the next Sort or container load. No grid is passed, so no header arrows are set, but
            // the fields' SortIndex and SortOrder are.
            _FillSortOrders(fields, orders, null, _FixedSortOrders);
        }

        public void Sort(IDataGridViewFieldSettings[] fields, SortOrder[] orders)
        {
            // Clears all header arrows, rebuilds _SortOrders and the arrows for columns of this
            // grid, pushes fixed and user orders into the container and re-reads the rows, keeping
            // the selection by OID and scrolling to it. Null arrays clear the user sort.
            using (new SystemWaitCursor())
            {
                _SelectionState.Store(_ObjectOIDs);
                try
                {
                    _ClearHeadersSortGlyphDirection();
                    _FillSortOrders(fields, orders, _DataGridView, _SortOrders);
                    this._PrepareSortOrders();
                    _ReloadData(false);
                }
                finally
                {
                    _SelectionState.Restore(_ObjectOIDs, true);
                }
            }
        }

        private static void _FillSortOrders(IDataGridViewFieldSettings[] fields, SortOrder[] orders, DataGridView dataGridView, ObjectModel.Data.Collections.SortOrders sortOrders)
        {
            // Skips fields without an attribute or with a type that cannot be sorted, and, when a
            // grid is given, columns of another grid. orders must be at least as long as fields.
            sortOrders.Clear();
            if (fields != null)
                for (int i = 0; i < fields.Length; i++)
                {
                    if (fields[i].Attribute != null && _IsSortedType(fields[i].Attribute.Tag.Type))
                    {
                        if (dataGridView != null)
                        {
                            if (!fields[i].DataGridViewColumn.DataGridView.Equals(dataGridView))
                                continue;

                            if (fields[i].DataGridViewColumn.SortMode != DataGridViewColumnSortMode.NotSortable)
                                fields[i].DataGridViewColumn.HeaderCell.SortGlyphDirection = orders[i];
                        }
                        DS.SortOrder sortOrder = new DS.SortOrder();
                        sortOrder.Order = _ToDSSortOreser(orders[i]);
                        // 0x0F00 attributes sort by an ObjectSortTag that pairs the attribute with
                        // its category's display attribute: ContainedCategory, then ViewCategory,
                        // then ParentCategory. Without one the field is skipped.
                        if (PropertyTag.TypeRemoveFlags(fields[i].Attribute.Tag.Type) == 0x0F00)
                        {
                            ICategoryDescriptionHolder catetgoryHolder = fields[i].Attribute.ContainedCategory;
                            if (catetgoryHolder == null)
                                catetgoryHolder = fields[i].Attribute.ViewCategory;
                            if (catetgoryHolder == null)
                                catetgoryHolder = fields[i].Attribute.ParentCategory;
                            if (catetgoryHolder == null || catetgoryHolder.DisplayAttribute == null)
                                continue;
                            ObjectSortTag tag = new ObjectSortTag();
                            tag.ObjectPropertyTag = fields[i].Attribute.Tag;
                            tag.SimplePropertyTag = catetgoryHolder.DisplayAttribute.Tag;
                            sortOrder.SortProperty.SetObjectPropertyTag(tag);
                        }
                        else
                        {
                            sortOrder.SortProperty.SetPropertyTag(fields[i].Attribute.Tag);
                        }
                        // SortIndex is the field's position in the input array, so skipped fields
                        // leave gaps. Example: with A, B, C and B skipped, A gets 0 and C gets 2.
                        fields[i].SortIndex = i;
                        fields[i].SortOrder = orders[i];
                        sortOrders.Add(sortOrder);
                    }
                }
        }

        /// <summary>
        /// Проверяет, является ли тип поля сортируемым
        /// </summary>
        private static bool _IsSortedType(short propType)
        {
            // Multi-valued types are never sortable; otherwise only the listed type codes, with
            // the MU flag removed, are.
            if (PropertyTag.IsMVFlagSet(propType))
                return false;
            switch (PropertyTag.TypeRemoveMUFlag(propType))
            {
                case 0x2:
                case 0x3:
                case 0x4:
                case 0x0005:
                case 0x0006:
                case 0x0B:
                case 0x0014:
                case 0x001E:
                case 0x001F:
                case 0x0040:
                case 0x0F00:
                    return true;
                default:
                    return false;
            }
        }



        private static short _ToDSSortOreser(SortOrder sortOrder)
        {
            // Ascending maps to 0 and Descending to 1. None throws, so callers must not pass
            // SortOrder.None for a field that will be sorted.
            switch (sortOrder)
            {
                case SortOrder.Ascending:
                    return 0x00;
                case SortOrder.Descending:
                    return 0x01;
                default:
                    throw new ApplicationException(Resource.InvalidSortOrederDirection);
            }
        }


        #endregion // Sorting

        #region ---------------------------------------------------------- Data Reloading

        /// <summary>
        /// Performs full data reloading from the server side and
        /// reload all data to the UI.
        /// </summary>
        public void FullDataReload()
        {
            // Same as Reload.
            this.Reload();
        }

        /// <summary>
        /// Performs full data reloading from the server side and
        /// reload all data to the UI.
        /// </summary>
        public void Reload()
        {
            // Reloads the container itself, then restores the selection without scrolling to it.
            _SelectionState.Store(_ObjectOIDs);
            try
            {
                this._ReloadData(true);
            }
            finally
            {
                _SelectionState.Restore(_ObjectOIDs, false);
            }
        }

        private bool InReloadData { get { return _InReloadData; } }

        private Timer InvalidateTimer
        {
            // Created enabled on first use; the tick handler stops it, so each Start gives one
            // repaint.
            get
            {
                if (_InvalidateTimer == null)
                {
                    _InvalidateTimer = new Timer();
                    _InvalidateTimer.Interval = 300;
                    _InvalidateTimer.Tick += new EventHandler(_InvalidateTimer_Tick);
                    _InvalidateTimer.Enabled = true;

                }
                return _InvalidateTimer;
            }
        }

        private void _InvalidateTimer_Tick(object sender, EventArgs e)
        {
            InvalidateTimer.Stop();
            _DataGridView.Invalidate();
            _DataGridView.Update();
        }

        private void _ReloadData(bool reloadObjectContainer)
        {
            // _InReloadData makes the ISelectionContext Count report 0 during the rebuild. If the
            // row count changed, the selection-changed handler runs once afterwards; while
            // SelectionState holds a stored selection that call is skipped, and Restore raises the
            // change instead.
            int count = _DataGridView.RowCount;
            _InReloadData = true;
            try
            {
                _InvalidateCache(reloadObjectContainer);
                // Stop then Start restarts the 300 ms delay, so several reloads in a row cause one
                // repaint.
                InvalidateTimer.Stop();
                InvalidateTimer.Start();
            }
            finally
            {
                _InReloadData = false;
            }
            if (count != _DataGridView.RowCount)
                this._DataGridView_SelectionChanged(_DataGridView, EventArgs.Empty);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Tears down in this order: selection provider, timer, container subscription, grid
            // handlers, columns, preview, cached holders and finally the grid.
            if (disposing)
            {
                if (_SelectionProvider != null)
                {
                    _SelectionProvider.Dispose();
                    _SelectionProvider = null;
                }
                if (_InvalidateTimer != null)
                {
                    _InvalidateTimer.Tick -= new EventHandler(_InvalidateTimer_Tick);
                    _InvalidateTimer.Dispose();
                    _InvalidateTimer = null;
                }
                this._ReleaseObjectContainer();
                this._UnadviseFromDataGridEvents();

                if( _FieldSettingsCollection != null )
                {
                    _FieldSettingsCollection.Clear();
                    _FieldSettingsCollection = null;
                }
                lock (this)
                {
                    if (_FormsSupport != null)
                        _FormsSupport.InplaceFormCreated -= this._FormsSupport_InplcaeFormCreated;
                    Disposable.TryDisposeAndClear(ref _FormsSupport);
                }
                this._ClearObjects();
                _DataGridView.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region -------------------------------------------------- ISelectionProvider implementation

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISelectionProvider3 Selection
        {
            get
            {
                // Created on first read, so the getter never returns null.
                if (_SelectionProvider == null)
                    _SelectionProvider = new SelectionProvider(this);
                return _SelectionProvider;
            }
        }

        #endregion //ISelectionProvider implementation





        /// <summary>
        /// Used by the container's row events: the rows are re-read without reloading the
        /// container, and the selection is restored without scrolling.
        /// </summary>
        private void _ReloadDataAndRestoreSelection()
        {
            _SelectionState.Store(_ObjectOIDs);
            try
            {
                this._ReloadData(false);
            }
            finally
            {
                _SelectionState.Restore(_ObjectOIDs, false);
            }
        }

        #region -------------------------------------------------- IContainerEvents implementation

        /// <summary>
        /// Every row change leads to the same full re-read and ContentChanged. Exceptions are
        /// written to Trace and not rethrown.
        /// </summary>
        public virtual void OnRowsAdded(DS.OID[] rowOIDs, TPropertyTag[] containerTags)
        {
            try
            {
                this._ReloadDataAndRestoreSelection();
                if (ContentChanged != null)
                    ContentChanged(this, EventArgs.Empty);

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }



        /// <summary>
        /// Handled in the same way as OnRowsAdded.
        /// </summary>
        public virtual void OnRowsDeleted(DS.OID[] rowOIDs, TPropertyTag[] containerTags)
        {
            try
            {
                this._ReloadDataAndRestoreSelection();
                if (ContentChanged != null)
                    ContentChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Handled in the same way as OnRowsAdded.
        /// </summary>
        public virtual void OnRowsModified(DS.OID[] rowOIDs, TPropertyTag[][] modifiedTags)
        {
            try
            {
                this._ReloadDataAndRestoreSelection();
                if (ContentChanged != null)
                    ContentChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Handled in the same way as OnRowsAdded.
        /// </summary>
        public virtual void OnTableReload()
        {
            try
            {
                this._ReloadDataAndRestoreSelection();
                if (ContentChanged != null)
                    ContentChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        #endregion // IContainerEvents implementation

        #region ----------------------------------------------------- ISelectionContext implementation

        /// <summary>
        /// Indicate, that this selection context is active
        /// </summary>
        public bool IsContextActive
        {
            get { return true; }
        }

        public int Count
        {
            get
            {
                // Reports 0 while _ReloadData runs, otherwise the number of selected rows.
                if (this.InReloadData)
                    return 0;
                return this.Selection.GetSelectedRowCount();
            }
        }

        public virtual ISelectedItem this[int index]
        {
            get 
            {
                // Walks the selection to the index-th selected row, queries that one object from
                // the container at its position and restores the previous Position, without the
                // row cache. An index past the last selected row falls back to the first one; null
                // when nothing is selected.
                int idx = this.Selection.GetFirstSelectedIndex();
                int i = 0;
                if (idx < 0)
                    return null;
                if (i != index)
                {
                    int ci = idx;
                    while ((ci = this.Selection.GetNextSelectedIndex(ci)) != -1)
                    {
                        i++;
                        if (i == index)
                        {
                            idx = ci;
                            break;
                        }
                    }
                }
                int currentPosition = _ObjectContainer.Position;
                IObjectHolder holder = null;
                try
                {
                    _ObjectContainer.Position = idx;
                    holder = _ObjectContainer.QueryObjects(1, true)[0];
                }
                finally
                {
                    _ObjectContainer.Position = currentPosition;
                }
                return new SelectedItem(holder, null);
            }
        }

        public void SelectItems(params ISelectedItem[] items)
        {
            // A null or empty list leaves the selection unchanged, since SetSelection ignores
            // empty input.
            if (items == null)
                items = new ISelectedItem[] { };

            DS.OID[] oids = new DS.OID[items.Length];

            for (int i = 0; i < items.Length; i++)
                oids[i] = items[i].Object.Id;

            this.Selection.SetSelection(oids);
        }

        public void SelectAll()
        {
        }

        public event EventHandler AfterSelect;

        public event System.ComponentModel.CancelEventHandler BeforeSelect;

        public event ContextEventHandler ContextChanged;

        #endregion // ISelectionContext implementation

        #region ------------------------------------------------  IFormContainer implementation

        public IViewSite ViewSite
        {
            // A ViewSite set explicitly wins; otherwise the container session's, or null without
            // container or session.
            get
            {
                if (_ViewSite != null)
                    return _ViewSite;
                if (_ObjectContainer == null || _ObjectContainer.Session == null)
                    return null;
                return _ObjectContainer.Session.ViewSite;
            }
            set { _ViewSite = value; }
        }

        #endregion //IFormContainer implementation 

        #region ------------------------------------------------- View implementation

        public override LayoutEngine LayoutEngine
        {
            // The layout engine places every child by hand; the designer's docking is not used for
            // layout.
            get { return ObjectContainerControlLayoutEngine.Instance; }
        }

        private Size _DataGridViewSize;

        protected Size DataGridViewSize
        {
            get
            {
                // After a drag of the vertical splitter, the getter clears the flag, stores the
                // grid's new width (or height when docked Top) and saves the settings.
                if (this.FormPreviewVisible)
                {
                    if (this._SplitterVerticalMoving)
                    {
                        _SplitterVerticalMoving = false;
                        if (_Splitter.Dock == DockStyle.Top)
                            _DataGridViewSize = new Size(_DataGridViewSize.Width, _DataGridView.Size.Height);
                        else
                            _DataGridViewSize = new Size(_DataGridView.Size.Width, _DataGridViewSize.Height);

                        this.SaveComponentSettings();
                    }
                }

                return _DataGridViewSize;
            }
        }

        /// <summary>
        /// Set by _Splitter_SplitterMoving during a drag; while it is set, the layout engine keeps
        /// the width the user dragged to instead of the saved one.
        /// </summary>
        private bool _SplitterVerticalMoving = false;
        public bool IsVerticalSplitterMoved
        {
            get
            {
                return _SplitterVerticalMoving;
            }
            set
            {
                _SplitterVerticalMoving = value;
            }
        }
        /// <summary>
        /// Same as the vertical flag, for a splitter docked Top and the grid height.
        /// </summary>
        private bool _SplitterHorizontalMoving = false;
        public bool IsHorizontalSplitterMoved
        {
            get
            {
                return _SplitterHorizontalMoving;
            }
            set
            {
                _SplitterHorizontalMoving = value;
            }
        }

        private void _Splitter_SplitterMoving(object sender, SplitterEventArgs e)
        {
            // Only the flag for the current dock is set; the layout engine reads it on the next
            // layout.
            if (this._Splitter.Dock == DockStyle.Left)
            {
                this._SplitterVerticalMoving = true;
            }

            if (this._Splitter.Dock == DockStyle.Top)
            {
                this._SplitterHorizontalMoving = true;
            }
        }

        #endregion

        #region ------------------------------------------ IPersistComponentSettings

        private void InternalLoadComponentSettings()
        {

        }

        /// <summary>
        /// Shared by all instances, so PreviewPanelSize and SettingsKey are common to every
        /// ObjectContainerControl.
        /// </summary>
        private static Settings _Settings;

        public virtual void LoadComponentSettings()
        {
            // Only the preview size is read back from the settings.
            ObjectContainerControl._Settings.Reload();
            this._ObjectContainerInplaceFormSizeWithPreview = ObjectContainerControl._Settings.PreviewPanelSize;

            this.InternalLoadComponentSettings();
        }

        public virtual void ResetComponentSettings()
        {
            // Resets the shared settings to their defaults; the field in this control keeps its
            // value until the next load.
            ObjectContainerControl._Settings.Reset();

            this.InternalLoadComponentSettings();
        }

        public virtual void SaveComponentSettings()
        {
            // Writes this control's preview size into the shared settings and saves them.
            ObjectContainerControl._Settings.PreviewPanelSize = _ObjectContainerInplaceFormSizeWithPreview;

            ObjectContainerControl._Settings.Save();
        }

        public virtual bool SaveSettings { get; set; }

        public virtual string SettingsKey
        {
            // Setting the key on one control changes it for all, since _Settings is static.
            get { return ObjectContainerControl._Settings.SettingsKey; }
            set { ObjectContainerControl._Settings.SettingsKey = value; }
        }

        #endregion // IPersistComponentSettings

        #region --------------------------------------------------- Localization / Messages

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SearchCompletedMessage
        {
            get { return _SearchCompletedMessage; }
            set
            {
                // Null or empty hides the empty-results label; any other text shows it over the
                // grid, and the layout engine centres it below the column headers.
                _SearchCompletedMessage = value;
                if (String.IsNullOrEmpty(_SearchCompletedMessage))
                {
                    this._LabelSearchResultsEmpty.Text = String.Empty;
                    this._LabelSearchResultsEmpty.Visible = false;
                }
                else
                {
                    this._LabelSearchResultsEmpty.Text = _SearchCompletedMessage;
                    this._LabelSearchResultsEmpty.Visible = true;
                }
            }
        }


        #endregion // Localization/Messages
    }
}
