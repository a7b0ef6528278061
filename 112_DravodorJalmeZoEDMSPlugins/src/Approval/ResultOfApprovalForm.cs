/*
 * An inplace properties form that shows approval route points for the document linked to the
 * current route point. ActivateRoutine creates a new ResultOfApprovalHelper, adds the grid columns
 * once and subscribes to events. It then opens the linked document and its versions journal. With
 * more than one version it shows a version picker, and otherwise it loads the grid at once.
 * _ReloadObjectContainer opens the chosen document and gives it to the helper. It then shows the
 * route points under the helper's route OIDs, filtered by the helper's restriction. Shutdown
 * releases these objects in reverse order.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Data.Approval;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VersionedObject = Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
	[Browsable(false)]
    [ToolboxItem(false)]
    internal partial class ResultOfApprovalForm : BasePropertiesControl
    {
        #region Constructors

        public ResultOfApprovalForm()
        {
            InitializeComponent();
        }

        #endregion
        #region Properties

        /// <summary>
        /// System category, loaded once by _LoadCategory; it supplies the first grid column.
        /// </summary>
        private ICategoryDescriptionHolder _CategorySystem;

        /// <summary>
        /// Approval category, loaded together with the system category; it supplies the executor,
        /// report and report-date columns.
        /// </summary>
        private ICategoryDescriptionHolder _CategoryApproval;

        /// <summary>
        /// Container shown in the grid, owned by this form; _ClearObjectContainer detaches it and
        /// disposes it before each reload.
        /// </summary>
        private IObjectContainer _ObjectContainer;

        /// <summary>
        /// Created once together with the columns and wraps the grid's default column value
        /// provider.
        /// </summary>
        private ResultOfApprovalColumnValueProvider _ResultOfApprovalColumnValueProvider;

        /// <summary>
        /// Linked document opened during activation and kept until the next activation or Shutdown.
        /// </summary>
        protected IObjectHolder _LinkedDocument;

        /// <summary>
        /// Versions journal of the linked document, used as the item source of the version combo
        /// box.
        /// </summary>
        protected IObjectContainer _LinkedDocumentObjectContainer;

        /// <summary>
        /// Created again on every activation for the current session; it supplies the route OIDs
        /// and the restriction used when filling the grid.
        /// </summary>
        private ResultOfApprovalHelper _ResultOfApprovalHelper;

		/// <inheritdoc />
		protected override string FormUniqueName
		{
			get { return ResultOfApprovalFormInfo.UniqueName; }
		}

		/// <inheritdoc />
		protected override string MessageBoxCaption
		{
			get { return Resources.ResultOfApprovalForm_Text; }
		}

		/// <inheritdoc />
		protected override string CreationFormText
		{
			get { return Resources.ResultOfApprovalForm_Text; }
		}

        /// <summary>
        /// Read again from the current object on every access. It is null when there is no object,
        /// the category lacks the linked-document attribute or the property has no value.
        /// </summary>
        private DS.OID? LinkedDocument
        {
            get
            {
                if (ObjectHolder == null)
                    return null;

                var linkedDocumentProperty = ObjectHolder[RoutePoint.Attributes.LinkedDocument.Tag];
                if (linkedDocumentProperty.Attribute == null || !linkedDocumentProperty.Exists)
                    return null;

                return linkedDocumentProperty.OID;
            }
        }

        #endregion
        #region Methods

		/// <inheritdoc />
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

            // The previous helper is disposed first so that a new activation does not keep the old
            // one.
            Disposable.TryDisposeAndClear(ref _ResultOfApprovalHelper);
            if (ObjectHolder != null)
            {
                _ResultOfApprovalHelper = new ResultOfApprovalHelper(ObjectHolder.Session);

                _ResultOfApprovalHelper.GetApprovalCategories();
            }

            // Columns are only added on the first activation that finds both categories.
            _InitializeColumns();

            // This call unsubscribes first, so repeated activations never attach the handlers
            // twice.
            _AdviseOnValuesChanged();

			// Collapsed means no version choice applies. _ReloadObjectContainer reads this flag,
			// so it has to be reset before any reload.
			_SplitContainer.Panel1Collapsed = true;

            // The previous document's grid container, document and journal are released before the
            // new linked document is opened.
            _ClearObjectContainer();
            _DisposeLinkedDocumentAndContainer();

            if (!LinkedDocument.HasValue)
                return;

            _LinkedDocument = ObjectHolder.Session.OpenObject(LinkedDocument.Value);

            _LinkedDocumentObjectContainer = _LinkedDocument[VersionedObject.Attributes.VersionsJournal.Tag].OpenChildrenObjectsContainer();

            // Example: a journal with three versions shows the picker sorted by the Version
            // property. With one version or none, the linked document is loaded directly. This
            // branch does not call _ReloadObjectContainer; filling is left to the combo box's
            // SelectedValueChanged handler.
            if (_LinkedDocumentObjectContainer.Count > 1)
            {
                var ps = new DS.PropertySort();
                ps.SetPropertyTag(VersionedObject.Attributes.Version.Tag);

                _ComboBoxContainerView_Version.ObjectContainer = _LinkedDocumentObjectContainer;
                _ComboBoxContainerView_Version.SortOrders = new[] { new DS.SortOrder(ps, 0) };
                _ComboBoxContainerView_Version.ReloadItems();
                _ComboBoxContainerView_Version.SelectedObjectOID = _LinkedDocument.Id;

			    _SplitContainer.Panel1Collapsed = false;
            }
            else
                _ReloadObjectContainer();
		}
        /// <summary>
        /// The journal container is released before the document it was opened from.
        /// </summary>
        private void _DisposeLinkedDocumentAndContainer()
        {
            Disposable.TryDisposeAndClear(ref _LinkedDocumentObjectContainer);
            Disposable.TryDisposeAndClear(ref _LinkedDocument);
        }

		/// <inheritdoc />
		public override void Shutdown()
		{
            // Handlers are removed first so that no selection event can reload the grid while
            // objects are being disposed.
            _UnadviseOnValuesChanged();

            _ClearObjectContainer();

            _DisposeLinkedDocumentAndContainer();

            Disposable.TryDisposeAndClear(ref _ResultOfApprovalHelper);

			base.Shutdown();
		}

		/// <inheritdoc />
		public override Icon FormIcon
		{
			get
			{
				return Resources.icons_UsersChecks;
			}
			// The setter ignores its value, so the icon is always the fixed resource.
			set { }
		}

		/// <inheritdoc />
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();

			// GetFirstSelectedIndex returns a negative value when nothing is selected, so the open
			// action is enabled only while at least one row is selected.
			var a = _FindActionByName(ActionNames.ActionOpenResultOfApproval);
			if (a != null)
				a.Enabled = _ObjectContainerControl.Selection.GetFirstSelectedIndex() >= 0;
		}

		private IAction _FindActionByName(string name)
		{
			if (_ActionManager == null)
				return null;
			return _ActionManager.FindAction(name);
		}

        private void _ObjectContainerControl_SelectedObjectsChoosed(object sender, CancelEventArgs e)
        {
            _ActionOpen_Perform();
        }

        private void _ObjectContainerControl_SelectionChanged(object sender, EventArgs e)
        {
            UpdateActionsButtons();
        }

        /// <summary>
        /// Walks the selection with GetFirstSelectedIndex and GetNextSelectedIndex until the index
        /// turns negative. It opens one form for each selected object, so selecting two rows opens
        /// two forms. Each form gets the category's NextRoutePoints attribute as context and this
        /// form as owner.
        /// </summary>
        private void _ActionOpen_Perform()
        {
           
            int nIndex = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
            while (nIndex >= 0)
            {
                 FormManager.OpenForm(ObjectHolder, ObjectHolder.Category[RoutePoint.Attributes.NextRoutePoints.Tag], _ObjectContainerControl.Selection.GetObjectOID(nIndex), this);

                 nIndex = _ObjectContainerControl.Selection.GetNextSelectedIndex(nIndex);
            }
        }

        private void _ComboBoxContainerView_Version_SelectedValueChanged(object sender, EventArgs e)
        {
            // An empty or unspecified selection leaves the grid as it is.
            if (OID.IsEmptyOrUnspecified(_ComboBoxContainerView_Version.SelectedObjectOID)) return;

            _ReloadObjectContainer();

			UpdateActionsButtons();
        }
		#endregion
		#region Methods

        #region Columns and ValueProvider

        private void _InitializeColumns()
        {
            // Once columns exist they are kept for the life of the control, even across
            // activations on other objects.
            if (_ObjectContainerControl.Columns.Count != 0)
                return;

            if (ObjectHolder == null)  return;

            if (!_LoadCategory()) 
                return;

            // The first column shows the object's category. The next three columns fill the
            // remaining width: executor, executor report and report date from the approval
            // category.
            _ObjectContainerControl.Columns.Add(_CategorySystem[PropertyTags.ObjectCategoryOID]);
            _ObjectContainerControl.Columns.Add(_CategoryApproval[RoutePoint.Attributes.Executor.Tag]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _ObjectContainerControl.Columns.Add(_CategoryApproval[ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _ObjectContainerControl.Columns.Add(_CategoryApproval[ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            _ResultOfApprovalColumnValueProvider = new ResultOfApprovalColumnValueProvider(_ObjectContainerControl.DefaultColumnValueProvider);
            _ObjectContainerControl.ColumnValueProvider = _ResultOfApprovalColumnValueProvider;
        }
        /// <summary>
		/// Исполнение процедуры загрузки коллекции категорий.
		/// </summary>
        private bool _LoadCategory()
		{
			// Both categories are cached after the first successful lookup.
			if (_CategorySystem != null && _CategoryApproval != null)
                return true;

            // The results are expected in request order, with index 0 as the system category and
            // index 1 as the approval category. Fewer than two results or a null entry returns
            // false and caches nothing, so the next activation tries again.
            var categories = ObjectHolder.Session.CategoriesManager.FindCategories(new[] { "JalmeZo.System.Category", "JalmeZo.EDMS.Approval.Approval" });

            if (categories == null || categories.Length != 2 || categories[0] == null || categories[1] == null)
                return false;

            _CategorySystem = categories[0];
            _CategoryApproval = categories[1];

            return true;
		}

		#endregion
        #region Filling with objects

        private void _ReloadObjectContainer()
        {
            // The wait cursor stays until the using block ends, including on early returns.
            using (new SystemWaitCursor())
            {
                // The grid is cleared first so that an early return leaves it empty rather than
                // showing the previous routes.
                _ClearObjectContainer();

                if (!LinkedDocument.HasValue)
                    return;

                var routeObjectId = LinkedDocument.Value;
                var selectedVersionObjectId = _ComboBoxContainerView_Version.SelectedObjectOID;

                // A chosen version overrides the linked document while the version picker is shown.
                // Otherwise the linked document itself is used.
                if (!_SplitContainer.Panel1Collapsed && !OID.IsEmptyOrUnspecified(selectedVersionObjectId))
                    routeObjectId = selectedVersionObjectId;

                // The document is opened only while the helper reads its routes and restriction,
                // and it is disposed at the end of the block. The helper is not null here because
                // LinkedDocument has a value only when ObjectHolder exists, which is also when
                // ActivateRoutine creates the helper.
                using (var document = ObjectHolder.Session.OpenObject(routeObjectId))
                {
                    _ResultOfApprovalHelper.Document = document;
                    
                    var routesOIDs = _ResultOfApprovalHelper.RoutesOIDs;

                    if (routesOIDs == null || routesOIDs.Length == 0)
                        return;

                    // One container holds the RoutePoints children of all the routes. The form
                    // owns it through _ObjectContainer.
                    _ObjectContainer = ObjectHolder.Session.OpenMultiParentChildrenObjectsContainer(routesOIDs,
                        new[] { ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag });
                    _ObjectContainerControl.ObjectContainer = _ObjectContainer;

                    // The restriction is applied after the container is assigned to the grid.
                    _ObjectContainerControl.RestrictObjectContainer(_ResultOfApprovalHelper.Restriction);
                }
            }
        }

        /// <summary>
        /// The grid is detached before the container is disposed, so it never holds a disposed
        /// container.
        /// </summary>
        private void _ClearObjectContainer()
		{
			_ObjectContainerControl.ObjectContainer = null;
			Disposable.TryDisposeAndClear(ref _ObjectContainer);
		}

		#endregion
		#region Events

		private void _AdviseOnValuesChanged()
		{
			_UnadviseOnValuesChanged();

            _ObjectContainerControl.SelectionChanged += _ObjectContainerControl_SelectionChanged;
            _ObjectContainerControl.SelectedObjectsChoosed += _ObjectContainerControl_SelectedObjectsChoosed;
            _ComboBoxContainerView_Version.SelectedValueChanged += _ComboBoxContainerView_Version_SelectedValueChanged;
		}
		private void _UnadviseOnValuesChanged()
		{
			_ObjectContainerControl.SelectionChanged -= _ObjectContainerControl_SelectionChanged;
            _ObjectContainerControl.SelectedObjectsChoosed -= _ObjectContainerControl_SelectedObjectsChoosed;
            _ComboBoxContainerView_Version.SelectedValueChanged -= _ComboBoxContainerView_Version_SelectedValueChanged;
        }

		#endregion
		#region ActionPerform

		/// <inheritdoc />
		public override void ActionPerform(string actionUniqueName)
		{
			// The base class handles its own actions first. Only the open-result action is handled
			// here.
			base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionNames.ActionOpenResultOfApproval)
            {
                _ActionOpen_Perform();
                return;
            }
        }

		#endregion
		#endregion
    }
}
