/*
 * Shows address books as tree roots on the left and the entries of the selected book in an object
 * list on the right. LoadAddressBooks reads the system books from the AddressBooks property of the
 * address book container object and drops excluded ones. It then appends the additional books with
 * their own container tag and caption and makes every book a tree root. Changing the tree
 * selection runs BeforeSelect, which shuts the list down and saves its settings, then AfterSelect,
 * which loads the list from the book's mapped container property and raises AddressBookChanged.
 * _ContainerLoaded records whether the list is live. Holders from the system query are owned and
 * disposed here, while additional book holders are left to their supplier.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
    using DS;
    using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

    /// <summary>
    /// Address books browser: the system address books (the AddressBooks container of the
    /// address book container object) plus any additional books as tree roots on the left, the
    /// contents of the selected book in an object list on the right. Setting Session loads the
    /// books and shows the preselected (or first) one.
    /// Written for the rebuild from its callers (ChoiceFellowsForm, AddressesBookView), on the
    /// pattern of ContactsContainer.AddressesSelectForm; built in code, no designer.
    /// </summary>
    [ToolboxItem(false)]
    public class AddressBooksViewControl : UserControl, IAddressBooksViewControl, IPersistComponentSettings
    {
        private readonly SplitContainer _SplitContainer = new SplitContainer();
        private readonly ObjectsTreeViewControl _ObjectsTreeViewControl = new ObjectsTreeViewControl();
        private readonly ObjectContainerInplaceForm _ObjectContainerInplaceForm = new ObjectContainerInplaceForm();

        /// <summary>
        /// Tree root order follows this list, and LoadAddressBooks pairs entry i with captions[i],
        /// so both must grow in step.
        /// </summary>
        private readonly List<IObjectHolder> _AddressBooks = new List<IObjectHolder>();
        /// <summary>
        /// Keyed through OIDConverter.EqualityComparer, so lookups by holder Id use that comparer's
        /// idea of equal OIDs rather than the OID type's default equality.
        /// </summary>
        private readonly Dictionary<OID, TPropertyTag> _AddressBookToContainerTag = new Dictionary<OID, TPropertyTag>(OIDConverter.EqualityComparer.Instance);
        /// <summary>
        /// Being a HashSet, the same info instance is shown once, and additional books appear in
        /// the set's enumeration order, which is not guaranteed to be insertion order.
        /// </summary>
        private readonly HashSet<AddressBookContainerInfo> _AdditionalAddressBooks = new HashSet<AddressBookContainerInfo>();
        private readonly List<OID> _ExcludeAddressBooks = new List<OID>();

        private IJalmeZoSession _Session;
        /// <summary>
        /// Remembers the requested book across reloads, so a value set before Session is selected
        /// once the books exist; Unspecified means no preference.
        /// </summary>
        private OID _AddressBookOIDToSelect = OIDConverter.Unspecified;
        /// <summary>
        /// True only between a completed load in AfterSelect and the next _ShutdownContainer, so
        /// settings are saved and the list shut down once per load.
        /// </summary>
        private bool _ContainerLoaded;

        public AddressBooksViewControl()
        {
            // Runs first so the child controls are docked and parented before their properties and
            // handlers are set.
            this._InitializeComponent();

            this._ObjectContainerInplaceForm.VirtualityEnabled = false;
            this._ObjectContainerInplaceForm.ForceShowFormPreview = false;
            // Matches the DefaultValue(true) declared on MultiSelection.
            this._ObjectContainerInplaceForm.SelectionMode = SelectionModeEnum.MultiSelect;
            // The list is only for picking, so its context menu is suppressed.
            this._ObjectContainerInplaceForm.BeforeContextMenuShown += this._ObjectContainerInplaceForm_BeforeContextMenuShown;
            // A choose in the list is re-raised as SelectedObjectsChoosed carrying the selected
            // OIDs.
            this._ObjectContainerInplaceForm.SelectedObjectsChoosed += this._ObjectContainerInplaceForm_SelectedObjectsChoosed;

            // BeforeSelect tears the old list down before the node changes and AfterSelect loads
            // the new one; this pair lets the single list be reused for every book.
            this._ObjectsTreeViewControl.BeforeSelect += this._ObjectsTreeViewControl_BeforeSelect;
            this._ObjectsTreeViewControl.AfterSelect += this._ObjectsTreeViewControl_AfterSelect;
        }

        #region Events

        /// <summary>
        /// Raised when objects are chosen in the list (double click or Enter).
        /// </summary>
        public event SelectedObjectsChoosedEventHandler SelectedObjectsChoosed;

        /// <summary>
        /// Raised after the list shows another address book.
        /// </summary>
        public event EventHandler AddressBookChanged;

        #endregion

        #region Properties

        /// <summary>
        /// The session the books come from; setting it (re)loads the address books.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IJalmeZoSession Session
        {
            get { return this._Session; }
            set
            {
                this._Session = value;
                // A null session still clears the tree and disposes the owned holders, leaving the
                // control empty.
                this.LoadAddressBooks();
            }
        }

        /// <summary>
        /// Books shown after the system ones, with the container tag whose contents the list
        /// shows. Must be filled before Session is set.
        /// </summary>
        [Browsable(false)]
        public HashSet<AddressBookContainerInfo> AdditionalAddressBooks
        {
            get { return this._AdditionalAddressBooks; }
        }

        /// <summary>
        /// System books left out. Must be filled before Session is set.
        /// </summary>
        [Browsable(false)]
        public List<OID> ExcludeAddressBooks
        {
            get { return this._ExcludeAddressBooks; }
        }

        /// <summary>
        /// The book shown in the list; OID.Unspecified when none. Set before the books are loaded,
        /// the value is kept and selected once they are.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OID SelectedAddressBookOID
        {
            get
            {
                IObjectHolder holder = this._ObjectsTreeViewControl.SelectedObject;
                if (holder != null)
                {
                    return holder.Id;
                }
                // With no books loaded yet, the pending OID reads back, e.g. a value set before
                // Session. With books loaded but none selected, it returns Unspecified.
                return this._AddressBooks.Count == 0 ? this._AddressBookOIDToSelect : OIDConverter.Unspecified;
            }
            set
            {
                this._AddressBookOIDToSelect = value;
                // The value is stored even when no matching root exists yet, so a later
                // LoadAddressBooks can still pick it; the bool result is ignored here.
                this._SelectAddressBook(this._AddressBookOIDToSelect);
            }
        }

        /// <summary>
        /// True lets several objects be selected in the list.
        /// </summary>
        [DefaultValue(true)]
        public bool MultiSelection
        {
            get { return this._ObjectContainerInplaceForm.SelectionMode == SelectionModeEnum.MultiSelect; }
            set { this._ObjectContainerInplaceForm.SelectionMode = value ? SelectionModeEnum.MultiSelect : SelectionModeEnum.SingleSelect; }
        }

        /// <summary>
        /// The objects selected in the list; null while no address book is shown.
        /// </summary>
        [Browsable(false)]
        public List<OID> SelectionObgectsOIDs
        {
            get
            {
                // The flag is false while switching books, before any book is selected, or when
                // AfterSelect returned early, and in those states no selection is reported.
                if (!this._ContainerLoaded || this._ObjectContainerInplaceForm.ObjectContainerView == null)
                {
                    return null;
                }
                return SelectionProviderHelper.GetSelectedOIDs(this._ObjectContainerInplaceForm.ObjectContainerView.Selection);
            }
        }

        /// <summary>
        /// The site the list is loaded with; a host form passes its own. Without one the list
        /// gets a site that saves and deletes nothing, as the list is only for picking.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IObjectSite ObjectSite { get; set; }

        /// <summary>
        /// The list of the shown address book.
        /// </summary>
        [Browsable(false)]
        public IObjectContainerView ObjectContainerView
        {
            get { return this._ObjectContainerInplaceForm.ObjectContainerView; }
        }

        [Browsable(false)]
        public Control Control
        {
            get { return this; }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Reloads the books from the session and shows the preselected book, or the first one.
        /// </summary>
        public void LoadAddressBooks()
        {
            // The list is shut down first because it was loaded with one of the holders that
            // _ClearAddressBooks disposes.
            this._ShutdownContainer();
            this._ObjectsTreeViewControl.Clear();
            this._ClearAddressBooks();

            // Without a session the tree stays empty and no book is selected.
            if (this._Session == null)
            {
                return;
            }

            using (IObjectHolder addressBookContainer = this._Session.OpenObject(AddressBookContainer.OID))
            {
                addressBookContainer.ReSetFetchedAttributes(AddressBookContainer.Attributes.AddressBooks.Tag);
                IObjectPropertyHolder booksProperty = addressBookContainer[AddressBookContainer.Attributes.AddressBooks.Tag];
                // When the property is missing or absent, no system books are added, but
                // additional books are still shown.
                if (booksProperty != null && booksProperty.Attribute != null && booksProperty.Exists)
                {
                    using (IObjectContainer container = booksProperty.OpenChildrenObjectsContainer())
                    {
                        // The holders are kept as tree roots and disposed by _ClearAddressBooks.
                        container.AutoDisposeQueryObjects = false;
                        IObjectHolder[] books = container.QueryObjects(0, true);
                        if (books != null)
                        {
                            foreach (IObjectHolder book in books)
                            {
                                if (this._IsExcluded(book.Id))
                                {
                                    // Excluded books are disposed at once because nothing else
                                    // keeps a reference to them.
                                    book.Dispose();
                                    continue;
                                }
                                this._AddressBooks.Add(book);
                                // System books list their entries through the user container.
                                this._AddressBookToContainerTag[book.Id] = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer;
                            }
                        }
                    }
                }
            }

            // One null caption per system book keeps captions aligned with _AddressBooks. For
            // example, two system books and one additional book give [null, null, name], and the
            // null entries keep the tree's own node text.
            List<string> captions = new List<string>();
            for (int i = 0; i < this._AddressBooks.Count; i++)
            {
                captions.Add(null);
            }

            foreach (AddressBookContainerInfo info in this._AdditionalAddressBooks)
            {
                // Skipped entries add neither a book nor a caption, so the two lists stay aligned.
                if (info == null || info.Object == null)
                {
                    continue;
                }
                this._AddressBooks.Add(info.Object);
                // An additional book whose Id equals a system book's overwrites that key, so both
                // roots then use the additional book's tag.
                this._AddressBookToContainerTag[info.Object.Id] = info.ContainerTag;
                captions.Add(info.DisplayName);
            }

            for (int i = 0; i < this._AddressBooks.Count; i++)
            {
                this._AddressBooks[i].SetRoot();
                // Each root's children in the tree come from its FoldersContainer property.
                this._ObjectsTreeViewControl.AppendRootObject(this._AddressBooks[i], null, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.FoldersContainer);

                // Additional books carry their own caption (the personal book is shown under the
                // user's name).
                TreeNodeCollection nodes = this._ObjectsTreeViewControl.TreeView.Nodes;
                // Renames the last root node, which assumes AppendRootObject has just added
                // exactly one node at the end.
                if (!string.IsNullOrEmpty(captions[i]) && nodes.Count > 0)
                {
                    nodes[nodes.Count - 1].Text = captions[i];
                }
            }

            // Falls back to the first root when the preselected OID is unspecified or matches no
            // root. Selecting a node runs the BeforeSelect/AfterSelect pair that loads the list.
            if (!this._SelectAddressBook(this._AddressBookOIDToSelect) && this._ObjectsTreeViewControl.TreeView.Nodes.Count > 0)
            {
                this._ObjectsTreeViewControl.TreeView.SelectedNode = this._ObjectsTreeViewControl.TreeView.Nodes[0];
            }
        }

        /// <summary>
        /// Orders the address books by their captions, keeping the selected one.
        /// </summary>
        internal void _Sort()
        {
            TreeView treeView = this._ObjectsTreeViewControl.TreeView;
            // The selected node is captured before Clear, and the same TreeNode objects are
            // re-added, so it can be selected again afterwards.
            TreeNode selected = treeView.SelectedNode;

            List<TreeNode> roots = new List<TreeNode>();
            foreach (TreeNode node in treeView.Nodes)
            {
                roots.Add(node);
            }
            // Comparison uses the current culture, so the order can differ between UI cultures.
            roots.Sort(delegate(TreeNode x, TreeNode y) { return string.Compare(x.Text, y.Text, StringComparison.CurrentCulture); });

            // BeginUpdate, paired with EndUpdate in finally, keeps the tree from repainting
            // between Clear and AddRange even if one of them throws.
            treeView.BeginUpdate();
            try
            {
                treeView.Nodes.Clear();
                treeView.Nodes.AddRange(roots.ToArray());
                if (selected != null && selected.TreeView == treeView)
                {
                    treeView.SelectedNode = selected;
                }
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        private bool _IsExcluded(OID oid)
        {
            // Linear scan with OIDConverter.Equals; an empty exclude list excludes nothing.
            foreach (OID excluded in this._ExcludeAddressBooks)
            {
                if (OIDConverter.Equals(excluded, oid))
                {
                    return true;
                }
            }
            return false;
        }

        private bool _SelectAddressBook(OID oid)
        {
            // Empty or unspecified OIDs return false without searching, which lets
            // LoadAddressBooks fall back to the first root.
            if (oid.IsEmptyOrUnspecified())
            {
                return false;
            }
            foreach (IObjectHolder holder in this._ObjectsTreeViewControl.RootObjects)
            {
                // Only tree roots are searched, so an OID of a nested folder is never selected
                // here.
                if (OIDExtensions.IsEquals(holder.Id, oid))
                {
                    this._ObjectsTreeViewControl.SelectedObject = holder;
                    return true;
                }
            }
            return false;
        }

        private void _ClearAddressBooks()
        {
            foreach (IObjectHolder holder in this._AddressBooks)
            {
                bool additional = false;
                foreach (AddressBookContainerInfo info in this._AdditionalAddressBooks)
                {
                    // Matched by reference against the supplied holders, with a nested scan of the
                    // additional set for each book.
                    if (info != null && info.Object == holder)
                    {
                        additional = true;
                        break;
                    }
                }
                // Additional books belong to whoever supplied them.
                if (!additional)
                {
                    // Only holders obtained from the system query reach Dispose; excluded ones
                    // were disposed during loading.
                    holder.Dispose();
                }
            }
            this._AddressBooks.Clear();
            this._AddressBookToContainerTag.Clear();
        }

        private void _ShutdownContainer()
        {
            if (!this._ContainerLoaded)
            {
                return;
            }
            // Cleared before the calls, so a nested call made during shutdown returns at once.
            this._ContainerLoaded = false;
            // Settings are saved before Deactivate and Shutdown, the reverse of the Activate then
            // LoadComponentSettings order in AfterSelect.
            this._ObjectContainerInplaceForm.SaveComponentSettings();
            this._ObjectContainerInplaceForm.Deactivate();
            this._ObjectContainerInplaceForm.Shutdown();
        }

        #endregion

        #region Event handlers

        private void _ObjectsTreeViewControl_BeforeSelect(object sender, CancelEventArgs e)
        {
            this._ShutdownContainer();
        }

        private void _ObjectsTreeViewControl_AfterSelect(object sender, EventArgs e)
        {
            IObjectHolder holder = this._ObjectsTreeViewControl.SelectedObject;
            // Nothing is loaded and _ContainerLoaded stays false, so SelectionObgectsOIDs keeps
            // returning null.
            if (holder == null || this._Session == null)
            {
                return;
            }

            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                TPropertyTag containerTag;
                if (!this._AddressBookToContainerTag.TryGetValue(holder.Id, out containerTag))
                {
                    // A book missing from the map is read through the user container, the same tag
                    // used for system books.
                    containerTag = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer;
                }

                IObjectPropertyHolder containerProperty = holder[containerTag];
                if (containerProperty == null || containerProperty.Attribute == null)
                {
                    // Returning here leaves the list unloaded and skips AddressBookChanged; the
                    // using block still restores the cursor.
                    return;
                }

                // A host-supplied site wins; otherwise a new AddressBookObjectSite is made for
                // each load.
                IObjectSite objectSite = this.ObjectSite ?? new AddressBookObjectSite();

                // The site is set, the object loaded, the list activated and its settings applied
                // before the flag is raised, so _ShutdownContainer only ever sees a fully loaded
                // list.
                this._ObjectContainerInplaceForm.SetSite(this._Session.ViewSite);
                this._ObjectContainerInplaceForm.LoadObject(holder, containerProperty.Attribute, objectSite);
                this._ObjectContainerInplaceForm.Activate();
                this._ObjectContainerInplaceForm.LoadComponentSettings();
                this._ContainerLoaded = true;

                // Applied after LoadComponentSettings so the loaded settings cannot bring back the
                // close and toggle buttons or the filter info.
                this._ObjectContainerInplaceForm.SearchPanelVisible = true;
                this._ObjectContainerInplaceForm.SearchCloseButton.Visible = false;
                this._ObjectContainerInplaceForm.ExtendedSearchControl.ToggleModeButton.Visible = false;
                this._ObjectContainerInplaceForm.ViewsFilterInfoControlVisible = false;
            }

            // Raised only after a book was actually loaded into the list.
            if (this.AddressBookChanged != null)
            {
                this.AddressBookChanged(this, EventArgs.Empty);
            }
        }

        private void _ObjectContainerInplaceForm_BeforeContextMenuShown(object sender, CancelEventArgs e)
        {
            // Every context menu in the list is cancelled, whatever was clicked.
            e.Cancel = true;
        }

        private void _ObjectContainerInplaceForm_SelectedObjectsChoosed(object sender, CancelEventArgs e)
        {
            if (this.SelectedObjectsChoosed != null)
            {
                // The OID list passed on may be null when no book is loaded.
                this.SelectedObjectsChoosed(this, new SelectedObjectsChoosedEventArgs(this.SelectionObgectsOIDs));
            }
        }

        #endregion

        #region IPersistComponentSettings

        /// <summary>
        /// Loads the list's settings (columns, search panel) for the shown book.
        /// </summary>
        public void LoadComponentSettings()
        {
            this._ObjectContainerInplaceForm.LoadComponentSettings();
        }

        public void ResetComponentSettings()
        {
            this._ObjectContainerInplaceForm.ResetComponentSettings();
        }

        public void SaveComponentSettings()
        {
            this._ObjectContainerInplaceForm.SaveComponentSettings();
        }

        [DefaultValue(false)]
        public bool SaveSettings
        {
            get { return this._ObjectContainerInplaceForm.SaveSettings; }
            set { this._ObjectContainerInplaceForm.SaveSettings = value; }
        }

        [DefaultValue(null)]
        public string SettingsKey
        {
            get { return this._ObjectContainerInplaceForm.SettingsKey; }
            set { this._ObjectContainerInplaceForm.SettingsKey = value; }
        }

        #endregion

        /// <summary>
        /// Same teardown order as LoadAddressBooks: list first, then tree, then the owned holders;
        /// additional book holders are not disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._ShutdownContainer();
                this._ObjectsTreeViewControl.Clear();
                this._ClearAddressBooks();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout in code: tree in the left split panel, list in the right, with the
        /// list's search panel hidden until a book is loaded.
        /// </summary>
        private void _InitializeComponent()
        {
            this.SuspendLayout();

            this._ObjectsTreeViewControl.Dock = DockStyle.Fill;
            this._ObjectsTreeViewControl.DragNDropEnabled = false;
            this._ObjectsTreeViewControl.Name = "_ObjectsTreeViewControl";

            this._ObjectContainerInplaceForm.Dock = DockStyle.Fill;
            this._ObjectContainerInplaceForm.Name = "_ObjectContainerInplaceForm";
            this._ObjectContainerInplaceForm.SearchPanelVisible = false;

            this._SplitContainer.Dock = DockStyle.Fill;
            this._SplitContainer.Name = "_SplitContainer";
            this._SplitContainer.SplitterDistance = 180;
            this._SplitContainer.Panel1.Controls.Add(this._ObjectsTreeViewControl);
            this._SplitContainer.Panel2.Controls.Add(this._ObjectContainerInplaceForm);

            this.Controls.Add(this._SplitContainer);
            this.Name = "AddressBooksViewControl";
            this.Size = new System.Drawing.Size(560, 320);

            this.ResumeLayout(false);
        }
    }
}
