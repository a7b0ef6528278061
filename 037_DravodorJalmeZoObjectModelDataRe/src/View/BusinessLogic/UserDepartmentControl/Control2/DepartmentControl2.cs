/*
 * A WinForms picker that shows a tree of search results, favorites, departments and optional
 * dictionaries on the left and, for the selected node, a list of users or objects on the right,
 * then reports what the user picked. Refresh2 first runs the one-time _Init, which builds the
 * session-bound helpers and menus, and then rebuilds the root nodes. Expanding a node replaces its
 * placeholder child with children fetched on demand, and selecting a node refills the list.
 * Checking a contact asks for its addresses and keeps them in _ContactToAddressHolder, which
 * SelectedAddresses reads and SelectedItems leaves out. Context-menu actions are switched per
 * clicked item by _CheckActions, and expanded and selected tree paths persist through Settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
//project references
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.AddrBooks;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Columns;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ExecutorsLabel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Favorites;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.NodeIcons;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.NodeNames;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.WorkflowList;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;
using Action = Dravodor.FUIS.Action;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2
{
    /// <summary>
    /// Serves callers through IDepartmentControl, persists its tree state through
    /// IPersistComponentSettings and acts as the site that supplies searchable attributes to
    /// _SearchControl. Session must be assigned before the first Refresh or Refresh2, because _Init
    /// builds every helper from it and reads it directly.
    /// </summary>
    public class DepartmentControl2 : UserControl, IDepartmentControl, IPersistComponentSettings, ISearchControlSite
    {
        /// <summary>
        /// Text of the placeholder child put under nodes whose children are not loaded yet; it
        /// gives the node an expand glyph and is removed by _ProcessNode when the node expands. The
        /// same text is handed to AddressBooksTree.
        /// </summary>
        const string _DUMMY_NODE = "dummy";
        /// <summary>
        /// Root node that gets the selection on every search; recreated by each Refresh2 and
        /// compared by reference in _DoSearch.
        /// </summary>
        TreeNode _FindResultsNode = null;
        /// <summary>
        /// Menu attached to the list view; it holds the favorites, open user, open group and
        /// remove-from-group items.
        /// </summary>
        private ContextMenuStrip _ContextMenu = new ContextMenuStrip();
        /// <summary>
        /// Menu shown on demand from _TreeView_MouseClick; it holds only the add-group item.
        /// </summary>
        private ContextMenuStrip _ContextMenuTree = new ContextMenuStrip();
        private Action _AddToFavorite = new Action();
        private Action _OpenUserMenuItem = new Action();
        private Action _RemoveFromFavorite = new Action();
        private Action _OpenGroup = new Action();

        /// <summary>
        /// Guards _Init so helpers and menu items are built once however often Refresh2 runs;
        /// without it each refresh would add the menu items and Perform handlers again.
        /// </summary>
        bool _InitDone = false;

        IUserAndDepartment _UserDepartment = null;

        DepartmentCache _DepartmentCache = null;
        NodeIconsManager _NodeIconsManager = null;
        NodeNamesManager _NodeNamesManager = null;
        ColumnNames _ColumnNames = null;
        ObjectDataLoader _ObjectDataLoader = null;
        INamesCache _NamesCache = null;
        DistributionGroupManager _DistributionGroupManager = null;
        FavoritesManager _FavoritesManager = null;
        AddressBooksTree _AddressBooksTree = null;
        /// <summary>
        /// Set while _DoSearch moves the selection to the find-results node, so
        /// _TreeView_AfterSelect neither fills the list nor raises SelectionChanged for that
        /// programmatic selection; the search fills the list itself.
        /// </summary>
        bool _SkipNodesProcessing = false;
        /// <summary>
        /// Item the list context menu was last opened for; set by _CheckActions and read by every
        /// list menu Perform handler.
        /// </summary>
        ObjectData _SelectedObject = null;
        Settings _Settings = new Settings();
        /// <summary>
        /// Whether the session user is in the distribution list operators group; computed once in
        /// _Init and used to gate group editing in the tree and list menus.
        /// </summary>
        bool _UserInDistribListOperatorsGroup;
        /// <summary>
        /// Checked contacts mapped to the addresses chosen for them; keyed with the OID equality
        /// comparer so equal ids held in different instances match.
        /// </summary>
        Dictionary<OID, ContactAddressHolder> _ContactToAddressHolder =
            new Dictionary<OID, ContactAddressHolder>(Converters.OID.EqualityComparer.Instance);

        ContactAddressResolver2 _ContactAddressResolver2 = null;

        /// <summary>
        /// Makes LoadComponentSettings take effect once per control instance.
        /// </summary>
        bool _LoadComponentSettingsDone = false;

        IContainer components;

        /// <summary>
        /// Builds only the designer layout; data helpers wait for _Init, since Session is assigned
        /// after construction.
        /// </summary>
        public DepartmentControl2():base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Configures the six actions and places them: five items on the list menu and the
        /// add-group item on the tree menu. Called once from _Init. Favorites actions start
        /// disabled until _CheckActions evaluates a clicked item. SettingsKey is set to the full
        /// type name here, so a key assigned before the first Refresh2 is replaced.
        /// </summary>
        private void _InitMenu()
        {
            _AddNewDistributionGroup.Image = Resource.users3_craete;
            _AddNewDistributionGroup.ImageTransparentColor = Color.Magenta;
            _AddNewDistributionGroup.Name = "CommandAddGroupToAdressBook";
            _AddNewDistributionGroup.Description = Resource.AddNewObjectToGroupText;
            _AddNewDistributionGroup.Text = _AddNewDistributionGroup.Description;
            _AddNewDistributionGroup.Perform += new EventHandler(_AddNewDistributionGroup_Perform);

            _RemoveDistributionGroup.Image = Resource.users3_remove;
            _RemoveDistributionGroup.ImageTransparentColor = Color.Magenta;
            _RemoveDistributionGroup.Name = "CommandRemoveGroupFromGroup";
            _RemoveDistributionGroup.Description = Resource.RemoveDistributionGroupText;
            _RemoveDistributionGroup.Text = _RemoveDistributionGroup.Description;
            _RemoveDistributionGroup.Perform += new EventHandler(_RemoveDistributionGroup_Perform);

            _AddToFavorite.Image = Resource.ImageAddToFavorite;
            _AddToFavorite.ImageTransparentColor = Color.Magenta;
            _AddToFavorite.Name = "CommandAddUserToFavorite";
            _AddToFavorite.Description = Resource.MSG_ADD_USER_TO_FAVORITES;
            _AddToFavorite.Text = _AddToFavorite.Description;
            _AddToFavorite.Perform += new EventHandler(_AddToFavorite_Perform);

            _RemoveFromFavorite.Image = Resource.ImageDeleteInFavorite;
            _RemoveFromFavorite.ImageTransparentColor = Color.Magenta;
            _RemoveFromFavorite.Name = "CommandRemoveFromFavorite";
            _RemoveFromFavorite.Description = Resource.MSG_REMOVE_FROM_FAVORITES;
            _RemoveFromFavorite.Text = _RemoveFromFavorite.Description;
            _RemoveFromFavorite.Perform += new EventHandler(_RemoveFromFavorite_Perform);

            _OpenGroup.Image = Resource.ImageViewGroup;
            _OpenGroup.ImageTransparentColor = Color.Magenta;
            _OpenGroup.Name = "CommandOpenGroup";
            _OpenGroup.Description = Resource.MSG_OPEN_GROUP;
            _OpenGroup.Text = _OpenGroup.Description;
            _OpenGroup.Perform += new EventHandler(_OpenGroup_Perform);

            ToolStripMenuItem menuAddUser = _AddToFavorite.CreateToolStripMenuItem();
            menuAddUser.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _ContextMenu.Items.Add(menuAddUser);

            ToolStripMenuItem menuRemoveFromFavorite = _RemoveFromFavorite.CreateToolStripMenuItem();
            menuRemoveFromFavorite.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _ContextMenu.Items.Add(menuRemoveFromFavorite);

            _OpenUserMenuItem.Image = Resource.openfolderHS1;
            _OpenUserMenuItem.ImageTransparentColor = Color.Magenta;
            _OpenUserMenuItem.Name = "CommandOpenUser";
            _OpenUserMenuItem.Description = Resource.OpenUserMenuItem;
            _OpenUserMenuItem.Text = _OpenUserMenuItem.Description;
            _OpenUserMenuItem.Perform += new EventHandler(_OpenUserMenuItem_Click);

            // This item keeps its default display style, unlike the other menu items.
            ToolStripMenuItem menuOpenFolder = _OpenUserMenuItem.CreateToolStripMenuItem();
            _ContextMenu.Items.Add(menuOpenFolder);

            ToolStripMenuItem menuOpenGroup = _OpenGroup.CreateToolStripMenuItem();
            menuOpenGroup.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _ContextMenu.Items.Add(menuOpenGroup);

            // Add-group goes on the tree menu because it targets the selected tree node;
            // remove-group goes on the list menu because it acts on the clicked list item.
            ToolStripMenuItem menuAddGroup = (ToolStripMenuItem)_AddNewDistributionGroup.CreateToolStripMenuItem();
            menuAddGroup.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _ContextMenuTree.Items.Add(menuAddGroup);

            ToolStripMenuItem menuRemoveGroup = (ToolStripMenuItem)_RemoveDistributionGroup.CreateToolStripMenuItem();
            menuRemoveGroup.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _ContextMenu.Items.Add(menuRemoveGroup);

            // Only the list gets a permanent ContextMenuStrip; the tree menu is shown manually so
            // it can be limited to one node type.
            _ContainerListView.ContextMenuStrip = _ContextMenu;
            _AddToFavorite.Enabled = false;
            _RemoveFromFavorite.Enabled = false;

            _Settings.SettingsKey = this.GetType().FullName;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IJalmeZoSession Session { get; set; }

        /// <summary>
        /// The info panel holding the executors label is visible only in multi-select mode.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MultiSelect
        {
            get
            {
                return _ContainerListView.MultiSelect;
            }
            set
            {
                _ContainerListView.MultiSelect = value;
                _InfoPanel.Visible = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DisableContextMenuForTree { get; set; }

        /// <summary>
        /// Passed unchanged to every department lookup, user search and list fill made by this
        /// control.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OID RestrictUserGroup { get; set; }

        /// <summary>
        /// Passed to the list view on each fill.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DepartamentSelect { get; set; }

        /// <summary>
        /// Returns the list selection minus contacts that have chosen addresses, since those are
        /// reported through SelectedAddresses. Example: a list selection of A, B and C with B in
        /// _ContactToAddressHolder yields A and C. A null or empty selection is returned as it is.
        /// The setter goes straight to the list view and does not touch the address map.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OID[] SelectedItems
        {
            get
            {
                OID[] oids = _ContainerListView.SelectedItems;
                if ((oids != null) && (oids.Length > 0))
                {
                    List<OID> source = new List<OID>(oids.Length);
                    for (int i = 0; i < oids.Length; i++)
                    {
                        OID currentOID = oids[i];
                        if (!_ContactToAddressHolder.ContainsKey(currentOID))
                        {
                            source.Add(currentOID);
                        }
                    }

                    oids = source.ToArray();
                }
                return oids;
            }
            set
            {
                _ContainerListView.SelectedItems = value;
            }
        }

        /// <summary>
        /// Delegated entirely to the list view.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OID[] HiddenUsers
        {
            get
            {
                return _ContainerListView.HiddenUsers;
            }
            set
            {
                _ContainerListView.HiddenUsers = value;
            }
        }

        /// <summary>
        /// These display flags are read only by Refresh2, so a change shows up on the next refresh.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowAddressBooks { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowRoutingAddressBooks { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowExtendedExecutorSelection { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDepartmentHeadSelection { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DistributionListsVisiblity { get; set; }

        public ContainerListView2 ContainerListView
        {
            get
            {
                return _ContainerListView;
            }
        }

        /// <summary>
        /// The NodeData stored in the selected node's Tag, or null when no node is selected.
        /// </summary>
        public NodeData SelectedTreeItem
        {
            get
            {
                TreeNode tn = _TreeView.SelectedNode;
                if (tn == null)
                {
                    return null;
                }
                else
                {
                    return (NodeData)tn.Tag;
                }
            }
        }

        /// <summary>
        /// The getter flattens every holder's addresses into one array, de-duplicated by address
        /// text ignoring case under the current culture, with a later duplicate replacing the
        /// earlier one. The setter replaces the whole map: each description becomes a holder of its
        /// own keyed by ObjectOID, so two descriptions with the same ObjectOID leave only the
        /// second. Null or empty input just clears the map.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AddressDescription2[] SelectedAddresses
        {
            get
            {
                Dictionary<string, AddressDescription2> selected = new Dictionary<string, AddressDescription2>(StringComparer.CurrentCultureIgnoreCase);
                foreach (KeyValuePair<OID, ContactAddressHolder> item in _ContactToAddressHolder)
                {
                    ContactAddressHolder holder = item.Value;
                    for (int i = 0; i < holder.Addresses.Length; i++)
                    {
                        AddressDescription2 ad = holder.Addresses[i];
                        selected[ad.Address] = ad;
                    }
                }

                return Sets.GetValueArray(selected);
            }
            set
            {
                _ContactToAddressHolder.Clear();
                if ((value != null) && (value.Length > 0))
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        AddressDescription2 ad = value[i];
                        _ContactToAddressHolder[ad.ObjectOID] = new ContactAddressHolder(ad.ObjectOID, new AddressDescription2[] { ad });
                    }
                }
            }
        }

        /// <summary>
        /// Stores the chosen addresses for a contact, replacing any earlier choice for the same id.
        /// </summary>
        void _AddAddressDescriptions(OID contactID, AddressDescription2[] addresses)
        {
            ContactAddressHolder cha = new ContactAddressHolder(contactID, addresses);
            _ContactToAddressHolder[contactID] = cha;
        }

        #region IPersistComponentSettings Members

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SaveSettings { get; set; }

        /// <summary>
        /// Forwards to _Settings; because _InitMenu sets the key to the type's full name, assign a
        /// custom key after the first Refresh2.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SettingsKey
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

        /// <summary>
        /// SelectionChanged is raised after tree selection, list selection or check changes, each
        /// time after the executors label has been refreshed.
        /// </summary>
        public event EventHandler SelectionChanged;
        public event EventHandler ItemDoubleClicked;

        /// <summary>
        /// Restores tree state written by SaveComponentSettings; it looks nodes up in the current
        /// tree, so call it after Refresh2. It runs once: the done flag is set in finally, so a
        /// failed restore is not retried.
        /// </summary>
        public void LoadComponentSettings()
        {
            if (_LoadComponentSettingsDone)
            {
                return;
            }

            SettingsHelper.NodeLocationHelper nodeLocationHelper = new SettingsHelper.NodeLocationHelper();

            // Timeout-driven searches are switched off for the whole restore and switched back on
            // in finally, even if reloading throws.
            _SearchControl.DisableSearchByTimeout = true;
            try
            {
                _Settings.Reload();

                StringCollection expandedNodes = _Settings.DepartmentExpandedNodes;
                if (expandedNodes != null)
                {
                    // Expand raises BeforeExpand, which loads real children through _ProcessNode,
                    // so a saved path below an expanded node can be found by a later entry.
                    for (int i = 0; i < expandedNodes.Count; i++)
                    {
                        TreeNode tn;
                        if (nodeLocationHelper.FindNode(_TreeView.Nodes, expandedNodes[i], out tn))
                        {
                            tn.Expand();
                        }
                    }
                }

                string selectedNodeBranch = _Settings.DepartmentSelectedNode;
                TreeNode selectedNode;
                if (!string.IsNullOrEmpty(selectedNodeBranch))
                {
                    if (nodeLocationHelper.FindNode(_TreeView.Nodes, selectedNodeBranch, out selectedNode))
                    {
                        selectedNode.EnsureVisible();
                        // Assigning SelectedNode raises AfterSelect, which fills the list for the
                        // restored node.
                        _TreeView.SelectedNode = selectedNode;
                    }
                }

                // The search control restores its own attribute only when a name was saved; an
                // empty name means none was selected.
                if (!string.IsNullOrEmpty(_Settings.SearchSelectedAttribuite))
                {
                    _SearchControl.LoadComponentSettings();
                }
            }
            finally
            {
                _SearchControl.DisableSearchByTimeout = false;
                _LoadComponentSettingsDone = true;
            }
        }

        /// <summary>
        /// Resets stored values only; the current tree is left as it is.
        /// </summary>
        public void ResetComponentSettings()
        {
            _Settings.Reset();
        }

        /// <summary>
        /// Records every expanded node as a location string, the selected node's location and the
        /// name of the chosen search attribute, then persists them. No attribute is stored as an
        /// empty string, which LoadComponentSettings treats as nothing to restore.
        /// </summary>
        public void SaveComponentSettings()
        {
            SettingsHelper.NodeLocationHelper nodeLocationHelper = new SettingsHelper.NodeLocationHelper();

            StringCollection expandedNodes = new StringCollection();
            nodeLocationHelper.BuildExpandedLocationStrings(
                node: null,
                nodesCollection: _TreeView.Nodes,
                strCol: ref expandedNodes);

            StringBuilder selectedNodeLocation = new StringBuilder();
            nodeLocationHelper.BuildNodeLocationString(
                node: _TreeView.SelectedNode,
                strBuilder: ref selectedNodeLocation);

            _Settings.DepartmentExpandedNodes = expandedNodes;
            _Settings.DepartmentSelectedNode = selectedNodeLocation.ToString();

            IAttributeDescriptionHolder ah = _SearchControl.SelectedAttribute;
            _Settings.SearchSelectedAttribuite = ah == null ? string.Empty : ah.Name;

            _Settings.Save();
        }
        #endregion

        #region ISearchControlSite Members

        /// <summary>
        /// Searchable user attributes offered by the search control; filled in _Init from the
        /// column definitions.
        /// </summary>
        public Data.IAttributeDescriptionHolder[] Attributes { get; private set; }

        /// <summary>
        /// No per-attribute restrictions are supplied to the search control.
        /// </summary>
        public Dictionary<DS.TPropertyTag, DS.TableRestriction> AttributesRestricts
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Builds no all-fields restriction; user searches are run by _DoSearch through the
        /// department manager.
        /// </summary>
        public DS.TableRestriction? BuildSearchAllFieldsRestrict(string[] values)
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Routes the standard Control.Refresh to the full rebuild, so any Refresh call reloads the
        /// tree and loses its expanded state.
        /// </summary>
        public override void Refresh()
        {
            Refresh2();
        }

        /// <summary>
        /// Builds the session-bound helpers once. Order matters: _DepartmentCache must exist before
        /// _ObjectDataLoader, _FavoritesManager and _AddressBooksTree, which take it or its
        /// manager, and _InitMenu runs last. The search control is pointed at this site before
        /// Attributes are filled.
        /// </summary>
        void _Init()
        {
            if (_InitDone)
            {
                return;
            }

            _TreeView.ImageList = Category.IconManager.ImageList;

            _UserDepartment = new UserAndDepartment(Session);

            _DepartmentCache = new DepartmentCache(Session);
            _NodeIconsManager = new NodeIconsManager(Session);
            _NodeNamesManager = new NodeNamesManager(Session);
            _ColumnNames = new ColumnNames(Session);
            _ObjectDataLoader = new ObjectDataLoader(_DepartmentCache);

            _SearchControl.SearchControlSite = this;

            SearchControlCustomizer search_customizer = new SearchControlCustomizer(_SearchControl);
            search_customizer.SetImagesAndShrinkButtons(Resource.ImageFind, Resource.Image_ClearSearch);

            Attributes = _ColumnNames.GetUserAttributes(Columns.ColumnNames.SEARCH_CONTROL_ATTRIBS);

            _NamesCache = new NamesCache();
            _DistributionGroupManager = new DistributionGroupManager(Session);
            _FavoritesManager = new FavoritesManager(_DepartmentCache.UsersAndDepartmentsManager);
            // IsUserInGroups is asked about a single group, so element 0 holds the answer.
            _UserInDistribListOperatorsGroup = Session.IsUserInGroups(new OID[] { DistributionGroup.USER_GROUP_DISTRIBUTION_LIST_OPERATORS })[0];
            _AddressBooksTree = new AddressBooksTree(
                session: Session,
                usersAndDepartmentsManager: _DepartmentCache.UsersAndDepartmentsManager,
                tree: _TreeView,
                nodeNamesManager: _NodeNamesManager,
                nodeIconsManager: _NodeIconsManager,
                dummyNode: _DUMMY_NODE);
            _ContactAddressResolver2 = new ContactAddressResolver2();

            _InitMenu();
            _InitDone = true;
            _SkipNodesProcessing = false;
        }

        /// <summary>
        /// Adds one department node with its id in the Tag. Subdepartments are not added now; one
        /// dummy child marks the node as expandable and _ProcessNode replaces it on expansion. A
        /// department with no subdepartments gets no dummy, so no expand glyph.
        /// </summary>
        void _AddDepartmentNode(TreeNodeCollection parentNodes, DeparmentInfo depInfo)
        {
            TreeNode tn = new TreeNode(depInfo.Name)
                {
                    ImageIndex = _DepartmentCache.IconIndexDepartment,
                    SelectedImageIndex = _DepartmentCache.IconIndexDepartment,
                };

            NodeData data = new NodeData(NodeType.Department, depInfo.DeparmentOID);

            if ((depInfo.Departments != null) &&
                (depInfo.Departments.Length > 0))
            {
                //set has childs
                data.HasChildren = true;

                TreeNode tnd = new TreeNode(_DUMMY_NODE);
                tn.Nodes.Add(tnd);
            }

            tn.Tag = data;
            parentNodes.Add(tn);
        }

        /// <summary>
        /// Same lazy scheme as _AddDepartmentNode, for contact folders. A category with no known
        /// icon, reported as index -1, throws instead of adding a node without an image.
        /// </summary>
        void _AddContactFolderNode(TreeNodeCollection parentNodes, ContactFolder folder)
        {
            int iconIndex = _NodeIconsManager.GetIconIndex(folder.CategoryID);
            if (iconIndex == -1)
            {
                throw new ApplicationException(
                    "Unknown category: " + folder.CategoryID.ToStringRepresentation() +
                    " object: " + folder.ID.ToStringRepresentation());
            }

            TreeNode tn = new TreeNode(folder.Name)
            {
                ImageIndex = iconIndex,
                SelectedImageIndex = iconIndex,
            };

            NodeData data = new NodeData(NodeType.ContactFolder, folder.ID);

            ContactFolder[] subFolders = folder.SubFolders;
            if ((subFolders != null) &&
                (subFolders.Length > 0))
            {
                //set has childs
                data.HasChildren = true;

                TreeNode tnd = new TreeNode(_DUMMY_NODE);
                tn.Nodes.Add(tnd);
            }

            tn.Tag = data;
            parentNodes.Add(tn);
        }

        /// <summary>
        /// Rebuilds all root nodes in a fixed order: find results, favorites, own department, the
        /// departments dictionary, then the optional address books, routing dictionary, special
        /// executors and department heads nodes. Clearing the tree drops all expanded state, so
        /// LoadComponentSettings has to run afterwards to restore it.
        /// </summary>
        public void Refresh2()
        {
            _Init();

            _TreeView.Nodes.Clear();

            //add find results node
            _FindResultsNode = new TreeNode(Resource.MSG_FIND_RESULTS);
            _FindResultsNode.ImageIndex = _NodeIconsManager.IconIndexDepartmentsDictionaryCategoryContainer;
            _FindResultsNode.SelectedImageIndex = _FindResultsNode.ImageIndex;
            _FindResultsNode.Tag = new NodeData(NodeType.SearchResults, Converters.OID.Unspecified);
            // Inserted at index 0 so the find-results node stays first.
            _TreeView.Nodes.Insert(0, _FindResultsNode);

            IUserAndDepartment uad = _UserDepartment;

            //add favorites node
            if (uad.DisplayFavorites)
            {
                // favorites
                int favoritesIconIndex = _NodeIconsManager.GetIconIndex(Favorites.Schema.FAVORITES_ITEM_CATEGORY_ID);

                // Favorites node, titled with the user's name and carrying the user id; it has no
                // dummy child, so it never expands.
                TreeNode tn = new TreeNode(string.Format(Resource.FavoritesText, uad.UserName));
                NodeData data = new NodeData(NodeType.Favorites, uad.UserID);
                tn.Tag = data;

                tn.ImageIndex = favoritesIconIndex;
                tn.SelectedImageIndex = favoritesIconIndex;

                _TreeView.Nodes.Add(tn);

                // Selecting it raises AfterSelect, which fills the list with the favorites right
                // away.
                _TreeView.SelectedNode = tn;
            }
            else if ((_TreeView.Nodes != null) &&
                     (_TreeView.Nodes.Count > 0) &&
                     (_TreeView.SelectedNode == null))
            {
                // Without favorites the find-results node is the only root at this point, so it
                // becomes the selection when nothing is selected.
                _TreeView.SelectedNode = _TreeView.Nodes[0];
            }

            //add own department
            if (!uad.DepartmentID.IsEmptyOrUnspecified())
            {
                // The user's own department becomes a root; skipped when the department id is
                // empty or unspecified.
                DeparmentInfo di = _DepartmentCache.UsersAndDepartmentsManager.GetDepartment(
                    departmentID: uad.DepartmentID,
                    restrictUserGroup: RestrictUserGroup);

                _AddDepartmentNode(_TreeView.Nodes, di);
            }

            //add departments dictionary
            int iconIndex = _NodeIconsManager.GetIconIndex(DepartmentDictionary.Category.OID);

            TreeNode tnDepartmentDictionary = new TreeNode(_NodeNamesManager.DepartmentDictionaryName)
            {
                ImageIndex = iconIndex,
                SelectedImageIndex = iconIndex,
            };

            NodeData dataDepartmentDictionary = new NodeData(NodeType.DepartmentDictionary, DepartmentDictionary.Folder.OID);
            tnDepartmentDictionary.Tag = dataDepartmentDictionary;

            // The departments dictionary gets a dummy child unconditionally, so it shows as
            // expandable and loads the top departments on its first expand.
            TreeNode tnd2 = new TreeNode(_DUMMY_NODE);
            tnDepartmentDictionary.Nodes.Add(tnd2);

            _TreeView.Nodes.Add(tnDepartmentDictionary);

            if (ShowAddressBooks)
            {
                // Address book nodes are added by AddressBooksTree, which received the tree and
                // dummy text in _Init.
                _AddressBooksTree.AddAddressBooksToTree();
            }

            if (ShowRoutingAddressBooks)
            {
                int iconIndexRoutingDictionary = _NodeIconsManager.GetIconIndex(DistributionGroup.DISTRIBUTION_GROUPS_DICTIONARY_CATEGORY_ID);
                // The routing dictionary node is added only when its category has an icon; a
                // missing icon skips the node instead of throwing.
                if (iconIndexRoutingDictionary >= 0)
                {
                    TreeNode tnRoutingDictionary = new TreeNode(_NodeNamesManager.DistributionGroupEDMSDictionaryName)
                    {
                        ImageIndex = iconIndexRoutingDictionary,
                        SelectedImageIndex = iconIndexRoutingDictionary,
                    };
                    NodeData dataRoutingDistributionGroupDictionary = new NodeData(NodeType.DistributionGroupEDMSDictionary, DistributionGroup.DISTRIBUTION_GROUPS_DICTIONARY_ID);
                    tnRoutingDictionary.Tag = dataRoutingDistributionGroupDictionary;

                    _TreeView.Nodes.Add(tnRoutingDictionary);
                }
            }

            // Special executors and department heads nodes get no dummy child, so they do not
            // expand; selecting them fills the list.
            if (this.AllowExtendedExecutorSelection)
            {
                int specialExecutorsIconIndex = _NodeIconsManager.GetIconIndex(SpecialExecutors.Category.ID);

                TreeNode tnSpecialExecutorsDictionary = new TreeNode(_NodeNamesManager.SpecialExecutorsDictionaryName)
                {
                    ImageIndex = specialExecutorsIconIndex,
                    SelectedImageIndex = specialExecutorsIconIndex,
                };

                NodeData dataSpecialExecutorsDictionary = new NodeData(NodeType.SpecialExecutorsDictionary, SpecialExecutors.DictionaryID);
                tnSpecialExecutorsDictionary.Tag = dataSpecialExecutorsDictionary;

                _TreeView.Nodes.Add(tnSpecialExecutorsDictionary);
            }

            if (this.AllowDepartmentHeadSelection)
            {
                int departmentHeadsIconIndex = _NodeIconsManager.GetIconIndex(DepartmentHeadsDictionary.Category.ID);

                TreeNode tnDepartmentHeadsDictionary = new TreeNode(_NodeNamesManager.DepartmentHeadsDictionaryName)
                {
                    ImageIndex = departmentHeadsIconIndex,
                    SelectedImageIndex = departmentHeadsIconIndex,
                };

                NodeData dataDepartmentHeadsDictionary = new NodeData(NodeType.DepartmentHeadsDictionary, DepartmentHeadsDictionary.DictionaryID);
                tnDepartmentHeadsDictionary.Tag = dataDepartmentHeadsDictionary;

                _TreeView.Nodes.Add(tnDepartmentHeadsDictionary);
            }

            // In multi-select mode the label is refreshed so it matches the selection after the
            // rebuild.
            if (MultiSelect)
            {
                _RefeshExecutorsLabel();
            }
        }

        /// <summary>
        /// Fills the list for the chosen node and notifies listeners; skipped during the
        /// programmatic selection made by _DoSearch.
        /// </summary>
        void _TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if ((e.Node == null) ||
                _SkipNodesProcessing)
            {
                return;
            }

            NodeData data = (NodeData)e.Node.Tag;
            _FillUserList(data);
            _RaiseSelectionChangedEvent();
        }


        /// <summary>
        /// Children are reloaded on every expansion, not only the first, so each expand fetches
        /// fresh data from the department manager.
        /// </summary>
        void _TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            _ProcessNode(e.Node);
        }

        /// <summary>
        /// Shows the tree menu only for a right click on the routing dictionary node, only when
        /// tree menus are enabled and only for distribution list operators. The clicked node is
        /// selected first because the add-group action reads SelectedTreeItem for its target.
        /// </summary>
        void _TreeView_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode tn = _TreeView.GetNodeAt(e.X, e.Y);

            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            if (tn == null)
            {
                return;
            }

            if (DisableContextMenuForTree)
            {
                return;
            }

            if (((NodeData)tn.Tag).DataType == NodeType.DistributionGroupEDMSDictionary)
            {
                if (_UserInDistribListOperatorsGroup == false)
                {
                    return;
                }
                _TreeView.SelectedNode = tn;
                _AddNewDistributionGroup.Visible = true;
                _AddNewDistributionGroup.Enabled = true;
                _ContextMenuTree.Show(_TreeView, e.Location);
                return;
            }
        }

        /// <summary>
        /// Replaces a node's children with fresh data under a wait cursor, between BeginUpdate and
        /// EndUpdate so the tree repaints once. Departments and the departments dictionary list
        /// subdepartments; contact folders list subfolders; any other node type ends up with no
        /// children. A null lookup throws ApplicationException, and the node stays empty because
        /// its children were cleared first.
        /// </summary>
        void _ProcessNode(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            using (new SystemWaitCursor())
            {
                _TreeView.BeginUpdate();
                try
                {
                    //clear all subnodes
                    node.Nodes.Clear();

                    NodeData data = (NodeData)node.Tag;
                    if (data == null)
                    {
                        return;
                    }

                    if (data.DataType == NodeType.Department)
                    {
                        OID depOID = data.ID;
                        DeparmentInfo info = _DepartmentCache.UsersAndDepartmentsManager.GetDepartment(
                            departmentID: depOID,
                            restrictUserGroup: RestrictUserGroup);

                        if (info == null)
                        {
                            throw new ApplicationException("GetDepartment depID: " + depOID.ToStringRepresentation() + " info == null");
                        }

                        if ((info.Departments != null) &&
                            (info.Departments.Length > 0))
                        {
                            foreach (DeparmentInfo outElement in info.Departments)
                            {
                                _AddDepartmentNode(node.Nodes, outElement);
                            }
                        }
                    }
                    else if (data.DataType == NodeType.DepartmentDictionary)
                    {
                        // The dictionary node's children are the subdepartments of the dictionary
                        // root folder.
                        DeparmentInfo rootInfo = _DepartmentCache.UsersAndDepartmentsManager.GetDepartment(
                            departmentID: DepartmentDictionary.Folder.OID,
                            restrictUserGroup: RestrictUserGroup);

                        if (rootInfo == null)
                        {
                            throw new ApplicationException("rootInfo == null");
                        }

                        DeparmentInfo[] outElements = rootInfo.Departments;
                        if ((outElements != null) &&
                            (outElements.Length > 0))
                        {
                            foreach (DeparmentInfo outElement in outElements)
                            {
                                _AddDepartmentNode(node.Nodes, outElement);
                            }
                        }
                    }
                    else if (data.DataType == NodeType.ContactFolder)
                    {
                        ContactFolder contactFolder = _DepartmentCache.UsersAndDepartmentsManager.GetContactFolder(data.ID);
                        if (contactFolder == null)
                        {
                            throw new ApplicationException("GetContactFolder: data.ID " + data.ID.ToStringRepresentation() +
                                " contactFolder == null");
                        }

                        ContactFolder[] subFolders = contactFolder.SubFolders;
                        if ((subFolders != null) &&
                            (subFolders.Length > 0))
                        {
                            foreach (ContactFolder subFolder in subFolders)
                            {
                                _AddContactFolderNode(node.Nodes, subFolder);
                            }
                        }
                    }
                }
                finally
                {
                    _TreeView.EndUpdate();
                }
            }
        }

        /// <summary>
        /// The label is refreshed before listeners run, so it already matches the selection they
        /// are told about.
        /// </summary>
        void _RaiseSelectionChangedEvent()
        {
            _RefeshExecutorsLabel();
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Shows the names of the selected items joined with "; ", for example names X and Y give
        /// "X; Y". The label is cleared first, so an empty selection leaves it blank. _NamesCache
        /// is filled from the server only when it is empty; ids for which GetName returns null are
        /// left out, and if none resolves the label stays blank.
        /// </summary>
        void _RefeshExecutorsLabel()
        {
            _ExecutorsLabel.Text = string.Empty;

            OID[] oids = SelectedItems;
            if ((oids == null) ||
                (oids.Length == 0))
            {
                return;
            }

            if (_NamesCache.Count == 0)
            {
                _NamesCache.Add(
                    ids: oids,
                    session: Session);
            }

            List<string> names = new List<string>();
            foreach (OID oid in oids)
            {
                string name = _NamesCache.GetName(oid);
                if (name != null)
                {
                    names.Add(name);
                }
            }

            if (names.Count == 0)
            {
                return;
            }

            string labelText = string.Join("; ", names.ToArray());
            _ExecutorsLabel.Text = labelText;
        }

        /// <summary>
        /// Loads the list for a tree node, with columns chosen by the node type and data read
        /// through the shared _ObjectDataLoader.
        /// </summary>
        void _FillUserList(NodeData data)
        {
            ColumnData[] displayNames = _ColumnNames.GetDisplayNames(data.DataType);
            _ContainerListView.Refresh2(
                Session,
                data,
                _ObjectDataLoader,
                displayNames,
                _NamesCache,
                DepartamentSelect,
                RestrictUserGroup);
        }


        /// <summary>
        /// Every search trigger, a clear request included, runs the same search with whatever the
        /// search line currently holds.
        /// </summary>
        void _SearchControl_OnSearchRequested(object sender, EventArgs e)
        {
            _DoSearch();
        }

        void _SearchControl_OnSearchRequestedByTimeout(object sender, EventArgs e)
        {
            _DoSearch();
        }

        void _SearchControl_OnClearRequested(object sender, EventArgs e)
        {
            _DoSearch();
        }

        /// <summary>
        /// Formatted value of the first edit control of the selected search line, or an empty
        /// string when the line has no edit controls.
        /// </summary>
        string _GetSearchText()
        {
            string value = string.Empty;
            ISearchLine sl = _SearchControl.SelectedSearchLine;

            if ((sl.EditControls != null) &&
                (sl.EditControls.Length > 0))
            {
                value = sl.EditControls[0].FormattedValue;
            }
            return value;
        }

        /// <summary>
        /// The first edit control's value when it is an OID, otherwise Converters.OID.Unspecified.
        /// </summary>
        OID _GetSearchOID()
        {
            OID oid = Converters.OID.Unspecified;
            ISearchLine sl = _SearchControl.SelectedSearchLine;

            if ((sl.EditControls != null) &&
                (sl.EditControls.Length > 0) &&
                (sl.EditControls[0].Value is OID))
            {
                oid = (OID)sl.EditControls[0].Value;
            }

            return oid;
        }

        /// <summary>
        /// Moves the tree selection to the find-results node without the normal fill, works out
        /// which field to search from the selected attribute, asks the department manager for
        /// matching users and shows them through a one-off loader.
        /// </summary>
        void _DoSearch()
        {
            // The skip flag is reset in finally, so a failed selection change does not leave later
            // tree selections ignored.
            _SkipNodesProcessing = true;
            try
            {
                if (_TreeView.SelectedNode != _FindResultsNode)
                {
                    _TreeView.SelectedNode = _FindResultsNode;
                }
            }
            finally
            {
                _SkipNodesProcessing = false;
            }

            string value = string.Empty;
            OID oidValue = Converters.OID.Unspecified;

            // Field value 0 is kept when no attribute is selected, in which case the text is still
            // read, or when the attribute matches none of the four tags, in which case text stays
            // empty and the OID unspecified.
            SearchFields sf = 0;
            IAttributeDescriptionHolder ah = _SearchControl.SelectedSearchLine.Attribute;
            if (ah == null)
            {
                value = _GetSearchText();
            }
            else
            {
                DS.TPropertyTag tag = ah.Tag;

                // Name and description search by text; position and department search by the OID
                // held in the edit control.
                if (PropertyTags.DisplayName.IsEquals(tag))
                {
                    sf = SearchFields.ByName;
                    value = _GetSearchText();
                }
                if (ObjectWithDescription.Attributes.Description.Tag.IsEquals(tag))
                {
                    sf = SearchFields.ByDescription;
                    value = _GetSearchText();
                }
                if (Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag.IsEquals(tag))
                {
                    sf = SearchFields.ByPosition;
                    oidValue = _GetSearchOID();
                }
                if (Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Department.Tag.IsEquals(tag))
                {
                    sf = SearchFields.ByDepartment;
                    oidValue = _GetSearchOID();
                }
            }

            //search in users
            UserInfo[] users = _DepartmentCache.UsersAndDepartmentsManager.SearchUsers(
                searchFields: sf,
                searchText: value,
                valueOID: oidValue,
                restrictUserGroup: RestrictUserGroup);

            //fill list view with results

            ColumnData[] displayNames = _ColumnNames.GetDisplayNames(NodeType.SearchResults);

            // A new SearchResults NodeData and a loader over the found users stand in for the
            // shared loader for this fill only.
            NodeData data = new NodeData(NodeType.SearchResults, Converters.OID.Unspecified);
            ObjectDataLoaderSearchResult objectLoader = new ObjectDataLoaderSearchResult(users);

            _ContainerListView.Refresh2(
                Session,
                data,
                objectLoader,
                displayNames,
                _NamesCache,
                DepartamentSelect,
                RestrictUserGroup);
        }

        /// <summary>
        /// Forwarded with the list's own event arguments.
        /// </summary>
        void _ContainerListView_OnItemDoubleClicked(object sender, EventArgs e)
        {
            if (ItemDoubleClicked != null)
            {
                ItemDoubleClicked(this, e);
            }
        }


        /// <summary>
        /// Menu state is worked out right before the list menu opens, for the item it opens on.
        /// </summary>
        void _ContainerListView_OnBeforeContextMenuShow(ObjectData data)
        {
            _CheckActions(data);
        }


        void _ContainerListView_OnBeforeItemSelect(ObjectData data)
        {
            _RaiseSelectionChangedEvent();
        }

        /// <summary>
        /// Checking a contact opens the address chooser: a confirmed choice stores its addresses,
        /// while a cancelled one removes any entry and unchecks the item so list and map agree.
        /// Unchecking removes the entry. Items without a Contact only raise SelectionChanged, which
        /// every path ends with.
        /// </summary>
        void _ContainerListView_OnItemChecked(ObjectData data, bool check)
        {
            if (data.Contact != null)
            {
                if (check)
                {
                    bool needUncheck = false;

                    AddressDescription2[] ads;
                    if (_ContactAddressResolver2.ChooseAddress(
                        parent: this,
                        contact: data.Contact,
                        addrDescr: out ads))
                    {
                        _AddAddressDescriptions(data.ID, ads);
                    }
                    else
                    {
                        needUncheck = true;
                    }

                    if (needUncheck)
                    {
                        _ContactToAddressHolder.Remove(data.ID);
                        _ContainerListView.UncheckItem(data.ID);
                    }
                }
                else
                {
                    _ContactToAddressHolder.Remove(data.ID);
                }
            }

            _RaiseSelectionChangedEvent();
        }

        /// <summary>
        /// Sets visibility and enablement of every list menu action for the clicked item and
        /// remembers it in _SelectedObject. Distribution lists show only Open group, plus add and
        /// remove group for operators, or for other users when the tree node's id equals the
        /// session's ActAsUserOID. Other items show Open user, with favorites actions decided by
        /// the Favorites node and favorites membership, and group editing hidden.
        /// </summary>
        void _CheckActions(ObjectData selectedObject)
        {
            _SelectedObject = selectedObject;

            NodeData nodeData = (NodeData)_TreeView.SelectedNode.Tag;

            if (selectedObject.CategoryID.IsEquals(DistributionGroup.DISTRIBUTION_LIST_EDMS_CATEGORY_ID))
            {
                if (_UserInDistribListOperatorsGroup == false)
                {
                    bool selectedNodeIsDistributionList = false;
                    if (nodeData != null)
                    {
                        selectedNodeIsDistributionList = Converters.OID.Equals(nodeData.ID, this.Session.ActAsUserOID);
                    }

                    _AddToFavorite.Enabled = false;
                    _AddToFavorite.Visible = false;
                    _RemoveFromFavorite.Enabled = false;
                    _RemoveFromFavorite.Visible = false;
                    _OpenUserMenuItem.Enabled = false;
                    _OpenUserMenuItem.Visible = false;
                    _OpenGroup.Enabled = true;
                    _OpenGroup.Visible = true;

                    _UpdateDistributionGroupContextMenuState(selectedNodeIsDistributionList);

                    return;
                }

                _AddToFavorite.Enabled = false;
                _AddToFavorite.Visible = false;
                _RemoveFromFavorite.Enabled = false;
                _RemoveFromFavorite.Visible = false;
                _OpenUserMenuItem.Enabled = false;
                _OpenUserMenuItem.Visible = false;
                _OpenGroup.Enabled = true;
                _OpenGroup.Visible = true;

                _UpdateDistributionGroupContextMenuState(true);
                return;
            }
            _OpenUserMenuItem.Enabled = true;
            _OpenUserMenuItem.Visible = true;
            _OpenGroup.Enabled = false;
            _OpenGroup.Visible = false;
            _AddToFavorite.Visible = true;
            _RemoveFromFavorite.Visible = true;


            _UpdateDistributionGroupContextMenuState(false);

            // In the Favorites node only removal is enabled, without asking the favorites manager.
            if (nodeData.DataType == NodeType.Favorites)
            {
                _AddToFavorite.Enabled = false;
                _RemoveFromFavorite.Enabled = true;

                _UpdateDistributionGroupContextMenuState(false);

                return;
            }

            // Without a favorites container both favorites actions are hidden.
            if (_FavoritesManager.HasFavoritesContainer)
            {
                if (_FavoritesManager.Contains(selectedObject.ID))
                {
                    _AddToFavorite.Enabled = false;
                    _RemoveFromFavorite.Enabled = true;

                    _UpdateDistributionGroupContextMenuState(false);
                }
                else
                {
                    _AddToFavorite.Enabled = true;
                    _RemoveFromFavorite.Enabled = false;

                    _UpdateDistributionGroupContextMenuState(false);
                }
            }
            else
            {
                _AddToFavorite.Visible = false;
                _RemoveFromFavorite.Visible = false;

                _UpdateDistributionGroupContextMenuState(false);
            }
        }

        /// <summary>
        /// Adds a group under the selected tree node's id and reloads the list only when the
        /// manager reports success; exceptions are shown to the user instead of propagating.
        /// </summary>
        private void _AddNewDistributionGroup_Perform(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectedTreeItem == null)
                {
                    return;
                }
                if (_DistributionGroupManager.AddNewDistributionGroup(this.SelectedTreeItem.ID))
                {
                    this._FillUserList(SelectedTreeItem);
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resource.AddNewObjectToGroupText);
            }
        }

        private void _RemoveDistributionGroup_Perform(object sender, EventArgs e)
        {
            try
            {
                _RemoveFromDistributionGroup();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resource.RemoveDistributionGroupText);
            }
        }

        /// <summary>
        /// Removes the clicked distribution list from the group shown by the selected tree node. It
        /// does nothing unless the clicked item is a distribution list and a node is selected, and
        /// the list reloads only on success.
        /// </summary>
        private void _RemoveFromDistributionGroup()
        {
            if (_SelectedObject == null)
            {
                return;
            }

            if (!OIDExtensions.IsEquals(_SelectedObject.CategoryID, DistributionGroup.DISTRIBUTION_LIST_EDMS_CATEGORY_ID))
            {
                return;
            }

            NodeData nodeData = SelectedTreeItem;
            if (nodeData == null)
            {
                return;
            }
            OID groupID = nodeData.ID;
            if (_DistributionGroupManager.RemoveDistributionGroup(
                groupID,
                nodeData.DataType,
                _SelectedObject.ID,
                _SelectedObject.ToString()))
            {
                _FillUserList(nodeData);
            }
        }

        /// <summary>
        /// Adds the clicked item to favorites and reloads the list when the Favorites node is
        /// shown. _CheckActions runs after success or failure so the menu reflects favorites
        /// membership as read again.
        /// </summary>
        void _AddToFavorite_Perform(object sender, EventArgs e)
        {
            if (_SelectedObject == null)
            {
                return;
            }

            using (new SystemWaitCursor())
            {
                try
                {
                    _FavoritesManager.AddToFavorites(_SelectedObject.ID);
                    _ReloadFavoritesList();
                }
                catch (Exception ex)
                {
                    ExceptionForm.ShowException(ex, Resource.MSG_ADD_USER_TO_FAVORITES);
                }

                _CheckActions(_SelectedObject);
            }
        }

        /// <summary>
        /// Asks for confirmation first; any answer other than Yes cancels.
        /// </summary>
        void _RemoveFromFavorite_Perform(object sender, EventArgs e)
        {
            if (_SelectedObject == null)
            {
                return;
            }

            if (MessageBox.Show(
                    string.Format(Resource.MSG_QUESTION_REMOVE_USER_FROM_PRIVATE_LIST, _SelectedObject.ToString()),
                    Resource.MSG_REMOVE_FROM_FAVORITES,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            using (new SystemWaitCursor())
            {
                try
                {
                    _FavoritesManager.RemoveFromFavorites(_SelectedObject.ID);
                    _ReloadFavoritesList();
                }
                catch (Exception ex)
                {
                    ExceptionForm.ShowException(ex, Resource.CAPTION_FOR_MESSAGES);
                }

                _CheckActions(_SelectedObject);
            }
        }

        /// <summary>
        /// Reloads only when the Favorites node is selected; otherwise the list shows another node
        /// and is left alone.
        /// </summary>
        void _ReloadFavoritesList()
        {
            NodeData nodeData = SelectedTreeItem;
            if (nodeData == null)
            {
                return;
            }

            if (nodeData.DataType != NodeType.Favorites)
            {
                return;
            }

            _FillUserList(nodeData);
        }

        /// <summary>
        /// Opens the remembered item's form modally; shared by the Open user and Open group
        /// actions.
        /// </summary>
        private void _OpenSelectedObjectForm()
        {
            if (_SelectedObject == null)
            {
                return;
            }

            DS.OID objectOID = _SelectedObject.ID;
            FormOpener fOpenr = new FormOpener(this.Session);
            fOpenr.OpenModalObjectForm(objectOID);
        }

        void _OpenUserMenuItem_Click(object sender, EventArgs e)
        {
            _OpenSelectedObjectForm();
        }

        private void _OpenGroup_Perform(object sender, EventArgs e)
        {
            _OpenSelectedObjectForm();
        }

        #region Distributuion List variables

        /// <summary>
        /// Group actions; their shown and enabled state is normally set together through
        /// _UpdateDistributionGroupContextMenuState.
        /// </summary>
        private Action _AddNewDistributionGroup = new Action();
        private Action _RemoveDistributionGroup = new Action();

        #endregion

        #region Distribution List methods

        /// <summary>
        /// Visible and Enabled move together for both group actions, so a shown group item is never
        /// greyed out.
        /// </summary>
        private void _UpdateDistributionGroupContextMenuState(bool visible)
        {
            this._AddNewDistributionGroup.Visible = visible;
            this._AddNewDistributionGroup.Enabled = visible;
            this._RemoveDistributionGroup.Visible = visible;
            this._RemoveDistributionGroup.Enabled = visible;
        }
        #endregion region

        /// <summary>
        /// The department cache exists only after _Init, hence the null check; both menus are
        /// disposed directly because they were created outside components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_DepartmentCache != null)
                {
                    _DepartmentCache.Dispose();
                }
                _ContextMenu.Dispose();
                _ContextMenuTree.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: the tree in the left panel of the split container, the list and search
        /// panel in the right one, the info panel beside them, and the event wiring for the tree,
        /// list and search control.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepartmentControl2));
            this._SelectorSplitContainer = new System.Windows.Forms.SplitContainer();
            this._TreeView = new System.Windows.Forms.TreeView();
            this._ContainerListView = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ContainerListView2();
            this._SearchPanel = new System.Windows.Forms.Panel();
            this._SearchControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchControl();
            this._InfoPanel = new System.Windows.Forms.Panel();
            this._ExecutorsLabel = new System.Windows.Forms.Label();
            this._Infolabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._SelectorSplitContainer)).BeginInit();
            this._SelectorSplitContainer.Panel1.SuspendLayout();
            this._SelectorSplitContainer.Panel2.SuspendLayout();
            this._SelectorSplitContainer.SuspendLayout();
            this._SearchPanel.SuspendLayout();
            this._InfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SelectorSplitContainer
            // 
            resources.ApplyResources(this._SelectorSplitContainer, "_SelectorSplitContainer");
            this._SelectorSplitContainer.Name = "_SelectorSplitContainer";
            // 
            // _SelectorSplitContainer.Panel1
            // 
            resources.ApplyResources(this._SelectorSplitContainer.Panel1, "_SelectorSplitContainer.Panel1");
            this._SelectorSplitContainer.Panel1.Controls.Add(this._TreeView);
            // 
            // _SelectorSplitContainer.Panel2
            // 
            resources.ApplyResources(this._SelectorSplitContainer.Panel2, "_SelectorSplitContainer.Panel2");
            this._SelectorSplitContainer.Panel2.Controls.Add(this._ContainerListView);
            this._SelectorSplitContainer.Panel2.Controls.Add(this._SearchPanel);
            this._SelectorSplitContainer.TabStop = false;
            // 
            // _TreeView
            // 
            resources.ApplyResources(this._TreeView, "_TreeView");
            this._TreeView.HideSelection = false;
            this._TreeView.Name = "_TreeView";
            this._TreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this._TreeView_BeforeExpand);
            this._TreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._TreeView_AfterSelect);
            this._TreeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._TreeView_MouseClick);
            // 
            // _ContainerListView
            // 
            resources.ApplyResources(this._ContainerListView, "_ContainerListView");
            this._ContainerListView.Name = "_ContainerListView";
            this._ContainerListView.OnBeforeContextMenuShow += new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.OnBeforeItemClickedEventHandler(this._ContainerListView_OnBeforeContextMenuShow);
            this._ContainerListView.OnBeforeItemSelect += new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.OnBeforeItemClickedEventHandler(this._ContainerListView_OnBeforeItemSelect);
            this._ContainerListView.OnItemChecked += new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.OnItemCheckedEventHandler(this._ContainerListView_OnItemChecked);
            this._ContainerListView.OnItemDoubleClicked += new System.EventHandler(this._ContainerListView_OnItemDoubleClicked);
            // 
            // _SearchPanel
            // 
            resources.ApplyResources(this._SearchPanel, "_SearchPanel");
            this._SearchPanel.Controls.Add(this._SearchControl);
            this._SearchPanel.Name = "_SearchPanel";
            // 
            // _SearchControl
            // 
            resources.ApplyResources(this._SearchControl, "_SearchControl");
            this._SearchControl.EnableObjectSelectButton = false;
            this._SearchControl.Name = "_SearchControl";
            this._SearchControl.SearchInSubObjects = false;
            this._SearchControl.OnSearchRequested += new System.EventHandler(this._SearchControl_OnSearchRequested);
            this._SearchControl.OnSearchRequestedByTimeout += new System.EventHandler(this._SearchControl_OnSearchRequestedByTimeout);
            this._SearchControl.OnClearRequested += new System.EventHandler(this._SearchControl_OnClearRequested);
            // 
            // _InfoPanel
            // 
            resources.ApplyResources(this._InfoPanel, "_InfoPanel");
            this._InfoPanel.Controls.Add(this._ExecutorsLabel);
            this._InfoPanel.Controls.Add(this._Infolabel);
            this._InfoPanel.Name = "_InfoPanel";
            // 
            // _ExecutorsLabel
            // 
            resources.ApplyResources(this._ExecutorsLabel, "_ExecutorsLabel");
            this._ExecutorsLabel.AutoEllipsis = true;
            this._ExecutorsLabel.Name = "_ExecutorsLabel";
            // 
            // _Infolabel
            // 
            resources.ApplyResources(this._Infolabel, "_Infolabel");
            this._Infolabel.Name = "_Infolabel";
            // 
            // DepartmentControl2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SelectorSplitContainer);
            this.Controls.Add(this._InfoPanel);
            this.Name = "DepartmentControl2";
            this._SelectorSplitContainer.Panel1.ResumeLayout(false);
            this._SelectorSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SelectorSplitContainer)).EndInit();
            this._SelectorSplitContainer.ResumeLayout(false);
            this._SearchPanel.ResumeLayout(false);
            this._InfoPanel.ResumeLayout(false);
            this._InfoPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        #region Controls

        private SplitContainer _SelectorSplitContainer;
        private Panel _InfoPanel;
        private Label _ExecutorsLabel;
        private Label _Infolabel;
        private TreeView _TreeView;
        private ContainerListView2 _ContainerListView;
        private Panel _SearchPanel;
        private SearchControl _SearchControl;

        #endregion

    }
}
