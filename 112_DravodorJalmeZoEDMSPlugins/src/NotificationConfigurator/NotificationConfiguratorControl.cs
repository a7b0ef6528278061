/*
 * Lets a user link notification folders to employee and department templates: each combo box picks
 * a template, and the tree beside it shows and edits that template's linked folders. Activation
 * fills both combo boxes, then reads every template's current links from the server into
 * _ExistenTree and copies them into _CurentTree. Picking a template pushes its list from
 * _CurentTree into the tree. Ticking a node replaces that list and sets the template's flag in
 * _DirtyTree when it differs from the saved one. Saving diffs each flagged template's lists, sends
 * the additions and then the removals, and takes the edited lists as the new saved state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using Dravodor.TemplateLibrary;
using String = System.String;
using EmployeeTemplate = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeTemplate;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;

namespace Dravodor.JalmeZo.EDMS.Plugins.NotificationConfigurator {
	/// <summary>
	/// Configures notification folders for employee and department templates.
	/// </summary>
	public partial class NotificationConfiguratorControl : BasePropertiesControl {

		/// <summary>
		/// Holds the dictionary OID set by the latest SetTemplateDictionaryOID call.
		/// ActivateRoutine reuses it for both combo boxes, so each Set call must come right before
		/// its FillComboBox.
		/// </summary>
		protected DS.OID _TemplateDictionaryOID = OID.Unspecified;

		protected String _TemplatesAttributeName = "Templates";

		/// <summary>
		/// Folder links per template OID as last read from or written to the server; SaveRoutine
		/// diffs the edited lists against these.
		/// </summary>
		private Dictionary<DS.OID, List<DS.OID>> _ExistenTree = new Dictionary<DS.OID, List<DS.OID>>(OID.EqualityComparer.Instance);

		/// <summary>
		/// Edited links per template. Its lists start out shared with _ExistenTree, because the
		/// dictionary copy copies list references; _ChangeSelection stores a new list rather than
		/// changing one in place, which keeps the saved lists untouched.
		/// </summary>
		private Dictionary<DS.OID, List<DS.OID>> _CurentTree = new Dictionary<DS.OID, List<DS.OID>>(OID.EqualityComparer.Instance);

		/// <summary>
		/// True for a template whose ticked folders differ from the saved ones; a key appears only
		/// once that template's tree has been ticked.
		/// </summary>
		private Dictionary<DS.OID, Boolean> _DirtyTree = new Dictionary<DS.OID, Boolean>(OID.EqualityComparer.Instance);

		public NotificationConfiguratorControl() {
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		protected override string FormUniqueName {
			get { return NotificationConfiguratorControlInfo.UniqueName; }
		}

		/// <summary>
		/// Order matters: the cache is loaded, and both trees get their session and folder
		/// category, before the first items are selected. Selecting fires SelectedIndexChanged,
		/// whose handler returns early on an empty cache and otherwise pushes the template's ticks
		/// into the tree.
		/// </summary>
		protected override void ActivateRoutine() {
			try {
				SetTemplateDictionaryOID("Employee template dictionary");
				FillComboBox(
					_UserTemplateComboBox,
					((ISessionHolder)ObjectHolder).Session,
					_TemplateDictionaryOID,
					_TemplatesAttributeName,
					false,
					new String[] { "Display name" }
				 );
				SetTemplateDictionaryOID("Department template dictionary");
				FillComboBox(
					_DepartmentTemplateComboBox,
					((ISessionHolder)ObjectHolder).Session,
					_TemplateDictionaryOID,
					_TemplatesAttributeName,
					false,
					new String[] { "Display name" }
				);

				_UpdateChashe();

				// Sorting comes after filling, so the Items[0] chosen below is the first item in
				// sorted order.
				_UserTemplateComboBox.Sorted = true;
				_DepartmentTemplateComboBox.Sorted = true;


				treeViewFolderControl1.Session = ((ISessionHolder)ObjectHolder).Session;
				treeViewFolderControl1.CategoryDescription = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.FindCategories(new String[] { "JalmeZo.Business logic.Folder" })[0];

				treeViewFolderControl2.Session = ((ISessionHolder)ObjectHolder).Session;
				treeViewFolderControl2.CategoryDescription = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.FindCategories(new String[] { "JalmeZo.Business logic.Folder" })[0];
				if (_UserTemplateComboBox.Items.Count > 0) {
					_UserTemplateComboBox.SelectedItem = _UserTemplateComboBox.Items[0];
				}

				if (_DepartmentTemplateComboBox.Items.Count > 0) {
					_DepartmentTemplateComboBox.SelectedItem = _DepartmentTemplateComboBox.Items[0];
				}

			base.ActivateRoutine();
			}
			catch(Exception ex) {
				throw ex;
			}
		}

		private void _UpdateChashe() {
			List<DS.OID> templates = new List<DS.OID>();

			templates.AddRange(
				((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(
					new[] { EmployeeTemplateDictionary.Folder.OID, 	Objects.DepartmentTemplateDictionaryOID }, 
					new[] { EmployeeTemplateDictionary.Attributes.Templates.Tag, DepartmentTemplateDictionary.Attributes.Templates.Tag },
					default(DS.TableRestriction),
					true,
					true
				)
			);
			// One tag per template, index for index, so tag i belongs to template i; department
			// templates are also read through the employee template's NotificationFolders tag.
			var flags = new DS.TPropertyTag[templates.Count];
			for (int i = 0; i < flags.Length; ++i) {
				flags[i] = EmployeeTemplate.Attributes.NotificationFolders.Tag;
			}
			ParentAndChildren[] notificationList = 
			((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(
				templates.ToArray(), 
				flags,
				true
			);
			// Children[0] holds the links for the single requested tag. A parent with null
			// Children or no OIDs gets an empty list, so it still has a key. Example: a template
			// linked to F1 and F2 maps to [F1, F2].
			for (int i = 0; i < notificationList.Length; i++) {
				List<DS.OID> children = new List<DS.OID>();
				if ((notificationList[i].Children != null) && (notificationList[i].Children[0].OIDs.Length > 0)) {
					children.AddRange(notificationList[i].Children[0].OIDs);
				}
				_ExistenTree[notificationList[i].ParentOID] = children;
			}
			// The copy is a new dictionary, so adding keys to one does not affect the other, but
			// each value list is the same instance in both.
			_CurentTree = new Dictionary<DS.OID, List<DS.OID>>(_ExistenTree, OID.EqualityComparer.Instance);
			
		}

		protected override void SaveRoutine() {
			// Both maps must hold the same template keys, or the save stops with an
			// ArgumentException before anything is sent.
			if (!Sets.KeysEquals(_ExistenTree, _CurentTree)) {
				throw new ArgumentException(Resource.ExceptionMassage);
			}
			Dictionary<DS.OID, DS.OID[]> itemsToDelite = new Dictionary<DS.OID, DS.OID[]>();
			Dictionary<DS.OID, DS.OID[]> itemsToAdd = new Dictionary<DS.OID, DS.OID[]>();
			
			foreach (var templateData in _DirtyTree) {
				if (templateData.Value) {
					DS.OID[] items = null;
					List<DS.OID> existen = _ExistenTree[templateData.Key];
					List<DS.OID> current = _CurentTree[templateData.Key];

					// Example: saved {A, B} and ticked {B, C} give C to add and A to remove; empty
					// results are left out of the batches.
					items = Sets.Subtract(current, existen, OID.EqualityComparer.Instance);

					if ((items != null) && (items.Length > 0)) {
						itemsToAdd[templateData.Key] = items;
					}

					items = Sets.Subtract(existen, current, OID.EqualityComparer.Instance);

					if ((items != null) && (items.Length > 0)) {
						itemsToDelite[templateData.Key] = items;
					}
					// This runs before this save's additions and removals reach the server, so it
					// sees the links as they were before the save. It unlinks every notification
					// folder whose Parent property is the template itself, unless it is still ticked.
					_ChekForLifelessFolders(templateData.Key);
				}
			}

			// Additions go to the server before removals, each as one batched call covering all
			// templates.
			if (itemsToAdd.Count > 0) {
				_AddItems(itemsToAdd);
			}

			if (itemsToDelite.Count > 0) {
				_DeleteItemsItems(itemsToDelite);
			}

			// The edited lists become the saved state and every dirty flag is dropped, so Dirty
			// falls back to base.Dirty.
			_ExistenTree = new Dictionary<DS.OID, List<DS.OID>>(_CurentTree, OID.EqualityComparer.Instance);
			_DirtyTree.Clear();

			base.SaveRoutine();
		}

		/// <summary>
		/// Reads the template's links as the server now holds them, then the Parent property of
		/// each linked folder. It returns early when there are no links or no properties, and
		/// removes each qualifying link with its own RemoveChild call.
		/// </summary>
		private void _ChekForLifelessFolders(DS.OID oID) {
			DS.OID[] freeFolders = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(oID, EmployeeTemplate.Attributes.NotificationFolders.Tag);
			if (freeFolders.Length == 0) {
				return;
			}
			var properties = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(freeFolders, new[] { PropertyTags.Object.Parent });
			if (properties.Length == 0) {
				return;
			}
			for (int i = 0; i < properties.Length; i++) {
				// properties[i] must line up with freeFolders[i]. A property with no value, or a
				// folder still ticked, is skipped.
				if(properties[i][0].Value.Discriminator != DS.ptNull.ConstVal && OID.Equals(properties[i][0].Value.GetoidVal(), oID)
					&& !_CurentTree[oID].Exists(folder => OID.Equals(folder, freeFolders[i]))) {
					((ISessionHolder)ObjectHolder).Session.ObjectDataManager.RemoveChild(oID, EmployeeTemplate.Attributes.NotificationFolders.Tag, freeFolders[i]);
				}
			}
		}

		/// <summary>
		/// Builds three arrays aligned by index from one key array: template i gets a one-tag array
		/// and a one-entry array holding its folder list. Example: {T1: [F1, F2]} becomes templates
		/// [T1], flags [[NotificationFolders]] and children [[[F1, F2]]].
		/// </summary>
		private void _DeleteItemsItems(Dictionary<DS.OID, DS.OID[]> itemsToDelite) {
			DS.OID[] templates = Sets.GetKeyArray(itemsToDelite);
			var flags = new DS.TPropertyTag[templates.Length][];
			var children = new DS.OID[templates.Length][][];
			for (int i = 0; i < templates.Length; i++) {
				flags[i] = new[] { EmployeeTemplate.Attributes.NotificationFolders.Tag };
				DS.OID[] items = itemsToDelite[templates[i]];
				children[i] = new[] { items };

			}

			((ISessionHolder)ObjectHolder).Session.ObjectDataManager.RemoveChildren(templates, flags, children);
		}

		/// <summary>
		/// Same layout as _DeleteItemsItems, sent to AddChildren instead of RemoveChildren.
		/// </summary>
		private void _AddItems(Dictionary<DS.OID, DS.OID[]> itemsToAdd) {
			DS.OID[] templates = Sets.GetKeyArray(itemsToAdd);
			DS.TPropertyTag[][] flags = new DS.TPropertyTag[templates.Length][];
			DS.OID[][][] childrens = new DS.OID[templates.Length][][];
			for (int i = 0; i < templates.Length; i++) {
				flags[i] = new[] { EmployeeTemplate.Attributes.NotificationFolders.Tag };
				DS.OID[] items = itemsToAdd[templates[i]];
				childrens[i] = new[] { items };

			}

			((ISessionHolder)ObjectHolder).Session.ObjectDataManager.AddChildren(templates, flags, childrens);
		}

		/// <summary>
		/// Opens the service dictionaries object with only the named attribute fetched, reads that
		/// attribute's OID into _TemplateDictionaryOID, and disposes the holder on leaving the
		/// using block.
		/// </summary>
		protected void SetTemplateDictionaryOID(String templateDictionaryAttributeName) {
			using (IObjectHolder holder = ((ISessionHolder)ObjectHolder).Session.OpenObject(
				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID, 
				new IAttributeDescriptionHolder[] {}	
			)) {
				((IFetchedAttributes)holder).ReSetFetchedAttributes(new[] {templateDictionaryAttributeName});
				_TemplateDictionaryOID = GetOID(holder[templateDictionaryAttributeName]);
			}
		}


		void _UserTemplateComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			_UpdateUserTree();
		}

		/// <summary>
		/// Returns without touching the tree while the cache is empty, as before _UpdateChashe runs
		/// or after Shutdown, or when nothing usable is selected.
		/// </summary>
		private void _UpdateUserTree() {
			try {
				if (_CurentTree.Count == 0) {
					return;
				}

				DS.OID oID = UserComboBoxSelectedItem;
				if (OID.IsUnspecified(oID)) {
					return;
				}

				if (_CurentTree[oID] != null) {
					treeViewFolderControl1.ChekedOIDs = _CurentTree[oID].ToArray();
				}
				treeViewFolderControl1.TemplateOID = oID;
				return;
			}
			catch (Exception ex) {
				throw ex;
			}
		}

		void _DepartmentTemplateComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			_UpdateDepartmentTree();
		}

		/// <summary>
		/// Department counterpart of _UpdateUserTree, driving treeViewFolderControl2.
		/// </summary>
		private void _UpdateDepartmentTree() {
			try {
				if (_CurentTree.Count == 0) {
					return;
				}

				DS.OID oID = DepartmentComboBoxSelectedItem;
				if (OID.IsUnspecified(oID)) {
					return;
				}

				if (_CurentTree[oID] != null) {
					treeViewFolderControl2.ChekedOIDs = _CurentTree[oID].ToArray();
				}
				treeViewFolderControl2.TemplateOID = oID;
				return;
			}
			catch (Exception ex) {
				throw ex;
			}
		}

		/// <summary>
		/// Yields OID.Unspecified when there is no selection or the item is not an IObjectHolder;
		/// callers treat that as nothing to do.
		/// </summary>
		private DS.OID UserComboBoxSelectedItem {
			get {
				IObjectHolder obj = _UserTemplateComboBox.SelectedItem as IObjectHolder;
				if (obj == null) {
					return OID.Unspecified;
				}
				return obj.Id;
			}
		}

		private DS.OID DepartmentComboBoxSelectedItem {
			get {
				IObjectHolder obj = _DepartmentTemplateComboBox.SelectedItem as IObjectHolder;
				if (obj == null) {
					return OID.Unspecified;
				}
				return obj.Id;
			}
		}
		

		/// <summary>
		/// Adds this control's own state: any template flagged in _DirtyTree.
		/// </summary>
		public override Boolean Dirty {
			get {
				return base.Dirty || MyDirty;
			}
		}

		private Boolean MyDirty {
			get {
				return _DirtyTree.ContainsValue(true);
			}
		}

		/// <summary>
		/// Reads the whole ticked set after each change, and raises DirtyChanged whenever a
		/// template is selected, whether or not its flag changed.
		/// </summary>
		void treeViewFolderControl1_AfterNodeCheked(object sender, EventArgs e) {
			DS.OID oID = UserComboBoxSelectedItem;
			if (!OID.IsUnspecified(oID)) {
				_ChangeSelection(oID, treeViewFolderControl1.ChekedOIDs);
				RaiseDirtyChanged(e);
			}
		}

		/// <summary>
		/// Replaces the template's list with the tree's full ticked set as a new list, leaving any
		/// list shared with _ExistenTree intact. It then recomputes the flag, so unticking back to
		/// the saved set clears it.
		/// </summary>
		private void _ChangeSelection(DS.OID selectedOID, DS.OID[] selectedOIDs) {
			_CurentTree[selectedOID] = new List<DS.OID>(selectedOIDs);
			// _ExistenTree must already hold this key, because the indexer throws
			// KeyNotFoundException otherwise.
			_DirtyTree[selectedOID] = !Sets.Equals(_CurentTree[selectedOID], _ExistenTree[selectedOID]);
		}

		void treeViewFolderControl2_AfterNodeCheked(object sender, EventArgs e) {
			DS.OID oID = DepartmentComboBoxSelectedItem;
			if (!OID.IsUnspecified(oID)) {
				_ChangeSelection(oID, treeViewFolderControl2.ChekedOIDs);
				RaiseDirtyChanged(e);
			}
		}

		/// <summary>
		/// Emptying the maps makes later combo box events return early in the tree update methods.
		/// </summary>
		public override void Shutdown() {
			_ExistenTree.Clear();
			_CurentTree.Clear();
			_DirtyTree.Clear();
			base.Shutdown();
		}
	}
}
