/*
 * Lets the user pick one department from the department dictionary, shown as a tree. Initialize
 * reads the department dictionary's OID from a fixed service dictionary object, roots the tree at
 * that dictionary and restores the last department saved in the user settings. After that, each
 * tree selection updates the held department and the OK and create buttons, and writes the choice
 * back to the settings. Choosing an object, or closing with OK on a department, raises
 * SelectedObjectsChoosed, whose handlers can cancel. The form, selection and persistence interface
 * members expose this single selection to the form framework, most of them with fixed results.
 */
#region Using directives
using System;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser;
using Dravodor.FUIS;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
#endregion Using directives

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic
{
	#region class SelectDepartmentDialog
	internal class SelectDepartmentDialog : ChooseObjectDialog, ISelectDepartmentDialog
	{
		#region private fields
		/// <summary>
		/// These category and attribute names pick the attributes fetched for tree nodes; the
		/// department category name also decides whether a selected object counts as a department.
		/// </summary>
		private const string _DepartmentDictionaryCategoryName = "JalmeZo.Business logic.Department dictionary";
		private const string _DepartmentDictionaryAttributeName = "Department dictionary";
		private const string _DepartmentHierarchyAttributeName = "Departments";
		private const string _DisplayNameAttributeName = "Display name";
		private const string _DepartmentCategoryName = "JalmeZo.Business logic.Department";
		/// <summary>
		/// Fixed OID of the service dictionary object that holds the reference to the department
		/// dictionary.
		/// </summary>
		private static readonly OID  _ServiceDictionaryOID = ApplicationServer.Converters.OID.FromString("000000001C37AE706A1047" + "08BF75AED7BE4B0501");
		/// <summary>
		/// Set by Initialize from the service dictionary's reference attribute, then opened as the
		/// tree root.
		/// </summary>
		private OID _DepartmentDictionaryOID;
		private IJalmeZoSession _Session;
		/// <summary>
		/// Kept in step with the tree both by the SelectedDepartment setter and by the AfterSelect
		/// handler.
		/// </summary>
		private IObjectHolder _SelectedDepartment;
		/// <summary>
		/// True only while Initialize runs, so selections made while setting up the tree are not
		/// written back to the user settings.
		/// </summary>
		private bool _Constructing;
		/// <summary>
		/// ANDed into the OK button's enabled state on each tree selection.
		/// </summary>
		private bool _EnableButton = true;
		#endregion private fields

		#region construction

		#region public SelectDepartmentDialog ()
		/// <summary>
		/// Leaves the session unset; Initialize must still be called, which InitNewObject and
		/// LoadObject do.
		/// </summary>
		public SelectDepartmentDialog ()
		{
			FontApplier.ApplyFont (this);
		}
		#endregion public SelectDepartmentDialog ()

		#region public SelectDepartmentDialog (IJalmeZoSession session)
		public SelectDepartmentDialog (IJalmeZoSession session)
		{
			Initialize (session);
			FontApplier.ApplyFont (this);
		}
		#endregion public SelectDepartmentDialog (IJalmeZoSession session)

		#region public void Initialize (IJalmeZoSession session)
		public void Initialize (IJalmeZoSession session)
		{
			try
			{
				_Session = session;
				// Set inside the try so the finally block clears it even when Initialize throws.
				_Constructing = true;

				ButtonCreateNew.Visible = true;
				// The service dictionary holder is disposed at the end of the block; only the OID
				// read from it is kept.
				using (IObjectHolder serviceDictionary = session.OpenObject (_ServiceDictionaryOID))
				{
					serviceDictionary.ReSetFetchedAttributes (_DepartmentDictionaryAttributeName);
					
					IObjectPropertyHolder departmentDictionaryPropertyHolder = serviceDictionary[_DepartmentDictionaryAttributeName];
					// With no usable reference there is nothing to show, so Initialize stops here;
					// the finally block still clears _Constructing.
					if (departmentDictionaryPropertyHolder == null || !departmentDictionaryPropertyHolder.Exists)
						throw new NotSupportedException ();

					_DepartmentDictionaryOID = departmentDictionaryPropertyHolder.OID;
				}
				Text = Properties.Resources.EmployeeManagementChooseDepartmentDialogTitle;
				Label = Properties.Resources.EmployeeManagementChooseDepartmentDialogLabel;

				CategoriesNamesCollection categoryNames;
				categoryNames = new CategoriesNamesCollection ();

				// The dictionary category and the department category get the same two attributes,
				// so nodes of either kind load their children and display name.
				AttributeNamesCollection departmentDictionaryAttributeNames = categoryNames.Add (_DepartmentDictionaryCategoryName);
				departmentDictionaryAttributeNames.Add (_DepartmentHierarchyAttributeName);
				departmentDictionaryAttributeNames.Add (_DisplayNameAttributeName);

				AttributeNamesCollection attributeNames = categoryNames.Add (_DepartmentCategoryName);
				attributeNames.Add (_DepartmentHierarchyAttributeName);
				attributeNames.Add (_DisplayNameAttributeName);

				// Handlers are attached before the root and the saved selection are set, so any
				// AfterSelect raised by those steps sees _Constructing as true.
				ObjectTree.AfterSelect += ObjectTreeX_AfterSelect;
				ObjectTree.OnObjectChoosed += ObjectTree_OnObjectChoosed;
				// Not wrapped in using: the holder is handed to the tree as its root and stays in
				// use after Initialize returns.
				IObjectHolder departmentDictionary = session.OpenObject (_DepartmentDictionaryOID);
				departmentDictionary.SetRoot ();
				ObjectTree.AppendRootObject (departmentDictionary, categoryNames);
				// The window icon is taken from the dictionary's category; with no category the
				// default icon stays.
				if (departmentDictionary.Category != null)
				{
					int iconIndex;
					iconIndex = IconManager.GetIconIndex (departmentDictionary.Session, departmentDictionary.Category, IconManager.IconTypes.CategoryObject);
					Icon = IconManager.GetIcon (iconIndex);
				}
				// Lists the root's location string as expanded, so the dictionary node opens
				// expanded.
				ObjectTree.ExpandedLocationStrings = new string[] {
					departmentDictionary.GetLocationString (LocationStringDetection.DetectBySingleContainers)
				};

				// defaults
				string lastSelectedDepartmentOID = _Session.UserSettingsManager.Settings.LastSelectedDepartmentOID;
				// A missing or empty setting skips the restore and no department is preselected.
				if (!string.IsNullOrEmpty (lastSelectedDepartmentOID))
				{
					// A setting that fails to parse, or a department that fails to open, is
					// ignored and the dialog opens without a preselection.
					try
					{
						OID lastDepartmentOID;
						lastDepartmentOID = ApplicationServer.Converters.OID.FromString (lastSelectedDepartmentOID);
						IObjectHolder lastSelectedDepartment = session.OpenObject (lastDepartmentOID);
						SelectedDepartment = lastSelectedDepartment;
					}
					catch (Exception)
					{}
				}
			}
			finally
			{
				_Constructing = false;
			}
		}
		#endregion public void Initialize (IJalmeZoSession session)
		#endregion construction

		#region public IObjectHolder SelectedDepartment
		/// <summary>
		/// A non-null value is also pushed into the tree as its selected object; null only clears
		/// the field and leaves the tree's selection as it is.
		/// </summary>
		public IObjectHolder SelectedDepartment
		{
			get { return _SelectedDepartment; }
			set
			{
				if (value != null)
					ObjectTree.SelectedObject = value;

				_SelectedDepartment = value;
			}
		}
		#endregion public IObjectHolder SelectedDepartment

		#region private void ObjectTreeX_AfterSelect (object sender, EventArgs e)
		/// <summary>
		/// Runs on every tree selection: the held department comes from the tree, and the OK button
		/// is enabled only for a single department node while EnableButton is true.
		/// </summary>
		private void ObjectTreeX_AfterSelect (object sender, EventArgs e)
		{
			_SelectedDepartment = ObjectTree.SelectedObject;
			ButtonOK.Enabled = _ApplyableDepartmentChoosed && _EnableButton;
			ButtonCreateNew.Enabled = _IsButtonCreateEnabled;

			if (SelectedDepartment == null)
				return;

			// Selections made by Initialize are not saved, because they came from the setting
			// itself.
			if (_Constructing)
				return;

			if (_Session != null)
			{
				// Stored as a string that Initialize converts back with OID.FromString on the next
				// opening.
				_Session.UserSettingsManager.Settings.LastSelectedDepartmentOID =
					ApplicationServer.Converters.OID.ToString (SelectedDepartment.Id);

				_Session.UserSettingsManager.SaveSettings ();
			}
		}
		#endregion private void ObjectTreeX_AfterSelect (object sender, EventArgs e)

		#region protected override bool _IsButtonCreateEnabled {get;}
		/// <summary>
		/// With a session, creation is allowed when the user is in the administrators group or in
		/// the human resources department. For example, {false, true} gives true, while a null
		/// result or an array whose length is not two gives false.
		/// </summary>
		protected override bool _IsButtonCreateEnabled
		{
			get
			{
				if (_Session == null)
					return base._IsButtonCreateEnabled;

				bool[] administratorOrServiceGroupMember = _Session.IsUserInGroups(ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources.HumanResourcesDepartment.OID);
				
				bool result = false;
				if (administratorOrServiceGroupMember != null && administratorOrServiceGroupMember.Length == 2)
					result = administratorOrServiceGroupMember[0] || administratorOrServiceGroupMember[1];

				return result;
			}
		}
		#endregion protected override bool _IsButtonCreateEnabled {get;}

		#region private void ObjectTree_OnObjectChoosed (object sender, EventArgs e)
		private void ObjectTree_OnObjectChoosed (object sender, EventArgs e)
		{
			OnObjectChoosed ();
		}
		#endregion private void ObjectTree_OnObjectChoosed (object sender, EventArgs e)

		#region private void OnObjectChoosed ()
		/// <summary>
		/// Accepts the choice only when a single department is selected and the user is in one of
		/// the two groups; the result is worked out as in _IsButtonCreateEnabled. If any handler
		/// sets Cancel, the dialog stays open.
		/// </summary>
		private void OnObjectChoosed ()
		{
			bool[] administratorOrServiceGroupMember = _Session.IsUserInGroups(ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources.HumanResourcesDepartment.OID);

			bool result = false;
			if (administratorOrServiceGroupMember != null && administratorOrServiceGroupMember.Length == 2)
				result = administratorOrServiceGroupMember[0] || administratorOrServiceGroupMember[1];

			if (_ApplyableDepartmentChoosed & result)
			{
				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
				OnSelectedObjectsChoosed(e);
				if (e.Cancel)
					return;
				Form.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}
		#endregion private void OnObjectChoosed ()

		#region protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		/// <summary>
		/// Only an OK close with a department selected asks the SelectedObjectsChoosed handlers; a
		/// veto from them cancels the close. Other closes go straight to the base.
		/// </summary>
		protected override void OnClosing (System.ComponentModel.CancelEventArgs e)
		{
			if (_ApplyableDepartmentChoosed && DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				System.ComponentModel.CancelEventArgs ea = new System.ComponentModel.CancelEventArgs();
				OnSelectedObjectsChoosed(ea);
				if (ea.Cancel)
					e.Cancel = true;
			}
			base.OnClosing(e);
		}
		#endregion protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		
		#region protected override void OnClosed (System.EventArgs e)
		protected override void OnClosed (System.EventArgs e)
		{
			// Empties the tree once the dialog has closed.
			ObjectTree.Clear ();
			base.OnClosed (e);
		}
		#endregion protected override void OnClosed (System.EventArgs e)

		#region protected virtual void OnSelectedObjectsChoosed(System.ComponentModel.CancelEventArgs e)
		/// <summary>
		/// All handlers share one CancelEventArgs, so Cancel set by any of them is seen by the
		/// caller.
		/// </summary>
		protected virtual void OnSelectedObjectsChoosed(System.ComponentModel.CancelEventArgs e)
		{
			if (SelectedObjectsChoosed != null)
				SelectedObjectsChoosed (this, e);
		}
		#endregion protected virtual void OnSelectedObjectsChoosed(System.ComponentModel.CancelEventArgs e)

		#region private bool _ApplyableDepartmentChoosed {get;}
		/// <summary>
		/// True only when the tree has exactly one selected item, that item has no container
		/// attribute, and its object's category is or inherits from the department category. For
		/// example, two selected items, or one item with a container attribute, give false.
		/// </summary>
		private bool _ApplyableDepartmentChoosed
		{
			get
			{
				if (ObjectTree.Count == 1)
				{
					ISelectedItem cib;
					cib = ObjectTree[0];
					
					if (cib.ContainerAttribute == null)
					{
						if (cib.Object != null && cib.Object.Category.IsOrInheritedFrom (_DepartmentCategoryName))
							return true;
					}
				}
				return false;
			}
		}
		#endregion private bool _ApplyableDepartmentChoosed {get;}

		#region private void InitializeComponent ()
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDepartmentDialog));
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.Name = "SelectDepartmentDialog";
			((System.Configuration.IPersistComponentSettings)(this)).LoadComponentSettings();
			this.ResumeLayout(false);

		}
		#endregion private void InitializeComponent ()

		#region protected override void CreateNewItem()
		/// <summary>
		/// A selected department is needed, because it becomes the parent of the new one. The new
		/// form is opened for the selected department's department hierarchy attribute.
		/// </summary>
		protected override void CreateNewItem()
		{
			if (SelectedDepartment == null)
				return;
			IFormManager formManager;
			formManager = SelectedDepartment.Session.ViewSite.CreateFormManager();

			IObjectHolder formSessionObject;
			IWindowForm newDepartmentForm = formManager.CreateNewForm(
				SelectedDepartment, SelectedDepartment.Category[_DepartmentHierarchyAttributeName], (ICategoryDescriptionHolder)null, this, false, out formSessionObject);
			// The new department's OID is read as its window closes: after its save, which gives
			// the department its stored OID, and before the form manager disposes its holder.
			OID newDepartmentOID = ApplicationServer.Converters.OID.Unspecified;
			newDepartmentForm.OnBeforeShutdown += delegate { if (formSessionObject != null) newDepartmentOID = formSessionObject.Id; };
			newDepartmentForm.ShowModal();
			using (new SystemWaitCursor())
			{
				// After the modal form closes, the selected node is reloaded so a department
				// created there shows up in the tree, and the department is selected; one that was
				// not saved does not open and the selection stays.
				ObjectTree.SelectedNode.Refresh ();
				if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified (newDepartmentOID))
				{
					try
					{
						// If the new department fails to open, the error is dropped and the old
						// selection stays.
						SelectedDepartment = _Session.OpenObject (newDepartmentOID);
					}
					catch (Exception)
					{}
				}
			}
		}
		#endregion protected override void CreateNewItem()

		#region IWindowForm implementation

		#region void IWindowForm.Show ()
		/// <summary>
		/// These IWindowForm members pass calls on to the matching Form methods; ShowModal returns
		/// the ShowDialog result.
		/// </summary>
		void IWindowForm.Show ()
		{
			Show ();
		}
		#endregion void IWindowForm.Show ()

		#region void IWindowForm.Show (IWin32Window parent)
		void IWindowForm.Show (System.Windows.Forms.IWin32Window parent)
		{
			Show (parent);
		}
		#endregion void IWindowForm.Show (IWin32Window parent)

		#region DialogResult IWindowForm.ShowModal ()
		System.Windows.Forms.DialogResult IWindowForm.ShowModal ()
		{
			return ShowDialog ();
		}
		#endregion DialogResult IWindowForm.ShowModal ()

		#region DialogResult IWindowForm.ShowModal (IWin32Window parent)
		System.Windows.Forms.DialogResult IWindowForm.ShowModal (System.Windows.Forms.IWin32Window parent)
		{
			return ShowDialog (parent);
		}
		#endregion DialogResult IWindowForm.ShowModal (IWin32Window parent)

		#region System.Windows.Forms.Form IWindowForm.Form {get;}
		System.Windows.Forms.Form IWindowForm.Form
		{	
			get { return this; }
		}
		#endregion System.Windows.Forms.Form IWindowForm.Form {get;}

		#region void IWindowForm.Activate ()
		/// <summary>
		/// Does nothing; the dialog is not activated through this interface.
		/// </summary>
		void IWindowForm.Activate ()
		{
		}
		#endregion void IWindowForm.Activate ()
		#endregion IWindowForm implementation

		#region IForm implementation

		#region event CancelEventHandler OnBeforeShutdown
		public event System.ComponentModel.CancelEventHandler OnBeforeShutdown;
		#endregion event CancelEventHandler OnBeforeShutdown

		#region event EventHandler OnAfterShutdown
		public event EventHandler OnAfterShutdown;
		#endregion event EventHandler OnAfterShutdown

		#region string IForm.Text {get, set}
		string IForm.Text
		{
			get { return Text; }
			set { Text = value; }
		}
		#endregion string IForm.Text {get, set}

		#region Icon IForm.FormIcon {get, set}
		/// <summary>
		/// Always reads as null and ignores assignments; the window icon is set in Initialize
		/// instead.
		/// </summary>
		System.Drawing.Icon IForm.FormIcon
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
		#endregion Icon IForm.FormIcon {get, set}

		#region void IForm.SetSite (IViewSite formSite)
		void IForm.SetSite(IViewSite formSite)
		{
		}
		#endregion void IForm.SetSite (IViewSite formSite)

		#region ShutdownStatus IForm.QueryShutdown (ShutdownMode shutdownMode)
		/// <summary>
		/// Always reports Done, so this dialog never holds up a shutdown.
		/// </summary>
		ShutdownStatus IForm.QueryShutdown (ShutdownMode shutdownMode)
		{
			return ShutdownStatus.Done;
		}
		#endregion ShutdownStatus IForm.QueryShutdown (ShutdownMode shutdownMode)

		#region void IForm.Shutdown ();
		/// <summary>
		/// Drops the session reference. After this, _IsButtonCreateEnabled falls back to the base
		/// value and AfterSelect stops saving settings.
		/// </summary>
		void IForm.Shutdown()
		{
			if (_Session != null)
			{
				_Session = null;
			}
		}
		#endregion void IForm.Shutdown ();

		#endregion IForm implementation

		#region ISelectionProvider2 implementation

		#region SelectionModeEnum SelectionMode {get, set}
		public SelectionModeEnum SelectionMode
		{
			get;
			set;
		}
		#endregion SelectionModeEnum SelectionMode {get, set}

		#region TableRestriction? ContentsRestriction {get, set}
		public TableRestriction? ContentsRestriction
		{
			get;
			set;
		}
		#endregion TableRestriction? ContentsRestriction {get, set}

		#region bool AreAllSelected {get}
		public bool AreAllSelected
		{
			get
			{
				return false;
			}
		}
		#endregion bool AreAllSelected {get}
		
		#region int FirstSelectedIndex {get}
		/// <summary>
		/// At most one department is ever selected, so the first index is 0, or -1 when nothing is
		/// selected.
		/// </summary>
		public int GetFirstSelectedIndex ()
		{
			if (SelectedDepartment != null)
				return 0;
			return -1;
		}
		#endregion int FirstSelectedIndex {get}

		#region int SelectedRowCount {get}
		/// <summary>
		/// Returns 1 or 0 for the same single-selection reason.
		/// </summary>
		public int GetSelectedRowCount ()
		{
			if (SelectedDepartment != null)
				return 1;
			return 0;
		}
		#endregion int SelectedRowCount {get}
		
		#region int GetNextSelectedIndex (int startIndex)
		/// <summary>
		/// There is never a second selected item, so this is always -1.
		/// </summary>
		public int GetNextSelectedIndex (int startIndex)
		{
			return -1;
		}
		#endregion int GetNextSelectedIndex (int startIndex)

		#region OID GetObjectOID (int selectedIndex)
		/// <summary>
		/// Ignores selectedIndex and returns the held department's Id, or Unspecified when none is
		/// held.
		/// </summary>
		public OID GetObjectOID (int selectedIndex)
		{
			if (SelectedDepartment != null)
				return SelectedDepartment.Id;
			return ApplicationServer.Converters.OID.Unspecified;
		}
		#endregion OID GetObjectOID (int selectedIndex)

		#region void SetSelection(OID[] objectOIDs)
		/// <summary>
		/// Uses only the first OID and opens it through the session; the setter then selects it in
		/// the tree.
		/// </summary>
		public void SetSelection(OID[] objectOIDs)
		{
			SelectedDepartment = _Session.OpenObject (objectOIDs[0]);
		}
		#endregion void SetSelection(OID[] objectOIDs)
		
		#region void SelectAll ()
		/// <summary>
		/// Selecting all items does not fit a single-department chooser.
		/// </summary>
		public void SelectAll ()
		{
			throw new NotSupportedException ();
		}
		#endregion void SelectAll ()

		#region void ResetSelection ()
		public void ResetSelection ()
		{
			throw new NotSupportedException ();
		}
		#endregion void ResetSelection ()

		#region event CancelEventHandler SelectedObjectsChoosed
		public event System.ComponentModel.CancelEventHandler SelectedObjectsChoosed;
		#endregion event CancelEventHandler SelectedObjectsChoosed

		#endregion ISelectionProvider2 implementation

		#region IPersistObject implementation

		#region bool IsNewObject {get}
		/// <summary>
		/// The dialog holds no data of its own: it is never new or dirty, cannot save, and its Save
		/// and Delete return Ignored.
		/// </summary>
		public bool IsNewObject
		{
			get { return false; }
		}
		#endregion bool IsNewObject {get}

		#region bool Dirty {get}
		public bool Dirty
		{
			get { return false; }
		}
		#endregion bool Dirty {get}

		#region void InitNewObject (IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		/// <summary>
		/// Only the session is taken from the given object; the container attribute and site are
		/// not used.
		/// </summary>
		public void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			Initialize(newObject.Session);
		}
		#endregion void InitNewObject (IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)

		#region void LoadObject (IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		public void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			Initialize(loadedObject.Session);
		}
		#endregion void LoadObject (IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)

		#region bool CanSave {get}
		public bool CanSave
		{
			get { return false; }
		}
		#endregion bool CanSave {get}

		#region ActionStatus Save ()
		public ActionStatus Save()
		{
			return ActionStatus.Ignored;
		}
		#endregion ActionStatus Save ()

		#region void SaveCompleted ()
		public void SaveCompleted ()
		{
		}
		#endregion void SaveCompleted ()

		#region bool DeleteAllowed {get}
		public bool DeleteAllowed
		{
			get { return false; }
		}
		#endregion bool DeleteAllowed {get}
		#region ActionStatus Delete ()
		public ActionStatus Delete()
		{
			return ActionStatus.Ignored;
		}
		#endregion ActionStatus Delete ()

		#region void DeleteCompleted ()
		public void DeleteCompleted ()
		{
		}
		#endregion void DeleteCompleted ()

		#region event EventHandler DirtyChanged
		public event System.EventHandler DirtyChanged;
		#endregion event EventHandler DirtyChanged

		#endregion IPersistObject implementation

		#region protected override ChooseObject ()
		/// <summary>
		/// Sends the base class's choose action down the same checked path as a choice made in the
		/// tree.
		/// </summary>
		protected override void ChooseObject ()
		{
			OnObjectChoosed ();
		}
		#endregion protected override ChooseObject ()

		#region public bool EnableButton { get; set; }
		/// <summary>
		/// A new value takes effect at the next tree selection; ButtonOK is not updated when it is
		/// set.
		/// </summary>
		public bool EnableButton
		{
			get
			{
				return _EnableButton;
			}
			set
			{
				_EnableButton = value;
			}
		}
		#endregion public bool EnableButton { get; set; }
	}
	#endregion class SelectDepartmentDialog
}
