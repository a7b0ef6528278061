/*
 * Shows a dialog listing the fields of a document type, each with a check box, so the user can
 * choose which fields are copied; the chosen field names are written back to the type's
 * FieldsUsedCopyingFunctionDocument property. On Load, _InitializeColumns builds the grid columns
 * and attaches a FieldsColumnValueProvider. _LoadFields then fills the grid with the type's
 * eligible attributes and ticks those already stored, and the ticked set is recorded as the
 * initial state. On OK, if the provider reports changes, GetFieldsDiff supplies names to add and
 * remove, and _UpdateCopyFields merges them into the stored list and saves the document type. The
 * stored list holds display names while the grid ticks attribute OIDs, so the two are matched
 * through the name lookup built in _LoadFields.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
	using DS;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
	using OID = DS.OID;
	using PropertySort = DS.PropertySort;
	using SortOrder = DS.SortOrder;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
	using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes;
	using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
	using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using static Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes;
	using Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema;
	using static Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes;
	using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentWithAutomaticNumbering.Attributes;
	using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.Data.Views;	
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
	using Dravodor.TemplateLibrary;
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	
	/// <summary>
	/// Класс формы настройки полей для типа документов.
	/// </summary>
	public partial class SetupFieldsForCopy : Form
	{
		/// <summary>
		/// The document type being edited. Besides IObjectHolder, the code casts it to
		/// ISessionHolder to reach the session and to ITransactiveEntity to save it.
		/// </summary>
		private IObjectHolder _DocumentTypeHolder;
		/// <summary>
		/// Tag read from each attribute's description in _LoadFields. An attribute whose
		/// description has this property set is not offered for copying.
		/// </summary>
		private static TPropertyTag FORMULA_TAG =
		  PropertyTag.FromUInt32(2583756830u);

		/// <summary>
		/// Данные колонок.
		/// </summary>
		private FieldsColumnValueProvider _ColumnValueProvider;
		/// <summary>
		/// Не отображаемые в списке поля.
		/// </summary>
		private static Dictionary<string, TPropertyTag> _NotApplicableFields;

		/// <summary>
		/// Создает объект формы.
		/// </summary>
		/// <param name="documentTypeHolder">Тип документа, для которого создается форма.</param>
		public SetupFieldsForCopy(IObjectHolder documentTypeHolder)
		{
			InitializeComponent();

			FontApplier.ApplyFont(this);
			_DocumentTypeHolder = documentTypeHolder;

			// Fields kept out of the list, keyed by display name. A field is skipped only when its
			// name matches a key and its tag also equals the stored tag, so a field that merely
			// shares one of these names is still listed. The dictionary is static and is refilled
			// by every constructor call.
			_NotApplicableFields = new Dictionary<string, TPropertyTag>();
			_NotApplicableFields[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Name] = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag; //Route bindings
			_NotApplicableFields[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Name] = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag; //Digital Signatures
			_NotApplicableFields["Lock owner"] = PropertyTags.LockOwner; //Lock owner
			_NotApplicableFields["Unlock time"] = PropertyTags.UnlockTime; //Unlock time
			_NotApplicableFields[Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.Name] = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.Tag; //Last review time
			_NotApplicableFields[Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Name] = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Tag; //Statistic entries
			
			_NotApplicableFields["Modifications history"] = PropertyTag.FromUInt32(1431637760u); //Altered fields history
			_NotApplicableFields["Modification time"] = PropertyTags.ObjectModificationTime; //Modification time
			_NotApplicableFields["Read"] = PropertyTags.ObjectReaded; //Object readed
			_NotApplicableFields["Size"] = PropertyTags.ObjectSize; //Object size
			_NotApplicableFields["Document filters"] = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentFilters.Tag; //Document filters
			// Both names map to the same filters tag, so that attribute is excluded under either
			// display name.
			_NotApplicableFields["Filters"] = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentFilters.Tag; //Document Filters
			_NotApplicableFields[Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.VersionsJournal.Name] = Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.VersionsJournal.Tag; //Versions
			_NotApplicableFields[Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.Version.Name] = Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.Version.Tag;  // Version
			_NotApplicableFields[Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.VersionAuthor.Name] = Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.VersionAuthor.Tag;  // Version author.
			_NotApplicableFields["Transfer journal"] = PropertyTag.FromString("0x66791F00");
			_NotApplicableFields["Reminders"] = PropertyTag.FromUInt32(2217156352u);
			_NotApplicableFields["Document signatures"] = PropertyTag.FromString("0x61001F00");
			_NotApplicableFields["Type"] = PropertyTag.FromUInt32(1728646912u);
			_NotApplicableFields["Mailing"] = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithMailing.Attributes.Mailing.Tag;
			_NotApplicableFields["Registration records"] = PropertyTag.FromUInt32(2175409920u);
			_NotApplicableFields["EDMS_RESOLUTION"] = PropertyTag.FromUInt32(1378098944u);
			_NotApplicableFields["EDMS_FIELD_LINKED_DOCUMENTS"] = PropertyTag.FromUInt32(1353391872u);
			_NotApplicableFields["PR_REGNUMBER"] = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentWithAutomaticNumbering.Attributes.RegNumber.Tag;
		}

		/// <summary>
		/// Clears and rebuilds the grid columns: a fixed 24-pixel three-state check-box column, a
		/// column for the object category, and a display-name column that fills the remaining
		/// width. The column descriptions come from the DocumentType category. If that category
		/// cannot be fetched, InvalidOperationException is thrown before any column is added.
		/// Finally a value provider is installed and assigned to the container.
		/// </summary>
		private void _InitializeColumns()
		{
			//clearing
			_FieldsContainer.Columns.Clear();

			// Поле для флага.
			ISessionHolder sessionHolder = _DocumentTypeHolder as ISessionHolder;
			IJalmeZoSession session = sessionHolder.Session;
			ICategoryDescriptionHolder[] categories = session.CategoriesManager.GetCategories(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Category.OID });
			if (categories == null || categories.Length == 0 || categories[0] == null)
				throw new InvalidOperationException("categories == null || categories.Length == 0");
			// No attribute is bound to this column; its check-box values come from the provider
			// installed below.
			IDataGridViewFieldSettings checkBoxSettings = _FieldsContainer.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
			checkBoxSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			checkBoxSettings.Width = 24;
			checkBoxSettings.Resizable = false;
			((DataGridViewCheckBoxColumn)checkBoxSettings.DataGridViewColumn).ThreeState = true;

			// Колонки для типа объекта и его наименования.
			_FieldsContainer.Columns.Add(categories[0][PropertyTags.ObjectCategoryOID]);
			_FieldsContainer.Columns.Add(categories[0][PropertyTags.DisplayName], typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

			// Создание провайдера данных для колонок.
			_ColumnValueProvider = new FieldsColumnValueProvider(_FieldsContainer);
			_ColumnValueProvider.AllowModification = true;
			_FieldsContainer.ColumnValueProvider = _ColumnValueProvider;
		}

		/// <summary>
		/// Загружает поля в контейнер объектов.
		/// </summary>
		void SetupFieldsForCopy_Load(object sender, EventArgs e)
		{
			// Order matters. The provider must exist before _LoadFields sets CheckedFields, and
			// the initial snapshot is taken only after loading, so later changes are measured
			// against what was stored when the form opened.
			_InitializeColumns();
			_LoadFields();
			_ColumnValueProvider.InitialCheckedFields = _ColumnValueProvider.CheckedFields;
		}

		/// <summary>
		/// Collects the type's attributes into a dictionary sorted by display name. It skips hidden
		/// attributes, attributes whose description carries FORMULA_TAG, and matching
		/// _NotApplicableFields entries. If two attributes share a display name, the later one
		/// replaces the earlier. The remaining attributes feed a detached container sorted
		/// ascending by display name, and the stored copy-field names are then matched against
		/// them.
		/// </summary>
		private void _LoadFields()
		{
			SortedDictionary<string, IAttributeDescriptionHolder> fieldNamesSortedByDisplayName = new SortedDictionary<string, IAttributeDescriptionHolder>();
			IJalmeZoSession session = ((ISessionHolder)_DocumentTypeHolder).Session;
			ICategoryDescriptionHolder[] categories = session.CategoriesManager.GetCategories(new OID[] { _DocumentTypeHolder.Id });
			if (categories != null && categories[0] != null)//files
			{
				ICategoryDescriptionHolder category = categories[0];
				// These descriptions are indexed in step with category.Attributes. A null entry
				// means the field is not treated as hidden.
				AttributeDescription2[] fieldDescriptions = session.CategoriesManager.GetAttributesDescription2(category.Attributes);
				for (int i = 0; i < category.Attributes.Length; ++i)
				{
					if (fieldDescriptions[i] != null && fieldDescriptions[i].Hidden == true)
						continue;
					IAttributeDescriptionHolder field = category.Attributes[i];
					string fieldDisplayName = field.Name;
					if (field.AttributeDescription != null)
					{
						// One property query is made per attribute that has a description, to test
						// for FORMULA_TAG.
						IPropertyValueHolder[] formulas = session.GetObjectProperties(field.AttributeDescription.AttributeOID, new TPropertyTag[] { FORMULA_TAG });
						if (formulas != null && formulas.Length > 0 && formulas[0] != null && formulas[0].Exists == true)
							continue;
					}
					//not applicable fields
					TPropertyTag notApplicableFieldTag;
					if (_NotApplicableFields.TryGetValue(fieldDisplayName, out notApplicableFieldTag) == true && notApplicableFieldTag.IsEquals(field.Tag))
						continue;
					fieldNamesSortedByDisplayName[fieldDisplayName] = field; // процедуру фильтрации по атрибутам добавлять сюда
				}
			}

			// Добавление полей в список.
			_FieldsContainer.ObjectContainer = null;
			// Cleared first so that, when no field passes the filters, the grid stays empty and
			// nothing is ticked.
			_ColumnValueProvider.CheckedFields = null;
			if (fieldNamesSortedByDisplayName.Count > 0)
			{
				List<OID> attributeOIDs = new List<OID>();
				// An attribute without an AttributeDescription stays in the name lookup but gets
				// no row, because a row needs an attribute OID.
				foreach (KeyValuePair<string, IAttributeDescriptionHolder> fieldName in fieldNamesSortedByDisplayName)
					if (fieldName.Value.AttributeDescription != null)
						attributeOIDs.Add(fieldName.Value.AttributeDescription.AttributeOID);
				_FieldsContainer.ObjectContainer = session.OpenDetachedObjectsContainer(attributeOIDs.ToArray());
				PropertySort sort = new PropertySort();
				sort.SetPropertyTag(PropertyTags.DisplayName);
				_FieldsContainer.ObjectContainer.SortOrders.Add(new SortOrder(sort, DS.TABLE_SORT_ASCEND.ConstVal));					
				_FieldsContainer.RestrictObjectContainer(new TableRestriction());
			}

			// Установка значений в чекбоксы.
			IObjectPropertyHolder fieldsUsedCopyingFunctionHolder = _DocumentTypeHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.FieldsUsedCopyingFunctionDocument.Tag];
			if (fieldsUsedCopyingFunctionHolder != null && fieldsUsedCopyingFunctionHolder.Exists)
			{
				// Stored names that no longer match an eligible field are dropped. Example: stored
				// ["A","B","C"] where "B" is now hidden gives fieldNames ["A","C"]; since 3
				// differs from 2, ["A","C"] is written back and only A and C are ticked.
				string[] fieldsNamesAll = fieldsUsedCopyingFunctionHolder.StringValues;
				List<string> fieldNames = new List<string>();
				List<OID> fieldOIDs = new List<OID>();
				for (int i = 0; i < fieldsNamesAll.Length; ++i)
				{
					string fieldName = fieldsNamesAll[i];
					IAttributeDescriptionHolder fieldAttribute;
					if (fieldNamesSortedByDisplayName.TryGetValue(fieldName, out fieldAttribute) == true)
					{
						if (fieldAttribute.AttributeDescription != null)
							fieldOIDs.Add(fieldAttribute.AttributeDescription.AttributeOID);
						fieldNames.Add(fieldName);
					}
				}
				if (fieldsNamesAll.Length != fieldNames.Count)
				{
					// The write goes through ObjectDataManager by the type's Id, not through the
					// holder. It happens while the form loads, whether or not the user later
					// presses OK.
					session.ObjectDataManager.SetProperties(_DocumentTypeHolder.Id, new ObjectProperty[]{ObjectPropertyBuilder.Create(fieldNames.ToArray(),
						Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.FieldsUsedCopyingFunctionDocument.Tag)});
				}
				// Ticks are set by attribute OID. A matched name whose attribute has no
				// description stays in the stored list but cannot appear ticked.
				_ColumnValueProvider.CheckedFields = fieldOIDs.ToArray();
			}
		}



		/// <summary>
		/// Merges changes into the stored copy-field names, using a dictionary as a set. Existing
		/// names are loaded first, additions are inserted with duplicates collapsing, then removals
		/// are deleted, so a name in both arrays ends up removed. An empty result deletes the
		/// property value rather than storing an empty array. The edit is made on the holder and
		/// committed with SaveChanges.
		/// </summary>
		private void _UpdateCopyFields(string[] fieldsToAdd, string[] fieldsToRemove)
		{
			// With nothing to add or remove, the method returns without touching the property or
			// calling SaveChanges.
			if (fieldsToAdd == null && fieldsToRemove == null)
				return;

			// Загружаем сразу все имеющиеся у типа документа поля для копирования.
			Dictionary<string, object> functionalityFieldDictionary = new Dictionary<string, object>();
			IJalmeZoSession session = ((ISessionHolder)_DocumentTypeHolder).Session;
			IObjectPropertyHolder fieldsUsedCopyingFunctionHolder = _DocumentTypeHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.FieldsUsedCopyingFunctionDocument.Tag];
			if (fieldsUsedCopyingFunctionHolder.Exists)
			{
				string[] fieldsUsedCopyingFunctionHolderNames = fieldsUsedCopyingFunctionHolder.StringValues;
				Sets.FillDictionary(functionalityFieldDictionary, fieldsUsedCopyingFunctionHolderNames);
			}

			if (fieldsToAdd != null)
			{
				foreach (string functionalityFieldName in fieldsToAdd)
					functionalityFieldDictionary[functionalityFieldName] = null;
			}

			if (fieldsToRemove != null)
			{
				foreach (string functionalityFieldName in fieldsToRemove)
					functionalityFieldDictionary.Remove(functionalityFieldName);
			}


			// Устанавливаем параметры.
			string[] fieldNames = Sets.GetKeyArray(functionalityFieldDictionary);
			// Example: stored ["A","B"], add ["C"], remove ["A","B"] leaves the single key "C".
			// Removing both with no additions leaves zero keys, so the value is deleted.
			if (fieldNames != null && fieldNames.Length > 0)
				fieldsUsedCopyingFunctionHolder.StringValues = fieldNames;
			else
				fieldsUsedCopyingFunctionHolder.DeleteValue();

			((ITransactiveEntity)_DocumentTypeHolder).SaveChanges();
		}

		/// <summary>
		/// Runs before the dialog closes with DialogResult.OK. When the provider is not Dirty,
		/// nothing is written. GetFieldsDiff returns the names to add and passes the names to
		/// remove through its out parameter.
		/// </summary>
		void _OKButton_Click(object sender, EventArgs eventargs)
		{
			// Если требуется - сохраняем поля для копирования.
			if (_ColumnValueProvider.Dirty == true)
			{
				IJalmeZoSession session = ((ISessionHolder)_DocumentTypeHolder).Session;
				string[] fieldsToRemove;
				string[] fieldsToAdd = _ColumnValueProvider.GetFieldsDiff(session,
					out fieldsToRemove);
				_UpdateCopyFields(fieldsToAdd, fieldsToRemove);
			}
		}
	}
}
