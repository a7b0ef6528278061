namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.FUIS;
    using Dravodor.FUIS.ErrorUI;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.Views;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2;
    using Dravodor.TemplateLibrary;
    using OID = DS.OID;
    using RouteManager = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteManager;
    using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

    /// <summary>
    /// The routes of a document: a grid of the document's routes with their points under them (a route row
    /// expands to its points), and beside or under it the forms of the chosen route or point (route designer,
    /// point forms), shown in this form's own site. The actions remove, stop and copy the chosen route, stop all
    /// routes, make a personal template of the chosen route, choose the grid's columns and place or hide the
    /// forms area. The grid follows the server's events on the document's routes. Built in code.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class RouteInplaceForm3 : BasePropertiesControl, IRoutesInplaceForm
    {
        /// <summary>
        /// Identity under which the host registers this form.
        /// </summary>
        public static string UniqName = typeof(RouteInplaceForm3).FullName;

        private readonly SplitContainer _SplitContainer;
        private readonly SourceGrid.Grid _Grid;
        private readonly EmptyRouteContainerControl _EmptyControl;
        private DataHolder _DataHolder;
        private RouteManager _RouteManager;
        private EventSubscription _EventSubscription;
        private FormsSupport _FormsSupport;
        private ObjectContainerSelectionForm2SelectionContext _FormsSelection;
        private IObjectHolder _SelectedObject;
        private SourceGrid.Position _SelectedPosition = SourceGrid.Position.Empty;
        private bool _Selecting;

        public RouteInplaceForm3()
        {
            _Grid = new SourceGrid.Grid { Dock = DockStyle.Fill, SelectionMode = SourceGrid.GridSelectionMode.Row };
            _Grid.Selection.EnableMultiSelection = false;
            _EmptyControl = new EmptyRouteContainerControl { Dock = DockStyle.Fill };
            _SplitContainer = new SplitContainer { Dock = DockStyle.Fill };
            _SplitContainer.Panel1.Controls.Add(_Grid);
            _SplitContainer.Panel2.Controls.Add(_EmptyControl);
            _SplitContainer.Orientation = _Orientation(Settings.Default.RouteInplaceFormSplitterOrintation);
            Controls.Add(_SplitContainer);
        }

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _RouteManager = new RouteManager(Session);
            _DataHolder = new DataHolder(_Grid, Settings.Default) { SaveSettings = true };
            // A document not saved yet has no routes to read.
            if (!ObjectHolder.IsNew)
                _DataHolder.Load(ObjectHolder, _RouteManager.ServerRouteManager, RouteFilter.None, new Names(Session));
            _DataHolder.LoadComponentSettings();
            _Grid.Controller.AddController(new ToolTipController());

            var popupMenu = new PopupMenuController();
            foreach (string name in new[] { ActionNames.ActionRemoveRoute, "ActionStopRoute", ActionNames.ActionCreateCopyRoute, ActionNames.ActionCreateTemplate })
            {
                FUIS.Action action = ActionManager == null ? null : ActionManager.FindFUISAction(name);
                if (action != null)
                    popupMenu.AppendAction(action);
            }
            _Grid.Controller.AddController(popupMenu);

            // The forms of the chosen row get a site of their own whose context form is this one.
            var site = new DataRepresentation.ViewSite { ContextForm = this, ServerCultureInfo = Session.ServerCultureInfo };
            _FormsSelection = new ObjectContainerSelectionForm2SelectionContext();
            _FormsSupport = new FormsSupport(_FormsSelection, site, ObjectSite, _SplitContainer.Panel2);
            _Grid.Selection.SelectionChanged += _Selection_SelectionChanged;

            _EventSubscription = new EventSubscription(Session.CategoriesManager, _DataHolder);
            Session.EventManager.AdviseOnContainerEvents(_EventSubscription);

            _ShowEmptyMessage();
        }

        public override void Shutdown()
        {
            if (_EventSubscription != null)
            {
                Session.EventManager.UnadviseFromContainerEvents(_EventSubscription);
                _EventSubscription = null;
            }
            if (_FormsSupport != null)
            {
                _Grid.Selection.SelectionChanged -= _Selection_SelectionChanged;
                Disposable.TryDisposeAndClear(ref _FormsSupport);
            }
            Disposable.TryDisposeAndClear(ref _SelectedObject);
            if (_DataHolder != null)
            {
                _DataHolder.Shutdown();
                _DataHolder = null;
            }
            Disposable.TryDisposeAndClear(ref _RouteManager);
            base.Shutdown();
        }

        #region Selection

        /// <summary>
        /// The chosen row's object (route or point) is the selection this form gives to commands.
        /// </summary>
        public override int Count
        {
            get { return _SelectedObject != null ? 1 : 0; }
        }

        public override ISelectedItem this[int index]
        {
            get { return new SelectedItem(_SelectedObject, null); }
        }

        private void _Selection_SelectionChanged(object sender, SourceGrid.RangeRegionChangedEventArgs e)
        {
            if (_Selecting)
                return;
            SourceGrid.Position position = _Grid.Selection.ActivePosition;
            OID oid = position.IsEmpty ? default(OID) : _RowObjectOID(position.Row);
            if (_SelectedObject != null && DS.OIDExtensions.IsEquals(_SelectedObject.Id, oid))
                return;

            // The forms of the previous row may refuse to close (unsaved changes): then that row stays chosen.
            var cancel = new CancelEventArgs();
            _FormsSelection.OnBeforeSelect(cancel);
            RaiseBeforeSelect(cancel);
            if (cancel.Cancel)
            {
                _Selecting = true;
                try
                {
                    _Grid.Selection.Focus(_SelectedPosition, true);
                }
                finally
                {
                    _Selecting = false;
                }
                return;
            }

            Disposable.TryDisposeAndClear(ref _SelectedObject);
            _SelectedPosition = position;
            if (!DS.OIDExtensions.IsEmptyOrUnspecified(oid))
                _SelectedObject = Session.OpenObject(oid);
            _FormsSelection.SelectedObject = _SelectedObject;
            _FormsSelection.OnAfterSelect();
            _ShowEmptyMessage();
            RaiseAfterSelect(EventArgs.Empty);
            UpdateActionsButtons();
        }

        private OID _RowObjectOID(int row)
        {
            if (row <= 0 || row >= _Grid.RowsCount)
                return default(OID);
            object holder = _Grid.Rows[row].Tag;
            var routeHolder = holder as RouteInfoHolder;
            if (routeHolder != null)
                return routeHolder.Route.OID;
            var pointHolder = holder as RoutePointInfoHolder;
            return pointHolder != null ? pointHolder.Point.OID : default(OID);
        }

        /// <summary>
        /// The route of the chosen row (the row's route, or the route of the chosen point).
        /// </summary>
        private OID _SelectedRouteOID()
        {
            if (_SelectedPosition.IsEmpty || _SelectedPosition.Row >= _Grid.RowsCount)
                return default(OID);
            object holder = _Grid.Rows[_SelectedPosition.Row].Tag;
            var routeHolder = holder as RouteInfoHolder;
            if (routeHolder != null)
                return routeHolder.Route.OID;
            var pointHolder = holder as RoutePointInfoHolder;
            return pointHolder != null && pointHolder.Route != null ? pointHolder.Route.Route.OID : default(OID);
        }

        private void _ShowEmptyMessage()
        {
            bool noRoutes = _DataHolder == null || _DataHolder.Routes.Length == 0;
            _EmptyControl.LabelMessage.Text = noRoutes ? Resources.NoRoutesFound : Resource.NoPointSelected;
            _EmptyControl.PictureBox.Image = Resource.ImageInformation;
            _EmptyControl.Visible = _SelectedObject == null;
            if (_EmptyControl.Visible)
                _EmptyControl.BringToFront();
        }

        private void _SelectRow(OID oid)
        {
            SourceGrid.Grid.GridRow row;
            if (_DataHolder == null || !_DataHolder.Rows.TryGetValue(oid, out row))
                return;
            // A point row is hidden while its route is collapsed.
            var pointHolder = row.Tag as RoutePointInfoHolder;
            RouteRowController controller;
            if (pointHolder != null && pointHolder.Route != null
                && _DataHolder.RoutesControllers.TryGetValue(pointHolder.Route.Route.OID, out controller))
                controller.Expanded = true;
            _Grid.Selection.SelectRow(row.Index, true);
        }

        #endregion

        #region IRoutesInplaceForm

        public IInplaceFormCollectionContainer FormsContainer
        {
            get { return _FormsSupport != null ? _FormsSupport.CurrentInplaceForm : null; }
        }

        public bool ShowRoutesContainer
        {
            get { return !_SplitContainer.Panel1Collapsed; }
            set { _SplitContainer.Panel1Collapsed = !value; }
        }

        public bool ShowPointsContainer
        {
            get { return !_SplitContainer.Panel2Collapsed; }
            set { _SplitContainer.Panel2Collapsed = !value; }
        }

        /// <summary>
        /// Without OIDs every route is read again; otherwise the given routes are added, or refreshed when shown.
        /// </summary>
        public void ReloadRoutes(params OID[] routeOIDs)
        {
            if (_DataHolder == null)
                return;
            if (routeOIDs == null || routeOIDs.Length == 0)
            {
                // The rows are built anew, so the chosen row is let go first.
                _Grid.Selection.Focus(SourceGrid.Position.Empty, true);
                _DataHolder.Shutdown();
                _DataHolder.Load(ObjectHolder, _RouteManager.ServerRouteManager, RouteFilter.None, new Names(Session));
            }
            else
            {
                var shown = new List<OID>();
                var added = new List<OID>();
                foreach (OID oid in routeOIDs)
                    (_DataHolder.RowsContainsKey(oid) ? shown : added).Add(oid);
                _DataHolder.AddRoutes(added.ToArray());
                _DataHolder.UpdateRoutes(shown.ToArray());
            }
            _ShowEmptyMessage();
            UpdateActionsButtons();
        }

        public void SelectRouteAndPoint(OID routeOID, OID pointOID)
        {
            if (DS.OIDExtensions.IsEmptyOrUnspecified(pointOID))
                SelectRoute(routeOID);
            else
                SelectPoint(pointOID);
        }

        public void SelectPoint(OID pointOID)
        {
            _SelectRow(pointOID);
        }

        public void SelectRoute(OID routeOID)
        {
            _SelectRow(routeOID);
        }

        public OID[] SendDocumentOnRoute()
        {
            bool closeDocumentCard;
            return SendDocumentOnRoute(out closeDocumentCard);
        }

        /// <summary>
        /// Lets the user choose route templates for the document's category and makes routes of them in the
        /// document (started unless the user asked not to). Returns the new routes, or null when none was made.
        /// </summary>
        public OID[] SendDocumentOnRoute(out bool closeDocumentCard)
        {
            closeDocumentCard = false;
            try
            {
                using (ISelectRouteTemplateForm dialog = ViewSite.BusinessLogic.CreateSelectRouteTemplateForm(Session, ObjectHolder.CategoryId))
                {
                    dialog.FormManager = FormManager;
                    dialog.CloseAfterExecutionVisible = true;
                    if (dialog.Form.ShowDialog(this) != DialogResult.OK)
                        return null;
                    OID[] templates = dialog.SelectedRouteOIDs;
                    if (templates == null || templates.Length == 0)
                        return null;

                    bool start = !dialog.DontStartRoute;
                    OID[] routes;
                    using (new SystemWaitCursor())
                        routes = _RouteManager.ServerRouteManager.CreateRoutes(new[] { ObjectHolder.Id }, new[] { templates }, start)[0];
                    closeDocumentCard = dialog.CloseParentForm;

                    ReloadRoutes(routes);
                    if (OnRouteCreated != null)
                        OnRouteCreated(this, new AfterRouteCreatedEventArgs(routes, start));
                    return routes;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, Resource.ErrorSendingDocumentOnRoute.Replace("<message>", ex.Message),
                    Resource.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        public event AfterRouteCreatedEventHandler OnRouteCreated;

        #endregion

        #region Actions

        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            if (ActionManager == null)
                return;
            bool routeChosen = !DS.OIDExtensions.IsEmptyOrUnspecified(_SelectedRouteOID());
            _EnableAction(ActionNames.ActionRemoveRoute, routeChosen);
            _EnableAction("ActionStopRoute", routeChosen);
            _EnableAction(ActionNames.ActionCreateCopyRoute, routeChosen);
            _EnableAction(ActionNames.ActionCreateTemplate, routeChosen);
            _EnableAction("ActionStopAllRoutes", _DataHolder != null && _DataHolder.Routes.Length > 0);
            FUIS.Action showRoutes = ActionManager.FindFUISAction(ActionNames.ActionShowRoutes);
            if (showRoutes != null)
                showRoutes.Checked = ShowRoutesContainer;
        }

        private void _EnableAction(string name, bool enabled)
        {
            Plugins.Commands.IAction action = ActionManager.FindAction(name);
            if (action != null)
                action.Enabled = enabled;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            try
            {
                switch (actionUniqueName)
                {
                    case ActionNames.ActionRemoveRoute: _RemoveRoute(); break;
                    case "ActionStopRoute": _StopRoutes(new[] { _SelectedRouteOID() }, Resources.StopRouteQuestion); break;
                    case "ActionStopAllRoutes": _StopRoutes(_AllRouteOIDs(), Resources.StopAllRoutesQuestion); break;
                    case ActionNames.ActionShowRoutes: ShowRoutesContainer = !ShowRoutesContainer; break;
                    case ActionNames.ActionCreateCopyRoute: _CreateCopyRoute(); break;
                    case ActionNames.ActionCreateTemplate: _CreateTemplate(); break;
                    case ActionNames.ActionShowColumnCheck: _ChooseColumns(); break;
                    case ActionNames.ActionShowPreviewRight: _SetFormsOrientation(DockStyle.Right); break;
                    case ActionNames.ActionShowPreviewBottom: _SetFormsOrientation(DockStyle.Bottom); break;
                    case ActionNames.ActionPreviewManageButton: ShowPointsContainer = !ShowPointsContainer; break;
                    default: return;
                }
                UpdateActionsButtons();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resource.MessageBoxCaption);
            }
        }

        private void _RemoveRoute()
        {
            OID routeOID = _SelectedRouteOID();
            if (!_RouteManager.CanRemoveRoute(routeOID))
                return;
            if (MessageBox.Show(this, _RouteManager.GetRouteDeleteMessageQuestion(routeOID), Resource.MessageBoxCaption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            using (new SystemWaitCursor())
            {
                _RouteManager.DeleteRoute(ObjectHolder.Id, routeOID);
                _DataHolder.RemoveRoutes(new[] { routeOID });
            }
            _ShowEmptyMessage();
        }

        /// <summary>
        /// Stops those of the routes that the user may stop.
        /// </summary>
        private void _StopRoutes(OID[] routeOIDs, string question)
        {
            var stoppable = new List<OID>();
            foreach (OID routeOID in routeOIDs)
            {
                if (DS.OIDExtensions.IsEmptyOrUnspecified(routeOID))
                    continue;
                using (IObjectHolder route = Session.OpenObject(routeOID))
                {
                    if (_RouteManager.CanStopRoute(route))
                        stoppable.Add(routeOID);
                }
            }
            if (stoppable.Count == 0 || MessageBox.Show(this, question, Resource.MessageBoxCaption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            using (new SystemWaitCursor())
            {
                _RouteManager.ServerRouteManager.StopRoutes(stoppable.ToArray());
                _DataHolder.UpdateRoutes(stoppable.ToArray());
            }
        }

        private OID[] _AllRouteOIDs()
        {
            var oids = new List<OID>();
            foreach (BaseRouteInfoHolder route in _DataHolder.Routes)
                oids.Add(route.Route.OID);
            return oids.ToArray();
        }

        private void _CreateCopyRoute()
        {
            using (new SystemWaitCursor())
                _RouteManager.CreateCopyRoute(ObjectHolder.Id, _SelectedRouteOID());
            ReloadRoutes();
        }

        /// <summary>
        /// Makes a template of the chosen route among the user's personal route templates.
        /// </summary>
        private void _CreateTemplate()
        {
            if (!PersonalWorkflowsHelper.CanCreatePersonalWorkflowsTemplates(Session))
            {
                MessageBox.Show(this, Resource.NotAllowedWorkflowTemplatesCreation, Resource.MessageBoxCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            OID routeOID = _SelectedRouteOID();
            var routeManager3 = _RouteManager.ServerRouteManager as IRouteManager3;
            if (routeManager3 == null)
                return;
            using (new SystemWaitCursor())
                _RouteManager.CreateTemplateFromExistingRoute(routeManager3.GetUserRouteTemplatesFolder(), routeOID,
                    Schema.RoutesTemplates.Attributes.Routes.Tag, Session.GetObjectsDisplayNames(new[] { routeOID })[0]);
        }

        /// <summary>
        /// Lets the user tick the grid's visible columns.
        /// </summary>
        private void _ChooseColumns()
        {
            RouteGridFieldSettings[] columns = _DataHolder.CurrentGridFieldSettings;
            using (var dialog = new Form { Text = Resource.ShowColumns, FormBorderStyle = FormBorderStyle.SizableToolWindow, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false, Width = 300, Height = 400 })
            {
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                foreach (RouteGridFieldSettings column in columns)
                    list.Items.Add(column.DisplayName, column.Visible);
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                dialog.Controls.Add(list);
                dialog.Controls.Add(buttons);
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                for (int i = 0; i < columns.Length; i++)
                    columns[i].Visible = list.GetItemChecked(i);
            }
            _DataHolder.ReloadColumns(columns);
        }

        /// <summary>
        /// Right puts the forms beside the grid, any other side under it; the choice is kept in the settings.
        /// </summary>
        private void _SetFormsOrientation(DockStyle side)
        {
            _SplitContainer.Orientation = _Orientation(side);
            _SplitContainer.Panel2Collapsed = false;
            if (Settings.Default.RouteInplaceFormSplitterOrintation != side)
            {
                Settings.Default.RouteInplaceFormSplitterOrintation = side;
                Settings.Default.Save();
            }
        }

        private static Orientation _Orientation(DockStyle side)
        {
            return side == DockStyle.Right ? Orientation.Vertical : Orientation.Horizontal;
        }

        #endregion
    }
}
