/*
 * Presents a picker for employees, departments, favorites, address books and distribution groups,
 * shown as a tree of sources beside a list of each source's members. Refresh builds the root
 * nodes. Expandable nodes carry a placeholder child, which _ProcessNode replaces with real
 * children when BeforeExpand fires. Selecting a node makes _FillUserList load that node's members
 * into the list, while _DoSearch fills the list from a user search instead. Selection in the list
 * flows through _CheckActions, which shows or hides the context actions, and through
 * _RaiseSelectionChangedEvent, which updates the summary label and then raises SelectionChanged.
 * The Session property must be set before Refresh, search or any action, because the lazily opened
 * User, DepartmentDictionary and manager members all read it.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Linq;
	using System.Text;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Configuration;
	using System.Drawing;

	using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
	using Dravodor.JalmeZo.ThreadManagement;
	using Dravodor.FUIS.ErrorUI;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
	using Dravodor.FUIS;
	using Dravodor.TemplateLibrary;

	using Conv = Dravodor.JalmeZo.ApplicationServer.Converters;
	using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;


	/// <summary>
	/// Implements IPersistComponentSettings through LoadComponentSettings, SaveComponentSettings,
	/// ResetComponentSettings, SaveSettings and SettingsKey. Implements ISearchControlSite through
	/// Attributes and an explicit Session getter, which the search control reads once the Session
	/// setter registers this control as its site.
	/// </summary>
	public class DepartmentControl:UserControl, IDepartmentControl, System.Configuration.IPersistComponentSettings, ISearchControlSite
	{
		/// <summary>
		/// Builds the menus once. Six actions get an image, name, description, text and handler.
		/// Five of them go into the list's context menu (add and remove favorite, open user, open
		/// group, remove distribution group), and only the add-group action goes into the tree's
		/// menu. Which actions are visible or enabled is decided later, per selected item, in
		/// _CheckActions.
		/// </summary>
		public DepartmentControl()
		{
			this.InitializeComponent();

			// Routing address books are shown by default; Refresh reads this flag only when
			// ShowAddressBooks is false.
			this.ShowRoutingAddressBooks = true;

			// The info panel holding the selection summary stays collapsed until MultiSelect is
			// turned on.
			_MainSplitContainer.Panel1Collapsed = true;

			_TreeView.ImageList = IconManager.ImageList;

			_AddNewDistributionGroup.Image = Resource.users3_craete;
			_AddNewDistributionGroup.ImageTransparentColor = Color.Magenta;
			_AddNewDistributionGroup.Name = "CommandAddGroupToAdressBook";
			_AddNewDistributionGroup.Description = Resource.AddNewObjectToGroupText;
			_AddNewDistributionGroup.Text        = _AddNewDistributionGroup.Description;
			_AddNewDistributionGroup.Perform     += _AddNewDistributionGroup_Perform;

			_RemoveDistributionGroup.Image= Resource.users3_remove;
			_RemoveDistributionGroup.ImageTransparentColor = Color.Magenta;
			_RemoveDistributionGroup.Name = "CommandRemoveGroupFromGroup";
			_RemoveDistributionGroup.Description = Resource.RemoveDistributionGroupText;
			_RemoveDistributionGroup.Text = _RemoveDistributionGroup.Description;
			_RemoveDistributionGroup.Perform += _RemoveDistributionGroup_Perform;

			_AddToFavorite.Image = Resource.ImageAddToFavorite;
			_AddToFavorite.ImageTransparentColor = Color.Magenta;
			_AddToFavorite.Name="CommandAddUserToFavorite";
			_AddToFavorite.Description = Resource.MSG_ADD_USER_TO_FAVORITES;
			_AddToFavorite.Text = _AddToFavorite.Description;
			_AddToFavorite.Perform += _AddToFavorite_Perform;

			_RemoveFromFavorite.Image = Resource.ImageDeleteInFavorite;
			_RemoveFromFavorite.ImageTransparentColor = Color.Magenta;
			_RemoveFromFavorite.Name="CommandRemoveFromFavorite";
			_RemoveFromFavorite.Description = Resource.MSG_REMOVE_FROM_FAVORITES;
			_RemoveFromFavorite.Text = _RemoveFromFavorite.Description;
			_RemoveFromFavorite.Perform += _RemoveFromFavorite_Perform;

			_OpenGroup.Image = Resource.ImageViewGroup;
			_OpenGroup.ImageTransparentColor = Color.Magenta;
			_OpenGroup.Name = "CommandOpenGroup";
			_OpenGroup.Description = Resource.MSG_OPEN_GROUP;
			_OpenGroup.Text = _OpenGroup.Description;
			_OpenGroup.Perform += _OpenGroup_Perform;



			ToolStripMenuItem item = _AddToFavorite.CreateToolStripMenuItem();
			item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			_ContextMenu.Items.Add(item);

			
			item = _RemoveFromFavorite.CreateToolStripMenuItem();
			item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			_ContextMenu.Items.Add(item);

			_OpenUserMenuItem.Image = Resource.openfolderHS1;
			_OpenUserMenuItem.ImageTransparentColor = Color.Magenta;
			_OpenUserMenuItem.Name = "CommandOpenUser";
			_OpenUserMenuItem.Description = Resource.OpenUserMenuItem;
			_OpenUserMenuItem.Text = _OpenUserMenuItem.Description;
			_OpenUserMenuItem.Perform += new EventHandler(_OpenUserMenuItem_Click);

			item = _OpenUserMenuItem.CreateToolStripMenuItem();
			_ContextMenu.Items.Add(item);

			item = _OpenGroup.CreateToolStripMenuItem();
			item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			_ContextMenu.Items.Add(item);

			item = _AddNewDistributionGroup.CreateToolStripMenuItem();
			item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			_ContextMenuTree.Items.Add(item);



			item = _RemoveDistributionGroup.CreateToolStripMenuItem();
			item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			_ContextMenu.Items.Add(item);


			// Only the list gets a context menu here; the tree menu is shown by hand from
			// _TreeView_MouseClick.
			_ContainerListView.ContextMenuStrip = _ContextMenu;

			// The favorite actions start disabled until an item is selected and _CheckActions
			// decides from the private list.
			_AddToFavorite.Enabled		= false;
			_RemoveFromFavorite.Enabled = false;

			// Keying settings by the full type name makes every instance share one stored state
			// unless a caller assigns SettingsKey.
			_Settings.SettingsKey=this.GetType().FullName;
		}

		/// <summary>
		/// Opens, in a modal form, the item last recorded by _CheckActions; the list's context-menu
		/// and select events both update that OID first.
		/// </summary>
		private void _OpenUserMenuItem_Click(object sender, EventArgs e)
		{
			FormOpener formOpener = new FormOpener(_Session);
			formOpener.OpenModalObjectForm(this._SelectedObjectOID);
		}

		/// <summary>
		/// Lets the user create a distribution group in the folder selected in the tree, and
		/// reloads the list when creation reports success. Any exception is shown in an error form
		/// instead of reaching the menu.
		/// </summary>
		private void _AddNewDistributionGroup_Perform(object sender, EventArgs e)
		{
			try
			{
				Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder targetFolder = _TreeView.SelectedNode.Tag as Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder;
				if ((object)targetFolder == null)
				{
					return;
				}


				// A folder without a category cannot host the new group, so nothing is created.
				if (targetFolder.Category == null)
					return;



				DistributionGroup distrGroup = new DistributionGroup(this._Session);

				// AddNewGroup returning false skips the reload.
				if (distrGroup.AddNewGroup(targetFolder))
				{
					this._ReloadContainerListView();
				}

			}
			catch (Exception ex)
			{
				Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resource.AddNewObjectToGroupText);
			}
		}



		/// <summary>
		/// Removes the selected list item from the folder selected in the tree after an OK/Cancel
		/// confirmation, then saves the folder, reloads the list and notifies listeners.
		/// </summary>
		private void _RemoveDistributionGroup_Perform(object sender, EventArgs e)
		{
			Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder targetFolder = _TreeView.SelectedNode.Tag as Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder;
			if ((object)targetFolder == null)
			{
				return;
			}
			string itemName = string.Empty;
			// The confirmation names the item by its display name; when the lookup returns nothing
			// or only whitespace, the OID's string form is shown instead.
			var emailsNames = this._Session.GetObjectsDisplayNames(new[] { this._SelectedObjectOID });
			if (emailsNames != null && emailsNames.Length > 0 && !string.IsNullOrWhiteSpace(emailsNames[0]))
			{
				itemName = emailsNames[0];
			}
			else
			{
				itemName = DS.OIDExtensions.ToStringRepresentation(this._SelectedObjectOID);
			}


			DialogResult dr = MessageBox.Show(string.Format(Resource.BeforeDeleteMassage, itemName), Resource.CAPTION_FOR_MESSAGES, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			if (dr == DialogResult.OK)
			{
				Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder attrDescr = null;
				// The act-as user's own node keeps its members in the EDMS_FIELD_EXECUTORS list,
				// while any other folder keeps them in the address-book Records attribute. A
				// folder whose category lacks the chosen attribute is left unchanged.
				if (Conv.OID.Equals(targetFolder.Id, this.Session.ActAsUserOID))
				{
					attrDescr = targetFolder.Category[EDMS_FIELD_EXECUTORS];
				}
				else
				{
					attrDescr = targetFolder.Category[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookFolder.Attributes.Records.Tag];
				}

				if (attrDescr == null)
				{
					return;
				}


				// RemoveObjects only changes the holder; SaveChanges must follow for the removal
				// to be stored.
				targetFolder.RemoveObjects(attrDescr, new[] { this._SelectedObjectOID });

				((DS.ITransactiveEntity)targetFolder).SaveChanges();


				// The reload drops the removed row, and the event lets the summary label and
				// listeners see the selection after the removal.
				this._ReloadContainerListView();
				this._RaiseSelectionChangedEvent();
			}
		}

		/// <summary>
		/// Reloads the list from whatever the tree's selected node holds. A node whose Tag is not a
		/// holder passes null, which _FillUserList treats as the search-results node.
		/// </summary>
		private void _ReloadContainerListView()
		{
			IObjectHolder selectedHolder = _TreeView.SelectedNode.Tag as Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder;
			this._FillUserList(selectedHolder);
		}



		/// <summary>
		/// Opens the selected distribution group modally in its category's window form, then
		/// reloads the list and raises the selection event once the form closes.
		/// </summary>
		private void _OpenGroup_Perform(object sender, EventArgs e)
		{
			using (new SystemWaitCursor())
			{
				try
				{
					using (IObjectHolder editHolder = this._Session.OpenObject(this._SelectedObjectOID))
					{


						// The form comes from the category's form info manager, so the category
						// must support that interface and the result must be an IWindowForm. A
						// null window means no form exists, and the method returns without showing
						// anything.
						Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm window =
							(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm)((Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IInfoManagerSupport)editHolder.Category).FormInfoManager.OpenForm(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Window, null);

						if (window == null)
						{
							return;
						}

						Dravodor.JalmeZo.ObjectModel.DataRepresentation.IPersistObject persistObject = (Dravodor.JalmeZo.ObjectModel.DataRepresentation.IPersistObject)window;
						if (persistObject == null)
							return;

						// The window needs the session's view site before loading. GetObjectSite
						// supplies the object site that LoadObject takes as its third argument.
						window.SetSite(this._Session.ViewSite);
						Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite ros;
						this._Session.ViewSite.GetObjectSite(persistObject, editHolder, out ros);

						persistObject.LoadObject(editHolder, null, ros);

						// ShowModal blocks until the form closes, so the reload and the event run
						// only after editing ends; the using block then disposes the opened
						// holder.
						window.ShowModal();

						this._ReloadContainerListView();
						this._RaiseSelectionChangedEvent();
					}
				}
				catch (Exception ex)
				{
					Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resource.CAPTION_FOR_MESSAGES);
				}

			}


		}

		/// <summary>
		/// Assigning a session wires the whole control. The user OID is copied, the search control
		/// is told to use this control as its site, its buttons get images, and Attributes gets the
		/// employee category's search-result columns. A null value throws ArgumentNullException. A
		/// missing employee category throws ArgumentException, with _Session and _UserOID already
		/// replaced.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession Session
		{
			get
			{
				return this._Session;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("Session");
				}

				this._Session = value;
				this._UserOID = this._Session.UserId;

				((ISearchControl)this._SearchControl).SearchControlSite = this;

				SearchControlCustomizer customizer = new SearchControlCustomizer(this._SearchControl);
				customizer.SetImagesAndShrinkButtons(Resource.ImageFind, Resource.Image_ClearSearch);

				ICategoryDescriptionHolder[] categories = this._Session.CategoriesManager.FindCategories(new[] { CATEGORY_NAME_USER });
				if (categories == null || categories.Length == 0 || categories[0] == null)
				{
					throw new ArgumentException("Category not found: JalmeZo.Business logic.Employee");
				}

				this._UserCategory = categories[0];
				// Names the category does not define are dropped, so Attributes can hold fewer
				// than the four search-result columns.
				this.Attributes = this._GetColumnsTags(_COLUMN_NAMES_SEARCH_RESULTS, this._UserCategory);
			}
		}

		/// <summary>
		/// Adds the selected item to the user's EDMS_FIELD_EXECUTORS list and saves it. The change
		/// is mirrored in the cached private list, so _CheckActions sees it without re-reading the
		/// user.
		/// </summary>
		private void _AddToFavorite_Perform(object sender, EventArgs e)
		{
			using (new SystemWaitCursor())
			{
				try
				{
					this.User.AddObjects(this.User.Category[EDMS_FIELD_EXECUTORS], new[] { this._SelectedObjectOID });
					((DS.ITransactiveEntity)this.User).SaveChanges();

					// The dictionary serves as a set; only the key matters, and the value is
					// always null.
					this.UserPrivateUsersList[this._SelectedObjectOID] = null;
				}
				catch (Exception ex)
				{
					Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resource.CAPTION_FOR_MESSAGES);
				}

				// Runs even after a failure, so the menu state is rebuilt from whatever the cached
				// set now holds.
				this._CheckActions(this._SelectedObjectOID);
			}
		}

		/// <summary>
		/// Asks with a Yes/No box naming the item, then removes it from the user's favorites,
		/// saves, and updates the cached set. The selected object's holder stays open for the whole
		/// method and is disposed by the outer using.
		/// </summary>
		private void _RemoveFromFavorite_Perform(object sender, EventArgs e)
		{
			using (IObjectHolder selectedHolder = this._Session.OpenObject(this._SelectedObjectOID))
			{
				DialogResult dr = MessageBox.Show(string.Format(Resource.MSG_QUESTION_REMOVE_USER_FROM_PRIVATE_LIST, selectedHolder.DisplayName), "JalmeZo", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dr != DialogResult.Yes)
				{
					return;
				}

				using (new SystemWaitCursor())
				{
					try
					{
						this.User.RemoveObjects(this.User.Category[EDMS_FIELD_EXECUTORS], new[] { this._SelectedObjectOID });
						((DS.ITransactiveEntity)this.User).SaveChanges();

						this.UserPrivateUsersList.Remove(this._SelectedObjectOID);
					}
					catch (Exception ex)
					{
						Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resource.CAPTION_FOR_MESSAGES);
					}

					// When the favorites node itself is shown, the removed row must leave the
					// list, so the list is refilled instead of only updating the actions.
					if ((IObjectHolder)this._TreeView.SelectedNode.Tag == this.User)
					{
						this._FillUserList(this.User);
						return;
					}

					this._CheckActions(this._SelectedObjectOID);
				}
			}
		}

		public ContextMenuStrip ContextMenuTree
		{
			get
			{
				return this._ContextMenuTree;
			}
		}

		/// <summary>
		/// Backs the IPersistComponentSettings members; LoadComponentSettings and
		/// SaveComponentSettings read and write its properties.
		/// </summary>
		private Settings _Settings = new Settings();

		public const string CATEGORY_NAME_DEPARTMENT="JalmeZo.Business logic.Department dictionary";
		public const string CATEGORY_NAME_USER = "JalmeZo.Business logic.Employee";

		public const string EDMS_FIELD_CHILD_DEPARTMENTS	="Departments";
		public const string EDMS_FIELD_EXECUTORS = "PersonalWorkersList"; // фаворитные пользователи текущего сотрудника
		public const string EDMS_FIELD_DEPARTMENT = "Department";

		/// <summary>
		/// Category that Refresh looks up to pick the favorites node's icon; when it is not found,
		/// the user's category icon is used instead.
		/// </summary>
		public readonly DS.OID CategoryFavoriteItemOID = Conv.OID.FromString("000000048869864147AF47E18EEB4A0B96315151");//CategoryFavoriteItem

		private const int _RESTRICTION_TYPE_PROPERTY = 4;
		private const int _RELOP_CONTENT = 6;

		private static DS.TPropertyTag _Tag_EDMS_FIELD_CHILD_DEPARTMENTS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Departments.Tag;
		private static DS.TPropertyTag _Tag_OBJECT_CATEGORY = Schema.PropertyTags.ObjectCategoryOID;

		private static readonly DS.OID _DepartmentDictionaryOID = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID;
		/// <summary>
		/// Text of the placeholder child that gives a collapsed node an expand glyph. _ProcessNode
		/// clears it along with any other children before loading real ones.
		/// </summary>
		private const string _DUMMY_NODE = "dummy";
		/// <summary>
		/// Guards the lazy creation of the users-and-departments manager and the _Disposed flag set
		/// in Dispose.
		/// </summary>
		private object _LockRoot = new object();

		/// <summary>
		/// Column names for search results and the favorites list. _GetColumnsTags turns each one
		/// into an attribute of a category and skips names that category lacks.
		/// </summary>
		private static readonly string[] _COLUMN_NAMES_SEARCH_RESULTS=
		{
			"Display name",
			"Position",
			"Department",
			"Description"
		};

		private static readonly string[] _COLUMN_NAMES_DISPLAY_NAME_ONLY = { "Display name" };
		private static readonly string[] _COLUMN_NAMES_DISPLAY_AND_DESCRIPTION =
		{
			"Display name",
			"Description",
		};
		private static readonly string[] _COLUMN_NAMES_DISPLAY_POSITION_AND_DESCRIPTION =
		{
			"Display name",
			"Position",
			"Description"
		};


		/// <summary>
		/// Excludes objects whose category OID equals the system user category; _FillUserList adds
		/// it to every unrestricted container filter.
		/// </summary>
		private static readonly DS.TableRestriction _TABLE_RESTRICTION_NOT_SYSTEM_USER = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resNOT.ConstVal, new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(_Tag_OBJECT_CATEGORY, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID, DS.relopEQ.ConstVal)).GetTableRestriction();
		/// <summary>
		/// Excludes department objects; _FillUserList adds it only while DepartamentSelect is
		/// false.
		/// </summary>
		private static readonly DS.TableRestriction _TABLE_RESTRICTION_NOT_DEPARTMENT = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resNOT.ConstVal, new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID, DS.relopEQ.ConstVal)).GetTableRestriction();
		/// <summary>
		/// Matches objects of the employee category; combined below with the active-status
		/// restriction.
		/// </summary>
		private static readonly Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper _TABLE_RESTRICTION_EMPLOYEE = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(_RESTRICTION_TYPE_PROPERTY, new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID, DS.relopEQ.ConstVal));
		/// <summary>
		/// An active employee: the employee category match ANDed with the active user status
		/// restriction. It is the first branch of the OR built in _FillUserList.
		/// </summary>
		private static readonly Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper _TABLE_RESTRICTION_COMPLEX_ACTIVE_EMPLOYEE = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal, _TABLE_RESTRICTION_EMPLOYEE, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeState.ACTIVE_USER_STATUS_RESTRICT);

		private ContextMenuStrip _ContextMenu     = new ContextMenuStrip();
		private ContextMenuStrip _ContextMenuTree = new ContextMenuStrip();

		private Dravodor.FUIS.Action _AddToFavorite  = new Dravodor.FUIS.Action();
		private Dravodor.FUIS.Action _OpenUserMenuItem = new Dravodor.FUIS.Action();
		private Dravodor.FUIS.Action _RemoveFromFavorite=new Dravodor.FUIS.Action();
		private Dravodor.FUIS.Action _OpenGroup = new Dravodor.FUIS.Action();

		private Dravodor.FUIS.Action _AddNewDistributionGroup=new Dravodor.FUIS.Action();
		private Dravodor.FUIS.Action _RemoveDistributionGroup = new Dravodor.FUIS.Action();

		/// <summary>
		/// When false, _FillUserList excludes distribution-list categories from the list; when
		/// true, it admits them through the OR branch.
		/// </summary>
		private bool _DistributionListsVisiblity=true;

		public bool DistributionListsVisiblity
		{
			get { return _DistributionListsVisiblity; }
			set { _DistributionListsVisiblity = value; }
		}

		public DS.OID RestrictUserGroup { get; set; }


		#region Members

		DS.OID[] __DistributionListCategories;
		/// <summary>
		/// Collects the distribution-list category and its child categories once for the life of
		/// the control. Requires Session; a null child list leaves only the base category.
		/// </summary>
		private DS.OID[] _DistributionListCategories
		{
			get
			{
				if (this.__DistributionListCategories == null)
				{
					List<DS.OID> categories = new List<DS.OID>();
					categories.Add(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.CategoryOID);

					DS.OID[] childCategories = this.Session.ObjectDataCategoriesManager.GetChildCategories(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.CategoryOID, false);
					if (childCategories != null)
					{
						categories.AddRange(childCategories);
					}

					this.__DistributionListCategories = categories.ToArray();
				}

				return this.__DistributionListCategories;
			}
		}

		private bool _Disposed;
		Dravodor.JalmeZo.ObjectModel.Data.ICategoryDescriptionHolder _UserCategory;

		/// <summary>
		/// Maps a checked contact's OID to the addresses the user chose for it. Keys in this map
		/// are hidden from SelectedItems, and their addresses are reported by SelectedAddresses.
		/// </summary>
		private Dictionary<DS.OID, ContactAddressHolder> _ContactToAddressHolder = new Dictionary<DS.OID, ContactAddressHolder>(Conv.OID.EqualityComparer.Instance);

		IUsersAndDepartmentsManager __UsersAndDepartmentsManager;
		/// <summary>
		/// Double-checked lazy creation under _LockRoot. Checking _Disposed inside the lock makes
		/// any request after Dispose throw ObjectDisposedException instead of fetching a new module
		/// interface.
		/// </summary>
		private IUsersAndDepartmentsManager _UsersAndDepartmentsManager
		{
			get
			{
				if (this.__UsersAndDepartmentsManager == null)
				{
					lock (this._LockRoot)
					{
						if (this._Disposed)
						{
							throw new ObjectDisposedException(nameof(DepartmentControl));
						}

						if (this.__UsersAndDepartmentsManager == null)
						{
							this.__UsersAndDepartmentsManager =
								(IUsersAndDepartmentsManager)
								this._Session.ExternalModuleManager.
									GetExternalModuleInterface("Business logic", typeof(IUsersAndDepartmentsManager).FullName);
						}
					}
				}

				return this.__UsersAndDepartmentsManager;
			}
		}
		/// <summary>
		/// OID of the list item last passed to _CheckActions; the favorite, open and remove-group
		/// handlers act on it.
		/// </summary>
		DS.OID _SelectedObjectOID;
		IObjectHolder _User;
		IObjectHolder __UserDepartment;

		Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession _Session;
		IObjectHolder _DepartmentDictionary;
		/// <summary>
		/// Caller-supplied restriction. It is ANDed into container filters and scanned by
		/// _GetGroupUsersInTableRestriction for explicit object OIDs.
		/// </summary>
		DS.TableRestriction? _TableRestriction;
		/// <summary>
		/// Root node for search results. Its Tag is null, which _FillUserList reads as the search
		/// case.
		/// </summary>
		TreeNode _FindResultsNode;

		DS.OID _UserOID;
		private bool _DepartamentSelect;
		bool _AddAddressBooksToTreeDone;
		Dictionary<DS.OID, IObjectHolder> _AddressBooksDictionary;
		/// <summary>
		/// Container shown for the search node. _FillUserList does not dispose it when switching
		/// nodes; it is released on clear or in Dispose.
		/// </summary>
		IObjectContainer _FindResultsContainer;
		DS.TableRestriction _ContainerRestriction;
		bool _FindContainerUpdated;
		IObjectContainer _CurrentContainer;
		/// <summary>
		/// Set of OIDs in the user's favorites list, built lazily by UserPrivateUsersList.
		/// </summary>
		Dictionary<DS.OID, object> _UserPrivateUsersList;
		IObjectHolder _UsersDictionary;
		bool _Loaded;
		/// <summary>
		/// While true, expanding and selecting nodes skip loading, so programmatic selection or
		/// tree traversal does not refill the list.
		/// </summary>
		bool _SkeepNodesProcessing;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TreeView _TreeView;
		private System.Windows.Forms.SplitContainer _SelectorSplitContainer;
		private ContainerListView _ContainerListView;
		private System.Windows.Forms.Panel _SearchPanel;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchControl _SearchControl;
		private System.Windows.Forms.SplitContainer _MainSplitContainer;
		private System.Windows.Forms.Panel _InfoPanel;
		private System.Windows.Forms.Label _ExecutorsLabel;
		private System.Windows.Forms.Label _Infolabel;
		private System.Windows.Forms.Panel _MainPanel;

		#endregion

		#region Properties

		/// <summary>
		/// Always null, so the search control gets no per-attribute restrictions from this site.
		/// </summary>
		public Dictionary<DS.TPropertyTag, DS.TableRestriction> AttributesRestricts => null;

		/// <summary>
		/// Opens the session user once and caches it with DisplayName fetched. Throws
		/// InvalidOperationException when Session is not set or the user OID is empty or
		/// unspecified.
		/// </summary>
		IObjectHolder User
		{
			get
			{
				if (this._Session == null)
				{
					throw new InvalidOperationException("Set Session prooperty first!");
				}

				if (Conv.OID.IsEmptyOrUnspecified(this._UserOID))
				{
					throw new InvalidOperationException("Set UserOID prooperty first!");
				}

				if (this._User == null)
				{
					this._User = this._Session.OpenObject(this._UserOID);

					this._User.ReSetFetchedAttributes(Schema.PropertyTags.DisplayName);
					this._User.FetchedAttributes.Add(Schema.PropertyTags.DisplayName);
				}

				return this._User;
			}
		}

		/// <summary>
		/// The department of the session's user, opened once from the employee's Department
		/// property. An employee without that property falls back to the department dictionary,
		/// which Refresh detects so it does not add the dictionary root twice.
		/// </summary>
		IObjectHolder UserDepartment
		{
			get
			{
				if ((object)this._Session == null)
				{
					throw new System.ApplicationException("_Session == null");
				}

				if (this.__UserDepartment == null)
				{
					var propertiesPerObjects = this._Session.GetObjectsProperties(new[] { this._Session.UserId }, new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag });
					var userDepartmentProperty = propertiesPerObjects[0][0];

					if (!userDepartmentProperty.Exists)
					{
						this.__UserDepartment = this.DepartmentDictionary;
					}
					else
					{
						this.__UserDepartment = this._Session.OpenObject(userDepartmentProperty.Property.GetoidVal());
					}
				}

				return this.__UserDepartment;
			}
		}

		/// <summary>
		/// Opens the fixed department dictionary folder once, fetching its display name and
		/// child-departments tag for Refresh and _ProcessNode.
		/// </summary>
		IObjectHolder DepartmentDictionary
		{
			get
			{
				if (this._Session == null)
				{
					throw new System.Exception("Assign Session property first!");
				}

				if (this._DepartmentDictionary == null)
				{
					this._DepartmentDictionary = this._Session.OpenObject(_DepartmentDictionaryOID);

					this._DepartmentDictionary.ReSetFetchedAttributes(Schema.PropertyTags.DisplayName, _Tag_EDMS_FIELD_CHILD_DEPARTMENTS);
				}

				return this._DepartmentDictionary;
			}
		}

		/// <summary>
		/// HiddenUsers and DisabledItems only forward to the list view, which applies them.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DS.OID[] HiddenUsers
		{
			get
			{
				return this._ContainerListView.HiddenUsers;
			}
			set
			{
				this._ContainerListView.HiddenUsers = value;
			}
		}


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowExtendedExecutorSelection { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowDepartmentHeadSelection { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DS.OID[] DisabledItems
		{
			get
			{
				return this._ContainerListView.DisabledItems;
			}
			set
			{
				this._ContainerListView.DisabledItems = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DS.TableRestriction? TableRestriction
		{
			get
			{
				return this._TableRestriction;
			}
			set
			{
				this._TableRestriction = value;
			}
		}

		/// <summary>
		/// Возвращает массив объектов IAttributeDescriptionHolder для указанных имен атрибутов
		/// </summary>
		/// <param name="columnNames"></param>
		/// <param name="contextCategory"></param>
		/// <returns></returns>
		IAttributeDescriptionHolder[] _GetColumnsTags(string[] columnNames, ICategoryDescriptionHolder contextCategory)
		{
			if (this._Session == null)
			{
				throw new System.Exception("Assign Session property first!");
			}

			if (columnNames == null)
			{
				throw new ArgumentException("columnNames");
			}

			if (contextCategory == null)
			{
				throw new ArgumentException("contextCategory");
			}

			List<IAttributeDescriptionHolder> holderes = new List<IAttributeDescriptionHolder>();

			// Looks up each name through the category indexer. The result keeps input order and
			// omits names the category lacks; for example, the four search-result names against a
			// category without "Position" give three holders.
			for (int inx = 0; inx < columnNames.Length; inx++)
			{
				IAttributeDescriptionHolder attrDescr = contextCategory[columnNames[inx]];

				if (attrDescr != null)
				{
					holderes.Add(attrDescr);
				}
			}

			return holderes.ToArray();
		}


		/// <summary>
		/// Turning multi-select on also expands the info panel, whose label lists the selected
		/// items; turning it off collapses the panel.
		/// </summary>
		public bool MultiSelect
		{
			get
			{
				return this._ContainerListView.MultiSelect;
			}
			set
			{
				this._ContainerListView.MultiSelect = value;
				this._MainSplitContainer.Panel1Collapsed = !value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DepartamentSelect
		{
			get
			{
				return this._DepartamentSelect;
			}
			set
			{
				this._DepartamentSelect = value;
			}
		}


		public ContainerListView ContainerListView
		{
			get
			{
				return _ContainerListView;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DS.OID[] SelectedItems
		{
			// Filters out OIDs that are keys in _ContactToAddressHolder, because those contacts
			// are reported through SelectedAddresses. For example, a selection of [u1, c1] with c1
			// resolved to addresses yields [u1]. A null or empty selection is returned as is.
			get
			{
				DS.OID[] selectedItems = this._ContainerListView.SelectedItems;
				if (selectedItems != null && selectedItems.Length > 0)
				{
					List<DS.OID> itemsAsList = new List<DS.OID>();
					for (int inx = 0; inx < selectedItems.Length; inx++)
					{
						var addBookId = selectedItems[inx];
						if (!this._ContactToAddressHolder.ContainsKey(addBookId))
						{
							itemsAsList.Add(addBookId);
						}
					}

					selectedItems = itemsAsList.ToArray();
				}

				return selectedItems;
			}
			set
			{
				this._ContainerListView.SelectedItems = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2[] SelectedAddresses
		{
			get
			{
				// Flattens every chosen address into a map keyed by address text, compared
				// case-insensitively in the current culture. An address chosen for two contacts
				// therefore appears once, with whichever description is written last.
				Dictionary<string, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2> dic = new Dictionary<string, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2>(StringComparer.CurrentCultureIgnoreCase);
				foreach (var contactEntry in this._ContactToAddressHolder)
				{
					var contactAddrs = contactEntry.Value;
					Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2[] subAddrs = contactAddrs.Addresses;
					for (int inx = 0; inx < subAddrs.Length; inx++)
					{
						Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2 ad = subAddrs[inx];
						dic[ad.Address] = ad;
					}
				}

				return Sets.GetValueArray(dic);
			}
			// Replaces the whole map. Each description becomes its own holder keyed by ObjectOID,
			// so when two descriptions share an ObjectOID only the last one is kept.
			set
			{
				this._ContactToAddressHolder.Clear();

				if (value != null && value.Length > 0)
				{
					for (int inx = 0; inx < value.Length; inx++)
					{
						var ad = value[inx];
						this._ContactToAddressHolder[ad.ObjectOID] = new ContactAddressHolder(ad.ObjectOID, new[] { ad });
					}
				}
			}
		}

		#endregion

		#region Events Handlers

		public event EventHandler SelectionChanged;
		public event EventHandler ItemDoubleClicked;

		#endregion

		#region Overriden

		/// <summary>
		/// Returns null when the selected node's Tag is not a holder, as for the search-results
		/// node.
		/// </summary>
		public IObjectHolder SelectedTreeViewItem
		{
			get
			{
				return this._TreeView.SelectedNode.Tag as IObjectHolder;
			}
		}

		/// <summary>
		/// Rebuilds the whole tree. Roots are added in this order: search results first, then
		/// favorites (when the user has the favorites attribute), the user's department, the
		/// department dictionary when it differs, address books, then special executors and
		/// department heads when allowed. Any exception is swallowed, leaving whatever part of the
		/// tree was already built.
		/// </summary>
		public override void Refresh()
		{
			using (new SystemWaitCursor())
			{
				try
				{
					// Only the special-executors and department-heads holders are opened afresh on
					// each rebuild, so only those are disposed here. The other root holders are
					// cached in fields and reused across rebuilds.
					foreach (TreeNode rootNode in this._TreeView.Nodes)
					{
						IObjectHolder rootHolder = rootNode.Tag as IObjectHolder;
						if ((object)rootHolder != null && (this._IsSpecialExecutors(rootHolder) || this._IsDepartmentsHeads(rootHolder)))
						{
							rootHolder.Dispose();
						}
					}

					this._TreeView.Nodes.Clear();
					// Clearing the flag lets _AddAddressBooksToTree add its nodes again to the
					// emptied tree.
					this._AddAddressBooksToTreeDone = false;

					this._FindResultsNode = new TreeNode(Resource.MSG_FIND_RESULTS);
					this._FindResultsNode.ImageIndex = IconManager.GetIconIndex(this.Session, this.DepartmentDictionary.Category, IconManager.IconTypes.CategoryObject);
					this._FindResultsNode.SelectedImageIndex = this._FindResultsNode.ImageIndex;

					this._TreeView.Nodes.Insert(0, this._FindResultsNode);

					// The favorites node exists only when the user's category defines the
					// EDMS_FIELD_EXECUTORS attribute. It then becomes the selected node, which
					// raises AfterSelect and fills the list.
					if (this.User != null)
					{
						if (this.User[EDMS_FIELD_EXECUTORS] != null)
						{
							TreeNode node = new TreeNode(string.Format(Resource.FavoritesText, this.User.DisplayName));

							node.Tag = this.User;

							int ICO_ID = -1;

							// GetCategories returns one entry per requested OID. A null entry
							// means the favorites category is missing, and the icon falls back to
							// the user's own category.
							var categories = Session.CategoriesManager.GetCategories(new[] { this.CategoryFavoriteItemOID });
							var category = categories[0];

							if (category != null)
							{
								ICO_ID = IconManager.GetIconIndex(this.User.Session, category, IconManager.IconTypes.CategoryObject);
							}
							else
							{
								ICO_ID = IconManager.GetIconIndex(this.User.Session, this.User.Category, IconManager.IconTypes.CategoryObject);
							}

							node.ImageIndex = ICO_ID;
							node.SelectedImageIndex = ICO_ID;

							this._TreeView.Nodes.Add(node);

							this._TreeView.SelectedNode = node;
						}
						else if (this._TreeView.Nodes != null
								&& this._TreeView.Nodes.Count > 0
								&& this._TreeView.SelectedNode == null)
						{
							this._TreeView.SelectedNode = this._TreeView.Nodes[0];
						}
					}

					// The user's department root is always added. When the user has no department,
					// this root is the dictionary itself (see UserDepartment).
					TreeNode userDepartmentNode = null;
					userDepartmentNode = new TreeNode(this.UserDepartment.DisplayName);
					int departmentIconIndex = IconManager.GetIconIndex(this.Session, this.UserDepartment.Category, IconManager.IconTypes.CategoryObject);//Departments/ Отделы
					userDepartmentNode.ImageIndex = departmentIconIndex;
					userDepartmentNode.SelectedImageIndex = departmentIconIndex;
					userDepartmentNode.Tag = this.UserDepartment;
					this._TreeView.Nodes.Add(userDepartmentNode);

					TreeNode departmentDictionaryNode = null;

					if (!this.UserDepartment.Equals(this.DepartmentDictionary))
					{

						departmentDictionaryNode = new TreeNode(this.DepartmentDictionary.DisplayName);
						departmentIconIndex = IconManager.GetIconIndex(this.DepartmentDictionary.Session, this.DepartmentDictionary.Category, IconManager.IconTypes.CategoryObject);//Departments/ Отделы
						departmentDictionaryNode.ImageIndex = departmentIconIndex;
						departmentDictionaryNode.SelectedImageIndex = departmentIconIndex;
						departmentDictionaryNode.Tag = this.DepartmentDictionary;
						this._TreeView.Nodes.Add(departmentDictionaryNode);
					}

					// ShowAddressBooks takes precedence and adds every book. Otherwise
					// ShowRoutingAddressBooks adds only books whose category is or inherits the
					// EDMS address-book category.
					if (this.ShowAddressBooks)
					{
						this._AddAddressBooksToTree(false);
					}
					else if (this.ShowRoutingAddressBooks)
					{
						this._AddAddressBooksToTree(true);
					}

					// These two holders are opened on each rebuild and disposed at the start of
					// the next Refresh.
					if (this.AllowExtendedExecutorSelection)
					{
						var specialExecutorsDictionary = this.Session.OpenObject(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SpecialExecutors.DictionaryID);
						string displayName = specialExecutorsDictionary.DisplayName;
						int iconIndex = IconManager.GetIconIndex(this.Session, specialExecutorsDictionary.CategoryId);

						TreeNode specialExecutorsDictionaryNode = new TreeNode(displayName);
						specialExecutorsDictionaryNode.ImageIndex = iconIndex;
						specialExecutorsDictionaryNode.SelectedImageIndex = iconIndex;
						specialExecutorsDictionaryNode.Tag = specialExecutorsDictionary;

						this._TreeView.Nodes.Add(specialExecutorsDictionaryNode);
					}

					if (this.AllowDepartmentHeadSelection)
					{
						var departmentHeadsDictionary = this.Session.OpenObject(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.DepartmentHeadsDictionary.DictionaryID);
						string displayName = departmentHeadsDictionary.DisplayName;
						int iconIndex = IconManager.GetIconIndex(this.Session, departmentHeadsDictionary.CategoryId);

						TreeNode departmentHeadsDictionaryNode = new TreeNode(displayName);
						departmentHeadsDictionaryNode.ImageIndex = iconIndex;
						departmentHeadsDictionaryNode.SelectedImageIndex = iconIndex;
						departmentHeadsDictionaryNode.Tag = departmentHeadsDictionary;

						this._TreeView.Nodes.Add(departmentHeadsDictionaryNode);
					}

					// Department roots get a placeholder child so they can be expanded;
					// _ProcessNode loads their real children on expansion.
					userDepartmentNode.Nodes.Add(_DUMMY_NODE);
					if (departmentDictionaryNode != null)
					{
						departmentDictionaryNode.Nodes.Add(_DUMMY_NODE);
					}
				}
				catch (Exception)
				{
				}
			}
		}


		/// <summary>
		/// Adds one root node per address book. Refresh resets the done flag, so the nodes are
		/// added again each time the tree is rebuilt.
		/// </summary>
		private void _AddAddressBooksToTree(bool addOnlyEDMSBooks)
		{
			// Set at the end of a completed pass, so a second call before the next Refresh adds
			// nothing.
			if (this._AddAddressBooksToTreeDone)
				return;

			using (IObjectHolder owh = this._Session.OpenObject(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookContainer.OID))
			{
				// The dictionary serves as a set, so a book that is both listed in the container
				// and is the global address book or the distribution-group dictionary gets one
				// node.
				var addressBooks = new Dictionary<DS.OID, object>(Conv.OID.EqualityComparer.Instance);

				// Book OIDs listed in the container's AddressBooks attribute seed the set; a
				// missing or empty attribute leaves it empty.
				var abc = owh[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookContainer.Attributes.AddressBooks.Tag];
				if (abc != null && abc.Exists)
				{
					DS.OID[] apAddressbookIDs = abc.OIDs;
					if (apAddressbookIDs != null && apAddressbookIDs.Length > 0)
					{
						Sets.FillDictionary(addressBooks, apAddressbookIDs);
					}
				}

				DS.OID commonAddressBookID = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.GlobalAddressBook.Objects.GlobalAddressBookOID;
				// The global address book is added only when its OID is neither empty nor
				// unspecified.
				if (!DS.OIDExtensions.IsEmptyOrUnspecified(commonAddressBookID))
				{
					addressBooks[commonAddressBookID] = null;// GAL
				}

				// Adding distribution lists dictionary to addressbook
				if (this._Session.ObjectDataManager.GetExistance(DistributionGroup.DISTRIBUTION_GROUPS_DICTIONARY_ID))
				{
					addressBooks[DistributionGroup.DISTRIBUTION_GROUPS_DICTIONARY_ID] = null;
				}

				// categoriesPerbooks and displayNames are indexed in parallel with books, so each
				// lookup must return one entry per OID, in the same order.
				var books = Sets.GetKeyArray(addressBooks);
				if (books != null && books.Length > 0)
				{
					var categoriesPerbooks = this._Session.CategoriesManager.GetObjectsCategories(books);
					var displayNames = this._Session.GetObjectsDisplayNames(books);

					for (int inx = 0; inx < books.Length; inx++)
					{
						var bookId = books[inx];
						// The actors dictionary never gets a node, even when the container lists
						// it.
						if (DS.OIDExtensions.IsEquals(bookId, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
							continue;

						// In EDMS-only mode, a book is skipped when its category is known and does
						// not inherit the EDMS book category. A book whose category lookup
						// returned null is still shown.
						if (addOnlyEDMSBooks && categoriesPerbooks[inx] != null && !categoriesPerbooks[inx].IsOrInheritedFrom("JalmeZo.System.Messaging.Address book.EDMS"))
							continue; // если нам нужно показать только записные книжки от EDMS и данная книжка не подчинена категории EDMS

						IObjectHolder xUserListHolder = this._Session.OpenObject(bookId);

						if (this._AddressBooksDictionary == null)
						{
							this._AddressBooksDictionary = new Dictionary<DS.OID, IObjectHolder>(Conv.OID.EqualityComparer.Instance);
						}

						// A holder left from an earlier rebuild for the same book is disposed
						// before the new one replaces it, so one holder per book stays alive in
						// the map.
						IObjectHolder previousHolder;
						if (this._AddressBooksDictionary.TryGetValue(bookId, out previousHolder) && (object)previousHolder != null)
						{
							previousHolder.Dispose();
						}

						this._AddressBooksDictionary[bookId] = xUserListHolder;

						TreeNode commonAddressBookNode = new TreeNode(displayNames[inx]);
						int adressBookIndex = IconManager.GetIconIndex(this._Session, categoriesPerbooks[inx], IconManager.IconTypes.CategoryObject);
						commonAddressBookNode.ImageIndex = adressBookIndex;
						commonAddressBookNode.SelectedImageIndex = adressBookIndex;
						commonAddressBookNode.Tag = xUserListHolder;

						this._TreeView.Nodes.Add(commonAddressBookNode);
						// The book becomes expandable only when its Folders attribute exists.
						this._AddDummyNodeIfNeed(commonAddressBookNode, xUserListHolder);
					}
				}
			}

			this._AddAddressBooksToTreeDone = true;
		}

		private void _AddDummyNodeIfNeed(TreeNode addressBookNode, IObjectHolder addrBookHolder)
		{
			var propFolders = addrBookHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookFolder.Attributes.Folders.Tag];
			if (propFolders != null && propFolders.Exists)
			{
				addressBookNode.Nodes.Add(_DUMMY_NODE);
			}
		}

		/// <summary>
		/// Replaces a node's children with freshly loaded ones. Children come from the department
		/// manager when it knows the holder, from the manager's top-level departments when the
		/// holder is the department dictionary folder, and otherwise from the holder's
		/// child-departments attribute. Does nothing for a null holder or while
		/// _SkeepNodesProcessing is set.
		/// </summary>
		void _ProcessNode(TreeNode node, IObjectHolder holder)
		{
			if (holder == null || this._SkeepNodesProcessing)
				return;

			using (new SystemWaitCursor())
			{
				this._TreeView.BeginUpdate();

				// Each child node owns the holder in its Tag, so all descendant holders are
				// disposed before the nodes are dropped.
				_DisposeNodeTags(node.Nodes);
				node.Nodes.Clear();

				var depInfo = this._UsersAndDepartmentsManager.GetDepartmentInfo(holder.Id);

				if (depInfo != null)
				{

					// Each child opens its own holder for its Tag. It gets a placeholder only if
					// it has sub-departments of its own.
					if (depInfo.Departments != null && depInfo.Departments.Length > 0)
					{
						for (int inx = 0; inx < depInfo.Departments.Length; inx++)
						{
							TreeNode cnode = new TreeNode(depInfo.Departments[inx].Name);
							cnode.Tag = this.Session.OpenObject(depInfo.Departments[inx].DeparmentOID);

							var categories = this._Session.CategoriesManager.GetObjectsCategories(new[] { depInfo.Departments[inx].DeparmentOID });
							var category = categories[0];
							int iconIndex = IconManager.GetIconIndex(this._Session, category, IconManager.IconTypes.CategoryObject);
							cnode.ImageIndex = iconIndex;
							cnode.SelectedImageIndex = iconIndex;

							node.Nodes.Add(cnode);

							// Добавление пустого дочернего узла если имеются подразделения
							if (depInfo.Departments[inx].Departments != null && depInfo.Departments[inx].Departments.Length > 0)
								cnode.Nodes.Add(_DUMMY_NODE);
						}
					}
				}
				else if (DS.OIDExtensions.IsEquals(holder.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID))
				{
					// Adding top departments
					var allDepartments = this._UsersAndDepartmentsManager.GetAllDepartmentsInfo();
					DeparmentInfo[] topDepartments = null;
					if (allDepartments != null && allDepartments.Length > 0)
					{
						// A department whose parent OID equals its own OID counts as top-level.
						// For example, entries (A, parent A) and (B, parent A) give only A.
						topDepartments = allDepartments.Where(depInf => DS.OIDExtensions.IsEquals(depInf.DeparmentOID, depInf.ParentDepartmentOID)).ToArray();
					}

					if (topDepartments != null && topDepartments.Length > 0)
					{
						for (int inx = 0; inx < topDepartments.Length; inx++)
						{
							TreeNode cnode = new TreeNode(topDepartments[inx].Name);
							cnode.Tag = this.Session.OpenObject(topDepartments[inx].DeparmentOID);

							var categories = this._Session.CategoriesManager.GetObjectsCategories(new[] { topDepartments[inx].DeparmentOID });
							var category = categories[0];
							int iconIndex = IconManager.GetIconIndex(this._Session, category, IconManager.IconTypes.CategoryObject);
							cnode.ImageIndex = iconIndex;
							cnode.SelectedImageIndex = iconIndex;

							node.Nodes.Add(cnode);

							if (topDepartments[inx].Departments != null && topDepartments[inx].Departments.Length > 0)
								cnode.Nodes.Add(_DUMMY_NODE);
						}
					}
				}
				else
				{
					// Fallback for other holders: members of the child-departments attribute are
					// read through a container sorted by the category's display attribute.
					var children = holder[_Tag_EDMS_FIELD_CHILD_DEPARTMENTS];
					var displayAttrDescr = holder.Category.DisplayAttribute;

					using (IObjectContainer container = children.OpenChildrenObjectsContainer())
					{
						// The queried holders outlive the container because they are stored in
						// node Tags, so the container must not dispose them; _DisposeNodeTags
						// releases them later.
						container.AutoDisposeQueryObjects = false;

						container.FetchedAttributes.Clear();
						container.FetchedAttributes.Add(displayAttrDescr.Tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag);

						DS.PropertySort xPropertySort = new DS.PropertySort();
						xPropertySort.SetPropertyTag(displayAttrDescr.Tag);

						container.SortOrders.Add(new DS.SortOrder(xPropertySort, 0));

						var contObjs = container.GetObjectOIDs(0, true);
						if (contObjs != null && contObjs.Length > 0)
						{
							var userLists = container.QueryObjects(0, false);
							// Counts are requested for the OIDs from GetObjectOIDs, while nodes
							// are built from QueryObjects. Both calls are therefore expected to
							// return the same objects in the same order.
							int[] childrenCounts = this._Session.ObjectDataManager.GetChildrenCount(contObjs, new[] { _Tag_EDMS_FIELD_CHILD_DEPARTMENTS }, true);

							for (int inx = 0; inx < userLists.Length; inx++)
							{
								TreeNode cnode = new TreeNode(userLists[inx].DisplayName);
								cnode.Tag = userLists[inx];

								int iconIndex = IconManager.GetIconIndex(userLists[inx].Session, userLists[inx].Category, IconManager.IconTypes.CategoryObject);
								cnode.ImageIndex = iconIndex;
								cnode.SelectedImageIndex = iconIndex;

								node.Nodes.Add(cnode);

								// Добавление пустого дочернего узла если имеются подразделения
								if (childrenCounts[inx] != 0)
									cnode.Nodes.Add(_DUMMY_NODE);
							}
						}
					}
				}

				this._TreeView.EndUpdate();
			}
		}

		/// <summary>
		/// Depth-first: grandchildren release their holders before their parent does. The
		/// collection itself is not cleared; the caller does that.
		/// </summary>
		private static void _DisposeNodeTags(TreeNodeCollection nodes)
		{
			foreach (TreeNode child in nodes)
			{
				_DisposeNodeTags(child.Nodes);
				IObjectHolder childHolder = child.Tag as IObjectHolder;
				if ((object)childHolder != null)
				{
					childHolder.Dispose();
				}
			}
		}

		/// <summary>
		/// Loads the members of a tree node into the list and resets the favorite actions to
		/// disabled. The node kind picks the source container and the columns. Department nodes
		/// known to the manager are drawn directly from department info and return early.
		/// Containers that show everything get a combined AND restriction that hides the system
		/// user and, depending on flags, departments and distribution lists.
		/// </summary>
		private void _FillUserList(IObjectHolder holder)
		{
			this._AddToFavorite.Enabled = false;
			this._RemoveFromFavorite.Enabled = false;

			bool showAll = true;

			using (new SystemWaitCursor())
			{
				// A fresh AND restriction is built for each fill; its parts are gathered into the
				// list below.
				this._ContainerRestriction = new DS.TableRestriction() { RestrictionType = DS.resAND.ConstVal };

				List<object> parts = new List<object>();

				IObjectPropertyHolder childrenPropHolder = null;

				// The previous container is disposed unless it is the search container, which
				// stays open for the search node.
				if (this._CurrentContainer != null && (object)this._CurrentContainer != (object)this._FindResultsContainer)
				{
					this._CurrentContainer.Dispose();
				}

				this._CurrentContainer = null;

				// Columns are resolved against the current user's category for every node kind.
				var category = this.User.Category;

				string[] columnNames = null;

				// Null means the search-results node. It reuses the search container and, when a
				// search has updated it, starts the filter with the search control's restriction.
				if (holder == null)
				{
					columnNames = _COLUMN_NAMES_SEARCH_RESULTS;

					if (this._FindContainerUpdated)
					{
						var xRestriction = this._SearchControl.Restriction;

						if (xRestriction != null)
						{
							parts.Add(xRestriction.Value);
						}
					}

					this._CurrentContainer = this._FindResultsContainer;
				}
				else if ((object)holder == (object)this.User)
				{
					// The favorites node lists the user's EDMS_FIELD_EXECUTORS members, with all
					// search-result columns and the full filter.
					columnNames = _COLUMN_NAMES_SEARCH_RESULTS;
					childrenPropHolder = holder[EDMS_FIELD_EXECUTORS];

					if (childrenPropHolder != null)
					{
						this._CurrentContainer = childrenPropHolder.OpenChildrenObjectsContainer();
					}

				}
				else if (_IsAddressBook(holder))
				{
					// Address books, distribution lists, special executors and department heads
					// set showAll to false, so their containers get no restriction below.
					showAll = false;
					columnNames = _COLUMN_NAMES_DISPLAY_NAME_ONLY;
					childrenPropHolder = holder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookFolder.Attributes.Records.Tag];

					if (childrenPropHolder != null)
					{
						this._CurrentContainer = childrenPropHolder.OpenChildrenObjectsContainer();
					}

				}
				else if (_IsDistributionList(holder))
				{
					showAll = false;
					columnNames = _COLUMN_NAMES_DISPLAY_AND_DESCRIPTION;
					childrenPropHolder = holder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookFolder.Attributes.Records.Tag];

					if (childrenPropHolder != null)
					{
						this._CurrentContainer = childrenPropHolder.OpenChildrenObjectsContainer();
					}

				}
				else if(_IsSpecialExecutors(holder) || this._IsDepartmentsHeads(holder))
				{
					showAll = false;
					columnNames = _COLUMN_NAMES_DISPLAY_AND_DESCRIPTION;
					childrenPropHolder = holder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS];

					if (childrenPropHolder != null)
					{
						this._CurrentContainer = childrenPropHolder.OpenChildrenObjectsContainer();
					}
				}
				else
				{
					columnNames = _COLUMN_NAMES_DISPLAY_POSITION_AND_DESCRIPTION;

					// A department known to the manager is shown from its info through
					// RefreshByDeparmentInfos, together with the caller's explicit OID set. No
					// container is opened and the rest of the method is skipped.
					var depInfo = this._UsersAndDepartmentsManager.GetDepartmentInfo(holder.Id);

					if (depInfo != null)
					{
						var columnsTags = this._GetColumnsTags(columnNames, this.User.Category);

						string[] colNames = new string[columnsTags.Length];
						for (int inx = 0; inx < columnsTags.Length; inx++)
						{
							colNames[inx] = columnsTags[inx].DisplayName;
						}

						this._ContainerListView.RefreshByDeparmentInfos(this._Session, depInfo, this._GetGroupUsersInTableRestriction(), colNames);
						return;
					}
					else
					{
						// Otherwise the list comes from OpenParentObjectsContainer on the holder's
						// Department attribute. A holder whose category lacks that attribute
						// throws with the personal-list-not-found message.
						childrenPropHolder = holder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag];

						if (childrenPropHolder == null)
						{
							throw new Exception(Resource.PersonalListNotFound);
						}

						this._CurrentContainer = childrenPropHolder.OpenParentObjectsContainer();
					}

				}

				var columns = this._GetColumnsTags(columnNames, category);

				// The loop runs at most once and serves as a block that can be left early with
				// break; a null container skips it.
				while (this._CurrentContainer != null)
				{
					this._CurrentContainer.FetchedAttributes.Clear();

					for (int columnInx = 0; columnInx < columns.Length; columnInx++)
					{
						this._CurrentContainer.FetchedAttributes.Add(columns[columnInx]);

						// For an OID-typed column, an object rule pairs the column's index with
						// the DisplayName tag.
						if (columns[columnInx].Tag.Type == (int)DS.ptOID.ConstVal)
						{
							this._CurrentContainer.ObjectRules.Add(new DS.TableObjectRule(columnInx, Schema.PropertyTags.DisplayName));
						}
					}

					// considering messagging custom properties
					this._CurrentContainer.FetchedAttributes.Add(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.LoginTime);


					// Restricted node kinds stop here with only the columns set. So does the
					// search node until a search has updated its container.
					if (!showAll || (holder == null && !this._FindContainerUpdated))
					{
						break;
					}

					// not to see system user
					parts.Add(_TABLE_RESTRICTION_NOT_SYSTEM_USER);

					// Departments are hidden unless DepartamentSelect asks for them.
					if (!this._DepartamentSelect)
					{
						parts.Add(_TABLE_RESTRICTION_NOT_DEPARTMENT);
					}

					if (!this._DistributionListsVisiblity)
					{
						// With distribution lists hidden, objects whose category is in the cached
						// list are excluded by negating the category match.
						parts.Add( new TableRestrictionHelper(DS.resNOT.ConstVal, _BuildOrCategoryRestriction(this._DistributionListCategories)).GetRestriction());
					}

					if (this._TableRestriction != null)
					{
						parts.Add(this._TableRestriction.Value);
					}

					// The last part is an OR: an object passes as an active employee or, when
					// enabled, as a department or distribution list. For example,
					// DepartamentSelect true with lists visible gives OR(active employee, category
					// among the department and list categories).
					List<IRestrictionHelper> typeHelpers = new List<IRestrictionHelper>();
					typeHelpers.Add(_TABLE_RESTRICTION_COMPLEX_ACTIVE_EMPLOYEE);

					List<DS.OID> categoriesFilter = new List<DS.OID>();
					if (this._DepartamentSelect)
					{
						categoriesFilter.Add(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID);
					}

					if (_DistributionListsVisiblity)
					{
						categoriesFilter.AddRange(this._DistributionListCategories );
					}
					
					if (categoriesFilter.Count > 0)
					{
						typeHelpers.Add(_BuildOrCategoryRestriction(categoriesFilter.ToArray()));
					}

					TableRestrictionHelper helper = new TableRestrictionHelper(DS.resOR.ConstVal, typeHelpers.ToArray());
					parts.Add(helper.GetTableRestriction());

					this._ContainerRestriction.Restriction = parts.ToArray();

					if (this._ContainerRestriction.Restriction == null || this._ContainerRestriction.Restriction.Length == 0)
						break;

					this._CurrentContainer.Restriction = this._ContainerRestriction;

					break;
				}

				// Header texts come from the resolved attributes' display names, so a dropped
				// column has no header either.
				string[] displayColNames = new string[columns.Length];
				for (int inx = 0; inx < columns.Length; inx++)
				{
					displayColNames[inx] = columns[inx].DisplayName;
				}

				// _CurrentContainer can still be null here, for example with no search container
				// yet or a missing attribute, and is passed on unchanged.
				this._ContainerListView.Refresh(this._CurrentContainer, displayColNames);

				// Reset after each fill, so the search restriction is used only by the fill that
				// directly follows an update.
				this._FindContainerUpdated = false;
			}
		}

		/// <summary>
		/// Gathers the object OIDs that TableRestriction limits the list to. They come from
		/// multi-valued ObjectOID restrictions at its top level and one nested level. Returns null
		/// when no restriction names ObjectOID. For example, one top-level restriction on ObjectOID
		/// with values [a, b, a] gives the set {a, b}.
		/// </summary>
		private Dictionary<DS.OID, object> _GetGroupUsersInTableRestriction()
		{
			Dictionary<DS.OID, object> result = null;

			if (this.TableRestriction != null)
			{
				if (this.TableRestriction != null)
				{
					if (this.TableRestriction.Value.Restriction != null)
					{
						if (this.TableRestriction.Value.Restriction.Length > 0)
						{
							for (int subRestrictInx = 0; subRestrictInx < this.TableRestriction.Value.Restriction.Length; subRestrictInx++)
							{
								var elem = this.TableRestriction.Value.Restriction[subRestrictInx];
								if (elem != null)
								{
									if (elem is DS.PropertyRestriction)
									{
										DS.PropertyRestriction propertyRestriction = (DS.PropertyRestriction)elem;
										if (propertyRestriction.PropertyValue.PropertyTag.Id == Schema.PropertyTags.ObjectOID.Id)
										{
											if (result == null)
											{
												result = new Dictionary<DS.OID, object>();
											}

											// Only a multi-valued OID value is read; an ObjectOID
											// restriction of another type creates the set but adds
											// nothing to it.
											if (propertyRestriction.PropertyValue.PropertyTag.Type == (int)(DS.ptOID.ConstVal | DS.ptfMultiValue.ConstVal))
											{
												DS.OID[] oids = propertyRestriction.PropertyValue.Value.GetMVoidVal();
												for (int oidInx = 0; oidInx < oids.Length; oidInx++)
												{
													if (result == null)
													{
														result = new Dictionary<DS.OID, object>();
													}

													if (!result.ContainsKey(oids[oidInx]))
													{
														result[oids[oidInx]] = null;
													}
												}
											}
										}
									}
									else if (elem is DS.TableRestriction)
									{
										DS.TableRestriction tableElement = (DS.TableRestriction)elem;
										if (tableElement.Restriction != null)
										{
											for (int tableSubInx = 0; tableSubInx < tableElement.Restriction.Length; tableSubInx++)
											{
												if (tableElement.Restriction[tableSubInx] != null)
												{
													// Entries inside a nested table restriction must be
													// PropertyRestriction values; the direct cast throws
													// InvalidCastException for anything else.
													DS.PropertyRestriction propertyRestriction = (DS.PropertyRestriction)tableElement.Restriction[tableSubInx];
													if (propertyRestriction.PropertyValue.PropertyTag.Id == Schema.PropertyTags.ObjectOID.Id)
													{
														if (result == null)
														{
															result = new Dictionary<DS.OID, object>();
														}

														if (propertyRestriction.PropertyValue.PropertyTag.Type == (int)(DS.ptOID.ConstVal | DS.ptfMultiValue.ConstVal))
														{
															DS.OID[] oids = propertyRestriction.PropertyValue.Value.GetMVoidVal();
															for (int oidInx = 0; oidInx < oids.Length; oidInx++)
															{
																if (result == null)
																{
																	result = new Dictionary<DS.OID, object>();
																}

																if (!result.ContainsKey(oids[oidInx]))
																{
																	result[oids[oidInx]] = null;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Finds the category of the objects held in the holder's Records attribute; null when the
		/// holder has no category or no such attribute. _IsAddressBook and _IsDistributionList both
		/// classify folders by it.
		/// </summary>
		private ICategoryDescriptionHolder _GetContainedObjectsCategory(IObjectHolder holder)
		{
			ICategoryDescriptionHolder result = null;

			var category = holder.Category;
			if (category != null)
			{
				var attrHolder = category[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookFolder.Attributes.Records.Tag];

				if (attrHolder != null)
				{
					result = attrHolder.ContainedCategory;
				}
			}

			return result;
		}

		/// <summary>
		/// A folder counts as an address book when its records are mail users or a subcategory of
		/// them.
		/// </summary>
		private bool _IsAddressBook(IObjectHolder holder)
		{
			bool result = false;

			var category = this._GetContainedObjectsCategory(holder);
			if (category != null)
			{
				result = category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.CategoryOID);
			}

			return result;
		}

		/// <summary>
		/// A folder counts as a distribution list when its records are distribution lists or a
		/// subcategory of them.
		/// </summary>
		private bool _IsDistributionList(IObjectHolder holder)
		{
			bool result = false;

			var category = this._GetContainedObjectsCategory(holder);
			if (category != null)
			{
				result = category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.CategoryOID);
			}

			return result;
		}

		/// <summary>
		/// Identified by a fixed dictionary OID, unlike the category-based checks above.
		/// </summary>
		private bool _IsSpecialExecutors(IObjectHolder holder)
		{
			return DS.OIDExtensions.IsEquals(holder.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SpecialExecutors.DictionaryID);
		}

		private bool _IsDepartmentsHeads(IObjectHolder holder)
		{
			return DS.OIDExtensions.IsEquals(holder.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.DepartmentHeadsDictionary.DictionaryID);
		}

		/// <summary>
		/// Builds a property-type restriction comparing the object's category OID with the
		/// multi-valued list of OIDs. Callers negate it to hide those categories or OR it in to
		/// admit them.
		/// </summary>
		private IRestrictionHelper _BuildOrCategoryRestriction(DS.OID[] oids)
		{
			TableRestrictionHelper categoryHelper = new TableRestrictionHelper(_RESTRICTION_TYPE_PROPERTY);

			DS.PropertyValue pvCategory = new DS.PropertyValue();
			pvCategory.SetMVoidVal(oids);

			var azureObjCategoryoOrNode = new DS.ObjectProperty(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, pvCategory);
			// The tag type is switched to multi-valued OID to match the array value set above.
			azureObjCategoryoOrNode.PropertyTag.Type = (int)(DS.ptOID.ConstVal | DS.ptfMultiValue.ConstVal);
			categoryHelper.Add(new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, azureObjCategoryoOrNode, DS.relopEQ.ConstVal));
			return categoryHelper;
		}

		/// <summary>
		/// Loads children just before expansion. A node whose Tag is null, like the search-results
		/// node, reaches _ProcessNode as null and is ignored.
		/// </summary>
		private void _TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			this._ProcessNode(e.Node, (IObjectHolder)e.Node.Tag);
		}

		/// <summary>
		/// Fills the list for the newly selected node and notifies listeners; skipped while
		/// _SkeepNodesProcessing is set.
		/// </summary>
		private void _TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node == null || this._SkeepNodesProcessing)
			{
				return;
			}

			IObjectHolder node = (IObjectHolder)e.Node.Tag;

			this._FillUserList(node);

			this._RaiseSelectionChangedEvent();
		}

		/// <summary>
		/// Builds the set of favorite OIDs once, from the user's EDMS_FIELD_EXECUTORS attribute.
		/// Returns null, without caching, when the user's category lacks that attribute; an
		/// attribute without a value gives an empty set.
		/// </summary>
		Dictionary<DS.OID, object> UserPrivateUsersList
		{
			get
			{
				if (this._UserPrivateUsersList == null)
				{
					var pr = this.User[EDMS_FIELD_EXECUTORS];
					if (pr == null)
						return null;

					this._UserPrivateUsersList = new Dictionary<DS.OID, object>(Conv.OID.EqualityComparer.Instance);

					if (pr.Exists)
					{
						DS.OID[] oids = pr.OIDs;
						for (int inx = 0; inx < oids.Length; inx++)
						{
							this._UserPrivateUsersList[oids[inx]] = null;
						}
					}
				}

				return this._UserPrivateUsersList;
			}
		}

		/// <summary>
		/// The add-group and remove-group actions are always shown and enabled together.
		/// </summary>
		private void _ChekVisibleDistributionGroupContextMenu(bool visible)
		{
			this._AddNewDistributionGroup.Visible = visible;
			this._AddNewDistributionGroup.Enabled = visible;

			this._RemoveDistributionGroup.Visible = visible;
			this._RemoveDistributionGroup.Enabled = visible;
		}

		/// <summary>
		/// Records the item and sets the context actions for it. Distribution lists get open group
		/// plus the group actions. Any other item gets open user and the favorite actions, enabled
		/// according to whether it is already a favorite.
		/// </summary>
		private void _CheckActions(DS.OID h)
		{
			this._SelectedObjectOID = h;
			TreeNode treeNode = this._TreeView.SelectedNode;

			IObjectHolder selectedFolderHolder = null;
			if (treeNode != null)
			{
				IObjectHolder folderHolder = (IObjectHolder)treeNode.Tag;
				if ((object)folderHolder != null)
				{
					selectedFolderHolder = folderHolder;
				}
			}


			using (var seletedObjectHolder = this._Session.OpenObject(_SelectedObjectOID))
			{
				if (seletedObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.CategoryOID))
				{
					// A user outside the distribution-list operators group, or with no tree node
					// selected, gets the group actions only in the folder whose OID is the act-as
					// user's. Operators with a selected folder get them in every folder.
					if (!this.Session.IsUserInGroups(new[] { DistributionGroup.USER_GROUP_DISTRIBUTION_LIST_OPERATORS })[0] || selectedFolderHolder == null)
					{
						bool isTargetFolder = false;
						if (selectedFolderHolder != null)
						{
							isTargetFolder = Conv.OID.Equals(selectedFolderHolder.Id, this.Session.ActAsUserOID);
						}

						this._AddToFavorite.Enabled = false;
						this._AddToFavorite.Visible = false;

						this._RemoveFromFavorite.Enabled = false;
						this._RemoveFromFavorite.Visible = false;

						this._OpenUserMenuItem.Enabled = false;
						this._OpenUserMenuItem.Visible = false;

						


						this._OpenGroup.Enabled = true;
						this._OpenGroup.Visible = true;

						this._ChekVisibleDistributionGroupContextMenu(isTargetFolder);

						return;
					}

					this._AddToFavorite.Enabled = false;
					this._AddToFavorite.Visible = false;

					this._RemoveFromFavorite.Enabled = false;
					this._RemoveFromFavorite.Visible = false;

					this._OpenUserMenuItem.Enabled = false;
					this._OpenUserMenuItem.Visible = false;

					this._OpenGroup.Enabled = true;
					this._OpenGroup.Visible = true;

					this._ChekVisibleDistributionGroupContextMenu(true);
					return;
				}
			}

			// Reached for any item that is not a distribution list; the group actions are hidden
			// in every branch below.
			this._OpenUserMenuItem.Enabled = true;
			this._OpenUserMenuItem.Visible = true;

			this._OpenGroup.Enabled = false;
			this._OpenGroup.Visible = false;

			this._AddToFavorite.Visible = true;
			this._RemoveFromFavorite.Visible = true;

			this._ChekVisibleDistributionGroupContextMenu(false);

			// Every row inside the favorites node is already a favorite, so only removal is
			// offered.
			if ((IObjectHolder)this._TreeView.SelectedNode.Tag == this.User)
			{
				//если это Текущий сотрудник нельзя добавлять в избранное
				this._AddToFavorite.Enabled = false;
				this._RemoveFromFavorite.Enabled = true;

				this._ChekVisibleDistributionGroupContextMenu(false);
				return;
			}

			if (this.UserPrivateUsersList != null)
			{
				if (UserPrivateUsersList.ContainsKey(h))
				{
					this._AddToFavorite.Enabled = false;
					this._RemoveFromFavorite.Enabled = true;

					this._ChekVisibleDistributionGroupContextMenu(false);
					return;
				}
				else
				{
					this._AddToFavorite.Enabled = true;
					this._RemoveFromFavorite.Enabled = false;

					this._ChekVisibleDistributionGroupContextMenu(false);
					return;
				}
			}
			else
			{
				// Without a favorites attribute the user has no list, so both favorite actions are
				// hidden.
				this._AddToFavorite.Visible = false;
				this._RemoveFromFavorite.Visible = false;

				this._ChekVisibleDistributionGroupContextMenu(false);
				return;
			}
		}

		/// <summary>
		/// Sets the actions for the reported item before the list shows its context menu.
		/// </summary>
		private void _ContainerListView_OnBeforeContextMenuShow(DS.OID h)
		{
			this._CheckActions(h);
		}

		/// <summary>
		/// A non-empty OID updates the actions; an empty or unspecified one only disables the
		/// favorite actions. Listeners are notified in both cases.
		/// </summary>
		private void _ContainerListView_OnBeforeItemSelect(DS.OID h)
		{
			if (!Conv.OID.IsEmptyOrUnspecified(h))
			{
				this._CheckActions(h);
			}
			else
			{
				this._AddToFavorite.Enabled = false;
				this._RemoveFromFavorite.Enabled = false;
			}

			this._RaiseSelectionChangedEvent();
		}

		/// <summary>
		/// Checking an item asks the resolver to choose its addresses. An aborted choice unchecks
		/// the item again, and a completed one stores the addresses under its OID. When
		/// ChooseAddress returns false, nothing is stored and the check stays. Unchecking removes
		/// stored addresses only for contacts.
		/// </summary>
		private void _ContainerListView_OnItemChecked(DS.OID h, bool check)
		{
			ContactAddressResolver addressResolver = new ContactAddressResolver(this._Session);

			if (check)
			{
				Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2[] addresses;
				bool isAbort = false;
				if (addressResolver.ChooseAddress(this, h, out addresses, out isAbort))
				{
					if (isAbort)
					{
						this._ContainerListView.UncheckItem(h);
					}
					else
					{
						this._AddAddressDescriptions(h, addresses);
					}
				}
			}
			else
			{
				if (addressResolver.IsContact(h))
				{
					if (this._ContactToAddressHolder.ContainsKey(h))
					{
						this._ContactToAddressHolder.Remove(h);
					}
				}
			}

			this._RaiseSelectionChangedEvent();
		}

		private void _AddAddressDescriptions(DS.OID contactID, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2[] addresses)
		{
			ContactAddressHolder holder = new ContactAddressHolder(contactID, addresses);
			this._ContactToAddressHolder[contactID] = holder;
		}

		/// <summary>
		/// The summary label is updated before listeners run, so handlers see the same selection
		/// the label shows.
		/// </summary>
		private void _RaiseSelectionChangedEvent()
		{
			this._RefeshExecutorsLabel();

			if (this.SelectionChanged != null)
			{
				this.SelectionChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Joins the display names of SelectedItems and the names of SelectedAddresses with "; ".
		/// For example, items Ann and Bob plus address Sales give "Ann; Bob; Sales"; with nothing
		/// selected the label is empty.
		/// </summary>
		private void _RefeshExecutorsLabel()
		{
			string text = string.Empty;

			List<string> colOList = new List<string>();

			var emails = this._Session.GetObjectsDisplayNames(this.SelectedItems);

			if (emails != null && emails.Length > 0)
			{
				colOList.AddRange(emails);
			}

			var addreses = this.SelectedAddresses;
			if (addreses != null)
			{
				for (int inx = 0; inx < addreses.Length; inx++)
				{
					colOList.Add(addreses[inx].Name);
				}
			}

			if (colOList.Count > 0)
			{
				text = string.Join("; ", colOList.ToArray());
			}

			this._ExecutorsLabel.Text = text;
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Forwards the list's double-click to ItemDoubleClicked subscribers with the original
		/// event args.
		/// </summary>
		private void listView1_OnItemDoubleClicked(object sender, EventArgs e)
		{
			if (this.ItemDoubleClicked != null)
			{
				this.ItemDoubleClicked(this, e);
			}
		}


		#region ControlSearch event handling

		/// <summary>
		/// Public entry to the same search that the search control's events trigger.
		/// </summary>
		public void DoSearch()
		{
			this._DoSearch();
		}

		/// <summary>
		/// Selects the search-results node, then asks the manager to search users by the field and
		/// value of the selected search line. The results are shown with the search-result columns.
		/// </summary>
		private void _DoSearch()
		{
			// set focus on search results node
			this._SkeepNodesProcessing = true;
			// The flag keeps AfterSelect from filling the list for the search node, because the
			// results are loaded below. The finally block clears it even if the selection throws.
			try
			{
				if (this._TreeView.SelectedNode != this._FindResultsNode)
				{
					this._TreeView.SelectedNode = this._FindResultsNode;
				}
			}
			finally
			{
				this._SkeepNodesProcessing = false;
			}

			string[] columnNames = _COLUMN_NAMES_SEARCH_RESULTS;

			string value = string.Empty;
			DS.OID objOID = Conv.OID.Unspecified;
			Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.SearchFields searchField = Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.SearchFields.AllFields;
			// A line without an attribute searches all fields with the text of its first edit
			// control. Display name and description search by text; position and department search
			// by the OID of the chosen object and leave the text empty. A line with no edit
			// controls searches with an empty text and an unspecified OID.
			if (this._SearchControl.SelectedSearchLine.Attribute == null)
			{
				if (this._SearchControl.SelectedSearchLine.EditControls != null && this._SearchControl.SelectedSearchLine.EditControls.Length > 0)
				{
					value = this._SearchControl.SelectedSearchLine.EditControls[0].FormattedValue;
				}

			}
			else
			{
				if (DS.TPropertyTagExtensions.IsEquals(this._SearchControl.SelectedSearchLine.Attribute.Tag, Schema.PropertyTags.DisplayName))
				{
					searchField = SearchFields.ByName;
					if (this._SearchControl.SelectedSearchLine.EditControls != null && _SearchControl.SelectedSearchLine.EditControls.Length > 0)
					{
						value = this._SearchControl.SelectedSearchLine.EditControls[0].FormattedValue;
					}
				}

				//description
				if (DS.TPropertyTagExtensions.IsEquals(this._SearchControl.SelectedSearchLine.Attribute.Tag, Schema.ObjectWithDescription.Attributes.Description.Tag))
				{
					searchField = SearchFields.ByDescription;
					if (this._SearchControl.SelectedSearchLine.EditControls != null && this._SearchControl.SelectedSearchLine.EditControls.Length > 0)
					{
						value = this._SearchControl.SelectedSearchLine.EditControls[0].FormattedValue;
					}
				}

				if (DS.TPropertyTagExtensions.IsEquals(this._SearchControl.SelectedSearchLine.Attribute.Tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag))
				{
					searchField = SearchFields.ByPosition;
					if (this._SearchControl.SelectedSearchLine.EditControls != null
						&& this._SearchControl.SelectedSearchLine.EditControls.Length > 0
						&& this._SearchControl.SelectedSearchLine.EditControls[0].Value is DS.OID)
					{
						objOID = (DS.OID)this._SearchControl.SelectedSearchLine.EditControls[0].Value;
					}
				}

				if (DS.TPropertyTagExtensions.IsEquals(this._SearchControl.SelectedSearchLine.Attribute.Tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Department.Tag))
				{
					searchField = SearchFields.ByDepartment;
					if (this._SearchControl.SelectedSearchLine.EditControls != null
						&& this._SearchControl.SelectedSearchLine.EditControls.Length > 0
						&& this._SearchControl.SelectedSearchLine.EditControls[0].Value is DS.OID)
					{
						objOID = (DS.OID)this._SearchControl.SelectedSearchLine.EditControls[0].Value;
					}

				}
			}


			// The OID set from TableRestriction is passed to RefreshByUserInfos together with the
			// results.
			var userInfos = this._UsersAndDepartmentsManager.SearchUsers(searchField, value, objOID);

			var columnsTags = this._GetColumnsTags(columnNames, this.User.Category);

			string[] colNames = new string[columnsTags.Length];
			for (int inx = 0; inx < columnsTags.Length; inx++)
			{
				colNames[inx] = columnsTags[inx].DisplayName;
			}


			this._ContainerListView.RefreshByUserInfos(this._Session, userInfos, this._GetGroupUsersInTableRestriction(), colNames);
		}



		/// <summary>
		/// Drops the search container and rebuilds the tree, but only after OnLoad, so a clear
		/// before loading does not build the tree early.
		/// </summary>
		private void _SearchControl_OnClearRequested(object sender, EventArgs e)
		{
			if (this._FindResultsContainer != null)
			{
				this._FindResultsContainer.Dispose();
				this._FindResultsContainer = null;
			}

			if (this._Loaded)
			{
				this.Refresh();
			}
		}


		/// <summary>
		/// Marks the control as loaded for _SearchControl_OnClearRequested.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			this._Loaded = true;
			base.OnLoad(e);
		}

		private void _SearchControl_OnSearchRequested(object sender, EventArgs e)
		{
			this._DoSearch();
		}

		private void _SearchControl_OnSearchRequestedByTimeout(object sender, EventArgs e)
		{
			this._DoSearch();
		}

		#endregion

		#endregion

		#region ~Level 1

		/// <summary>
		/// Finds a node by a backslash path of node texts, expanding each intermediate node so
		/// BeforeExpand loads its children before the next step. Paths end with a backslash, as
		/// _BuildNodeLocationString writes them. For "A\B\", text "A" matches and another backslash
		/// follows, so A is expanded and the search continues with "B\"; its only backslash ends
		/// the path, and B is returned.
		/// </summary>
		private bool _FindNode(TreeNodeCollection nodesCollection, string locationString, out TreeNode node)
		{
			if (string.IsNullOrEmpty(locationString))
			{
				node = null;
				return false;
			}

			int firstIslachOccurence = locationString.IndexOf("\\");
			// A string with no backslash is taken whole as the node text.
			string nodeText = firstIslachOccurence == -1 ? locationString : locationString.Substring(0, firstIslachOccurence);

			for (int inx = 0; inx < nodesCollection.Count; inx++)
			{
				if (nodesCollection[inx].Text != nodeText) continue;
				node = nodesCollection[inx];
				if (locationString.IndexOf("\\", firstIslachOccurence + 1) == -1) return true;


				node.Expand();
				return this._FindNode(nodesCollection[inx].Nodes, locationString.Substring(firstIslachOccurence + 1), out node);
			}

			node = null;
			return false;
		}

		#endregion

		#region IPersistComponentSettings Member
		bool _LoadComponentSettingsDone;

		/// <summary>
		/// Restores the saved tree state once. Each saved path is found and expanded, then the
		/// saved node is made visible and selected. The search control restores its own settings
		/// only when an attribute name was saved. Timed searches are off while this runs; finally
		/// switches them back on and marks the load done, even after an exception.
		/// </summary>
		public void LoadComponentSettings()
		{
			if (this._LoadComponentSettingsDone)
			{
				return;
			}

			this._SearchControl.DisableSearchByTimeout = true;
			try
			{
				this._Settings.Reload();

				var strCol = this._Settings.DepartmentExpandedNodes;
				if (strCol != null)
				{
					for (int inx = 0; inx < strCol.Count; inx++)
					{
						TreeNode tnode = null;
						if (this._FindNode(this._TreeView.Nodes, strCol[inx], out tnode))
						{
							tnode.Expand();
						}
					}
				}

				var selectedStr = this._Settings.DepartmentSelectedNode;
				if (!String.IsNullOrEmpty(selectedStr))
				{
					TreeNode tnode = null;
					if (this._FindNode(this._TreeView.Nodes, selectedStr, out tnode))
					{
						tnode.EnsureVisible();
						this._TreeView.SelectedNode = tnode;
					}
				}

				if (!String.IsNullOrEmpty(this._Settings.SearchSelectedAttribuite))
				{
					this._SearchControl.LoadComponentSettings();
				}
			}
			finally
			{
				this._SearchControl.DisableSearchByTimeout = false;
				this._LoadComponentSettingsDone = true;
			}
		}

		/// <summary>
		/// Pressing Down in the simple search line moves focus to the list and hands it the key
		/// message. Returning true keeps the key from being processed again.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Down && this._SearchControl != null &&
				this._SearchControl.SimpleSearch && this._SearchControl.SelectedSearchLine.SearchLineControl.ContainsFocus)
			{
				this._ContainerListView.Focus();
				this._ContainerListView.PreProcessMessage(ref msg);
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		public void ResetComponentSettings()
		{
			this._Settings.Reset();
		}

		/// <summary>
		/// Stores the deepest expanded paths, the selected node's path and the search attribute's
		/// name (empty when none is selected), then persists them.
		/// </summary>
		public void SaveComponentSettings()
		{
			StringCollection strCol = new StringCollection();
			this._BuildExpandedLocationStrings(null, this._TreeView.Nodes, ref strCol);

			StringBuilder strBuilder = new StringBuilder();
			this._BuildNodeLocationString(this._TreeView.SelectedNode, ref strBuilder);

			this._Settings.DepartmentExpandedNodes = strCol;
			this._Settings.DepartmentSelectedNode = strBuilder.ToString();
			this._Settings.SearchSelectedAttribuite = this._SearchControl.SelectedAttribute != null ? this._SearchControl.SelectedAttribute.Name : string.Empty;

			this._Settings.Save();
		}

		/// <summary>
		/// Prefixes each ancestor's text, so the result runs from root to node and ends with a
		/// backslash: node B under root A gives "A\B\". A null node leaves the builder empty.
		/// </summary>
		void _BuildNodeLocationString(TreeNode node, ref StringBuilder strBuilder)
		{
			if (node == null)
				return;
			strBuilder.Insert(0, node.Text + @"\");

			var parentNode = node.Parent;
			if (parentNode == null) return;

			this._BuildNodeLocationString(parentNode, ref strBuilder);
		}

		/// <summary>
		/// Records only the deepest expanded nodes, because restoring one of them with _FindNode
		/// expands all its ancestors too. Returns whether any node in the collection was expanded.
		/// With a null node, as at the top level, nothing is recorded for the collection itself.
		/// </summary>
		bool _BuildExpandedLocationStrings(TreeNode node, TreeNodeCollection nodesCollection, ref StringCollection strCol)
		{
			this._SkeepNodesProcessing = true;
			try
			{
				bool hasExpandedChild = false;
				for (int inx = 0; inx < nodesCollection.Count; inx++)
				{
					// A node counts only when it is expanded and has children. For example, root A
					// expanded with child B expanded but no expanded grandchildren, plus a
					// collapsed root C, records only "A\B\".
					if (nodesCollection[inx].IsExpanded && nodesCollection[inx].Nodes.Count != 0)
					{
						hasExpandedChild = true;
						this._BuildExpandedLocationStrings(nodesCollection[inx], nodesCollection[inx].Nodes, ref strCol);
					}
				}

				if (!hasExpandedChild)
				{
					if (node != null)
					{
						StringBuilder sb = new StringBuilder();
						this._BuildNodeLocationString(node, ref sb);

						strCol.Add(sb.ToString());
					}

				}

				return hasExpandedChild;
			}
			finally
			{
				this._SkeepNodesProcessing = false;
			}
		}


		bool _SaveSettings;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool SaveSettings
		{
			get { return this._SaveSettings; }
			set { this._SaveSettings = value; }
		}

		/// <summary>
		/// Forwards to the Settings object, replacing the type-name key set in the constructor.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string SettingsKey
		{
			get { return this._Settings.SettingsKey; }
			set { this._Settings.SettingsKey = value; }
		}

		#endregion

		/// <summary>
		/// Handlers are neither stored nor invoked, so subscribing has no effect.
		/// </summary>
		public event OnBeforeItemClickedEventHandler OnBeforeTreeViewMenuShow
		{
			add { }
			remove { }
		}

		/// <summary>
		/// A right click on a node of the EDMS address-book category shows the tree menu only to
		/// distribution-list operators, selecting the node first so the add action targets it. The
		/// user's node also gets the menu when its text differs from the unformatted FavoritesText
		/// resource; the favorites node's text is that resource formatted with the user's name.
		/// </summary>
		private void _TreeView_MouseClick(object sender, MouseEventArgs e)
		{
			TreeNode node = this._TreeView.GetNodeAt(e.X, e.Y);

			if (e.Button == MouseButtons.Right && node != null && node.Tag != null)
			{
				IObjectHolder holder = node.Tag as IObjectHolder;
				if (holder.Category != null)
				{
					if (holder.Category.Name == "JalmeZo.System.Messaging.Address book.EDMS")
					{
						if (!this.Session.IsUserInGroups(new[] { DistributionGroup.USER_GROUP_DISTRIBUTION_LIST_OPERATORS })[0]) return; //если текущий пользователь не принадлежит группе админов рассылки, то не показывать меню

						this._TreeView.SelectedNode = node;

						this._AddNewDistributionGroup.Visible = true;
						this._AddNewDistributionGroup.Enabled = true;
						this._ContextMenuTree.Show(this._TreeView, e.Location);
					}
				}
				if (node.Tag == this.User && node.Text.CompareTo(Resource.FavoritesText) != 0)
				{
					this._TreeView.SelectedNode = node;

					this._AddNewDistributionGroup.Visible = true;
					this._AddNewDistributionGroup.Enabled = true;
					this._ContextMenuTree.Show(this._TreeView, e.Location);
				}

			}
		}

		#region DEPRECATE
		/// <summary>
		/// Builds an AND over the given values, each an OR over the Attributes columns. Display
		/// name and description use _RELOP_CONTENT on the column itself; position and department
		/// use it on the referenced object's DisplayName through a sub-restriction. A null array
		/// yields an empty restriction. For the value "ann" with columns Display name and Position,
		/// the result is AND(OR(DisplayName match "ann", Position sub-match "ann")).
		/// </summary>
		public DS.TableRestriction? BuildSearchAllFieldsRestrict(string[] values)
		{
			if (values == null)
			{
				return new DS.TableRestriction();
			}

			// Table фильтра
			var _Table = new DS.TableRestriction() { RestrictionType = DS.resAND.ConstVal, Restriction = new object[values.Length] };
			var attrs = this.Attributes;
			// фильтр по строкам
			for (int inxRow = 0; inxRow < values.Length; inxRow++)
			{
				var rowLiteral = values[inxRow];
				rowLiteral = rowLiteral.Trim();

				// Values are trimmed first. A column with any other name leaves its slot in the OR
				// array null.
				var _TableSub = new DS.TableRestriction() { RestrictionType = DS.resOR.ConstVal, Restriction = new object[attrs.Length] };

				// фильтр по колонкам
				for (int inxCol = 0; inxCol < attrs.Length; inxCol++)
				{
					var nameAttr = attrs[inxCol].Name;
					switch (nameAttr)
					{
						case "Display name":
						case "Description":
							DS.PropertyRestriction prop = new DS.PropertyRestriction();
							prop.PropertyTag = attrs[inxCol].Tag;
							prop.relop = _RELOP_CONTENT;
							prop.PropertyValue.PropertyTag = attrs[inxCol].Tag;
							prop.PropertyValue.Value.SetstrVal(rowLiteral);

							_TableSub.Restriction[inxCol] = prop;
							break;
						case "Position":
						case EDMS_FIELD_DEPARTMENT:
							DS.SubRestriction subRestrict = new DS.SubRestriction();

							// Subobjects column tag
							subRestrict.PropertyTagSubObject = attrs[inxCol].Tag;

							DS.PropertyRestriction prop1 = new DS.PropertyRestriction();
							prop1.PropertyTag = Schema.PropertyTags.DisplayName;
							prop1.relop = _RELOP_CONTENT;
							prop1.PropertyValue.PropertyTag = prop1.PropertyTag;
							prop1.PropertyValue.Value.SetstrVal(rowLiteral);

							subRestrict.Restriction.RestrictionType = _RESTRICTION_TYPE_PROPERTY;
							subRestrict.Restriction.Restriction = new object[] { prop1 };

							_TableSub.Restriction[inxCol] = subRestrict;
							break;
					}
				}

				_Table.Restriction[inxRow] = _TableSub;
			}

			return _Table;
		}

		#endregion
		/// <summary>
		/// Lays out the control. The main split keeps the fixed info panel with the selection label
		/// in Panel1 and the main panel in Panel2. The main panel holds a second split, with the
		/// tree on the left and the search panel and list on the right. The tree, list and search
		/// events are wired to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepartmentControl));
			this._SelectorSplitContainer = new System.Windows.Forms.SplitContainer();
			this._TreeView = new System.Windows.Forms.TreeView();
			this._SearchPanel = new System.Windows.Forms.Panel();
			this._MainSplitContainer = new System.Windows.Forms.SplitContainer();
			this._InfoPanel = new System.Windows.Forms.Panel();
			this._ExecutorsLabel = new System.Windows.Forms.Label();
			this._Infolabel = new System.Windows.Forms.Label();
			this._MainPanel = new System.Windows.Forms.Panel();
			this._ContainerListView = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.ContainerListView();
			this._SearchControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchControl();
			((System.ComponentModel.ISupportInitialize)(this._SelectorSplitContainer)).BeginInit();
			this._SelectorSplitContainer.Panel1.SuspendLayout();
			this._SelectorSplitContainer.Panel2.SuspendLayout();
			this._SelectorSplitContainer.SuspendLayout();
			this._SearchPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._MainSplitContainer)).BeginInit();
			this._MainSplitContainer.Panel1.SuspendLayout();
			this._MainSplitContainer.Panel2.SuspendLayout();
			this._MainSplitContainer.SuspendLayout();
			this._InfoPanel.SuspendLayout();
			this._MainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _SelectorSplitContainer
			// 
			resources.ApplyResources(this._SelectorSplitContainer, "_SelectorSplitContainer");
			this._SelectorSplitContainer.Name = "_SelectorSplitContainer";
			// 
			// _SelectorSplitContainer.Panel1
			// 
			this._SelectorSplitContainer.Panel1.Controls.Add(this._TreeView);
			// 
			// _SelectorSplitContainer.Panel2
			// 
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
			// _SearchPanel
			// 
			this._SearchPanel.Controls.Add(this._SearchControl);
			resources.ApplyResources(this._SearchPanel, "_SearchPanel");
			this._SearchPanel.Name = "_SearchPanel";
			// 
			// _MainSplitContainer
			// 
			resources.ApplyResources(this._MainSplitContainer, "_MainSplitContainer");
			this._MainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this._MainSplitContainer.Name = "_MainSplitContainer";
			// 
			// _MainSplitContainer.Panel1
			// 
			this._MainSplitContainer.Panel1.Controls.Add(this._InfoPanel);
			// 
			// _MainSplitContainer.Panel2
			// 
			this._MainSplitContainer.Panel2.Controls.Add(this._MainPanel);
			this._MainSplitContainer.TabStop = false;
			// 
			// _InfoPanel
			// 
			this._InfoPanel.Controls.Add(this._ExecutorsLabel);
			this._InfoPanel.Controls.Add(this._Infolabel);
			resources.ApplyResources(this._InfoPanel, "_InfoPanel");
			this._InfoPanel.Name = "_InfoPanel";
			// 
			// _ExecutorsLabel
			// 
			resources.ApplyResources(this._ExecutorsLabel, "_ExecutorsLabel");
			this._ExecutorsLabel.Name = "_ExecutorsLabel";
			this._ExecutorsLabel.AutoEllipsis = true;
			// 
			// _Infolabel
			// 
			resources.ApplyResources(this._Infolabel, "_Infolabel");
			this._Infolabel.Name = "_Infolabel";
			// 
			// _MainPanel
			// 
			this._MainPanel.Controls.Add(this._SelectorSplitContainer);
			resources.ApplyResources(this._MainPanel, "_MainPanel");
			this._MainPanel.Name = "_MainPanel";
			// 
			// _ContainerListView
			// 
			this._ContainerListView.DisabledItems = new DS.OID[0];
			resources.ApplyResources(this._ContainerListView, "_ContainerListView");
			this._ContainerListView.Filter = false;
			this._ContainerListView.MultiSelect = false;
			this._ContainerListView.Name = "_ContainerListView";
			this._ContainerListView.OnBeforeContextMenuShow += new OnBeforeItemClickedEventHandler(this._ContainerListView_OnBeforeContextMenuShow);
			this._ContainerListView.OnBeforeItemSelect += new OnBeforeItemClickedEventHandler(this._ContainerListView_OnBeforeItemSelect);
			this._ContainerListView.OnItemChecked += new OnItemCheckedEventHandler(this._ContainerListView_OnItemChecked);
			this._ContainerListView.OnItemDoubleClicked += new System.EventHandler(this.listView1_OnItemDoubleClicked);
			// 
			// _SearchControl
			// 
			resources.ApplyResources(this._SearchControl, "_SearchControl");
			this._SearchControl.EnableObjectSelectButton = false;
			this._SearchControl.MinimumSize = new System.Drawing.Size(300, 30);
			this._SearchControl.Name = "_SearchControl";
			this._SearchControl.OnSearchRequested += new System.EventHandler(this._SearchControl_OnSearchRequested);
			this._SearchControl.OnSearchRequestedByTimeout += new System.EventHandler(this._SearchControl_OnSearchRequestedByTimeout);
			this._SearchControl.OnClearRequested += new System.EventHandler(this._SearchControl_OnClearRequested);
			// 
			// DepartmentControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._MainSplitContainer);
			this.DoubleBuffered = true;
			this.Name = "DepartmentControl";
			this._SelectorSplitContainer.Panel1.ResumeLayout(false);
			this._SelectorSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._SelectorSplitContainer)).EndInit();
			this._SelectorSplitContainer.ResumeLayout(false);
			this._SearchPanel.ResumeLayout(false);
			this._MainSplitContainer.Panel1.ResumeLayout(false);
			this._MainSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._MainSplitContainer)).EndInit();
			this._MainSplitContainer.ResumeLayout(false);
			this._InfoPanel.ResumeLayout(false);
			this._InfoPanel.PerformLayout();
			this._MainPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region ISearchControlSite Members

		/// <summary>
		/// Set only by the Session setter, to the employee category's search-result columns. It is
		/// exposed to the search control through ISearchControlSite and iterated by
		/// BuildSearchAllFieldsRestrict.
		/// </summary>
		public IAttributeDescriptionHolder[] Attributes
		{
			get;
			private set;
		}


		Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession ISearchControlSite.Session
		{
			get
			{
				return this._Session;
			}
		}
		#endregion

		/// <summary>
		/// Releases the cached user, dictionary, search and current containers, the users
		/// dictionary, every address-book holder and the designer components. The manager is
		/// disposed under _LockRoot with its exceptions swallowed. _Disposed is set in the same
		/// lock, so the lazy getter cannot hand out a new manager afterwards.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Disposable.TryDisposeAndClear(ref this._User);
				Disposable.TryDisposeAndClear(ref this._DepartmentDictionary);

				Disposable.TryDisposeAndClear(ref this._FindResultsContainer);
				Disposable.TryDisposeAndClear(ref this._CurrentContainer);


				Disposable.TryDisposeAndClear(ref this._UsersDictionary);

				if (this._AddressBooksDictionary != null)
				{
					foreach (var ownerAndAddrBook in this._AddressBooksDictionary)
					{
						ownerAndAddrBook.Value.Dispose();
					}

					this._AddressBooksDictionary = null;
				}

				if ((this.components != null))
				{
					this.components.Dispose();
				}

				lock (this._LockRoot)
				{
					try
					{
						Disposable.TryDisposeAndClear(ref this.__UsersAndDepartmentsManager);
					}
					catch (Exception)
					{
					}

					this._Disposed = true;
				}
			}

			base.Dispose(disposing);
		}




		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// When true, Refresh adds every address book; otherwise ShowRoutingAddressBooks decides
		/// whether only the EDMS books are added.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowAddressBooks
		{
			get; set;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowRoutingAddressBooks
		{
			get; set;
		}
	}

}
