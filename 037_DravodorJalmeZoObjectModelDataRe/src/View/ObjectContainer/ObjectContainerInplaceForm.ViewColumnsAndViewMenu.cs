/*
 * Loads a container's saved view into the object grid and builds the menus for choosing, setting
 * up, creating and deleting views. _LoadViewColumns turns the view's field settings into grid
 * columns, sort order and the "ViewRestriction" filter, then queues an object reload on a pool
 * thread when the restriction changed. The shared flag _LoadingColumns is set during that load so
 * Columns_CollectionChanged marks _ViewDirty only for changes the user makes, and the menu
 * handlers pass _ViewDirty to _SaveCurrentView before switching or editing a view. Grid and
 * control work runs through SynchronizeInvoker.Invoke, while server-heavy follow-ups (LoadView
 * then Reload) go to MonitoredThreadPoolLocalized.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Export;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ThreadManagement;

using Dravodor.TemplateLibrary;

using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied;
using Dravodor.JalmeZo.ObjectModel.Data.Searching;
using DravodorTemplateLibrary = Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Control with the list of objects in the container.
    /// </summary>
    public partial class ObjectContainerInplaceForm : BasePropertiesControl, IObjectContainerInplaceForm2
    {
        #region Private and protected methods

        // Load view info columns
        private Boolean _LoadViewColumns()
        {
            // The view is read for this object and container attribute and kept in
            // _ViewInformation, which the menu builder and the filter label also read; a null view
            // or an empty column list returns false before the grid is touched and leaves
            // _ViewDirty as it was.
            _ViewInformation = ((ISessionHolder)ObjectHolder).Session.ViewManager.LoadView(this.ObjectHolder, this.ContainerAttribute);
            if (_ViewInformation == null)
                return false;

            IFieldSettings[] fieldsSettings = _ViewInformation.Columns;
            if (_ViewInformation == null || fieldsSettings == null || fieldsSettings.Length == 0)
                return false;

            // Set inside the delegate below when the view restriction is added or removed, and
            // checked after it to decide whether the objects are loaded again.
            Boolean reloadContainer = false;

            // Columns, sort, restrictions and child controls are changed inside this delegate,
            // which SynchronizeInvoker runs against this control.
            SynchronizeInvoker.Invoke(this, delegate
            {
                /// Indicate to not track the columns changes
                _LoadingColumns = true;

                // The finally block resets _LoadingColumns even if adding a column throws; if it
                // stayed true, later user column changes would never mark the view dirty.
                try
                {
                    // Clear existing columns
                    _ObjectContainerControl.Columns.Clear();

                    // Show information about the view only on the first logon
                    if (ViewsFilterInfoControlVisible && _ViewsFilterInfoControl == null)
                    {
                        // The filter info control is created only once and docked at the top;
                        // later loads reuse it and only refresh its view name and visibility.
                        _ViewsFilterInfoControl = new ViewsFilterInfoControl();
                        _ViewsFilterInfoControl.Dock = DockStyle.Top;
                        Controls.Add(_ViewsFilterInfoControl);
                    }
                    if (_ViewsFilterInfoControl != null)
                    {
                        if (_ViewInformation.ViewDescriptor != null)
                            _ViewsFilterInfoControl.ViewName = _ViewInformation.ViewDescriptor.Name;
                        _ViewsFilterInfoControl.Visible = true;
                    }

                    // Sorted list for sort settings
                    SortedDictionary<Int32, IDataGridViewFieldSettings> sortedDictionarySortIndexesToFieldSettings = new SortedDictionary<Int32, IDataGridViewFieldSettings>();

                    // Load all fieldsSettings
                    IDataGridViewFieldSettings dataGridViewFieldSettings;
                    Boolean allInvisible = true;
                    // Each field setting becomes a grid column; a column with SortIndex 0 or more
                    // and an order other than None is kept in the sorted dictionary under its
                    // SortIndex, so a later column with the same index replaces an earlier one.
                    foreach (JalmeZo.ObjectModel.Data.Views.IFieldSettings fieldSettings in fieldsSettings)
                    {
                        if (fieldSettings.Visible)
                            allInvisible = false;

                        dataGridViewFieldSettings = this._ObjectContainerControl.Columns.Add(fieldSettings);
                        // Initialize temporary dictionary for sort
                        if (dataGridViewFieldSettings.SortIndex >= 0 && dataGridViewFieldSettings.SortOrder != SortOrder.None)
                            sortedDictionarySortIndexesToFieldSettings[dataGridViewFieldSettings.SortIndex] = dataGridViewFieldSettings;
                    }

                    // Some name and url columns should be visible if there are no visible columns after load, possible issue of attribute type change
                    Boolean setVisible = allInvisible && _ObjectContainerControl.Columns.Count > 0;
                    // When every loaded setting is hidden, the first column is shown so the grid
                    // is not left without columns; for example three columns all with Visible
                    // false end up with column 0 visible.
                    if (setVisible)
                    {
                        _ObjectContainerControl.Columns[0].Visible = true;
                    }

                    // Fields and orders are collected in ascending SortIndex order as two parallel
                    // arrays; for example entries {0: Name ascending, 2: Date descending} give
                    // fields [Name, Date] and orders [Ascending, Descending], while an empty
                    // dictionary clears sorting with Sort(null, null).
                    if (sortedDictionarySortIndexesToFieldSettings.Count > 0)
                    {
                        List<IDataGridViewFieldSettings> fieldsToSort = new List<IDataGridViewFieldSettings>();
                        List<SortOrder> sortOrders = new List<SortOrder>();
                        foreach (KeyValuePair<Int32, IDataGridViewFieldSettings> keyValuePair in sortedDictionarySortIndexesToFieldSettings)
                        {
                            fieldsToSort.Add(keyValuePair.Value);
                            sortOrders.Add(keyValuePair.Value.SortOrder);
                        }

                        _ObjectContainerControl.Sort(fieldsToSort.ToArray(), sortOrders.ToArray());
                    }
                    else
                    {
                        // No sorted load
                        _ObjectContainerControl.Sort(null, null);
                    }

                    // Load filter also
                    _SearchInSubObjects = false;
                    // The view filter is applied only when the expression is present and
                    // IgnoreFilterRestriction is false; otherwise any earlier "ViewRestriction"
                    // entry is removed so the grid shows the container unfiltered.
                    if (_ViewInformation.Expression != null && _ViewInformation.Expression.HasExpression && !this.IgnoreFilterRestriction)
                    {
                        _UpdateFilterLableState(true);

                        // The translator turns the expression's root into a table restriction that
                        // is stored under the "ViewRestriction" key of the grid's restrictions.
                        JalmeZo.ApplicationServer.ObjectDataManagment.Searching.ExpressionTranslator expressionTranslator =
                            new JalmeZo.ApplicationServer.ObjectDataManagment.Searching.ExpressionTranslator(
                                _ExpressionTranslatorSiteDefault);

                        // Update UI filter name
                        expressionTranslator.Expression = _ViewInformation.Expression.RootExpression;
                        // The chained assignment copies the view's SearchInSubObjects flag both to
                        // the translator and to the search control when one exists, or to the
                        // _SearchInSubObjects field otherwise.
                        if (this._SearchControl != null)
                        {
                            this._SearchControl.SearchInSubObjects = expressionTranslator.SearchInSubObjects = _ViewInformation.Expression.SearchInSubObjects;
                        }
                        else
                        {
                            this._SearchInSubObjects = expressionTranslator.SearchInSubObjects = _ViewInformation.Expression.SearchInSubObjects;
                        }

                        // Update container
                        _ObjectContainerControl.Restrictions["ViewRestriction"] = expressionTranslator.ToTableRestriction();
                        // Applying a filter always asks for a reload, even when the new
                        // restriction is the same as the one already present.
                        reloadContainer = true;
                    }
                    else
                    {
                        _UpdateFilterLableState(false);

                        // Remove restriction
                        DS.TableRestriction restriction;
                        // A reload is requested only when a restriction was actually removed; a
                        // view without a filter replacing another view without a filter does not
                        // reload.
                        if (_ObjectContainerControl.Restrictions.TryGetValue("ViewRestriction", out restriction))
                        {
                            _ObjectContainerControl.Restrictions.Remove("ViewRestriction");
                            reloadContainer = true;
                        }
                    }

                    // Fill all free space with the first visible column
                    if (_ViewInformation.ColumnSizeMode == Data.Views.ColumnSizeMode.Fill)
                    {
                        // Every resizable column, not only the first one, gets a 30 pixel minimum
                        // and a FillWeight equal to its current width, so extra space is shared in
                        // the current proportions; widths 100 and 200 give the second column twice
                        // the added space.
                        for (int i = _ObjectContainerControl.Columns.Count - 1; i >= 0; i--)
                        {
                            dataGridViewFieldSettings = _ObjectContainerControl.Columns[i];
                            if (dataGridViewFieldSettings.DataGridViewColumn.Resizable == DataGridViewTriState.True)
                            {
                                dataGridViewFieldSettings.DataGridViewColumn.MinimumWidth = 30;
                                dataGridViewFieldSettings.DataGridViewColumn.FillWeight = dataGridViewFieldSettings.DataGridViewColumn.Width;
                                dataGridViewFieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                            }
                        }
                    }

                    // Raised while _LoadingColumns is still true, so column changes made by
                    // handlers of this event do not mark the view dirty.
                    OnAfterColumnsLoad(EventArgs.Empty);
                }
                finally
                {
                    /// Restore the change columns tracking
                    _LoadingColumns = false;
                }
            });

            // Load updated object container
            if (reloadContainer)
                MonitoredThreadPoolLocalized.QueueUserWorkItem(delegate { try { _LoadObjectContainer(); } catch { } }, "_LoadViewColumns");

            // Marks the freshly loaded view as matching the grid, so switching views right after a
            // load does not save it again.
            _ViewDirty = false;

            return true;
        }

        /// <summary>
        /// With show true the filter text lists the display names of the expression's attributes
        /// and both tool tips show the visualized expression, so _ViewInformation and its
        /// Expression must be set; with false the texts are cleared and the view name tool tip
        /// falls back to the view's name or an empty string.
        /// </summary>
        private void _UpdateFilterLableState(Boolean show)
        {
            SynchronizeInvoker.Invoke(this, delegate
            {
                if (_ViewsFilterInfoControl != null)
                {
                    _ViewsFilterInfoControl.FilterText = show ? String.Format(Resource.ViewHasRestrictText, _ViewInformation.Expression.GetExpressionAttributesDisplayNames()) : String.Empty;
                    _ViewsFilterInfoControl.FilterToolTipText = show ? String.Format(Resource.ViewHasRestrictText, JalmeZo.ObjectModel.Data.Searching.SearchBuilder.SearchBuilderService.CreateExpressionVisualizer(" ").VisualizeExpression(_ViewInformation.Expression.RootExpression)) : String.Empty;
                    _ViewsFilterInfoControl.ViewNameLableToolTipText = show ? String.Format(Resource.ViewHasRestrictText, JalmeZo.ObjectModel.Data.Searching.SearchBuilder.SearchBuilderService.CreateExpressionVisualizer(" ").VisualizeExpression(_ViewInformation.Expression.RootExpression)) : (_ViewInformation.ViewDescriptor != null ? _ViewInformation.ViewDescriptor.Name : String.Empty);
                }
            });
        }

        /// <summary>
        /// Indicator for ignoring the filter expression in ViewInformation when loading
        /// </summary>
        public Boolean IgnoreFilterRestriction { get; set; }

        /// <summary>
        /// Indicator of current object
        /// </summary>
        private Boolean ContainerByObjectReferences
        {
            // Computed from ContainerAttribute on first read and cached in the nullable field, so
            // later changes to ContainerAttribute are not reflected.
            get
            {
                if (!_ContainerByObjectReferences.HasValue)
                    _ContainerByObjectReferences = ObjectContainerHelper.IsContainerByObjectReferences(this.ContainerAttribute);

                return _ContainerByObjectReferences.Value;
            }
        }

        /// <summary>
        /// Activate and Deactivate call _SetStdActionsVisibleStatus with opposite arguments; the
        /// action visibility here is computed on a pool thread so Activate returns without waiting
        /// for it, and the status strip is updated on the calling thread.
        /// </summary>
        public override void Activate()
        {
            // Set actions to visible state
            _SetStdActionsVisibleStatus(false, false);

            // Activate
            base.Activate();

            // Make async initialization for all.
            MonitoredThreadPoolLocalized.QueueUserWorkItem(delegate { try { _UpdateActionsVisibility(ContainerByObjectReferences, IsObjectCreationInContainerAllowed); } catch { } }, "Activate");

            // Update status strip to show it in the current form ToolStripe
            this._UpdateStatusStrip();
        }

        /// <summary>
        /// Lazy initializer for getting the dictionary
        /// </summary>
        private IObjectHolder DictionaryHolder
        {
            // Returns null unless the holder and container attribute exist, the container holds
            // object references and the attribute has a non-empty dictionary OID; the dictionary
            // object is opened once and then cached in _DictionaryHolder.
            get
            {
                if (ObjectHolder == null)
                    return null;
                if (ContainerAttribute == null)
                    return null;
                if (!ContainerByObjectReferences)
                    return null;
                if (DS.OIDExtensions.IsEmptyOrUnspecified(ContainerAttribute.AttributeDescription.DictionaryOID))
                    return null;
                if (_DictionaryHolder == null)
                    _DictionaryHolder = ((ISessionHolder)ObjectHolder).Session.OpenObject(ContainerAttribute.AttributeDescription.DictionaryOID);
                return _DictionaryHolder;
            }
        }

        /// <summary>
        /// Reverses Activate: standard actions are set back with (true, true) and this form's items
        /// are removed from the status strip before the base class deactivates.
        /// </summary>
        public override void Deactivate()
        {
            // Set actions to visible state
            _SetStdActionsVisibleStatus(true, true);
            this._RemoveFromStatusStrip();

            // Deactivate
            base.Deactivate();
        }

        private IAttributeDescriptionHolder DocumentsAttribute
        {
            // The folder category is looked up by its fixed name and its Documents attribute taken
            // from the first result; the result is cached only when found, so a null first result
            // makes every later read repeat the lookup.
            get
            {
                if (_DocumentsAttribute == null)
                {
                    // Get folder document attribute holder
                    ICategoryDescriptionHolder[] categoryDescriptionHolders =
                        ((ISessionHolder)ObjectHolder).Session.CategoriesManager.FindCategories(new String[] { "JalmeZo.Business logic.Folder" });
                    if (categoryDescriptionHolders[0] != null)
                        _DocumentsAttribute = categoryDescriptionHolders[0][Folder.Attributes.Documents.Tag];
                }

                return _DocumentsAttribute;
            }
        }

        /// <summary>
        /// Unsubscribing first makes this method safe to call repeatedly; without it each call
        /// would attach the handlers again and every click would run them once more.
        /// </summary>
        private void _AdviseOnDataGridViewEvents()
        {
            _UnadviseFromDataGridViewEvents();

            if (_ActionAdjustViewMenu != null)
            {
                // Items clicked in this drop-down go to the same handler as the columns context
                // menu, so choosing a view behaves the same from both menus.
                _ActionAdjustViewMenu.ButtonClick += _ActionSetupCurrentView_Click; ;
                _ActionAdjustViewMenu.DropDownOpening += this._ActionAdjustViewMenu_DropDownOpening;
                _ActionAdjustViewMenu.DropDownItemClicked += this.ObjectContainerContextMenuStrip_ItemClicked;
            }

            // Connect to events with columns adjust context menu.
            ColumnsContextMenuStrip.Opening += ObjectContainerContextMenuStrip_Opening;
            ColumnsContextMenuStrip.ItemClicked += ObjectContainerContextMenuStrip_ItemClicked;

            // Register for columns add/remove events
            _ObjectContainerControl.Columns.CollectionChanged += Columns_CollectionChanged;
        }

        /// <summary>
        /// Must mirror _AdviseOnDataGridViewEvents handler for handler, or a handler left attached
        /// keeps reacting to menu or column events.
        /// </summary>
        private void _UnadviseFromDataGridViewEvents()
        {
            if (_ActionAdjustViewMenu != null)
            {
                _ActionAdjustViewMenu.ButtonClick -= _ActionSetupCurrentView_Click; ;
                _ActionAdjustViewMenu.DropDownOpening -= this._ActionAdjustViewMenu_DropDownOpening;
                _ActionAdjustViewMenu.DropDownItemClicked -= this.ObjectContainerContextMenuStrip_ItemClicked;
            }

            // Disconnect from events with columns adjust context menu.
            ColumnsContextMenuStrip.Opening -= ObjectContainerContextMenuStrip_Opening;
            ColumnsContextMenuStrip.ItemClicked -= ObjectContainerContextMenuStrip_ItemClicked;

            // Unregister from columns add/remove events
            _ObjectContainerControl.Columns.CollectionChanged -= Columns_CollectionChanged;
        }

        /// <summary>
        /// Only column adds and removes made outside _LoadViewColumns mark the view dirty, because
        /// that method holds _LoadingColumns true while rebuilding the columns.
        /// </summary>
        private void Columns_CollectionChanged(Object sender, DataGridViewFieldSettingsCollectionChangedEventArgs e)
        {
            // Ignore loaded changes
            if (_LoadingColumns)
                return;

            // Mark the current view as dirty
            _ViewDirty = true;
        }

        /// <summary>
        /// Opening the columns context menu, just load columns list in this menu.
        /// </summary>
        protected virtual void ObjectContainerContextMenuStrip_Opening(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Opening is cancelled for an object that is still new.
            if (ObjectHolder.IsNew)
                e.Cancel = true;

            // Clears items except the first 3 standard items
            List<ToolStripItem> itemsToRemove = new List<ToolStripItem>();
            // The first three standard items stay; the rest are collected first and then removed,
            // because removing by index inside the loop would shift the later items and skip some.
            for (Int32 i = 3; i < ColumnsContextMenuStrip.Items.Count; i++)
            {
                itemsToRemove.Add(ColumnsContextMenuStrip.Items[i]);
            }
            foreach (ToolStripItem item in itemsToRemove)
            {
                ColumnsContextMenuStrip.Items.Remove(item);
            }

            // Create the view menu items for the main menu
            ToolStripItem[] viewActionsMenuItems = _CreateViewToolstripItems();
            // _CreateViewToolstripItems returns null when _SetupViewVisible is false, in which
            // case only the standard items remain.
            if (viewActionsMenuItems != null)
            {
                foreach (ToolStripItem item in viewActionsMenuItems)
                {
                    ColumnsContextMenuStrip.Items.Add(item);
                }
            }

            // Update UI after loading menus
            this.UpdateActionsButtons();
        }

        /// <summary>
        /// A derived form can override this to return false, which leaves the view list and the
        /// view actions out of both menus.
        /// </summary>
        protected virtual Boolean _SetupViewVisible { get { return true; } }

        private ToolStripItem[] _CreateViewToolstripItems()
        {
            if (!this._SetupViewVisible)
                return null;
            // Only the views the user may choose for this object and container tag are listed.
            ViewDescriptor[] viewDescriptors = ((ISessionHolder)ObjectHolder).Session.ViewsManager.GetAvailableViewsForUserChoose(ObjectHolder.Id, ContainerAttribute.Tag);
            Int32 length = viewDescriptors.Length;

            // Create the list of menu items to be returned from the method.
            List<ToolStripItem> resultMenuItems = new List<ToolStripItem>();

            #region >>>>>>>> Load view sub menu items <<<<<<<<<<<<<
            if (length > 0)
            {
                // First sort the menu items
                String[] viewNames = new String[viewDescriptors.Length];
                for (Int32 i = 0; i < viewDescriptors.Length; i++)
                    viewNames[i] = viewDescriptors[i].Name;

                // Array.Sort with keys and items reorders the descriptors in place by their names;
                // names ["B", "A"] put the "A" descriptor first.
                Array.Sort(viewNames, viewDescriptors);

                // Create the menu items for the loaded view
                foreach (ViewDescriptor viewDescriptor in viewDescriptors)
                {
                    // The descriptor is kept in Tag so the click handler can tell view items from
                    // action items; views that are not user views get their name wrapped by
                    // Resource.DefaultSettings, and the loaded view gets the check image.
                    ToolStripItem newMenuItem = new ToolStripMenuItem();
                    newMenuItem.Tag = viewDescriptor;
                    String text = viewDescriptor.Name;
                    if (!viewDescriptor.UserView)
                        text = String.Format(Resource.DefaultSettings, text);
                    newMenuItem.Text = text;

                    // Load the image for the loaded view
                    if (_ViewInformation != null && Converters.OID.Equals(viewDescriptor.ID, _ViewInformation.ViewDescriptor.ID))
                        newMenuItem.Image = Resource.ImageOK;

                    FontApplier.ApplyFontToolStripItem(newMenuItem);
                    resultMenuItems.Add(newMenuItem);
                }
            }

            // A separator is added only after at least one view item, so the action items never
            // start with a separator.
            if (resultMenuItems != null && resultMenuItems.Count > 0)
            {
                resultMenuItems.Add(new ToolStripSeparator());
            }
            #endregion

            IAction action;
            // For each of the five view actions that is found, a new menu item is created and
            // stored in its field, replacing the one from the previous menu opening; actions that
            // are not found are skipped.
            action = this._FindActionByName(InplaceForm.Actions.ActionSetupCurrentViewName);
            if (action != null)
            {
                // Create sub menu item for the button.
                this._ToolStripItemSetupCurrentView = action.CreateToolStripMenuItem();
                this._ToolStripItemSetupCurrentView.Visible = true;

                // Host it into the new main toolstrip menu item
                FontApplier.ApplyFontToolStripItem(_ToolStripItemSetupCurrentView);
                resultMenuItems.Add(_ToolStripItemSetupCurrentView);
            }

            action = this._FindActionByName(InplaceForm.Actions.ActionCreateNewViewName);
            if (action != null)
            {
                // Create sub menu item for the button.
                this._ToolStripItemCreateNewView = action.CreateToolStripMenuItem();
                this._ToolStripItemCreateNewView.Visible = true;

                // Host it into the new main toolstrip menu item
                FontApplier.ApplyFontToolStripItem(_ToolStripItemCreateNewView);
                resultMenuItems.Add(_ToolStripItemCreateNewView);
            }

            action = this._FindActionByName(InplaceForm.Actions.ActionCreateNewGeneralViewName);
            if (action != null)
            {
                // Create sub menu item for the button.
                this._ToolStripItemCreateNewGeneralView = action.CreateToolStripMenuItem();
                this._ToolStripItemCreateNewGeneralView.Visible = true;

                // Host it into the new main toolstrip menu item
                FontApplier.ApplyFontToolStripItem(_ToolStripItemCreateNewGeneralView);
                resultMenuItems.Add(_ToolStripItemCreateNewGeneralView);
            }

            action = this._FindActionByName(InplaceForm.Actions.ActionDeleteUserViews);
            if (action != null)
            {
                // Create sub menu item for the button.
                this._ToolStripItemDeleteUserViews = action.CreateToolStripMenuItem();
                this._ToolStripItemDeleteUserViews.Visible = true;
                // Host it into the new main toolstrip menu item
                FontApplier.ApplyFontToolStripItem(_ToolStripItemDeleteUserViews);
                resultMenuItems.Add(_ToolStripItemDeleteUserViews);
            }

            action = this._FindActionByName(InplaceForm.Actions.ActionDeleteActiveViewName);
            if (action != null)
            {
                // Create sub menu item for the button.
                this._ToolStripItemDeleteActiveView = action.CreateToolStripMenuItem();
                this._ToolStripItemDeleteActiveView.Visible = true;

                // Host it into the new main toolstrip menu item
                FontApplier.ApplyFontToolStripItem(_ToolStripItemDeleteActiveView);
                resultMenuItems.Add(_ToolStripItemDeleteActiveView);
            }

            // Can be an empty array when there are no views and none of the actions are found.
            return resultMenuItems.ToArray();
        }

        private void ObjectContainerContextMenuStrip_ItemClicked(Object sender, ToolStripItemClickedEventArgs e)
        {
            // The wait cursor lasts for the whole handler and is disposed on every return path.
            using (SystemWaitCursor wait = new SystemWaitCursor())
            {
                // Items without a ViewDescriptor tag, such as the action items and standard items,
                // are ignored, as is a click on the view that is already loaded.
                ViewDescriptor viewDescriptor = e.ClickedItem.Tag as ViewDescriptor;
                if (viewDescriptor == null || Converters.OID.IsEmptyOrUnspecified(viewDescriptor.ID))
                    return;

                if (_ViewInformation != null && Converters.OID.Equals(_ViewInformation.ViewDescriptor.ID, viewDescriptor.ID))
                    return;

                // The current view is saved before switching, passing _ViewDirty so only changed
                // settings are written.
                _SaveCurrentView(_ViewDirty);

                DS.OID viedDescrOID = viewDescriptor.ID;
                // Choosing a view that is not a user view creates a personal copy with
                // TemplateViewID pointing to the chosen view, the server-given parent and the
                // acting user as owner, and that copy, not the template, becomes the default.
                if (!viewDescriptor.UserView)
                {
                    DS.OID parentViewOID = ((ISessionHolder)ObjectHolder).Session.ViewsManager.GetParentForNewUserView(ObjectHolder.Id, ContainerAttribute.Tag);
                    ViewDescriptor newViewDescriptor = new ViewDescriptor()
                    {
                        ContainerTag = ContainerAttribute.Tag,
                        DefaultView = true,
                        Name = viewDescriptor.Name,
                        ParentOID = parentViewOID,
                        TemplateViewID = viewDescriptor.ID,
                        UserID = ((ISessionHolder)ObjectHolder).Session.ActAsUserOID,
                        UserView = true,
                    };
                    viedDescrOID = ((ISessionHolder)ObjectHolder).Session.ViewsManager.CreateView(newViewDescriptor).ID;
                }

                ((ISessionHolder)ObjectHolder).Session.ViewsManager.SetDefaultView(viedDescrOID, ObjectHolder.Id, ContainerAttribute.Tag);

                // Notify listeners about the reload request.
                if (ViewChanged != null)
                    ViewChanged(this, new ViewCangedEventArgs(viedDescrOID));

                // LoadView runs before Reload so the objects are reloaded with the new view's
                // columns and restriction.
                MonitoredThreadPoolLocalized.QueueUserWorkItem(delegate { try { LoadView(); Reload(); } catch { } }, "ObjectContainerContextMenuStrip_ItemClicked");
            }
        }

        /// <summary>
        /// Deleting needs another choosable view: the first other view in the server's order
        /// becomes the default before the active one is deleted, and when the active view is the
        /// only one nothing happens.
        /// </summary>
        private void _ActionDeleteActiveView_Perform()
        {
            if (_ViewInformation == null || ObjectHolder.IsNew)
                return;

            ViewDescriptor[] viewDescriptors = ((ISessionHolder)ObjectHolder).Session.ViewsManager.GetAvailableViewsForUserChoose(ObjectHolder.Id, ContainerAttribute.Tag);
            if (viewDescriptors == null)
                return;

            using (new SystemWaitCursor())
            {
                List<ViewDescriptor> toRemove = new List<ViewDescriptor>();
                foreach (ViewDescriptor vd in viewDescriptors)
                    if (!Converters.OID.Equals(vd.ID, _ViewInformation.ViewDescriptor.ID))
                        toRemove.Add(vd);
                if (toRemove.Count == 0)
                    return;

                ((ISessionHolder)ObjectHolder).Session.ViewsManager.SetDefaultView(toRemove[0].ID, ObjectHolder.Id, ContainerAttribute.Tag);
                ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.DeleteObjects(new DS.OID[] { _ViewInformation.ViewDescriptor.ID });

                // Clearing the cached view means nothing reads the deleted view until LoadView on
                // the pool thread loads the new default; the button update is then sent back
                // through SynchronizeInvoker.
                _ViewInformation = null;

                MonitoredThreadPoolLocalized.QueueUserWorkItem(delegate { try { LoadView(); Reload(); SynchronizeInvoker.Invoke(this, this.UpdateActionsButtons); } catch { } }, "_ActionDeleteActiveView_Perform");
            }
        }

        // Create new user view action
        private void _ActionCreateNewView_Perform()
        {
            // Differs from _ActionCreateNewGeneralView_Perform only in the flag given to
            // _CreateNewViewForm; the two access-denied types are caught before Exception so each
            // gets its own form, and anything else goes to the generic exception form.
            try
            {
                _CreateNewViewForm(true);
                this.UpdateActionsButtons();
            }
            catch (DS.AccessDenied ex)
            {
                ExceptionForm.ShowException(Resource.AccessDenied, ex.StackTrace, Text);
            }
            catch (Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied ad)
            {
                AccessDeniedForm.ShowForm(this, this.Session, ad);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Text);
            }
        }

        // Create general self view action
        private void _ActionCreateNewGeneralView_Perform()
        {
            // Same error handling as _ActionCreateNewView_Perform, with false passed to
            // _CreateNewViewForm.
            try
            {
                _CreateNewViewForm(false);
                this.UpdateActionsButtons();
            }
            catch (DS.AccessDenied ex)
            {
                ExceptionForm.ShowException(Resource.AccessDenied, ex.StackTrace, Text);
            }
            catch (Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied ad)
            {
                AccessDeniedForm.ShowForm(this, this.Session, ad);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Text);
            }
        }

        /// <summary>
        /// The drop-down is rebuilt on every opening, so it lists the views the server offers at
        /// that moment and marks the one currently loaded.
        /// </summary>
        private void _ActionAdjustViewMenu_DropDownOpening(Object sender, EventArgs e)
        {
            // Clear all items
            _ActionAdjustViewMenu.DropDownItems.Clear();

            // Create the view menu items for the main menu
            ToolStripItem[] viewActionsMenuItems = _CreateViewToolstripItems();
            if (viewActionsMenuItems != null)
            {
                foreach (ToolStripItem item in viewActionsMenuItems)
                {
                    _ActionAdjustViewMenu.DropDownItems.Add(item);
                }
            }

            // Update UI after loading menus
            this.UpdateActionsButtons();
        }

        private void _ActionSetupCurrentView_Click(Object sender, EventArgs e)
        {
            _ActionSetupCurrentView_Perform();
        }

        /// <summary>
        /// Create a user-barest copy of the current view and allow him to adjust his personal settings.
        /// </summary>
        private void _ActionSetupCurrentView_Perform()
        {
            // The view is read again from the server instead of using _ViewInformation; with no
            // view, a dirty grid is saved and the saved view opened, otherwise a new view form is
            // created; members of the administrators group and owners of a user view open the
            // current view after saving, and anyone else gets a new personal view form.
            ViewInformation viewInformation = ((ISessionHolder)ObjectHolder).Session.ViewManager.LoadView(this.ObjectHolder, this.ContainerAttribute);

            // Process the attributes not yet populated and configured
            if (viewInformation == null)
            {
                // Save the current view settings
                if (this._ViewDirty)
                {
                    // View is dirty
                    _SaveCurrentView(true);

                    // Load view again
                    viewInformation = ((ISessionHolder)ObjectHolder).Session.ViewManager.LoadView(this.ObjectHolder, this.ContainerAttribute);
                    if (viewInformation != null)
                        _OpenCurrentViewForm(viewInformation.ViewDescriptor);
                }
                else
                {
                    _CreateNewViewForm(true);
                }
            }
            else if (this.Session.IsUserInGroups(new DS.OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
            {
                // Save the current view settings
                _SaveCurrentView(_ViewDirty);

                // Open view form for administrator
                _OpenCurrentViewForm(viewInformation.ViewDescriptor);
            }
            else if (viewInformation.ViewDescriptor.UserView)
            {
                // Save the current view settings
                _SaveCurrentView(_ViewDirty);

                _OpenCurrentViewForm(viewInformation.ViewDescriptor);
            }
            else
            {
                _CreateNewViewForm(true);
            }

            // Reset views menu right away
            MonitoredThreadPoolLocalized.QueueUserWorkItem(delegate { try { LoadView(); Reload(); SynchronizeInvoker.Invoke(this, this.UpdateActionsButtons); } catch { } }, "_ActionSetupCurrentView_Click");
        }

        /// <summary>
        /// Opens the view object's form modally; when it is a default window form holding exactly
        /// one customize view form, that form is told the container tag and this object so the
        /// settings apply to this container, and the window is disposed after it closes.
        /// </summary>
        private void _OpenCurrentViewForm(ViewDescriptor viewDescriptor)
        {
            if (viewDescriptor == null)
                return;

            using (IWindowForm viewSettingsForm = this.FormManager.OpenForm(((ISessionHolder)ObjectHolder).Session, (IAttributeDescriptionHolder)null, viewDescriptor.ID, (IForm)null, false))
            {
                // Integrate the inplace form to the custom view settings control.
                IDefaultWindowForm defaultWindowForm = viewSettingsForm as IDefaultWindowForm;
                if (defaultWindowForm != null)
                {
                    IInplaceFormView[] viewSettingsFormAsArray = defaultWindowForm.InplaceFormCollectionContainer.FindFormView(Views.CustomizeViewForm.UniqueName);

                    // Assume that it just exists in single instance.
                    if (viewSettingsFormAsArray != null && viewSettingsFormAsArray.Length == 1)
                    {
                        JalmeZo.ObjectModel.DataRepresentation.View.Views.IAdjusterViewsForm adjusterViewsForm = viewSettingsFormAsArray[0].InplaceForm as JalmeZo.ObjectModel.DataRepresentation.View.Views.IAdjusterViewsForm;
                        if (adjusterViewsForm != null)
                        {
                            adjusterViewsForm.ContainedTag = ContainerAttribute.Tag;
                            adjusterViewsForm.ObjectWithView = ObjectHolder;
                        }
                    }
                }

                // Blocks until the view settings window is closed; the caller then queues LoadView
                // and Reload to pick up the changes.
                viewSettingsForm.ShowModal();
            }
        }

        #endregion
    }
}
