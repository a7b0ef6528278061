/*
 * Implements an object-picking panel: a tree of root objects on the left and, on the right, a
 * container form that shows the contents of the selected node, with OK raising
 * SelectedObjectsChoosed. Roots are opened by AddRoots, recorded in two dictionaries (holder to
 * hierarchy tag, OID to contents tag) and drawn by LoadObjectHolderToTreeVeiw. Picking a tree node
 * updates SelectionContext, and FormsSupportEx then creates or activates an inplace form whose
 * events this control hooks to drive the OK button, its own context menu, opening (turned into
 * choosing) and object creation. ActivateRoutine must run before AdviseOnValuesChanged because it
 * creates FormsSupport. Shutdown unhooks everything and disposes the opened roots; tree visibility
 * and width persist through Settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using OID = DS.OID;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class ObjectContainerSelectionForm2 : BasePropertiesControl, System.Configuration.IPersistComponentSettings, ISelectionProvider2, ISelectionProvider
    {
        /// <summary>
        /// Used both to look up the create action in the action manager and to recognise it in
        /// ActionPerform, so both places must keep this exact string.
        /// </summary>
        public static string ActionCreateObjectName = "ObjectContainerSelectionForm2.ActionCreateObject";
        public static string UniqueName = typeof(ObjectContainerSelectionForm2).FullName;

        /// <summary>
        /// Selection shared by the tree and FormsSupportEx; changing its SelectedObject is what
        /// makes the right-hand container form reload, and its SelectedObjectChanged event is
        /// relayed as BeforeInplaceFormCollectionContainerReload.
        /// </summary>
        protected ObjectContainerSelectionForm2SelectionContext SelectionContext = new ObjectContainerSelectionForm2SelectionContext();
        /// <summary>
        /// Null until ActivateRoutine runs, which is why the DefaultContainerContentsTag setter
        /// only forwards the value when it is set.
        /// </summary>
        protected Plugins.Forms.FormsSupportEx FormsSupport;

        /// <summary>
        /// Holds the persisted splitter width, tree visibility and the FirstLoad flag that
        /// InternalLoadComponentSettings branches on.
        /// </summary>
        private readonly Settings _Settings = new Settings();

        /// <summary>
        /// Each root holder shown in the tree, mapped to the tag whose values become its child
        /// nodes. It also holds the form's own ObjectHolder, which _ClearRoots removes but does not
        /// dispose.
        /// </summary>
        protected Dictionary<IObjectHolder, TPropertyTag> ObjectHolderToContainerTag = new Dictionary<IObjectHolder, TPropertyTag>();
        /// <summary>
        /// Maps a root OID to the tag of its contents; the comparer makes equal OIDs hit the same
        /// key, and FormsSupportEx receives this same dictionary to pick the contents for a root.
        /// </summary>
        protected Dictionary<OID, TPropertyTag> ObjectOIDToContainerTag = new Dictionary<OID, TPropertyTag>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Roots whose category is or inherits from this category get an empty hierarchy tag in
        /// LoadObjectHolderToTreeVeiw, so no child folders are listed under them.
        /// </summary>
        protected OID KontaktPrersonCategoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004932EC7D43BFC4047B950D7237834FA7C"); 

        /// <summary>
        /// The container form currently hooked; set on form activation or child-form install and
        /// reset by _ClearObjectContainerInplaceForm, so any use must allow for null.
        /// </summary>
        protected IObjectContainerInplaceForm2 _ObjectContainerInplaceForm;
        private Plugins.Commands.ICommandsExtSupport2 _CommandsExtSupport;
        private ContextMenuStrip _ContextMenuStrip;
        /// <summary>
        /// True when ObjectHolder has a Folders value; on the first settings load this alone
        /// decides whether the tree is shown.
        /// </summary>
        private bool _ShowTreeViewControlIfExistSubFolders;
        private TPropertyTag _DefaultContainerContentsTag;
        /// <summary>
        /// Explicit root requested through SelectedRoot; while it has a value it wins over the tree
        /// selection and is reapplied at every settings load.
        /// </summary>
        private OID? _SelectRoot;
        private bool _MySelfOpening;
        /// <summary>
        /// Ensures the Delete item is appended to the context menu at most once, since
        /// UpdateActionsButtons can run many times.
        /// </summary>
        private bool _DeleteMenuItemAdded;

        /// <summary>
        /// While true, the tree's BeforeSelect and AfterSelect handlers do nothing, so a selection
        /// set from code does not go back through SelectionContext.
        /// </summary>
        protected bool ObjectsTreeViewControlManualSelectionSetting = false;
        /// <summary>
        /// LoadObjectHolderToTreeVeiw returns at once while this is true; AddRoots and ClearAllRoot
        /// clear it to force a rebuild.
        /// </summary>
        protected bool _IsTreeViewPopulated = false;
        /// <summary>
        /// Makes the default first-root selection in InternalLoadComponentSettings happen only on
        /// the first load, not after a reset.
        /// </summary>
        protected bool _IsSettingsLoaded = false;

        /// <summary>
        /// Null means no explicit request; ShowTreeViewPanel then reports the splitter state
        /// instead.
        /// </summary>
        private bool? _ShowTreeViewPanel;
        private bool _SaveSettings;

        /// <summary>
        /// True only during CreateObject in _CreateObject_Perform, so OpeningChildForm is forwarded
        /// to OnCreateNewShowForm only for forms opened by that creation.
        /// </summary>
        private bool _CreatingNewObject;
        private SelectionModeEnum _SelectionMode;
        /// <summary>
        /// Kept here so it can be pushed into each container form when it activates, not only into
        /// the one present at set time.
        /// </summary>
        private TableRestriction? _ContentsRestriction;

        /// <summary>
        /// Lazy caches: the permission checks run once per instance and later changes to settings
        /// or DefaultContainerContentsTag are not seen.
        /// </summary>
        private bool? isCreateButtonVisible;
        private bool? isDeleteButtonVisible;

        /// <summary>
        /// The splitter's CollapsedStateChanged handler is attached last, so setting the panel
        /// visible here only sets the splitter and does not build the tree yet.
        /// </summary>
        public ObjectContainerSelectionForm2()
        {
            InitializeComponent();

            _InternalShowTreeViewPanel = true;

            // Only Open and Choose are added now; Delete is appended later by UpdateActionsButtons
            // once permissions are known.
            _ContextMenuStrip = new ContextMenuStrip();
            _ContextMenuStrip.Items.Add(Resource.OpenSelectedObject, Resource.ShowProperties).Click += toolStripItemOpenObject_Click;
            _ContextMenuStrip.Items.Add(Resource.ChooseSelectedObject, View.ObjectContainer.Resource.ImageChooseSelected).Click += toolStripItemChooseObject_Click;

            // At this point FormsSupport is still null, so only the field is set; ActivateRoutine
            // passes it to the FormsSupportEx constructor.
            DefaultContainerContentsTag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookFolder.Attributes.Records.Tag;

            SelectionContext.SelectedObjectChanged += SelectionContext_SelectedObjectChanged;
            this._TreeViewVisibilitySplitter.CollapsedStateChanged += new System.EventHandler(this.TreeViewVisibilitySplitter_CollapsedStateChanged);
        }

        /// <summary>
        /// Relays each selection change so subscribers can act before the container form is
        /// reloaded with the new object.
        /// </summary>
        private void SelectionContext_SelectedObjectChanged(object sender, EventArgs e)
        {
            if (BeforeInplaceFormCollectionContainerReload != null)
            {
                BeforeInplaceFormCollectionContainerReload(this, new ObjectHolderEventArgs(SelectionContext.SelectedObject));
            }
        }

        public event ObjectHolderChangedEventHandler BeforeInplaceFormCollectionContainerReload;

        private void toolStripItemChooseObject_Click(object sender, EventArgs e)
        {
            _SelectedObjectsChoosed();
        }

        private void toolStripItemDeleteObject_Click(object sender, EventArgs e)
        {
            _ObjectContainerInplaceForm.DeleteSelectedObjects();
        }

        /// <summary>
        /// After installing, the control hides the container's other forms and listens for command
        /// installation so that extensions implementing IACLCommandsExtension can be refused; the
        /// support object is kept so Shutdown can unsubscribe.
        /// </summary>
        public override void InstallInContainerComplete(Plugins.Forms.IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
            HideAllButMe();

            var commands = InplaceFormCollectionContainer.CommandsExtSupport as Plugins.Commands.ICommandsExtSupport2;
            if (commands != null)
            {
                commands.OnInstallCommands += commandsExtSupport_OnInstallCommands;
                _CommandsExtSupport = commands;
            }
        }

        /// <summary>
        /// Cancels installation only for extensions that implement IACLCommandsExtension; all
        /// others install normally.
        /// </summary>
        private void commandsExtSupport_OnInstallCommands(object sender, Plugins.Commands.CommandsExtSupportCancelEventArgs e)
        {
            if (e.CommandsExtension as Plugins.Commands.IACLCommandsExtension != null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Hides the standard delete action; deletion is offered through the context menu instead,
        /// and only when _IsDeleteButtonVisible allows it.
        /// </summary>
        protected override String[] StandardActionNamesToHide
        {
            get
            {
                return new String[]{Plugins.StandardActionNames.ActionDeleteObject};
            }
        }
        protected override string CreationFormText
        {
            get { return null; }
        }

        protected override String FormUniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Can be set before or after activation: before, the value waits in the field for
        /// ActivateRoutine; after, it is also pushed into FormsSupport.
        /// </summary>
        public TPropertyTag DefaultContainerContentsTag
        {
            get { return _DefaultContainerContentsTag; }
            set 
            {
                _DefaultContainerContentsTag = value; 
                
                if (FormsSupport != null)
                {
                    FormsSupport.DefaultContainerContentsTag = value;
                }
            }
        }

        /// <summary>
        /// Order matters: the base activation and InitializeObjectContainerSelectionForm2 fill the
        /// root dictionaries before FormsSupportEx is built from them, and AdviseOnValuesChanged
        /// needs FormsSupport to exist.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            InitializeObjectContainerSelectionForm2();

            FormsSupport = new FormsSupportEx(SelectionContext, ViewSite, null, this, ObjectOIDToContainerTag, DefaultContainerContentsTag);
            // The root's contents are shown by the container form FormsSupportEx picks by their tag.
            FormsSupport.FormContext = FormContext.InplaceContainer;

            AdviseOnValuesChanged();
        }

        /// <summary>
        /// Registers the form's own ObjectHolder as a root whose children are its Folders values,
        /// and suppresses the container's own context menu.
        /// </summary>
        protected virtual void InitializeObjectContainerSelectionForm2()
        {
            ObjectHolderToContainerTag[ObjectHolder] = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag;
            if (ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag].Exists)
                _ShowTreeViewControlIfExistSubFolders = true;
            this.InplaceFormCollectionContainer.SelectVisibleInplaceFormContextMenuShowing += new CancelEventHandler(InplaceFormCollectionContainer_SelectVisibleInplaceFormContextMenuShowing);
        }

        /// <summary>
        /// Resolves the root in priority order: the explicit _SelectRoot, then the tree's selected
        /// object, else OID.Unspecified when nothing is selected.
        /// </summary>
        public OID SelectedRoot
        {
            get
            {
                if (_SelectRoot.HasValue)
                    return _SelectRoot.Value;

                var selectedObject = _ObjectsTreeViewControl.SelectedObject;
                if (selectedObject == null)
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                return selectedObject.Id;
            }
            // Before activation the value is only stored; InternalLoadComponentSettings applies it
            // later through _InternalSelectRoot.
            set
            {
                _SelectRoot = value;
                if (Activated)
                    _InternalSelectRoot(value);
            }
        }

        /// <summary>
        /// Opens the root by OID, selects it in the tree, then runs the tree's selection through
        /// SelectionContext, where a BeforeSelect handler may cancel the change.
        /// </summary>
        public void _InternalSelectRoot(OID rootOID)
        {
            using (var rootHolder = ObjectHolder.Session.OpenObject(rootOID))
            {
                _ObjectsTreeViewControl.SelectedObject = rootHolder;
                bool isCanceled;
                SetSelectedObjectAndUpdateSelectionContext(_ObjectsTreeViewControl.SelectedObject, out isCanceled);
            }
        }

        /// <summary>
        /// Removes and disposes every root, then rebuilds the tree; passing an empty array means no
        /// folder is hidden, and with no roots the tree ends up empty.
        /// </summary>
        public void ClearAllRoot()
        {
            _ClearRoots();
            _IsTreeViewPopulated = false;
            LoadObjectHolderToTreeVeiw(new OID[] {});
        }

        public ObjectsTreeViewControl ObjectsTreeViewControl
        {
            get { return _ObjectsTreeViewControl; }
        }

        public void AddRoot(OID rootOID, TPropertyTag tagHierarchy, TPropertyTag tagContainerContents)
        {
            AddRoots(new OID[] { rootOID }, tagHierarchy, tagContainerContents);
        }

        /// <summary>
        /// Does nothing for a null or empty list or when ObjectHolder is not bound yet. For
        /// AddRoots([A, B], Folders, Documents) it opens two holders mapped to Folders, maps A and
        /// B to Documents (overwriting any earlier tag for those OIDs), then forces a full tree
        /// rebuild.
        /// </summary>
        public void AddRoots(OID[] rootOIDs, TPropertyTag tagHierarchy, TPropertyTag tagContainerContents)
        {
            if ((rootOIDs == null)
                ||(rootOIDs.Length == 0))
            return;
            if (ObjectHolder == null)
            {
                return;
            }
            foreach (var oid in rootOIDs)
            {
                var objectHolder = ObjectHolder.Session.OpenObject(oid);
                ObjectHolderToContainerTag[objectHolder] = tagHierarchy;
                ObjectOIDToContainerTag[oid] = tagContainerContents;
            }

            _IsTreeViewPopulated = false;
            LoadObjectHolderToTreeVeiw(new OID[] {});
        }

        /// <summary>
        /// Cancels every request to show the collection container's own context menu.
        /// </summary>
        private void InplaceFormCollectionContainer_SelectVisibleInplaceFormContextMenuShowing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Requires FormsSupport to be created; UnadviseOnValuesChanged in Shutdown removes the
        /// same two handlers.
        /// </summary>
        protected virtual void AdviseOnValuesChanged()
        {
            FormsSupport.InplaceFormActivated += _FormsSupport_InplcaeFormActivated;
            FormsSupport.InplaceFormCreated += _FormsSupport_InplaceFormCreated;
        }

        protected virtual void UnadviseOnValuesChanged()
        {
            FormsSupport.InplaceFormActivated -= _FormsSupport_InplcaeFormActivated;
            FormsSupport.InplaceFormCreated -= _FormsSupport_InplaceFormCreated;
        }

        private void toolStripItemOpenObject_Click(object sender, EventArgs e)
        {
            // This flag lets exactly one following BeforeOpenSelectedObjects through. An Open
            // picked from the menu then really opens the object instead of being turned into a
            // choose.
            _MySelfOpening = true;
            try
            {
                _ObjectContainerInplaceForm.OpenSelectedObjects();
            }
            finally
            {
                _MySelfOpening = false;
            }
        }

        /// <summary>
        /// A newly created inplace form is shown bare (no toolbar, no attachments bar) and in
        /// front, and its child-form installs and context menu requests are routed to this control.
        /// </summary>
        private void _FormsSupport_InplaceFormCreated(object sender, EventArgs e)
        {
            FormsSupport.CurrentInplaceForm.ToolStripVisible = false;
            FormsSupport.CurrentInplaceForm.Control.BringToFront();
            FormsSupport.CurrentInplaceForm.ShowAttachmentsBar = false;

            FormsSupport.CurrentInplaceForm.InstallChildFormInContainerComplette += CurrentInplaceForm_InstallChildFormInContainerComplette;
            FormsSupport.CurrentInplaceForm.SelectVisibleInplaceFormContextMenuShowing += CurrentInplaceForm_SelectVisibleInplaceFormContextMenuShowing;
        }

        private void CurrentInplaceForm_SelectVisibleInplaceFormContextMenuShowing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// When a child form is installed the outer toolbar is shown and the hosting
        /// DefaultWindowForm's main menu hidden. The previous container form is unhooked first and
        /// the new one only refreshes OK and enables create; the selection and open events are
        /// subscribed in the activation handler, not here.
        /// </summary>
        private void CurrentInplaceForm_InstallChildFormInContainerComplette(object srnder, InstallFormInContanerEventArgs e)
        {
            InplaceFormCollectionContainer.ToolStripVisible = true;

            var form2 = InplaceFormCollectionContainer as IForm2;
            if (form2 != null)
            {
                var defaultWindowForm = form2.ParentForm as DefaultWindowForm;
                if (defaultWindowForm != null)
                {
                    defaultWindowForm.MainMenu.Visible = false;
                }
            }

            _ClearObjectContainerInplaceForm();
            _ObjectContainerInplaceForm = e.InplaceFormView.InplaceForm as IObjectContainerInplaceForm2;
            if (_ObjectContainerInplaceForm != null)
            {
                _RefreshOKButton();

                var createObjectAction = _FindActionByName(ActionCreateObjectName);
                if (createObjectAction != null)
                    createObjectAction.Enabled = true;

                _ObjectContainerInplaceForm.IgnoreFilterRestriction = true;
                _ObjectContainerInplaceForm.ForceShowFormPreview = false;
            }
        }

        /// <summary>
        /// On activation the first active view's form becomes the container form; if it is not an
        /// IObjectContainerInplaceForm2 the control stays unhooked with OK and create disabled.
        /// </summary>
        private void _FormsSupport_InplcaeFormActivated(object sender, EventArgs e)
        {
            FormsSupport.CurrentInplaceForm.ShowAttachmentsBar = false;
            FormsSupport.CurrentInplaceForm.ToolStripVisible = false;
            FormsSupport.CurrentInplaceForm.Control.BringToFront();

            _ClearObjectContainerInplaceForm();

            if (FormsSupport.CurrentInplaceForm.ActiveFormViews != null && FormsSupport.CurrentInplaceForm.ActiveFormViews.Length > 0)
                _ObjectContainerInplaceForm = FormsSupport.CurrentInplaceForm.ActiveFormViews[0].InplaceForm as IObjectContainerInplaceForm2;

            if (_ObjectContainerInplaceForm != null)
            {
                _RefreshOKButton();

                var createObjectAction = _FindActionByName(ActionCreateObjectName);
                if (createObjectAction != null)
                    createObjectAction.Enabled = true;

                // These four subscriptions are exactly the ones _ClearObjectContainerInplaceForm
                // removes, so the two lists must be kept in step.
                _ObjectContainerInplaceForm.ObjectContainerView.SelectionChanged += ObjectContainerView_SelectionChanged;
                _ObjectContainerInplaceForm.BeforeOpenSelectedObjects += _ObjectContainerInplaceForm_BeforeOpenSelectedObjects;
                _ObjectContainerInplaceForm.BeforeContextMenuShown += _ObjectContainerInplaceForm_BeforeContextMenuShown;
                _ObjectContainerInplaceForm.OpeningChildForm += _ObjectContainerInplaceForm_OpeningChildForm;

                _ObjectContainerInplaceForm.SearchPanelVisible = true;
                _ObjectContainerInplaceForm.ViewsFilterInfoControlVisible = false;
                // Multi-row selection is enabled only for SelectionModeEnum.MultiSelect; every
                // other mode gives single selection on each activation.
                _ObjectContainerInplaceForm.ObjectContainerView.DataGridView.MultiSelect = SelectionMode == SelectionModeEnum.MultiSelect;

                // Reads through the ContentsRestriction getter, which returns the stored value
                // when set, otherwise the form's current one.
                if (ContentsRestriction != null)
                {
                    var selectionProvider2 = _ObjectContainerInplaceForm as ISelectionProvider2;
                    if (selectionProvider2 != null)
                        selectionProvider2.ContentsRestriction = ContentsRestriction;
                }
                // Applies any OIDs passed to SetSelection before this form existed.
                _SetSelectionObjectContainer();
            }
        }

        private void ObjectContainerView_SelectionChanged(object sender, EventArgs e)
        {
            _RefreshOKButton();
        }

        /// <summary>
        /// OK is enabled only with a hooked form and at least one selected row; for example 0
        /// selected rows, or no form at all, leaves it disabled.
        /// </summary>
        private void _RefreshOKButton()
        {
            _OKButton.Enabled = _ObjectContainerInplaceForm != null && ((ISelectionProvider)_ObjectContainerInplaceForm.ObjectContainerView.Selection).GetSelectedRowCount() > 0;
        }

        /// <summary>
        /// Replaces the grid's own menu: the native one is always cancelled. A right-click outside
        /// any row (hit-test row -1) shows nothing; otherwise selection is reduced to the clicked
        /// row so Open, Choose and Delete act on that one row.
        /// </summary>
        private void _ObjectContainerInplaceForm_BeforeContextMenuShown(object sender, CancelEventArgs e)
        {
            e.Cancel = true;

            var point = _ObjectContainerInplaceForm.ObjectContainerView.DataGridView.PointToClient(Control.MousePosition);
            var rowIndex = _ObjectContainerInplaceForm.ObjectContainerView.DataGridView.HitTest(point.X, point.Y).RowIndex;
            
            if (rowIndex == -1)
            {
                return;
            }
            
            ((ISelectionProvider)_ObjectContainerInplaceForm.ObjectContainerView.Selection).ResetSelection();
            _ObjectContainerInplaceForm.ObjectContainerView.DataGridView.Rows[rowIndex].Selected = true;
            
            _ContextMenuStrip.Show(Control.MousePosition);
        }

        /// <summary>
        /// Every open request not started from the menu's Open item is cancelled and turned into a
        /// choose, so this control picks objects instead of opening them.
        /// </summary>
        private void _ObjectContainerInplaceForm_BeforeOpenSelectedObjects(object sender, CancelEventArgs e)
        {
            if (_MySelfOpening)
            {
                _MySelfOpening = false;
                return;
            }

            e.Cancel = true;
            _SelectedObjectsChoosed();
        }

        /// <summary>
        /// Pending OIDs to select; kept so they can be applied when a container form activates
        /// later.
        /// </summary>
        OID[] _SelectedOIDs
        {
            get;
            set;
        }

        /// <summary>
        /// Reports true while no container form exists, and a value set then is dropped;
        /// SelectionMode is what each activation reapplies.
        /// </summary>
        public bool MultiSelection
        {
            get { return _ObjectContainerInplaceForm == null || _ObjectContainerInplaceForm.ObjectContainerView.DataGridView.MultiSelect; }
            set
            {
                if (_ObjectContainerInplaceForm != null)
                    _ObjectContainerInplaceForm.ObjectContainerView.DataGridView.MultiSelect = value;
            }
        }

        private void TreeViewVisibilitySplitter_CollapsedStateChanged(object sender, EventArgs e)
        {
            this.InternalTreeViewVisibilityChanging();
        }

        /// <summary>
        /// Makes the tree's visibility and enabled state follow the splitter. When shown, the tree
        /// is built (null means no hidden folders) and its selection set from SelectionContext
        /// under the manual flag, so the select handlers do not fire back; exceptions from that
        /// assignment are ignored and the flag is always reset.
        /// </summary>
        protected virtual void InternalTreeViewVisibilityChanging()
        {
            this._ObjectsTreeViewControl.Visible = this._ObjectsTreeViewControl.Enabled =  this._InternalShowTreeViewPanel;
            if (this._ObjectsTreeViewControl.Visible)
                this.LoadObjectHolderToTreeVeiw(null);
            this.ObjectsTreeViewControlManualSelectionSetting = true;            
            try
            {                
                this._ObjectsTreeViewControl.SelectedObject = this.SelectionContext.SelectedObject;
            }
            catch
            {
            }
            finally
            {this.ObjectsTreeViewControlManualSelectionSetting = false;}        
        }

        /// <summary>
        /// Applies the pending OIDs only when they exist and the current form has a view and
        /// implements ISelectionProvider; otherwise they stay pending for the next activation.
        /// </summary>
        private void _SetSelectionObjectContainer()
        {
            if ((_SelectedOIDs == null) || (_ObjectContainerInplaceForm == null)
                || (_ObjectContainerInplaceForm.ObjectContainerView == null))
                return;
            if (SelectionProvider == null)
                return;
            SelectionProvider.SetSelection(_SelectedOIDs);
        }

        /// <summary>
        /// When true, each root's contents tag from ObjectOIDToContainerTag is placed before its
        /// hierarchy tag, so contents appear as tree children too.
        /// </summary>
        public bool ShowContainerContentsInTree
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the tree once until _IsTreeViewPopulated is cleared. For root R with
        /// ShowContainerContentsInTree on, contents tag Documents and hierarchy Folders, the tags
        /// are [Documents, Folders]; if R is in hideFoldersOIDs or its category inherits from
        /// KontaktPrersonCategoryOID they become [Documents, Empty].
        /// </summary>
        protected virtual void LoadObjectHolderToTreeVeiw(params OID[] hideFoldersOIDs)
        {
            if (_IsTreeViewPopulated)
                return;
            _ObjectsTreeViewControl.BeginUpdate();
            try
            {
                _ObjectsTreeViewControl.Clear();
                foreach (var obj in ObjectHolderToContainerTag)
                {
                    var hideFolder = false;
                    // A null list hides nothing; otherwise the flag becomes true if any listed OID
                    // equals the root's Id.
                    if (hideFoldersOIDs != null)
                        foreach (var oid in hideFoldersOIDs)
                            hideFolder = hideFolder || oid.IsEquals(obj.Key.Id);
                    
                    var rootTags = new List<TPropertyTag>();
                    TPropertyTag rootContainerTag;

                    if (ShowContainerContentsInTree && ObjectOIDToContainerTag.TryGetValue(obj.Key.Id, out rootContainerTag))
                        rootTags.Add(rootContainerTag);
                   
                    if (!hideFolder && obj.Key.Category.IsOrInheritedFrom(KontaktPrersonCategoryOID))
                    {
                        hideFolder = true;
                    }

                    rootTags.Add(hideFolder ? Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Empty : obj.Value);

                    // Each holder is marked as a root before it is appended to the tree.
                    obj.Key.SetRoot();
                    _ObjectsTreeViewControl.AppendRootObject(obj.Key, null, rootTags.ToArray());
                }
            }
            finally
            {
                _ObjectsTreeViewControl.EndUpdate();
                // Set in finally, so even a failed build counts as populated until AddRoots or
                // ClearAllRoot resets the flag.
                _IsTreeViewPopulated = true;
            }
        }

        /// <summary>
        /// Passes the tree's cancelable BeforeSelect to SelectionContext, so its handlers can veto
        /// navigation to another node.
        /// </summary>
        private void _ObjectsTreeViewControl_BeforeSelect(object sender, CancelEventArgs e)
        {
            if (ObjectsTreeViewControlManualSelectionSetting)
            {
                return;
            }
            SelectionContext.OnBeforeSelect(e);
        }

        /// <summary>
        /// Pushes a user's node choice into SelectionContext only when it differs, avoiding a
        /// container reload for the same object; the wait cursor covers that reload.
        /// </summary>
        private void _ObjectsTreeViewControl_AfterSelect(object sender, EventArgs e)
        {
            if (ObjectsTreeViewControlManualSelectionSetting)
            {
                return;
            }
            using (new SystemWaitCursor())
            {
                if (SelectionContext.SelectedObject != _ObjectsTreeViewControl.SelectedObject)
                {
                    SelectionContext.SelectedObject = _ObjectsTreeViewControl.SelectedObject;
                    SelectionContext.OnAfterSelect();
                }
            }
        }
        
        public void LoadComponentSettings()
        {
            InternalLoadComponentSettings();
        }

        /// <summary>
        /// Inverse of the splitter's Collapsed flag; setting it raises CollapsedStateChanged and so
        /// InternalTreeViewVisibilityChanging.
        /// </summary>
        public bool _InternalShowTreeViewPanel
        {
            get { return !this._TreeViewVisibilitySplitter.Collapsed; }
            set { this._TreeViewVisibilitySplitter.Collapsed = !value; }       
        }

        /// <summary>
        /// The setter only stores the request; it takes effect at the end of the next
        /// InternalLoadComponentSettings.
        /// </summary>
        public bool ShowTreeViewPanel
        {
            get
            {
                if (_ShowTreeViewPanel.HasValue)
                    return _ShowTreeViewPanel.Value;
                return _InternalShowTreeViewPanel;
            }
            set
            {
                _ShowTreeViewPanel = value;
            }
        }

        /// <summary>
        /// On first load visibility comes from whether subfolders exist, later from the saved
        /// value. On the first call without an explicit root the first dictionary key is selected:
        /// via the tree when visible (its AfterSelect then updates SelectionContext), or directly
        /// into SelectionContext when hidden. An explicit root and panel request are applied last
        /// so they win.
        /// </summary>
        protected virtual void InternalLoadComponentSettings()
        {
            if (_Settings.FirstLoad)
            {
                _ObjectsTreeViewControl.Visible = _ObjectsTreeViewControl.Enabled = _ShowTreeViewControlIfExistSubFolders;
                _InternalShowTreeViewPanel = _ShowTreeViewControlIfExistSubFolders;
            }
            else
            {
                _ObjectsTreeViewControl.Visible = _ObjectsTreeViewControl.Enabled = _Settings.IsTreeViewVisible;
                _InternalShowTreeViewPanel = _Settings.IsTreeViewVisible;
            }
            _ObjectsTreeViewControl.Width = _Settings.SpliterDistance;
            if (_ObjectsTreeViewControl.Visible)
                InternalTreeViewVisibilityChanging();

            if (!_IsSettingsLoaded && !_SelectRoot.HasValue)
            {
                if (_ObjectsTreeViewControl.Visible)
                {
                    if (ObjectHolderToContainerTag.Count > 0)
                    {
                        _ObjectsTreeViewControl.SelectedObject = ObjectHolderToContainerTag.Keys.ElementAt(0);
                    }
                }
                else
                {
                    if (ObjectHolderToContainerTag.Count > 0)
                    {
                        bool isCanceled;
                        SetSelectedObjectAndUpdateSelectionContext(ObjectHolderToContainerTag.Keys.ElementAt(0), out isCanceled);
                    }
                }
            }

            if (_SelectRoot.HasValue)
                _InternalSelectRoot(_SelectRoot.Value);
            if (_ShowTreeViewPanel.HasValue)
                _InternalShowTreeViewPanel = ShowTreeViewPanel;
            _IsSettingsLoaded = true;
        }

        /// <summary>
        /// Raises BeforeSelect first; if any handler cancels, canceled is set and the selection is
        /// left unchanged, otherwise the object is selected and AfterSelect raised.
        /// </summary>
        protected virtual void SetSelectedObjectAndUpdateSelectionContext(IObjectHolder objectHolder, out bool canceled)
        {
            canceled = false;
            var cancel = new CancelEventArgs();

            SelectionContext.OnBeforeSelect(cancel);
            if (cancel.Cancel)
            {
                canceled = true;
                return;
            }

            SelectionContext.SelectedObject = objectHolder;
            SelectionContext.OnAfterSelect();
        }

        public void ResetComponentSettings()
        {
            InternalResetComponentSettings();
        }

        /// <summary>
        /// Resetting the stored settings makes FirstLoad apply again, so the reload falls back to
        /// the subfolder rule.
        /// </summary>
        protected virtual void InternalResetComponentSettings()
        {
            _Settings.Reset();
            InternalLoadComponentSettings();
        }

        /// <summary>
        /// Save settings of a component before shutdown.
        /// </summary>
        public void SaveComponentSettings()
        {
            InternalSaveComponentSettings();
        }

        /// <summary>
        /// Clearing FirstLoad makes the next load use these saved width and visibility values
        /// instead of the subfolder rule.
        /// </summary>
        protected virtual void InternalSaveComponentSettings()
        {
            _Settings.SpliterDistance = _ObjectsTreeViewControl.Width;
            _Settings.IsTreeViewVisible = _InternalShowTreeViewPanel;
            _Settings.FirstLoad = false;
            _Settings.Save();
        }

        /// <summary>
        /// Passes through to the virtual InternalSaveSettings so derived classes can change
        /// storage.
        /// </summary>
        public bool SaveSettings
        {
            get
            {
                return InternalSaveSettings;
            }
            set
            {
                InternalSaveSettings = value;
            }
        }

        protected virtual bool InternalSaveSettings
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
        /// The key is forwarded to _Settings, which uses it to store this instance's settings.
        /// </summary>
        public string SettingsKey
        {
            get
            {
                return InternalSettingsKey;
            }
            set
            {
                InternalSettingsKey = value;
            }
        }

        protected virtual string InternalSettingsKey
        {
            get
            {
                return _Settings.SettingsKey;
            }
            set
            {
                _Settings.SettingsKey = value;
            }
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            InternalProcessOkButtonClick();
        }

        protected virtual void InternalProcessOkButtonClick()
        {
            _SelectedObjectsChoosed();
        }

        /// <summary>
        /// Raises SelectedObjectsChoosed with Cancel starting false; this is the common path for
        /// OK, the Choose menu item and intercepted open requests.
        /// </summary>
        private void _SelectedObjectsChoosed()
        {
            _IsDelegateCanceledAction(SelectedObjectsChoosed, false);
        }

        /// <summary>
        /// Returns the Cancel flag after all handlers ran; with no subscribers it is simply the
        /// initial value passed in.
        /// </summary>
        private bool _IsDelegateCanceledAction(CancelEventHandler delegateToCall, bool cancel)
        {
            var args = new CancelEventArgs(cancel);
            if (delegateToCall != null)
                delegateToCall(this, args);
            return (args.Cancel);
        }

        /// <summary>
        /// Asks the context form to shut down with a save-changes query and closes it unless the
        /// user cancels; without a ViewSite or context form nothing happens.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {
                if(ViewSite != null)
                {
                    var form = ViewSite.ContextForm;
                    if (form == null)
                        return;
                    if (form.QueryShutdown(ShutdownMode.QuerySaveChanges) != ShutdownStatus.UserCancel)
                    {
                        form.Shutdown();
                    }
                }
            }
        }

        /// <summary>
        /// The tree and container form are released before the base shutdown, the FormsSupport
        /// handlers after it, and the opened root holders last.
        /// </summary>
        public override void Shutdown()
        {
            _ObjectsTreeViewControl.Clear();
            _ClearObjectContainerInplaceForm();
            if (InplaceFormCollectionContainer != null)
                this.InplaceFormCollectionContainer.SelectVisibleInplaceFormContextMenuShowing -= new CancelEventHandler(InplaceFormCollectionContainer_SelectVisibleInplaceFormContextMenuShowing);
            base.Shutdown();
            UnadviseOnValuesChanged();

            if (_ContextMenuStrip != null)
            {
                _ContextMenuStrip = null;
            }

            if (_CommandsExtSupport != null)
            {
                _CommandsExtSupport.OnInstallCommands -= commandsExtSupport_OnInstallCommands;
                _CommandsExtSupport = null;
            }

            _ClearRoots();
        }

        /// <summary>
        /// The form owns the root holders it opened and disposes them here.
        /// </summary>
        private void _ClearRoots()
        {
            foreach (var obj in ObjectHolderToContainerTag)
            {
                if (obj.Key != ObjectHolder)
                    obj.Key.Dispose();
            }
            ObjectHolderToContainerTag.Clear();
        }

        /// <summary>
        /// After unhooking, OK and the create action are disabled so neither can act on a form that
        /// is no longer current.
        /// </summary>
        private void _ClearObjectContainerInplaceForm()
        {
            if (_ObjectContainerInplaceForm != null)
            {
                _ObjectContainerInplaceForm.ObjectContainerView.SelectionChanged -= ObjectContainerView_SelectionChanged;
                _ObjectContainerInplaceForm.BeforeOpenSelectedObjects -= _ObjectContainerInplaceForm_BeforeOpenSelectedObjects;
                _ObjectContainerInplaceForm.BeforeContextMenuShown -= _ObjectContainerInplaceForm_BeforeContextMenuShown;
                _ObjectContainerInplaceForm.OpeningChildForm -= _ObjectContainerInplaceForm_OpeningChildForm;
            }
            _ObjectContainerInplaceForm = null;
            _OKButton.Enabled = false;
            var createObjectAction = _FindActionByName(ActionCreateObjectName);
            if (createObjectAction != null)
                createObjectAction.Enabled = false;
        }

        /// <summary>
        /// Raised with a CancelEventArgs whenever the user confirms a choice.
        /// </summary>
        public event CancelEventHandler SelectedObjectsChoosed;

        /// <summary>
        /// Clear selection on object container.
        /// </summary>
        public void ResetSelection()
        {
            _ObjectContainerInplaceForm.ObjectContainerView.Selection.ResetSelection();
        }

        /// <summary>
        /// Null when no container form is hooked or it does not implement ISelectionProvider.
        /// </summary>
        private ISelectionProvider SelectionProvider
        {
            get
            {
                return _ObjectContainerInplaceForm as ISelectionProvider;
            }
        }

        /// <summary>
        /// Select all objects on object container.
        /// </summary>
        void ISelectionProvider.SelectAll()
        {
            if (SelectionProvider != null)
                SelectionProvider.SelectAll();
        }

        /// <summary>
        /// Stores the OIDs first so that, if no container form is ready, they are applied at its
        /// activation.
        /// </summary>
        public void SetSelection(OID[] objectOIDs)
        {
            _SelectedOIDs = objectOIDs;
            _SetSelectionObjectContainer();
        }
        /// <summary>
        /// Get OID of object located by index on object container.
        /// </summary>
        /// <param name="selectedIndex">index of object on object container.</param>
        /// <returns>OID of object located by index on object container.</returns>
        public OID GetObjectOID(int selectedIndex)
        {
            // Like the other selection members below, this forwards to the container's selection
            // and needs a hooked form.
            return _ObjectContainerInplaceForm.ObjectContainerView.Selection.GetObjectOID(selectedIndex);
        }

        /// <summary>
        /// Receive index of next selected element on object container.
        /// </summary>
        /// <param name="startIndex">start index of object on object container for searching.</param>
        /// <returns>index of found object on object container if failed returns -1.</returns>
        public int GetNextSelectedIndex(int startIndex)
        {
            return _ObjectContainerInplaceForm.ObjectContainerView.Selection.GetNextSelectedIndex(startIndex);
        }

        /// <summary>
        /// Count of selected on object container.
        /// </summary>
        /// <returns>count of selected objects on object container.</returns>
        public int GetSelectedRowCount()
        {
            return _ObjectContainerInplaceForm.ObjectContainerView.Selection.GetSelectedRowCount();
        }

        /// <summary>
        /// Get index of first selected element on object container.
        /// </summary>
        /// <returns>index of first selected element on object container.</returns>
        public int GetFirstSelectedIndex()
        {
            return _ObjectContainerInplaceForm.ObjectContainerView.Selection.GetFirstSelectedIndex();
        }

        /// <summary>
        /// If all object selected have value "true", else "false".
        /// </summary>
        public bool AreAllSelected
        {
            get
            {
                return _ObjectContainerInplaceForm.ObjectContainerView.Selection.AreAllSelected;
            }
        }

        /// <summary>
        /// The inplace form is asked first; any status other than Done, UserWantSaveChanges or
        /// UserWantForgetChanges (for example UserCancel) is returned at once and the base check is
        /// skipped.
        /// </summary>
        public override Plugins.Forms.ShutdownStatus QueryShutdown(Plugins.Forms.ShutdownMode shutdownMode)
        {
            var shutdownStatus = FormsSupport.ShutdownInplaceForm(shutdownMode);
            if (shutdownStatus != ShutdownStatus.Done && shutdownStatus != ShutdownStatus.UserWantSaveChanges && shutdownStatus != ShutdownStatus.UserWantForgetChanges)
                return shutdownStatus;
            return base.QueryShutdown(shutdownMode);
        }

        /// <summary>
        /// Save and save-and-close are hidden because this control is for picking, not editing.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();

            if (ToolStripProvider != null)
            {
                var saveAction = ToolStripProvider.ActionManager.FindAction(Plugins.StandardActionNames.ActionSaveObject);
                if (saveAction != null)
                    saveAction.Visible = false;
                var saveAndCloseAction = ToolStripProvider.ActionManager.FindAction(Plugins.StandardActionNames.ActionSaveObjectAndCloseForm);
                if (saveAndCloseAction != null)
                    saveAndCloseAction.Visible = false;
            }
        }

        /// <summary>
        /// Returns null when the action manager is not available yet, so callers test the result.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// If no form is hooked yet, the first active view's form is taken; if it is not a
        /// container form, nothing is created. The flag marks child forms opened during
        /// CreateObject so they reach OnCreateNewShowForm.
        /// </summary>
        private void _CreateObject_Perform()
        {
            if (_ObjectContainerInplaceForm == null && FormsSupport.CurrentInplaceForm != null && FormsSupport.CurrentInplaceForm.ActiveFormViews != null)
            {
                if (FormsSupport.CurrentInplaceForm.ActiveFormViews.Length > 0)
                {
                    _ObjectContainerInplaceForm = FormsSupport.CurrentInplaceForm.ActiveFormViews[0].InplaceForm as IObjectContainerInplaceForm2;
                    if (_ObjectContainerInplaceForm == null)
                        return;
                }
            }
            if (_ObjectContainerInplaceForm != null)
            {
                try
                {
                    _CreatingNewObject = true;
                    _ObjectContainerInplaceForm.CreateObject();
                }
                finally
                {
                    _CreatingNewObject = false;
                }
            }
        }

        public SelectionModeEnum SelectionMode
        {
            get { return _SelectionMode; }
            set { _SelectionMode = value; }
        }

        /// <summary>
        /// The getter prefers the stored value and otherwise reads the form's own; the setter
        /// stores and also pushes to the current form when it supports ISelectionProvider2.
        /// </summary>
        public TableRestriction? ContentsRestriction
        {
            get {
                if (_ContentsRestriction.HasValue)
                    return _ContentsRestriction;
                var selectionProvider2 = _ObjectContainerInplaceForm as ISelectionProvider2;
                if (selectionProvider2 == null)
                    return null;
                return selectionProvider2.ContentsRestriction;
            }
            set {
                _ContentsRestriction = value;
                var selectionProvider2 = _ObjectContainerInplaceForm as ISelectionProvider2;
                if (selectionProvider2 == null)
                    return;
                selectionProvider2.ContentsRestriction = value;
            }
        }

        public event OpeningChildFormEventHandler OnCreateNewShowForm;

        /// <summary>
        /// Forwards child-form openings only while _CreatingNewObject is set, so other child forms
        /// are not reported as new-object forms.
        /// </summary>
        private void _ObjectContainerInplaceForm_OpeningChildForm(object sender, OpeningChildFormEventArgs e)
        {
            if ((OnCreateNewShowForm != null) && (_CreatingNewObject))
                OnCreateNewShowForm(sender, e);
        }

        /// <summary>
        /// An already hidden create action stays hidden; a visible one is re-evaluated by
        /// permission. The Delete menu item is added once, only when deletion is allowed.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            var createObjectAction = _FindActionByName(ActionCreateObjectName);
            if (createObjectAction.Visible)
                createObjectAction.Visible = _IsCreateButtonVisible();

            if (_IsDeleteButtonVisible() && !_DeleteMenuItemAdded)
            {
                _ContextMenuStrip.Items.Add(Resource.DeleteSelectedObject, View.ObjectContainer.Resource.ImageDelete).Click += toolStripItemDeleteObject_Click;
                _DeleteMenuItemAdded = true;
            }
        }

        /// <summary>
        /// Members of the AccessToBlockedCommandsGroupOID group are always allowed; for others, the
        /// SettingAccessToFolderCommands flags block creation when the contents tag is Documents
        /// with BlockedCreatingDocuments, or Folders with BlockedCreatingSubfolders. For example,
        /// Documents with only BlockedCreatingSubfolders set still returns true.
        /// </summary>
        private bool _IsCreateButtonVisible()
        {
            if (!isCreateButtonVisible.HasValue)
            {
                var result = true;
                if (!ObjectHolder.Session.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Objects.AccessToBlockedCommandsGroupOID })[0])
                {
                    var propertyHolder = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Attributes.SettingAccessToFolderCommands.Tag];
                    if (propertyHolder != null && propertyHolder.Exists)
                    {
                        var settings = (AccessToCommandsEnum)propertyHolder.IntValue;
                        var containerTag = DefaultContainerContentsTag;
                        if (PropertyTag.Equals(containerTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
                        {
                            if ((settings & AccessToCommandsEnum.BlockedCreatingDocuments) != 0)
                            {
                                result = false;
                            }
                        }

                        if (PropertyTag.Equals(containerTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag))
                        {
                            if ((settings & AccessToCommandsEnum.BlockedCreatingSubfolders) != 0)
                            {
                                result = false;
                            }
                        }
                    }
                }

                isCreateButtonVisible = result;
            }

            return isCreateButtonVisible.Value;
        }

        /// <summary>
        /// Same rule as creation, but only the Documents contents tag with BlockedDeletingDocuments
        /// can block; a missing setting allows deletion.
        /// </summary>
        private bool _IsDeleteButtonVisible()
        {
            if (!isDeleteButtonVisible.HasValue)
            {
                var result = true;
                if (!ObjectHolder.Session.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Objects.AccessToBlockedCommandsGroupOID })[0])
                {
                    var propertyHolder = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Attributes.SettingAccessToFolderCommands.Tag];
                    if (propertyHolder != null && propertyHolder.Exists)
                    {
                        var settings = (AccessToCommandsEnum)propertyHolder.IntValue;
                        if (PropertyTag.Equals(DefaultContainerContentsTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
                        {
                            if ((settings & AccessToCommandsEnum.BlockedDeletingDocuments) != 0)
                            {
                                result = false;
                            }
                        }
                    }
                }

                isDeleteButtonVisible = result;
            }

            return isDeleteButtonVisible.Value;
        }

        /// <summary>
        /// The base handles the action first; only the create action name gets extra handling here.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionCreateObjectName)
            {
                _CreateObject_Perform();
            }
        }
    }
}
