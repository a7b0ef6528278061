/*
 * Lets the user pick a template for the edited object, shows that template's required folders,
 * public folders and roles, and lets the user check which public folders and optional roles to
 * apply. ActivateRoutine resolves the template dictionary and default template, caches the
 * object's current template and the subfolders already under its root folder, then fills and
 * selects the template combo box. Choosing a template rebuilds the lists and the paired "existent"
 * and "to add" dictionaries. The check handlers compare each pair to set the dirty flags that
 * Dirty combines. SaveAllowed requires a selected template and, for unsaved changes, a retrieved
 * business logic interface, and SaveCompleted turns the "to add" sets into the new "existent"
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using Objects = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TemplateOwner
{
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.ToolboxItem(false)]
	public class RolePropertyControl : BasePropertiesControl
	{
		#region Constants

		public const string UniqueName = "{1C5F26C8-1A24-4bf7-9550-DBC75A99753D}";
		protected const string _DisplayNameAttributeName = "Display name";
		protected const string _UniqueNameAttributeName = "Unique name";
		private const string _FolderCategoryName = "JalmeZo.Business logic.Folder";
		private const string _FoldersAttributeName = "Folders";
		/// <summary>
		/// These module and interface names are passed to the BusinessLogic2 holder, which uses
		/// them to look up the business logic interface.
		/// </summary>
		protected const string BusinessLogicExternalModuleName = "Бизнес-логика";
		private const string _BusinessLogicInterfaceName = "Business logic 2";

		#endregion

		#region Fields

		/// <summary>
		/// Both stay unspecified until GetTemplateDictionaryOID and GetDefaultTemplate read them;
		/// once the dictionary OID is set, GetTemplateDictionaryOID skips the lookup.
		/// </summary>
		protected DS.OID _TemplateDictionaryOID = Objects.UnspecifiedObjectOID;
		protected DS.OID _DefaultTemplateOID = Objects.UnspecifiedObjectOID;
		internal readonly InterfaceHolder<IBusinessLogic2> BusinessLogic2 = new InterfaceHolder<IBusinessLogic2>(BusinessLogicExternalModuleName, _BusinessLogicInterfaceName);
		/// <summary>
		/// The template reference read from the edited object in ActivateRoutine and again in
		/// SaveCompleted; its OID is the old value reported when the template selection changes.
		/// </summary>
		IObjectPropertyHolder _CurrentTemplateProperty;
		/// <summary>
		/// The union of _ExistentPublicFolders and _ExistentDepartmentFolders, rebuilt by
		/// _UpdateExistentRoleFoldersMap; SaveCompleted subtracts it from _ExistentFolders before
		/// adding the newly chosen folders.
		/// </summary>
		protected Dictionary<DS.OID, object> _ExistentRoleFolders = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
		/// <summary>
		/// A copy of _ExistentOptionalRoles, subtracted from _ExistentRoles on save when the
		/// template or the optional roles changed.
		/// </summary>
		protected Dictionary<DS.OID, object> _ExistentTemplateRoles = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
		/// <summary>
		/// Ids of the subfolders under the object's root folder, filled in ActivateRoutine; for an
		/// existing object, a public folder of the selected template starts checked only if it is
		/// already here.
		/// </summary>
		protected Dictionary<DS.OID, object> _ExistentFolders = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
		/// <summary>
		/// Each "existent" dictionary holds what was applied at the last load or save, and its "to
		/// add" twin holds what is checked now; the dirty flags come from comparing the two key
		/// sets. The code here stores only null values, so these dictionaries act as sets keyed
		/// with the OID comparer.
		/// </summary>
		protected Dictionary<DS.OID, object> _ExistentPublicFolders = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
		protected Dictionary<DS.OID, object> _PublicFoldersToAdd = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
		/// <summary>
		/// The folder check handler uses this to decide whether a listed folder takes the
		/// department branch; nothing in this class adds to it, so here every checked folder takes
		/// the public branch.
		/// </summary>
		protected Dictionary<DS.OID, object> _DepartmentFolders = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
		protected Dictionary<DS.OID, object> _ExistentDepartmentFolders = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
		protected Dictionary<DS.OID, object> _DepartmentFoldersToAdd = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
		/// <summary>
		/// Unique name strings of the checked department folders, kept in step with
		/// _DepartmentFoldersToAdd.
		/// </summary>
		protected Dictionary<string, object> _DepartmentFoldersUniqueNamesToAdd = new Dictionary<string, object>();
		/// <summary>
		/// Groups the edited object already belongs to, read in ActivateRoutine for existing
		/// objects; optional roles found here start checked.
		/// </summary>
		protected Dictionary<DS.OID, object> _ExistentRoles = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
		protected Dictionary<DS.OID, object> _ExistentOptionalRoles = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
		protected Dictionary<DS.OID, object> _OptionalRolesToAdd = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
		CategoriesNamesCollection _VisibleFoldersScheme = new CategoriesNamesCollection();

		/// <summary>
		/// These are set only by the second constructor and stay null with the parameterless one; a
		/// null optional roles or department folders name switches that part of the page off.
		/// </summary>
		string _RequiredFoldersAttributeName;
		string _PublicFoldersAttributeName;
		string _DepartmentFoldersAttributeName;
		string _RolesAttributeName;
		string _OptionalRolesAttributeName;
		string _TemplateDictionaryAttributeName;
		string _DefaultTemplateAttributeName;
		string _TemplatesAttributeName;
		string _TemplateAttributeName;
		string _RootFolderAttributeName;

		string _BusinessLogicNotStartedMessage;
		string _TemplateMustSpecifiedMessage;
		string _SaveErrorMessage;

		#region флаги изменения

		/// <summary>
		/// _NeedValidateDepartmentFolders is set from outside through
		/// NeedValidateDepartmentFolders, and the template and check handlers set the three dirty
		/// flags; SaveCompleted and Shutdown clear all four.
		/// </summary>
		bool _NeedValidateDepartmentFolders;
		bool _DepartmentIsSelect;
		protected bool _PublicFoldersDirty;
		protected bool _OptionalRolesDirty;
		protected bool _DepartmentFoldersDirty;

		#endregion

		#region Controls

		private System.ComponentModel.IContainer components;
		private ActorsList _RoleList;
		private Label _TemplateNameLabel;
		protected ComboBox _TemplateComboBox;
		private ObjectsTreeViewControl _RequiredFoldersTreeView;
		protected TableLayoutPanel _TableLayoutPanel;
		protected GroupBox groupBox1;
		protected GroupBox groupBox2;
		protected GroupBox groupBox3;
		protected ListView _PublicFoldersListView;
		protected ErrorProvider _ErrorProvider;
		protected ImageList _SharedFoldersImageList;
		protected GroupBox groupBox4;
		private ActorsList _OptionalRoleList;

		#endregion

		#endregion

		#region Events

		public RolePropertyControl()
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
		}

		public RolePropertyControl(string requiredFoldersAttributeName, string publicFoldersAttributeName, string departmentFoldersAttributeName, string rolesAttributeName, string optionalRolesAttributeName, string templateDictionaryAttributeName, string defaultTemplateAttributeName, string templatesAttributeName, string templateAttributeName, string entryPointFolderAttributeName, string businessLogicNotStartedMessage, string templateMustSpecifiedMessage, string saveErrorMessage)
			: this()
		{
			this._RequiredFoldersAttributeName = requiredFoldersAttributeName;
			this._PublicFoldersAttributeName = publicFoldersAttributeName;
			this._DepartmentFoldersAttributeName = departmentFoldersAttributeName;
			this._RolesAttributeName = rolesAttributeName;
			this._OptionalRolesAttributeName = optionalRolesAttributeName;
			this._TemplateDictionaryAttributeName = templateDictionaryAttributeName;
			this._DefaultTemplateAttributeName = defaultTemplateAttributeName;
			this._TemplatesAttributeName = templatesAttributeName;
			this._TemplateAttributeName = templateAttributeName;
			this._RootFolderAttributeName = entryPointFolderAttributeName;
			this._BusinessLogicNotStartedMessage = businessLogicNotStartedMessage;
			this._TemplateMustSpecifiedMessage = templateMustSpecifiedMessage;
			this._SaveErrorMessage = saveErrorMessage;

			// Optional roles become checkable only when their attribute is configured, and their
			// check handler is attached here rather than in InitializeComponent.
			if (optionalRolesAttributeName != null)
			{
				_OptionalRoleList.ListView.CheckBoxes = true;
				_OptionalRoleList.ListView.ItemChecked += new ItemCheckedEventHandler(this._OptionalRolesListView_ItemChecked);
			}
		}

		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init(objectHolder, objectSite, creation);

			// The holder gets the session here, before ActivateRoutine calls TryGetInterface.
			BusinessLogic2.Session = objectHolder.Session;
		}

		protected override void ActivateRoutine()
		{
			// The result is read later through InterfaceRetrieved, both to enable controls and to
			// block saving changes.
			BusinessLogic2.TryGetInterface();

			// Both maps are refilled on every activation, so values from an earlier activation do
			// not carry over.
			_ExistentFolders.Clear();
			_ExistentRoles.Clear();

			// определяю OID словаря шаблонов
			GetTemplateDictionaryOID();

			// Если это создание нового объекта, то нужно определить OID шаблона по умолчанию
			if (IsNew && !OIDConverter.IsUnspecified(_TemplateDictionaryOID))
			{
				// This needs _TemplateDictionaryOID from the call above, which is why it runs only
				// when that OID is specified.
				GetDefaultTemplate();
			}

			#region закешировано значение текущего шаблона и существующих подкаталогов

			// сбрасываю закешированные атрибуты
			(ObjectHolder as IFetchedAttributes).ReSetFetchedAttributes(_TemplateAttributeName, _RootFolderAttributeName);
			// CurrentTemplateProperty - закешировано значение
			_CurrentTemplateProperty = ObjectHolder[_TemplateAttributeName];
			// закешировано значение
			IObjectPropertyHolder rootFolderExternalReference = ObjectHolder[_RootFolderAttributeName];
			// если точка входа не пустая, заполняю карту подкаталогов точки входа
			if (rootFolderExternalReference != null && rootFolderExternalReference.Exists)
				using (IObjectHolder folder = rootFolderExternalReference.OpenObject())
				{
					(folder as IFetchedAttributes).ReSetFetchedAttributes(_FoldersAttributeName); // устанавливаю, что мне нужны атрибуты столбца _FoldersAttributeName
					// Records the Id of every subfolder of the root folder; the unique name is
					// fetched as well only when department folders are handled.
					IterateContainer(
						folder[_FoldersAttributeName],
						delegate(IObjectHolder objectHolder) { _ExistentFolders[objectHolder.Id] = null; },
						true,
						_DepartmentFoldersAttributeName != null ? new[] { _DisplayNameAttributeName, _UniqueNameAttributeName } : new[] { _DisplayNameAttributeName });
				}

			// для отображения использую только слой (префикс), которому принадлежат все необходимые мне атрибуты
			AttributeNamesCollection nameHolder = _VisibleFoldersScheme.Add(_FolderCategoryName);
			nameHolder.Add(_FoldersAttributeName);
			nameHolder.Add(_DisplayNameAttributeName);
			#endregion

			// пытаюсь определить тот шаблон, который нужно выбрать
			OID templateOIDToSelect = Objects.UnspecifiedObjectOID;
			// если словарь шаблонов определён
			if (!OIDConverter.IsUnspecified(_TemplateDictionaryOID))
			{
				// A new object starts on the default template and an existing one on its stored
				// template; otherwise nothing is preselected.
				if (IsNew)
				{
					// если задан шаблон по умолчанию
					if (!OIDConverter.IsUnspecified(_DefaultTemplateOID))
						// шаблон по умолчанию
						templateOIDToSelect = _DefaultTemplateOID;
				}
				// если это не новый объект
				else if (_CurrentTemplateProperty != null && _CurrentTemplateProperty.Exists)
					// шаблон из свойства
					templateOIDToSelect = _CurrentTemplateProperty.OID;
			}

			#region определение существующих ролей

			// Current group memberships are read only for existing objects that use optional
			// roles; a new object has no memberships to read.
			if (_OptionalRolesAttributeName != null && !IsNew)
				Sets.FillDictionary(
					_ExistentRoles,
					ObjectHolder.Session.AccessControlManager.UserManagment.GetUserGroups(ObjectHolder.Id),
					null);
			#endregion

			#region заполняю комбобокс списком доступных шаблонов

			// NeedAddUnspecifiedTemplateComboBoxItem reads _CurrentTemplateProperty or
			// _DefaultTemplateOID, so both must be set before this call.
			FillComboBox(_TemplateComboBox, ObjectHolder.Session, _TemplateDictionaryOID, _TemplatesAttributeName, NeedAddUnspecifiedTemplateComboBoxItem, new[] { _DisplayNameAttributeName });
			#endregion

			// выбираю шаблон
			SelectComboBoxItem(_TemplateComboBox, templateOIDToSelect);

			// For existing objects, the role folder and template role maps are copied from the
			// existent public, department and optional role sets; new objects have nothing stored
			// yet.
			if (!IsNew)
			{
				// обновляю карту существующих папок, относящихся к ролям
				_UpdateExistentRoleFoldersMap();
				// обновляю карту существующих ролей, относящихся к шаблону
				_UpdateExistentTemplateRolesMap();
			}				

			// включаю или выключаю комбобокс со списком шаблонов
			_TemplateComboBox.Enabled = BusinessLogic2.InterfaceRetrieved;
			// включаю или выключаю список публичных папок
			_PublicFoldersListView.Enabled = BusinessLogic2.InterfaceRetrieved;
			// обновляю информацию об ошибках, связанных с тем, что сервер приложений не стартовал
			_ErrorProvider.SetError(_TemplateComboBox, !BusinessLogic2.InterfaceRetrieved ? _BusinessLogicNotStartedMessage : string.Empty);

			// обновляю состояние кнопки
			_SetStateComboBoxTemplate();
		}

		// только для общего редактора(EmployeePropertiesControl), устанавливает состояние комбобокса шаблонов
		private void _SetStateComboBoxTemplate()
		{
			// если форма редактирования сотрудника существует
			IInplaceFormView[] departmentForms = InplaceFormCollectionContainer.FindFormView(EmployeePropertiesControl.UniqueName);
			// Runs only when an employee editor form is open and holds an
			// EmployeePropertiesControl; otherwise the combo box state set above is kept.
			if (departmentForms == null || departmentForms.Length == 0 || departmentForms[0] == null)
				return;

			// если форма является формой редактирования сотрудника
			EmployeePropertiesControl employeePropertiesControl = departmentForms[0].InplaceForm as EmployeePropertiesControl;
			if (employeePropertiesControl == null)
				return;

			// подразделение пользователя
			IObjectPropertyHolder department = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Department.Tag];

			// если создают новый объект
			if (IsNew && employeePropertiesControl.DepartmentHolder == null)
			{
				// и новый объект не добавляется в подразделение - для этого я проверяю 'employeePropertiesControl.DepartmentHolder == null'
				// и если не выбрано подразделение
				if (department == null || !department.Exists)
				{
					// Reached only for a new object that is not being created inside a department
					// and whose department attribute is empty; every other path ends by setting
					// true below.
					DepartmentIsSelect = false;
					return;
				}
				// если подразделение пользователя выбрано, значит, выбрано подразделение
			}
			DepartmentIsSelect = true;
		}

		#region определение OID шаблонов

        /// <summary>
        /// Reads the dictionary OID from the service dictionaries object; later calls return early
        /// once the field is specified.
        /// </summary>
        protected void GetTemplateDictionaryOID()
		{
			if (!OIDConverter.IsUnspecified(_TemplateDictionaryOID))
				return;

			using (IObjectHolder serviceDictionaries = ObjectHolder.Session.OpenObject(Objects.ServiceDictionariesOID))
			{
				(serviceDictionaries as IFetchedAttributes).ReSetFetchedAttributes(_TemplateDictionaryAttributeName);
				_TemplateDictionaryOID = GetOID(serviceDictionaries[_TemplateDictionaryAttributeName]);
			}
		}

        /// <summary>
        /// Opens the template dictionary, so _TemplateDictionaryOID has to be specified first,
        /// which ActivateRoutine checks before calling.
        /// </summary>
        protected virtual void GetDefaultTemplate() 
		{
			using (IObjectHolder templateDictionary = ObjectHolder.Session.OpenObject(_TemplateDictionaryOID))
			{
				(templateDictionary as IFetchedAttributes).ReSetFetchedAttributes(_DefaultTemplateAttributeName);
				_DefaultTemplateOID = GetOID(templateDictionary[_DefaultTemplateAttributeName]);
			}
		}

		#endregion

		#region обновление карт существующих папок и ролей

		/// <summary>
		/// Example: existent public folders {A} and department folders {B, A} give {A, B}; indexer
		/// assignment keeps a duplicate key from throwing.
		/// </summary>
		private void _UpdateExistentRoleFoldersMap()
		{
			_ExistentRoleFolders.Clear();
			foreach (KeyValuePair<DS.OID, object> pair in _ExistentPublicFolders)
				_ExistentRoleFolders[pair.Key] = null;

			foreach (KeyValuePair<DS.OID, object> pair in _ExistentDepartmentFolders)
				_ExistentRoleFolders[pair.Key] = null;
		}

		private void _UpdateExistentTemplateRolesMap()
		{
			_ExistentTemplateRoles.Clear();
			foreach (KeyValuePair<DS.OID, object> pair in _ExistentOptionalRoles)
				_ExistentTemplateRoles[pair.Key] = null;
		}

		#endregion

		#region подсчитывание и обработка изменений

		/// <summary>
		/// Department folder changes are counted apart so callers can test the rest with
		/// AnyExceptDepartmentFoldersDirty; validation requested from outside also makes the page
		/// dirty.
		/// </summary>
		public override bool Dirty { get { return AnyExceptDepartmentFoldersDirty || NeedValidateDepartmentFolders; } }

		public bool AnyExceptDepartmentFoldersDirty { get { return base.Dirty || _PublicFoldersDirty || _OptionalRolesDirty; } }

		public bool NeedValidateDepartmentFolders
		{
			get { return _NeedValidateDepartmentFolders || _DepartmentFoldersDirty; }
			set { _NeedValidateDepartmentFolders = value; }
		}

		/// <summary>
		/// Write-only. The combo box is enabled only when a department is selected and the
		/// interface was retrieved, and the missing-department message takes priority over the
		/// not-started one.
		/// </summary>
		public bool DepartmentIsSelect
		{
			set
			{
				_TemplateComboBox.Enabled = value && BusinessLogic2.InterfaceRetrieved;
				_ErrorProvider.SetError(_TemplateComboBox, !value ? Resources.SelectDepartentBeforeSelectTemplate : (!BusinessLogic2.InterfaceRetrieved ? _BusinessLogicNotStartedMessage : string.Empty));
				_DepartmentIsSelect = value;
			}
		}

		protected override bool SaveAllowed
		{
			// Every refusal is reported by throwing with the configured message; in this class the
			// getter never returns false.
			get
			{
				// если форма ни разу не была активирована, нужно проверить состояние шаблона без активации
				if (!Activated)
				{
					// A true result returns at once, so a page that was never activated skips the
					// business logic check below; an override returning false falls through to it.
					if (CheckSaveAllowedWhenNotActivated())
						return true;
				}
				else if (!(_TemplateComboBox.SelectedItem is IObjectHolder))
					throw new Exception(_TemplateMustSpecifiedMessage);

				// A page without changes may be saved even when the interface is missing.
				if (Dirty && !BusinessLogic2.InterfaceRetrieved)
					throw new Exception(_SaveErrorMessage + _BusinessLogicNotStartedMessage);
				return true;
			}
		}

		/// <summary>
		/// For a new object, this runs the full ActivateRoutine so the combo box gets its default
		/// selection; for an existing one, it only checks the stored template reference. It either
		/// returns true or throws.
		/// </summary>
		protected virtual bool CheckSaveAllowedWhenNotActivated()
		{
			if (IsNew)
			{
				ActivateRoutine();
				if (!(_TemplateComboBox.SelectedItem is IObjectHolder))
					throw new Exception(_TemplateMustSpecifiedMessage);
			}
			else
			{
				(ObjectHolder as IFetchedAttributes).ReSetFetchedAttributes(_TemplateAttributeName);
				IObjectPropertyHolder templateProperty = ObjectHolder[_TemplateAttributeName];

				if (templateProperty == null || !templateProperty.Exists)
					throw new Exception(_TemplateMustSpecifiedMessage);
			}
			return true;
		}

		/// <summary>
		/// Order matters here. Folders attributed to the template are subtracted from
		/// _ExistentFolders before the newly checked ones are added, and the department branch
		/// reads NeedValidateDepartmentFolders before the flags are cleared. Example:
		/// _ExistentFolders {R, P1}, role folders {P1} and public folders to add {P2} give {R},
		/// then {R, P2}, and _ExistentPublicFolders becomes {P2}.
		/// </summary>
		public override void SaveCompleted()
		{
			// после сохранения обновляю закешированное значение шаблона
			_CurrentTemplateProperty = ObjectHolder[_TemplateAttributeName];
			// удаляю из существующих папок все существующие папки ролей
			Sets.SubtractInto(_ExistentFolders, _ExistentRoleFolders);

			// после сохранения объекта, Отображаемые папки становятся существующими
			_ExistentPublicFolders.Clear();
			foreach (KeyValuePair<DS.OID, object> pair in _PublicFoldersToAdd)
			{
				_ExistentFolders[pair.Key] = null;
				_ExistentPublicFolders[pair.Key] = null;
			}

			if (_OptionalRolesAttributeName != null)
			{
				// Roles are recomputed only when the template property was modified or optional
				// roles were toggled; otherwise the role sets stay as loaded.
				if (ModifiedProperties.ContainsKey(_TemplateAttributeName) || _OptionalRolesDirty)
				{
					// удаляю из существующих ролей все существующие роли шаблона
					Sets.SubtractInto(_ExistentRoles, _ExistentTemplateRoles);

					// после сохранения объекта, Используемые роли становятся существующими
					_ExistentOptionalRoles.Clear();
					foreach (KeyValuePair<DS.OID, object> pair in _OptionalRolesToAdd)
					{
						_ExistentRoles[pair.Key] = null;
						_ExistentOptionalRoles[pair.Key] = null;
					}
				}
			}
			
			// после сохранения объекта, Подкаталоги подразделения становятся существующими
			if (NeedValidateDepartmentFolders)
			{
				_ExistentDepartmentFolders.Clear();
				foreach (KeyValuePair<DS.OID, object> pair in _DepartmentFoldersToAdd)
				{
					_ExistentFolders[pair.Key] = null;
					_ExistentDepartmentFolders[pair.Key] = null;
				}
			}

			// The flags are cleared before the maps are rebuilt from the new existent sets.
			_PublicFoldersDirty = false;
			_OptionalRolesDirty = false;
			_DepartmentFoldersDirty = false;
			_NeedValidateDepartmentFolders = false;

			// обновляю карту существующих папок, относящихся к ролям
			_UpdateExistentRoleFoldersMap();
			// обновляю карту существующих ролей, относящихся к шаблону
			_UpdateExistentTemplateRolesMap();

			base.SaveCompleted();
		}

		private static Dictionary<TKey, TValue1> _Subtract<TKey, TValue1, TValue2>(Dictionary<TKey, TValue1> a, Dictionary<TKey, TValue2> b)
		{
			Dictionary<TKey, TValue1> c = new Dictionary<TKey, TValue1>(a, a.Comparer);
			Sets.SubtractInto(c, b);
			return c;
		}

		#endregion

		/// <summary>
		/// A placeholder entry is needed when an existing object has no template, or when a new
		/// object has no default template.
		/// </summary>
		private bool NeedAddUnspecifiedTemplateComboBoxItem
		{
            get
            {
                if (!IsNew)
                    return _CurrentTemplateProperty == null || !_CurrentTemplateProperty.Exists;
                return OIDConverter.IsUnspecified(_DefaultTemplateOID);
            }
		}

		/// <summary>
		/// Clears and rebuilds every list and set from the chosen template. If the selected item is
		/// not a template object, such as the placeholder, the lists stay empty and no value change
		/// is reported. Otherwise it ends by reporting the change from the cached template OID to
		/// the selected template Id, or to unspecified when no dictionary exists.
		/// </summary>
		private void _TemplateComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			using (new SystemWaitCursor())
			{
				_RequiredFoldersTreeView.Clear();
				_PublicFoldersListView.Clear();
				_RoleList.Items.Clear();
				_OptionalRoleList.Items.Clear();
				_ExistentPublicFolders.Clear();
				_PublicFoldersToAdd.Clear();
				_ExistentOptionalRoles.Clear();
				_OptionalRolesToAdd.Clear();

				IObjectHolder selectedTemplate = _TemplateComboBox.SelectedItem as IObjectHolder;
				if (selectedTemplate == null)
					return;

				bool defaultTemplateSelected = OIDConverter.Equals(selectedTemplate.Id, _DefaultTemplateOID);
				IterateContainer(
					selectedTemplate[_RequiredFoldersAttributeName],
					delegate(IObjectHolder objectHolder) { _RequiredFoldersTreeView.AppendRootObject(objectHolder, _VisibleFoldersScheme); },
					new[] { _DisplayNameAttributeName });
				IterateContainer(
					selectedTemplate[_PublicFoldersAttributeName],
					delegate(IObjectHolder objectHolder)
					{
						ListViewItem item = new ListViewItem(objectHolder.ToString(), 0);
						item.Tag = objectHolder;
						// For a new object, every public folder starts checked; for an existing
						// one, only folders already under the root folder do.
						if (IsNew || _ExistentFolders.ContainsKey(objectHolder.Id))
						{
							_PublicFoldersToAdd[objectHolder.Id] = null;
							item.Checked = true;
							// Checked folders count as existent when editing, or when the default
							// template was chosen; the non-short-circuit OR evaluates both
							// operands.
							if (!IsNew | defaultTemplateSelected)
								_ExistentPublicFolders[objectHolder.Id] = null;
						}
						_PublicFoldersListView.Items.Add(item);
					},
					new[] { _DisplayNameAttributeName });

				// Example: on a new object with a non-default template, the folders are checked
				// but not existent, so the flag is true; a new object on the default template, or
				// any existing object, starts clean.
				_PublicFoldersDirty = IsNew ? !defaultTemplateSelected : false;

				// если записывать папки подразделения не надо, то DepartmentFolders == null
				if (_DepartmentFoldersAttributeName != null)
				{
					// проверяю, какие папки должны быть записаны (и какие будем предлогать)
					RenewDepartmentFolders( selectedTemplate, true);
				}

				// Required roles are only listed, with no check state kept.
				if (_RolesAttributeName != null)
					IterateContainer(
						selectedTemplate[_RolesAttributeName],
						delegate(IObjectHolder objectHolder) { _RoleList.Items.Add(new ActorsListItem(objectHolder.DisplayName, ActorsListItemType.Group, objectHolder.Id)); },
						true,
						new[] { _DisplayNameAttributeName });

				if (_OptionalRolesAttributeName != null)
				{
					IterateContainer(
						selectedTemplate[_OptionalRolesAttributeName],
						delegate(IObjectHolder objectHolder)
						{
							ActorsListItem item = new ActorsListItem(objectHolder.DisplayName, ActorsListItemType.Group, objectHolder.Id);
							// An optional role the object already holds starts checked and counts
							// as existent, so reselecting the stored template leaves no
							// difference.
							if (_ExistentRoles.ContainsKey(objectHolder.Id))
							{
								_OptionalRolesToAdd[objectHolder.Id] = null;
								item.ListViewItem.Checked = true;
								_ExistentOptionalRoles[objectHolder.Id] = null;
							}
							_OptionalRoleList.Items.Add(item);
						},
						true,
						new[] { _DisplayNameAttributeName });

					_OptionalRolesDirty = IsNew ? !defaultTemplateSelected : false;
				}

				// неуказанное значение
				ProcessValueChanged<DS.OID>(
					_TemplateAttributeName,
					_CurrentTemplateProperty != null && _CurrentTemplateProperty.Exists ? _CurrentTemplateProperty.OID : Objects.UnspecifiedObjectOID,
					OIDConverter.IsUnspecified(_TemplateDictionaryOID) ? Objects.UnspecifiedObjectOID : ((IObjectHolder)_TemplateComboBox.SelectedItem).Id);
			}
		}

		/// <summary>
		/// The base versions throw NotSupportedException, so a subclass created with a department
		/// folders attribute name has to override RenewDepartmentFolders, which the template
		/// handler calls.
		/// </summary>
		internal virtual IObjectHolder DepartmentHolder { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		internal virtual void RenewDepartmentFolders(IObjectHolder selectedTemplate, bool templateChanged)
		{
			throw new NotSupportedException();
		}

		private void _PublicFoldersListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// запрос значения в закрытой форме - Exception
			if (!Activated)
				return;

			// The Dirty value from before the change is passed to RaiseDirtyChanged once the sets
			// are updated.
			bool dirty = Dirty;

			// в папках должен быть тэг
			IObjectHolder holder = e.Item.Tag as IObjectHolder;
			if (holder == null)
				return;
			DS.OID folderOID = holder.Id;

			// добавляю в существующие только те папки, которые будут иметь новыйшаблон
			if (e.Item.Checked)
			{
				// Checking a folder that is not existent always marks the page dirty. Checking an
				// existent one compares the sets: with existent {A, B}, unchecking B and checking
				// it again gives to-add {A, B} again, so the flag returns to false.
				if(!_DepartmentFolders.ContainsKey(folderOID)) // если папка простая публичная
				{
					_PublicFoldersToAdd[folderOID] = null;
					if (!_ExistentPublicFolders.ContainsKey(folderOID))
						_PublicFoldersDirty = true;
					else
						_PublicFoldersDirty = !Sets.KeysEquals(_ExistentPublicFolders, _PublicFoldersToAdd);
				}
				else  // если это папка подразделения
				{
					// A department folder without a unique name returns early, leaving the sets,
					// the flags and the dirty notification untouched.
					IObjectPropertyHolder uniqueName = holder[_UniqueNameAttributeName];
					if (uniqueName == null || !uniqueName.Exists)
						return;

					_DepartmentFoldersUniqueNamesToAdd[uniqueName.StringValue] = null;
					_DepartmentFoldersToAdd[folderOID] = null;
					if (!_ExistentDepartmentFolders.ContainsKey(folderOID))
						_DepartmentFoldersDirty = true;
					else
						_DepartmentFoldersDirty = !Sets.KeysEquals(_ExistentDepartmentFolders, _DepartmentFoldersToAdd);
				}
			}
			// удаляю из существующих только те папки, которые имеют новыйшаблон
			else
			{
				// Unchecking an existent folder always marks the page dirty; otherwise the sets
				// are compared. For example, existent {A} with to-add {A, B}: unchecking B leaves
				// {A}, and the flag becomes false.
				if (!_DepartmentFolders.ContainsKey(folderOID))  // если папка простая публичная
				{
					_PublicFoldersToAdd.Remove(folderOID);
					if (_ExistentPublicFolders.ContainsKey(folderOID))
						_PublicFoldersDirty = true;
					else
						_PublicFoldersDirty = !Sets.KeysEquals(_ExistentPublicFolders, _PublicFoldersToAdd);
				}
				else // если это папка подразделения
				{
					IObjectPropertyHolder uniqueName = holder[_UniqueNameAttributeName];
					if (uniqueName == null || !uniqueName.Exists)
						return;

					_DepartmentFoldersUniqueNamesToAdd.Remove(uniqueName.StringValue);
					_DepartmentFoldersToAdd.Remove(folderOID);
					if (_ExistentDepartmentFolders.ContainsKey(folderOID))
						_DepartmentFoldersDirty = true;
					else
						_DepartmentFoldersDirty = !Sets.KeysEquals(_ExistentDepartmentFolders, _DepartmentFoldersToAdd);
				}
			}

			// устанавливаю флаг грязного состояния
			RaiseDirtyChanged(dirty);
		}

		/// <summary>
		/// Uses the same set bookkeeping as the folder handler; for a new object, only the to-add
		/// set changes, and the flag keeps the value it got when the template was chosen.
		/// </summary>
		private void _OptionalRolesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// запрос значения в закрытой форме - Exception
			if (!Activated)
				return;

			bool dirty = Dirty;

			// в ролях должен быть тэг
			DS.OID roleOID = (DS.OID)((ActorsListItem)e.Item.Tag).Tag;

			// добавляю в существующие только те роли, которые будут иметь новыйшаблон
			if (e.Item.Checked)
			{
				_OptionalRolesToAdd[roleOID] = null;
				if (!IsNew)
				{
					if (!_ExistentOptionalRoles.ContainsKey(roleOID))
						_OptionalRolesDirty = true;
					else
						_OptionalRolesDirty = !Sets.KeysEquals(_ExistentOptionalRoles, _OptionalRolesToAdd);
				}
			}
			// удаляю из существующих только те роли, которые имеют новыйшаблон
			else
			{
				_OptionalRolesToAdd.Remove(roleOID);
				if (!IsNew)
				{
					if (_ExistentOptionalRoles.ContainsKey(roleOID))
						_OptionalRolesDirty = true;
					else
						_OptionalRolesDirty = !Sets.KeysEquals(_ExistentOptionalRoles, _OptionalRolesToAdd);
				}
			}

			// устанавливаю флаг грязного состояния
			RaiseDirtyChanged(dirty);
		}

		/// <summary>
		/// While the list is open, the placeholder at index 0 is removed so it cannot be picked.
		/// </summary>
		private void _TemplateComboBox_DropDown(object sender, EventArgs e)
		{
			if (!(_TemplateComboBox.SelectedItem is IObjectHolder) && NeedAddUnspecifiedTemplateComboBoxItem)
				_TemplateComboBox.Items.RemoveAt(0);
		}

		private void _TemplateComboBox_DropDownClosed(object sender, EventArgs e)
		{
			// если шаблон не выбран (если он не был выбран)
			if (NeedAddUnspecifiedTemplateComboBoxItem && _TemplateComboBox.SelectedItem == null)
			{
				// Selecting the restored placeholder raises SelectedIndexChanged, whose handler
				// clears the lists and returns because the item is not a template object.
				_TemplateComboBox.Items.Insert(0, Resources.Unspecified);
				_TemplateComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The session is detached only when the interface was obtained; then the flags are reset
		/// and the tree is emptied.
		/// </summary>
		public override void Shutdown()
		{
			base.Shutdown();

			// разворегестрируюсь в BusinessLogic2
			if (BusinessLogic2.InterfaceRetrieved)
				this.BusinessLogic2.Session = null;

			_PublicFoldersDirty = false;
			_OptionalRolesDirty = false;
			_DepartmentFoldersDirty = false;
			_NeedValidateDepartmentFolders = false;

			_RequiredFoldersTreeView.Clear();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				// BusinessLogic2 is disposed together with the designer components, and only when
				// components exist.
				Disposable.TryDispose(BusinessLogic2);
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Designer layout: the template combo box handlers and the public folder check handler are
		/// attached here. The table puts required folders and public folders in column 0, each
		/// spanning two columns, with required and optional roles side by side in row 2.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RolePropertyControl));
			this.groupBox1 = new GroupBox();
			this._RequiredFoldersTreeView = new ObjectsTreeViewControl();
			this.groupBox3 = new GroupBox();
			this._PublicFoldersListView = new ListView();
			this._SharedFoldersImageList = new ImageList(this.components);
			this.groupBox2 = new GroupBox();
			this._RoleList = new ActorsList();
			this._ErrorProvider = new ErrorProvider(this.components);
			this._TemplateComboBox = new ComboBox();
			this._TemplateNameLabel = new Label();
			this._TableLayoutPanel = new TableLayoutPanel();
			this.groupBox4 = new GroupBox();
			this._OptionalRoleList = new ActorsList();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this._TableLayoutPanel.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this._TableLayoutPanel.SetColumnSpan(this.groupBox1, 2);
			this.groupBox1.Controls.Add(this._RequiredFoldersTreeView);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _RequiredFoldersTreeView
			// 
			this._RequiredFoldersTreeView.AllowDrop = true;
			resources.ApplyResources(this._RequiredFoldersTreeView, "_RequiredFoldersTreeView");
			this._RequiredFoldersTreeView.CheckBoxes = false;
			this._RequiredFoldersTreeView.Cursor = Cursors.Default;
			this._RequiredFoldersTreeView.DragNDropEnabled = false;
			this._RequiredFoldersTreeView.Name = "_RequiredFoldersTreeView";
			// 
			// groupBox3
			// 
			this._TableLayoutPanel.SetColumnSpan(this.groupBox3, 2);
			this.groupBox3.Controls.Add(this._PublicFoldersListView);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// _PublicFoldersListView
			// 
			resources.ApplyResources(this._PublicFoldersListView, "_PublicFoldersListView");
			this._PublicFoldersListView.CheckBoxes = true;
			this._PublicFoldersListView.Name = "_PublicFoldersListView";
			this._PublicFoldersListView.ShowItemToolTips = true;
			this._PublicFoldersListView.SmallImageList = this._SharedFoldersImageList;
			this._PublicFoldersListView.UseCompatibleStateImageBehavior = false;
			this._PublicFoldersListView.View = System.Windows.Forms.View.List;
			this._PublicFoldersListView.ItemChecked += new ItemCheckedEventHandler(this._PublicFoldersListView_ItemChecked);
			// 
			// _SharedFoldersImageList
			// 
			this._SharedFoldersImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("_SharedFoldersImageList.ImageStream")));
			this._SharedFoldersImageList.TransparentColor = Color.Transparent;
			this._SharedFoldersImageList.Images.SetKeyName(0, "sharedocuments.ico");
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this._RoleList);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// _RoleList
			// 
			resources.ApplyResources(this._RoleList, "_RoleList");
			this._RoleList.Name = "_RoleList";
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// _TemplateComboBox
			// 
			resources.ApplyResources(this._TemplateComboBox, "_TemplateComboBox");
			this._TemplateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this._ErrorProvider.SetIconPadding(this._TemplateComboBox, ((int)(resources.GetObject("_TemplateComboBox.IconPadding"))));
			this._TemplateComboBox.Name = "_TemplateComboBox";
			this._TemplateComboBox.SelectedIndexChanged += new EventHandler(this._TemplateComboBox_SelectedIndexChanged);
			this._TemplateComboBox.DropDownClosed += new EventHandler(this._TemplateComboBox_DropDownClosed);
			this._TemplateComboBox.DropDown += new EventHandler(this._TemplateComboBox_DropDown);
			// 
			// _TemplateNameLabel
			// 
			resources.ApplyResources(this._TemplateNameLabel, "_TemplateNameLabel");
			this._TemplateNameLabel.Name = "_TemplateNameLabel";
			// 
			// _TableLayoutPanel
			// 
			resources.ApplyResources(this._TableLayoutPanel, "_TableLayoutPanel");
			this._TableLayoutPanel.Controls.Add(this.groupBox2, 0, 2);
			this._TableLayoutPanel.Controls.Add(this.groupBox3, 0, 1);
			this._TableLayoutPanel.Controls.Add(this.groupBox1, 0, 0);
			this._TableLayoutPanel.Controls.Add(this.groupBox4, 1, 2);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this._OptionalRoleList);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// _OptionalRoleList
			// 
			resources.ApplyResources(this._OptionalRoleList, "_OptionalRoleList");
			this._OptionalRoleList.Name = "_OptionalRoleList";
			// 
			// RolePropertyControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._TableLayoutPanel);
			this.Controls.Add(this._TemplateComboBox);
			this.Controls.Add(this._TemplateNameLabel);
			this.Name = "RolePropertyControl";
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this._TableLayoutPanel.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
