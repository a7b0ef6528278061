// -----------------------------------------------------------------------------
// begin of file
// -----------------------------------------------------------------------------
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Virtual;
using CellVirtual = SourceGrid.Cells.Virtual.CellVirtual;
using Cell = SourceGrid.Cells.Cell;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;
using GridRow = SourceGrid.Grid.GridRow;
using GridColumn = SourceGrid.Grid.GridColumn;
using ErrorUI = Dravodor.FUIS.ErrorUI;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Image = System.Drawing.Image;
using String = System.String;
using RouteState = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RouteState;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers
{
    using Position = SourceGrid.Position;
	/// <summary>
	/// Presents routes and their points in a SourceGrid table. Each route gets a header row. Its
	/// points follow as child rows, which a RouteRowController shows or hides. Rows are found by
	/// OID through _Rows, and columns are found by property tag through _TagToColumnInfo. Public
	/// Add/Remove/Update methods change the grid in place. Each of them raises DataChanged with the
	/// affected rows.
	/// </summary>
	internal class DataHolder : BaseRouteDataHolder, IPersistComponentSettings, IDataHolderRouteUpdate
	{
		/// <summary>
		/// This tag, like the other property tags below, identifies a point attribute that has its
		/// own column. _ApplyPointInfoToRow finds that column with _GetColumnIndex. This one is
		/// static, while the other tags are per instance.
		/// </summary>
		private readonly static DS.TPropertyTag _ACTING_EXECUTOR_TAG = PropertyTag.FromUInt32(1334447872);
		private readonly DS.TPropertyTag _EDMS_FIELD_REPORT_DATE = PropertyTag.FromUInt32(1352990784);
        private readonly DS.TPropertyTag _EDMS_FIELD_EXECUTOR_REPORT = PropertyTag.FromUInt32(1353252894);
        private readonly DS.TPropertyTag _EDMS_FIELD_DOC_TYPE = PropertyTag.FromUInt32(1353453312);
        private readonly DS.TPropertyTag _STEP_TAG = PropertyTag.FromUInt32(2150891522);
        private readonly DS.TPropertyTag _CONTROL_TAG = PropertyTag.FromUInt32(1350176512);
		/// <summary>
		/// The cache is static, so every DataHolder instance shares it. It is keyed by index into
		/// ImageManager.ImageList, and each image is fetched from the list only on its first
		/// request.
		/// </summary>
		private readonly static Dictionary<int, Image> _ImageCache = new Dictionary<int, Image>(); 
		/// <summary>
		/// One map holds both route OIDs and point OIDs. Because of this, a single ContainsKey
		/// check stops a second row from being created for any object already shown.
		/// </summary>
		private readonly Dictionary<DS.OID, GridRow> _Rows = new Dictionary<DS.OID, GridRow>(OID.EqualityComparer.Instance);
		/// <summary>
		/// Only routes have entries here. _AddPoint and RemovePoints look up the parent route's
		/// controller by the route's OID.
		/// </summary>
		private readonly Dictionary<DS.OID, RouteRowController> _RoutesControllers = new Dictionary<DS.OID, RouteRowController>(OID.EqualityComparer.Instance);
		/// <summary>
		/// This is a tag-to-column lookup for reading and writing cells. If two columns are
		/// registered with the same tag, the later registration replaces the earlier one here.
		/// </summary>
		private readonly Dictionary<DS.TPropertyTag, ColumnInfo> _TagToColumnInfo = new Dictionary<DS.TPropertyTag, ColumnInfo>(PropertyTag.EqualityComparer.Instance);
		/// <summary>
		/// This reverse map lets _SetColumnSettings find the ColumnInfo of a column displaced by a
		/// swap, so it can correct that column's Index.
		/// </summary>
		private readonly Dictionary<GridColumn, ColumnInfo> _GridColumnToColumnInfo = new Dictionary<GridColumn, ColumnInfo>();
		/// <summary>
		/// Every date cell uses this pattern: 24-hour HH followed by the AM/PM designator tt. A
		/// date such as 5 March at 14:07:09 is written as "05.03.yyyy 14:07:09" plus the
		/// designator.
		/// </summary>
		private const string _DATE_PATTERN = "dd.MM.yyyy HH:mm:ss tt";
		/// <summary>
		/// This is the right edge of the sort and invalidate ranges. _ClearGrid redimensions to 17
		/// columns, so the valid column indices are 0 to 16.
		/// </summary>
		private const int _LAST_COLUMN_INDEX = 16;
		private SourceGrid.Grid _GridControl;
		private CellComparer _Comparer;
        private Settings _Settings;

        /// <summary>
        /// Set by Columns_ColumnWidthChanged and consumed on MouseUp. This way the widths are saved
        /// once per drag instead of on every width event.
        /// </summary>
        private bool _ColumnWidthChanging;
        /// <summary>
        /// True while LoadColumns or ReloadColumns is setting widths from code. It keeps those
        /// changes from being treated as user resizes and written back to the settings.
        /// </summary>
        private bool _ReloadColumnsData;

		/// <summary>
		/// Checked by Shutdown to decide whether the column state is saved into _Settings.
		/// </summary>
		private bool _SaveSettings;

        /// <summary>
        /// _Settings is assigned before the null check. So an ArgumentNullException for gridControl
        /// still leaves the settings field set.
        /// </summary>
        public DataHolder(SourceGrid.Grid gridControl, Settings settings)
        {
            this._Settings = settings;

            if ((object)gridControl == null)
                throw new ArgumentNullException(@"gridControl");

            _GridControl = gridControl;

            _Comparer = new CellComparer();

            // Sorting of row ranges is delegated entirely to CellComparer. The same comparer is
            // also assigned to each information column header in LoadColumns.
            _GridControl.SortingRangeRows += _Comparer.SortingRangeRows;
            _GridControl.Columns.ColumnWidthChanged += Columns_ColumnWidthChanged;
            _GridControl.MouseUp += GridControl_MouseUp;
        }

		private Image _GetCategoryImageFromCache(int index)
		{
			Image img;

			if (!_ImageCache.TryGetValue(index, out img))
			{
				img = ImageManager.ImageList.Images[index];
				_ImageCache[index] = img;
			}

			return img;
		}

		/// <summary>
		/// The width change is committed only when the mouse is released after a resize. A click
		/// with no preceding width change returns immediately.
		/// </summary>
		private void GridControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!_ColumnWidthChanging) return;
			ChangeAllElementsWidth();
			_ColumnWidthChanging = false;
		}

        /// <summary>
        /// While columns are being loaded from code, width events are ignored, so programmatic
        /// sizing never marks a pending user change.
        /// </summary>
        private void Columns_ColumnWidthChanged(object sender, ColumnInfoEventArgs e)
		{
			if (_ReloadColumnsData) return;
            _ColumnWidthChanging = true;
		}


        /// <summary>
        /// Copies each column's current width into its RouteGridFieldSettings tag. Columns without
        /// that tag, such as the icon columns, are skipped. It then disables auto-stretch so the
        /// saved widths survive later redraws, and raises ColumnsWidthChanged. It does nothing
        /// during a column reload.
        /// </summary>
        public void ChangeAllElementsWidth()
        {

            if (_ReloadColumnsData) return;
            foreach (SourceGrid.ColumnInfo colInfo in _GridControl.Columns)
            {
                var settings = colInfo.Tag as RouteGridFieldSettings;
                if (settings != null)
                    settings.Width = colInfo.Width;
            }
            //чтобы колонки не изменяли сой размер при перезагрузке и перерисовке
            _GridControl.AutoStretchColumnsToFitWidth = false;
            if (ColumnsWidthChanged != null)
                ColumnsWidthChanged(this, EventArgs.Empty);
		}

		public Dictionary<DS.OID, RouteRowController> RoutesControllers
		{
			get
			{
				return _RoutesControllers;
			}
		}

		/// <summary>
		/// Returns -1 when no column is registered for the tag. The callers in _ApplyPointInfoToRow
		/// use the returned index directly as a grid column.
		/// </summary>
		private int _GetColumnIndex(DS.TPropertyTag tag)
		{
			ColumnInfo colInfo = _GetColumnInfo(tag); 

			if (colInfo == null) return -1;

			return colInfo.Index;
		}

		private ColumnInfo _GetColumnInfo(DS.TPropertyTag tag)
		{
			ColumnInfo colInfo;

			_TagToColumnInfo.TryGetValue(tag, out colInfo);

			return colInfo;
		}

		/// <summary>
		/// Builds a snapshot in the grid's current column order. LoadColumns sets a Tag only on
		/// information columns (index 3 and up), so the three icon columns never appear in the
		/// result.
		/// </summary>
		public RouteGridFieldSettings[] CurrentGridFieldSettings
		{
			get
			{
				List<RouteGridFieldSettings> list = new List<RouteGridFieldSettings>();

				foreach (SourceGrid.ColumnInfo colInfo in _GridControl.Columns)
				{
					RouteGridFieldSettings gridInfo = colInfo.Tag as RouteGridFieldSettings;

					if (gridInfo != null)
						list.Add(gridInfo);
				}

				return list.ToArray();
			}
		}

		/// <summary>
		/// Moves a column to the position its settings require. If it already sits there, only
		/// visibility and width are applied. Otherwise the two columns are swapped and both
		/// ColumnInfo indices are corrected. Example: a setting asks for index 5 while the tag's
		/// column is at 7. Swap(7, 5) runs, colInfo.Index becomes 5, and the column now at 7 gets
		/// its Index refreshed to 7. If the displaced column is not registered, the method returns
		/// before applying width and visibility.
		/// </summary>
		private void _SetColumnSettings(RouteGridFieldSettings routeGridFieldSettings)
		{
			ColumnInfo colInfo = _GetColumnInfo(routeGridFieldSettings.Tag);

			if (colInfo == null) return;

			int colIndex = colInfo.Column.Index;

			if (colIndex == routeGridFieldSettings.Index)
			{
				_UpdateColumnState(routeGridFieldSettings.Index, routeGridFieldSettings);
				colInfo.Column.Visible = routeGridFieldSettings.Visible;
			}
			else
			{
				_GridControl.Columns.Swap(colIndex, routeGridFieldSettings.Index);
				colInfo.Index = routeGridFieldSettings.Index;

				GridColumn anotherColumn = _GridControl.Columns[colIndex];

				if (anotherColumn == null)
					return;

				ColumnInfo anotherColInfo;
				if (!_GridColumnToColumnInfo.TryGetValue(anotherColumn, out anotherColInfo))
					return ;

				anotherColInfo.Index = anotherColInfo.Column.Index;
				_UpdateColumnState(routeGridFieldSettings.Index, routeGridFieldSettings);
				colInfo.Column.Visible = routeGridFieldSettings.Visible;
			}
		}

        /// <summary>
        /// A width of zero or less keeps the column's current width. Visibility is always applied.
        /// </summary>
        private void _UpdateColumnState(int index, RouteGridFieldSettings routeGridFieldSettings)
		{
			_GridControl.Columns[index].Visible = routeGridFieldSettings.Visible;
			if (routeGridFieldSettings.Width > 0)
				_GridControl.Columns[index].Width = routeGridFieldSettings.Width;
		}

		/// <summary>
		/// Counts distinct registered tags. _AddRouteToGrid uses it as MaxSpan and for the route
		/// name span, and _AddPoint uses it as the number of cells per point row.
		/// </summary>
		private int _ColumnsCount
		{
			get
			{
				return _TagToColumnInfo.Count;
			}
		}

		public IDictionary<DS.OID, GridRow> Rows
		{
			get
			{
				return _Rows;
			}
		}

		public override void Load(IObjectHolder documentObject, IRouteManager routeManager, RouteFilter routeFilter, INames namesCache)
		{
			base.Load(documentObject, routeManager, routeFilter, namesCache);
			// The base load fills the rows. Sorting on the last column then orders routes and
			// points before the first display.
			_Sort(_LAST_COLUMN_INDEX);
		}

		private void _Sort(int columnIndex)
		{
			// Row 0 is the fixed header. With only the header present there is nothing to sort.
			// Otherwise rows 1 to RowsCount-1 across columns 0 to 16 are sorted ascending by the
			// given column.
			if (_GridControl.RowsCount != 1)
				_GridControl.SortRangeRows(new Range(1, 0, _GridControl.RowsCount - 1, _LAST_COLUMN_INDEX), columnIndex, true, _Comparer); 
		}

		override protected void _LoadColumns()
		{
			// Column settings are stored per document, so each document can have its own column
			// layout.
			RouteGridFieldSettings[] gridFieldSettings = RouteGridFieldSettingsManager.LoadColumnsSettings(_DocumentObject);
			LoadColumns(gridFieldSettings);
		}

		/// <summary>
		/// Rebuilds all headers from the settings array, which must have at least three entries.
		/// Entries 0 to 2 become fixed 20-pixel, non-resizable, always-visible icon columns. The
		/// rest become sortable information columns titled with DisplayName. After the headers are
		/// built, ReloadColumns applies ordering and widths.
		/// </summary>
		public void LoadColumns(RouteGridFieldSettings[] routeGridFieldSettings)
		{
			_ReloadColumnsData = true; 

			try
			{
				// Создаем стиль для заголовка
				SourceGrid.Cells.Views.ColumnHeader headerView = new SourceGrid.Cells.Views.ColumnHeader();
				headerView.TrimmingMode = TrimmingMode.Char;
				
				// Очищаем таблицу
				_ClearGrid();

				//  Создаем столбцы-иконки
				for (int i = 0; i < 3; i++)
				{
					// Width and auto-size are set on grid positions 0 to 2. The header is created
					// at the index stored in each setting.
					_GridControl.Columns[i].AutoSizeMode = AutoSizeMode.None;
					_GridControl.Columns[i].Width = 20;
					_CreateColumn(headerView, routeGridFieldSettings[i].Index, false, routeGridFieldSettings[i].Tag, true);
				}

				// Создаем стилевой фон для столбцов с информацией
				RangeLoader informationRange = new RangeLoader(new Range(0, 0, 0,
					routeGridFieldSettings.Length - 1));
				SortableHeader informationColumnController = new SortableHeader(null, informationRange);

				// Создаем столбцы с информацией
				bool autoStretch = true;
				for (int i = 3; i < routeGridFieldSettings.Length; i++)
				{
					RouteGridFieldSettings gridFieldSettings = routeGridFieldSettings[i];
					ColumnHeader col = _CreateColumn(headerView, gridFieldSettings.Index, true, gridFieldSettings.Tag, gridFieldSettings.Visible);
					col.Value = gridFieldSettings.DisplayName;
					col.SortComparer = _Comparer;
					col.AddController(informationColumnController);

					_GridControl.Columns[gridFieldSettings.Index].Visible = gridFieldSettings.Visible;
					// The settings object goes into the column Tag. ChangeAllElementsWidth and
					// CurrentGridFieldSettings read it back from there.
					_GridControl.Columns[gridFieldSettings.Index].Tag = gridFieldSettings;
					// Only positive widths are applied, as in ReloadColumns. Any positive width
					// turns auto-stretch off for the whole grid.
					if (gridFieldSettings.Width > 0)
						_GridControl.Columns[gridFieldSettings.Index].Width = gridFieldSettings.Width;
					if (gridFieldSettings.Width > 0)
						autoStretch = false;
				}
                
                //чтобы колонки не изменяли сой размер при перезагрузке и перерисовке
                _GridControl.AutoStretchColumnsToFitWidth = autoStretch;

				//Замораживаем заголовок
				_GridControl.FixedRows = 1;

				// When there are no saved widths, columns are spread across the grid width and
				// cells are sized to their content.
				if (autoStretch)
				{
					_GridControl.Columns.StretchToFit();
					_GridControl.AutoSizeCells();
				}
			}
			finally
			{
				// Cleared in finally, so an exception while building headers does not leave width
				// tracking permanently disabled.
				_ReloadColumnsData = false;
			}
			// Runs after the flag is cleared. ReloadColumns sets the flag again for its own work.
			ReloadColumns(routeGridFieldSettings);
		}

		/// <summary>
		/// Re-reads the document's stored column settings and applies them without rebuilding
		/// headers.
		/// </summary>
		public void ReloadColumns()
		{
			RouteGridFieldSettings[] gridFieldSettings = RouteGridFieldSettingsManager.LoadColumnsSettings(_DocumentObject);
			ReloadColumns(gridFieldSettings);
		}

		/// <summary>
		/// Applies settings in array order. A swap can move a column that a later entry refers to,
		/// so each entry looks its column up again through its ColumnInfo. ColumnsChanged then
		/// notifies the grid of the new layout.
		/// </summary>
		public void ReloadColumns(RouteGridFieldSettings[] routeGridFieldSettings)
		{
			_ReloadColumnsData = true;
			try
			{
				bool autoStretch = true;
				foreach (RouteGridFieldSettings gridFiledSettings in routeGridFieldSettings)
				{
					_SetColumnSettings(gridFiledSettings);
					if (gridFiledSettings.Width > 0)
						autoStretch = false;
				}

				if (autoStretch)
				{
					_GridControl.Columns.StretchToFit();
					_GridControl.AutoSizeCells();
				}

				_GridControl.Columns.ColumnsChanged();
			}
			finally
			{
				_ReloadColumnsData = false;
			}
		}

		/// <summary>
		/// Places a header cell in row 0 with built-in sorting disabled, since sorting goes through
		/// CellComparer. It then registers the column under the tag for later lookups.
		/// </summary>
		private ColumnHeader _CreateColumn(SourceGrid.Cells.Views.ColumnHeader headerView, int columnIndex, bool resizable, DS.TPropertyTag tag, bool visible)
		{
			ColumnHeader col = new ColumnHeader();
			col.View = headerView;
			col.AutomaticSortEnabled = false;
			col.ResizeEnabled = resizable;

			_GridControl[0, columnIndex] = col;

			_GridControl.Columns[columnIndex].Visible = visible;

			_AddColumnIndex(columnIndex, tag);

			return col;
		}

		/// <summary>
		/// Records the column's index and tag in both maps. The GridColumn key stays valid when
		/// columns are swapped, so the index can be corrected later.
		/// </summary>
		private void _AddColumnIndex(int columnIndex, DS.TPropertyTag tag)
		{
			var columnInfo = new ColumnInfo()
			{
				Column = _GridControl.Columns[columnIndex],
				Index = columnIndex,
				Tag = tag
			};

			_TagToColumnInfo[tag] = columnInfo;
			_GridColumnToColumnInfo[columnInfo.Column] = columnInfo;
		}

		/// <summary>
		/// Raised with a context of Added, Modified or Removed and the affected rows. For a full
		/// load the row list is null.
		/// </summary>
		public event DataChangedEventHandler DataChanged;

		public event EventHandler ColumnsWidthChanged;

		protected virtual void OnDataChanged(DataChangedEventArgs e)
		{
			if (DataChanged != null) DataChanged(this, e);
		}

		/// <summary>
		/// Raises DataChanged in finally, so listeners are notified even when the base load throws
		/// partway through.
		/// </summary>
		protected override void _LoadRoutes()
		{
			try
			{
				base._LoadRoutes();
			}
			finally
			{
				OnDataChanged(new DataChangedEventArgs(DataChangedContext.Added, null));
			}
		}

		/// <summary>
		/// Incremented once per route added to the grid. Routes therefore receive increasing
		/// SortIndex values in the order they were added.
		/// </summary>
		private int _InternalSortIndex { get; set; }

		/// <summary>
		/// Adds rows for each point in the route holder that is not already in _Rows. Each point's
		/// SortIndex is its position in the Points array. If the route itself has no row, the
		/// method returns null. This is checked only when a new point is reached.
		/// </summary>
		private GridRow[] _AddPointsToRouteUI(RouteInfoHolder routeHolder)
		{
			Dictionary<DS.OID, object> queriedRoutes = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

			DS.OID routeOID = routeHolder.Route.OID;

			var pointsHolders = routeHolder.Points; 
			List<GridRow> addedRows = new List<GridRow>();

			for (int i = 0; i < pointsHolders.Length; ++i)
			{
				var pointOID = pointsHolders[i].Point.OID;
				if (_Rows.ContainsKey(pointOID))
					continue;

				GridRow routeRow;
				if (!_Rows.TryGetValue(routeOID, out routeRow))
					return null;

				var pointHolder = (RoutePointInfoHolder)pointsHolders[i];
				// Every point here belongs to one route, so the arranger info is filled at most
				// once per call.
				if (routeHolder != null && !queriedRoutes.ContainsKey(routeOID))
				{
					_FillArrangerInfo(routeOID, routeHolder);
					queriedRoutes[routeOID] = null;
				}
				pointHolder.SortIndex = i;
				addedRows.Add(_AddPoint(pointHolder));
			}

			return addedRows.ToArray();
		}

        /// <summary>
        /// Appends a route row of three cells: cell 0 is attached to the controller, cell 1 holds
        /// the image, and cell 2 spans the remaining columns. Example: with 17 registered columns,
        /// cell 2 spans 15 columns, covering 2 to 16. The row is entered in _Rows before its
        /// content is applied, because _ApplyRouteInfoToRow finds it by OID. Any points are added
        /// as children, and the whole grid is then re-sorted.
        /// </summary>
        private GridRow _AddRouteToGrid(RouteInfoHolder routeHolder, out RouteRowController controller)
        {
            int rowIndex = _GridControl.Rows.Count;
            _GridControl.Rows.Insert(rowIndex);
            _GridControl.MaxSpan = _ColumnsCount;
            _Rows[routeHolder.Route.OID] = _GridControl.Rows[rowIndex];

            controller = new RouteRowController();
            _RoutesControllers[routeHolder.Route.OID] = controller;

            ICell c0;

            routeHolder.SortIndex = ++_InternalSortIndex;
            _GridControl[rowIndex, 0] = c0 = new Cell();
            controller.Attach(c0);

            ICell c1;
            _GridControl[rowIndex, 1] = c1 = new Cell();
            c1.AddController(controller);

            ICell c2;
            _GridControl[rowIndex, 2] = c2 = new Cell();
            c2.ColumnSpan = _ColumnsCount - 2;
            c2.AddController(controller);

            // This must follow the _Rows assignment above, or the lookup inside it fails and the
            // row stays empty.
            _ApplyRouteInfoToRow(routeHolder);
            // The holder stored on the row is read back by _AddPoints2, _FillRoutePointInfoHolder
            // and _UpdateRoute.
            c2.Row.Tag = routeHolder;

            if (routeHolder.Points != null)
                _AddPointsToRouteUI(routeHolder);

            _Sort(_LAST_COLUMN_INDEX);

            return c2.Row;
        }

        /// <summary>
        /// Writes the route's image, name and state view into its row. The image is replaced only
        /// when one is present, so an earlier image stays otherwise. An executing route shows its
        /// state after the name, for example "Name (state)". The state view is applied even when
        /// the name is empty.
        /// </summary>
        private void _ApplyRouteInfoToRow(RouteInfoHolder routeHolder)
        {
            GridRow row;
            if (!_Rows.TryGetValue(routeHolder.Route.OID, out row))
                return;

            SourceGrid.Cells.Views.Cell cellView = ViewsHolder.GetRouteCellView(routeHolder.State);
            int rowIndex = row.Index;
            Image image = routeHolder.Image;
            if (image != null)
                _GridControl[rowIndex, 1].Image = image;
            ICell col2 = _GridControl[rowIndex, 2];
            string displayName = routeHolder.Route.DisplayName;
            if (!String.IsNullOrEmpty(displayName))
            {
                col2.Value = displayName;

                //Добавить состояние сценария к отображаемому имени.
                if (routeHolder.Route.RouteState == RouteState.Executing)
                {
                    // The cast converts by underlying value between the two RouteState enums.
                    var stateString = RoutesStateCalculator.GetRouteStateString((Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers.RouteState)routeHolder.Route.RouteState);
                    col2.Value = String.Format("{0} ({1})", displayName, stateString);
                }

                col2.ToolTipText = col2.Value.ToString();
            }
                
            col2.View = cellView;
        }

        /// <param name="pointsOIDs">Список OID объектов-точек.</param>
		private GridRow[] _AddPoints2(DS.OID[] pointsOIDs)
		{
			if (_DocumentObject == null)
				return null;

			if (pointsOIDs == null || pointsOIDs.Length == 0)
				return null;

			Dictionary<DS.OID, object> queriedRoutes = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

			// Словарь, содержащий OID сценария в качестве ключа 
			// и полную информацию о сценаре.
			var newRoutes = new Dictionary<DS.OID, RouteInfoHolder>(OID.EqualityComparer.Instance);

			// The results are indexed in parallel with pointsOIDs, so propValsOfPoints[i] belongs
			// to pointsOIDs[i].
			var propValsOfPoints = _Session.GetObjectsProperties(pointsOIDs, new[] { RoutesSchema.RoutePoint.Attributes.Route.Tag });

			List<GridRow> addedRows = new List<GridRow>();
			// Выполняем создание и записываем информацию только о добавляемых точках.
			List<RoutePoint> newPoints = new List<RoutePoint>();

			List<PointStateInfo> newPointsStates = new List<PointStateInfo>();
			List<ICategoryDescriptionHolder> newPointsCategories = new List<ICategoryDescriptionHolder>();
			
			// Сценарии, которым принадлежат добавляемые точки, необходимые для работы _FillPointInfoHolder.
			List<RouteInfoHolder> newPointsRoutes = new List<RouteInfoHolder>();

			for (int i = 0; i < pointsOIDs.Length; ++i)
			{
				//Пропускаем точки, которые уже добавили
				if (_Rows.ContainsKey(pointsOIDs[i]))
					continue;

				var propValOfPoint = propValsOfPoints[i];
				if (propValOfPoint == null || propValOfPoint[0] == null || !propValOfPoint[0].Exists)
					continue;

				DS.OID routeOID = propValOfPoint[0].Property.GetoidVal();

				GridRow routeRow;
				if (!_Rows.TryGetValue(routeOID, out routeRow))
					continue;

				var routeHolder = routeRow.Tag as RouteInfoHolder;

				if (routeHolder != null && !queriedRoutes.ContainsKey(routeOID))
				{
					_FillArrangerInfo(routeOID, routeHolder);
					queriedRoutes[routeOID] = null;
				}

				RouteInfoHolder newRoute;
				if (!newRoutes.TryGetValue(routeOID, out newRoute))
				{
					newRoute = (RouteInfoHolder)_CreateRouteHolder();
                    _FillRouteInfoHolderFromID(routeOID, newRoute);
					newRoutes[routeOID] = newRoute;
				}

			// A single OID is passed, so element 0 is the requested point or null.
			var allPoints = newRoute.Route.GetRoutePointsFromOIDs(new[] { pointsOIDs[i] });
            RoutePoint newPoint = allPoints[0];
				// If the cached route info does not contain the point, it is fetched again and
				// replaces the cached entry. The point is skipped if it is still absent.
				if (newPoint == null)
				{
					newRoute = (RouteInfoHolder)_CreateRouteHolder();
                    _FillRouteInfoHolderFromID(routeOID, newRoute);
					newRoutes[routeOID] = newRoute;

					allPoints = newRoute.Route.GetRoutePointsFromOIDs(new[] { pointsOIDs[i] });
					newPoint = allPoints[0];
					if (newPoint == null)
						continue;
				}

				// На момент обновления строки не должно быть изменений состояний объектов.
				var pointState = PointsStateCalculator.GetPointsState(_Session, 
					new[] { newPoint }, _GetCurrentTime())[0];
				var pointCategory = _Session.CategoriesManager.GetCategories(
					new[] { newPoint.CategoryOID })[0];

				newPoints.Add(allPoints[0]);
				newPointsStates.Add(pointState);
				newPointsCategories.Add(pointCategory);

				newPointsRoutes.Add(newRoute);
			}

			// The four lists are filled together, so index i refers to the same point in each.
			// SortIndex is the point's position within this batch.
			if (newPoints.Count > 0)
			{
				for (int i = 0; i < newPoints.Count; i++)
				{
					var pointHolder = new RoutePointInfoHolder();

					_UpdateRoutePointInfoHolder(
						newPointsRoutes[i], newPoints[i], newPointsStates[i], 
						newPointsCategories[i], pointHolder);

					pointHolder.SortIndex = i;

					addedRows.Add(_AddPoint(pointHolder));
				}
			}

			return addedRows.ToArray();
		}

		/// <summary>
		/// Inserts a point row at the index one past what the route controller's
		/// GetLastChildRowCount returns, with one empty cell per registered column. The row is then
		/// registered in _Rows, filled and tagged. It is added as a child of the route and hidden
		/// when the route is collapsed. The method returns null when the route has no controller or
		/// the point is already shown.
		/// </summary>
		private GridRow _AddPoint(RoutePointInfoHolder pointHolder)
		{
			if (pointHolder == null)
				throw new ArgumentNullException(@"pointHolder");
			if (pointHolder.Route == null)
				throw new ArgumentNullException(@"pointHolder", @"pointHolder.Route==null");

			RouteRowController controller;

			if (!_RoutesControllers.TryGetValue(pointHolder.Route.Route.OID, out controller))
				return null;

			if (_Rows.ContainsKey(pointHolder.Point.OID))
				return null;

			int rowIndex = controller.GetLastChildRowCount() + 1;
			_GridControl.Rows.Insert(rowIndex);
			ICell firstCell = null;
			for (int colIndex = 0; colIndex < _ColumnsCount; ++colIndex)
			{
				ICell cell;
				_GridControl[rowIndex, colIndex] = cell = new Cell();

				if (firstCell == null)
					firstCell = cell;
			}

			// firstCell is set only when at least one column is registered.
			_Rows[pointHolder.Point.OID] = firstCell.Row;

			_ApplyPointInfoToRow(pointHolder);
			firstCell.Row.Tag = pointHolder;

			controller.AddChildRow(firstCell.Row);

			if (!controller.Expanded)
				firstCell.Row.Visible = false;
				
			return firstCell.Row;
		}

		/// <summary>
		/// Fills a point row column by column, each column found by its tag. Column 0 gets the
		/// attachment icon, column 1 the category image, and column 2 the state image. A date equal
		/// to DateTime.MinValue counts as missing and leaves its cell untouched, except for the
		/// estimated finish date, which is cleared. The control and acting-executor columns query
		/// the server only when the column is visible.
		/// </summary>
		private void _ApplyPointInfoToRow(RoutePointInfoHolder pointHolder)
		{
			GridRow row = null;
			if (!_Rows.TryGetValue(pointHolder.Point.OID, out row))
				return;

			int rowIndex = row.Index;

			var cellView = ViewsHolder.GetPointCellView(pointHolder.PointState);

			Image image = pointHolder.PointStateImage;

			if (image != null)
				_GridControl[rowIndex, 1].Image = image;

			if (pointHolder.HasAttachment)
				_GridControl[rowIndex, 0].Image = _GetCategoryImageFromCache(ImageManager.AttachmentImageIndex);

			// The numeric value of PointState is used directly as the image list index.
			_GridControl[rowIndex, 2].Image = _GetCategoryImageFromCache((int)pointHolder.PointState);

			var session = _DocumentObject.Session;

			//Автор
			int colIndex = _GetColumnIndex(RoutesSchema.RoutePoint.Attributes.Author.Tag);
			ICell c3 = _GridControl[rowIndex, colIndex];
			string displayCellName = pointHolder.AuthorDisplayName;

			if (!string.IsNullOrEmpty(displayCellName))
			{
				c3.Value = displayCellName;
				c3.ToolTipText = displayCellName;
			}

			c3.View = cellView;

			//Исполнитель
			colIndex = _GetColumnIndex(RoutesSchema.RoutePoint.Attributes.Executor.Tag);
			c3 = _GridControl[rowIndex, colIndex];
			displayCellName = pointHolder.ExecutorDisplayName;

			// An executor whose name equals Resource.Unnamed is left blank, keeping any earlier
			// value.
			if (!string.IsNullOrEmpty(displayCellName) 
				&& !string.Equals(displayCellName, Resource.Unnamed))
			{
				c3.Value = displayCellName;
				c3.ToolTipText = displayCellName;
			}

			c3.View = cellView;


			//Дата создания
			colIndex = _GetColumnIndex(ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime);
            DateTime date = pointHolder.CreationDate;

			if (date != DateTime.MinValue)
			{
				c3 = _GridControl[rowIndex, colIndex];
				try
				{
					var strDate = date.ToLocalTime().ToString(_DATE_PATTERN);
					c3.Value = strDate;
					c3.ToolTipText = strDate;
					c3.View = cellView;
				}
				catch
				{
					c3.Value = date.ToLocalTime();
					c3.ToolTipText = c3.Value.ToString();
					c3.View = cellView;
				}
			}

            //================
			//Дата начала
			colIndex = _GetColumnIndex(RoutesSchema.RoutePoint.Attributes.StartDate.Tag);
			date = pointHolder.Point.BeginDate;

			if (date != DateTime.MinValue)
			{
				c3 = _GridControl[rowIndex, colIndex];
				try
				{
					var strDate = date.ToLocalTime().ToString(_DATE_PATTERN); ;
					c3.Value = strDate;
					c3.ToolTipText = strDate;
					c3.View = cellView;
				}
				catch
				{
					c3.Value = date.ToLocalTime();
					c3.ToolTipText = c3.Value.ToString();
					c3.View = cellView;
				}
			}

			//Дата окончания
			colIndex = _GetColumnIndex(RoutesSchema.RoutePoint.Attributes.FinishDate.Tag);
			date = pointHolder.Point.FinishDate;

			if (date != DateTime.MinValue)
			{
				c3 = _GridControl[rowIndex, colIndex];

				try
				{
					string strDate = date.ToLocalTime().ToString(_DATE_PATTERN);
					c3.Value = strDate;
					c3.ToolTipText = strDate;
					c3.View = cellView;
				}
				catch
				{
					c3.Value = date.ToLocalTime();
					c3.ToolTipText = c3.Value.ToString();
					c3.View = cellView;
				}
			}

			//Ожидаемая дата окончания
			colIndex = _GetColumnIndex(RoutesSchema.RoutePoint.Attributes.EstimatedFinishDate.Tag);
			date = pointHolder.Point.EstimatedFinishDate;

			if (date != DateTime.MinValue)
			{
				c3 = _GridControl[rowIndex, colIndex];

				try
				{
					string strDate = date.ToLocalTime().ToString(_DATE_PATTERN);
					c3.Value = strDate;
					c3.ToolTipText = strDate;
					c3.View = cellView;
				}
				catch
				{
					c3.Value = date.ToLocalTime();
					c3.ToolTipText = c3.Value.ToString();
					c3.View = cellView;
				}
			}
            else
            {
                c3 = _GridControl[rowIndex, colIndex];
                c3.Value = String.Empty;
                c3.ToolTipText = c3.Value.ToString();
                c3.View = cellView;
            }

			//На контроле
			colIndex = _GetColumnIndex(_CONTROL_TAG);
			c3 = _GridControl[rowIndex, colIndex];

			// Skipping hidden columns avoids a property query and a display-name query per point.
			// A hidden column keeps whatever value it last had.
			if (((SourceGrid.ColumnInfo)c3.Column).Visible)
			{
				var propVals = session.GetObjectsProperties(new[] { pointHolder.Point.OID }, new[] { _CONTROL_TAG });

				// When the property does not exist, the cell keeps its previous value.
				if (propVals[0][0].Exists)
				{
					DS.OID oid = propVals[0][0].Property.GetoidVal();
					c3.Value = session.GetObjectsDisplayNames(new[] { oid })[0];
					c3.ToolTipText = c3.Value.ToString();
					c3.View = cellView;
				}
			}

			//Действует от имени
			colIndex = _GetColumnIndex(_ACTING_EXECUTOR_TAG);
			c3 = _GridControl[rowIndex, colIndex];

			if (((SourceGrid.ColumnInfo)c3.Column).Visible)
			{
				var propVals = session.GetObjectsProperties(new[] { pointHolder.Point.OID }, new[] { _ACTING_EXECUTOR_TAG });

				if (propVals[0][0].Exists)
				{
					DS.OID oid = propVals[0][0].Property.GetoidVal();
					c3.Value = session.GetObjectsDisplayNames(new[] { oid })[0];
					c3.ToolTipText = c3.Value.ToString();
					c3.View = cellView;
				}
			}

			//Дата доклада
			colIndex = _GetColumnIndex(_EDMS_FIELD_REPORT_DATE);
			date = pointHolder.ReportDate;

			if (date != DateTime.MinValue)
			{
				c3 = _GridControl[rowIndex, colIndex];
				try
				{
					string strDate = date.ToLocalTime().ToString(_DATE_PATTERN);
					c3.Value = strDate;
					c3.ToolTipText = strDate;
					c3.View = cellView;
				}
				catch
				{
					c3.Value = date.ToLocalTime();
					c3.ToolTipText = c3.Value.ToString();
					c3.View = cellView;
				}
			}
			
			//Текст доклада
			colIndex = _GetColumnIndex(_EDMS_FIELD_EXECUTOR_REPORT);

			if (!String.IsNullOrEmpty(pointHolder.ReportText))
			{
				c3 = _GridControl[rowIndex, colIndex];
				c3.Value = pointHolder.ReportText;
				c3.ToolTipText = c3.Value.ToString();
				c3.View = cellView;
			}

			//Текст задания
			colIndex = _GetColumnIndex(RoutesSchema.RoutePoint.Attributes.Content.Tag);

			if (!String.IsNullOrEmpty(pointHolder.TaskText))
			{
				c3 = _GridControl[rowIndex, colIndex];
				c3.Value = pointHolder.TaskText;
				c3.ToolTipText = c3.Value.ToString();
				c3.View = cellView;
			}

			//Тип техпроцесса
			colIndex = _GetColumnIndex(_EDMS_FIELD_DOC_TYPE);

			// An empty or unspecified type leaves the cell untouched. A type without a display
			// name gets an empty string.
			if (!OID.IsEmptyOrUnspecified(pointHolder.Type))
			{
				c3 = _GridControl[rowIndex, colIndex];
				 
				var o = _DocumentObject.Session.GetObjectsProperties(new[] { pointHolder.Type }, new[] { ObjectDataManagment.Schema.PropertyTags.DisplayName });
				if (o[0][0].Exists)
					c3.Value = o[0][0].Property.GetstrVal();
				else
					c3.Value = String.Empty;

				c3.ToolTipText = c3.Value.ToString();
				c3.View = cellView;
			}

			//Дата просмотра исполнителем
			colIndex = _GetColumnIndex(RoutesSchema.RoutePoint.Attributes.ExecutorExaminationDate.Tag);

		
			date = pointHolder.ExecutorExaminationDate;

			if (date != DateTime.MinValue)
			{
				c3 = _GridControl[rowIndex, colIndex];
				try
				{
					string strDate = date.ToLocalTime().ToString(_DATE_PATTERN);
					c3.Value = strDate;
					c3.ToolTipText = strDate;
					c3.View = cellView;
				}
				catch
				{
					c3.Value = date.ToLocalTime();
					c3.ToolTipText = c3.Value.ToString();
					c3.View = cellView;
				}
			}

            //Шаг выполнения
            colIndex = _GetColumnIndex(_STEP_TAG);
            PointNode node = null;
            // The step is stored zero-based and shown one-based, so a node with Step 0 displays 1.
            // Points missing from PointsNodes leave the cell unchanged.
            if (pointHolder.Route.PointsNodes.TryGetValue(pointHolder.Point.OID, out node))
            {
                c3 = _GridControl[rowIndex, colIndex];
                c3.Value = node.Step + 1;
                c3.ToolTipText = c3.Value.ToString();
                c3.View = cellView;
            }
		}

		// Метод предполагает, что route содержит точки, но не уверен, что содержит необходимую нам информацию.
		private bool _FillRoutePointInfoHolder(DS.OID routeOID, DS.OID pointOID, 
			Dictionary<DS.OID, Route> queriedRoutes, RoutePointInfoHolder pointHolder)
		{
			Route route = null;
			if (!queriedRoutes.TryGetValue(routeOID, out route))
			{
				Route[] routes = null;
				try
				{
					routes = _RouteManager.GetRoutesInfo(new[] { routeOID }, RouteFields.All, RoutePointFields.All, _RouteFilter);
				}
				catch (ObjectDataManagment.ObjectNotExists)
				{
					return false;
				}

				if (routes == null || routes.Length == 0 || routes[0]==null)
					return false;

				queriedRoutes[routeOID] = route = routes[0];
			}

			GridRow row;
			if (!_Rows.TryGetValue(routeOID, out row))
				return false;

			var updatedRoute = row.Tag as RouteInfoHolder;

			if (updatedRoute == null)
				return false;

			updatedRoute.Route = route;
			pointHolder.Route = updatedRoute;

			var routePoint = route.GetRoutePointsFromOIDs(new[] {pointOID})[0];
			if (routePoint == null)
				return false;

			var session = _DocumentObject.Session;
			var pointState = PointsStateCalculator.GetPointsState(session,
				new[] { routePoint }, _GetCurrentTime())[0];

			var pointCategory = session.CategoriesManager.GetCategories(
				new[] { routePoint.CategoryOID })[0];


			_UpdateRoutePointInfoHolder(
				pointHolder.Route, routePoint, pointState, pointCategory,
				pointHolder);

			_Sort(_LAST_COLUMN_INDEX);

			return true;
		}

		/// <param name="queryPointNodes">Необходимо запрашивать расписание точек сценария (узлы).</param>
		public void UpdatePoints(bool queryPointNodes, params DS.OID[] pointsOID)
		{
			try
			{
				if (pointsOID == null || pointsOID.Length == 0)
					return;
				bool updated = false;

				Dictionary<DS.OID, Route> queriedRoutes = new Dictionary<DS.OID, Route>(OID.EqualityComparer.Instance);
				Dictionary<DS.OID, object> nodesQueriedRoutes = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

				List<GridRow> updatedRows = new List<GridRow>();
				for (int i = 0; i < pointsOID.Length; ++i)
				{
					GridRow row = null;

					// An OID with no row is skipped and the remaining points are still processed.
					if (!_Rows.TryGetValue(pointsOID[i], out row)) 
						continue;

				

                    var pointHolder = row.Tag as RoutePointInfoHolder;
					var routeOID = pointHolder.Route.Route.OID;

					if (queryPointNodes && !nodesQueriedRoutes.ContainsKey(routeOID))
					{
						nodesQueriedRoutes[routeOID] = null;
						_FillArrangerInfo(routeOID, pointHolder.Route);
					}

					if (_FillRoutePointInfoHolder(pointHolder.Route.Route.OID, pointsOID[i], queriedRoutes, pointHolder))
					{
						updatedRows.Add(row);

						_ApplyPointInfoToRow(pointHolder);

						updated = true;
						_GridControl.InvalidateRange(new Range(row.Index, 0, row.Index, _LAST_COLUMN_INDEX));
					}
				}

				if (queryPointNodes)
					_Sort(_LAST_COLUMN_INDEX);

				if (updated)
					OnDataChanged(new DataChangedEventArgs(DataChangedContext.Modified, updatedRows.ToArray()));
			}
			catch (Exception ex)
			{
				ErrorUI.ExceptionForm.ShowException(ex, Resource.MessageBoxCaption);
			}
		}

		/// <summary>
		/// After the base fill, the route's icon is resolved from its category. With no category,
		/// the holder's image is left unchanged.
		/// </summary>
		protected override void _UpdateRouteInfoHolder(
			Route route, ICategoryDescriptionHolder category, BaseRouteInfoHolder routeHolder)
		{
			base._UpdateRouteInfoHolder(route, category, routeHolder);

			if (category != null)
			{
				RouteInfoHolder rHolder = (RouteInfoHolder)routeHolder;
				Image image = _GetCategoryImageFromCache(
					ImageManager.GetImageIndex(_DocumentObject.Session, category, IconManager.IconTypes.CategoryObject));
				rHolder.Image = image;
			}
		}

		/// <summary>
		/// The casts to RouteInfoHolder and RoutePointInfoHolder throughout this class depend on
		/// these two factories returning those types.
		/// </summary>
		protected override BaseRouteInfoHolder _CreateRouteHolder()
		{
			return new RouteInfoHolder();
		}

		protected override BaseRoutePointInfoHolder _CreatePointHolder()
		{
			return new RoutePointInfoHolder();
		}

		/// <summary>
		/// Adds the route's row right after the base builds the holder. Only executing routes are
		/// expanded, and only when _ExpandActiveWorkflows is set. All others start collapsed.
		/// </summary>
		protected override BaseRouteInfoHolder _InternalAddRoute(Route route, Dictionary<DS.OID, ICategoryDescriptionHolder> objectsCategories)
		{
			RouteInfoHolder routeHolder = (RouteInfoHolder)base._InternalAddRoute(route, objectsCategories);

			RouteRowController controller;
			_AddRouteToGrid(routeHolder, out controller);

			bool expand = false;
			if (_ExpandActiveWorkflows && route.RouteState == RouteState.Executing)
				expand = true;

			controller.Expanded = expand;

        return routeHolder;
	}

        /// <summary>
        /// After the base fill, the point's icon is resolved from its category. With no category,
        /// PointStateImage is left unchanged.
        /// </summary>
        protected override void _UpdateRoutePointInfoHolder(
			BaseRouteInfoHolder routeHolder, RoutePoint point, PointStateInfo state, 
			ICategoryDescriptionHolder pointCategory, BaseRoutePointInfoHolder pointHolderResult)
		{
			base._UpdateRoutePointInfoHolder(routeHolder, point, state, pointCategory, pointHolderResult);

			if (pointCategory != null)
			{
				((RoutePointInfoHolder)pointHolderResult).PointStateImage =
					_GetCategoryImageFromCache(ImageManager.GetImageIndex(pointCategory.Session, 
					pointCategory, IconManager.IconTypes.CategoryObject));
			}
		}

		/// <summary>
		/// Returns null for a point that already has a row. A category missing from
		/// objectsCategories is passed as null, so no image is set.
		/// </summary>
		protected override BaseRoutePointInfoHolder _InternalAddRoutePoint(
			BaseRouteInfoHolder routeHolder, RoutePoint point, PointStateInfo state, Dictionary<DS.OID, ICategoryDescriptionHolder> objectsCategories)
		{
			if (_Rows.ContainsKey(point.OID))
				return null;
			RoutePointInfoHolder pointHolder = (RoutePointInfoHolder)_CreatePointHolder();
			ICategoryDescriptionHolder category;
			objectsCategories.TryGetValue(point.CategoryOID, out category);
			
			_UpdateRoutePointInfoHolder(routeHolder, point, state, category, pointHolder);

			_AddPoint(pointHolder);
			return pointHolder;
		}

		private void _ClearGrid()
		{
			// Leaves one header row and 17 columns, which matches _LAST_COLUMN_INDEX plus one.
			if (_GridControl != null)
				_GridControl.Redim(1, 17);
		}

		/// <summary>
		/// Saves column state first, while the headers still exist, because SaveComponentSettings
		/// reads header texts and widths from the grid.
		/// </summary>
		public override void Shutdown()
		{
			if (SaveSettings)
				SaveComponentSettings();

			_ClearGrid();

			_Rows.Clear();
			_RoutesControllers.Clear();

			base.Shutdown();
		}

		/// <summary>
		/// Raises DataChanged(Added) only when at least one row was actually added. Errors are
		/// shown to the user instead of propagating.
		/// </summary>
		public void AddPoints(params DS.OID[] pointsOIDs)
		{
			try
			{
				if (pointsOIDs == null || pointsOIDs.Length == 0)
					return;

				GridRow[] addedRows = _AddPoints2(pointsOIDs);

				if (addedRows != null && addedRows.Length != 0)
				{
					OnDataChanged(new DataChangedEventArgs(DataChangedContext.Added, addedRows));
				}
			}
			catch (Exception ex)
			{
				ErrorUI.ExceptionForm.ShowException(ex, Resource.MessageBoxCaption);
			}
		}

		/// <summary>
		/// Removes the row of each shown point. It first detaches the row from its route controller
		/// when the parent is found. The event lists every removed row.
		/// </summary>
		public void RemovePoints(params DS.OID[] pointsOID)
		{
			try
			{
				if (pointsOID == null || pointsOID.Length == 0)
					return;

				bool removed = false;

				List<GridRow> removedRows = new List<GridRow>();

				for (int i = 0; i < pointsOID.Length; ++i)
				{
					GridRow row;

					if (_Rows.TryGetValue(pointsOID[i], out row))
					{
						removedRows.Add(row);

						var routeHolder = row.Tag as RoutePointInfoHolder;
						RouteRowController parentController;
						if (routeHolder != null && _RoutesControllers.TryGetValue(routeHolder.Route.Route.OID, out parentController))
							parentController.RemoveChildRow(row);

						_Rows.Remove(pointsOID[i]);
						// row.Index is read at removal time, so rows already removed earlier in
						// the loop are accounted for.
						_GridControl.Rows.Remove(row.Index);

						removed = true;
					}
				}

				if (removed)
				{
					OnDataChanged(new DataChangedEventArgs(DataChangedContext.Removed, removedRows.ToArray()));
				}
			}
			catch (Exception ex)
			{
				ErrorUI.ExceptionForm.ShowException(ex, Resource.MessageBoxCaption);
			}
		}

		public bool RowsContainsKey(DS.OID id)
		{
			return Rows.ContainsKey(id);
		}

		/// <summary>
		/// Updates are accepted only after the grid's window handle exists and a document is
		/// loaded.
		/// </summary>
		public bool ReadyForUpdates
		{
			get
			{
				if (!_GridControl.Created || _DocumentObject == null)
					return false;

				return true;
			}
		}

		public DS.OID DocumentID
		{
			get
			{
				if (_DocumentObject == null)
					return OID.Unspecified;

				return _DocumentObject.Id;
			}
		}

		/// <summary>
		/// The grid control serves as the ISynchronizeInvoke, so callers can marshal updates onto
		/// its UI thread.
		/// </summary>
		public System.ComponentModel.ISynchronizeInvoke SyncInvoke
		{
			get
			{
				return _GridControl;
			}
		}

		/// <summary>
		/// Fills the holder from a fresh server query, including the category image through the
		/// override of _UpdateRouteInfoHolder. It returns false when there is no route manager or
		/// the route is not returned, and throws only for a null holder.
		/// </summary>
		private bool _FillRouteInfoHolderFromID(DS.OID routeOID, BaseRouteInfoHolder routeHolder)
		{
			if (_RouteManager == null)
				return false;

			if (routeHolder == null)
				throw new ArgumentNullException(@"routeHolder");

			var routes = _RouteManager.GetRoutesInfo(new[] { routeOID }, RouteFields.All, RoutePointFields.All, _RouteFilter);

			if (routes == null || routes.Length == 0 || routes[0] == null)
				return false;

			var categories = _Session.CategoriesManager.GetCategories(new[] { routes[0].CategoryOID });

			_UpdateRouteInfoHolder(routes[0], categories[0], routeHolder);

			return true;
		}

		/// <summary>
		/// Adds a route that is not yet shown, along with its points, which _AddRouteToGrid adds.
		/// The Added event lists only the route row.
		/// </summary>
		private void _AddRouteOnUpdate(DS.OID routeOID)
		{
			try
			{
				if (_Rows.ContainsKey(routeOID))
					return;

				RouteInfoHolder routeHolder = (RouteInfoHolder)_CreateRouteHolder();

				if (!_FillRouteInfoHolderFromID(routeOID, routeHolder))
					return;

				RouteRowController controller;
				var addedRow= _AddRouteToGrid(routeHolder, out controller);
				OnDataChanged(new DataChangedEventArgs(DataChangedContext.Added, new [] {addedRow}));
			}
			catch (Exception ex)
			{
				ErrorUI.ExceptionForm.ShowException(ex, Resource.MessageBoxCaption);
			}
		}

		public void AddRoutes(DS.OID[] routeOIDs)
		{
			foreach (DS.OID routeOID in routeOIDs)
				_AddRouteOnUpdate(routeOID);
		}

		/// <summary>
		/// Moves focus to the route row before removing anything. It then removes the route's child
		/// rows under SuspendLayout, and finally removes the route row and both map entries. The
		/// Removed event lists only the route row, not its points.
		/// </summary>
		private void _RemoveRoute(DS.OID routeOID)
		{
			try
			{
				GridRow row;

				if (!_Rows.TryGetValue(routeOID, out row))
					return;

				List<GridRow> removedRows = new List<GridRow>();

				_GridControl.SuspendLayout();
				try
				{
					Position oldPos = new Position(row.Index, 0);
					_GridControl.Selection.Focus(oldPos, true, true);

					RouteRowController controller;
					if (_RoutesControllers.TryGetValue(routeOID, out controller))
					{
						GridRow[] childRows = controller.GetChildRows();
						for (int i = 0; i < childRows.Length; ++i)
						{
							var pointHolder = (RoutePointInfoHolder)childRows[i].Tag;
							_Rows.Remove(pointHolder.Point.OID);
							// The index is read for each child at removal time, because each
							// removal shifts the rows below it.
							_GridControl.Rows.Remove(childRows[i].Index);
						}
					}
				}
				finally
				{
					_GridControl.ResumeLayout();
				}


				removedRows.Add(row);

				_Rows.Remove(routeOID);
				_RoutesControllers.Remove(routeOID);
				_GridControl.Rows.Remove(row.Index);

				OnDataChanged(new DataChangedEventArgs(DataChangedContext.Removed, removedRows.ToArray()));
			}
			catch (Exception ex)
			{
				ErrorUI.ExceptionForm.ShowException(ex, Resource.MessageBoxCaption);
			}
		}

		public void RemoveRoutes(DS.OID[] routeOIDs)
		{
			foreach (DS.OID routeOID in routeOIDs)
				_RemoveRoute(routeOID);
		}

		/// <summary>
		/// Re-fetches route info into the holder already stored on the row and writes it back.
		/// Collapsed or hidden rows skip the repaint but still raise DataChanged(Modified).
		/// </summary>
		private void _UpdateRoute(DS.OID routeOID)
		{
			try
			{
				GridRow row;

				if (!_Rows.TryGetValue(routeOID, out row))
					return;

				var routeHolder = (RouteInfoHolder)row.Tag;

				if (!_FillRouteInfoHolderFromID(routeOID, routeHolder))
					return;

				_ApplyRouteInfoToRow(routeHolder);

				if (row.Visible)
					_GridControl.InvalidateRange(new Range(row.Index, 0, row.Index, _ColumnsCount));

				if (row != null)
				{
					OnDataChanged(new DataChangedEventArgs(DataChangedContext.Modified, new []{row}));
				}
			}
			catch (Exception ex)
			{
				ErrorUI.ExceptionForm.ShowException(ex, Resource.MessageBoxCaption);
			}
		}

		public void UpdateRoutes(DS.OID[] routeOIDs)
		{
			foreach (DS.OID routeOID in routeOIDs)
				_UpdateRoute(routeOID);
		}

		/// <summary>
		/// Each stored entry has the form "header:visible:width" and is matched to columns by
		/// header text. For example, "Author:True:120" shows the column headed "Author" at 120
		/// pixels. Entries that do not split into exactly three parts, such as a header containing
		/// a colon, are ignored. Malformed booleans or numbers throw from Parse.
		/// </summary>
		public void LoadComponentSettings()
		{
			if (_Settings.StateCollection == null || _Settings.StateCollection.Count == 0)
				return;

			string[] gridFieldSettings = null;

			foreach (string settings in _Settings.StateCollection)
			{
				gridFieldSettings = settings.Split(':');
				if (gridFieldSettings.Length == 3)
				{
					for (int i = 0; i < _GridControl.Columns.Count; ++i)
					{
						SourceGrid.Cells.ICell c = _GridControl[0, i];

						if (String.Equals(c.DisplayText, gridFieldSettings[0]))
						{
							_GridControl.Columns[(i)].Visible = Boolean.Parse(gridFieldSettings[1]);
							_GridControl.Columns[(i)].Width = Int32.Parse(gridFieldSettings[2]);
						}
					}
				}
			}
		}

		public void ResetComponentSettings()
		{
			_Settings.Reset();
		}

		/// <summary>
		/// Replaces the stored entries with one entry per grid column in "header:visible:width"
		/// form, which is the format LoadComponentSettings reads back.
		/// </summary>
		public void SaveComponentSettings()
		{
			if (_Settings.StateCollection == null)
				_Settings.StateCollection = new StringCollection();

			_Settings.StateCollection.Clear();

			for (int i = 0; i < _GridControl.Columns.Count; ++i)
			{
				_Settings.StateCollection.Add(string.Format("{0}:{1}:{2}", _GridControl[0, i].DisplayText,
					_GridControl.Columns[i].Visible.ToString(), _GridControl.Columns[i].Width.ToString()));
			}
		}

		public bool SaveSettings
		{
			get
			{
				return _SaveSettings;
			}
			set
			{
				_SaveSettings = value;
			}
		}


		/// <summary>
		/// The key is read from and written to the wrapped Settings object.
		/// </summary>
		public string SettingsKey
		{
			get { return _Settings.SettingsKey; }
			set { _Settings.SettingsKey = value; }
		}
	}
}
// -----------------------------------------------------------------------------
// end of file
// -----------------------------------------------------------------------------
