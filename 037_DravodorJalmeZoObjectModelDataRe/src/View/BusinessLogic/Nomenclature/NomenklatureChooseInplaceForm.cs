/*
 * Lets the user pick a nomenclature (a record kept per department and year) inside a host form: a
 * tree on the left shows departments and a grid on the right lists the nomenclatures of the
 * selected department for the year chosen in a numeric box. Tree selection and year changes both
 * go through _RefreshContainerControl, which finds the department's folder named after the year,
 * opens its children container and hands it to the grid. After each refresh UpdateActionsButtons
 * recalculates the toolbar. Toolbar actions choose, create or delete nomenclatures, and creating
 * or deleting is allowed only for users that _CheckUserRights recognises as operators or
 * administrators. Host code reads the selection through the ISelectionProvider2 members and
 * receives the SelectedObjectsChoosed event, and the last selected department location is
 * persisted through IPersistComponentSettings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.FUIS;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using System.Configuration;
using Dravodor.TemplateLibrary;
using String = System.String;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;



namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Nomenclature
{
	/// <summary>
	/// Inplace-форма дл яизбирани на номенклатура
	/// </summary>
	public class NomenklatureChooseInplaceForm : BasePropertiesControl, ISelectionProvider2, IPersistComponentSettings
	{

		/// <summary>
		/// Full type name of the form, returned by FormUniqueName as the form's identifier.
		/// </summary>
		public static string UniqueName = typeof(NomenklatureChooseInplaceForm).FullName;

		
		/// <summary>
		/// Разрешена ли е модификация
		/// </summary>
		private bool _ModificationAllowed = false;
		/// <summary>
		/// Обект - избрана номенклатура (папка). Използва се локално във формата
		/// </summary>
		private IObjectHolder _NomenkFolderObject = null;
		/// <summary>
		/// Контейнер с номенклатури за избрания отдел и година. Използва се локално във формата
		/// </summary>
		private IObjectContainer _NomenkContainer = null;
		/// <summary>
		/// Действие "Избор" - избиране на текущо селектираните обекти
		/// </summary>
		private Dravodor.FUIS.Action _ActionChoose = null;
		/// <summary>
		/// Действие "Създаване" - създаване на нова номенклатура
		/// </summary>
		private Dravodor.FUIS.Action _ActionCreate = null;
		/// <summary>
		/// Действие "Изтриване" - изтриване на селектираната номенклатура
		/// </summary>
		private Dravodor.FUIS.Action _ActionDelete = null;
		/// <summary>
		/// Променлива, която се инициализира при създаване на нова номенклатура и указва дали в рамките на формата е
		/// създадена и записана нова номенклатура
		/// </summary>
		private bool _NewNomenclatureSaved = false;
		/// <summary>
		/// Root object of the department tree, chosen in _CheckUserRights (the whole department
		/// dictionary or the user's own department) and disposed in Shutdown.
		/// </summary>
		private IObjectHolder _DepartmentDictionaryHolder = null;
		/// <summary>
		/// Текущият избран отдел
		/// </summary>
		private DS.OID _CurrentSelectedDepartment = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		/// <summary>
		/// Избраната година
		/// </summary>
		private string _CurrentYear = string.Empty;

		/// <summary>
		/// Starts as the enum value 0; the setter of SelectionMode also refreshes the toolbar.
		/// </summary>
		private SelectionModeEnum _SelectionMode = 0;
		private DS.TableRestriction? _ContentsRestriction = null;
		
		/// <summary>
		/// Конструктор
		/// </summary>
		public NomenklatureChooseInplaceForm()
		{
			this.InitializeComponent();
		}

		protected override string FormUniqueName
		{
			get { return UniqueName; }
		}
		
		/// <summary>
		/// Текст на формата.
		/// </summary>
		protected override string FormText
		{
			get 
			{
				return Resource.MessageBoxCaption; 
			}
		}

		/// <summary>
		/// Кои от стандартните бутони да се скрият
		/// </summary>
		protected override string[] StandardActionNamesToHide
		{
			get
			{
				// The base save, save-and-close and delete actions are hidden; this form adds its
				// own delete action, which removes a nomenclature from its year folder.
				return new string[] 
				{ 
					StandardActionNames.ActionSaveObject,
					StandardActionNames.ActionSaveObjectAndCloseForm,
					StandardActionNames.ActionDeleteObject
				};
			}
		}

		/// <summary>
		/// Инициализиране на бутоните в тулбара на формата
		/// </summary>
		protected override void InitializeActionsButtons()
		{
			// The choose action reuses caption and image resources from the user-department form
			// and raises SelectedObjectsChoosed when performed.
			_ActionChoose = new Dravodor.FUIS.Action();
			_ActionChoose.Name = ActionNames.ActionChooseNomenclature;
			_ActionChoose.Description = UserDepartmentForm.Resource.ActionChooseSelectedCaption;
			_ActionChoose.Image = UserDepartmentForm.Resource.ImageChooseSelected;
			_ActionChoose.Text = UserDepartmentForm.Resource.ActionChooseSelectedCaption;
			_ActionChoose.Perform += new EventHandler(this._ActionChoose_Perform);
			_ActionManager.AppendAction(this._ActionChoose);

			this._ActionCreate = new Dravodor.FUIS.Action();
			this._ActionCreate.Name = ActionNames.ActionCreateNomenclature;
			this._ActionCreate.Description = Resource.ActionCreateNomenclatureDescription;
			this._ActionCreate.Image = Resource.image_CreateNew;
			this._ActionCreate.Text = Resource.ActionCreateNomenclatureCaption;
			this._ActionCreate.Perform += new System.EventHandler(this._ActionCreate_Perform);
			this._ActionManager.AppendAction(this._ActionCreate);
			
			this._ActionDelete = new Dravodor.FUIS.Action();
			this._ActionDelete.Name = ActionNames.ActionDeleteNomenclature;
			this._ActionDelete.Description = Resource.ActionDeleteNomenklatureDescription;
			this._ActionDelete.Image = Resource.image_Delete;
			this._ActionDelete.Text = Resource.ActionDeleteNomenklatureCaption;
			this._ActionDelete.Perform += new System.EventHandler(this._ActionDelete_Perform);
			this._ActionManager.AppendAction(this._ActionDelete);

			// The three custom actions are appended to the action manager before the base class
			// initialises its own.
			base.InitializeActionsButtons();
		}

		protected override string MessageBoxCaption
		{
			get { return Resource.MessageBoxCaption; }
		}

		/// <summary>
		/// Изтриване на селектираната номенклатура. обработка на събитие
		/// </summary>
		private void _ActionDelete_Perform(object sender, System.EventArgs e)
		{
			// -1 means no row is selected, so nothing is deleted.
			int firstSelectedRowIndex = this.GetFirstSelectedIndex();
			if (firstSelectedRowIndex == -1)
				return;

			
			DS.OID selectedOID = this.GetObjectOID(firstSelectedRowIndex);
			if (this._NomenkFolderObject == null)
				return;

			string nomenklatureName;
			
			// The nomenclature is opened in the current session only to check its contents and
			// read its name; the using block disposes it before the user is asked.
			using (IObjectHolder selectedNomenklature = ((ISessionHolder)this.ObjectHolder).Session.OpenObject(selectedOID))
			{
				// A nomenclature that still holds documents is never removed: the user sees a
				// warning and the method returns before any confirmation.
				using(IObjectContainer documents = selectedNomenklature[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag].OpenChildrenObjectsContainer())
				{
					if (documents.Count > 0 )
					{
						MessageBox.Show(Resource.TheFolderIsNotEmpty, this.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
				
				// Fetches the display name again so the confirmation text shows the current name.
				selectedNomenklature.ReSetFetchedAttributes(PropertyTags.DisplayName);
				nomenklatureName = selectedNomenklature.DisplayName;
			}
			
			string message = String.Format(Resource.MessageAskDeleteNomenclature, nomenklatureName);
			
			DialogResult result = MessageBox.Show(this,
			                                      message,
			                                      this.MessageBoxCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			
			if (result != DialogResult.OK)
				return;
			
			
			// Deletion only removes the reference from the year folder's Nomenklatures attribute
			// and saves the folder; the nomenclature object is not deleted here.
			IObjectPropertyHolder nomenklaturesProperty = this._NomenkFolderObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema.Folder.Attributes.Nomenklatures.Tag];
			this._NomenkFolderObject.RemoveObjects(nomenklaturesProperty.Attribute, selectedOID);
			
			this._NomenkFolderObject.SaveChanges();
			
			// Reloading the grid shows the shortened list, and the buttons are updated because the
			// list may now be empty.
			this._ObjectContainerControl.Reload();
			UpdateActionsButtons();
		}
		
		
		/// <summary>
		/// Създаване на нв ооект - номенклатура. обработка на събитие
		/// </summary>
		private void _ActionCreate_Perform(object sender, System.EventArgs e)
		{
			// Reset on every run; createdNomenclature_AfterSave sets it once the new nomenclature
			// has actually been saved in the modal form.
			this._NewNomenclatureSaved = false;
			
			// The year folder is named by the year box value, e.g. a value of 2024 gives the
			// folder name "2024".
			string folderName = this._NumericUpDownYear.Value.ToString();
			DS.OID selectedDepartment = this._CurrentSelectedDepartment;

			using (IObjectHolder departmentHolder = ((ISessionHolder)this.ObjectHolder).Session.OpenObject(selectedDepartment, (IAttributeDescriptionHolder[])null))
			{
				// Returns a cloned holder of the existing year folder, or null when the department
				// has no folder of that name yet.
				IObjectHolder nomenkFolder = this._GetNomenclatureFolder(departmentHolder, folderName);
				try
				{
					if (nomenkFolder == null)
					{
						// With no folder for the year, a new one is created under the department's
						// Folders attribute and given the year as display name; it stays unsaved
						// until a nomenclature is saved into it.
						nomenkFolder = departmentHolder.CreateObject(departmentHolder.Category[ObjectWithNomenklature.Attributes.Folders.Tag],
						                                             departmentHolder.Category[ObjectWithNomenklature.Attributes.Folders.Tag].ContainedCategory);
						nomenkFolder[nomenkFolder.Category.DisplayAttribute.Tag].StringValue = folderName;
					}


					IObjectHolder nomenklatureHolder = null;
					
					using (IWindowForm nomenklatureForm = this.FormManager.CreateNewForm(nomenkFolder,
						nomenkFolder.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema.Folder.Attributes.Nomenklatures.Tag],
						nomenkFolder.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema.Folder.Attributes.Nomenklatures.Tag].ContainedCategory,
						this,
						false,
						out nomenklatureHolder))
					{
						// Links the new nomenclature to the department selected in the tree before
						// the user edits it.
						IObjectPropertyHolder department = nomenklatureHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema.Nomenclature.Attributes.Department.Tag];
						department.OID = selectedDepartment;
						
						nomenklatureHolder.AfterSave += new AfterSaveObjectHolderEventHandler(createdNomenclature_AfterSave);
						
						nomenklatureForm.ShowModal();
						
						// A newly created year folder is saved only if the user saved a
						// nomenclature; cancelling the form leaves no empty folder behind.
						if (this._NewNomenclatureSaved && nomenkFolder.IsNew)
							nomenkFolder.SaveChanges();
						if (this._NewNomenclatureSaved)
						{
							// Clearing the cached year makes _RefreshContainerControl skip its
							// same-department-and-year shortcut, so the grid is rebuilt with the
							// new nomenclature.
							this._CurrentYear = string.Empty;
							this._RefreshContainerControl(departmentHolder);
							this.UpdateActionsButtons();
						}
					}
				}
				finally
				{
					// Runs whether the folder was found, created or the form threw, so the folder
					// holder is always released.
					Disposable.TryDisposeAndClear(ref nomenkFolder);
				}
			}
		}
		
		private void createdNomenclature_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			this._NewNomenclatureSaved = true;
		}
		
		/// <summary>
		/// Избор на селектирания обект. обработка на събитие
		/// </summary>
		private void _ActionChoose_Perform(object sender, System.EventArgs e)
		{
			// Uses fresh cancel arguments; whoever handles SelectedObjectsChoosed reads the chosen
			// objects through the selection members.
			this.OnSelectedObjectsChoosed(
				new CancelEventArgs()); 
		}
	
		
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();	
		
			#region Update the add and remove buttons
			
			bool enableCreationButtons = false;
			DS.OID selectedDepartmentOID = this._CurrentSelectedDepartment;
			
			// Create stays disabled while no department is selected, and otherwise only objects of
			// the ObjectWithNomenklature category can receive new nomenclatures.
			if (! Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(selectedDepartmentOID))
			{
				enableCreationButtons = this.ObjectHolder.Session.CategoriesManager.IsObjectBelongToCategory(selectedDepartmentOID,
				                                                                                             ObjectWithNomenklature.Category.OID);
			}
			
			
			// The actions exist only after InitializeActionsButtons, so earlier calls, such as
			// from the SelectionMode setter, leave them untouched.
			if (this._ActionCreate != null && this._ActionChoose != null && this._ActionDelete != null)
			{
				this._ActionCreate.Enabled = enableCreationButtons && this._ModificationAllowed;
				
				
				// Delete and choose require a loaded, non-empty list; choose is further enabled
				// only in MultiSelect mode, and a single-select host relies on the grid's own
				// SelectedObjectsChoosed, forwarded by
				// _ObjectContainerControl_SelectedObjectsChoosed.
				if (this._ObjectContainerControl.ObjectContainer != null && this._ObjectContainerControl.ObjectContainer.Count > 0)
				{
					this._ActionDelete.Enabled = this._ModificationAllowed;
					if (this.SelectionMode == SelectionModeEnum.MultiSelect)
						_ActionChoose.Enabled = true;
					else
						this._ActionChoose.Enabled = false;
				}
				else
				{
					this._ActionChoose.Enabled = false;
					this._ActionDelete.Enabled = false;
				}
			}
			#endregion
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine ();
			
			// Tree, rights and grid are loaded on activation, after Init has set up the columns.
			this._LoadControlsValues();
		}

		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init (objectHolder, objectSite, creation);
			// Columns are defined here once the object holder and its session are available, since
			// the nomenclature category is looked up through the session.
			this._InitializeControls();
		}

		/// <summary>
		/// Инициализиране на контролите. задаване на колоните в контрола за обекти
		/// </summary>
		private void _InitializeControls()
		{
			#region Инициализация на колоните в контрола за обекти
			
			// Columns are added only while the grid has none; Shutdown clears them, so a later
			// Init adds them again instead of duplicating them.
			if (this._ObjectContainerControl.Columns.Count == 0)
			{
				ICategoryDescriptionHolder[] categories = 
					this.ObjectHolder.Session.CategoriesManager.FindCategories(new string[] {
					                                                           	"JalmeZo.Business logic.Nomenclature.Nomenclature" });
				// Takes the first category found for the full nomenclature category name.
				ICategoryDescriptionHolder nomenclatureCategory = categories[0];
				
				IDataGridViewFieldSettingsCollection columns = this._ObjectContainerControl.Columns;
	
				IDataGridViewFieldSettings iconColumnSettings = columns.Add(nomenclatureCategory["Category"],
				                                                            typeof(DataGridViewImageColumn));
				// Rows whose category cell has no image show the first icon of the icon manager.
				iconColumnSettings.DataGridViewColumn.DefaultCellStyle.NullValue = IconManager.ImageList.Images[0];
				
				IDataGridViewFieldSettings nomenclatureNameSettings = columns.Add(nomenclatureCategory[PropertyTags.DisplayName]);
				nomenclatureNameSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				
				IDataGridViewFieldSettings indexSettings = columns.Add(nomenclatureCategory["Index"]);
				indexSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
			#endregion
		}

		/// <summary>
		///  Зареждане на стойностите в контролите на формата
		/// </summary>
		private void _LoadControlsValues()
		{
			// For a new object the control events are hooked before the tree is filled, so the
			// selection that filling produces reaches the handlers; for an existing object they
			// are hooked only afterwards.
			bool adviseDepartmentDictionary = this.IsNew;
			
			if (adviseDepartmentDictionary)
				this._AdviseOnControlEvents();
			
			// Tells the tree which attributes to fetch in advance: the department list and display
			// name for both department-dictionary and department objects.
			CategoriesNamesCollection preload = new CategoriesNamesCollection();
			AttributeNamesCollection departmentDictionaryPreload = preload.Add("JalmeZo.Business logic.Department dictionary");
			departmentDictionaryPreload.Add("Departments");
			departmentDictionaryPreload.Add("Display name");
			
			AttributeNamesCollection departmentPreload = preload.Add("JalmeZo.Business logic.Department");
			departmentPreload.Add("Departments");
			departmentPreload.Add("Display name");
			
			// check current user rights
			this._CheckUserRights();
			
			// _CheckUserRights must run first because it opens _DepartmentDictionaryHolder, the
			// tree's root.
			this._ObjectsTreeViewControl.AppendRootObject(this._DepartmentDictionaryHolder, preload);
			// Expands the root node, identified by its location string, so the departments are
			// visible at once.
			this._ObjectsTreeViewControl.ExpandedLocationStrings =
				new string[] {
				this._DepartmentDictionaryHolder.GetLocationString(LocationStringDetection.DetectByAllContainers)
			};
					
			if (! this.IsNew)
				this._AdviseOnControlEvents();
			
			// SelectedObject may be null, in which case the grid is emptied.
			this._RefreshContainerControl(this._ObjectsTreeViewControl.SelectedObject);
			this.UpdateActionsButtons();
		}
		
		private void _CheckUserRights()
		{
			DS.OID actAsUserOID = this.ObjectHolder.Session.ActAsUserOID;
			
			// The result array follows the order of the groups passed: general operators,
			// operators in a department, administrators.
			bool[] checkResult = this.ObjectHolder.Session.AccessControlManager.UserManagment.IsUserInGroups(actAsUserOID,
				new DS.OID[] {Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema.Groups.UserGroupOperators,
				              Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema.Groups.UserGroupOperatorsInDepartment,
				              Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID
				});
			bool isOperator = checkResult[0];
			bool isOperatorInDepartment = checkResult[1];
			bool isAdmin = checkResult[2];
			
			// default
			this._ModificationAllowed = false;
			// Operators and administrators see the whole department dictionary and may create and
			// delete nomenclatures; everyone else only browses.
			if (isOperator || isAdmin)
			{
				// enable creation, deleting of nomenklatures
				// enable root
				this._DepartmentDictionaryHolder = this.ObjectHolder.Session.OpenObject(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID, (IAttributeDescriptionHolder[])null);
				this._ModificationAllowed = true;
			}
			else
			{
				// default behavior
				// select username's department
				IPropertyValueHolder[][] userProperties = this.ObjectHolder.Session.GetObjectsProperties(new DS.OID[] { actAsUserOID },
				                                                                                          new DS.TPropertyTag[] { 
				                                                                                          	Schema.Employee.Attributes.Department.Tag
				                                                                                          });
				// The outer index is the user, the inner the Department attribute; a user without
				// a department falls back to the full dictionary, still without modification
				// rights.
				if (userProperties[0] != null && userProperties[0][0].Exists)
				{
					this._DepartmentDictionaryHolder = this.ObjectHolder.Session.OpenObject(userProperties[0][0].Property.GetoidVal(), (IAttributeDescriptionHolder[])null);
				}
				else
				{
					this._DepartmentDictionaryHolder = this.ObjectHolder.Session.OpenObject(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID, (IAttributeDescriptionHolder[])null);
				}
			}
			// Whichever object was opened is marked as root before the tree receives it.
			this._DepartmentDictionaryHolder.SetRoot();

		}

		/// <summary>
		/// Избран отдел (string). Реализация на интерфейса ISelectionProvider
		/// </summary>
		public string SelectedDepartment
		{
			get
			{
				// The location string of the selected tree node; LoadComponentSettings and
				// SaveComponentSettings persist this value.
				return this._ObjectsTreeViewControl.SelectionLocationString;
			}
			set
			{
				this._ObjectsTreeViewControl.SelectionLocationString = value; 
			}
		}
		
		private void _ObjectsTreeViewControl_AfterSelect(object sender, System.EventArgs e)
		{
			// Selecting another department reloads the grid unless department and year are
			// unchanged.
			this._RefreshContainerControl(this._ObjectsTreeViewControl.SelectedObject);
			this.UpdateActionsButtons();
		}

		/// <summary>
		/// Избираеми обекти. Интерфейс ISelectionProvider
		/// </summary>
		public SelectionModeEnum SelectionMode
		{
			get
			{
				return this._SelectionMode;
			}
			set
			{
				this._SelectionMode = value;
				
				// The choose button depends on the selection mode, so its state is recalculated at
				// once.
				this.UpdateActionsButtons();
			}
		}
		
		/// <summary>
		/// Интерфейс ISelectionProvider
		/// </summary>
		public DS.TableRestriction? ContentsRestriction
		{
			get
			{
				return this._ContentsRestriction;
			}
			set
			{
				this._ContentsRestriction = value;
			}
		}
		
		/// <summary>
		/// Интерфейс ISelectionProvider
		/// </summary>
		public bool AreAllSelected
		{
			get 
			{
				// Always false.
				return false;
			}
		}
		
		/// <summary>
		/// Интерфейс ISelectionProvider
		/// </summary>
		public int GetFirstSelectedIndex()
		{
			// Selection is delegated to the grid, so indexes refer to its rows.
			return this._ObjectContainerControl.Selection.GetFirstSelectedIndex();
		}
		
		/// <summary>
		/// Интерфейс ISelectionProvider
		/// </summary>
		public int GetSelectedRowCount()
		{
			// Always reports one row, and GetNextSelectedIndex always returns -1, so callers
			// iterating the selection see only the first selected row.
			return 1;
		}
		
		/// <summary>
		/// Интерфейс ISelectionProvider
		/// </summary>
		public int GetNextSelectedIndex(int startIndex)
		{
			return -1;
		}
		
		/// <summary>
		/// Интерфейс ISelectionProvider
		/// </summary>
		public DS.OID GetObjectOID(int selectedIndex)
		{
			// Used by the delete action to resolve the first selected row to an object id.
			return this._ObjectContainerControl.Selection.GetObjectOID(selectedIndex);
		}
		
		/// <summary>
		/// Интерфейс ISelectionProvider
		/// </summary>
		public void SetSelection(DS.OID[] objectOIDs)
		{
			this._ObjectContainerControl.Selection.SetSelection(objectOIDs);
		}
		
		/// <summary>
		/// Интерфейс ISelectionProvider
		/// </summary>
		public void ResetSelection()
		{
			this._ObjectContainerControl.Selection.ResetSelection();
		}
		
		/// <summary>
		/// Интерфейс ISelectionProvider
		/// </summary>
		public event CancelEventHandler SelectedObjectsChoosed;

		/// <summary>
		/// Интерфейс ISelectionProvider. Процедура за събитията избраност на обекти
		/// </summary>
		protected virtual void OnSelectedObjectsChoosed(CancelEventArgs e)
		{
			// Nothing is raised when no handler is attached.
			if (this.SelectedObjectsChoosed != null)
			{
				this.SelectedObjectsChoosed.Invoke(this, e);
			}
		}
		
		/// <summary>
		/// Връща папката за номенклатурите (тази в главния конейнер на Номенклатури) на даден отдел за зададена година,
		/// като ако такава не се намери в контейнера се връща null
		/// </summary>
		/// <param name="department">Отдел</param>
		/// <param name="folderName">Наименование на папката с номенклатури. Това е годината, за която в папката има номенклатури</param>
		/// <returns>Папката която е намерена</returns>
		private IObjectHolder _GetNomenclatureFolder(IObjectHolder department, string folderName)
		{
			IObjectHolder folder = null;
			
			// Year folders live under the department's Folders attribute; a department without it
			// yields null.
			IObjectPropertyHolder foldersProperty = department["Folders"];
			
			if (foldersProperty != null)
			{
				using (IObjectContainer childrenContainer = foldersProperty.OpenChildrenObjectsContainer())
				{
					// Restricts the children to the one whose display name equals the folder name,
					// i.e. the year text.
					PropertyRestrictionHelper folderNameRestrictionHelper = new PropertyRestrictionHelper(PropertyTags.DisplayName, folderName, 4);
					TableRestrictionHelper childrenContainerRestrictionHelper =
						new TableRestrictionHelper(4,
					                           new IRestrictionHelper[] {folderNameRestrictionHelper});
					childrenContainer.Restriction = childrenContainerRestrictionHelper.GetTableRestriction();
					
					// Queries at most one matching folder.
					IObjectHolder[] objectHolders = childrenContainer.QueryObjects(1, false);
					
					// The result is cloned because the container that produced it is disposed at
					// the end of the using block; the caller owns the clone and must dispose it.
					if (objectHolders != null && objectHolders.Length > 0)
						folder = objectHolders[0].Clone();
				}
			}
			
			return folder;
		}
		
		private void _RefreshContainerControl(IObjectHolder department)
		{
			// The year shown in the box selects the folder, e.g. department D with 2024 loads D's
			// folder named "2024".
			string selectedYear = this._NumericUpDownYear.Value.ToString();
			
			// When the department and year already loaded are requested again, the method returns
			// without reopening anything; if D with 2024 is loaded and the year changes to 2025,
			// the year differs and the grid is rebuilt.
			if (department != null)
			{
				// check for nomenclatures folder
				
				if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(this._CurrentSelectedDepartment, department.Id)
				    && ! string.IsNullOrEmpty(selectedYear)
				    && selectedYear.Equals(this._CurrentYear))
				{
					return;
				}
				
				// A null department skips this update, so the last department and year stay cached
				// while the grid is emptied.
				this._CurrentYear = selectedYear;
				this._CurrentSelectedDepartment = department.Id;
			}
			
			// Previous folder and container are disposed before new ones are opened, so only one
			// pair is ever held.
			this._ReleaseContainers();
			
			if (department != null)
			{
				// When no folder exists for the year, _NomenkContainer stays null and the grid
				// shows nothing.
				this._NomenkFolderObject = this._GetNomenclatureFolder(department, selectedYear);
				
				if (this._NomenkFolderObject != null)
				{
					// The grid's container comes from the year folder's Folders attribute.
					IObjectPropertyHolder nomenclaturesProperty = this._NomenkFolderObject["Folders"];
					
					if (nomenclaturesProperty != null)
						this._NomenkContainer = nomenclaturesProperty.OpenChildrenObjectsContainer();
				}
			}
			
			// Also assigned when null, which clears the grid.
			this._ObjectContainerControl.ObjectContainer = this._NomenkContainer;
			
		}		
		
		/// <summary>
		/// Запитване дали прозореца може да се затвори
		/// </summary>
		/// <param name="shutdownMode">Режим на затваряне</param>
		/// <returns>Статус на затварянето</returns>
		public override ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
		{
			// The grid's preview is asked first; if it does not answer Done, its status is
			// returned and the base class is not asked.
			ShutdownStatus forceShutdown = this._ObjectContainerControl.FormPreviewQueryShutdown(shutdownMode);
			
			if (forceShutdown != ShutdownStatus.Done)
				return forceShutdown;
			
			return base.QueryShutdown(shutdownMode);
		}
		
		/// <summary>
		/// Затваряне на формата и освобождаване на ресурсите
		/// </summary>
		public override void Shutdown()
		{
			// Order matters: the grid's preview is closed and the grid detached before containers
			// are disposed, and events are removed before the tree is cleared so clearing does not
			// trigger a refresh.
			_CurrentSelectedDepartment = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			_ObjectContainerControl.ForceShutdownFormPreview();
			_ReleaseContainers();
			_ObjectContainerControl.Columns.Clear();
			_UnAdviseOnControlEvents();
			
			if (_ObjectsTreeViewControl != null)
				_ObjectsTreeViewControl.Clear();
			
			// The tree root is disposed last, after the tree no longer references it.
			Disposable.TryDisposeAndClear(ref this._DepartmentDictionaryHolder);
			
			base.Shutdown();
		}
		
		private void _ReleaseContainers()
		{
			// The grid is detached before its container is disposed so it never shows a disposed
			// container.
			this._ObjectContainerControl.ObjectContainer = null;

			Disposable.TryDisposeAndClear(ref this._NomenkContainer);
			Disposable.TryDisposeAndClear(ref this._NomenkFolderObject);			
		}

		private void NomenklatureChooseInplaceForm_Load(object sender, System.EventArgs e)
		{
			// Replaces the designer default with the current year when the form loads.
			this._NumericUpDownYear.Value = System.DateTime.Now.Year;
		}
		
		private void _AdviseOnControlEvents()
		{
			// Tree selection and year changes refresh the grid, grid selection updates the
			// buttons, and the grid's choose event is forwarded to host listeners.
			this._ObjectsTreeViewControl.AfterSelect += new EventHandler(_ObjectsTreeViewControl_AfterSelect);
			this._ObjectContainerControl.SelectedObjectsChoosed += new System.ComponentModel.CancelEventHandler(this._ObjectContainerControl_SelectedObjectsChoosed);
			this._NumericUpDownYear.ValueChanged += new EventHandler(_NumericUpDownYear_ValueChanged);
			this._ObjectContainerControl.AfterSelect += new EventHandler(_ObjectContainerControl_AfterSelect);
		}
		
		private void _ObjectContainerControl_SelectedObjectsChoosed(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.OnSelectedObjectsChoosed(e);
		}
		
		private void _ObjectContainerControl_AfterSelect(object sender, System.EventArgs e)
		{
			this.UpdateActionsButtons();
		}
		private void _UnAdviseOnControlEvents()
		{
			// Removing freshly created delegates works because delegates compare equal by target
			// and method.
			this._ObjectsTreeViewControl.AfterSelect -= new EventHandler(_ObjectsTreeViewControl_AfterSelect);
			this._ObjectContainerControl.SelectedObjectsChoosed -= new System.ComponentModel.CancelEventHandler(this._ObjectContainerControl_SelectedObjectsChoosed);
			this._NumericUpDownYear.ValueChanged -= new EventHandler(_NumericUpDownYear_ValueChanged);
			this._ObjectContainerControl.AfterSelect -= new EventHandler(_ObjectContainerControl_AfterSelect);
		}
		
		private void _NumericUpDownYear_ValueChanged(object sender, System.EventArgs e)
		{
			// A new year reloads the grid for the same department, because the cached year no
			// longer matches.
			this._RefreshContainerControl(this._ObjectsTreeViewControl.SelectedObject);
			this.UpdateActionsButtons();
		}

		/// <summary>
		/// Settings object that stores the last selected department location between sessions,
		/// under the key set through SettingsKey.
		/// </summary>
		private Settings _Settings = new Settings();

		#region IPersistComponentSettings Members
		
		public void LoadComponentSettings()
		{
			// Reloads stored values first so the latest saved selection is used.
			this._Settings.Reload();
			
			try
			{
				// The stored department location string; when it is present it becomes the tree
				// selection, and any exception, e.g. from an unknown location, is ignored.
				string selectionModes = (string)this._Settings.LastSelectedDepartmentOID;
				
				if (! string.IsNullOrEmpty(selectionModes))
					this.SelectedDepartment = selectionModes;
			}
			catch {}
		}
		
		public void ResetComponentSettings()
		{
			this._Settings.Reset();
		}
		
		public void SaveComponentSettings()
		{
			try
			{
				// Stores the current tree selection; a failure to read it is ignored, and the
				// settings are saved anyway.
				this._Settings.LastSelectedDepartmentOID = this.SelectedDepartment;
			}
			catch { }
			
			this._Settings.Save();
		}

		private bool _SaveSettings = true;

		public bool SaveSettings
		{
			get
			{
				return this._SaveSettings;
			}
			set
			{
				this._SaveSettings = value;
			}
		}
		
		public string SettingsKey
		{
			get
			{
				return this._Settings.SettingsKey;
			}
			set
			{
				this._Settings.SettingsKey = value;
			}
		}
		
		#endregion

		
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on explicit disposal, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel _PanelYear;
		private System.Windows.Forms.Label _LabelYear;
		private System.Windows.Forms.SplitContainer _SplitContainerMain;
		private System.Windows.Forms.NumericUpDown _NumericUpDownYear;
		private ObjectsTreeViewControl _ObjectsTreeViewControl;
		private ObjectContainerControl _ObjectContainerControl;

		/// <summary>
		/// Designer layout: the tree and grid sit in a split container with the year panel beside
		/// it, and the year box accepts 1980 to 2100 until Load sets the current year.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NomenklatureChooseInplaceForm));
			this._SplitContainerMain = new System.Windows.Forms.SplitContainer();
			this._ObjectsTreeViewControl = new ObjectsTreeViewControl();
			this._ObjectContainerControl = new ObjectContainerControl();
			this._PanelYear = new System.Windows.Forms.Panel();
			this._NumericUpDownYear = new System.Windows.Forms.NumericUpDown();
			this._LabelYear = new System.Windows.Forms.Label();
			this._SplitContainerMain.Panel1.SuspendLayout();
			this._SplitContainerMain.Panel2.SuspendLayout();
			this._SplitContainerMain.SuspendLayout();
			this._PanelYear.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._NumericUpDownYear)).BeginInit();
			this.SuspendLayout();
			// 
			// _SplitContainerMain
			// 
			resources.ApplyResources(this._SplitContainerMain, "_SplitContainerMain");
			this._SplitContainerMain.Name = "_SplitContainerMain";
			this._SplitContainerMain.Panel1.Controls.Add(this._ObjectsTreeViewControl);
			this._SplitContainerMain.Panel2.Controls.Add(this._ObjectContainerControl);
			this._SplitContainerMain.TabStop = false;
			// 
			// _ObjectsTreeViewControl
			// 
			this._ObjectsTreeViewControl.AllowDrop = true;
			this._ObjectsTreeViewControl.AutoSortRoots = true;
			this._ObjectsTreeViewControl.CheckBoxes = false;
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
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._SplitContainerMain);
			this.Controls.Add(this._PanelYear);
			this.Name = "NomenklatureChooseInplaceForm";
			this.Load += new System.EventHandler(this.NomenklatureChooseInplaceForm_Load);
			this._SplitContainerMain.Panel1.ResumeLayout(false);
			this._SplitContainerMain.Panel2.ResumeLayout(false);
			this._SplitContainerMain.ResumeLayout(false);
			this._PanelYear.ResumeLayout(false);
			this._PanelYear.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._NumericUpDownYear)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
