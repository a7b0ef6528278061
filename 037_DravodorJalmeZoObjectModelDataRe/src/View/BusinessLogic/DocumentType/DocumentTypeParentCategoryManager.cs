/*
 * Keeps the set of parent categories of a document type and lets the user edit it in one of two
 * views: a checkbox grid of extended categories or, in advanced mode, a category selector. Edits
 * from either control replace the current set and raise OnCategoriesOIDsChanged. A second set,
 * captured by Initialize and ResetDirty, is the baseline for Dirty and for the add and remove
 * differences. Initialize must be called with an object holder before either view is filled; until
 * then, toggling AdvancedMode only switches which group box is visible.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;

	using Dravodor.TemplateLibrary;
	using static Dravodor.JalmeZo.ApplicationServer.Converters.OID;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
	using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;

	#endregion

	class DocumentTypeParentCategoryManager
	{
		#region Fields

		private GroupBox _FunctionsGroupBox;
		private ObjectContainerControl _FunctionsObjectContainerControl;

		private GroupBox _ParentsGroupBox;
		private CategoriesSelectorControl _CategoriesSelectorControl;
		
		private FunctionsColumnValueProvider _FunctionsColumnValueProvider;

		/// <summary>
		/// Current parent categories keyed by OID; only the keys are read in this class. Both
		/// dictionaries use the same OID comparer, so the set operations below agree on equality.
		/// </summary>
		private Dictionary<DS.OID, object> _ParentCategoriesOIDs = new Dictionary<DS.OID, object>(EqualityComparer.Instance);
		/// <summary>
		/// Baseline compared with the current set by Dirty, CategoriesToAddOIDs and
		/// CategoriesToRemoveOIDs.
		/// </summary>
		private Dictionary<DS.OID, object> _InitializedParentCategoriesOIDs = new Dictionary<DS.OID, object>(EqualityComparer.Instance);

		/// <summary>
		/// Set once the grid has an object container; Clear resets it so that the next
		/// initialization opens a fresh container.
		/// </summary>
		private bool _GridInitialized;

		private IObjectHolder _ObjectHolder;
		
		private DS.OID[] _ExtendedCategoriesOIDs;

		#endregion

		public DocumentTypeParentCategoryManager(
			GroupBox functionsGroupBox,
			ObjectContainerControl functionsObjectContainerControl,
			GroupBox parentsGroupBox,
			CategoriesSelectorControl categoriesSelectorControl,
			DS.OID libraryOID)
		{
			_FunctionsGroupBox = functionsGroupBox;
			_FunctionsObjectContainerControl = functionsObjectContainerControl;
			
			_ParentsGroupBox = parentsGroupBox;
			_CategoriesSelectorControl = categoriesSelectorControl;

			functionsGroupBox.Dock = DockStyle.Fill;
			parentsGroupBox.Dock = DockStyle.Fill;
			
			_FunctionsColumnValueProvider = new FunctionsColumnValueProvider(functionsObjectContainerControl);
			functionsObjectContainerControl.ColumnValueProvider = _FunctionsColumnValueProvider;

			// Sets the initial visibility only: _InternalInitialize returns early here because no
			// object holder exists yet.
			AdvancedMode = false;
			LibraryOID = libraryOID;
		}

		#region Properties

		public DS.OID LibraryOID { get; set; }

		public bool AdvancedMode
		{
			get
			{
				return _ParentsGroupBox.Visible;
			}
			set
			{
				// The two group boxes are mutually exclusive, which lets the getter read the mode
				// back from the parents box alone.
				_FunctionsGroupBox.Visible = ! value;
				_ParentsGroupBox.Visible = value;
				_InternalInitialize();
			}
		}

		#endregion
		
		#region Private
		
		/// <summary>
		/// Both event sets are detached first, so repeated AdvancedMode changes never subscribe a
		/// handler twice and the hidden view stops feeding changes. Advanced mode seeds the
		/// selector with the current keys. Otherwise columns and the container are built on first
		/// use only, the value provider gets the session and the extended categories, and the grid
		/// is reloaded with the current selection.
		/// </summary>
		private void _InternalInitialize()
		{
			if (_ObjectHolder == null)
			{
				return;
			}

			_UnadviceEventCategoriesSelectorControl();
			_UnadviceEventFunctionsObjectContainerControl();

			if (AdvancedMode == true)
			{
				_CategoriesSelectorControl.Initialize(_ObjectHolder, LibraryOID, Sets.GetKeyArray(_ParentCategoriesOIDs));
				_AdviceEventCategoriesSelectorControl();
				return;
			}

			_InitializeColums();
			_InitializeGridData();

			_FunctionsColumnValueProvider.Initialize(_ObjectHolder.Session, _ExtendedCategoriesOIDs);

			_RelaodGrid();

			_AdviceEventFunctionsObjectContainerControl();
		}
		
		private void _UnadviceEventCategoriesSelectorControl()
		{
			_CategoriesSelectorControl.OnCategoryAdded -= new CategoryChangeEventHandler(_CategoriesSelectorControl_OnCategoryAdded);
			_CategoriesSelectorControl.OnCategoryRemoved -= new CategoriesChoseEventHandler(_CategoriesSelectorControl_OnCategoryRemoved);
			_CategoriesSelectorControl.CategoriesChosed -= new CategoriesChoseEventHandler(_CategoriesSelectorControl_CategoriesChosed);
		}

		private void _AdviceEventCategoriesSelectorControl()
		{
			_CategoriesSelectorControl.OnCategoryAdded += new CategoryChangeEventHandler(_CategoriesSelectorControl_OnCategoryAdded);
			_CategoriesSelectorControl.OnCategoryRemoved += new CategoriesChoseEventHandler(_CategoriesSelectorControl_OnCategoryRemoved);
			_CategoriesSelectorControl.CategoriesChosed += new CategoriesChoseEventHandler(_CategoriesSelectorControl_CategoriesChosed);
		}

		private void _AdviceEventFunctionsObjectContainerControl()
		{
			_FunctionsColumnValueProvider.OnCategoriesOIDsChanged += new EventHandler(_FunctionsColumnValueProvider_OnCategoriesOIDsChanged);
		}

		private void _UnadviceEventFunctionsObjectContainerControl()
		{
			_FunctionsColumnValueProvider.OnCategoriesOIDsChanged -= new EventHandler(_FunctionsColumnValueProvider_OnCategoriesOIDsChanged);
		}

		private void _FunctionsColumnValueProvider_OnCategoriesOIDsChanged(object sender, EventArgs e)
		{
			// Replacing the set through the property also raises this manager's
			// OnCategoriesOIDsChanged.
			CategoriesOIDs = _FunctionsColumnValueProvider.CategoriesOIDs;
		}

		private void _CategoriesSelectorControl_CategoriesChosed(object sender, CategoriesDataGridViewEvent e)
		{
			// Forwarded with the same OIDs as this manager's OnCategoriesChosed.
			_FireCategoriesChoseEventHandler(e.CategoriesOIDs);
		}

		private void _CategoriesSelectorControl_OnCategoryRemoved(object sender, CategoriesDataGridViewEvent e)
		{
			CategoriesOIDs = _CategoriesSelectorControl.CategoriesOIDs;
		}

		private void _CategoriesSelectorControl_OnCategoryAdded(object sender, CategoryDataGridViewEvent e)
		{
			CategoriesOIDs = _CategoriesSelectorControl.CategoriesOIDs;
		}
		
		/// <summary>
		/// Pushes the current keys to the value provider before reloading, so the grid reflects
		/// them. It scrolls to the top only when rows exist, because DataGridView rejects a first
		/// displayed row index on an empty grid.
		/// </summary>
		private void _RelaodGrid()
		{
			_FunctionsColumnValueProvider.CategoriesOIDs = Sets.GetKeyArray(_ParentCategoriesOIDs);
			_FunctionsObjectContainerControl.Reload();

			if (_FunctionsObjectContainerControl.DataGridView.Rows.Count > 0)
			{
				_FunctionsObjectContainerControl.DataGridView.FirstDisplayedScrollingRowIndex = 0;
			}
		}

		private void _InitializeGridData()
		{
			// Nothing is shown before Initialize, and a container that is already attached is
			// kept.
			if (_ObjectHolder == null || _ExtendedCategoriesOIDs == null || _GridInitialized == true)
			{
				return;
			}

			IObjectContainer objectContainer = _ObjectHolder.Session.OpenDetachedObjectsContainer(_ExtendedCategoriesOIDs);

			_FunctionsObjectContainerControl.ObjectContainer = objectContainer;
			_GridInitialized = true;

			// Rows are sorted by display name.
			DS.PropertySort sortOrderPropertyTag = new DS.PropertySort();
			sortOrderPropertyTag.SetPropertyTag(PropertyTags.DisplayName);

			_FunctionsObjectContainerControl.ObjectContainer.SortOrders.Add(new DS.SortOrder(sortOrderPropertyTag, 0));
			_FunctionsObjectContainerControl.RestrictObjectContainer(new DS.TableRestriction());			
		}
				
		private void _InitializeColums()
		{
			if (_ObjectHolder == null)
			{
				return;
			}

			// Columns are built once per control; Clear does not remove them, so later
			// initializations reuse them.
			if (_FunctionsObjectContainerControl.Columns.Count != 0)
			{
				return;
			}

			// Attribute descriptions for the columns come from the first category returned for
			// Categories.CategoryCategoryOID; without it, no columns are added.
			ICategoryDescriptionHolder category = _ObjectHolder.Session.CategoriesManager.GetCategories(Categories.CategoryCategoryOID)[0];

			if (category == null)
			{
				return;
			}

			{
				// add checkBox column
				IDataGridViewFieldSettings dataGridViewFieldSettings = _FunctionsObjectContainerControl.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
				// The checkbox column is added with no attribute description, is fixed at 24
				// pixels and is three-state.
				dataGridViewFieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
				dataGridViewFieldSettings.Width = 24;
				dataGridViewFieldSettings.Resizable = false;
				((DataGridViewCheckBoxColumn)dataGridViewFieldSettings.DataGridViewColumn).ThreeState = true;
			}

			// The name and description columns share the remaining width. Each is added only when
			// the category describes that attribute.
			IAttributeDescriptionHolder nameAttribuetDescriptionHolder = category[PropertyTags.DisplayName];

			if (nameAttribuetDescriptionHolder != null)
			{
				IDataGridViewFieldSettings dataGridViewFieldSettings = _FunctionsObjectContainerControl.Columns.Add(nameAttribuetDescriptionHolder);

				dataGridViewFieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				dataGridViewFieldSettings.Resizable = true;
			}
			
			IAttributeDescriptionHolder descriptionAttributeDescriptionHolder = category[PropertyTags.Description];

			if (descriptionAttributeDescriptionHolder != null)
			{
				IDataGridViewFieldSettings funcDataGridViewFieldSettings = _FunctionsObjectContainerControl.Columns.Add(descriptionAttributeDescriptionHolder);
				funcDataGridViewFieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				funcDataGridViewFieldSettings.Resizable = true;
			}
		}

		#endregion

		#region Public

		public void Initialize(IObjectHolder objectHolder, params DS.OID[] parentCategoriesOIDs)
		{
			// Clear drops the previous holder, both sets and the old container before the new
			// state is loaded.
			Clear();
			_ObjectHolder = objectHolder;

			if (parentCategoriesOIDs != null)
			{
				// Both sets start equal, so Dirty stays false until a change; a null array leaves
				// both empty.
				Sets.FillDictionary(_ParentCategoriesOIDs, parentCategoriesOIDs);
				Sets.FillDictionary(_InitializedParentCategoriesOIDs, parentCategoriesOIDs);
			}

			_ExtendedCategoriesOIDs = _ObjectHolder.Session.DocumentTypeManager.ExtendedCategoriesOIDs;

			_InternalInitialize();
		}

		/// <summary>
		/// Gets a value indicating whether the document type's category inheritance has been modified
		/// since it was initialized.
		/// </summary>
		public bool Dirty
		{
			get
			{
				// Keys are unique under one comparer, so equal counts plus every current key being
				// in the baseline mean the sets are equal. Example: with baseline {A,B} and
				// current {A,C}, the counts match but C is missing, so the result is true.
				if (_ParentCategoriesOIDs.Count != _InitializedParentCategoriesOIDs.Count)
				{
					return true;
				}

				foreach (KeyValuePair<DS.OID, object> pair in _ParentCategoriesOIDs)
				{
					if (!_InitializedParentCategoriesOIDs.ContainsKey(pair.Key))
					{
						return true;
					}
				}

				return false;				
			}
		}

		/// <summary>
		/// Sets the value of the Dirty property to false.
		/// </summary>
		public void ResetDirty()
		{
			// Makes the current set the new baseline, so Dirty is false and the add and remove
			// lists are empty afterwards.
			_InitializedParentCategoriesOIDs.Clear();
			Sets.FillDictionary(_InitializedParentCategoriesOIDs, _ParentCategoriesOIDs.Keys);
		}
		
		public void Clear()
		{
			_ObjectHolder = null;
			_ParentCategoriesOIDs.Clear();
			_InitializedParentCategoriesOIDs.Clear();

			_ExtendedCategoriesOIDs = null;

			// The container is detached from the control before it is disposed.
			IObjectContainer objectContainer = _FunctionsObjectContainerControl.ObjectContainer;
			_FunctionsObjectContainerControl.ObjectContainer = null;
			Disposable.TryDisposeAndClear(ref objectContainer);

			_GridInitialized = false;
		}

		#endregion
		
		#region CategoriesOIDs

		public DS.OID[] CategoriesOIDs
		{
			// The result always includes Categories.CategoryObjectOID, appended when absent.
			// Current {A,B} returns A, B, CategoryObjectOID, while current {CategoryObjectOID, A}
			// is returned as is.
			get
			{
				if (_ParentCategoriesOIDs.ContainsKey(Categories.CategoryObjectOID) == true)
				{
					return Sets.GetKeyArray(_ParentCategoriesOIDs);
				}

				List<DS.OID> result = _ParentCategoriesOIDs.Keys.ToList();
				result.Add(Categories.CategoryObjectOID);

				return result.ToArray();
			}
			set
			{
				// Replaces the whole set, and null empties it. Neither view is refreshed here, but
				// the event is always raised.
				_ParentCategoriesOIDs.Clear();

				if (value != null)
				{
					Sets.FillDictionary(_ParentCategoriesOIDs, value);
				}

				_FireOnCategoriesOIDsChanged();
			}
		}

		public DS.OID[] CategoriesToRemoveOIDs
		{
			get
			{
				// Baseline minus current, with Category.OID also excluded. Baseline {A,B,C} and
				// current {A} give {B,C}, unless one of them is Category.OID.
				List<DS.OID> list = new List<DS.OID>();
				list.AddRange(Sets.GetKeyArray(_ParentCategoriesOIDs));
				list.Add(Category.OID);

				return Sets.Subtract(Sets.GetKeyArray(_InitializedParentCategoriesOIDs), list, EqualityComparer.Instance);
			}
		}

		public DS.OID[] CategoriesToAddOIDs
		{
			get
			{
				// Current minus baseline: baseline {A} and current {A,D} give {D}.
				return Sets.Subtract(Sets.GetKeyArray(_ParentCategoriesOIDs), Sets.GetKeyArray(_InitializedParentCategoriesOIDs), EqualityComparer.Instance);
			}
		}

		public event EventHandler OnCategoriesOIDsChanged;

		private void _FireOnCategoriesOIDsChanged()
		{
			if (OnCategoriesOIDsChanged != null)
			{
				OnCategoriesOIDsChanged(this, EventArgs.Empty);
			}
		}
		
		public event CategoriesChoseEventHandler OnCategoriesChosed;

		private void _FireCategoriesChoseEventHandler(params DS.OID[] categoriesOIDs)
		{
			if (OnCategoriesChosed != null)
			{
				OnCategoriesChosed(this, new CategoriesDataGridViewEvent(categoriesOIDs));
			}
		}

		#endregion

		/// <summary>
		/// Adds to the current set only, without raising OnCategoriesOIDsChanged or touching the
		/// baseline. New OIDs therefore show up in Dirty and CategoriesToAddOIDs.
		/// </summary>
		public void AddAditionalCataegories(params DS.OID[] categoriesOIDs)
		{
			if (categoriesOIDs == null)
			{
				return;
			}

			Sets.FillDictionary(_ParentCategoriesOIDs, categoriesOIDs);
		}		
	}
}
