/*
 * Drives the inplace object container form's views, object opening, search panel, stored settings
 * and teardown. The grid's columns, ordered by display index, become a ViewInformation. The
 * session's view manager stores that either on a newly created view object or on the current
 * container. Opening objects collects the grid selection and may replace it with linked documents.
 * Each object is then opened through the external session manager or the form manager, and
 * OpeningChildForm is raised before showing. LoadComponentSettings reads settings before loading
 * and only then sets LoadSettingsDone, while Shutdown saves a dirty view before clearing the state
 * that later loads rebuild.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    #region usings

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Logging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
    using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.LinkedDocuments;
    using Dravodor.JalmeZo.ObjectModel.Data.Views;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views;
    using Dravodor.JalmeZo.ThreadManagement;
    using Dravodor.FUIS;
    using Dravodor.FUIS.ErrorUI;
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;
    using View = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View;
    using IForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm;
    using IForm2 = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm2;

    #endregion

    public partial class ObjectContainerInplaceForm : BasePropertiesControl, IObjectContainerInplaceForm2
    {
        #region Create New [user] View Form
        /// <summary>
        /// Creates a new view object, a user view when userView is true, under the parent that the
        /// views manager picks for this container's attribute tag. It seeds the view with the
        /// current column layout and the default-view flag, shows its form modally and, if the
        /// object was stored, reloads the view on a worker thread. It returns silently when there
        /// is no form manager, no usable parent OID, or the parent's category lacks the needed
        /// relation attribute.
        /// </summary>
        private void _CreateNewViewForm(bool userView)
        {
            if (FormManager == null) return;

            var viewOID = ObjectHolder.Session.ViewsManager.GetParentForNewUserView(ObjectHolder.Id, ContainerAttribute.Tag);
            // An empty or unspecified parent OID means there is nowhere to create the view, so
            // nothing happens.
            if (Converters.OID.IsEmptyOrUnspecified(viewOID)) return;

            // The parent holder stays open while the form is created and shown modally and is
            // disposed when the block ends.
            using (var parent = ObjectHolder.Session.OpenObject(viewOID))
            {
                IAttributeDescriptionHolder relation = null;
                if (userView)
                    relation = parent.Category[ObjectWithViews.Attributes.UserViews.Tag];
                else
                    relation = parent.Category[ObjectWithViews.Attributes.Views.Tag];

                if (relation == null) return;

                ICategoryDescriptionHolder childCategory;
                // A parent in the attributive category gets an attributive view category and any
                // other parent a stored view category; within each, userView picks the user
                // variant. Each lookup takes element 0, so GetCategories must return at least one
                // category.
                if (ObjectHolder.Session.ObjectDataCategoriesManager.IsObjectBelongsToCategory(
                    viewOID, Categories.CategoryAttributeOID, true))
                {
                    // attributive views
                    if (userView)
                        childCategory = ObjectHolder.Session.CategoriesManager.GetCategories(AttributiveUserView.Category.OID)[0];
                    else
                        childCategory = ObjectHolder.Session.CategoriesManager.GetCategories(AttributiveView.Category.OID)[0];
                }
                else
                {
                    // stored views
                    if (userView)
                        childCategory = ObjectHolder.Session.CategoriesManager.GetCategories(StoredUserView.Category.OID)[0];
                    else
                        childCategory = ObjectHolder.Session.CategoriesManager.GetCategories(StoredView.Category.OID)[0];
                }

                IObjectHolder child;
                // CreateNewForm returns the form and, through the out parameter, the new child
                // holder; the form is disposed when this block exits.
                using (var form = FormManager.CreateNewForm(parent, relation, childCategory, this, false, out child))
                {
                    // Keying by DisplayIndex stores columns in on-screen order rather than
                    // collection order. For example, columns with display indexes 2, 0, 1 are
                    // saved in the order of indexes 0, 1, 2, and two columns sharing an index keep
                    // only the last one.
                    var fs = new SortedDictionary<int, IFieldSettings>();

                    foreach (IDataGridViewFieldSettings col in _ObjectContainerControl.Columns)
                    {
                        fs[col.DisplayIndex] = col;
                    }

                    // The new view is flagged as the default view before its layout is written.
                    child[View.Attributes.DefaultView.Tag].BoolValue = true;

                    var defaultForm = form as IDefaultWindowForm; // to manage parent child relations on form
                    if (defaultForm != null)
                    {
                        // Only when exactly one customize-view inplace form is found is it told
                        // the container tag and the object that owns the new view; with zero or
                        // several matches nothing is set.
                        var foundViews = defaultForm.InplaceFormCollectionContainer.FindFormView(CustomizeViewForm.UniqueName);
                        if (foundViews != null && foundViews.Length == 1)
                        {
                            var represent = foundViews[0].InplaceForm as IAdjusterViewsForm;
                            if (represent != null)
                            {
                                represent.ContainedTag = ContainerAttribute.Tag;
                                represent.ObjectWithView = ObjectHolder;
                            }
                        }
                    }

                    var nviewinfo = new ViewInformation
                    {
                        Columns = Dravodor.TemplateLibrary.Sets.GetValueArray(fs),
                    };
                    // The layout is written into the child before the form is shown, so the editor
                    // starts from the grid's current columns.
                    ObjectHolder.Session.ViewManager.SaveViewToObject(nviewinfo, child);

                    // ShowModal blocks until the user closes the form; IsNew afterwards tells
                    // whether the child was stored.
                    form.ShowModal();

                    // reload view from created object
                    if (child.IsNew == false)
                    {
                        // LoadView runs on a monitored pool thread, and any exception it throws is
                        // discarded without being reported.
                        MonitoredThreadPoolLocalized.QueueUserWorkItem(a =>
                        {
                            try
                            {
                                LoadView();
                            }
                            catch
                            { }
                        }, "_CreateNewViewForm");
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies the grid's columns in display order into the cached view information, creating it
        /// on first use. It then saves or creates the view for this object and container attribute
        /// and clears the dirty flag. It does nothing without an object, and if the save throws,
        /// _ViewDirty stays set.
        /// </summary>
        protected virtual void SaveView()
        {
            if (ObjectHolder == null)
                return;
            var fs = new SortedDictionary<int, IFieldSettings>();

            foreach (IDataGridViewFieldSettings col in _ObjectContainerControl.Columns)
            {
                fs[col.DisplayIndex] = col;
            }

            if (_ViewInformation == null)
                _ViewInformation = new ViewInformation();

            _ViewInformation.Columns = Dravodor.TemplateLibrary.Sets.GetValueArray(fs);
            this.ObjectHolder.Session.ViewManager.SaveOrCreateView(_ViewInformation, this.ObjectHolder, this.ContainerAttribute);
            _ViewDirty = false;
        }

        private void _SaveCurrentView(bool forceSaveView)
        {
            // Shutdown passes the dirty flag here, so an unchanged view is not written.
            if (forceSaveView)
                SaveView();
        }

        private void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Return opens or chooses the selection, and Delete removes it only when the delete
            // button would be visible. The Apps key opens the row context menu below the current
            // row.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    {
                        OpenOrChooseSelectedObjects();
                    }
                    break;
                case Keys.Delete:
                    {
                        if (this._IsDeleteButtonVisible())
                            DeleteSelectedObjects();
                    }
                    break;
                case Keys.Apps:
                    {
                        var dgv = _ObjectContainerControl.DataGridView;

                        if (dgv.CurrentCell == null)
                            return;

                        // The menu point is x = 2 and y two pixels under the row's bottom edge; a
                        // row at Y 40 with height 22 puts the menu at (2, 64). Without a current
                        // cell the key is ignored.
                        var cellRectangle = dgv.GetRowDisplayRectangle(dgv.CurrentCell.RowIndex, true);
                        OnContextMenuShown(new Point(2, cellRectangle.Location.Y + cellRectangle.Height + 2),
                            0, dgv.CurrentCell.RowIndex);
                    }
                    break;

            }
        }

        protected virtual void OpenOrChooseSelectedObjects()
        {
            // With no selection mode the objects are opened; in any other mode the selection is
            // passed to SelectedObjectsChoosed handlers instead.
            if (this.SelectionMode == SelectionModeEnum.None)
                OpenSelectedObjects();
            else
                ChooseSelectedObjects();
        }

        protected void ChooseSelectedObjects()
        {
            // Raises SelectedObjectsChoosed with a non-cancelled argument and ignores the cancel
            // result.
            _IsDelegateCanceledAction(SelectedObjectsChoosed, false);
        }

        public IObjectContainerView ObjectContainerView
        {
            get
            {
                return _ObjectContainerControl;
            }
        }

        private void DataGridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only double-clicks on a cell act, and cells in check box or image columns are
            // skipped as well.
            var hTest = _ObjectContainerControl.DataGridView.HitTest(e.X, e.Y);
            if (hTest.Type != DataGridViewHitTestType.Cell)
                return;

            var column = ObjectContainerView.Columns[hTest.ColumnIndex];
            if (column.DataGridViewColumnType == typeof(DataGridViewCheckBoxColumn)
                || column.DataGridViewColumnType == typeof(DataGridViewImageColumn))
                return;

            this.OpenOrChooseSelectedObjects();
        }

        /// <summary>
        /// Returns the standard delete-object action from the hosting container's action manager.
        /// The result is an empty array when there is no container or no such action. The cast
        /// requires the container's Control to be an InplaceFormCollectionContainerControl.
        /// </summary>
        private IEnumerable<IAction> _FindActions()
        {
            if (this.InplaceFormCollectionContainer == null)
                return new IAction[0];
            var res = new List<IAction>();

            var action = ((InplaceFormCollectionContainerControl)this.InplaceFormCollectionContainer.Control).ActionManager.FindAction(
                StandardActionNames.ActionDeleteObject);
            if (action != null)
                res.Add(action);
            return res.ToArray();
        }

        /// <summary>
        /// With restoreState false, each action's current visibility is remembered and then set to
        /// status. With restoreState true, the remembered visibility is restored, falling back to
        /// status for actions not remembered, and all remembered values are dropped. A second call
        /// with restoreState false before a restore overwrites the remembered values with the
        /// already changed state.
        /// </summary>
        private void _SetStdActionsVisibleStatus(bool status, bool restoreState)
        {
            foreach (var a in _FindActions())
            {
                if (restoreState)
                {
                    bool safeStatus;
                    if (_ActionStatusSafe.TryGetValue(a, out safeStatus))
                        a.Visible = safeStatus;
                    else
                        a.Visible = status;
                }
                else
                {
                    _ActionStatusSafe[a] = a.Visible;
                    a.Visible = status;
                }
            }
            if (restoreState)
                _ActionStatusSafe.Clear();
        }

        /// <summary>
        /// Calls the handler with an argument whose Cancel starts at cancel and returns the final
        /// Cancel value; with no subscribers it returns cancel unchanged.
        /// </summary>
        private bool _IsDelegateCanceledAction(System.ComponentModel.CancelEventHandler delegateToCall, bool cancel)
        {
            var arg = new System.ComponentModel.CancelEventArgs(cancel);
            if (delegateToCall != null)
            {
                delegateToCall(this, arg);
            }
            return arg.Cancel;
        }

        /// <summary>
        /// Returns the container's ParentForm when the container implements IForm2, otherwise the
        /// container itself, which may be null.
        /// </summary>
        protected IForm GetParentForm
        {
            get
            {
                IForm res = InplaceFormCollectionContainer;
                var form = InplaceFormCollectionContainer as IForm2;
                if (form != null)
                    res = form.ParentForm;

                return res;
            }
        }

        /// <summary>
        /// When this is overridden to return false, opening uses the selected OIDs directly instead
        /// of their linked documents.
        /// </summary>
        public virtual bool ShowLinkedDocument
        {
            get { return true; }
        }

        /// <summary>
        /// Gives the inner container control its own site, whose context form is this form. The
        /// server culture is copied when the incoming site is an IViewSite4, and the original site
        /// is then handed to the base.
        /// </summary>
        public override void SetSite(IViewSite viewSite)
        {
            var site = new ViewSite
            {
                ContextForm = this,
            };
            var site4 = viewSite as IViewSite4;
            if (site4 != null)
                site.ServerCultureInfo = site4.ServerCultureInfo;
            _ObjectContainerControl.ViewSite = site;

            base.SetSite(viewSite);
        }

        /// <summary>
        /// Eventhandler for opening selected objects.
        /// </summary>
        public virtual void OpenSelectedObjects()
        {
            // Opening stops early when no object is loaded, a BeforeOpenSelectedObjects handler
            // cancels, or there is no form manager. An advertising form is shown first when the
            // session provides an advertising manager.
            if (this.ObjectHolder == null)
                return;

            if (_IsDelegateCanceledAction(BeforeOpenSelectedObjects, false))
                return;

            var formManager = this.FormManager;
            if (formManager == null)
                return;

            var adSession = this.Session as IAdvertisingSession;
            if (adSession != null && adSession.AdvertisingManager != null)
                adSession.AdvertisingManager.ShowAdvertisingForm(this);

            var selection = _ObjectContainerControl.Selection;
            var objectOIDsList = new List<DS.OID>();
            // The loop walks the selection from the first selected index through
            // GetNextSelectedIndex until a negative index comes back; an empty selection ends the
            // method here.
            var index = selection.GetFirstSelectedIndex();
            if (index < 0)
                return;
            do
            {
                objectOIDsList.Add(selection.GetObjectOID(index));
                index = selection.GetNextSelectedIndex(index);
            } while (index >= 0);

            // Six or more selected objects require the user to answer Yes to the warning; any
            // other answer cancels the whole open.
            if (objectOIDsList.Count > 5)
            {
                var res = MessageBox.Show(Resource.NeedLotTimeForOpenSoManyItems
                    , Resource.ItemsOpening, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (res != DialogResult.Yes)
                    return;
            }

            var objectOIDs = objectOIDsList.ToArray();

            // ReadingFlags'ы безумно дорогая операция и если хотя бы один из флагов установлен, то считается что все
            // они установлены. Этот вызов заполняет ReadingFlags'ы вручную - для каждого объекта присутствующего на
            // гриде. Таким образом, как и должно быть кэш обращений по атрибутам объекта содержит полный список.
            ObjectHolderReadingHelper.SetReadingFlags(ObjectHolder.Session, true, objectOIDs);

            List<DS.OID> tempOIDs = null;
            // With linked documents shown, tempOIDs keeps the selected OIDs and objectOIDsList is
            // replaced by their linked documents. Later, tempOIDs[i] becomes the embedded link of
            // the i-th opened form, so the two lists are paired by position.
            if (ShowLinkedDocument)
            {
                tempOIDs = new List<DS.OID>(objectOIDs);
                var linkedOIDs = LinkedDocumentsHelper.GetLinkedDocumentsOIDs(ObjectHolder.Session, objectOIDsList.ToArray(), ObjectHolder.Id);
                objectOIDsList.Clear();
                if (linkedOIDs != null && linkedOIDs.Length > 0)
                    objectOIDsList.AddRange(linkedOIDs);
            }

            for (var i = 0; i < objectOIDsList.Count; i++)
            {
                IObjectHolder objectHolder;
                IWindowForm windowForm = null;
                var childOID = objectOIDsList[i];

                // The external session manager gets the first chance to open each OID. Only when
                // it returns no form does the form manager open it under the container attribute
                // and parent form. Forms from an external session are attached to the form manager
                // instead.
                windowForm = _ExternalSessionManager.Open(ObjectHolder.Session, childOID, out objectHolder);

                if (windowForm == null)
                    windowForm = formManager.OpenForm(ObjectHolder.Session, ContainerAttribute,
                        objectOIDsList[i], GetParentForm, false, out objectHolder);
                else // Ссылается на объекты из внешней Сессии. Закрывать ее прошлый реcурс нет смысла.
                    formManager.AttachExternalWindowForm(objectHolder, windowForm);

                // A null holder means nothing was opened for this OID, so no events are raised for
                // it.
                if (objectHolder != null)
                {
                    if (tempOIDs != null)
                    {
                        var defForm = windowForm as IDefaultWindowForm;
                        if (defForm != null)
                            defForm.InplaceFormCollectionContainer.EmbbededLinkObjectOID = tempOIDs[i];
                    }

                    var e = new OpeningChildFormEventArgs(windowForm, objectHolder);
                    // OpeningChildForm handlers can set Cancel to keep the form from being shown;
                    // the event fires for every opened object.
                    OnOpeningChildForm(e);

                    if (e.Cancel == false)
                    {
                        // will be called window.ShowDialog() or window.Show() ...
                        OnSelectedObjectFormShown(windowForm, objectHolder);
                    }
                    bool dummy;
                    // In a virtual container, this form subscribes to the opened form's
                    // AfterDeleteCompleted so that a delete there reloads this container. Sites
                    // that reject the subscription with NotSupportedException are ignored.
                    if (IsVirtualContainer(DictionaryHolder ?? ObjectHolder, out dummy))
                    {
                        var defForm = windowForm as IDefaultWindowForm;
                        if (defForm != null)
                        {
                            var ooSite = defForm.InplaceFormCollectionContainer as IObjectSite3;
                            if (ooSite != null)
                            {
                                try
                                {
                                    ooSite.AfterDeleteCompleted += objectSite3_AfterDeleteCompleted;
                                }
                                catch (NotSupportedException)
                                { }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the opened form non-modally; overrides may show it another way.
        /// </summary>
        protected virtual void OnSelectedObjectFormShown(IWindowForm windowForm, IObjectHolder openedObject)
        {
            windowForm.Show();
        }

        /// <summary>
        /// Reloads the virtual container after a delete in an opened form, then unsubscribes from
        /// the sending site when it is an IObjectSite3.
        /// </summary>
        private void objectSite3_AfterDeleteCompleted(object sender, EventArgs e)
        {
            _ReloadVirtualContainer();
            var ooSite = sender as IObjectSite3;
            if (ooSite == null)
                return;
            ooSite.AfterDeleteCompleted -= objectSite3_AfterDeleteCompleted;
        }

        public event ViewCangedEventHandler ViewChanged;
        public event OpeningChildFormEventHandler OpeningChildForm;

        protected virtual void OnOpeningChildForm(OpeningChildFormEventArgs e)
        {
            if (OpeningChildForm != null)
                OpeningChildForm(this, e);
        }

        private void _ObjectContainerControl_SelectionChanged(object sender, EventArgs e)
        {
            using (new ExecutionTimeTrace(@"ObjectContainerInplaceForm._ObjectContainerControl_SelectionChanged()"))
            {
                // Refreshes the action buttons for the new selection inside an execution-time
                // trace.
                this.UpdateActionsButtons();
            }
        }

        // при подгрузке объектов во вьюху
        private void _ObjectContainerControl_ContentChanged(object sender, EventArgs e)
        {
            using (new ExecutionTimeTrace(@"ObjectContainerInplaceForm._ObjectContainerControl_ContentChanged()"))
            {
                // Refreshes the status strip for the new grid content inside an execution-time
                // trace.
                _UpdateStatusStrip();
            }
        }

        private void _ResyncSearchPanelSize()
        {
            // Keeps the search panel two pixels taller than the search control.
            if (this._SearchPanel != null)
                this._SearchPanel.Height = this._SearchControl.Height + 2;
        }

        private void _ToggleSearchPanel(bool visible)
        {
            // Showing initializes the search control, sizes the panel and checks the search
            // action. Hiding collapses the panel to zero height, leaves advanced mode, clears the
            // control, drops any search restriction with a reload and unchecks the action. If the
            // search control was never created, hiding only stores the flag.
            this._SearchPanelVisible = visible;

            Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction action = this._FindActionByName(InplaceForm.Actions.Search);
            FUIS.Action fuisAction = this._FindFUISActionByName(InplaceForm.Actions.Search);

            if (visible)
            {
                this._InitializeSearchControl();
                this._ResyncSearchPanelSize();
                if (fuisAction != null) fuisAction.Checked = true;
            }
            else if (this._SearchControl != null)
            {
                this._SearchControl.IsInAdvancedMode = false;
                this._SearchPanel.Height = 0;
                this._SearchControl.Clear();

                ClearSearchRestriction();
                if (fuisAction != null) fuisAction.Checked = false;
            }
        }

        private void ClearSearchRestriction(bool needReload = true)
        {
            // Does nothing when no search restriction is set. Otherwise it removes the named
            // restriction and, unless needReload is false, reloads the container on a worker
            // thread, discarding any error.
            if (this._SearchRestriction.HasValue)
            {
                _ObjectContainerControl.Restrictions.Remove(RestrictionUniqName);

                if (needReload)
                    MonitoredThreadPoolLocalized.QueueUserWorkItem(a =>
                    {
                        try
                        {
                            this._LoadObjectContainer();
                        }
                        catch
                        { }
                    }, "ClearSearchRestriction");

                this._SearchRestriction = null;
            }
        }

        /// <summary>
        /// Можно установить из кода - чтобы показывать превьюшку в поиске.
        /// </summary>
        public bool? ForceShowFormPreview
        {
            get;
            set;
        }

        public bool LoadSettingsDone
        {
            // True once LoadComponentSettings has finished both the settings read and the internal
            // load.
            get { return _LoadSettingsDone; }
        }

        public virtual void LoadComponentSettings()
        {
            // Settings are read first, the container is loaded next, and only then is the done
            // flag raised.
            this._InternalLoadComponentSettings();
            this._InternalLoad();
            this._LoadSettingsDone = true;
        }

        private void _InternalLoadComponentSettings()
        {
            // The activation flag is reset before the guard, so it is false even when object,
            // category, container attribute or session is missing. Past the guard, the method
            // reads the search panel state, the folder flag, and the container description's
            // preview and auto-links settings.
            _DontLoadContainerOnActivation = false;
            if (this.ObjectHolder == null || this.ObjectHolder.Category == null ||
                this.ContainerAttribute == null || this.ObjectHolder.Session == null)
                return;

            _LoadedPreviewMode = null;
            try
            {
                SearchPanelVisible = this.ObjectHolder.Session.UserSettingsManager.Settings.SearchPanelVisible;
            }
            catch
            {
                // Any failure reading user settings hides the search panel.
                SearchPanelVisible = false;
            }

            var dontLoadContainerAfterFolderActivation = ObjectHolder[Folder.Attributes.DontLoadDocumentsContainerAfterFolderActivation.Tag];
            if (dontLoadContainerAfterFolderActivation != null && dontLoadContainerAfterFolderActivation.Exists)
            {
                _DontLoadContainerOnActivation = dontLoadContainerAfterFolderActivation.BoolValue;
            }

            var descriptionHolderValue = this.ObjectHolder.Category[this.ContainerAttribute.Tag];
            // Without a description for the container attribute, no preview or auto-links settings
            // are read and the view dirty flag is left as it was.
            if (descriptionHolderValue == null)
                return;
            using (var breezy = descriptionHolderValue.OpenObject())
            {
                string previewMode = string.Empty;

                var tmpObj = breezy[PREVIEW_ORIENTATION];
                if (tmpObj != null && tmpObj.Exists)
                    previewMode = tmpObj.StringValue;

                try
                {
                    // The preview is shown by default; a set ForceShowFormPreview overrides that,
                    // and false suppresses the preview even when an orientation is stored.
                    var fp = true;
                    if (this.ForceShowFormPreview.HasValue)
                        fp = this.ForceShowFormPreview.Value;

                    // из БД может прийти любая строка без проверки
                    if (!string.IsNullOrEmpty(previewMode) && fp)
                    {
                        // Enum.Parse throws for a stored string that is not an Orientation name,
                        // and the outer catch then turns the preview off.
                        var orn = (Orientation)Enum.Parse(typeof(Orientation), previewMode);
                        _LoadedPreviewMode = orn;
                        this.ShowFormPreview(orn);

                        // Width and height are replaced one at a time by stored values; a stored
                        // width of 350 alone gives a size of 350 by 200.
                        int dx = 200; // default
                        int dy = 200;
                        {
                            tmpObj = breezy[PREVIEW_WIDTH];
                            if (tmpObj != null && tmpObj.Exists)
                                dx = tmpObj.IntValue;

                            tmpObj = breezy[PREVIEW_HEIGHT];
                            if (tmpObj != null && tmpObj.Exists)
                                dy = tmpObj.IntValue;
                        }

                        try
                        {
                            // Errors applying the size are ignored, and the preview stays shown.
                            this._ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new Size(dx, dy);
                        }
                        catch
                        { }
                    }
                    else
                    {
                        _LoadedPreviewMode = null;
                        this.ShowFormPreview(null);
                    }
                }
                catch
                {
                    _LoadedPreviewMode = null;
                    this.ShowFormPreview(null);
                }

                // Without an auto-links action on the form, no auto-links setting is applied.
                var showAutoLinks = this._FindFUISActionByName(InplaceForm.Actions.AutoLinks);
                if (showAutoLinks != null)
                {
                    showAutoLinks.Checked = true; // преднастройка по умолчанию

                    // настройка из БД
                    var tmpPropHolder = breezy[SHOW_AUTO_LINKS_TAG];
                    if (tmpPropHolder != null && tmpPropHolder.Exists)
                        showAutoLinks.Checked = tmpPropHolder.BoolValue;
                }

                // Freshly loaded settings do not count as unsaved view changes.
                this._ViewDirty = false;
            }
        }

        public virtual void ResetComponentSettings()
        {
            // Reopens the search panel when the user settings say it should be visible, then
            // resets the search control's own settings.
            if (this.ObjectHolder != null && this.ObjectHolder.Session != null)
            {
                if (this.ObjectHolder.Session.UserSettingsManager.Settings.SearchPanelVisible)
                    this._ToggleSearchPanel(true);
            }
            this._SearchControl.ResetComponentSettings();
        }

        public virtual void SaveComponentSettings()
        {
            // Nothing is saved without an object, category, container attribute and session.
            // Otherwise the search panel state is written to user settings and saved, and the
            // search control then saves its own settings.
            if (this.ObjectHolder == null || this.ObjectHolder.Category == null ||
                this.ContainerAttribute == null || this.ObjectHolder.Session == null)
                return;

            this.Session.UserSettingsManager.Settings.SearchPanelVisible = this.SearchPanelVisible;
            this.Session.UserSettingsManager.SaveSettings();

            if (this._SearchControl != null)
                this._SearchControl.SaveComponentSettings();
        }

        public virtual bool SaveSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Hidden from the designer's property grid and excluded from designer serialization.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string SettingsKey
        {
            get { return this._SettingsKey; }
            set { this._SettingsKey = value; }
        }

        public override System.Drawing.Icon FormIcon
        {
            get
            {
                // Uses the container attribute's contained category, falling back to its view
                // category, to look up the category-container icon. It returns null without an
                // attribute or category, and the setter ignores assigned values.
                IAttributeDescriptionHolder containerAttribute = this.ContainerAttribute;
                if (containerAttribute == null)
                    containerAttribute = ContainerAttribute;

                ICategoryDescriptionHolder cdh = null;
                if (containerAttribute != null)
                {
                    cdh = containerAttribute.ContainedCategory;
                    if (cdh == null)
                        cdh = containerAttribute.ViewCategory;
                }
                if (cdh != null)
                    return Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.GetIcon(
                        IconManager.GetIconIndex(cdh.Session, cdh, IconManager.IconTypes.CategoryContainer));
                return null;
            }
            set { }
        }

        protected override string FormText
        {
            get
            {
                // The title is the container attribute's display name, or an empty string when
                // there is no attribute.
                string res = string.Empty;
                IAttributeDescriptionHolder containerAttribute = this.ContainerAttribute;
                if (containerAttribute == null)
                    containerAttribute = ContainerAttribute;

                if (containerAttribute != null)
                    res = containerAttribute.DisplayName;

                return res;
            }
        }

        protected override string FormUniqueName
        {
            get
            {
                // Prefers the inplace container info's unique name and falls back to the base
                // name.
                if (this.InplaceContainerInfo != null)
                    return this.InplaceContainerInfo.UniqueName;

                return base.FormUniqueName;
            }
        }        

        protected override string CreationFormText
        {
            get
            {
                // The creation title matches FormText.
                return this.FormText;
            }
        }

        /// <summary>
        /// Tears the form down under a wait cursor. It detaches grid and created-form handlers,
        /// saves a dirty view, closes the preview and unhooks container events. It then clears
        /// loaded data, restrictions, menus, cached flags and the dictionary holder, runs the base
        /// shutdown, and resets the preview and activation flags.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2133:DelegatesPassedToNativeCodeMustInclude", Justification = "NA")]
        public override void Shutdown()
        {
            using (new SystemWaitCursor())
            {
                _ApplySearchSelectedAttributeDone = false;
                _UnadviseFromDataGridViewEvents();
                // Handlers on created forms are removed before the list is cleared, so those forms
                // no longer call back into this one.
                foreach (var createdForm in _CreatedForms)
                    createdForm.OnAfterShutdown -= createdForm_OnAfterShutdown;
                _CreatedForms.Clear();
                // Access-denied and missing-object errors while saving the view are ignored; any
                // other error is shown in an exception form. In every case teardown continues.
                try
                {
                    _SaveCurrentView(this._ViewDirty);                    
                }
                catch (DS.AccessDenied)
                { }
                catch (Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied)
                { }
                catch (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists)
                { }
                catch (Exception ee)
                {
                    ExceptionForm.ShowException(ee, Text);
                }

                this._ObjectContainerControl.ForceShutdownFormPreview();
                // The dirty flag is cleared even if saving failed, so a later shutdown does not
                // try the save again.
                this._ViewDirty = false;
                _UnadviseOnObjectContainerEvents();
                _ClearLoadedObjectContainer();
                this._ObjectContainerControl.RestrictObjectContainer(null);
                // false skips the reload that would otherwise be queued while the container is
                // being cleared.
                ClearSearchRestriction(false);
                this._ContainerAttribute = null;
                this.ColumnsContextMenuStrip.Items.Clear();
                if (this._ViewsFilterInfoControl != null)
                    this._ViewsFilterInfoControl.ClearToolstrip();

                // The nullable visibility and virtual flags return to null, the boolean flags to
                // false and the created-object OID to unspecified.
                this.isReportButtonVisible = null;
                this.isCreateButtonVisible = null;
                this.isDeleteButtonVisible = null;
                this.__IsVirtual = null;
                this.__IsVirtualCreationAllowed = false;
                this.__IsSearchInAllBase = false;
                this.__CreatedObjectOID = Converters.OID.Unspecified;
                this._ContainerByObjectReferences = null;

                // The dictionary holder is disposed and the field nulled, so a repeated shutdown
                // does not dispose it again.
                if (this._DictionaryHolder != null)
                {
                    ((IDisposable)this._DictionaryHolder).Dispose();
                    this._DictionaryHolder = null;
                }

                this._ExternalActions = null;
            }

            // The base shutdown runs after the wait cursor is released, and the preview mode and
            // activation flag are reset only after it returns.
            base.Shutdown();
            _LoadedPreviewMode = null;
            _DontLoadContainerOnActivation = false;
        }
    }
}
