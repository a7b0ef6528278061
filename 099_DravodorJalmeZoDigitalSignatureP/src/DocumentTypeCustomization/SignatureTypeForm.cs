/*
 * Edits a digital-signature type record in one tab. The tab covers the document types the record
 * applies to, its name and description, which document-type attributes are signed, and whether
 * attached files are signed. ActivateRoutine sets up the document-type picker and builds the field
 * grid columns. It then loads ObjectHolder values into the controls and applies the hidden and
 * read-only restrictions. Control events are subscribed last, so the text and checkbox handlers do
 * not fire while values load. Baselines captured at load and in SaveCompleted drive Dirty, and
 * SaveRoutine writes back only the parts that differ. After a successful save to the server, this
 * record's document types are removed from every other signature type in the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DS;

using Dravodor.FUIS.Controls.AdditionalInformation;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using ObjectPropertyValueEditControl = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using AdditionalInformationControlHelper = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationControlHelper;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using PropertySort = DS.PropertySort;
using SortOrder = DS.SortOrder;
using String = System.String;

using OID = global::DS.OID;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin.DocumentTypeCustomization
{
    /// <summary>
    /// These attributes keep the control off the designer toolbox and out of property browsers.
    /// </summary>
    [global::System.ComponentModel.ToolboxItem(defaultType: false)]
    [global::System.ComponentModel.Browsable(browsable: false)]
    public class SignatureTypeForm : BasePropertiesControl
    {
        #region Uniqueness
        /// <summary>
        /// Returned through the FormUniqueName override, so the base class receives this constant
        /// as the form's unique name.
        /// </summary>
        public const string UniqueName = @"DigitalSignatureTypeForm";

        protected override string FormUniqueName { get { return UniqueName; } }
        #endregion

        #region Icon
        /// <summary>
        /// The icon always comes from the plugin resources.
        /// </summary>
        public override global::System.Drawing.Icon FormIcon
        {
            get { return global::Dravodor.JalmeZo.DigitalSignature.Plugin.Resource.icon_Signtype; }
            // Assignments are ignored, so the getter keeps returning the resource icon.
            set { }
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run before FontApplier so that every child control already
        /// exists when the font is applied.
        /// </summary>
        public SignatureTypeForm()
        {
            InitializeComponent();

            // Установим шрифт Segoe UI для всех контролов.
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Holds the document-type OIDs loaded from AssociatedCategories as keys; the values are
        /// not used. It is the baseline for _DocTypesDirty, which tests membership through the OID
        /// comparer passed here rather than default object equality.
        /// </summary>
        private Dictionary< global::DS.OID, object > _DocumentTypesInitial =
            new Dictionary<global::DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// The name and comment baselines are passed to ProcessValueChanged with the current text.
        /// They are reset to the control text in SaveCompleted and cleared in Shutdown.
        /// </summary>
        private string _NameInitial = string.Empty;
        private string _CommentInitial = string.Empty;

        /// <summary>
        /// True when SubobjectsSignature contained SubObjectFilesID at load or at the last
        /// completed save. _SignEachFilesDirty compares the checkbox against it.
        /// </summary>
        private bool _SignEachFileInitial;

        /// <summary>
        /// Reentrancy guard for _DocumentTypes_OnValueChanged. _LoadFields can call ResolveNames on
        /// the picker while handling a value change, and the guard stops a nested change from
        /// reloading the grid again.
        /// </summary>
        private bool _DocTypesResolving;

        /// <summary>
        /// Created only when the record is hidden or read-only, and hidden again in Shutdown.
        /// </summary>
        private AdditionalInformationControlHelper _WarningControlHelper;

        /// <summary>
        /// Supplies the tick column of the fields grid. It holds the checked attribute OIDs and
        /// their initial set, and links the attach-files field to _CheckBoxFileOIDsSign.
        /// </summary>
        private FieldsColumnValueProvider _ColumnValueProvider;

        /// <summary>
        /// Maps an attribute name to the tag it must carry to be excluded from the signable fields.
        /// It is filled once by the static constructor and read by _LoadDocTypeAttribs.
        /// </summary>
        private static Dictionary< string, TPropertyTag > _NotApplicableFields;

        private global::System.ComponentModel.IContainer components;
        private Label _LabelDocTypes;
        private ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl _DocumentTypes;
        private TextBox _TextBoxName;
        private Label _LabelName;
        private Label _LabelDescription;
        private TextBox _TextBoxComment;
        private Label _LabelFields;
        private ObjectContainerControl _FieldsContainer;
        private CheckBox _CheckBoxSignEachFile;
        private CheckBox _CheckBoxFileOIDsSign;
        private ErrorProvider _ErrorProvider;
        private ToolTip _ToolTip;

        /// <summary>
        /// Each block adds one name/tag pair. Because keys are names, assigning an existing name
        /// again would replace its tag. "Document filters" and "Filters" are two names that are
        /// both excluded when they carry the same tag.
        /// </summary>
        static SignatureTypeForm()
        {
            _NotApplicableFields = new Dictionary< string, TPropertyTag >();

            // Маршрут.
            {
                _NotApplicableFields[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Name ]
                    = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag;
            }

            // ЭЦП.
            {
                _NotApplicableFields[ Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Name ]
                    = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag;
            }

            // Кем заблокирован.
            {
                // Literal names are compared with attrib.Name using the default case-sensitive
                // string comparer, so they must match the attribute names exactly.
                _NotApplicableFields[ @"Lock owner" ] = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.LockOwner;
            }

            // Время разблокировки.
            {
                _NotApplicableFields[ @"Unlock time" ] = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.UnlockTime;
            }

            // Время последней проверки.
            {
                _NotApplicableFields[ Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.Name ]
                    = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.Tag;
            }

            // История работы с документом.
            {
                _NotApplicableFields[ Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Name ]
                    = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Tag;
            }

            // История изменений.
            {
                _NotApplicableFields[ @"Modifications history" ] = global::Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32( 1431637760u );
            }

            // Время изменения.
            {
                _NotApplicableFields[ @"Modification time" ] = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime;
            }

            // Прочитан.
            {
                _NotApplicableFields[ @"Read" ] = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded;
            }

            // Размер.
            {
                _NotApplicableFields[ @"Size" ] = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectSize;
            }

            // Фильтры документов.
            {
                _NotApplicableFields[ @"Document filters" ] = global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentFilters.Tag;
            }

            // Фильтры.
            {
                _NotApplicableFields[ @"Filters" ] = global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentFilters.Tag;
            }
        }

        /// <summary>
        /// Runs on every activation. The base routine goes first so that ObjectHolder and its
        /// Session are available to the steps below.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            var session = ObjectHolder.Session;

            // Paired with the removal in Shutdown; the handler only acts after a successful save
            // to the server.
            ObjectHolder.AfterSave += @ObjectHolder_AfterSave;

            // Перейдем в категорию "Словарь видов документов".
            var documentTypesCategories = session.CategoriesManager.FindCategories( new string[] { @"JalmeZo.Business logic.Document type dictionary" } );

            // If the dictionary category cannot be found, the picker is left unconfigured and
            // activation continues with the remaining steps.
            if ( documentTypesCategories != null &&
                documentTypesCategories.Length > 0 &&
                documentTypesCategories[ 0 ] != null )
            {
                // Определим множественное обращение на словарь.
                IAttributeDescriptionHolder documentTypes =
                    documentTypesCategories[ 0 ][ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeDictionary.Attributes.DocumentTypes.Tag ];

                // Binds the picker to the multi-valued document-types attribute of the dictionary
                // category, so the OIDs it offers come from that attribute.
                _DocumentTypes.Attribute = documentTypes;

                // These settings point the picker at the document-type dictionary object and name
                // the folder attributes it walks when browsing.
                _DocumentTypes.DictionaryContainerContents = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag;
                _DocumentTypes.DictionaryContainerHierarchy = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag;
                _DocumentTypes.DictionaryOID = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeDictionary.Object.OID;

                // Rows in the picker are labelled by each object's display name.
                _DocumentTypes.DisplayAttributeTag = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName;
            }

            // Уберем ошибки.
            _ErrorProvider.SetError( _DocumentTypes, null );
            // Clears error icons left over from a previous activation before values are reloaded.
            _ErrorProvider.SetError( _TextBoxName, null );

            // The order matters. _LoadValues needs _ColumnValueProvider from _InitializeColumns.
            // _Enable reads the loaded values and sets AllowModification. _AdviseEvents comes
            // last, so loading does not trigger the change handlers.
            _InitializeColumns();
            _LoadValues();
            _Enable();
            _AdviseEvents();
        }

        /// <summary>
        /// Rebuilds the grid columns and creates a new column value provider. Clear comes first so
        /// that repeated activations do not pile up duplicate columns.
        /// </summary>
        private void _InitializeColumns()
        {
            _FieldsContainer.Columns.Clear();

            var session = ObjectHolder.Session;

            ICategoryDescriptionHolder[] categories = session.CategoriesManager.GetCategories( new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Category.OID } );

            // Activation aborts with an exception when the DocumentType category cannot be
            // fetched, because the grid columns below are taken from its attributes.
            if (categories == null || categories.Length == 0 || categories[0] == null)
            {
                throw new global::System.InvalidOperationException("categories == null || categories.Length == 0");
            }
            {
                // A column with no attribute becomes the tick column, which the provider fills
                // instead of an object property. Its width is fixed at 24 and it is tri-state.
                var checkboxColumnSettings = _FieldsContainer.Columns.Add( (IAttributeDescriptionHolder)null, typeof( DataGridViewCheckBoxColumn ) );
                checkboxColumnSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                checkboxColumnSettings.Width = 24;
                checkboxColumnSettings.Resizable = false;
                ( checkboxColumnSettings.DataGridViewColumn as DataGridViewCheckBoxColumn ).ThreeState = true;
            }
            // The category OID column uses the container's default column type; the display-name
            // column takes all remaining width.
            _FieldsContainer.Columns.Add( categories[0][ Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID ] );
            _FieldsContainer.Columns.Add( categories[0][ Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName ], typeof( DataGridViewTextBoxColumn ) ).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // A new provider is created on each activation. Shutdown detaches the handler and
            // drops the reference, so the old provider no longer calls back into this form.
            _ColumnValueProvider = new FieldsColumnValueProvider( _FieldsContainer );
            _ColumnValueProvider.OnFieldsChanged += _ColumnValueProvider_OnFieldsChanged;

            _FieldsContainer.ColumnValueProvider = _ColumnValueProvider;
        }

        /// <summary>
        /// Keeps the attach-files checkbox in step with whether its field is ticked, then reports a
        /// dirty change. Checked raises CheckedChanged only when the value differs, so the
        /// follow-up SetAttachFilesChecked sends back the state the provider just reported.
        /// </summary>
        private void _ColumnValueProvider_OnFieldsChanged(object sender, EventArgs e)
        {
            _CheckBoxFileOIDsSign.Checked = _ColumnValueProvider.AttachFilesFieldChecked( ObjectHolder.Session );
            RaiseDirtyChanged( new EventArgs() );
        }

        /// <summary>
        /// Applies the Hidden and ReadOnly flags. A flag counts as false when its property is
        /// missing. Hidden disables the picker, name and comment. ReadOnly alone leaves the picker
        /// enabled but disables the name and comment.
        /// </summary>
        private void _Enable()
        {
            bool hidden = false;
            bool readOnly = false;

            _LabelName.Visible = true;

            // Служебная.
            IObjectPropertyHolder hiddenProperty = ObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Attributes.Hidden.Tag ];
            if ( hiddenProperty != null && hiddenProperty.Exists )
            {
                hidden = hiddenProperty.BoolValue;
            }

            // Эталонная.
            IObjectPropertyHolder readOnlyProperty = ObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Attributes.ReadOnly.Tag ];
            if ( readOnlyProperty != null && readOnlyProperty.Exists )
            {
                readOnly = readOnlyProperty.BoolValue;
            }

            // Запись ЭЦП.
            {
                _DocumentTypes.Enabled = !hidden;

                _TextBoxComment.Enabled = !hidden && !readOnly;

                _TextBoxName.Enabled = !hidden && !readOnly;
            }

            // When both flags are set, the hidden-record message wins, because it is assigned
            // after the read-only one. For example, hidden=true and readOnly=true shows
            // SystemRecordMessage.
            global::System.String warningMessage = null;

            if ( readOnly )
            {
                warningMessage = global::Dravodor.JalmeZo.DigitalSignature.Plugin.Resource.ReadOnlyRecordMessage;
            }

            // Служебная запись.
            if ( hidden )
            {
                // Эталонные, служебные.
                warningMessage = global::Dravodor.JalmeZo.DigitalSignature.Plugin.Resource.SystemRecordMessage;
            }

            // Служебная запись или эталонная (без участия пользователя).
            if ( hidden || readOnly )
            {
                // Заголовок блокируем.
                _LabelName.Visible = false;

                // A new helper is attached to this control each time a protected record is shown.
                // The font is applied to its warning control before Show displays the message.
                _WarningControlHelper = new AdditionalInformationControlHelper( this );

                FontApplier.ApplyFont( _WarningControlHelper.GetAdditionalInformationControl( AdditionalInformationImageType.Warning ) );

                _WarningControlHelper.Show( warningMessage, AdditionalInformationImageType.Warning );
            }

            // A protected record gets a grid whose ticks cannot be changed. This must be set
            // before _EnableFilesCheckBoxes, which copies AllowModification into the checkboxes'
            // Enabled state.
            _ColumnValueProvider.AllowModification = !( readOnly || hidden );

            _EnableFilesCheckBoxes();
        }

        /// <summary>
        /// Both file checkboxes become visible only if at least one selected document type's
        /// category is, or inherits from, ObjectWithAttachedFile. For example, with types A (plain)
        /// and B (with files), B makes them visible.
        /// </summary>
        private void _EnableFilesCheckBoxes()
        {
            var visibile = false;

            // The early returns still pass through finally, so with no selection or no holder both
            // checkboxes end up hidden, and their Enabled state is still refreshed.
            try
            {
                if ( _DocumentTypes.Value == null || ObjectHolder == null )
                {
                    return;
                }

                OID[] docs = (OID[])_DocumentTypes.Value;

                if ( docs.Length == 0 )
                {
                    return;
                }

                var session = ObjectHolder.Session;
                
                var cats = session.CategoriesManager.GetCategories( docs );

                foreach ( var cat in cats )
                {
                    // Определим, есть ли файлы.
                    if ( cat != null && cat.IsOrInheritedFrom( Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Category.OID ) )
                    {
                        visibile = true;
                        break;
                    }
                }
            }
            finally
            {
                _CheckBoxFileOIDsSign.Visible = visibile;
                _CheckBoxSignEachFile.Visible = visibile;

                _CheckBoxFileOIDsSign.Enabled = _ColumnValueProvider.AllowModification;
                _CheckBoxSignEachFile.Enabled = _ColumnValueProvider.AllowModification;
            }
        }

        /// <summary>
        /// Resets the baselines and controls before reading, so values from a previously shown
        /// record do not linger when a property is missing. A missing name or comment leaves the
        /// baseline null and the text box empty.
        /// </summary>
        private void _LoadValues()
        {
            _DocumentTypesInitial.Clear();
            _DocumentTypes.Value = null;
            _NameInitial = null;
            _CommentInitial = null;

            _TextBoxName.Text = string.Empty;
            _TextBoxComment.Text = string.Empty;

            // Связанные категории.
            IObjectPropertyHolder associatedCategoriesHolder = ObjectHolder[DSType.Attributes.AssociatedCategories.Tag];

            if (associatedCategoriesHolder != null && associatedCategoriesHolder.Exists)
            {
                OID[] associatedCategoryOIDs = associatedCategoriesHolder.OIDs;
                // The loaded OIDs become the keys of the document-type baseline, and the same
                // array is shown in the picker.
                _DocumentTypesInitial.FillDictionary( associatedCategoryOIDs );

                _DocumentTypes.Value = associatedCategoryOIDs;
            }

            // Имя.
            IObjectPropertyHolder nameHolder = ObjectHolder[PropertyTags.DisplayName];
            if (nameHolder != null && nameHolder.Exists)
            {
                _TextBoxName.Text = _NameInitial = nameHolder.StringValue;
            }

            // Коментарий.
            IObjectPropertyHolder commentHolder = ObjectHolder[PropertyTags.Description];
            if (commentHolder != null && commentHolder.Exists)
            {
                _TextBoxComment.Text = _CommentInitial = commentHolder.StringValue;
            }

            // Must follow the picker assignment above, because _LoadFields builds the grid from
            // _DocumentTypes.Value.
            _LoadFields();

            // Сохраним изначальные значения для котнроля грязности.
            _ColumnValueProvider.InitialCheckedFields = _ColumnValueProvider.CheckedFields;

            // Both checkbox states are derived from data loaded above. The attach-files box reads
            // the provider's checked fields, so it must run after them.
            _LoadSignEachFile();
            _LoadSignFilesIDs();
        }

        /// <summary>
        /// Добавляет атрибуты текущего типа документа в список полей для отображения в таблице. Игнорируются атрибуты,
        /// менять которые пользователю не стоит.
        /// </summary>
        private void _LoadDocTypeAttribs(OID documentType, Dictionary<string, IAttributeDescriptionHolder> fields)
        {
            var session = ObjectHolder.Session;
            ICategoryDescriptionHolder[] categories = session.CategoriesManager.GetCategories(new OID[] { documentType });

            // When the category cannot be fetched, nothing is added for this document type.
            if (categories == null || categories[0] == null)
            {
                return;
            }

            ICategoryDescriptionHolder docCategory = categories[0];

            // The descriptions are indexed in parallel with docCategory.Attributes, so index i in
            // both arrays refers to the same attribute.
            var attributeDescriptions = session.CategoriesManager.GetAttributesDescription2( docCategory.Attributes );

            for ( Int32 i = 0; i < docCategory.Attributes.Length; ++i )
            {
                // Attributes flagged Hidden are skipped, while attributes without a description
                // are kept.
                if ( attributeDescriptions[ i ] != null &&
                    attributeDescriptions[ i ].Hidden )
                {
                    continue;
                }

                IAttributeDescriptionHolder attrib = docCategory.Attributes[ i ];
                System.String name = attrib.Name;

                // An attribute is excluded only when both its name and its tag match an entry. A
                // document-type attribute named "Size" with a different tag still appears.
                if ( _NotApplicableFields.TryGetValue( name, out TPropertyTag tag ) &&
                    tag.IsEquals( attrib.Tag ) )
                {
                    continue;
                }

                // Keyed by name, so same-named attributes from several selected types collapse
                // into one row. For example, two types that both have "Number" give one entry, the
                // attribute of the later type.
                fields[ name ] = attrib;
            }
        }

        /// <summary>
        /// Выполняет загрузку полей подписи в таблицу выбора полей для подписи.
        /// </summary>
        private void _LoadFields()
        {
            // Проверим, если не все категории определились (получили имена если необходимо и мы были в реле), то разрешим.
            if ( _DocumentTypes.ResolveState != ObjectPropertyValueEditControl.ResolveState.Resolved )
            {
                _DocumentTypes.ResolveNames();

                // Не всё получилось разрешить.
                if ( _DocumentTypes.ResolveState != ObjectPropertyValueEditControl.ResolveState.Resolved )
                {
                    // Дадим возможность пользователю продолжить выбор категорий.
                    return;
                }
            }

            var session = ObjectHolder.Session;

            var fields = new Dictionary<string, IAttributeDescriptionHolder>();

            if ( _DocumentTypes.Value != null )
            {
                OID[] documentTypesOIDs = (OID[])_DocumentTypes.Value;

                for ( Int32 i = 0; i < documentTypesOIDs.Length; ++i )
                {
                    _LoadDocTypeAttribs( documentTypesOIDs[ i ], fields );
                }
            }

            // Пересоздадим контейнер.
            _FieldsContainer.ObjectContainer = null;
            _ColumnValueProvider.CheckedFields = null;

            if ( fields.Count > 0 )
            {
                var oidsList = new List< OID >();

                foreach ( var item in fields )
                {
                    // Grid rows are the attribute description objects, opened by their OIDs as a
                    // detached container.
                    oidsList.Add( item.Value.AttributeDescription.AttributeOID );
                }

                _FieldsContainer.ObjectContainer = session.OpenDetachedObjectsContainer( oidsList.ToArray() );

                PropertySort sort = new PropertySort();
                sort.SetPropertyTag( PropertyTags.DisplayName );
                // Rows are sorted ascending by display name.
                _FieldsContainer.ObjectContainer.SortOrders.Add( new SortOrder( sort, (Int16)DS.TABLE_SORT_ASCEND.ConstVal ) );
                _FieldsContainer.RestrictObjectContainer( new TableRestriction() );
            }

            // FieldsToBeSigned stores attribute names, which are mapped back to attribute OIDs
            // through the fields dictionary. Names not found among the current types' attributes
            // are not ticked. For example, stored {"Number","Author"} with only "Number" available
            // ticks one row.
            var signatureFields = ObjectHolder[ DSType.Attributes.FieldsToBeSigned.Tag ];

            if ( signatureFields != null && signatureFields.Exists )
            {
                string[] checkedFields = signatureFields.StringValues;
                var attribOIDsList = new List< OID >();

                for ( Int32 i = 0; i < checkedFields.Length; ++i )
                {
                    string attributeName = checkedFields[ i ];

                    if ( fields.TryGetValue( attributeName, out IAttributeDescriptionHolder attributeDescription ) )
                    {
                        attribOIDsList.Add( attributeDescription.AttributeDescription.AttributeOID );
                    }
                }

                _ColumnValueProvider.CheckedFields = attribOIDsList.ToArray();
            }
        }

        /// <summary>
        /// Compares OIDs through the shared OID comparer. A missing SubobjectsSignature property
        /// leaves the box unchecked.
        /// </summary>
        private void _LoadSignEachFile()
        {
            _SignEachFileInitial = false;

            var sign = ObjectHolder[ DSType.Attributes.SubobjectsSignature.Tag ];

            if ( sign != null && sign.Exists && sign.OIDs.Contains( DSType.Objects.SubObjectFilesID, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance ) )
            {
                _SignEachFileInitial = true;
            }

            _CheckBoxSignEachFile.Checked = _SignEachFileInitial;
        }

        private void _LoadSignFilesIDs()
        {
            _CheckBoxFileOIDsSign.Checked = _ColumnValueProvider.AttachFilesFieldChecked( ObjectHolder.Session );
        }

        /// <summary>
        /// Reloads the grid and reapplies the enable rules, because the file checkboxes' visibility
        /// depends on the selected types. finally clears the guard even when a step throws, so
        /// later changes are not ignored.
        /// </summary>
        private void _DocumentTypes_OnValueChanged(object sender, EventArgs e)
        {
            if ( _DocTypesResolving )
            {
                return;
            }

            _DocTypesResolving = true;

            try
            {
                _LoadFields();

                _Enable();

                RaiseDirtyChanged(new EventArgs());
            }
            finally
            {
                _DocTypesResolving = false;
            }
        }

        /// <summary>
        /// Passes the baseline and current text to the base class for DisplayName, then revalidates
        /// so the error icon appears or clears as the user types.
        /// </summary>
        private void _TextBoxName_TextChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(PropertyTags.DisplayName, _NameInitial, _TextBoxName.Text);
            _ValidateNameTextBox();
        }

        private void _TextBoxComment_TextChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(PropertyTags.Description, _CommentInitial, _TextBoxComment.Text);
        }

        /// <summary>
        /// The checkbox value is only stored at save time through _SignEachFilesDirty, so a change
        /// here only needs to be reported.
        /// </summary>
        private void _CheckBoxSignEachFile_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged( new global::System.EventArgs() );
        }

        /// <summary>
        /// Pushes the checkbox state into the provider, which tracks it as a ticked or unticked
        /// field.
        /// </summary>
        private void _CheckBoxFileOIDsSign_CheckedChanged(object sender, EventArgs e)
        {
            _ColumnValueProvider.SetAttachFilesChecked( ObjectHolder.Session, _CheckBoxFileOIDsSign.Checked );
        }

        /// <summary>
        /// Must stay symmetric with _UnAdviseEvents. A handler added here and not removed there
        /// would stay attached after Shutdown.
        /// </summary>
        private void _AdviseEvents()
        {
            _DocumentTypes.OnValueChanged += _DocumentTypes_OnValueChanged;

            _TextBoxName.TextChanged += _TextBoxName_TextChanged;
            _TextBoxComment.TextChanged += _TextBoxComment_TextChanged;

            _CheckBoxFileOIDsSign.CheckedChanged += _CheckBoxFileOIDsSign_CheckedChanged;
            _CheckBoxSignEachFile.CheckedChanged += _CheckBoxSignEachFile_CheckedChanged;
        }

        private void _UnAdviseEvents()
        {
            _DocumentTypes.OnValueChanged -= _DocumentTypes_OnValueChanged;

            _TextBoxName.TextChanged -= _TextBoxName_TextChanged;
            _TextBoxComment.TextChanged -= _TextBoxComment_TextChanged;

            _CheckBoxFileOIDsSign.CheckedChanged -= _CheckBoxFileOIDsSign_CheckedChanged;
            _CheckBoxSignEachFile.CheckedChanged -= _CheckBoxSignEachFile_CheckedChanged;
        }

        /// <summary>
        /// Whitespace-only text is rejected; for example, "   " returns false. The error is cleared
        /// first and then set only on failure, so a valid name removes a previous icon.
        /// </summary>
        private bool _ValidateNameTextBox()
        {
            bool nameOk = !String.IsNullOrWhiteSpace( _TextBoxName.Text );

            _ErrorProvider.SetError( _TextBoxName, String.Empty );

            if ( !nameOk )
            {
                _ErrorProvider.SetError( _TextBoxName, global::Dravodor.JalmeZo.DigitalSignature.Plugin.Resource.NameEmpty );
            }

            return nameOk;
        }

        /// <summary>
        /// True when the form is activated with a holder and either Hidden or ReadOnly is present
        /// and set true. A missing property counts as false.
        /// </summary>
        private bool _IsProtectedRecord
        {
            get
            {
                if (Activated && ObjectHolder != null)
                {
                    // Служебная.
                    {
                        IObjectPropertyHolder hidden = ObjectHolder[ DSType.Attributes.Hidden.Tag ];
                        if ( hidden != null && hidden.Exists && hidden.BoolValue )
                        {
                            return true;
                        }
                    }

                    // Эталонная.
                    {
                        IObjectPropertyHolder readOnlyProperty = ObjectHolder[ DSType.Attributes.ReadOnly.Tag ];
                        if ( readOnlyProperty != null && readOnlyProperty.Exists && readOnlyProperty.BoolValue )
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        #region Глобальные действия по вкладке

        /// <summary>
        /// A protected record skips the resolution attempt, but it still needs a non-blank name. An
        /// inactive form defers entirely to the base class.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                if ( !Activated )
                {
                    return base.CanSave;
                }

                // Проверим, если не все категории определились (получили имена если необходимо и мы были в реле), то разрешим.
                if ( !_IsProtectedRecord && _DocumentTypes.ResolveState != ObjectPropertyValueEditControl.ResolveState.Resolved )
                {
                    _DocumentTypes.ResolveNames();

                    // Не всё получилось разрешить.
                    if ( _DocumentTypes.ResolveState != ObjectPropertyValueEditControl.ResolveState.Resolved )
                    {
                        // Дадим возможность пользователю продолжить выбор категорий.
                        return false;
                    }
                }

                if ( !_ValidateNameTextBox() )
                {
                    return false;
                }

                return base.CanSave;
            }
        }

        private bool _ValidateDocTypes()
        {
            bool docTypeOk = true;

            if ( _DocumentTypes.Value == null )
            {
                docTypeOk = false;
            }
            else if ( ( (OID[])_DocumentTypes.Value ).Length == 0 )
            {
                docTypeOk = false;
            }

            string docTypeError = docTypeOk ? global::System.String.Empty : global::Dravodor.JalmeZo.DigitalSignature.Plugin.Resource.DocumentTypesEmpty;

            _ErrorProvider.SetError( _DocumentTypes, docTypeError );

            return docTypeOk;
        }

        /// <summary>
        /// An unresolved picker always counts as dirty. Otherwise the count is compared first, then
        /// each current OID is looked up in the baseline. Initial {A,B} against current {B,A} is
        /// clean; against {A,C} it is dirty, because C is missing.
        /// </summary>
        private bool _DocTypesDirty
        {
            get
            {
                // Проверим, если не все категории определились (получили имена если необходимо и мы были в реле), то разрешим.
                if ( _DocumentTypes.ResolveState != ObjectPropertyValueEditControl.ResolveState.Resolved )
                {
                    return true;
                }

                OID[] documentTypes = new OID[ 0 ];

                if ( _DocumentTypes.Value != null )
                {
                    documentTypes = (OID[])_DocumentTypes.Value;
                }

                if ( _DocumentTypesInitial.Count != documentTypes.Length )
                {
                    return true;
                }

                for ( Int32 i = 0; i < documentTypes.Length; ++i )
                {
                    if ( !_DocumentTypesInitial.ContainsKey( documentTypes[ i ] ) )
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Always false before activation, since the checkbox has not been loaded then.
        /// </summary>
        private bool _SignEachFilesDirty
        {
            get
            {
                if ( !Activated )
                {
                    return false;
                }

                return _SignEachFileInitial != _CheckBoxSignEachFile.Checked;
            }
        }

        /// <summary>
        /// Dirty if the base state, the document types, the ticked fields or the sign-each-file
        /// flag differ. The provider check is null-guarded because Shutdown drops the provider.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                if ( !Activated )
                {
                    return base.Dirty;
                }

                bool fieldsDirty = false;
                if (_ColumnValueProvider != null)
                {
                    fieldsDirty = _ColumnValueProvider.Dirty;
                }

                return base.Dirty || _DocTypesDirty || fieldsDirty || _SignEachFilesDirty;
            }
        }

        /// <summary>
        /// Releases the per-activation state so that a later ActivateRoutine starts clean. The base
        /// shutdown runs first, and AfterSave is detached only while a holder is still present.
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
                _ColumnValueProvider.OnFieldsChanged -= _ColumnValueProvider_OnFieldsChanged;
                _ColumnValueProvider = null;
            }

            _DocTypesResolving = false;

            _DocumentTypesInitial.Clear();
            _NameInitial = null;
            _CommentInitial = null;

            _UnAdviseEvents();

            if ( ObjectHolder != null )
            {
                ObjectHolder.AfterSave -= ObjectHolder_AfterSave;
            }
        }

        /// <summary>
        /// Merges the stored field names with the additions and removals. Removals are applied
        /// after additions, so a name in both lists ends up removed. For example, stored {"A","B"},
        /// add {"C"} and remove {"A"} gives "B" and "C". An empty result deletes the property
        /// instead of storing an empty array.
        /// </summary>
        private void _UpdateSignFields(string[] fieldsToAdd, string[] fieldsToRemove)
        {
            if (fieldsToAdd == null && fieldsToRemove == null)
            {
                return;
            }

            var fieldsDict = new Dictionary<string, object>();

            var session = ObjectHolder.Session;

            IObjectPropertyHolder signatureFields = ObjectHolder[DSType.Attributes.FieldsToBeSigned.Tag];

            if ( signatureFields.Exists )
            {
                string[] oldValues = signatureFields.StringValues;
                fieldsDict.FillDictionary( oldValues );
            }

            if (fieldsToAdd != null)
            {
                foreach (string s in fieldsToAdd)
                {
                    fieldsDict[s] = null;
                }
            }

            if (fieldsToRemove != null)
            {
                foreach (string s in fieldsToRemove)
                {
                    fieldsDict.Remove(s);
                }
            }

            string[] newvalues = fieldsDict.GetKeyArray();

            if ( newvalues != null && newvalues.Length > 0 )
            {
                signatureFields.StringValues = newvalues;
            }
            else
            {
                signatureFields.DeleteValue();
            }
        }

        /// <summary>
        /// Runs only after a successful save to the server. It collects every signature type listed
        /// in the dictionary except this one. Each of them receives, in a parallel array, this
        /// record's associated categories to remove. For example, this record T1 with {D1,D2}, plus
        /// T2 and T3, sends T2 and T3 each the list [D1,D2].
        /// </summary>
        private void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            if ( e.SavingToServer && e.Succeeded )
            {
                // Связанные категории.
                IObjectPropertyHolder associatedCategoriesHolder = ObjectHolder[ DSType.Attributes.AssociatedCategories.Tag ];

                if ( associatedCategoriesHolder != null && associatedCategoriesHolder.Exists )
                {
                    OID[] associatedCategoryOIDs = associatedCategoriesHolder.OIDs;

                    var session = ObjectHolder.Session;

                    var id = ObjectHolder.Id;
                    OID[] typeIds = session.ObjectDataManager.GetChildren( Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.OID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.DSTypes.Tag );

                    if ( typeIds != null && typeIds.Length > 0 )
                    {
                        var typeOIDs = new Dictionary< OID, object >( Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance );
                        typeOIDs.FillDictionary( typeIds );
                        typeOIDs.Remove( id );

                        var typeOIDs2 = typeOIDs.Keys.ToArray();

                        if ( typeOIDs2 != null && typeOIDs2.Length > 0 )
                        {
                            var associatedCategories = new List< OID[] >();
                            for ( Int32 i = 0; i < typeOIDs2.Length; ++i )
                            {
                                associatedCategories.Add( associatedCategoryOIDs );
                            }

                            session.ObjectDataManager.RemoveChildren2( typeOIDs2, DSType.Attributes.AssociatedCategories.Tag, associatedCategories.ToArray() );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes back only the parts that changed. The base routine runs first, and an inactive
        /// form stops after it. A null picker value deletes AssociatedCategories, while a non-null
        /// array, even an empty one, is stored as is.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();

            if (!Activated)
            {
                return;
            }

            // Типы документов.
            if ( _DocTypesDirty )
            {
                IObjectPropertyHolder associatedCategoriesHolder = ObjectHolder[DSType.Attributes.AssociatedCategories.Tag];

                if ( _DocumentTypes.Value == null )
                {
                    associatedCategoriesHolder.DeleteValue();
                }
                else
                {
                    OID[] associatedCategoryOIDs = (OID[])_DocumentTypes.Value;
                    associatedCategoriesHolder.Value = associatedCategoryOIDs;
                }
            }

            // The provider reports which attribute names were ticked and unticked since the
            // baseline, and _UpdateSignFields applies only that difference to FieldsToBeSigned.
            if (_ColumnValueProvider.Dirty)
            {
                var session = ObjectHolder.Session;

                string[] removedFields;
                string[] addedFields = _ColumnValueProvider.GetFieldsDiff( session, out removedFields );
                this._UpdateSignFields(addedFields, removedFields);
            }

            // Adds or removes only the SubObjectFilesID entry, so any other entries in
            // SubobjectsSignature stay as they were.
            if ( _SignEachFilesDirty )
            {
                if ( _CheckBoxSignEachFile.Checked )
                {
                    ObjectHolder.AddObjects( DSType.Attributes.SubobjectsSignature.Tag, new OID[] { DSType.Objects.SubObjectFilesID } );
                }
                else
                {
                    ObjectHolder.RemoveObjects( DSType.Attributes.SubobjectsSignature.Tag, new OID[] { DSType.Objects.SubObjectFilesID } );
                }
            }
        }

        /// <summary>
        /// Re-baselines every tracked value to what is now shown, so Dirty reads false until the
        /// next edit.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            if (!Activated)
            {
                return;
            }

            // Перезапомним значения.
            _NameInitial = _TextBoxName.Text;
            _CommentInitial = _TextBoxComment.Text;

            _DocumentTypesInitial.Clear();

            if (_DocumentTypes.Value != null)
            {
                OID[] itemsAdded = (OID[])_DocumentTypes.Value;
                _DocumentTypesInitial.FillDictionary( itemsAdded );
            }

            if (_ColumnValueProvider != null)
            {
                _ColumnValueProvider.SaveCompleted();
            }

            _SignEachFileInitial = _CheckBoxSignEachFile.Checked;
        }
        #endregion

        /// <summary>
        /// Disposes the components container, which owns the ErrorProvider and ToolTip created in
        /// InitializeComponent, before the base disposal.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the child controls and applies their text, layout, tooltips and error-icon
        /// settings from the form's resources. The ErrorProvider is bracketed by BeginInit and
        /// EndInit, and layout is suspended until all controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            components = new global::System.ComponentModel.Container();
            var resources = new global::System.ComponentModel.ComponentResourceManager( typeof( SignatureTypeForm ) );
            _LabelDocTypes = new Label();
            _DocumentTypes = new ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl();
            _TextBoxName = new TextBox();
            _LabelName = new Label();
            _LabelDescription = new Label();
            _TextBoxComment = new TextBox();
            _LabelFields = new Label();
            _FieldsContainer = new ObjectContainerControl();
            _CheckBoxSignEachFile = new CheckBox();
            _CheckBoxFileOIDsSign = new CheckBox();
            _ErrorProvider = new ErrorProvider( components );
            _ToolTip = new ToolTip( components );
            ( (global::System.ComponentModel.ISupportInitialize)_ErrorProvider ).BeginInit();
            SuspendLayout();
            //
            // _LabelDocTypes
            //
            resources.ApplyResources( _LabelDocTypes, "_LabelDocTypes" );
            _ErrorProvider.SetError( _LabelDocTypes, resources.GetString( "_LabelDocTypes.Error" ) );
            _ErrorProvider.SetIconAlignment( _LabelDocTypes, (ErrorIconAlignment)resources.GetObject( "_LabelDocTypes.IconAlignment" ) );
            _ErrorProvider.SetIconPadding( _LabelDocTypes, (int)resources.GetObject( "_LabelDocTypes.IconPadding" ) );
            _LabelDocTypes.Name = "_LabelDocTypes";
            _ToolTip.SetToolTip( _LabelDocTypes, resources.GetString( "_LabelDocTypes.ToolTip" ) );
            //
            // _DocumentTypes
            //
            resources.ApplyResources( _DocumentTypes, "_DocumentTypes" );
            _DocumentTypes.ContentsRestriction = null;
            _DocumentTypes.DisplayAttributeTag = null;
            _ErrorProvider.SetError( _DocumentTypes, resources.GetString( "_DocumentTypes.Error" ) );
            _ErrorProvider.SetIconAlignment( _DocumentTypes, (ErrorIconAlignment)resources.GetObject( "_DocumentTypes.IconAlignment" ) );
            _ErrorProvider.SetIconPadding( _DocumentTypes, (int)resources.GetObject( "_DocumentTypes.IconPadding" ) );
            _DocumentTypes.Name = "_DocumentTypes";
            _DocumentTypes.ReadOnly = false;
            _DocumentTypes.RecursiveDictionaryQuery = false;
            _ToolTip.SetToolTip( _DocumentTypes, resources.GetString( "_DocumentTypes.ToolTip" ) );
            //
            // _TextBoxName
            //
            resources.ApplyResources( _TextBoxName, "_TextBoxName" );
            _ErrorProvider.SetError( _TextBoxName, resources.GetString( "_TextBoxName.Error" ) );
            _ErrorProvider.SetIconAlignment( _TextBoxName, (ErrorIconAlignment)resources.GetObject( "_TextBoxName.IconAlignment" ) );
            _ErrorProvider.SetIconPadding( _TextBoxName, (int)resources.GetObject( "_TextBoxName.IconPadding" ) );
            _TextBoxName.Name = "_TextBoxName";
            _ToolTip.SetToolTip( _TextBoxName, resources.GetString( "_TextBoxName.ToolTip" ) );
            //
            // _LabelName
            //
            resources.ApplyResources( _LabelName, "_LabelName" );
            _ErrorProvider.SetError( _LabelName, resources.GetString( "_LabelName.Error" ) );
            _ErrorProvider.SetIconAlignment( _LabelName, (ErrorIconAlignment)resources.GetObject( "_LabelName.IconAlignment" ) );
            _ErrorProvider.SetIconPadding( _LabelName, (int)resources.GetObject( "_LabelName.IconPadding" ) );
            _LabelName.Name = "_LabelName";
            _ToolTip.SetToolTip( _LabelName, resources.GetString( "_LabelName.ToolTip" ) );
            //
            // _LabelDescription
            //
            resources.ApplyResources( _LabelDescription, "_LabelDescription" );
            _ErrorProvider.SetError( _LabelDescription, resources.GetString( "_LabelDescription.Error" ) );
            _ErrorProvider.SetIconAlignment( _LabelDescription, (ErrorIconAlignment)resources.GetObject( "_LabelDescription.IconAlignment" ) );
            _ErrorProvider.SetIconPadding( _LabelDescription, (int)resources.GetObject( "_LabelDescription.IconPadding" ) );
            _LabelDescription.Name = "_LabelDescription";
            _ToolTip.SetToolTip( _LabelDescription, resources.GetString( "_LabelDescription.ToolTip" ) );
            //
            // _TextBoxComment
            //
            resources.ApplyResources( _TextBoxComment, "_TextBoxComment" );
            _ErrorProvider.SetError( _TextBoxComment, resources.GetString( "_TextBoxComment.Error" ) );
            _ErrorProvider.SetIconAlignment( _TextBoxComment, (ErrorIconAlignment)resources.GetObject( "_TextBoxComment.IconAlignment" ) );
            _ErrorProvider.SetIconPadding( _TextBoxComment, (int)resources.GetObject( "_TextBoxComment.IconPadding" ) );
            _TextBoxComment.Name = "_TextBoxComment";
            _ToolTip.SetToolTip( _TextBoxComment, resources.GetString( "_TextBoxComment.ToolTip" ) );
            //
            // _LabelFields
            //
            resources.ApplyResources( _LabelFields, "_LabelFields" );
            _ErrorProvider.SetError( _LabelFields, resources.GetString( "_LabelFields.Error" ) );
            _ErrorProvider.SetIconAlignment( _LabelFields, (ErrorIconAlignment)resources.GetObject( "_LabelFields.IconAlignment" ) );
            _ErrorProvider.SetIconPadding( _LabelFields, (int)resources.GetObject( "_LabelFields.IconPadding" ) );
            _LabelFields.Name = "_LabelFields";
            _ToolTip.SetToolTip( _LabelFields, resources.GetString( "_LabelFields.ToolTip" ) );
            //
            // _FieldsContainer
            //
            resources.ApplyResources( _FieldsContainer, "_FieldsContainer" );
            _ErrorProvider.SetError( _FieldsContainer, resources.GetString( "_FieldsContainer.Error" ) );
            _ErrorProvider.SetIconAlignment( _FieldsContainer, (ErrorIconAlignment)resources.GetObject( "_FieldsContainer.IconAlignment" ) );
            _ErrorProvider.SetIconPadding( _FieldsContainer, (int)resources.GetObject( "_FieldsContainer.IconPadding" ) );
            _FieldsContainer.IsHorizontalSplitterMoved = false;
            _FieldsContainer.IsVerticalSplitterMoved = false;
            _FieldsContainer.LinkedDocumentParentOID = (OID)resources.GetObject( "_FieldsContainer.LinkedDocumentParentOID" );
            _FieldsContainer.Name = "_FieldsContainer";
            _FieldsContainer.ObjectContainerInplaceFormSizeWithPreview = new Size( 0, 0 );
            _FieldsContainer.SaveSettings = false;
            _FieldsContainer.ShowLinkedDocument = false;
            _ToolTip.SetToolTip( _FieldsContainer, resources.GetString( "_FieldsContainer.ToolTip" ) );
            _FieldsContainer.ViewSite = null;
            //
            // _CheckBoxSignEachFile
            //
            resources.ApplyResources( _CheckBoxSignEachFile, "_CheckBoxSignEachFile" );
            _ErrorProvider.SetError( _CheckBoxSignEachFile, resources.GetString( "_CheckBoxSignEachFile.Error" ) );
            _ErrorProvider.SetIconAlignment( _CheckBoxSignEachFile, (ErrorIconAlignment)resources.GetObject( "_CheckBoxSignEachFile.IconAlignment" ) );
            _ErrorProvider.SetIconPadding( _CheckBoxSignEachFile, (int)resources.GetObject( "_CheckBoxSignEachFile.IconPadding" ) );
            _CheckBoxSignEachFile.Name = "_CheckBoxSignEachFile";
            _ToolTip.SetToolTip( _CheckBoxSignEachFile, resources.GetString( "_CheckBoxSignEachFile.ToolTip" ) );
            _CheckBoxSignEachFile.UseVisualStyleBackColor = true;
            //
            // _CheckBoxFileOIDsSign
            //
            resources.ApplyResources( _CheckBoxFileOIDsSign, "_CheckBoxFileOIDsSign" );
            _ErrorProvider.SetError( _CheckBoxFileOIDsSign, resources.GetString( "_CheckBoxFileOIDsSign.Error" ) );
            _ErrorProvider.SetIconAlignment( _CheckBoxFileOIDsSign, (ErrorIconAlignment)resources.GetObject( "_CheckBoxFileOIDsSign.IconAlignment" ) );
            _ErrorProvider.SetIconPadding( _CheckBoxFileOIDsSign, (int)resources.GetObject( "_CheckBoxFileOIDsSign.IconPadding" ) );
            _CheckBoxFileOIDsSign.Name = "_CheckBoxFileOIDsSign";
            _ToolTip.SetToolTip( _CheckBoxFileOIDsSign, resources.GetString( "_CheckBoxFileOIDsSign.ToolTip" ) );
            _CheckBoxFileOIDsSign.UseVisualStyleBackColor = true;
            //
            // _ErrorProvider
            //
            _ErrorProvider.ContainerControl = this;
            resources.ApplyResources( _ErrorProvider, "_ErrorProvider" );
            //
            // SignatureTypeForm
            //
            resources.ApplyResources( this, "$this" );
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add( _CheckBoxFileOIDsSign );
            Controls.Add( _CheckBoxSignEachFile );
            Controls.Add( _LabelFields );
            Controls.Add( _FieldsContainer );
            Controls.Add( _TextBoxComment );
            Controls.Add( _LabelDescription );
            Controls.Add( _LabelName );
            Controls.Add( _TextBoxName );
            Controls.Add( _DocumentTypes );
            Controls.Add( _LabelDocTypes );
            _ErrorProvider.SetError( this, resources.GetString( "$this.Error" ) );
            _ErrorProvider.SetIconAlignment( this, (ErrorIconAlignment)resources.GetObject( "$this.IconAlignment" ) );
            _ErrorProvider.SetIconPadding( this, (int)resources.GetObject( "$this.IconPadding" ) );
            Name = "SignatureTypeForm";
            _ToolTip.SetToolTip( this, resources.GetString( "$this.ToolTip" ) );
            ( (global::System.ComponentModel.ISupportInitialize)_ErrorProvider ).EndInit();
            ResumeLayout( false );
            PerformLayout();
        }
    }
}
