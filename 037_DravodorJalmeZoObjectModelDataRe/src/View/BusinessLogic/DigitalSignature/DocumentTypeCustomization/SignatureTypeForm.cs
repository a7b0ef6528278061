/*
 * Edits a digital-signature type record: its name, description, the document types it applies to,
 * which fields of those types are signed, and whether attached files are signed. ActivateRoutine
 * binds the document-type picker, builds the field grid columns, copies values from ObjectHolder
 * into the controls while recording baselines, and only then subscribes control events; Shutdown
 * reverses each of these steps. Changing the document types rebuilds the field list from the
 * attributes of every selected category, minus hidden attributes and a fixed exclusion map. Dirty
 * compares controls with the baselines, SaveRoutine writes only the dirty parts back to the
 * holder, and after a successful server save the saved document types are removed from all other
 * signature types in the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

using Dravodor.JalmeZo.Cryptography;

using Dravodor.JalmeZo.Cryptography.Inter;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.TemplateLibrary;

using OID = DS.OID;
using ObjectWithDigitalSignatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using AdditionalInformationImageType = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationImageType;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.DocumentTypeCustomization
{
    public partial class SignatureTypeForm : BasePropertiesControl
    {
        /// <summary>
        /// Returned by FormUniqueName, so every instance of this form reports the same identity to
        /// the base class.
        /// </summary>
        public const string UniqueName = "DigitalSignatureTypeForm";

        /// <summary>
        /// Created by _Enable only when the record is hidden or read-only, to show the warning
        /// banner; Shutdown hides it and clears the reference.
        /// </summary>
        private AdditionalInformationControlHelper
            _WarningControlHelper;
        /// <summary>
        /// Created by _InitializeColumns. _LoadValues, _Enable and _EnableFilesCheckBoxes use it
        /// without a null check, so _InitializeColumns must run before them.
        /// </summary>
        private FieldsColumnValueProvider _ColumnValueProvider;

        // chci se vyvarovat sem pro kazdy prvek int pojmenoval
        // nektere pole deklaruji 2x, protoze se ruzne nazyvaji v upp a v DMS
        static private Dictionary<string, TPropertyTag> _NotApplicableFields;

        /// <summary>
        /// Runs once per application domain. Each key is an attribute display name and each value
        /// is the tag it must carry. _LoadDocTypeAttribs skips an attribute only when both its name
        /// and its tag match, so an unrelated attribute with the same name is still listed.
        /// </summary>
        static SignatureTypeForm()
        {
            _NotApplicableFields = new Dictionary<string, TPropertyTag>();

            _NotApplicableFields[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Name]
                = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag;
            _NotApplicableFields[ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Name]
                = ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag;
            _NotApplicableFields["Lock owner"] = PropertyTags.LockOwner;
            _NotApplicableFields["Unlock time"] = PropertyTags.UnlockTime;
            _NotApplicableFields[Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.Name]
                = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.Tag;
            _NotApplicableFields[Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Name]
                = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Tag;
            // This entry uses a tag built from a raw number rather than a schema constant; the
            // name-and-tag match in _LoadDocTypeAttribs applies to it the same way.
            _NotApplicableFields["Modifications history"]
                = PropertyTag.FromUInt32(0x55550F00);
            _NotApplicableFields["Modification time"] = PropertyTags.ObjectModificationTime;
            _NotApplicableFields["Read"] = PropertyTags.ObjectReaded;
            _NotApplicableFields["Size"] = PropertyTags.ObjectSize;
            // "Document filters" and "Filters" both map to the same tag, so an attribute with this
            // tag is excluded under either display name.
            _NotApplicableFields["Document filters"] = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentFilters.Tag;
            _NotApplicableFields["Filters"] = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentFilters.Tag;
        }


        #region Inicializace a deinicializace

        /// <summary>
        /// The designer code only creates and lays out the controls; nothing is bound to data until
        /// ActivateRoutine runs.
        /// </summary>
        public SignatureTypeForm()
            : base()
        {
            InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// The getter always returns the fixed signature-type icon, and the setter discards any
        /// assigned value.
        /// </summary>
        public override Icon FormIcon
        {
            get
            {
                return Resource.icon_Signtype;
            }
            set
            {
                // do nothing, set to constant
            }
        }

        /// <summary>
        /// The base routine runs first so that ObjectHolder and its session are ready.
        /// _InitializeColumns must precede _LoadValues and _Enable because it creates
        /// _ColumnValueProvider. _AdviseEvents comes last so that filling the controls does not
        /// fire the change handlers and mark the form dirty.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            IJalmeZoSession session
                = ((ISessionHolder)ObjectHolder).Session;

            // This adds one handler per activation, and Shutdown removes it, so activations must
            // be paired with Shutdown calls or the handler would run more than once per save.
            ObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);

            // The dictionary category is looked up by its full name string. If it is not found,
            // the picker keeps its designer settings and is not bound to any attribute.
            ICategoryDescriptionHolder[] categories =
                session.CategoriesManager.FindCategories(
                new string[] { "JalmeZo.Business logic.Document type dictionary" }
                );

            if (categories != null && categories.Length > 0 && categories[0] != null)
            {
                ICategoryDescriptionHolder dictionaryCategory = categories[0];
                IAttributeDescriptionHolder documentTypeAttribute
                    = dictionaryCategory[JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeDictionary.Attributes.DocumentTypes.Tag];

                // This binds the picker to the document-types attribute of the dictionary
                // category. Candidates come from the dictionary object, browsed through the
                // Folders and Documents tags, and are shown by their DisplayName.
                _DocumentTypes.Attribute = documentTypeAttribute;
                _DocumentTypes.DictionaryContainerContents = JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag;
                _DocumentTypes.DictionaryContainerHierarchy = JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag;
                _DocumentTypes.DictionaryOID = JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeDictionary.Object.OID;
                _DocumentTypes.DisplayAttributeTag = PropertyTags.DisplayName;
            }

            // vyčistím control od předchozích chyb
            _ErrorProvider.SetError(_DocumentTypes, null);
            _ErrorProvider.SetError(_TextBoxName, null);

            _InitializeColumns();
            _LoadValues();
            _Enable();
            _AdviseEvents();
        }

        /// <summary>
        /// The grid gets three columns, always in this order: an unbound check box, the category
        /// OID and the display name, which fills the remaining width. Columns are cleared first, so
        /// repeated activations do not stack columns, and a new value provider replaces the
        /// previous one.
        /// </summary>
        private void _InitializeColumns()
        {
            _FieldsContainer.Columns.Clear();

            ICategoryDescriptionHolder[] categories
                = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.GetCategories(
                new OID[] { JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Category.OID }
                );                              

            // If the document-type category is missing, the exception escapes ActivateRoutine
            // before any values are loaded or events are subscribed.
            if (categories == null || categories.Length == 0 || categories[0] == null)
            {
                throw new InvalidOperationException("categories == null || categories.Length == 0");
            }

            // A null attribute gives a column that is not bound to any property; the value
            // provider supplies its check state. ThreeState allows an indeterminate value as well
            // as checked and unchecked.
            IDataGridViewFieldSettings checkColumnSettings =
                _FieldsContainer.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
            checkColumnSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            checkColumnSettings.Width = 24;
            checkColumnSettings.Resizable = false; // nehnat s tim, prelomeni textu do dvou radku neni dobry
            ((DataGridViewCheckBoxColumn)checkColumnSettings.DataGridViewColumn).ThreeState = true;

            _FieldsContainer.Columns.Add(categories[0][PropertyTags.ObjectCategoryOID]);
            _FieldsContainer.Columns.Add(
                categories[0][PropertyTags.DisplayName], typeof(DataGridViewTextBoxColumn))
                .DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // The provider takes the container it serves. Its OnFieldsChanged handler is detached
            // again in Shutdown.
            _ColumnValueProvider = new FieldsColumnValueProvider(_FieldsContainer);
            _ColumnValueProvider.OnFieldsChanged += new EventHandler(_ColumnValueProvider_OnFieldsChanged);
            _FieldsContainer.ColumnValueProvider = _ColumnValueProvider;
        }

        /// <summary>
        /// When the user toggles fields in the grid, the attach-files check box is synced to
        /// whether the attached-files field is now checked. Assigning Checked raises CheckedChanged
        /// only when the value actually changes, and while events are subscribed that handler
        /// pushes the value back into the provider.
        /// </summary>
        void _ColumnValueProvider_OnFieldsChanged(object sender, EventArgs e)
        {
            _CheckBoxFileOIDsSign.Checked = _ColumnValueProvider.AttachFilesFieldChecked(((ISessionHolder)ObjectHolder).Session);
            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// Hidden and ReadOnly are read from the holder and count as false when missing. Hidden
        /// disables all three inputs, while read-only disables only the text boxes and leaves the
        /// picker enabled. Either flag blocks edits in the field grid and shows the warning banner
        /// in place of the name label.
        /// </summary>
        private void _Enable()
        {
            bool hidden = false;
            bool readOnly = false;

            _LabelName.Visible = true;
            IObjectPropertyHolder hiddenHolder
                = ObjectHolder[DSType.Attributes.Hidden.Tag];
            if (hiddenHolder != null && hiddenHolder.Exists)
            {
                hidden = hiddenHolder.BoolValue;
            }

            IObjectPropertyHolder readOnlyHolder
                = ObjectHolder[DSType.Attributes.ReadOnly.Tag];
            if (readOnlyHolder != null && readOnlyHolder.Exists)
            {
                readOnly = readOnlyHolder.BoolValue;
            }

            _DocumentTypes.Enabled = !hidden;
            _TextBoxComment.Enabled = !hidden && !readOnly;
            _TextBoxName.Enabled = !hidden && !readOnly;

            string warning = null;
            if (readOnly)
            {
                warning = Resource.ReadOnlyRecordMessage;
            }
            // This check follows the read-only one, so when both flags are true the system-record
            // message wins.
            if (hidden)
            {
                warning = Resource.SystemRecordMessage;
            }

            // Example: hidden false and read-only true gives the read-only message, an enabled
            // picker, disabled text boxes and a grid that cannot be modified.
            if (hidden || readOnly)
            {
                _LabelName.Visible = false;

                _WarningControlHelper = new AdditionalInformationControlHelper(this);
                _WarningControlHelper.Show(warning, AdditionalInformationImageType.Warning);
            }

            // This must be set before _EnableFilesCheckBoxes, which copies AllowModification into
            // the Enabled state of both file check boxes.
            _ColumnValueProvider.AllowModification = hidden || readOnly ? false : true;

            _EnableFilesCheckBoxes();
        }

        /// <summary>
        /// The finally block runs on every path, so each early return (nothing selected, no holder,
        /// empty selection) leaves visible false and hides both file check boxes. They are shown
        /// only when at least one selected category is, or inherits from, the attached-file
        /// category.
        /// </summary>
        private void _EnableFilesCheckBoxes()
        {
            // If there is any category that is inherited DOC_AN_FILES than the options will be visible  
            bool visible = false;

            try
            {
                if (_DocumentTypes.Value == null || ObjectHolder == null)
                {
                    return;
                }

                // The picker's Value is expected to hold an OID array whenever it is not null; the
                // same cast appears throughout this class.
                OID[] documentTypes = (OID[])_DocumentTypes.Value;

                if (documentTypes.Length == 0)
                {
                    return;
                }

                IJalmeZoSession session
                    = ((ISessionHolder)ObjectHolder).Session;

                // Entries that come back null are skipped by the loop below, so only categories
                // that were found can make the check boxes visible.
                ICategoryDescriptionHolder[] categories
                    = session.CategoriesManager.GetCategories(documentTypes);


                for (int typesIndex = 0;
                    typesIndex < categories.Length;
                    typesIndex++)
                {
                    ICategoryDescriptionHolder category = categories[typesIndex];

                    if (category == null)
                    {
                        continue;
                    }

                    if (category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Category.OID))
                    {
                        visible = true;

                        // The first matching category is enough, so the search stops there.
                        break;
                    }
                }

                if (!visible)
                {
                    return;
                }
            }
            finally
            {
                _CheckBoxFileOIDsSign.Visible = visible;
                _CheckBoxSignEachFile.Visible = visible;
                _CheckBoxFileOIDsSign.Enabled = _ColumnValueProvider.AllowModification;
                _CheckBoxSignEachFile.Enabled = _ColumnValueProvider.AllowModification;
            }
        }


        /// <summary>
        /// Every baseline and control is reset before reading, so a property missing from this
        /// object cannot leave a value from an earlier object in place. The chained assignments set
        /// both the text box and its baseline. The provider's current checked fields are copied
        /// into its initial set right after _LoadFields, so the grid starts out not dirty.
        /// </summary>
        private void _LoadValues()
        {
            _DocumentTypesInitial.Clear();
            _DocumentTypes.Value = null;
            _NameInitial = null;
            _CommentInitial = null;

            _TextBoxName.Text = string.Empty;
            _TextBoxComment.Text = string.Empty;
            IObjectPropertyHolder categoriesHolder
                = ObjectHolder[DSType.Attributes.AssociatedCategories.Tag];
            if (categoriesHolder != null && categoriesHolder.Exists)
            {
                OID[] categories = categoriesHolder.OIDs;
                // This set of OIDs is the baseline that _DocTypesDirty compares against.
                Sets.FillDictionary(_DocumentTypesInitial, categories);
                _DocumentTypes.Value = categories;
            }

            IObjectPropertyHolder nameHolder 
                = ObjectHolder[PropertyTags.DisplayName];
            if (nameHolder != null && nameHolder.Exists)
            {
                _TextBoxName.Text = _NameInitial = nameHolder.StringValue;
            }

            IObjectPropertyHolder commentHolder 
                = ObjectHolder[PropertyTags.Description];
            if (commentHolder != null && commentHolder.Exists)
            {
                _TextBoxComment.Text = _CommentInitial = commentHolder.StringValue;
            }

            _LoadFields();
            _ColumnValueProvider.InitialCheckedFields = _ColumnValueProvider.CheckedFields;

            _LoadSignEachFile();
            _LoadSignFilesIDs();
        }

        /// <summary>
        /// Adds the visible attributes of one document type to fields, keyed by attribute name. An
        /// attribute shared by several selected types therefore appears only once. The description
        /// array is indexed in parallel with category.Attributes.
        /// </summary>
        private void _LoadDocTypeAttribs(OID documentType, Dictionary<string, IAttributeDescriptionHolder> fields)
        {
            IJalmeZoSession session
                = ((ISessionHolder)ObjectHolder).Session;

            ICategoryDescriptionHolder[] categories
                = session.CategoriesManager.GetCategories(new OID[] { documentType });

            if (categories != null && categories[0] != null)
            {
                ICategoryDescriptionHolder category = categories[0];

                AttributeDescription2[] attributesDescriptions
                    = session.CategoriesManager.GetAttributesDescription2(category.Attributes);

                // Najdi odpovidajici Category a pridej je do listu.
                for (int attribIndex = 0;
                    attribIndex < category.Attributes.Length;
                    attribIndex++)
                {
                    // Only a description that exists and is marked Hidden excludes the attribute;
                    // a null description keeps it.
                    if (attributesDescriptions[attribIndex] != null && attributesDescriptions[attribIndex].Hidden)
                    {
                        continue;
                    }

                    IAttributeDescriptionHolder attribute
                        = category.Attributes[attribIndex];

                    string attributeName = attribute.Name;
                    TPropertyTag attributeTag;

                    // These are not applicable but use at some places
                    if (_NotApplicableFields.TryGetValue(attributeName, out attributeTag)
                        && attributeTag.IsEquals(attribute.Tag))
                    {
                        continue;
                    }

                    // When a later document type has an attribute with the same name, it replaces
                    // the entry from an earlier type.
                    fields[attributeName] = attribute;
                }
            }
        }

        /// <summary>
        /// Names must be resolved first. If resolution is still pending, the method returns and
        /// leaves the grid as it was. Otherwise it collects the fields of all selected types,
        /// replaces the container with a detached one sorted by DisplayName, and maps the stored
        /// names of fields to be signed onto the new field OIDs.
        /// </summary>
        private void _LoadFields()
        {
            if (_DocumentTypes.ResolveState != ObjectPropertyValueEditControl.ResolveState.Resolved)
            {
                _DocumentTypes.ResolveNames();

                if (_DocumentTypes.ResolveState != ObjectPropertyValueEditControl.ResolveState.Resolved)
                {
                    // Document type resolving in progress.
                    return;
                }
            }

            IJalmeZoSession session
                = ((ISessionHolder)ObjectHolder).Session;

            // all fields from all document types
            Dictionary<string, IAttributeDescriptionHolder> fields
                = new Dictionary<string, IAttributeDescriptionHolder>();

            if (_DocumentTypes.Value != null)
            {
                // all attributes from selected docTypes go to "fields"
                OID[] docTypes = (OID[])_DocumentTypes.Value;

                for (int i = 0; i < docTypes.Length; i++)
                {
                    _LoadDocTypeAttribs(docTypes[i], fields);
                }
            }

            // Volam je tady, aby se korektne vrelejtovalo, volani Clear()
            _FieldsContainer.ObjectContainer = null;
            // The checked fields are cleared together with the container, so they stay null when
            // the object stores no fields to be signed.
            _ColumnValueProvider.CheckedFields = null;

            if (fields.Count > 0)
            {
                // pridam nactene attribute do containeru
                List<OID> fieldIds = new List<OID>();

                foreach (KeyValuePair<string, IAttributeDescriptionHolder> field in fields)
                {
                    fieldIds.Add(field.Value.AttributeDescription.AttributeOID);
                }

                // The container is built only from the attribute OIDs gathered above, one row per
                // distinct field name.
                _FieldsContainer.ObjectContainer = session.OpenDetachedObjectsContainer(fieldIds.ToArray());

                DS.PropertySort sortDataColumns = new DS.PropertySort();
                sortDataColumns.SetPropertyTag(PropertyTags.DisplayName);

                _FieldsContainer.ObjectContainer.SortOrders.Add(new DS.SortOrder(sortDataColumns, 0));

                _FieldsContainer.RestrictObjectContainer(new TableRestriction?(new TableRestriction()));

            }

            IObjectPropertyHolder checkedFieldsObjectHolder
                = ObjectHolder[DSType.Attributes.FieldsToBeSigned.Tag];

            if (checkedFieldsObjectHolder != null && checkedFieldsObjectHolder.Exists)
            {
                // Fields to be signed are stored as attribute names. A name that none of the
                // selected types provides is dropped. Example: stored {"Title","Author"} while the
                // selected types provide only Title gives a single checked OID, that of Title.
                string[] checkedFieldsStrings = checkedFieldsObjectHolder.StringValues;

                List<OID> checkedOIDs = new List<OID>();

                for (int i = 0; i < checkedFieldsStrings.Length; i++)
                {
                    string checkedField = checkedFieldsStrings[i];

                    IAttributeDescriptionHolder attribDescHolder;
                    if (fields.TryGetValue(checkedField, out attribDescHolder))
                    {
                        checkedOIDs.Add(attribDescHolder.AttributeDescription.AttributeOID);
                    }
                }

                _ColumnValueProvider.CheckedFields = checkedOIDs.ToArray();
            }
        }

        /// <summary>
        /// The check box is set only when the SubobjectsSignature property contains the files
        /// sub-object OID. OIDs are compared with the OID equality comparer. The loaded value also
        /// becomes the baseline for _SignEachFilesDirty.
        /// </summary>
        private void _LoadSignEachFile()
        {
            _SignEachFileInitial = false;
            IObjectPropertyHolder objectSignatureHolder
                = ObjectHolder[DSType.Attributes.SubobjectsSignature.Tag];

            if (objectSignatureHolder != null && objectSignatureHolder.Exists)
            {
                OID[] subobjectsSig = objectSignatureHolder.OIDs;

                if (subobjectsSig.Contains(DSType.Objects.SubObjectFilesID,
                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance))
                {
                    _SignEachFileInitial = true;
                }
            }
            _CheckBoxSignEachFile.Checked = _SignEachFileInitial;
        }

        /// <summary>
        /// This check box has no property or baseline of its own. Its state is derived from the
        /// grid, so changes to it count toward the provider's Dirty flag.
        /// </summary>
        private void _LoadSignFilesIDs()
        {
            _CheckBoxFileOIDsSign.Checked = _ColumnValueProvider.AttachFilesFieldChecked(((ISessionHolder)ObjectHolder).Session);
        }

        #endregion

        #region Handlers of controls events

        /// <summary>
        /// The flag ignores any OnValueChanged raised while the handler is already running. The
        /// finally block resets it even if a step throws, so later changes are still handled.
        /// </summary>
        private bool _DocTypesResolving = false;
        private void _DocumentTypes_OnValueChanged(object sender, EventArgs e)
        {
            if (_DocTypesResolving) return;
            _DocTypesResolving = true;
            try
            {
                // Rebuilding the fields also drops checked names that the new selection no longer
                // provides. _Enable runs afterwards so that the file check boxes reflect the new
                // document types.
                _LoadFields();
                _ValidateDocTypes();
                _Enable();
                RaiseDirtyChanged(new EventArgs());
            }
            finally
            {
                _DocTypesResolving = false;
            }
        }

        /// <summary>
        /// The tag, the baseline and the current text go to the base class's ProcessValueChanged.
        /// Validation runs on every change, so the error icon tracks the text as it is typed.
        /// </summary>
        private void _TextBoxName_TextChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged<string>(
                PropertyTags.DisplayName,
                _NameInitial,
                _TextBoxName.Text
                );

            // 
			// ErrorProvider - Check input for correctness
			// 
			_ValidateNameTextBox();
		}
		
		/// <summary>
		/// The description is not validated, so an empty description is accepted.
		/// </summary>
		private void _TextBoxComment_TextChanged(object sender, EventArgs e)
		{
		    this.ProcessValueChanged<string>(
                PropertyTags.Description,
                _CommentInitial,
                _TextBoxComment.Text
                );
		}

        /// <summary>
        /// Whether this box is dirty is computed by _SignEachFilesDirty from the baseline; this
        /// handler only notifies listeners.
        /// </summary>
        private void _CheckBoxSignEachFile_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// The check box state is pushed into the grid's attached-files field, which makes the file
        /// setting part of the fields to be signed.
        /// </summary>
        private void _CheckBoxFileOIDsSign_CheckedChanged(object sender, EventArgs e)
        {
            _ColumnValueProvider.SetAttachFilesChecked(((ISessionHolder)ObjectHolder).Session, _CheckBoxFileOIDsSign.Checked);
        }

        #endregion

        #region Methods of adding/removing event handlers

        /// <summary>
        /// These subscriptions are made after the values are loaded. _UnAdviseEvents can remove
        /// them with new delegate instances because delegates with the same target and method
        /// compare equal.
        /// </summary>
        private void _AdviseEvents()
        {
			_DocumentTypes.OnValueChanged += new EventHandler(_DocumentTypes_OnValueChanged);
            _TextBoxName.TextChanged += new EventHandler(_TextBoxName_TextChanged);
            _TextBoxComment.TextChanged += new EventHandler(_TextBoxComment_TextChanged);
			_CheckBoxFileOIDsSign.CheckedChanged += new EventHandler(_CheckBoxFileOIDsSign_CheckedChanged);
			_CheckBoxSignEachFile.CheckedChanged += new EventHandler(_CheckBoxSignEachFile_CheckedChanged);
        }

        private void _UnAdviseEvents()
        {
			_DocumentTypes.OnValueChanged -= new EventHandler(_DocumentTypes_OnValueChanged);
            _TextBoxName.TextChanged -= new EventHandler(_TextBoxName_TextChanged);
            _TextBoxComment.TextChanged -= new EventHandler(_TextBoxComment_TextChanged);
			_CheckBoxFileOIDsSign.CheckedChanged -= new EventHandler(_CheckBoxFileOIDsSign_CheckedChanged);
			_CheckBoxSignEachFile.CheckedChanged -= new EventHandler(_CheckBoxSignEachFile_CheckedChanged);
        }

        /// <summary>
        /// A name that is null, empty or only whitespace is invalid. The error is cleared first and
        /// set again only when invalid, so a corrected name removes the icon. CanSave uses the
        /// returned result.
        /// </summary>
        private bool _ValidateNameTextBox()
        {
            bool nameIsValid = !string.IsNullOrWhiteSpace(_TextBoxName.Text);

            // Display error if name is empty
            _ErrorProvider.SetError(_TextBoxName, string.Empty);
            if (!nameIsValid)
            {
                _ErrorProvider.SetError(_TextBoxName,
                    Resource.NameEmpty);
            }

            return nameIsValid;
        }

        #endregion

        #region Conditions for saving changed data

        /// <summary>
        /// Returns false when the form is not activated or has no holder. Otherwise it is true when
        /// Hidden or ReadOnly exists and is true, the same flags that _Enable reads.
        /// </summary>
        private bool _IsProtectedRecord
        {
            get
            {
                if (Activated && ObjectHolder != null)
                {
                    IObjectPropertyHolder hiddenHolder
                        = ObjectHolder[DSType.Attributes.Hidden.Tag];
                    if (hiddenHolder != null && hiddenHolder.Exists && hiddenHolder.BoolValue)
                    {
                        return true;
                    }

                    IObjectPropertyHolder readOnlyHolder
                        = ObjectHolder[DSType.Attributes.ReadOnly.Tag];
                    if (readOnlyHolder != null && readOnlyHolder.Exists && readOnlyHolder.BoolValue)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
	
        /// <summary>
        /// Name resolution is awaited only for records that are not protected. The name and
        /// document-type checks still apply to protected records. Reading this property can start
        /// ResolveNames and also sets or clears the error icons.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                if (!Activated)
                {
                    return base.CanSave;
                }

                // If this DS type is valid then there is no reason to disable saving 
                if (!_IsProtectedRecord)
                {
                    if (_DocumentTypes.ResolveState != ObjectPropertyValueEditControl.ResolveState.Resolved)
                    {
                        _DocumentTypes.ResolveNames();

                        if (_DocumentTypes.ResolveState != ObjectPropertyValueEditControl.ResolveState.Resolved)
                        {
                            return false; // document types resolving in progress
                        }
                    }
                }

                if (!_ValidateNameTextBox())
                {
                    return false;
                }

                if (!_ValidateDocTypes())
                {
                    return false;
                }

                return base.CanSave;
            }
        }

        /// <summary>
        /// Both a null Value and an empty array are invalid. Example: Value set to an empty OID
        /// array gives isValid false and shows DocumentTypesEmpty on the picker; any non-empty
        /// array clears the error.
        /// </summary>
        private bool _ValidateDocTypes()
        {
            bool isValid = true;

            if (_DocumentTypes.Value == null)
            {
                isValid = false;
            }

            OID[] docTypes = (OID[])_DocumentTypes.Value;

            if (docTypes == null || docTypes.Length == 0)
            {
                isValid = false;
            }

            string validationError = isValid ? string.Empty : Resource.DocumentTypesEmpty;
            _ErrorProvider.SetError(_DocumentTypes, validationError);
            
            return isValid;
        }

        #endregion

        #region IChildForm Dirty Flag
        
        /// <summary>
        /// The selection counts as dirty while names are still resolving. Otherwise it compares the
        /// count and then checks that each current OID is in the baseline. Example: baseline {A,B}
        /// and current {A,C} have equal counts, but C is missing from the baseline, so the result
        /// is true.
        /// </summary>
        private bool _DocTypesDirty
        {
            get
            {
                if (_DocumentTypes.ResolveState != ObjectPropertyValueEditControl.ResolveState.Resolved)
                    return true; // currently resolving

                OID[] current = new OID[0];

                if (_DocumentTypes.Value != null)
                {
                    current = (OID[])_DocumentTypes.Value;
                }

                if (_DocumentTypesInitial.Count != current.Length)
                    return true; // different count of types

                for (int i = 0; i < current.Length; i++)
                {
                    if (!_DocumentTypesInitial.ContainsKey(current[i]))
                        return true; // type was deleted
                }

                return false;
            }
        }

        /// <summary>
        /// Returns false before activation, when the check box has not been loaded from the holder.
        /// </summary>
        private bool _SignEachFilesDirty
        {
            get
            {
                if (!Activated)
                {
                    return false;
                }

                return _SignEachFileInitial != _CheckBoxSignEachFile.Checked;
            }
        }

        /// <summary>
        /// The dictionary is used as a set of OIDs; its values are never read. Keys are compared
        /// with the OID equality comparer rather than by reference.
        /// </summary>
        private Dictionary<OID,object> _DocumentTypesInitial = new Dictionary<OID,object>(
            Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        private string _NameInitial = string.Empty;
        private string _CommentInitial = string.Empty;
        private bool _SignEachFileInitial = false;

        /// <summary>
        /// Dirty combines the base flag with the document types, the field grid and the
        /// sign-each-file box. The provider is null before _InitializeColumns runs and after
        /// Shutdown, so its flag counts only when it exists.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                if (!Activated)
                {
                    return base.Dirty;
                }

                bool columnDirty = false;
                if (_ColumnValueProvider != null) columnDirty = _ColumnValueProvider.Dirty;
                return (base.Dirty || this._DocTypesDirty || columnDirty || _SignEachFilesDirty);
            }
        }

        #endregion

        /// <summary>
        /// Each subscription and baseline set up during activation is undone here, so the next
        /// ActivateRoutine starts from a clean state.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

            if (_WarningControlHelper != null)
            {
                _WarningControlHelper.Hide();
                _WarningControlHelper = null;
            }

            if (_ColumnValueProvider != null)
            {
                _ColumnValueProvider.OnFieldsChanged -= new EventHandler(_ColumnValueProvider_OnFieldsChanged);
                _ColumnValueProvider = null;
            }

            _DocTypesResolving = false;

            _DocumentTypesInitial.Clear();
            _NameInitial = null;
            _CommentInitial = null;

            _UnAdviseEvents();

            if (ObjectHolder != null)
            {
                ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
            }
        }

        /// <summary>
        /// Merges the added and removed field names into the stored FieldsToBeSigned values. Adds
        /// are applied before removes, so a name in both lists ends up removed. Example: stored
        /// {Title, Author}, add {Date}, remove {Author} gives {Title, Date}. An empty result
        /// deletes the property instead of storing an empty list.
        /// </summary>
        private void _UpdateSignFields(string[] fieldsToAdd, string[] fieldsToRemove)
        {
            // DS_FieldsToBeSigned

            // None is to be done if there are some other automations that perform update of that property
            if (fieldsToAdd == null && fieldsToRemove == null)
            {
                return;
            }

            // The dictionary is used instead of a set which is missing in .NET 2.0 and .NET 3.0
            // An existing default (empty) value is null
            Dictionary<string, object> currentSignFields = new Dictionary<string, object>();

            IJalmeZoSession session
                = ((ISessionHolder)ObjectHolder).Session;

            // holder is readonly, it already exists
            IObjectPropertyHolder signFieldsHolder
                = ObjectHolder[DSType.Attributes.FieldsToBeSigned.Tag];

            if (signFieldsHolder.Exists)
            {
                string[] signFieldsStrings = signFieldsHolder.StringValues;
                Sets.FillDictionary(currentSignFields, signFieldsStrings);
            }

            if (fieldsToAdd != null)
            {
                foreach (string stringToAdd in fieldsToAdd)
                {
                    // value is just to occupy a place in the dictionary,
                    // at the next step we need only keys, dictionary is just a set
                    currentSignFields[stringToAdd] = null;
                }
            }

            if (fieldsToRemove != null)
            {
                foreach (string stringToRemove in fieldsToRemove)
                {
                    currentSignFields.Remove(stringToRemove);
                }
            }

            string[] currentSignFieldsKeys = Sets.GetKeyArray(currentSignFields);

            // If no field to sign then remove attribute
            if (currentSignFieldsKeys != null && currentSignFieldsKeys.Length > 0)
            {
                signFieldsHolder.StringValues = currentSignFieldsKeys;
            }
            else
            {
                signFieldsHolder.DeleteValue();
            }
        }

        /// <summary>
        /// Runs only after a successful save to the server. It lists all signature types in the
        /// dictionary, excludes this record, and removes this record's document types from each of
        /// the others in a single RemoveChildren2 call. Example: saving [T1,T2] with other types X
        /// and Y sends [X,Y] with [[T1,T2],[T1,T2]].
        /// </summary>
        void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            if (e.SavingToServer && e.Succeeded)
            {
                IObjectPropertyHolder docTypesHolder
                    = ObjectHolder[DSType.Attributes.AssociatedCategories.Tag];
                if (docTypesHolder != null && docTypesHolder.Exists)
                {
                    OID[] docTypes = docTypesHolder.OIDs;

                    IJalmeZoSession session
                        = ((ISessionHolder)ObjectHolder).Session;

                    OID currentOID = ObjectHolder.Id;

                    // Remove docTypes from conflicting objects

                    OID[] existedSignatures = session.ObjectDataManager.GetChildren(
                        Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.OID,
                        Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.DSTypes.Tag);
                    if (existedSignatures != null && existedSignatures.Length > 0)
                    {
                        Dictionary<OID, object> otherSignatures = new Dictionary<OID, object>(
                            Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

                        Sets.FillDictionary(otherSignatures, existedSignatures);

                        // Removing its own OID keeps the record that was just saved from losing
                        // its own document types.
                        otherSignatures.Remove(currentOID);

                        OID[] otherSignaturesOIDs = Sets.GetKeyArray(otherSignatures);

                        if (otherSignaturesOIDs != null && otherSignaturesOIDs.Length > 0)
                        {
                            List<OID[]> docTypesChildrenInput = new List<OID[]>();
                            // RemoveChildren2 takes one array of children per object, so the same
                            // document-type array is repeated once for each other signature type.
                            for (int i = 0; i < otherSignaturesOIDs.Length; i++)
                            {
                                docTypesChildrenInput.Add(docTypes);
                            }
                            session.ObjectDataManager.RemoveChildren2(otherSignaturesOIDs, DSType.Attributes.AssociatedCategories.Tag,
                                docTypesChildrenInput.ToArray());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The base routine runs first, then only the dirty parts are written. Document types are
        /// set, or deleted when Value is null. Fields to sign are updated from the provider's diff,
        /// and the files sub-object is added to or removed from SubobjectsSignature. Nothing is
        /// written when the form is not activated.
        /// </summary>
        protected override void SaveRoutine()
        {
            // pokud nechci zasahovat do klubovych komponent UPP, musim resit Save
            // zde
            base.SaveRoutine();

            if (!Activated)
            {
                return;
            }

            if (_DocTypesDirty)
            {
                IObjectPropertyHolder docTypes
                    = ObjectHolder[DSType.Attributes.AssociatedCategories.Tag];

                // Only a null Value deletes the property; an empty array is assigned as it is.
                if (_DocumentTypes.Value == null)
                {
                    docTypes.DeleteValue();
                }
                else
                {
                    OID[] docTypeArray = (OID[])_DocumentTypes.Value;
                    docTypes.Value = docTypeArray;
                }
            }
            if (_ColumnValueProvider.Dirty)
            {
                // DS_FieldsToBeSigned

                IJalmeZoSession session
                    = ((ISessionHolder)ObjectHolder).Session;
                string[] fieldsToRemove;
                // Returns the newly checked field names and passes the unchecked ones through the
                // out parameter, both in the string form stored in FieldsToBeSigned.
                string[] fieldsToAdd = _ColumnValueProvider.GetFieldsDiff(session, out fieldsToRemove);

                this._UpdateSignFields(fieldsToAdd, fieldsToRemove);
            }
            if (_SignEachFilesDirty)
            {
                if (_CheckBoxSignEachFile.Checked)
                {
                    ObjectHolder.AddObjects(DSType.Attributes.SubobjectsSignature.Tag,
                        new OID[] { DSType.Objects.SubObjectFilesID });
                }
                else
                {
                    ObjectHolder.RemoveObjects(DSType.Attributes.SubobjectsSignature.Tag,
                        new OID[] { DSType.Objects.SubObjectFilesID });
                }
            }
        }

        /// <summary>
        /// The baselines are reset to the saved values so Dirty turns false until the next edit.
        /// The comment baseline is reset here as well.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // When the form is not activated the controls were never loaded, so they hold nothing
            // to take as baselines.
            if (!Activated)
            {
                return;
            }

            this._NameInitial = _TextBoxName.Text;
            this._CommentInitial = _TextBoxComment.Text;

            this._DocumentTypesInitial.Clear();
            if (_DocumentTypes.Value != null)
            {
                OID[] docTypes = (OID[])_DocumentTypes.Value;
                Sets.FillDictionary(this._DocumentTypesInitial, docTypes);
            }
            if (_ColumnValueProvider != null)
            {
                _ColumnValueProvider.SaveCompleted();
            }

            this._SignEachFileInitial = _CheckBoxSignEachFile.Checked;
        }
    }
}
