/*
 * Lets the user pick a nomenclature from a department tree filtered by year, and create or delete
 * nomenclatures in a department's year folder. On activation it reads the user's groups and
 * department to choose the tree root and the edit rights, fills the tree, and loads the list for
 * the selected department and year. Tree selection and year changes reload that list through one
 * refresh method, which caches the last department and year it loaded. Every change recomputes the
 * action states from these rights and the list contents. The year folder and the list container
 * are held as fields and released together before each reload and at shutdown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.TemplateLibrary;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using SchemaAccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using SchemaBusinessFolder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using SchemaDepartment = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
using SchemaDepartmentDictionary = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary;
using SchemaEmployee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using SchemaFolder = Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Folder;
using SchemaGroups = Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Groups;
using SchemaNomenclature = Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Nomenclature;
using SchemaObjectWithNomenklature = Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.ObjectWithNomenklature;
using String = System.String;

namespace Dravodor.JalmeZo.EDMS.Plugins.Nomenclature
{
	/// <summary>
	/// Компонент выбора номенклатуры
	/// </summary>
	[ToolboxItem(false)]
    [Browsable(false)]
	public class NomenklatureChooseInplaceForm : BasePropertiesControl,
		ISelectionProvider2, System.Configuration.IPersistComponentSettings
	{
		/// <summary>
		/// Form identifier returned by FormUniqueName; being static, it is the same for every
		/// instance.
		/// </summary>
		public static string UniqueName = typeof(NomenklatureChooseInplaceForm).FullName;

		/// <summary>
		/// True only for administrators or members of SchemaGroups.UserGroupOperators, as set in
		/// _CheckUserRights; it gates create and delete unless the in-department operator rule
		/// applies.
		/// </summary>
		private bool _ModificationAllowed = false;
		private bool _IsUserGroupOperatorsInDepartment = false;
		/// <summary>
		/// True when the user belongs to SchemaGroups.UserGroupOperators (first entry of the group
		/// check); such users may always choose.
		/// </summary>
		private bool _IsBoolOperators = false;

		private readonly Settings _Settings = new Settings();
		/// <summary>
		/// Year folder for the current department and year, cloned from a query; owned here and
		/// disposed in _ReleaseContainers.
		/// </summary>
		private IObjectHolder _NomenkFolderObject = null;
		/// <summary>
		/// Children container opened from _NomenkFolderObject and shown in the list; released
		/// together with the folder.
		/// </summary>
		private IObjectContainer _NomenkContainer = null;
		private DS.OID _CurrentUserDepartment = OID.Unspecified;
		/// <summary>
		/// Together with _CurrentYear, the key of the last list load; _RefreshContainerControl
		/// skips reloading while both are unchanged.
		/// </summary>
		private DS.OID _CurrentSelectedDepartment = OID.Unspecified;
		private string _CurrentYear = String.Empty;
		/// <summary>
		/// Set by the AfterSave handler of a new nomenclature so _ActionCreate_Perform can tell
		/// whether the modal form actually saved.
		/// </summary>
		private bool _NewNomenclatureSaved = false;

		/// <summary>
		/// Root of the department tree, opened in _CheckUserRights and disposed at Shutdown.
		/// </summary>
		private IObjectHolder _DepartmentDictionaryHolder = null;
		private SelectionModeEnum _SelectionMode;
		private DS.TableRestriction? _ContentsRestriction = null;

		private bool _SaveSettings = true;

		private IContainer components = null;
		private Panel _PanelYear;
		private Label _LabelYear;
		private SplitContainer _SplitContainerMain;
		private NumericUpDown _NumericUpDownYear;
		private ObjectsTreeViewControl _ObjectsTreeViewControl;
		private ObjectContainerControl _ObjectContainerControl;


		public NomenklatureChooseInplaceForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Hides the danger button allowing the user to enter to the design mode.
		/// </summary>
		private void _HideDesigModeButton()
		{
			// The collection container may be absent, in which case nothing is hidden.
			if (InplaceFormCollectionContainer != null)
			{
				InplaceFormCollectionContainer.ActionDesignModeVisibility = false;
			}
		}

		protected override string FormUniqueName
		{
			get
			{
				return NomenklatureChooseInplaceForm.UniqueName;
			}
		}

		protected override string FormText
		{
			get
			{
				return Resources.MessageBoxCaption;
			}
		}

		protected override string[] StandardActionNamesToHide
		{
			get
			{
				return new string[]
                {
					StandardActionNames.ActionSaveObject,
					StandardActionNames.ActionSaveObjectAndCloseForm,
					StandardActionNames.ActionDeleteObject
				};
			}
		}

		protected override string MessageBoxCaption
		{
			get
			{
				return Resources.MessageBoxCaption;
			}
		}

		#region Operators

		private void _ActionDelete_Perform()
		{
			// -1 means no row is selected, and then nothing is deleted.
			int selectionIndex = GetFirstSelectedIndex();

			if (selectionIndex != -1)
			{
				DS.OID nomenkOid = GetObjectOID(selectionIndex);

				if (_NomenkFolderObject != null)
				{
					string currentNomenkName;
					using (IObjectHolder nomenkHolder = ObjectHolder.Session.OpenObject(nomenkOid))
					{
						// Only an empty folder may be deleted: if its Documents attribute has any
						// child, the user is warned and the method stops before asking.
						using (IObjectContainer container = nomenkHolder[SchemaBusinessFolder.Attributes.Documents.Tag].OpenChildrenObjectsContainer())
						{
							if (container.Count > 0)
							{
								MessageBox.Show(Resources.TheFolderIsNotEmpty,
									MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								return;
							}
						}

						// Re-fetches the display name so the confirmation shows the current server
						// value rather than a cached one.
						nomenkHolder.ReSetFetchedAttributes(new DS.TPropertyTag[] { PropertyTags.DisplayName });
						currentNomenkName = nomenkHolder.DisplayName;
					}

					string message = String.Format(Resources.MessageAskDeleteNomenclature, currentNomenkName);

					if (MessageBox.Show(this, message, MessageBoxCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) ==
						DialogResult.OK)
					{
						// Deletion only unlinks the nomenclature from the year folder's
						// Nomenklatures attribute and saves the folder; the list is then reloaded
						// and the buttons recomputed.
						IObjectPropertyHolder objectProperty = _NomenkFolderObject[SchemaFolder.Attributes.Nomenklatures.Tag];
						_NomenkFolderObject.RemoveObjects(objectProperty.Attribute, new DS.OID[] { nomenkOid });
						_NomenkFolderObject.SaveChanges();

						_ObjectContainerControl.Reload();
						UpdateActionsButtons();
					}
				}
			}
		}

		private void _ActionCreate_Perform()
		{
			_NewNomenclatureSaved = false;

			// The year folder is found by its display name, which is the year as text, e.g. 2024
			// gives "2024".
			string folderName = _NumericUpDownYear.Value.ToString();
			DS.OID departmentOid = _CurrentSelectedDepartment;

			using (IObjectHolder departmentHolder = ObjectHolder.Session.OpenObject(departmentOid))
			{
				IObjectHolder NomenkFolder = _GetNomenclatureFolder(departmentHolder, folderName);

				try
				{
					if (NomenkFolder == null)
					{
						// With no folder for that year yet, a new one is created under the
						// department's Folders attribute and named with the year; it stays unsaved
						// until a nomenclature in it is saved.
						NomenkFolder = departmentHolder.CreateObject(
                            departmentHolder.Category[SchemaObjectWithNomenklature.Attributes.Folders.Tag],
                            departmentHolder.Category[SchemaObjectWithNomenklature.Attributes.Folders.Tag].ContainedCategory);

						NomenkFolder[NomenkFolder.Category.DisplayAttribute.Tag].StringValue = folderName;
					}

					IObjectHolder newNomenclature = null;
					using (IWindowForm form = FormManager.CreateNewForm(NomenkFolder,
						NomenkFolder.Category[SchemaFolder.Attributes.Nomenklatures.Tag],
						NomenkFolder.Category[SchemaFolder.Attributes.Nomenklatures.Tag].ContainedCategory,
						this, false, out newNomenclature))
					{
						// The department is preset on the new nomenclature before the form is
						// shown.
						newNomenclature[SchemaNomenclature.Attributes.Department.Tag].OID = departmentOid;

						newNomenclature.AfterSave += createdNomenclature_AfterSave;

						form.ShowModal();

						// A newly created year folder is saved only after the nomenclature was
						// saved; if the user cancels, the finally block disposes the unsaved
						// folder.
						if (_NewNomenclatureSaved && NomenkFolder.IsNew)
						{
							NomenkFolder.SaveChanges();
						}

						if (_NewNomenclatureSaved)
						{
							// Clearing the cached year defeats the early return in
							// _RefreshContainerControl, so the list reloads even though department
							// and year are unchanged.
							_CurrentYear = String.Empty;
							_RefreshContainerControl(departmentHolder);
							UpdateActionsButtons();
						}
					}
				}
				finally
				{
					// _GetNomenclatureFolder returns a clone, and CreateObject a new holder;
					// either way this method owns it and disposes it here.
					Disposable.TryDisposeAndClear(ref NomenkFolder);
				}
			}
		}

		private void createdNomenclature_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			_NewNomenclatureSaved = true;
		}

		private void _ActionChoose_Perform()
		{
			OnSelectedObjectsChoosed(new CancelEventArgs());
		}

		protected override void
			UpdateActionsButtons()
		{
			base.UpdateActionsButtons();

			bool canCreateFolder = false;
			// A department can hold nomenclatures only if it belongs to the
			// SchemaObjectWithNomenklature category; that decides create rights for users with
			// modification rights.
			DS.OID branchOid = _CurrentSelectedDepartment;

			if (!OID.IsEmptyOrUnspecified(branchOid))
			{
				canCreateFolder = ObjectHolder.Session.CategoriesManager.IsObjectBelongToCategory(
					branchOid, SchemaObjectWithNomenklature.Category.OID);
			}

			IAction actionChooseNomenclature =
				_FindActionByName(ActionNames.ActionChooseNomenclature);
			IAction actionCreateNomenclature =
				_FindActionByName(ActionNames.ActionCreateNomenclature);
			IAction actionDeleteNomenclature =
				_FindActionByName(ActionNames.ActionDeleteNomenclature);

		    // Before the action manager exists, or if any of the three actions is not registered,
		    // states are left untouched.
		    if (actionCreateNomenclature == null || actionChooseNomenclature == null ||
		        actionDeleteNomenclature == null)
		    {
		        return;
		    }
		    // Operators in a department without full rights may create or delete only in their own
		    // department; e.g. a user whose department is D gets Create enabled on D and disabled
		    // on any other node. Everyone else follows _ModificationAllowed.
		    if (!_ModificationAllowed && _IsUserGroupOperatorsInDepartment)
			{
                if (OID.Equals(_CurrentUserDepartment, branchOid))
				{
					actionCreateNomenclature.Enabled = true;
				}
				else
				{
					actionCreateNomenclature.Enabled = false;
				}
			}
			else
			{
				actionCreateNomenclature.Enabled = canCreateFolder && _ModificationAllowed;
			}

			// Choose and Delete need at least one listed nomenclature; with no container or an
			// empty one both are disabled, while Create can still be enabled.
			if (_ObjectContainerControl.ObjectContainer != null &&
				_ObjectContainerControl.ObjectContainer.Count > 0)
			{
				if (!_ModificationAllowed && _IsUserGroupOperatorsInDepartment)
				{
                    if (OID.Equals(_CurrentUserDepartment, branchOid))
					{
						actionDeleteNomenclature.Enabled = true;
					}
					else
					{
						actionDeleteNomenclature.Enabled = false;
					}
				}
				else
				{
					actionDeleteNomenclature.Enabled = _ModificationAllowed;
				}

				// Choosing is only offered in single-select mode. Operators-in-department may
				// choose only when the selected node is the tree root, which for them is their own
				// department.
				if (SelectionMode == SelectionModeEnum.SingleSelect)
				{
					if (_IsBoolOperators)
					{
						actionChooseNomenclature.Enabled = true;
					}
					else if (_IsUserGroupOperatorsInDepartment)
					{
                        if (Equals(_DepartmentDictionaryHolder.Id, branchOid))
						{
							actionChooseNomenclature.Enabled = true;
						}
						else
						{
							actionChooseNomenclature.Enabled = false;
						}
					}
					else
					{
						actionChooseNomenclature.Enabled = true;
					}
				}
				else
				{
					actionChooseNomenclature.Enabled = false;
				}
			}
			else
			{
				actionChooseNomenclature.Enabled = false;
				actionDeleteNomenclature.Enabled = false;
			}
		}

		private IAction _FindActionByName(string name)
		{
			// Actions can be updated before the action manager is assigned, so a missing manager
			// yields null instead of an exception.
			if (_ActionManager == null)
			{
				return null;
			}

			return _ActionManager.FindAction(name);
		}

		#endregion Operators

		#region Init

		protected override void ActivateRoutine()
		{
			// Done before the base activation so the design-mode button is already hidden when the
			// form appears.
			_HideDesigModeButton();
			base.ActivateRoutine();

			_LoadControlsValues();
		}

		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init(objectHolder, objectSite, creation);
			_InitializeControls();
		}

		private void _InitializeControls()
		{
			// Columns are built only once; Shutdown clears them, so the next Init builds them
			// again.
			if (_ObjectContainerControl.Columns.Count == 0)
			{
				ICategoryDescriptionHolder nomenkCategoryDescription =
					ObjectHolder.Session.CategoriesManager.FindCategories(
						new string[] { "JalmeZo.Business logic.Nomenclature.Nomenclature" })[0];

				IDataGridViewFieldSettingsCollection columns = _ObjectContainerControl.Columns;

				IDataGridViewFieldSettings categoryCol =
					columns.Add(nomenkCategoryDescription["Category"],
						typeof(DataGridViewImageColumn));

				// Rows with no category image show the first image of the icon list.
				categoryCol.DataGridViewColumn.DefaultCellStyle.NullValue =
					IconManager.ImageList.Images[0];

				IDataGridViewFieldSettings nameCol =
					columns.Add(nomenkCategoryDescription[PropertyTags.DisplayName]);
				nameCol.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				IDataGridViewFieldSettings indexCol =
					columns.Add(nomenkCategoryDescription["Index"]);

				indexCol.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
		}

		private void _LoadControlsValues()
		{
			// Handlers are attached before the tree is filled for a new object and after it for an
			// existing one; the explicit refresh at the end loads the list in both cases.
			if (IsNew)
			{
				_AdviseOnControlEvents();
			}

			// Limits the tree to the Departments and Display name attributes of department
			// dictionaries and departments, so only the department hierarchy is shown.
			CategoriesNamesCollection customCategoiesNamesCollection = new CategoriesNamesCollection();

			AttributeNamesCollection attributeCollectionDepDictionary = customCategoiesNamesCollection.Add(
				"JalmeZo.Business logic.Department dictionary");
			attributeCollectionDepDictionary.Add("Departments");
			attributeCollectionDepDictionary.Add("Display name");


			AttributeNamesCollection attributeCollectionDepartment = customCategoiesNamesCollection.Add(
				"JalmeZo.Business logic.Department");
			attributeCollectionDepartment.Add("Departments");
			attributeCollectionDepartment.Add("Display name");

			// Must run before the tree is filled, since it opens _DepartmentDictionaryHolder,
			// which becomes the root.
			_CheckUserRights();

			_ObjectsTreeViewControl.AppendRootObject(_DepartmentDictionaryHolder, customCategoiesNamesCollection);
			// Expands the root node on load.
			_ObjectsTreeViewControl.ExpandedLocationStrings = new string[]
            {
				_DepartmentDictionaryHolder.GetLocationString(LocationStringDetection.DetectByAllContainers)
			};

			if (!IsNew)
			{
				_AdviseOnControlEvents();
			}

			_RefreshContainerControl(_ObjectsTreeViewControl.SelectedObject);
			UpdateActionsButtons();
		}

		private void _CheckUserRights()
		{
            DS.OID userOid = ObjectHolder.Session.ActAsUserOID;

			// One OID and one tag are requested, so the result is read as row 0, value 0.
			IPropertyValueHolder[][] userDepartmentProperty =
				ObjectHolder.Session.GetObjectsProperties(
					new DS.OID[] { userOid },
					new DS.TPropertyTag[] { SchemaDepartment.Attributes.Department.Tag });

			if (userDepartmentProperty[0] != null)
			{
                if (userDepartmentProperty[0][0].Exists)
                {
                    _CurrentUserDepartment = userDepartmentProperty[0][0].Property.GetoidVal();
                }
			}

		    // Result flags follow the order of the OIDs passed: operators, operators in
		    // department, administrators.
		    bool[] isUserGroupOnEntry = ObjectHolder.Session.IsUserInGroups(
				new DS.OID[]
				{
					SchemaGroups.UserGroupOperators,
					SchemaGroups.UserGroupOperatorsInDepartment,
					SchemaAccessControl.Objects.AdministratorsGroupOID
				});

			_IsBoolOperators = isUserGroupOnEntry[0];
			_IsUserGroupOperatorsInDepartment = isUserGroupOnEntry[1];
			Boolean isAdmin = isUserGroupOnEntry[2];

			_ModificationAllowed = false;

			// Administrators and operators see the whole department dictionary and may modify.
			// Others get their own department as root, or the whole dictionary if it is not set.
			if (_IsBoolOperators || isAdmin)
			{
				_DepartmentDictionaryHolder =
					ObjectHolder.Session.OpenObject(
						SchemaDepartmentDictionary.Folder.OID);

				_ModificationAllowed = true;
			}
			else
			{
				IPropertyValueHolder[][] userProperty =
					ObjectHolder.Session.GetObjectsProperties(
						new[] { userOid },
						new DS.TPropertyTag[] { SchemaEmployee.Attributes.Department.Tag });

				if (userProperty[0] != null && userProperty[0][0].Exists)
				{
					_DepartmentDictionaryHolder =
						ObjectHolder.Session.OpenObject(
							userProperty[0][0].Property.GetoidVal());
				}
				else
				{
					_DepartmentDictionaryHolder =
						ObjectHolder.Session.OpenObject(
							SchemaDepartmentDictionary.Folder.OID);
				}
			}

			_DepartmentDictionaryHolder.SetRoot();
		}

		#endregion Init


		#region Properties

		public string SelectedDepartment
		{
			// The selection is exchanged as a tree location string, which is also what the
			// settings persist.
			get
			{
				return _ObjectsTreeViewControl.SelectionLocationString;
			}
			set
			{
				_ObjectsTreeViewControl.SelectionLocationString = value;
			}
		}

		#endregion

		#region Control events processing
		/// <summary>
		/// A new tree selection reloads the list for that department and the current year.
		/// </summary>
		private void _ObjectsTreeViewControl_AfterSelect(object sender, EventArgs e)
		{
			_RefreshContainerControl(_ObjectsTreeViewControl.SelectedObject);
			UpdateActionsButtons();
		}

		#endregion Control events processing


		#region ISelectionProvider2 Members

		public SelectionModeEnum SelectionMode
		{
			get
			{
				return _SelectionMode;
			}
			// Action states depend on the mode, so they are recomputed on every assignment.
			set
			{
				_SelectionMode = value;

				UpdateActionsButtons();
			}
		}

		public DS.TableRestriction? ContentsRestriction
		{
			get
			{
				return _ContentsRestriction;
			}
			set
			{
				_ContentsRestriction = value;
			}
		}

		public bool AreAllSelected
		{
			get
			{
				return false;
			}
		}

		public int GetFirstSelectedIndex()
		{
			return _ObjectContainerControl.Selection.GetFirstSelectedIndex();
		}

		public int GetSelectedRowCount()
		{
			return 1;
		}

		/// <summary>
		/// Returns -1 for any start index, so a caller walking the selection stops after the first
		/// index.
		/// </summary>
		public int GetNextSelectedIndex(int startIndex)
		{
			return -1;
		}

		public DS.OID GetObjectOID(int selectedIndex)
		{
			return _ObjectContainerControl.Selection.GetObjectOID(selectedIndex);
		}

		public void SetSelection(DS.OID[] objectOIDs)
		{
			_ObjectContainerControl.Selection.SetSelection(objectOIDs);
		}

		public void ResetSelection()
		{
			_ObjectContainerControl.Selection.ResetSelection();
		}

		public event CancelEventHandler SelectedObjectsChoosed;

		/// <summary>
		/// Raised both by the Choose action and by choosing in the list, where it is first checked
		/// against the user's rights.
		/// </summary>
		protected virtual void OnSelectedObjectsChoosed(CancelEventArgs e)
		{
			if (SelectedObjectsChoosed != null)
				SelectedObjectsChoosed(this, e);
		}

		#endregion

		/// <summary>
		/// Looks up the department's child folder whose display name equals folderName, asking for
		/// at most one object. Returns null if the department has no Folders property or no folder
		/// matches; otherwise a clone that the caller must dispose.
		/// </summary>
		private IObjectHolder _GetNomenclatureFolder(IObjectHolder department, string folderName)
		{
			IObjectHolder nomenkFolder = null;

			IObjectPropertyHolder objectProperty = department["Folders"];

			if (objectProperty != null)
			{
				using (IObjectContainer container = objectProperty.OpenChildrenObjectsContainer())
				{
                    PropertyRestrictionHelper displayNameProp = new PropertyRestrictionHelper(PropertyTags.DisplayName, folderName, DS.relopEQ.ConstVal);
                    TableRestrictionHelper restrictionHelperist = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { displayNameProp });

                    container.Restriction = restrictionHelperist.GetTableRestriction();

					// The container is disposed when the using block ends, so the clone keeps the
					// result usable afterwards.
					IObjectHolder[] folders = container.QueryObjects(1, false);

					if (folders != null && folders.Length > 0)
					{
						nomenkFolder = folders[0].Clone();
					}
				}
			}

			return nomenkFolder;
		}

		/// <summary>
		/// Shows the list for a department and the spinner's year. Example: with department D and
		/// "2024" already loaded, selecting D again returns at once; changing the year to 2025
		/// releases the old folder and container, finds folder "2025" and shows its children. A
		/// null department clears the list without updating the cached key.
		/// </summary>
		private void _RefreshContainerControl(IObjectHolder department)
		{
			string folderName = _NumericUpDownYear.Value.ToString();

			if (department != null)
			{
				if (OID.Equals(_CurrentSelectedDepartment, department.Id) && !String.IsNullOrEmpty(folderName))
				{
					if (folderName.Equals(_CurrentYear))
					{
						return;
					}
				}

				_CurrentYear = folderName;
				_CurrentSelectedDepartment = department.Id;
			}

			// Existing folder and container are released before new ones are opened; if no folder
			// is found the list ends up empty.
			_ReleaseContainers();

			if (department != null)
			{
				_NomenkFolderObject = _GetNomenclatureFolder(department, folderName);

				if (_NomenkFolderObject != null)
				{
					IObjectPropertyHolder objectProperty = _NomenkFolderObject["Folders"];

					if (objectProperty != null)
					{
						_NomenkContainer = objectProperty.OpenChildrenObjectsContainer();
					}
				}
			}

			_ObjectContainerControl.ObjectContainer = _NomenkContainer;
		}

		#region Owners` interface
		public override ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
		{
			// An open preview in the list may refuse or postpone closing; its answer wins before
			// the base check runs.
			ShutdownStatus status = _ObjectContainerControl.FormPreviewQueryShutdown(shutdownMode);

			if (status != ShutdownStatus.Done)
			{
				return status;
			}

			return base.QueryShutdown(shutdownMode);
		}

		public override void Shutdown()
		{
			// Resetting the cached department makes the next refresh after reactivation reload
			// instead of returning early.
			_CurrentSelectedDepartment = OID.Unspecified;
			_ObjectContainerControl.ForceShutdownFormPreview();

			_ReleaseContainers();

			_ObjectContainerControl.Columns.Clear();

			_UnAdviseOnControlEvents();

			if (_ObjectsTreeViewControl != null)
			{
				_ObjectsTreeViewControl.Clear();
			}

			// The tree is cleared before its root holder is disposed.
			Disposable.TryDisposeAndClear(ref _DepartmentDictionaryHolder);

			base.Shutdown();
		}

		#endregion

		private void _ReleaseContainers()
		{
			// The control is detached before the container it shows is disposed.
			_ObjectContainerControl.ObjectContainer = null;
			Disposable.TryDisposeAndClear(ref _NomenkContainer);
			Disposable.TryDisposeAndClear(ref _NomenkFolderObject);
		}

		private void NomenklatureChooseInplaceForm_Load(object sender, EventArgs e)
		{
			// Replaces the designer default with the current year; the spinner accepts 1980 to
			// 2100.
			_NumericUpDownYear.Value = DateTime.Now.Year;
		}

		#region Advise/UnAdvise

		private void _AdviseOnControlEvents()
		{
			// Each handler attached here is detached in _UnAdviseOnControlEvents, which Shutdown
			// calls.
			_ObjectsTreeViewControl.AfterSelect += new EventHandler(_ObjectsTreeViewControl_AfterSelect);
			_ObjectContainerControl.SelectedObjectsChoosed += new CancelEventHandler(_ObjectContainerControl_SelectedObjectsChoosed);

			_NumericUpDownYear.ValueChanged += new EventHandler(_NumericUpDownYear_ValueChanged);

			_ObjectContainerControl.AfterSelect += new EventHandler(_ObjectContainerControl_AfterSelect);
		}

		private void _ObjectContainerControl_SelectedObjectsChoosed(object sender, CancelEventArgs e)
		{
			// Same choosing rule as the Choose button: operators always, operators-in-department
			// only on their root department, everyone else always. When refused, the event is not
			// forwarded.
			bool canChoose = false;
			if (_IsBoolOperators)
			{
				canChoose = true;
			}
			else if (_IsUserGroupOperatorsInDepartment)
			{
				if (Equals(_DepartmentDictionaryHolder.Id, _CurrentSelectedDepartment))
				{
					canChoose = true;
				}
				else
				{
					canChoose = false;
				}
			}
			else
			{
				canChoose = true;
			}

			if (canChoose)
			{
				OnSelectedObjectsChoosed(e);
			}

		}

		/// <summary>
		/// Row selection changes affect only button states, so the list is not reloaded.
		/// </summary>
		private void _ObjectContainerControl_AfterSelect(object sender, EventArgs e)
		{
			UpdateActionsButtons();
		}

		private void _UnAdviseOnControlEvents()
		{
			_ObjectsTreeViewControl.AfterSelect -= new EventHandler(_ObjectsTreeViewControl_AfterSelect);
			_ObjectContainerControl.SelectedObjectsChoosed -= new CancelEventHandler(_ObjectContainerControl_SelectedObjectsChoosed);

			_NumericUpDownYear.ValueChanged -= new EventHandler(_NumericUpDownYear_ValueChanged);

			_ObjectContainerControl.AfterSelect -= new EventHandler(_ObjectContainerControl_AfterSelect);
		}

		#endregion Advise/UnAdvise

		/// <summary>
		/// A year change reloads the list for the selected department, and the refresh's cache
		/// check lets the new year through.
		/// </summary>
		private void _NumericUpDownYear_ValueChanged(object sender, EventArgs e)
		{
			_RefreshContainerControl(_ObjectsTreeViewControl.SelectedObject);
			UpdateActionsButtons();
		}

		#region IPersistComponentSettings Members

		public void LoadComponentSettings()
		{
			_Settings.Reload();

			try
			{
				// Restores the last selected department location; any failure, such as a node that
				// no longer resolves, is ignored and the tree selection is left as it is.
				string selectedDepartmentOID = _Settings.LastSelectedDepartmentOID;

				if (!String.IsNullOrEmpty(selectedDepartmentOID))
				{
					this.SelectedDepartment = selectedDepartmentOID;
				}
			}
			catch
			{
                // ignored
			}
		}

		public void ResetComponentSettings()
		{
			_Settings.Reset();
		}

		public void SaveComponentSettings()
		{
			try
			{
				// A failure to read the selection is ignored, and the settings are saved anyway
				// with the previous value.
				_Settings.LastSelectedDepartmentOID = this.SelectedDepartment;
			}
			catch
			{
                // ignored
			}
			_Settings.Save();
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

		#endregion

		#region ICommandTarget Members

		public override void ActionPerform(string actionUniqueName)
		{
			// The base handles standard actions first; the three nomenclature actions are then
			// dispatched by name.
			base.ActionPerform(actionUniqueName);

			if (actionUniqueName == ActionNames.ActionChooseNomenclature)
			{
				_ActionChoose_Perform();
			}
			else if (actionUniqueName == ActionNames.ActionCreateNomenclature)
			{
				_ActionCreate_Perform();
			}
			else if (actionUniqueName == ActionNames.ActionDeleteNomenclature)
			{
				_ActionDelete_Perform();
			}

		}

		#endregion

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(NomenklatureChooseInplaceForm));
			this._SplitContainerMain = new SplitContainer();
			this._ObjectsTreeViewControl = new ObjectsTreeViewControl();
			this._ObjectContainerControl = new ObjectContainerControl();
			this._PanelYear = new Panel();
			this._NumericUpDownYear = new NumericUpDown();
			this._LabelYear = new Label();
			this._SplitContainerMain.Panel1.SuspendLayout();
			this._SplitContainerMain.Panel2.SuspendLayout();
			this._SplitContainerMain.SuspendLayout();
			this._PanelYear.SuspendLayout();
			((ISupportInitialize)(this._NumericUpDownYear)).BeginInit();
			this.SuspendLayout();
			// 
			// _SplitContainerMain
			// 
			resources.ApplyResources(this._SplitContainerMain, "_SplitContainerMain");
			this._SplitContainerMain.Name = "_SplitContainerMain";
			// 
			// _SplitContainerMain.Panel1
			// 
			this._SplitContainerMain.Panel1.Controls.Add(this._ObjectsTreeViewControl);
			// 
			// _SplitContainerMain.Panel2
			// 
			this._SplitContainerMain.Panel2.Controls.Add(this._ObjectContainerControl);
			this._SplitContainerMain.TabStop = false;
			// 
			// _ObjectsTreeViewControl
			// 
			this._ObjectsTreeViewControl.AllowDrop = true;
			resources.ApplyResources(this._ObjectsTreeViewControl, "_ObjectsTreeViewControl");
			this._ObjectsTreeViewControl.DragNDropEnabled = false;
			this._ObjectsTreeViewControl.Name = "_ObjectsTreeViewControl";
			// 
			// _ObjectContainerControl
			// 
			resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
			this._ObjectContainerControl.Name = "_ObjectContainerControl";
			this._ObjectContainerControl.SplitterDistance = 108;
			// 
			// _PanelYear
			// 
			this._PanelYear.Controls.Add(this._NumericUpDownYear);
			this._PanelYear.Controls.Add(this._LabelYear);
			resources.ApplyResources(this._PanelYear, "_PanelYear");
			this._PanelYear.Name = "_PanelYear";
			// 
			// _NumericUpDownYear
			// 
			resources.ApplyResources(this._NumericUpDownYear, "_NumericUpDownYear");
			this._NumericUpDownYear.Maximum = new decimal(new int[] { 2100, 0, 0, 0 });
			this._NumericUpDownYear.Minimum = new decimal(new int[] { 1980, 0, 0, 0 });
			this._NumericUpDownYear.Name = "_NumericUpDownYear";
			this._NumericUpDownYear.Value = new decimal(new int[] { 2007, 0, 0, 0 });
			// 
			// _LabelYear
			// 
			resources.ApplyResources(this._LabelYear, "_LabelYear");
			this._LabelYear.Name = "_LabelYear";
			// 
			// NomenklatureChooseInplaceForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._SplitContainerMain);
			this.Controls.Add(this._PanelYear);
			this.Name = "NomenklatureChooseInplaceForm";
			this.Load += new EventHandler(this.NomenklatureChooseInplaceForm_Load);
			this._SplitContainerMain.Panel1.ResumeLayout(false);
			this._SplitContainerMain.Panel2.ResumeLayout(false);
			this._SplitContainerMain.ResumeLayout(false);
			this._PanelYear.ResumeLayout(false);
			this._PanelYear.PerformLayout();
			((ISupportInitialize)(this._NumericUpDownYear)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
