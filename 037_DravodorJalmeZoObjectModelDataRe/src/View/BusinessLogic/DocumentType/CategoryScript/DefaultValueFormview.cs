/*
 * Lets the user edit the default value of one document-type field inside a WinForms panel.
 * ActivateRoutine starts a 500 ms timer that polls the server until the parent document type and
 * the field both exist and the field has a property id and type. ActivateControl then loads the
 * field's current default with GetDefaultValueForField, switches on the attribute format and
 * builds at most one editor, or a message panel instead. Each editor keeps an Old/New pair of
 * fields, and its handlers update the New values and the _Dirty and _DirtyParent flags and raise
 * DirtyChanged. CanSave validates the editor that exists, and SaveCompleted compares New with Old
 * for the current format and writes each change through SetDefaultValueForField. Shutdown resets
 * the state and unhooks every handler that was attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.TemplateLibrary;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class DefaultValueForm : BasePropertiesControl
    {

        #region Поля
        // Значения полей.
        private string _OldStringValue = string.Empty;
        /// <summary>
        /// The Old/New string pair is shared by the Text and MultiText editors. Old holds the value
        /// loaded from the server, and New holds the text being edited. The editor's TextChanged
        /// handler compares the two to set _Dirty, and SaveCompleted writes New only when it
        /// differs from Old, after escaping it.
        /// </summary>
        private string _NewStringValue = string.Empty;

        /// <summary>
        /// A false default and no default are stored the same way, because SaveCompleted writes
        /// null whenever the new bool value is false.
        /// </summary>
        private bool _OldBoolValue = false;
        private bool _NewBoolValue = false;

        /// <summary>
        /// short.MinValue means "no value". Emptying the editor puts New back to it, and
        /// SaveCompleted writes null for it, so an entered value of exactly -32768 is saved as
        /// null. The int, long and double pairs below follow the same rule with their own MinValue.
        /// </summary>
        private short _OldInt16Value = short.MinValue;
        private short _NewInt16Value = short.MinValue;

        private int _OldInt32Value = int.MinValue;
        private int _NewInt32Value = int.MinValue;

        private long _OldInt64Value = long.MinValue;
        private long _NewInt64Value = long.MinValue;

        /// <summary>
        /// The double pair serves both Double editors, the one built with a float range and the one
        /// built with a decimal range, because _CreateDecimalControl routes both types to this
        /// pair.
        /// </summary>
        private double _OldDoubleValue = double.MinValue;
        private double _NewDoubleValue = double.MinValue;

        /// <summary>
        /// One pair is shared by the date and time editors. The time editor stores every edited
        /// time on 1 January 1753 with seconds set to zero, while the date editor takes the
        /// picker's full value.
        /// </summary>
        private DateTime _OldDateValue = DateTime.MinValue;
        private DateTime _NewDateValue = DateTime.MinValue;

        /// <summary>
        /// With all three 32-bit parts set to -1 (every bit set), the sign negative and a scale of
        /// 0, this decimal equals decimal.MinValue. It serves as the "no currency value" marker,
        /// and SaveCompleted writes null for it.
        /// </summary>
        private Decimal _OldCurrencyValue = new decimal(-1, -1, -1, true, 0);
        private Decimal _NewCurrencyValue = new decimal(-1, -1, -1, true, 0);

        /// <summary>
        /// For a single reference, OID.Unspecified means no reference is chosen. SaveCompleted
        /// tests for it with IsEmptyOrUnspecified and writes null instead of an OID.
        /// </summary>
        private DS.OID _OldOIDValue = OID.Unspecified;
        private DS.OID _NewOIDValue = OID.Unspecified;
        /// <summary>
        /// The lists hold the multi-reference default. SaveCompleted compares them with Sets.Equals
        /// and then replaces Old with a copy of New, so later edits to New do not change Old.
        /// </summary>
        private List<DS.OID> _OldMultiOIDValue = new List<DS.OID>();
        private List<DS.OID> _NewMultiOIDValue = new List<DS.OID>();


        // Указывает что. значения полей из родительского документа.
        private bool _NewStringFromParent = false;
        /// <summary>
        /// Each editor kind has its own "New…FromParent" flag that mirrors its From-parent
        /// checkbox. SaveCompleted compares the flag for the current format with
        /// _IsFromParentDocument to decide whether the parent link must be written or cleared.
        /// </summary>
        private bool _NewMultiStringFromParent = false;
        private bool _NewBoolFromParent = false;
        private bool _NewDecimalFromParent = false;
        /// <summary>
        /// The Now and Today pairs record which date choice was loaded (Old) and which radio button
        /// is selected now (New). Both Old and New are set to true together when the server reports
        /// "Now" or "Today".
        /// </summary>
        private bool _IsDateNowOld = false;
        private bool _IsDateTodayOld = false;
        private bool _IsDateNowNew = false;
        private bool _IsDateTodayNew = false;
        /// <summary>
        /// Old is set to true when the date or time editor is built from an empty tag, so leaving
        /// "Not set" selected does not mark the form dirty.
        /// </summary>
        private bool _NotSetValueOld = false;
        private bool _NotSetValueNew = false;
        private bool _NewDateFromParent = false;
        private bool _NewTimeFromParent = false;
        /// <summary>
        /// The current-user and current-department pairs are driven by the same checkbox on the
        /// single-reference editor. _IsUserDictionary or _IsDepartmentDictionary decides which pair
        /// that checkbox updates.
        /// </summary>
        private bool _IsCurrentUserOld = false;
        private bool _IsCurrentUserNew = false;
        private bool _IsCurrentDepartmentOld = false;
        private bool _IsCurrentDepartmentNew = false;
        /// <summary>
        /// The link-to-parent pair is used when the reference's dictionary is neither the user nor
        /// the department dictionary. In that case the same checkbox means "link to the parent
        /// document".
        /// </summary>
        private bool _IsLinkToTheParentDocumentOld = false;
        private bool _IsLinkToTheParentDocumentNew = false;
        /// <summary>
        /// Set while the single-reference editor is built, by comparing the attribute's
        /// DictionaryOID with UserDictionary.OID. The department flag below is set in the same way
        /// against DepartmentDictionary.Folder.OID.
        /// </summary>
        private bool _IsUserDictionary = false;
        private bool _IsDepartmentDictionary = false;
        private bool _NewOIDFromParent = false;
        private bool _NewMultiOIDFromParent = false;
        /// <summary>
        /// Holds the loaded from-parent state and becomes true when the server reports
        /// "FromParentDocument". SaveCompleted overwrites it with the editor's flag after writing,
        /// so the next save compares against what was last saved.
        /// </summary>
        private bool _IsFromParentDocument = false;
        /// <summary>
        /// Holds the tag of the parent-document field that the default is copied from. It is taken
        /// from the loaded property, handed to the editor's field picker when From-parent is
        /// checked, compared in _FieldTextBox_TextChanged, and reset to an empty tag by
        /// SaveCompleted and Shutdown.
        /// </summary>
        private TPropertyTag _ParentFieldTag;

        // Элементы управления.
        private TextControl _TextControl = null;
        /// <summary>
        /// Only one editor is created per activation. The others are set to null, and CanSave
        /// checks them in a fixed order.
        /// </summary>
        private BoolControl _BoolControl = null;
        private DateControl _DateControl = null;
        private ObjectReferenceControl _ObjectReferenceControl = null;
        private ObjectReferencesControl _ObjectReferencesControl = null;
        private DecimalControl _DecimalControl = null;
        private MultiTextControl _MultiTextControl = null;
        private TimeControl _TimeControl = null;


        // Атрибут, тэг которого необходимо связать.
        private IAttributeDescriptionHolder _CurrentAttributeDescriptionHolder = null;

        // Указывает на форму "Реквизиты документа".
        protected DocumentTypeFieldForm _DocumentTypeInplaceForm = null;

        // Поставщик ошибок.
        private ErrorProvider _ErrorProvider = null;

        // Указывает что форма активна.
        private bool _IsActivated = false;

        // Указывает, что номер форматированного поля изменился.
        private bool _FormatDirty = false;

        // Если значение поля не известно, то в _IsActivated передается false для обновления данных с сервера.
        private Timer _Timer = null;
        /// <summary>
        /// -1 means the field has no decimal-places setting. Activate compares this value with the
        /// current setting to decide whether the editor must be rebuilt with a new mask.
        /// </summary>
        private int _NumberOfDecimalPlaces = -1;
        /// <summary>
        /// Starts as true so that the first ActivateControl drops the category cache for the parent
        /// before it looks up the attribute. Activate sets it to true again after saving the field
        /// form.
        /// </summary>
        private bool _InvalidateCategoryCacheIfNeed = true;

        // Указывает что значение из родительского документа установлено.
        private bool _TextCheckFromParentClick = false;
        /// <summary>
        /// Each "Input" flag is paired with a "CheckFromParentClick" flag, and the pair stops the
        /// value handler and the From-parent checkbox handler from undoing each other.
        /// "CheckFromParentClick" marks a change made by the checkbox handler, which the value
        /// handler then ignores. "Input" marks a change made by typing, and while it is set the
        /// checkbox handler does not clear the typed value again.
        /// </summary>
        private bool _TextInput = false;
        private bool _MultiTextCheckFromParentClick = false;
        private bool _MultiTextInput = false;
        private bool _DecimalInput = false;
        private bool _DecimalCheckFromParentClick = false;
        /// <summary>
        /// Set by _FieldTextBox_TextChanged when the chosen parent field is cleared or changed to
        /// another tag. SaveCompleted then rewrites the from-parent setting even if the checkbox
        /// state did not change.
        /// </summary>
        private bool _ChangedParentValue = false;
        /// <summary>
        /// Set by the time radio buttons just before they uncheck From-parent. When the checkbox
        /// handler sees it, it does not force the "Not set" button on top of the button the user
        /// picked.
        /// </summary>
        private bool _TimeClick = false;
        private bool _ObjectReferenceInput = false;
        private bool _ObjectReferenceCheckFromParentClick = false;
        private bool _ObjectReferenceCheckLinkOnCurrent = false;
        private bool _ObjectReferencesInput = false;
        private bool _ObjectReferencesCheckFromParentClick = false;
        /// <summary>
        /// Plays the same role for the date editor's four radio buttons as _TimeClick does for the
        /// time editor.
        /// </summary>
        private bool _DateClick = false;

        // Указывает что форма "грязная", т.е. было внесено любое изменение.
        private bool _Dirty = false;
        /// <summary>
        /// Parent-link changes are tracked apart from value changes, and the Dirty property reports
        /// the OR of _Dirty and _DirtyParent.
        /// </summary>
        private bool _DirtyParent = false;
        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DefaultValueForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Looks up the field-properties form in the same container and keeps the first match, so
        /// that Activate can check whether that form has unsaved changes. If none is found,
        /// _DocumentTypeInplaceForm stays null and Activate skips the save-first path.
        /// </summary>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);

            IInplaceFormView[] inplaceFormViews = InplaceFormCollectionContainer.FindFormView(DocumentTypeFieldForm.UniqueName);

            if (inplaceFormViews == null
                || inplaceFormViews.Length == 0)
                return;

            // Only the first form view with the DocumentTypeFieldForm unique name is used. A null
            // entry, like an empty result, leaves the reference unset.
            IInplaceFormView inplaceFormView1 = inplaceFormViews[0];

            if (inplaceFormView1 == null)
                return;

            _DocumentTypeInplaceForm = inplaceFormView1.InplaceForm as DocumentTypeFieldForm;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Получает или задает значение, указывающее, что форма активна.
        /// </summary>
        public bool IsActivated
        {
            // Activate and ActivateControl rebuild the editor only while this is false. Setting it
            // to false from outside forces a rebuild on the next Activate.
            get
            {
                return _IsActivated;
            }
            set
            {
                _IsActivated = value;
            }
        }

        /// <summary>
        /// Получает или задает значение, указывающее,
        /// что номер форматированного поля изменился.
        /// </summary>
        public bool FormatDirty
        {
            get
            {
                return _FormatDirty;
            }
            set
            {
                _FormatDirty = value;
                
                // Setting FormatDirty to true drops the cached attribute descriptor. The next
                // activation then looks the attribute up again by its current id and type and
                // picks up a changed format. Setting it to false leaves the descriptor in place.
                if (value)
                    _CurrentAttributeDescriptionHolder = null;
            }
        }

        /// <summary>
        /// Получает или задает значения, указывающее,
        /// что необходимо обновить кэщ категорий.
        /// </summary>
        public bool InvalidateCategoryCacheIfNeed
        {
            // The value is used once by _ValidateCategoryCache, which sets it back to false after
            // it invalidates the cache.
            get
            {
                return _InvalidateCategoryCacheIfNeed;
            }
            set
            {
                _InvalidateCategoryCacheIfNeed = value;
            }
        }
        #endregion

        #region Методы

        /// <summary>
        /// Выполняет действие фазы Activate формы
        /// </summary>
        protected override void ActivateRoutine()
        {
            // The base activation runs first and the timer is created afterwards. Activate later
            // restarts _Timer after saving the field form, so it expects ActivateRoutine to have
            // already run.
            base.ActivateRoutine();
            
            // Each ActivateRoutine call creates a new timer that ticks every 500 ms. Shutdown
            // removes the Tick handler only from the timer held at that moment.
            _Timer = new Timer();
            _Timer.Interval = 500;
            _Timer.Tick += new EventHandler(_Timer_Tick);
            _Timer.Start();
        }

        /// <summary>
        /// Called on every tick until the field is ready to edit. The code reads index 0 of the
        /// GetExistance result as the parent document type and index 1 as the field, matching the
        /// order of the OIDs it passes.
        /// </summary>
        void _Timer_Tick(object sender, EventArgs e)
        {
            // Проверка выбран ли тип и директирия атрибута.
            bool[] exists = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetExistance(new DS.OID[] { ObjectHolder.Parent.Id, ObjectHolder.Id });
            // Если пусто, то у атрибута не установлен тип или директирия.

            if (!exists[0])
            {
                // While the parent document type is not saved, a message is shown and the timer
                // keeps running. Each tick replaces the previous message, because
                // _CreateNotSupportDefaultFieldControl disposes the earlier ones.
                _CreateNotSupportDefaultFieldControl(Resource.SaveDocumentTypeText);
                return;
            }

            // The same waiting rule applies to the field object itself. Its message asks for the
            // field to be saved, and polling goes on.
            if (!exists[1])
            {
                _CreateNotSupportDefaultFieldControl(Resource.SaveFieldText);
                return;
            }

            // The timer stops only after the field has both a property id and a property type.
            // ActivateControl can still end without an editor if the attribute cannot be found in
            // the parent category.
            if (ObjectHolder[PropertyTags.PropertyId].Exists
                && ObjectHolder[PropertyTags.PropertyType].Exists)
            {
                _Timer.Stop();
                ActivateControl();                
            }
        }

        /// <summary>
        /// Выполняет действие фазы Activate формы
        /// </summary>
        public override void Activate()
        {
            // The error provider is created lazily, once per form instance, and is reused across
            // activations.
            base.Activate();

            // Создаем поставщик ошибок если необходимо.
            if (_ErrorProvider == null)
                _ErrorProvider = new ErrorProvider();

            // When the field-properties form has unsaved changes, they are saved first through
            // ObjectSite, and a failed save ends the activation. After a successful save the
            // category cache is marked for invalidation, _IsActivated is cleared and the timer
            // restarts, so the editor is built on a later tick once the server reports the field.
            if (_DocumentTypeInplaceForm != null
                && _DocumentTypeInplaceForm.Dirty)
            {

                if (ObjectSite != null
                    && ObjectSite.SaveObject() == ActionStatus.Failed)
                    return;

                _InvalidateCategoryCacheIfNeed = true;
                _IsActivated = false;
                _Timer.Start();
                return;
            }
            else
            {
                // Without pending field changes, a changed decimal-places setting (for example 2
                // becoming 3) clears _IsActivated, so the editor is rebuilt with the new mask. A
                // missing setting leaves _IsActivated unchanged.
                int decimalPlaces = -1;
                if (_GetNumberOfDecimalPlaces(out decimalPlaces))
                {
                    if (_NumberOfDecimalPlaces != decimalPlaces)
                    {
                        _IsActivated = false;
                    }
                }
            }

            // When _IsActivated is still true, the existing editor and its values are kept as they
            // are.
            if (!_IsActivated)
                ActivateControl();
        }

        /// <summary>
        /// The order matters here. The cache is invalidated before the attribute lookup so the
        /// lookup sees the latest category, the method returns if the attribute is unknown, and a
        /// present property with tag 0x9A01001E replaces the editor with a message.
        /// </summary>
        private void ActivateControl()
        {
            _ValidateCategoryCache();

            _GetAttributeDescriptionHolder();

            if (_CurrentAttributeDescriptionHolder == null)
                return;

            // The tag is parsed from its string form each time, and only the Exists state of the
            // property is checked.
            IObjectPropertyHolder calculatedValueProperty = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x9A01001E")];

            if (calculatedValueProperty != null
                && calculatedValueProperty.Exists)
            {
                // _IsActivated is cleared so that a later activation checks the property again.
                // Controls are cleared so that no editor is left beside the message.
                _IsActivated = false;
                Controls.Clear();

                _CreateNotSupportDefaultFieldControl(Resource.YouHaveSpecifiedCalculatedValueText);
                return;
            }

            if (!_IsActivated)
                _CreateControlForAttribute();
        }

        /// <summary>
        /// The whole cache is dropped only for the parent category's OID, and only once per
        /// request. The flag is cleared right after, so later activations reuse the cache.
        /// </summary>
        private void _ValidateCategoryCache()
        {
            if (_InvalidateCategoryCacheIfNeed)
            {
                ((ISessionHolder)ObjectHolder).Session.CategoriesManager.InvalidateCache(new DS.OID[] { ObjectHolder.Parent.Id });
                _InvalidateCategoryCacheIfNeed = false;
            }
        }

        /// <summary>
        /// Rebuilds the editor from scratch. All editor references are nulled so that only the new
        /// one stays non-null, which is what CanSave and SaveCompleted rely on. _IsActivated is set
        /// first, and all Old/New values are reset before the server value is loaded.
        /// </summary>
        private void _CreateControlForAttribute()
        {
            // Если панели уже были созданы, то уничтожить их.
            Controls.Clear();
            _TextControl = null;
            _BoolControl = null;
            _DateControl = null;
            _ObjectReferenceControl = null;
            _ObjectReferencesControl = null;
            _DecimalControl = null;
            _MultiTextControl = null;
            _TimeControl = null;
            _IsActivated = true;
            _CleanAllValues();
            
            DS.ObjectProperty attributeProp;
            string parentDocument;
            // The default is read by the attribute's OID for the document type given by ParentID.
            // The out string carries a marker such as "Now" or "FromParentDocument" instead of a
            // value, and any other string, including null, matches no case and sets no flag.
            attributeProp = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetDefaultValueForField(ParentID, _CurrentAttributeDescriptionHolder.AttributeDescription.AttributeOID, out parentDocument);

            // Задание начальных и старых значений.
            switch (parentDocument)
            {
                case "currentUser":
                    // Old and New are set together, so the form opens clean, and each editor later
                    // compares New against this loaded Old.
                    _IsCurrentUserNew = _IsCurrentUserOld = true;
                    break;
                case "currentDepartment":
                    _IsCurrentDepartmentNew = _IsCurrentDepartmentOld = true;
                    break;
                case "Now":
                    _IsDateNowNew = _IsDateNowOld = true;
                    break;
                case "Today":
                    _IsDateTodayNew = _IsDateTodayOld = true;
                    break;
                case "LinkToTheParentDocument":
                    _IsLinkToTheParentDocumentNew = _IsLinkToTheParentDocumentOld = true;
                    break;
                case "FromParentDocument":
                    // One marker sets every editor kind's from-parent flag, together with the
                    // loaded state. Whichever editor is built next then starts with From-parent
                    // checked and is not dirty.
                    _NewBoolFromParent =
                        _NewStringFromParent =
                        _NewMultiStringFromParent =
                        _NewDecimalFromParent =
                        _NewDateFromParent =
                        _NewTimeFromParent =
                        _NewOIDFromParent =
                        _NewMultiOIDFromParent =
                        _IsFromParentDocument = true;
                    break;
            }

            bool emptyTag = false;

            // An empty tag in the returned property means that no default is stored. Each editor
            // then shows an empty value and disables its parent-field picker.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsEmpty(attributeProp.PropertyTag))
                emptyTag = true;

            // The format picks one editor. MultiText reads its value as UTF-8 bytes, while String
            // and StringMultiLine use the same multi-line editor with a converted value. The
            // integer formats use DecimalControl with their type's full range, and formats with no
            // case get a message.
            switch (_CurrentAttributeDescriptionHolder.Format)
            {
                case AttributeFormat.MultiText:
                    _CreateMultiTextControl(attributeProp, emptyTag, true);
                    break;
                case AttributeFormat.Text:
                    _CreateTextControl(attributeProp, emptyTag);
                    break;
                case AttributeFormat.Int16:
                    _CreateDecimalControl(typeof(short), short.MinValue, short.MaxValue, false, attributeProp, emptyTag);
                    break;
                case AttributeFormat.Int32:
                    _CreateDecimalControl(typeof(int), int.MinValue, int.MaxValue, false, attributeProp, emptyTag);
                    break;
                case AttributeFormat.Int64:
                    _CreateDecimalControl(typeof(long), long.MinValue, long.MaxValue, false, attributeProp, emptyTag);
                    break;
                case AttributeFormat.Double:
                    // The tag type decides the range that DecimalControl enforces, either float or
                    // decimal. In both cases the loaded value goes into the double Old/New pair.
                    if (_CurrentAttributeDescriptionHolder.Tag.Type == 4)
                    {
                        _CreateDecimalControl(typeof(float), float.MinValue, float.MaxValue, false, attributeProp, emptyTag);
                    }
                    else
                    {
                        // These bounds are decimal.MinValue and decimal.MaxValue, built from all
                        // bits set with the sign negative and then positive.
                        _CreateDecimalControl(typeof(decimal), new decimal(-1, -1, -1, true, 0), new decimal(-1, -1, -1, false, 0), false, attributeProp, emptyTag);
                    }

                    // The decimal-places setting is stored so that Activate can detect later
                    // changes. A value other than -1 is applied to the mask, and the text already
                    // shown is trimmed to that many places.
                    int decimalPlaces3 = -1;
                    if (_GetNumberOfDecimalPlaces(out decimalPlaces3))
                    {
                        _NumberOfDecimalPlaces = decimalPlaces3;
                        if (_NumberOfDecimalPlaces != -1)
                            _DecimalControl.MaskTextBoxControl.NumberOfDecimalPlaces = decimalPlaces3;
                        _ValidateDecimalField(_NumberOfDecimalPlaces);
                    }
                    break;
                case AttributeFormat.StringMultiLine:
                case AttributeFormat.String:
                    _CreateMultiTextControl(attributeProp, emptyTag, false);
                    break;
                case AttributeFormat.Boolean:
                    _CreateBooleanControl(attributeProp, emptyTag);
                    break;
                case AttributeFormat.Date:
                case AttributeFormat.DateUTC:
                    _CreateDateTimeControl(attributeProp, emptyTag, false);
                    break;
                case AttributeFormat.DateTime:
                case AttributeFormat.DateTimeUTC:
                    _CreateDateTimeControl(attributeProp, emptyTag, true);
                    break;
                case AttributeFormat.Time:
                case AttributeFormat.TimeUTC:
                    _CreateTimeControl(attributeProp, emptyTag);
                    break;
                case AttributeFormat.ObjectReference:
                    _CreateObjectReferenceControl(attributeProp, emptyTag);
                    break;
                case AttributeFormat.MultiDitionary:
                case AttributeFormat.ObjectReferences:
                    _CreateObjectReferencesControl(attributeProp, emptyTag);
                    break;
                case AttributeFormat.Currency:
                    // Currency uses the decimal range with isCurrency set. That selects the
                    // currency Old/New pair and the handler that checks the Currency range.
                    _CreateDecimalControl(typeof(decimal), new decimal(-1, -1, -1, true, 0), new decimal(-1, -1, -1, false, 0), true, attributeProp, emptyTag);

                    // The same decimal-places step as the Double case follows, because currency
                    // values are also shown with the configured number of places.
                    int decimalPlaces2 = -1;
                    if (_GetNumberOfDecimalPlaces(out decimalPlaces2))
                    {
                        _NumberOfDecimalPlaces = decimalPlaces2;
                        if (_NumberOfDecimalPlaces != -1)
                            _DecimalControl.MaskTextBoxControl.NumberOfDecimalPlaces = decimalPlaces2;
                        _ValidateDecimalField(_NumberOfDecimalPlaces);
                    }
                    break;
                default:
                    // Formats with no editor, including those not listed in this switch, show a
                    // message that no default can be set.
                    _CreateNotSupportDefaultFieldControl(Resource.NotSupportDefaultValueText);
                    break;
            }           
        }

        #region Обработка числовых полей
        /// <summary>
        /// -1 stands for a missing bound, so a configured bound of exactly -1 is treated as
        /// missing. The same bounds limit numeric values in _ValidateMinMaxField and text length in
        /// _ValidateMinMaxTextField.
        /// </summary>
        private void _GetMinMaxValueForNumericField(out double minimum, out double maximum)
        {
            minimum = -1;
            maximum = -1;

            if (ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.Max.Tag].Exists)
                maximum = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.Max.Tag].DoubleValue;

            if (ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.Min.Tag].Exists)
                minimum = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.Min.Tag].DoubleValue;
        }
        #endregion

        #region Обработка текстовых полей
        /// <summary>
        /// Builds the single-line Text editor. It can start in one of three states: no stored
        /// default, a link to a parent-document field, or a loaded string.
        /// </summary>
        private void _CreateTextControl(DS.ObjectProperty attributeProp, bool emptyTag)
        {
            _TextInput = false;
            _TextCheckFromParentClick = false;

            // The candidate parent fields are computed once and handed to the editor for its field
            // picker.
            Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> neededCategoriesAttributes = _GetNeededParentCategoriesAndAttributes(_CurrentAttributeDescriptionHolder);
            _TextControl = new TextControl(neededCategoriesAttributes, attributeProp.PropertyTag);
            Controls.Add(_TextControl);

            _TextControl.Dock = DockStyle.Fill;

            if (!emptyTag)
            {
                if (_IsFromParentDocument)
                {
                    // The chained assignment sets the checkbox and all three picker controls to
                    // true. No handler is attached yet, so this setup raises no dirty events.
                    _TextControl._FromTheParentDocumentCheckBox.Checked = _TextControl._FieldTextBox.Enabled = _TextControl._FieldPanel.Enabled = _TextControl._ClearButton.Enabled = true;
                    _ParentFieldTag = attributeProp.PropertyTag;
                }
                else
                {
                    // A tag type of 0x102 means the value is read as a byte array and decoded as
                    // UTF-8. Any other type is converted to a string by PropertyValueHelper.
                    if (attributeProp.PropertyTag.Type == 0x102)
                        _OldStringValue = Encoding.UTF8.GetString(attributeProp.Value.GetbinVal());
                    else
                        _OldStringValue = (string)PropertyValueHelper.ToObject(attributeProp.Value);

                    // Setting New equal to Old keeps the form clean, and putting the caret after
                    // the last character lets typing continue at the end.
                    _TextControl.TextAttribute.Text = _NewStringValue = _OldStringValue;
                    _TextControl.TextAttribute.SelectionStart = _OldStringValue.Length;

                    _TextControl._FieldTextBox.Enabled = _TextControl._FieldPanel.Enabled = _TextControl._ClearButton.Enabled = false;
                }
            }
            else
            {
                _TextControl._FieldTextBox.Enabled = _TextControl._FieldPanel.Enabled = _TextControl._ClearButton.Enabled = false;
            }

            // The handlers are attached only after the initial values are in place. That is why
            // the setup above does not mark the form dirty or uncheck From-parent.
            _TextControl.TextAttribute.TextChanged += new EventHandler(TextAttribute_TextChanged);
            _TextControl._FromTheParentDocumentCheckBox.CheckedChanged += new EventHandler(TextFromTheParentDocument_CheckedChanged);
            _TextControl._FieldTextBox.TextChanged += new EventHandler(_FieldTextBox_TextChanged);
        }

        /// <summary>
        /// Recomputes _Dirty from scratch on each change with a culture-sensitive string.Compare,
        /// so typing back the loaded text clears it again. The length check then updates the error
        /// icon.
        /// </summary>
        private void TextAttribute_TextChanged(object sender, EventArgs e)
        {
            _NewStringValue = _TextControl.TextAttribute.Text;

            _Dirty = false;

            if (string.Compare(_NewStringValue, _OldStringValue) != 0)
                _Dirty = true;

            _ValidateMinMaxTextField(_TextControl.TextAttribute, -20);

            // When the text was cleared by the From-parent handler, only the flag is consumed and
            // From-parent stays checked. Otherwise the user typed, so From-parent is unchecked
            // while _TextInput is set, which stops the checkbox handler from clearing the typed
            // text.
            if (_TextCheckFromParentClick)
            {
                _TextCheckFromParentClick = false;
            }
            else
            {
                _TextInput = true;
                _TextControl._FromTheParentDocumentCheckBox.Checked = false;
                _TextControl._FieldTextBox.Text = string.Empty;
                _TextControl._FieldTextBox.Enabled = _TextControl._FieldPanel.Enabled = _TextControl._ClearButton.Enabled = false;
                _ErrorProvider.SetError(_TextControl._FieldTextBox, string.Empty);
                _TextInput = false;
            }

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// _DirtyParent compares the checkbox with the loaded from-parent state. Checking or
        /// unchecking both clear typed text unless the change came from typing, and
        /// _TextCheckFromParentClick keeps the resulting TextChanged from unchecking the box again.
        /// </summary>
        private void TextFromTheParentDocument_CheckedChanged(object sender, EventArgs e)
        {
            _NewStringFromParent = _TextControl._FromTheParentDocumentCheckBox.Checked;

            _DirtyParent = false;
            if (!_NewStringFromParent.Equals(_IsFromParentDocument))
                _DirtyParent = true;

            if (!string.IsNullOrEmpty(_TextControl.TextAttribute.Text)
                && !_TextInput)
            {
                _TextCheckFromParentClick = true;
                _TextControl.TextAttribute.Text = string.Empty;
            }

            _ErrorProvider.SetError(_TextControl._FieldTextBox, string.Empty);
            // When checked, the picker is enabled and receives the remembered parent tag. When
            // unchecked, the chosen field text is cleared, which runs _FieldTextBox_TextChanged
            // and marks the parent link dirty.
            if (_TextControl._FromTheParentDocumentCheckBox.Checked)
            {
                _TextControl._FieldPanel.Enabled = _TextControl._FieldTextBox.Enabled = _TextControl._ClearButton.Enabled = true;
                _TextControl.ParentFieldTag = _ParentFieldTag;
            }
            else
            {
                _TextControl._FieldTextBox.Text = string.Empty;
                _TextControl._FieldPanel.Enabled = _TextControl._FieldTextBox.Enabled = _TextControl._ClearButton.Enabled = false;
            }

            RaiseDirtyChanged(new EventArgs());
        }

        #endregion

        #region Обработка многострочных полей
        /// <summary>
        /// Works like _CreateTextControl. isBinaryText chooses UTF-8 decoding of bytes over
        /// conversion by PropertyValueHelper, and the loaded text is unescaped before it is shown.
        /// </summary>
        private void _CreateMultiTextControl(DS.ObjectProperty attributeProp, bool emptyTag, bool isBinaryText)
        {
            _MultiTextCheckFromParentClick = false;
            _MultiTextInput = false;

            Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> neededCategoriesAttributes = _GetNeededParentCategoriesAndAttributes(_CurrentAttributeDescriptionHolder);
            _MultiTextControl = new MultiTextControl(neededCategoriesAttributes, attributeProp.PropertyTag);
            Controls.Add(_MultiTextControl);

            _MultiTextControl.Dock = DockStyle.Fill;

            if (!emptyTag)
            {
                if (_IsFromParentDocument)
                {
                    _MultiTextControl._FromTheParentDocumentCheckBox.Checked = _MultiTextControl._FieldTextBox.Enabled = _MultiTextControl._FieldPanel.Enabled = _MultiTextControl._ClearButton.Enabled = true;
                    _ParentFieldTag = attributeProp.PropertyTag;
                }
                else
                {
                    string text = string.Empty;

                    if(isBinaryText)
                        text = Encoding.UTF8.GetString(attributeProp.Value.GetbinVal());
                    else
                        text = (string)PropertyValueHelper.ToObject(attributeProp.Value);

                    // Unescapes in this order: the literal sequence \r\n becomes
                    // Environment.NewLine, \" becomes a quote, and \\ becomes one backslash. For
                    // example, a stored C:\\dir is shown as C:\dir.
                    _OldStringValue = text.Replace("\\r\\n", Environment.NewLine);
                    _OldStringValue = _OldStringValue.Replace("\\\"", "\"");
                    _OldStringValue = _OldStringValue.Replace("\\\\", "\\");
                    _MultiTextControl.MultiTextAttribute.Text = _NewStringValue = _OldStringValue;
                    _MultiTextControl.MultiTextAttribute.SelectionStart = _OldStringValue.Length;

                    _MultiTextControl._FieldTextBox.Enabled = _MultiTextControl._FieldPanel.Enabled = _MultiTextControl._ClearButton.Enabled = false;
                }
            }
            else
            {
                _MultiTextControl._FieldTextBox.Enabled = _MultiTextControl._FieldPanel.Enabled = _MultiTextControl._ClearButton.Enabled = false;
            }

            // These handlers mirror the Text editor's handlers. They are attached after setup so
            // that loading raises no events.
            _MultiTextControl.MultiTextAttribute.TextChanged += new EventHandler(MultiTextAttribute_TextChanged);
            _MultiTextControl._FromTheParentDocumentCheckBox.CheckedChanged += new EventHandler(MultiTextFromTheParentDocument_CheckedChanged);
            _MultiTextControl._FieldTextBox.TextChanged += new EventHandler(_FieldTextBox_TextChanged);
        }

        /// <summary>
        /// Works like the Text checkbox handler, using the multi-line flags, so checking or
        /// unchecking clears text unless the text was just typed.
        /// </summary>
        private void MultiTextFromTheParentDocument_CheckedChanged(object sender, EventArgs e)
        {
            _NewMultiStringFromParent = _MultiTextControl._FromTheParentDocumentCheckBox.Checked;

            _DirtyParent = false;
            if (!_NewMultiStringFromParent.Equals(_IsFromParentDocument))
                _DirtyParent = true;

            if (!string.IsNullOrEmpty(_MultiTextControl.MultiTextAttribute.Text)
                && !_MultiTextInput)
            {
                _MultiTextCheckFromParentClick = true;
                _MultiTextControl.MultiTextAttribute.Text = string.Empty;
            }

            _ErrorProvider.SetError(_MultiTextControl._FieldTextBox, string.Empty);

            if (_MultiTextControl._FromTheParentDocumentCheckBox.Checked)
            {
                _MultiTextControl._FieldPanel.Enabled = _MultiTextControl._FieldTextBox.Enabled = _MultiTextControl._ClearButton.Enabled = true;
                _MultiTextControl.ParentFieldTag = _ParentFieldTag;
            }
            else
            {
                _MultiTextControl._FieldTextBox.Text = string.Empty;
                _MultiTextControl._FieldPanel.Enabled = _MultiTextControl._FieldTextBox.Enabled = _MultiTextControl._ClearButton.Enabled = false;
            }

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// Works like the Text handler, except that the length error icon uses a padding of -40
        /// instead of -20.
        /// </summary>
        private void MultiTextAttribute_TextChanged(object sender, EventArgs e)
        {
            _NewStringValue = _MultiTextControl.MultiTextAttribute.Text;

            _Dirty = false;

            if (string.Compare(_NewStringValue, _OldStringValue) != 0)
                _Dirty = true;

            _ValidateMinMaxTextField(_MultiTextControl.MultiTextAttribute, -40);

            if (_MultiTextCheckFromParentClick)
            {
                _MultiTextCheckFromParentClick = false;
            }
            else
            {
                _MultiTextInput = true;
                _MultiTextControl._FromTheParentDocumentCheckBox.Checked = false;
                _MultiTextControl._FieldTextBox.Text = string.Empty;
                _MultiTextControl._FieldTextBox.Enabled = _MultiTextControl._FieldPanel.Enabled = _MultiTextControl._ClearButton.Enabled = false;
                _ErrorProvider.SetError(_MultiTextControl._FieldTextBox, string.Empty);
                _MultiTextInput = false;
            }

            RaiseDirtyChanged(new EventArgs());
        }
        #endregion

        #region Обработка десятичных полей
        /// <summary>
        /// Builds the numeric editor for Int16, Int32, Int64, Double and Currency. The type and
        /// isCurrency choose which Old/New pair is loaded and which TextChanged handler is
        /// attached.
        /// </summary>
        private void _CreateDecimalControl(Type type, object minValue, object maxValue, bool isCurrency, DS.ObjectProperty attributeProp, bool emptyTag)
        {
            _DecimalCheckFromParentClick = false;
            _DecimalInput = false;

            Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> neededCategoriesAttributes = _GetNeededParentCategoriesAndAttributes(_CurrentAttributeDescriptionHolder);
            _DecimalControl = new DecimalControl(type, maxValue, minValue, neededCategoriesAttributes, attributeProp.PropertyTag);
            Controls.Add(_DecimalControl);

            _DecimalControl.Dock = DockStyle.Fill;
            // Here the from-parent state is tested before the empty tag. With From-parent on, the
            // picker is enabled only for a non-empty tag, and no number is loaded either way.
            if (_IsFromParentDocument)
            {
                if (!emptyTag)
                {
                    _DecimalControl._FromTheParentDocumentCheckBox.Checked = _DecimalControl._FieldTextBox.Enabled = _DecimalControl._FieldPanel.Enabled = _DecimalControl._ClearButton.Enabled = true;
                    _ParentFieldTag = attributeProp.PropertyTag;
                }
                else
                {
                    _DecimalControl._FieldTextBox.Enabled = _DecimalControl._FieldPanel.Enabled = _DecimalControl._ClearButton.Enabled = false;
                }
            }
            else
            {
                _DecimalControl._FieldTextBox.Enabled = _DecimalControl._FieldPanel.Enabled = _DecimalControl._ClearButton.Enabled = false;

                // isCurrency is tested before the type, because Currency also passes
                // typeof(decimal). Without that order, Currency would use the double pair.
                if (isCurrency)
                {
                    if (!emptyTag)
                    {
                        // Currency sets both the old and the new value.
                        _OldCurrencyValue = (decimal)PropertyValueHelper.ToObject(attributeProp.Value);
                        _NewCurrencyValue = _OldCurrencyValue;

                        _SetDecimalValueInControl(_OldCurrencyValue);
                    }
                }
                else if (type == typeof(short))
                {
                    if (!emptyTag)
                    {
                        _OldInt16Value = Convert.ToInt16(PropertyValueHelper.ToObject(attributeProp.Value));
                        _NewInt16Value = _OldInt16Value;

                        _SetDecimalValueInControl(_OldInt16Value);
                    }
                }
                else if (type == typeof(int))
                {
                    if (!emptyTag)
                    {
                        _OldInt32Value = Convert.ToInt32(PropertyValueHelper.ToObject(attributeProp.Value));
                        _NewInt32Value = _OldInt32Value;

                        _SetDecimalValueInControl(_OldInt32Value);
                    }
                }
                else if (type == typeof(long))
                {
                    if (!emptyTag)
                    {
                        _OldInt64Value = Convert.ToInt64(PropertyValueHelper.ToObject(attributeProp.Value));
                        _NewInt64Value = _OldInt64Value;

                        _SetDecimalValueInControl(_OldInt64Value);
                    }
                }
                else if (type == typeof(float)
                    || type == typeof(decimal))
                {
                    if (!emptyTag)
                    {
                        // Both float and decimal editors fill the double pair. The value goes into
                        // the mask as a double.
                        _NewDoubleValue = _OldDoubleValue = (double)PropertyValueHelper.ToObject(attributeProp.Value);

                        _SetDecimalValueInControl(_OldDoubleValue);
                    }
                }
            }

            // Exactly one TextChanged handler is attached, chosen in the same order as the value
            // loading above.
            if (isCurrency)
            {
                _DecimalControl.MaskTextBoxControl.Control.TextChanged += new EventHandler(MaskTextBoxCurrencyControl_TextChanged);
            }
            else if (type == typeof(short))
            {
                _DecimalControl.MaskTextBoxControl.Control.TextChanged += new EventHandler(MaskTextBoxInt16Control_TextChanged);
            }
            else if (type == typeof(int))
            {
                _DecimalControl.MaskTextBoxControl.Control.TextChanged += new EventHandler(MaskTextBoxInt32Control_TextChanged);
            }
            else if (type == typeof(long))
            {
                _DecimalControl.MaskTextBoxControl.Control.TextChanged += new EventHandler(MaskTextBoxInt64Control_TextChanged);
            }
            else if (type == typeof(float)
                    || type == typeof(decimal))
            {
                _DecimalControl.MaskTextBoxControl.Control.TextChanged += new EventHandler(MaskTextBoxDoubleControl_TextChanged);
            }

            _DecimalControl._FromTheParentDocumentCheckBox.CheckedChanged += new EventHandler(DecimalFromTheParentDocument_CheckedChanged);
            _DecimalControl._FieldTextBox.TextChanged += new EventHandler(_FieldTextBox_TextChanged);
        }

        /// <summary>
        /// Works like the Text checkbox handler. _DecimalCheckFromParentClick keeps the resulting
        /// mask TextChanged, through _ValidateControlsForDecimalControl, from unchecking the box
        /// again.
        /// </summary>
        private void DecimalFromTheParentDocument_CheckedChanged(object sender, EventArgs e)
        {
            _NewDecimalFromParent = _DecimalControl._FromTheParentDocumentCheckBox.Checked;

            _DirtyParent = false;
            if (!_NewDecimalFromParent.Equals(_IsFromParentDocument))
                _DirtyParent = true;

            if (!string.IsNullOrEmpty(_DecimalControl.MaskTextBoxControl.Control.Text)
                && !_DecimalInput)
            {
                _DecimalCheckFromParentClick = true;
                _DecimalControl.MaskTextBoxControl.Control.Text = string.Empty;
            }

            _ErrorProvider.SetError(_DecimalControl._FieldTextBox, string.Empty);
            if (_DecimalControl._FromTheParentDocumentCheckBox.Checked)
            {
                _DecimalControl._FieldPanel.Enabled = _DecimalControl._FieldTextBox.Enabled = _DecimalControl._ClearButton.Enabled = true;
                _DecimalControl.ParentFieldTag = _ParentFieldTag;
            }
            else
            {
                _DecimalControl._FieldTextBox.Text = string.Empty;
                _DecimalControl._FieldPanel.Enabled = _DecimalControl._FieldTextBox.Enabled = _DecimalControl._ClearButton.Enabled = false;
            }

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// This is the shared tail of the numeric handlers, reached only after the text has parsed.
        /// A change made by the checkbox consumes the flag, and a typed change unchecks From-parent
        /// while _DecimalInput guards against re-clearing.
        /// </summary>
        private void _ValidateControlsForDecimalControl()
        {
            if (_DecimalCheckFromParentClick)
            {
                _DecimalCheckFromParentClick = false;
            }
            else
            {
                _DecimalInput = true;
                _DecimalControl._FromTheParentDocumentCheckBox.Checked = false;
                _DecimalControl._FieldTextBox.Text = string.Empty;
                _DecimalControl._FieldPanel.Enabled = _DecimalControl._FieldTextBox.Enabled = _DecimalControl._ClearButton.Enabled = false;
                _ErrorProvider.SetError(_DecimalControl._FieldTextBox, string.Empty);
                _DecimalInput = false;
            }

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// Three steps run in order. A value outside the OLE Automation Currency range is rejected
        /// first, then an empty box is handled as "no value", and then the text is parsed and
        /// compared with Old.
        /// </summary>
        private void MaskTextBoxCurrencyControl_TextChanged(object sender, EventArgs e)
        {
            string text = _DecimalControl.MaskTextBoxControl.Control.Text;

            decimal parsedValue;
            // The text is parsed with the invariant culture. decimal.ToOACurrency throws
            // OverflowException when the value times 10000 does not fit a long, about ±922
            // trillion, and the catch then removes the last character.
            if (decimal.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out parsedValue))
            {
                try
                {
                    decimal.ToOACurrency(parsedValue);
                }
                catch
                {
                    // Setting Text re-enters this handler with the shorter text, and this call
                    // returns at once, so it does not go on to process the rejected value.
                    _DecimalControl.MaskTextBoxControl.Control.Text = text.Substring(0, text.Length - 1);
                    return;
                }
            }

            // _ValidateMinMaxField sets only the error icon here, and its result is not used.
            // CanSave calls it again and blocks the save.
            _Dirty = false;

            _ValidateMinMaxField();

            // An empty box with no loaded value stays clean. An empty box with a loaded value is
            // dirty, and New returns to the marker, so SaveCompleted writes null.
            if (_DecimalControl.MaskTextBoxControl.IsEmpty && _OldCurrencyValue == new decimal(-1, -1, -1, true, 0))
            {
                _Dirty = false;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            if (_DecimalControl.MaskTextBoxControl.IsEmpty && _OldCurrencyValue != new decimal(-1, -1, -1, true, 0))
            {
                _Dirty = true;
                _NewCurrencyValue = new decimal(-1, -1, -1, true, 0);
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            string txt = _DecimalControl.MaskTextBoxControl.Control.Text;

            // decimal.TryParse here uses the current culture, unlike the invariant-culture range
            // check above. An unfinished entry such as a lone minus sign keeps the previous value.
            decimal typedValue;
            if (!decimal.TryParse(txt, out typedValue))
            {
                RaiseDirtyChanged(new EventArgs());
                return;
            }
            // When New differs from Old, the form is dirty. DirtyChanged is raised inside
            // _ValidateControlsForDecimalControl and again after it.
            _NewCurrencyValue = typedValue;

            if (!_NewCurrencyValue.Equals(_OldCurrencyValue))
                _Dirty = true;

            _ValidateControlsForDecimalControl();

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// Follows the same steps as the currency handler, with short.MinValue as the "no value"
        /// marker and no range pre-check. short.TryParse fails for entries outside -32768..32767,
        /// and such entries keep the previous New value.
        /// </summary>
        private void MaskTextBoxInt16Control_TextChanged(object sender, EventArgs e)
        {
            _Dirty = false;

            _ValidateMinMaxField();

            if (_DecimalControl.MaskTextBoxControl.IsEmpty && _OldInt16Value == short.MinValue)
            {
                _Dirty = false;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            if (_DecimalControl.MaskTextBoxControl.IsEmpty && _OldInt16Value != short.MinValue)
            {
                _Dirty = true;
                _NewInt16Value = short.MinValue;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            string txt = _DecimalControl.MaskTextBoxControl.Control.Text;

            // An unfinished entry such as a lone minus sign keeps the previous value.
            short typedInt16;
            if (!short.TryParse(txt, out typedInt16))
            {
                RaiseDirtyChanged(new EventArgs());
                return;
            }
            _NewInt16Value = typedInt16;

            if (!_NewInt16Value.Equals(_OldInt16Value))
                _Dirty = true;

            _ValidateControlsForDecimalControl();

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// Follows the same pattern as the Int16 handler, with int.MinValue as the marker and
        /// int.TryParse.
        /// </summary>
        private void MaskTextBoxInt32Control_TextChanged(object sender, EventArgs e)
        {
            _Dirty = false;

            _ValidateMinMaxField();

            // Если объект не создан.
            if (_DecimalControl.MaskTextBoxControl.IsEmpty && _OldInt32Value == int.MinValue)
            {
                _Dirty = false;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            // Если свойство не существует.
            if (_DecimalControl.MaskTextBoxControl.IsEmpty && _OldInt32Value != int.MinValue)
            {
                _Dirty = true;
                _NewInt32Value = int.MinValue;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            string txt = _DecimalControl.MaskTextBoxControl.Control.Text;

            int typedInt32;
            if (!int.TryParse(txt, out typedInt32))
            {
                RaiseDirtyChanged(new EventArgs());
                return;
            }
            _NewInt32Value = typedInt32;

            if (!_NewInt32Value.Equals(_OldInt32Value))
                _Dirty = true;

            _ValidateControlsForDecimalControl();

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// Follows the same pattern as the Int16 handler, with long.MinValue as the marker and
        /// long.TryParse.
        /// </summary>
        private void MaskTextBoxInt64Control_TextChanged(object sender, EventArgs e)
        {
            _Dirty = false;

            _ValidateMinMaxField();

            // Если объект не создан.
            if (_DecimalControl.MaskTextBoxControl.IsEmpty && _OldInt64Value == long.MinValue)
            {
                _Dirty = false;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            // Если свойство не существует.
            if (_DecimalControl.MaskTextBoxControl.IsEmpty && _OldInt64Value != long.MinValue)
            {
                _Dirty = true;
                _NewInt64Value = long.MinValue;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            string txt = _DecimalControl.MaskTextBoxControl.Control.Text;

            long typedInt64;
            if (!long.TryParse(txt, out typedInt64))
            {
                RaiseDirtyChanged(new EventArgs());
                return;
            }
            _NewInt64Value = typedInt64;

            if (!_NewInt64Value.Equals(_OldInt64Value))
                _Dirty = true;

            _ValidateControlsForDecimalControl();

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// Follows the same pattern, with double.MinValue as the marker. It serves Double fields
        /// built with either the float or the decimal range.
        /// </summary>
        private void MaskTextBoxDoubleControl_TextChanged(object sender, EventArgs e)
        {
            _Dirty = false;

            _ValidateMinMaxField();

            // Если объект не создан.
            if (_DecimalControl.MaskTextBoxControl.IsEmpty && _OldDoubleValue == double.MinValue)
            {
                _Dirty = false;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            // Если свойство не существует.
            if (_DecimalControl.MaskTextBoxControl.IsEmpty && _OldDoubleValue != double.MinValue)
            {
                _Dirty = true;
                _NewDoubleValue = double.MinValue;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            string txt = _DecimalControl.MaskTextBoxControl.Control.Text;

            // Uses the current culture, which matches the separator test in _ValidateDecimalField.
            // An unfinished entry such as a lone minus sign keeps the previous value.
            double typedDouble;
            if (!double.TryParse(txt, out typedDouble))
            {
                RaiseDirtyChanged(new EventArgs());
                return;
            }
            _NewDoubleValue = typedDouble;

            if (!_NewDoubleValue.Equals(_OldDoubleValue))
                _Dirty = true;

            _ValidateControlsForDecimalControl();

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// Reformats the text to at most numberDecimalDigits places, and only when it contains the
        /// culture's currency decimal separator. With 2 places the format is {0:0.##}, so in a
        /// culture with '.' the text 3.14159 becomes 3.14 and 2.50 becomes 2.5. With 0 places it is
        /// {0:0}. Setting Text fires the mask's TextChanged handler.
        /// </summary>
        private void _ValidateDecimalField(int numberDecimalDigits)
        {
            if (numberDecimalDigits == -1)
                return;

            string value = _DecimalControl.MaskTextBoxControl.Control.Text;

            // Empty text and a lone minus sign are left alone, so an entry the user has only
            // started is not replaced.
            if (string.IsNullOrEmpty(value)
                || (value.Length == 1
                && value == "-"))
                return;

            if (value.Contains(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator))
            {
                string format;

                if (numberDecimalDigits == 0)
                    format = "{0:0}";
                else
                {
                    format = "{0:0.";

                    for (int i = 0; i < numberDecimalDigits; i++)
                        format += "#";
                    format += "}";
                }

                double valueDouble;
                // Text that does not parse as a double is written back unchanged.
                if (double.TryParse(value, out valueDouble))
                    value = string.Format(format, valueDouble);


                _DecimalControl.MaskTextBoxControl.Control.Text = value;
            }
        }

        /// <summary>
        /// Returns true and the configured count when the field has a decimal-places property.
        /// Otherwise it returns false and -1.
        /// </summary>
        private bool _GetNumberOfDecimalPlaces(out int numberOfDecimalPlaces)
        {
            numberOfDecimalPlaces = -1;

            if (ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.NumberOfDecimalPlaces.Tag].Exists)
            {
                numberOfDecimalPlaces = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.NumberOfDecimalPlaces.Tag].IntValue;
                return true;
            }

            return false;
        }

        private void _SetDecimalValueInControl(object value)
        {
            _DecimalControl.MaskTextBoxControl.Value = value;
        }

        /// <summary>
        /// Возвращает категории документов, содержащие родительскую категорию,
        /// и их поля, подходящие для получения значения поля.
        /// </summary>
        private Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> _GetNeededParentCategoriesAndAttributes(IAttributeDescriptionHolder neededAttribute)
        {
            // A dictionary is returned in every case, and it is empty when the parent category,
            // matching categories, document categories or suitable attributes are missing. It is
            // filled only for categories that have at least one suitable attribute.
            Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> result = new Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]>();

            ISessionHolder sessionHolder = (ISessionHolder)ObjectHolder;

            // Only one id is requested, and a null first entry means the parent category is
            // unknown.
            ICategoryDescriptionHolder parentCategoryDescriptionHolder = sessionHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { ObjectHolder.Parent.Id })[0];
            if (parentCategoryDescriptionHolder == null)
                return result;

            // The restriction matches categories whose attributes container holds an entry with
            // ContainedCategory equal to the parent category's id. The numeric codes 4 and 9 are
            // passed to the restriction types as they are.
            PropertyRestrictionHelper containedCategoryRestriction = new PropertyRestrictionHelper(PropertyTags.ContainedCategory, parentCategoryDescriptionHolder.Id, 4);
            TableRestrictionHelper attributesRestriction = new TableRestrictionHelper(4, new IRestrictionHelper[] { containedCategoryRestriction });

            DS.SubRestriction subRestriction = new DS.SubRestriction();
            subRestriction.PropertyTagSubObject = PropertyTags.AttributesContainer;
            subRestriction.Restriction = (DS.TableRestriction)attributesRestriction;

            DS.TableRestriction restriction = new DS.TableRestriction();
            restriction.RestrictionType = 9;
            restriction.Restriction = new object[] { subRestriction };

            // The search looks under the categories storage through its categories container. The
            // two boolean arguments are passed unchanged to GetChildren.
            DS.OID[] categories = sessionHolder.Session.ObjectDataManager.GetChildren(
                new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID },
                new TPropertyTag[] { PropertyTags.CategoriesContainer },
                restriction,
                true,
                true);

            if (categories == null
                || categories.Length == 0)
                return result;

            // Отбираются только категории документов.
            List<DS.OID> documentCategories = new List<DS.OID>();
            // A category is kept only if it is, or inherits from, the Document category.
            for (int i = 0; i < categories.Length; i++)
            {
                if (sessionHolder.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(categories[i], Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID))
                    documentCategories.Add(categories[i]);
            }

            if (documentCategories.Count == 0)
                return result;

            ICategoryDescriptionHolder[] categoryDescriptionHolders = sessionHolder.Session.CategoriesManager.GetCategories(documentCategories.ToArray());
            if (categoryDescriptionHolders == null
                || categoryDescriptionHolders.Length == 0)
                return result;

            foreach (ICategoryDescriptionHolder categoryDescriptionHolder in categoryDescriptionHolders)
            {
                if (categoryDescriptionHolder.Attributes == null
                    || categoryDescriptionHolder.Attributes.Length == 0)
                    continue;

                List<IAttributeDescriptionHolder> attributes = new List<IAttributeDescriptionHolder>();

                foreach (IAttributeDescriptionHolder attribute in categoryDescriptionHolder.Attributes)
                {
                    bool isSuitable;
                    // When the needed attribute's tag type is 64, any attribute with that tag type
                    // qualifies. Otherwise the formats must be equal, so a Currency field is
                    // offered only Currency fields.
                    if (neededAttribute.Tag.Type == 64)
                        isSuitable = attribute.Tag.Type == 64;
                    else
                        isSuitable = attribute.Format == neededAttribute.Format;

                    if (!isSuitable)
                        continue;

                    // Скрытые поля не предлагаются.
                    AttributeDescription2[] descriptions = sessionHolder.Session.CategoriesManager.GetAttributesDescription2(new IAttributeDescriptionHolder[] { attribute });
                    // An attribute is offered unless its extended description exists and is marked
                    // Hidden. A missing description therefore counts as visible.
                    if (descriptions == null
                        || descriptions.Length == 0
                        || !descriptions[0].Hidden)
                        attributes.Add(attribute);
                }

                if (attributes.Count > 0)
                    result[categoryDescriptionHolder] = attributes.ToArray();
            }

            return result;
        }
        #endregion

        #region Обработка полей "Да/Нет"
        /// <summary>
        /// The Boolean editor needs no re-entrancy flags. Its value handler acts only when the box
        /// becomes checked, and the checkbox handler sets the value to false, which that value
        /// handler ignores.
        /// </summary>
        private void _CreateBooleanControl(DS.ObjectProperty attributeProp, bool emptyTag)
        {
            Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> neededCategoriesAttributes = _GetNeededParentCategoriesAndAttributes(_CurrentAttributeDescriptionHolder);
            _BoolControl = new BoolControl(neededCategoriesAttributes, attributeProp.PropertyTag);
            Controls.Add(_BoolControl);

            _BoolControl.Dock = DockStyle.Fill;
            if (!emptyTag)
            {
                if (_IsFromParentDocument)
                {
                    _BoolControl._FromTheParentDocumentCheckBox.Checked = _BoolControl._FieldTextBox.Enabled = _BoolControl._FieldPanel.Enabled = _BoolControl._ClearButton.Enabled = true;
                    _ParentFieldTag = attributeProp.PropertyTag;
                }
                else
                {
                    // An unboxing cast is used, so the helper must return a boxed bool here. New
                    // is set to the same value so the form opens clean.
                    _OldBoolValue = (bool)PropertyValueHelper.ToObject(attributeProp.Value);

                    _BoolControl.BoolAttribute.Checked = _NewBoolValue = _OldBoolValue;
                    _BoolControl._FieldTextBox.Enabled = _BoolControl._FieldPanel.Enabled = _BoolControl._ClearButton.Enabled = false;
                }
            }
            else
            {
                _BoolControl._FieldTextBox.Enabled = _BoolControl._FieldPanel.Enabled = _BoolControl._ClearButton.Enabled = false;
            }

            _BoolControl.BoolAttribute.CheckedChanged += new EventHandler(BoolAttribute_CheckedChanged);
            _BoolControl._FromTheParentDocumentCheckBox.CheckedChanged += new EventHandler(BoolFromTheParentDocument_CheckedChanged);
            _BoolControl._FieldTextBox.TextChanged += new EventHandler(_FieldTextBox_TextChanged);
        }

        /// <summary>
        /// Only checking the value box clears From-parent and the chosen field. Unchecking it,
        /// which also happens when From-parent is checked, leaves the parent link alone.
        /// </summary>
        private void BoolAttribute_CheckedChanged(object sender, EventArgs e)
        {
            _NewBoolValue = _BoolControl.BoolAttribute.Checked;

            _Dirty = false;

            if (!_NewBoolValue.Equals(_OldBoolValue))
                _Dirty = true;

            if (_BoolControl.BoolAttribute.Checked)
            {
                _BoolControl._FromTheParentDocumentCheckBox.Checked = false;
                _BoolControl._FieldTextBox.Text = string.Empty;
                _BoolControl._FieldPanel.Enabled = _BoolControl._FieldTextBox.Enabled = _BoolControl._ClearButton.Enabled = false;
                _ErrorProvider.SetError(_BoolControl._FieldTextBox, string.Empty);
            }

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// Checking From-parent sets the value to false. That runs BoolAttribute_CheckedChanged
        /// with false, which changes _Dirty but does not touch the checkbox.
        /// </summary>
        private void BoolFromTheParentDocument_CheckedChanged(object sender, EventArgs e)
        {
            _NewBoolFromParent = _BoolControl._FromTheParentDocumentCheckBox.Checked;

            _DirtyParent = false;
            if (!_NewBoolFromParent.Equals(_IsFromParentDocument))
                _DirtyParent = true;

            _ErrorProvider.SetError(_BoolControl._FieldTextBox, string.Empty);

            if (_BoolControl._FromTheParentDocumentCheckBox.Checked)
            {
                _BoolControl.BoolAttribute.Checked = false;
                _BoolControl._FieldPanel.Enabled = _BoolControl._FieldTextBox.Enabled = _BoolControl._ClearButton.Enabled = true;
                _BoolControl.ParentFieldTag = _ParentFieldTag;
            }
            else
            {
                _BoolControl._FieldTextBox.Text = string.Empty;
                _BoolControl._FieldPanel.Enabled = _BoolControl._FieldTextBox.Enabled = _BoolControl._ClearButton.Enabled = false;
            }

            RaiseDirtyChanged(new EventArgs());
        }
        #endregion

        #region Обработка общих полей
        /// <summary>
        /// Every editor shares this handler, and the sender's Tag is expected to hold the chosen
        /// TPropertyTag. Empty text, a different tag or a Tag that is not a TPropertyTag (the cast
        /// throws and is caught) marks the parent link dirty and sets _ChangedParentValue for
        /// SaveCompleted.
        /// </summary>
        private void _FieldTextBox_TextChanged(object sender, EventArgs e)
        {
            _ChangedParentValue = false;

            TextBox textBox = sender as TextBox;

            if (textBox == null)
                return;

            // This overwrites the _DirtyParent value that a checkbox handler has just set.
            // Re-selecting the loaded tag therefore leaves the parent link clean.
            _DirtyParent = false;

            _ErrorProvider.SetError(textBox, string.Empty);

            if (string.IsNullOrEmpty(textBox.Text))
            {
                _DirtyParent = true;
            }
            else
            {
                try
                {
                    if (!((TPropertyTag)textBox.Tag).IsEquals(_ParentFieldTag))
                        _DirtyParent = true;
                }
                catch
                {
                    _DirtyParent = true;
                }
            }

            if (_DirtyParent)
            {
                _ChangedParentValue = true;
            }

            RaiseDirtyChanged(new EventArgs());
        }
        #endregion

        #region Обработка часовых полей
        /// <summary>
        /// Builds the time editor. A stored value is read as a Windows file time through
        /// DateTime.FromFileTime, which gives local time.
        /// </summary>
        private void _CreateTimeControl(DS.ObjectProperty attributeProp, bool emptyTag)
        {
            _TimeClick = false;

            Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> neededCategoriesAttributes = _GetNeededParentCategoriesAndAttributes(_CurrentAttributeDescriptionHolder);
            _TimeControl = new TimeControl(neededCategoriesAttributes, attributeProp.PropertyTag);
            Controls.Add(_TimeControl);
            _TimeControl.Dock = DockStyle.Fill;

            if (!emptyTag)
            {
                if (_IsFromParentDocument)
                {
                    // In the from-parent state the time picker is disabled and neither radio
                    // button is set. The loaded tag is remembered for the field picker.
                    _TimeControl._FromTheParentDocumentCheckBox.Checked = _TimeControl._FieldTextBox.Enabled = _TimeControl._FieldPanel.Enabled = _TimeControl._ClearButton.Enabled = true;
                    _TimeControl.TimeAttribute.Enabled = false;
                    _ParentFieldTag = attributeProp.PropertyTag;
                }
                else
                {
                    _TimeControl._FromTheParentDocumentCheckBox.Checked = _TimeControl._FieldTextBox.Enabled = _TimeControl._FieldPanel.Enabled = _TimeControl._ClearButton.Enabled = false;

                    _TimeControl.TimeRadioButton.Checked = true;
                    _TimeControl.TimeAttribute.Enabled = true;

                    _OldDateValue = DateTime.FromFileTime((long)PropertyValueHelper.ToObject(attributeProp.Value));
                    _TimeControl.TimeAttribute.Value = _NewDateValue = _OldDateValue;
                }
            }
            else
            {
                // _NotSetValueOld is set before the handlers are attached. Leaving "Not set"
                // selected then compares equal in _SetDirtyStateForTimeControl.
                _NotSetValueOld = true;
                _TimeControl.NotSetValueRadioButton.Checked = true;
                // The picker's enabled state follows the Time radio button, which is not checked
                // in this branch.
                _TimeControl.TimeAttribute.Enabled = _TimeControl.TimeRadioButton.Checked;
                _TimeControl._FromTheParentDocumentCheckBox.Checked = _TimeControl._FieldTextBox.Enabled = _TimeControl._FieldPanel.Enabled = _TimeControl._ClearButton.Enabled = false;
            }

            _TimeControl.TimeAttribute.ValueChanged += new EventHandler(TimeAttribute_ValueChanged);
            _TimeControl.TimeRadioButton.CheckedChanged += new EventHandler(TimeRadioButton_CheckedChanged);
            _TimeControl.NotSetValueRadioButton.CheckedChanged += new EventHandler(NotSetValueTimeRadioButton_CheckedChanged);
            _TimeControl._FromTheParentDocumentCheckBox.CheckedChanged += new EventHandler(TimeFromTheParentDocumentCheckBox_CheckedChanged);
            _TimeControl._FieldTextBox.TextChanged += new EventHandler(_FieldTextBox_TextChanged);
        }

        /// <summary>
        /// Unchecking From-parent selects "Not set" unless a time radio button caused the uncheck.
        /// This way one choice stays selected. Checking it clears both radio buttons.
        /// </summary>
        private void TimeFromTheParentDocumentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _SetDirtyStateForTimeControl();

            _ErrorProvider.SetError(_TimeControl._FieldTextBox, string.Empty);

            if (_TimeControl._FromTheParentDocumentCheckBox.Checked)
            {
                _TimeControl.TimeRadioButton.Checked = _TimeControl.NotSetValueRadioButton.Checked = false;
                _TimeControl._FieldPanel.Enabled = _TimeControl._FieldTextBox.Enabled = _TimeControl._ClearButton.Enabled = true;
                _TimeClick = false;
                _TimeControl.ParentFieldTag = _ParentFieldTag;

            }
            else
            {
                if (!_TimeClick)
                {
                    _TimeControl.NotSetValueRadioButton.Checked = true;
                }
                _TimeClick = false;
                _TimeControl._FieldTextBox.Enabled = _TimeControl._FieldPanel.Enabled = _TimeControl._ClearButton.Enabled = false;
            }
        }

        /// <summary>
        /// Only the hour and minute are kept, on 1 January 1753 with seconds set to zero. For
        /// example, 14:35:27 on any day becomes 1753-01-01 14:35:00.
        /// </summary>
        private void TimeAttribute_ValueChanged(object sender, EventArgs e)
        {
            _NewDateValue = new DateTime(1753, 1, 1, _TimeControl.TimeAttribute.Value.Hour, _TimeControl.TimeAttribute.Value.Minute, 0, 0);

            _Dirty = false;

            if (!_NewDateValue.Equals(_OldDateValue))
                _Dirty = true;

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// Selecting Time enables the picker and copies its normalized time into New. It also
        /// unchecks From-parent with _TimeClick set, so the checkbox handler does not select "Not
        /// set".
        /// </summary>
        private void TimeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _TimeControl.TimeAttribute.Enabled = _TimeControl.TimeRadioButton.Checked;

            _SetDirtyStateForTimeControl();

            if (_TimeControl.TimeRadioButton.Checked)
            {
                _NewDateValue = new DateTime(1753, 1, 1, _TimeControl.TimeAttribute.Value.Hour, _TimeControl.TimeAttribute.Value.Minute, 0, 0);
            }

            if (_TimeControl.TimeRadioButton.Checked)
            {
                _TimeClick = true;
                _TimeControl._FromTheParentDocumentCheckBox.Checked = _TimeControl._FieldTextBox.Enabled = _TimeControl._FieldPanel.Enabled = _TimeControl._ClearButton.Enabled = false;
                _TimeControl._FieldTextBox.Text = string.Empty;
                _ErrorProvider.SetError(_TimeControl._FieldTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Selecting "Not set" clears the parent link. The true "Not set" state is what
        /// SaveCompleted later turns into a null write.
        /// </summary>
        private void NotSetValueTimeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _SetDirtyStateForTimeControl();

            if (_TimeControl.NotSetValueRadioButton.Checked)
            {
                _TimeClick = true;
                _TimeControl._FromTheParentDocumentCheckBox.Checked = _TimeControl._FieldTextBox.Enabled = _TimeControl._FieldPanel.Enabled = _TimeControl._ClearButton.Enabled = false;
                _TimeControl._FieldTextBox.Text = string.Empty;
                _ErrorProvider.SetError(_TimeControl._FieldTextBox, string.Empty);
            }
        }

        /// <summary>
        /// _Dirty here reflects only whether the "Not set" state changed. A time change recorded by
        /// TimeAttribute_ValueChanged is recomputed away when a radio button or the checkbox
        /// changes afterwards.
        /// </summary>
        private void _SetDirtyStateForTimeControl()
        {
            _Dirty = false;
            _DirtyParent = false;

            _NotSetValueNew = _TimeControl.NotSetValueRadioButton.Checked;
            if (!_NotSetValueOld.Equals(_NotSetValueNew))
                _Dirty = true;

            _NewTimeFromParent = _TimeControl._FromTheParentDocumentCheckBox.Checked;
            if (!_NewTimeFromParent.Equals(_IsFromParentDocument))
                _DirtyParent = true;

            RaiseDirtyChanged(new EventArgs());
        }
        #endregion

        #region Обработка Справочник
        /// <summary>
        /// Builds the single-reference editor. One checkbox means "current user", "current
        /// department" or "link to parent document", depending on the field's dictionary.
        /// </summary>
        private void _CreateObjectReferenceControl(DS.ObjectProperty attributeProp, bool emptyTag)
        {
            _ObjectReferenceInput = false;
            _ObjectReferenceCheckFromParentClick = false;
            _ObjectReferenceCheckLinkOnCurrent = false;

            Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> neededCategoriesAttributes = _GetNeededParentCategoriesAndAttributes(_CurrentAttributeDescriptionHolder);
            _ObjectReferenceControl = new ObjectReferenceControl(neededCategoriesAttributes, attributeProp.PropertyTag);
            Controls.Add(_ObjectReferenceControl);

            _ObjectReferenceControl.Dock = DockStyle.Fill;

            // Disable autoselect.
            _ObjectReferenceControl.ObjectReferenceAttribute.DisableAutoselect = true;
            // SelectIfContentMatched and the Attribute descriptor are set before any value, so the
            // picker knows the dictionary when the loaded OID is assigned.
            _ObjectReferenceControl.ObjectReferenceAttribute.SelectIfContentMatched = true;
            _ObjectReferenceControl.ObjectReferenceAttribute.Attribute = _CurrentAttributeDescriptionHolder;

            if (!emptyTag)
            {
                if (_IsFromParentDocument)
                {
                    _ObjectReferenceControl._FromTheParentDocumentCheckBox.Checked = _ObjectReferenceControl._FieldTextBox.Enabled = _ObjectReferenceControl._FieldPanel.Enabled = _ObjectReferenceControl._ClearButton.Enabled = true;
                    _ParentFieldTag = attributeProp.PropertyTag;
                }
                else
                {
                    // A loaded current-user or current-department marker checks the shared
                    // checkbox and disables the picker. A link-to-parent marker does the same
                    // without loading an OID, and otherwise the stored OID is shown as a plain
                    // value.
                    if (!_IsCurrentUserOld && !_IsCurrentDepartmentOld)
                    {
                        _ObjectReferenceControl.ObjectReferenceAttribute.Enabled = true;

                        // Задание значения и состояния.
                        if (!_IsLinkToTheParentDocumentOld)
                        {
                            _OldOIDValue = (DS.OID)PropertyValueHelper.ToObject(attributeProp.Value);
                            _NewOIDValue = _OldOIDValue;
                            _ObjectReferenceControl.ObjectReferenceAttribute.Value = _OldOIDValue;
                        }

                        _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Checked = _IsLinkToTheParentDocumentOld;
                        _ObjectReferenceControl.ObjectReferenceAttribute.Enabled = !_IsLinkToTheParentDocumentOld;
                    }
                    else
                    {
                        if (_IsCurrentUserOld)
                        {
                            _ObjectReferenceControl.ObjectReferenceAttribute.Enabled = !_IsCurrentUserOld;
                            _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Checked = _IsCurrentUserOld;
                        }

                        if (_IsCurrentDepartmentOld)
                        {
                            _ObjectReferenceControl.ObjectReferenceAttribute.Enabled = !_IsCurrentDepartmentOld;
                            _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Checked = _IsCurrentDepartmentOld;
                        }
                    }
                }
            }

            // The checkbox defaults to the link-to-parent meaning and switches to current user or
            // current department for those dictionaries. IsLinkToTheParentDocument tells
            // _SetDirtyForObjectReferenceControl which flag pair the checkbox drives.
            _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Text = Resource.LinkToTheParentDocumentText;
            _ObjectReferenceControl.IsLinkToTheParentDocument = true;

            if (!_CurrentAttributeDescriptionHolder.AttributeDescription.DictionaryOID.IsEmptyOrUnspecified())
            {
                if (_CurrentAttributeDescriptionHolder.AttributeDescription.DictionaryOID.IsEquals(UserDictionary.OID))
                {
                    _IsUserDictionary = true;
                    _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Text = Resource.CurrentUserText;
                    _ObjectReferenceControl.IsLinkToTheParentDocument = false;
                }

                if (_CurrentAttributeDescriptionHolder.AttributeDescription.DictionaryOID.IsEquals(DepartmentDictionary.Folder.OID))
                {
                    _IsDepartmentDictionary = true;
                    _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Text = Resource.CurrentDepartmentText;
                    _ObjectReferenceControl.IsLinkToTheParentDocument = false;
                }
            }

            // All handlers are attached after the initial state has been set, so loading does not
            // mark the form dirty.
            _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.CheckedChanged += new EventHandler(CheckBoxLinkOrCurrentUser_CheckedChanged);
            _ObjectReferenceControl.ObjectReferenceAttribute.OnValueChanged += new EventHandler(ObjectReferenceAttribute_OnValueChanged);
            _ObjectReferenceControl._FromTheParentDocumentCheckBox.CheckedChanged += new EventHandler(ObjectReferenceFromTheParentDocument_CheckedChanged);
            _ObjectReferenceControl._FieldTextBox.TextChanged += new EventHandler(_FieldTextBox_TextChanged);
        }

        /// <summary>
        /// Unless the change came from typing, the chosen reference is cleared, and
        /// _ObjectReferenceCheckFromParentClick is set around the clearing so the value handler
        /// does not uncheck the box. The link/current checkbox is also unchecked unless that
        /// checkbox triggered this change.
        /// </summary>
        private void ObjectReferenceFromTheParentDocument_CheckedChanged(object sender, EventArgs e)
        {
            _NewOIDFromParent = _ObjectReferenceControl._FromTheParentDocumentCheckBox.Checked;

            _DirtyParent = false;
            if (!_NewOIDFromParent.Equals(_IsFromParentDocument))
                _DirtyParent = true;

            if (_ObjectReferenceControl.ObjectReferenceAttribute.Value != null
                    || !string.IsNullOrEmpty(_ObjectReferenceControl.ObjectReferenceAttribute.FormattedValue))
            {
                if (!_ObjectReferenceInput)
                {
                    _ObjectReferenceCheckFromParentClick = true;

                    _ObjectReferenceControl.ObjectReferenceAttribute.Value = null;
                    _ObjectReferenceControl.ObjectReferenceAttribute.FormattedValue = string.Empty;

                    _ObjectReferenceCheckFromParentClick = false;
                }
            }

            if (_ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Checked 
                && !_ObjectReferenceCheckLinkOnCurrent)
            {
                _ObjectReferenceCheckFromParentClick = true;
                _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Checked = false;
                _ObjectReferenceCheckFromParentClick = false;
            }

            _ErrorProvider.SetError(_ObjectReferenceControl._FieldTextBox, string.Empty);

            if (_ObjectReferenceControl._FromTheParentDocumentCheckBox.Checked)
            {
                _ObjectReferenceControl._FieldPanel.Enabled = _ObjectReferenceControl._FieldTextBox.Enabled = _ObjectReferenceControl._ClearButton.Enabled = true;
                _ObjectReferenceControl.ParentFieldTag = _ParentFieldTag;
            }
            else
            {
                _ObjectReferenceControl._FieldTextBox.Text = string.Empty;
                _ObjectReferenceControl._FieldPanel.Enabled = _ObjectReferenceControl._FieldTextBox.Enabled = _ObjectReferenceControl._ClearButton.Enabled = false;
            }

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// A value change made by the user unchecks From-parent and clears the chosen field.
        /// _ObjectReferenceInput keeps the checkbox handler from clearing the value just entered.
        /// </summary>
        private void ObjectReferenceAttribute_OnValueChanged(object sender, EventArgs e)
        {
            _SetDirtyForObjectReferenceControl();

            if (!_ObjectReferenceCheckFromParentClick)
            {
                _ObjectReferenceInput = true;
                _ObjectReferenceControl._FromTheParentDocumentCheckBox.Checked = false;
                _ObjectReferenceControl._FieldTextBox.Text = string.Empty;
                _ObjectReferenceControl._FieldPanel.Enabled = _ObjectReferenceControl._FieldTextBox.Enabled = _ObjectReferenceControl._ClearButton.Enabled = false;
                _ErrorProvider.SetError(_ObjectReferenceControl._FieldTextBox, string.Empty);
                _ObjectReferenceInput = false;
            }
        }

        /// <summary>
        /// Toggling the link/current checkbox by hand unchecks From-parent.
        /// _ObjectReferenceCheckLinkOnCurrent stops the checkbox handler from unchecking this box
        /// in return.
        /// </summary>
        private void CheckBoxLinkOrCurrentUser_CheckedChanged(object sender, EventArgs e)
        {
            _SetDirtyForObjectReferenceControl();

            if (!_ObjectReferenceCheckFromParentClick)
            {
                _ObjectReferenceCheckLinkOnCurrent = true;
                _ObjectReferenceControl._FromTheParentDocumentCheckBox.Checked = false;
                _ObjectReferenceControl._FieldTextBox.Text = string.Empty;
                _ObjectReferenceControl._FieldPanel.Enabled = _ObjectReferenceControl._FieldTextBox.Enabled = _ObjectReferenceControl._ClearButton.Enabled = false;
                _ErrorProvider.SetError(_ObjectReferenceControl._FieldTextBox, string.Empty);
                _ObjectReferenceCheckLinkOnCurrent = false;
            }
        }

        /// <summary>
        /// Takes isNew from the checkbox and isOld from the loaded state of the matching pair. If
        /// both are true, the form is clean. If they differ, it is dirty. If both are false, the
        /// picker's OID is compared with Old, and an empty picker is dirty only when Old held an
        /// OID.
        /// </summary>
        private void _SetDirtyForObjectReferenceControl()
        {
            _Dirty = false;
            bool isNew = false;
            bool isOld = false;

            if (_ObjectReferenceControl.IsLinkToTheParentDocument)
            {
                isNew = _IsLinkToTheParentDocumentNew = _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Checked;
                isOld = _IsLinkToTheParentDocumentOld;
            }
            else
            {
                if (_IsUserDictionary)
                {
                    isNew = _IsCurrentUserNew = _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Checked;
                    isOld = _IsCurrentUserOld;
                }

                if (_IsDepartmentDictionary)
                {
                    isNew = _IsCurrentDepartmentNew = _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Checked;
                    isOld = _IsCurrentDepartmentOld;
                }
            }

            _ObjectReferenceControl.ObjectReferenceAttribute.Enabled = true;

            // While the checkbox is checked, the reference is cleared and the picker disabled.
            // This way the saved marker is the only default.
            if (isNew)
            {
                _NewOIDValue = OID.Unspecified;

                if (_ObjectReferenceControl.ObjectReferenceAttribute.Value != null)
                {
                    _NewOIDValue = OID.Unspecified;
                    _ObjectReferenceControl.ObjectReferenceAttribute.Value = null;
                }
                else
                    _ObjectReferenceControl.ObjectReferenceAttribute.Clear();
                
                // An easy way to force validation.
                bool canResolveName = _ObjectReferenceControl.ObjectReferenceAttribute.CanResolveName;

                _ObjectReferenceControl.ObjectReferenceAttribute.Enabled = false;
            }

            // For example, loaded as current user and still checked means the form is clean.
            // Unchecking it gives isNew false against isOld true, so the form is dirty and New
            // takes the picker's OID if one is set.
            if (isNew.Equals(isOld) && isOld)
            {
                _Dirty = false;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            if (!isNew.Equals(isOld))
            {
                _Dirty = true;
                if (_ObjectReferenceControl.ObjectReferenceAttribute.Value != null)
                    _NewOIDValue = (DS.OID)_ObjectReferenceControl.ObjectReferenceAttribute.Value;

                RaiseDirtyChanged(new EventArgs());
                return;
            }

            // Если значение не задано, а старое не пусто.
            if (_ObjectReferenceControl.ObjectReferenceAttribute.Value == null
                && !_OldOIDValue.IsEmptyOrUnspecified())
            {
                _NewOIDValue = OID.Unspecified;
                _Dirty = true;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            // Если значение не задано, а старое пусто.
            if (_ObjectReferenceControl.ObjectReferenceAttribute.Value == null
               && _OldOIDValue.IsEmptyOrUnspecified())
            {
                _Dirty = false;
                RaiseDirtyChanged(new EventArgs());
                return;
            }

            _NewOIDValue = (DS.OID)_ObjectReferenceControl.ObjectReferenceAttribute.Value;
            if (!_NewOIDValue.IsEquals(_OldOIDValue))
                _Dirty = true;

            RaiseDirtyChanged(new EventArgs());
        }
        #endregion

        #region Обработка Справочник много
        /// <summary>
        /// Builds the multi-reference editor, used for both ObjectReferences and MultiDitionary.
        /// The loaded OID array is copied into both lists, so Old and New start equal.
        /// </summary>
        private void _CreateObjectReferencesControl(DS.ObjectProperty attributeProp, bool emptyTag)
        {
            _ObjectReferencesInput = false;
            _ObjectReferencesCheckFromParentClick = false;

            Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> neededCategoriesAttributes = _GetNeededParentCategoriesAndAttributes(_CurrentAttributeDescriptionHolder);
            _ObjectReferencesControl = new ObjectReferencesControl(neededCategoriesAttributes, attributeProp.PropertyTag);
            Controls.Add(_ObjectReferencesControl);
            _ObjectReferencesControl.Dock = DockStyle.Fill;

            _ObjectReferencesControl.ObjectReferencesAttribute.Attribute = _CurrentAttributeDescriptionHolder;

            if (!emptyTag)
            {
                if (_IsFromParentDocument)
                {
                    _ObjectReferencesControl._FromTheParentDocumentCheckBox.Checked = _ObjectReferencesControl._FieldTextBox.Enabled = _ObjectReferencesControl._FieldPanel.Enabled = _ObjectReferencesControl._ClearButton.Enabled = true;
                    _ParentFieldTag = attributeProp.PropertyTag;
                }
                else
                {
                    _ObjectReferencesControl._FieldTextBox.Enabled = _ObjectReferencesControl._FieldPanel.Enabled = _ObjectReferencesControl._ClearButton.Enabled = false;

                    DS.OID[] values = (DS.OID[])PropertyValueHelper.ToObject(attributeProp.Value);
                    _OldMultiOIDValue.AddRange(values);
                    _NewMultiOIDValue.AddRange(values);

                    _ObjectReferencesControl.ObjectReferencesAttribute.Value = values;
                }
            }
            else
            {
                _ObjectReferencesControl._FieldTextBox.Enabled = _ObjectReferencesControl._FieldPanel.Enabled = _ObjectReferencesControl._ClearButton.Enabled = false;
            }

            _ObjectReferencesControl.ObjectReferencesAttribute.OnValueChanged += new EventHandler(ObjectReferencesAttribute_OnValueChanged);
            _ObjectReferencesControl._FromTheParentDocumentCheckBox.CheckedChanged += new EventHandler(ObjectReferencesFromTheParentDocument_CheckedChanged);
            _ObjectReferencesControl._FieldTextBox.TextChanged += new EventHandler(_FieldTextBox_TextChanged);
        }

        /// <summary>
        /// Works like the single-reference checkbox handler, but there is no link/current checkbox
        /// to reset.
        /// </summary>
        private void ObjectReferencesFromTheParentDocument_CheckedChanged(object sender, EventArgs e)
        {
            _NewMultiOIDFromParent = _ObjectReferencesControl._FromTheParentDocumentCheckBox.Checked;

            _DirtyParent = false;
            if (!_NewMultiOIDFromParent.Equals(_IsFromParentDocument))
                _DirtyParent = true;

            if (_ObjectReferencesControl.ObjectReferencesAttribute.Value != null
                || !_ObjectReferencesControl.ObjectReferencesAttribute.Empty)
            {
                if (!_ObjectReferencesInput)
                {
                    _ObjectReferencesCheckFromParentClick = true;

                    _ObjectReferencesControl.ObjectReferencesAttribute.Value = null;
                    _ObjectReferencesControl.ObjectReferencesAttribute.FormattedValue = string.Empty;

                    _ObjectReferencesCheckFromParentClick = false;
                }
            }

            _ErrorProvider.SetError(_ObjectReferencesControl._FieldTextBox, string.Empty);

            if (_ObjectReferencesControl._FromTheParentDocumentCheckBox.Checked)
            {
                _ObjectReferencesControl._FieldPanel.Enabled = _ObjectReferencesControl._FieldTextBox.Enabled = _ObjectReferencesControl._ClearButton.Enabled = true;
                _ObjectReferencesControl.ParentFieldTag = _ParentFieldTag;
            }
            else
            {
                _ObjectReferencesControl._FieldTextBox.Text = string.Empty;
                _ObjectReferencesControl._FieldPanel.Enabled = _ObjectReferencesControl._FieldTextBox.Enabled = _ObjectReferencesControl._ClearButton.Enabled = false;
            }

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// A resolved value replaces New and is compared with Old. An unresolved entry leaves New
        /// as it was, and the form counts as dirty when it has text or when Old was not empty.
        /// </summary>
        private void ObjectReferencesAttribute_OnValueChanged(object sender, EventArgs e)
        {
            _Dirty = false;

            if (_ObjectReferencesControl.ObjectReferencesAttribute.ResolveState == ResolveState.Resolved)
            {
                _NewMultiOIDValue.Clear();
                _NewMultiOIDValue.AddRange((DS.OID[])_ObjectReferencesControl.ObjectReferencesAttribute.Value);

                if (!Sets.Equals<DS.OID>(_NewMultiOIDValue, _OldMultiOIDValue, OID.EqualityComparer.Instance))
                    _Dirty = true;
            }
            else
            {
                if (!_ObjectReferencesControl.ObjectReferencesAttribute.Empty)
                    _Dirty = true;
                else if (_OldMultiOIDValue != null
                    && _OldMultiOIDValue.Count > 0)
                    _Dirty = true;
            }

            RaiseDirtyChanged(new EventArgs());
            
            // This handler unchecks From-parent only after raising DirtyChanged, and only for
            // changes the user made.
            if (!_ObjectReferencesCheckFromParentClick)
            {
                _ObjectReferencesInput = true;
                _ObjectReferencesControl._FromTheParentDocumentCheckBox.Checked = false;
                _ObjectReferencesControl._FieldTextBox.Text = string.Empty;
                _ObjectReferencesControl._FieldPanel.Enabled = _ObjectReferencesControl._FieldTextBox.Enabled = _ObjectReferencesControl._ClearButton.Enabled = false;
                _ErrorProvider.SetError(_ObjectReferencesControl._FieldTextBox, string.Empty);
                _ObjectReferencesInput = false;
            }
        }
        #endregion

        #region Обработка общих методов
        /// <summary>
        /// The descriptor is cached until FormatDirty or Shutdown clears it. It is looked up in the
        /// parent category by a tag built from the field's property id and type, and it stays null
        /// when the parent category or those properties are missing.
        /// </summary>
        private void _GetAttributeDescriptionHolder()
        {
            // Получение атрибута.
            if (_CurrentAttributeDescriptionHolder != null)
                return;

            ICategoryDescriptionHolder parentCategoryDescriptionHolder = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.GetCategories(new DS.OID[] { ObjectHolder.Parent.Id })[0];
            if (parentCategoryDescriptionHolder == null)
                return;

            // Проверка выбран ли тип атрибута.
            if (!ObjectHolder[PropertyTags.PropertyId].Exists
                || !ObjectHolder[PropertyTags.PropertyType].Exists)
                return;

            short propertyId = ObjectHolder[PropertyTags.PropertyId].ShortValue;
            short propertyType = ObjectHolder[PropertyTags.PropertyType].ShortValue;

            TPropertyTag attributeTag = new TPropertyTag
            {
                Id = propertyId,
                Type = propertyType,
            };

            // The indexer result may be null, and ActivateControl checks for that before it builds
            // an editor.
            _CurrentAttributeDescriptionHolder = parentCategoryDescriptionHolder[attributeTag];
        }

        /// <summary>
        /// Создает компонент с отсутсвием возможности создания значения поМуолчанию.
        /// </summary>
        private void _CreateNotSupportDefaultFieldControl(string text)
        {
            // ToArray takes a snapshot first, because disposing a WinForms control removes it from
            // Controls while the loop runs. Only earlier message panels are disposed, and editors
            // stay in Controls.
            foreach (NotSupportDefaultFieldControl shown in Controls.OfType<NotSupportDefaultFieldControl>().ToArray())
                shown.Dispose();

            NotSupportDefaultFieldControl control =
                new NotSupportDefaultFieldControl();

            Controls.Add(control);
            control.Dock = DockStyle.Fill;
            control.InfoLabel.Text = text;
        }

        public override bool CanSave
        {
            get
            {
                // Only the first editor that is found is validated, and the checks return early in
                // this order. Only one editor exists after an activation.
                if (_ObjectReferencesControl != null
                    && _ObjectReferencesControl._FromTheParentDocumentCheckBox.Checked)
                    return _ValidateParentFieldControl(_ObjectReferencesControl._FieldTextBox);


                // An unresolved multi-reference entry is resolved here. If it still does not
                // resolve, saving is blocked. Otherwise New is refilled so SaveCompleted writes
                // the resolved OIDs.
                if (_ObjectReferencesControl != null
                    && _ObjectReferencesControl.ObjectReferencesAttribute.ResolveState != ResolveState.Resolved)
                {
                    _ObjectReferencesControl.ObjectReferencesAttribute.ResolveNames();

                    if (_ObjectReferencesControl.ObjectReferencesAttribute.ResolveState != ResolveState.Resolved)
                        return false;

                    _NewMultiOIDValue.Clear();
                    _NewMultiOIDValue.AddRange((DS.OID[])_ObjectReferencesControl.ObjectReferencesAttribute.Value);
                }

                if (_DecimalControl != null
                    && _DecimalControl._FromTheParentDocumentCheckBox.Checked)
                    return _ValidateParentFieldControl(_DecimalControl._FieldTextBox);

                // The numeric value is reformatted to the configured places first, so the range
                // check tests the text that will be kept.
                if (_DecimalControl != null)
                {
                    int decimalPlaces = -1;
                    if (_GetNumberOfDecimalPlaces(out decimalPlaces))
                        _ValidateDecimalField(decimalPlaces);

                    return _ValidateMinMaxField();
                }

                if (_TextControl != null
                    && _TextControl._FromTheParentDocumentCheckBox.Checked)
                    return _ValidateParentFieldControl(_TextControl._FieldTextBox);

                if (_TextControl != null)
                    return _ValidateMinMaxTextField(_TextControl.TextAttribute, -20);

                // The MultiText length check runs only while From-parent is unchecked. The
                // from-parent branch for MultiText comes later in this property.
                if (_MultiTextControl != null
                    && !_MultiTextControl._FromTheParentDocumentCheckBox.Checked)
                    return _ValidateMinMaxTextField(_MultiTextControl.MultiTextAttribute, -40);

                if (_BoolControl != null
                    && _BoolControl._FromTheParentDocumentCheckBox.Checked)
                    return _ValidateParentFieldControl(_BoolControl._FieldTextBox);

                if (_DateControl != null
                    && _DateControl._FromTheParentDocumentCheckBox.Checked)
                    return _ValidateParentFieldControl(_DateControl._FieldTextBox);

                if (_ObjectReferenceControl != null)
                {
                    if (_ObjectReferenceControl._FromTheParentDocumentCheckBox.Checked)
                        return _ValidateParentFieldControl(_ObjectReferenceControl._FieldTextBox);

                    // A checked link/current box needs no OID, so it passes. An empty picker also
                    // passes and is saved as no default.
                    if (_ObjectReferenceControl.CheckBoxLinkOrCurrentUser.Checked)
                        return true;

                    if (_ObjectReferenceControl.ObjectReferenceAttribute.Value == null
                        && string.IsNullOrEmpty(_ObjectReferenceControl.ObjectReferenceAttribute.FormattedValue))
                        return true;

                    // The typed text is resolved, and the save is allowed only if it names an
                    // existing entry.
                    _ObjectReferenceControl.ObjectReferenceAttribute.ResolveValue();

                    return _ObjectReferenceControl.ObjectReferenceAttribute.CanResolveName;
                }

                if (_MultiTextControl != null
                    && _MultiTextControl._FromTheParentDocumentCheckBox.Checked)
                    return _ValidateParentFieldControl(_MultiTextControl._FieldTextBox);

                if (_TimeControl != null
                    && _TimeControl._FromTheParentDocumentCheckBox.Checked)
                    return _ValidateParentFieldControl(_TimeControl._FieldTextBox);

                // Reached when no editor exists, for example while a message is shown, or when the
                // editor needs no check in this property.
                return base.CanSave;
            }
        }

        /// <summary>
        /// An unchosen parent field shows an error icon to the right of the picker and blocks the
        /// save. Any text counts as chosen here.
        /// </summary>
        private bool _ValidateParentFieldControl(Control control)
        {
            bool isValidate = true;

            if (string.IsNullOrEmpty(control.Text))
            {
                _ErrorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleRight);
                _ErrorProvider.SetIconPadding(control, -20);
                _ErrorProvider.SetError(control, Resource.SelectFieldErrorText);
                return false;
            }

            return isValidate;
        }

        /// <summary>
        /// Checks the text length against the field's Min and Max, and empty text passes. For
        /// example, with Min 3 and Max 10, "ab" fails with the "not less than 3" part of the
        /// message. The error is cleared when the text passes.
        /// </summary>
        private bool _ValidateMinMaxTextField(Control control, int padding)
        {
            bool isValidate = true;

            double minimum = -1;
            double maximum = -1;

            _GetMinMaxValueForNumericField(out minimum, out maximum);

            string text = string.Empty;

            if (minimum != -1
                && !string.IsNullOrEmpty(control.Text)
                && control.Text.Length < minimum)
            {
                text = string.Format(Resource.NotLessThanCharacters, minimum);
                isValidate = false;
            }

            if (maximum != -1
                && !string.IsNullOrEmpty(control.Text)
                && control.Text.Length > maximum)
            {
                // When both bounds fail, which can only happen if Min is greater than Max, the two
                // parts are joined with Resource.And.
                if (!string.IsNullOrEmpty(text))
                    text += Resource.And;

                text += string.Format(Resource.NotGreaterThanCharacters, maximum);
                isValidate = false;
            }

            if (!isValidate)
            {
                _ErrorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleRight);
                _ErrorProvider.SetIconPadding(control, padding);
                _ErrorProvider.SetError(control, string.Format(Resource.TheValueMustContain, text));
                return false;
            }

            _ErrorProvider.SetError(control, string.Empty);

            return true;
        }

        /// <summary>
        /// An empty box passes and clears the error. Otherwise each configured bound is added to
        /// the message, even if it is met. With Min 1 and Max 100, the text 150 fails, and the
        /// message lists both bounds.
        /// </summary>
        private bool _ValidateMinMaxField()
        {
            if (_DecimalControl.MaskTextBoxControl.IsEmpty)
            {
                _ErrorProvider.SetError(_DecimalControl.MaskTextBoxControl.Control, string.Empty);
                return true;
            }

            double minimum = -1;
            double maximum = -1;

            _GetMinMaxValueForNumericField(out minimum, out maximum);

            bool isValidate = true;
            string text = string.Empty;

            if (minimum != -1)
            {
                text = string.Format(Resource.NotLessThan, minimum);

                if (minimum > Convert.ToDouble(_DecimalControl.MaskTextBoxControl.Control.Text))
                    isValidate = false;
            }

            if (maximum != -1)
            {
                if (!string.IsNullOrEmpty(text))
                    text += Resource.And;

                text += string.Format(Resource.NotGreaterThan, maximum);

                if (maximum < Convert.ToDouble(_DecimalControl.MaskTextBoxControl.Control.Text))
                    isValidate = false;
            }

            if (!isValidate)
            {
                _ErrorProvider.SetIconAlignment(_DecimalControl.MaskTextBoxControl.Control, ErrorIconAlignment.MiddleRight);
                _ErrorProvider.SetIconPadding(_DecimalControl.MaskTextBoxControl.Control, -20);
                _ErrorProvider.SetError(_DecimalControl.MaskTextBoxControl.Control, string.Format(Resource.TheValueMustBe, text));
                return false;
            }

            _ErrorProvider.SetError(_DecimalControl.MaskTextBoxControl.Control, string.Empty);
            
            return true;
        }
        #endregion

        #region Обработка дат
        /// <summary>
        /// Builds the date editor. isDateTime chooses the custom format that includes the time of
        /// day. Unlike the other editors, its radio-button and picker handlers are attached before
        /// the initial state is set.
        /// </summary>
        private void _CreateDateTimeControl(DS.ObjectProperty attributeProp, bool emptyTag, bool isDateTime)
        {
            _DateClick = false;

            // Создается контрол для даты.
            Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> neededCategoriesAttributes = _GetNeededParentCategoriesAndAttributes(_CurrentAttributeDescriptionHolder);
            _DateControl = new DateControl(neededCategoriesAttributes, attributeProp.PropertyTag);
            Controls.Add(_DateControl);

            _DateControl.Dock = DockStyle.Fill;

            // Because these handlers are already attached, checking a radio button below runs
            // _SetDirtyStateForDateControl. That stays clean only because the matching Old flag
            // was set before the radio button is checked.
            _DateControl.NowRadioButton.CheckedChanged += new EventHandler(NowRadioButton_CheckedChanged);
            _DateControl.TodayRadioButton.CheckedChanged +=new EventHandler(TodayRadioButton_CheckedChanged);
            _DateControl.DateRadioButton.CheckedChanged += new EventHandler(DateRadioButton_CheckedChanged);
            _DateControl.NotSetValueRadioButton.CheckedChanged += new EventHandler(NotSetValueRadioButton_CheckedChanged);
            _DateControl.DateAttribute.ValueChanged += new EventHandler(DateAttribute_ValueChanged);

            if (isDateTime)
            {
                _DateControl.DateAttribute.Format = DateTimePickerFormat.Custom;
                // Date-and-time formats also show the time of day. The date-only formats keep
                // the picker's default format.
                _DateControl.DateAttribute.CustomFormat = "dd.MM.yy HH:mm:ss";
            }

            if (!emptyTag)
            {
                if (_IsFromParentDocument)
                {
                    _DateControl._FromTheParentDocumentCheckBox.Checked = _DateControl._FieldTextBox.Enabled = _DateControl._FieldPanel.Enabled = _DateControl._ClearButton.Enabled = true;
                    _DateControl.DateAttribute.Enabled = false;
                    _ParentFieldTag = attributeProp.PropertyTag;
                }
                else
                {
                    _DateControl._FromTheParentDocumentCheckBox.Checked = _DateControl._FieldTextBox.Enabled = _DateControl._FieldPanel.Enabled = _DateControl._ClearButton.Enabled = false;

                    // A loaded Now or Today marker selects its radio button and disables the
                    // picker. Otherwise the stored file time is loaded and set in the picker. That
                    // raises DateAttribute_ValueChanged, which finds New equal to Old.
                    if (_IsDateNowOld)
                    {
                        _DateControl.NowRadioButton.Checked = true;
                        _DateControl.DateAttribute.Enabled = false;
                    }
                    else if (_IsDateTodayOld)
                    {
                        _DateControl.TodayRadioButton.Checked = true;
                        _DateControl.DateAttribute.Enabled = false;
                    }
                    else
                    {
                        _DateControl.DateRadioButton.Checked = true;
                        _DateControl.DateAttribute.Enabled = true;

                        _OldDateValue = DateTime.FromFileTime((long)PropertyValueHelper.ToObject(attributeProp.Value));
                        _DateControl.DateAttribute.Value = _NewDateValue = _OldDateValue;
                    }
                }
            }
            else
            {
                // This must be set before the "Not set" radio button is checked. Its handler is
                // already attached and compares New with this Old.
                _NotSetValueOld = true;
                _DateControl.NotSetValueRadioButton.Checked = true;
                _DateControl.DateAttribute.Enabled = _DateControl.DateRadioButton.Checked;
                _DateControl._FromTheParentDocumentCheckBox.Checked = _DateControl._FieldTextBox.Enabled = _DateControl._FieldPanel.Enabled = _DateControl._ClearButton.Enabled = false;
            }

            // The checkbox handler is attached last. Otherwise unchecking it during setup would
            // force "Not set" on the loaded state.
            _DateControl._FromTheParentDocumentCheckBox.CheckedChanged += new EventHandler(DateFromTheParentDocumentCheckBox_CheckedChanged);
            _DateControl._FieldTextBox.TextChanged += new EventHandler(_FieldTextBox_TextChanged);
        }

        /// <summary>
        /// Checking From-parent clears all four radio buttons and disables the picker, and their
        /// handlers run but act only when checked. Unchecking it selects "Not set" unless a radio
        /// button caused the change, so one choice stays selected.
        /// </summary>
        private void DateFromTheParentDocumentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _SetDirtyStateForDateControl();

            _ErrorProvider.SetError(_DateControl._FieldTextBox, string.Empty);

            if (_DateControl._FromTheParentDocumentCheckBox.Checked)
            {
                _DateControl.NowRadioButton.Checked = _DateControl.DateRadioButton.Checked = _DateControl.TodayRadioButton.Checked =  _DateControl.DateAttribute.Enabled = _DateControl.NotSetValueRadioButton.Checked= false;
                _DateControl._FieldPanel.Enabled = _DateControl._FieldTextBox.Enabled = _DateControl._ClearButton.Enabled = true;
                _DateControl.ParentFieldTag = _ParentFieldTag;
                _DateClick = false;

            }
            else
            {
                if (!_DateClick)
                {                    
                    _DateControl.NotSetValueRadioButton.Checked = true;
                }
                _DateClick = false;
                _DateControl._FieldTextBox.Enabled = _DateControl._FieldPanel.Enabled = _DateControl._ClearButton.Enabled = false;
            }
        }

        /// <summary>
        /// Selecting a specific date enables the picker and copies its value into New. It also
        /// unchecks From-parent with _DateClick set.
        /// </summary>
        private void DateRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _DateControl.DateAttribute.Enabled = _DateControl.DateRadioButton.Checked;

            _SetDirtyStateForDateControl();

            if (_DateControl.DateRadioButton.Checked)
                _NewDateValue = _DateControl.DateAttribute.Value;

            if (_DateControl.DateRadioButton.Checked)
            {
                _DateClick = true;
                _DateControl._FromTheParentDocumentCheckBox.Checked = _DateControl._FieldTextBox.Enabled = _DateControl._FieldPanel.Enabled = _DateControl._ClearButton.Enabled = false;
                _DateControl._FieldTextBox.Text = string.Empty;
                _ErrorProvider.SetError(_DateControl._FieldTextBox, string.Empty);
            }
        }

        /// <summary>
        /// _Dirty is recomputed from the Now, Today and "Not set" states alone. A date change
        /// recorded earlier by DateAttribute_ValueChanged is replaced by this result.
        /// </summary>
        private void _SetDirtyStateForDateControl()
        {
            _Dirty = false;
            _DirtyParent = false;

            _IsDateNowNew = _DateControl.NowRadioButton.Checked;
            if (!_IsDateNowNew.Equals(_IsDateNowOld))
                _Dirty = true;

            _IsDateTodayNew = _DateControl.TodayRadioButton.Checked;
            if (!_IsDateTodayNew.Equals(_IsDateTodayOld))
                _Dirty = true;

            _NotSetValueNew = _DateControl.NotSetValueRadioButton.Checked;
            if (!_NotSetValueOld.Equals(_NotSetValueNew))
                _Dirty = true;


            _NewDateFromParent = _DateControl._FromTheParentDocumentCheckBox.Checked;
            if (!_NewDateFromParent.Equals(_IsFromParentDocument))
                _DirtyParent = true;

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// The full DateTime is compared, so a changed time of day on a date-and-time field also
        /// marks the form dirty.
        /// </summary>
        private void DateAttribute_ValueChanged(object sender, EventArgs e)
        {
            _NewDateValue = _DateControl.DateAttribute.Value;

            _Dirty = false;

            if (!_NewDateValue.Equals(_OldDateValue))
                _Dirty = true;

            RaiseDirtyChanged(new EventArgs());
        }

        /// <summary>
        /// Selecting Today clears the parent link. SaveCompleted writes the "Today" marker for it.
        /// </summary>
        private void TodayRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _SetDirtyStateForDateControl();

            if (_DateControl.TodayRadioButton.Checked)
            {
                _DateClick = true;
                _DateControl._FromTheParentDocumentCheckBox.Checked = _DateControl._FieldTextBox.Enabled = _DateControl._FieldPanel.Enabled = _DateControl._ClearButton.Enabled = false;
                _DateControl._FieldTextBox.Text = string.Empty;
                _ErrorProvider.SetError(_DateControl._FieldTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Selecting "Not set" clears the parent link, and SaveCompleted writes null for it.
        /// </summary>
        private void NotSetValueRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _SetDirtyStateForDateControl();

            if (_DateControl.NotSetValueRadioButton.Checked)
            {
                _DateClick = true;
                _DateControl._FromTheParentDocumentCheckBox.Checked = _DateControl._FieldTextBox.Enabled = _DateControl._FieldPanel.Enabled = _DateControl._ClearButton.Enabled = false;
                _DateControl._FieldTextBox.Text = string.Empty;
                _ErrorProvider.SetError(_DateControl._FieldTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Selecting Now clears the parent link. SaveCompleted writes the "Now" marker for it.
        /// </summary>
        private void NowRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _SetDirtyStateForDateControl();

            if (_DateControl.NowRadioButton.Checked)
            {
                _DateClick = true;
                _DateControl._FromTheParentDocumentCheckBox.Checked = _DateControl._FieldTextBox.Enabled = _DateControl._FieldPanel.Enabled = _DateControl._ClearButton.Enabled = false;
                _DateControl._FieldTextBox.Text = string.Empty;
                _ErrorProvider.SetError(_DateControl._FieldTextBox, string.Empty);
            }
        }
        #endregion

        protected override void SaveRoutine()
        {
            base.SaveRoutine();
        }

        /// <summary>
        /// The getter returns the holder's parent id while no id has been set. Shutdown resets the
        /// field to Unspecified, so the next use falls back again.
        /// </summary>
        public DS.OID ParentID
        {
            get
            {
                if (_ParentID.IsEmptyOrUnspecified())
                {
                    return ObjectHolder.Parent.Id;
                }
                return _ParentID;
            }
            set 
            { 
                _ParentID = value; 
            }
        }

        /// <summary>
        /// The value is written for the field's tag on the ParentID document type. Null with an
        /// empty tag clears the default, "FromParentDocument" with a tag links it to a parent
        /// field, and the other marker strings match those read back by GetDefaultValueForField.
        /// </summary>
        private void _SetDefaultValueForField(object value, TPropertyTag parentFieldTag)
        {
            ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.SetDefaultValueForField(ParentID, _CurrentAttributeDescriptionHolder.Tag, value, parentFieldTag);
        }

        private DS.OID _ParentID = OID.Unspecified;

        /// <summary>
        /// Both dirty flags are cleared. The parent tag is reset and set again only if a parent
        /// link is written below. When FormatDirty is set, all values are dropped instead of
        /// written. Otherwise the parent link is handled first and then the value for the current
        /// format.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            _Dirty = false;
            _DirtyParent = false;
            _ParentFieldTag = new TPropertyTag();

            if (FormatDirty)
            {
                _CleanAllValues();
                FormatDirty = false;
            }

            else if (_CurrentAttributeDescriptionHolder != null)
            {
                switch (_CurrentAttributeDescriptionHolder.Format)
                {
                    case AttributeFormat.MultiText:
                    case AttributeFormat.String:
                    case AttributeFormat.StringMultiLine:
                        // Проверка на ссылку на другой документ.
                        if (!_NewMultiStringFromParent.Equals(_IsFromParentDocument) || _ChangedParentValue)
                        {
                            _ChangedParentValue = false;
                            _IsFromParentDocument = _NewMultiStringFromParent;
                            if (_NewMultiStringFromParent)
                            {
                                // A missing Tag clears the default. A valid tag writes the link
                                // and then leaves the switch with break, so no value is written in
                                // the same save. A Tag that fails the cast clears the default and
                                // lets the value step run.
                                if (_MultiTextControl._FieldTextBox.Tag == null)
                                {
                                    _SetDefaultValueForField(null, new TPropertyTag());
                                }
                                else
                                {
                                    try
                                    {
                                        TPropertyTag parentTag = (TPropertyTag)_MultiTextControl._FieldTextBox.Tag;
                                        _SetDefaultValueForField("FromParentDocument", parentTag);
                                        _ParentFieldTag = parentTag;
                                        break;
                                    }
                                    catch
                                    {
                                        _SetDefaultValueForField(null, new TPropertyTag());
                                    }
                                }
                            }
                            else
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                        }

                        // Escapes in this order: a newline becomes the literal \r\n, every
                        // backslash is doubled, and each quote becomes \". Old then holds the
                        // escaped string that was sent.
                        if (!_NewStringValue.Equals(_OldStringValue))
                        {
                            _NewStringValue = _NewStringValue.Replace(Environment.NewLine, "\\r\\n");
                            _NewStringValue = _NewStringValue.Replace(@"\", @"\\");
                            _NewStringValue = _NewStringValue.Replace(@"""", "\\\"");
                            _OldStringValue = _NewStringValue;

                            _SetDefaultValueForField(_NewStringValue, new TPropertyTag());
                        }
                        break;

                    case AttributeFormat.Text:

                        // Проверка на ссылку на другой документ.
                        if (!_NewStringFromParent.Equals(_IsFromParentDocument) || _ChangedParentValue)
                        {
                            _ChangedParentValue = false;
                            _IsFromParentDocument = _NewStringFromParent;
                            if (_NewStringFromParent)
                            {
                                if (_TextControl._FieldTextBox.Tag == null)
                                {
                                    _SetDefaultValueForField(null, new TPropertyTag());
                                }
                                else
                                {
                                    try
                                    {
                                        TPropertyTag parentTag = (TPropertyTag)_TextControl._FieldTextBox.Tag;
                                        _SetDefaultValueForField("FromParentDocument", parentTag);

                                        _ParentFieldTag = parentTag;
                                        break;
                                    }
                                    catch
                                    {
                                        _SetDefaultValueForField(null, new TPropertyTag());
                                    }
                                }
                            }
                            else
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                        }

                        if (!_NewStringValue.Equals(_OldStringValue))
                        {
                            _NewStringValue = _NewStringValue.Replace(Environment.NewLine, "\\r\\n");
                            _NewStringValue = _NewStringValue.Replace(@"\", @"\\");
                            _NewStringValue = _NewStringValue.Replace(@"""", "\\\"");
                            _OldStringValue = _NewStringValue;

                            _SetDefaultValueForField(_NewStringValue, new TPropertyTag());
                        }
                        break;

                    case AttributeFormat.Int16:
                    case AttributeFormat.Int32:
                    case AttributeFormat.Int64:
                    case AttributeFormat.Double:
                    case AttributeFormat.Currency:
                        // Проверка на ссылку на другой документ.
                        if (!_NewDecimalFromParent.Equals(_IsFromParentDocument) || _ChangedParentValue)
                        {
                            _ChangedParentValue = false;
                            _IsFromParentDocument = _NewDecimalFromParent;
                            if (_NewDecimalFromParent)
                            {
                                if (_DecimalControl._FieldTextBox.Tag == null)
                                {
                                    _SetDefaultValueForField(null, new TPropertyTag());
                                }
                                else
                                {
                                    try
                                    {
                                        TPropertyTag parentTag = (TPropertyTag)_DecimalControl._FieldTextBox.Tag;
                                        _SetDefaultValueForField("FromParentDocument", parentTag);
                                        _ParentFieldTag = parentTag;
                                        break;
                                    }
                                    catch
                                    {
                                        _SetDefaultValueForField(null, new TPropertyTag());
                                    }
                                }
                            }
                            else
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                        }

                        // Every numeric pair is checked, but only the pair for the built type can
                        // differ, because the others stay at their markers. A pair that is back at
                        // its marker is written as null.
                        if (!_NewCurrencyValue.Equals(_OldCurrencyValue))
                        {
                            _OldCurrencyValue = _NewCurrencyValue;
                            if (_NewCurrencyValue == new decimal(-1, -1, -1, true, 0))
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                            else
                            {
                                _SetDefaultValueForField(_NewCurrencyValue, new TPropertyTag());
                            }
                        }
                        if (!_NewDoubleValue.Equals(_OldDoubleValue))
                        {
                            _OldDoubleValue = _NewDoubleValue;
                            if (_NewDoubleValue == double.MinValue)
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                            else
                            {
                                _SetDefaultValueForField(_NewDoubleValue, new TPropertyTag());
                            }
                        }
                        if (!_NewInt16Value.Equals(_OldInt16Value))
                        {
                            _OldInt16Value = _NewInt16Value;
                            if (_NewInt16Value == short.MinValue)
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                            else
                            {
                                _SetDefaultValueForField(_NewInt16Value, new TPropertyTag());
                            }
                        }
                        if (!_NewInt32Value.Equals(_OldInt32Value))
                        {
                            _OldInt32Value = _NewInt32Value;
                            if (_NewInt32Value == int.MinValue)
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                            else
                            {
                                _SetDefaultValueForField(_NewInt32Value, new TPropertyTag());
                            }
                        }
                        if (!_NewInt64Value.Equals(_OldInt64Value))
                        {
                            _OldInt64Value = _NewInt64Value;
                            if (_NewInt64Value == long.MinValue)
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                            else
                            {
                                _SetDefaultValueForField(_NewInt64Value, new TPropertyTag());
                            }
                        }
                        break;

                    case AttributeFormat.Boolean:
                        // Проверка на ссылку на другой документ.
                        if (!_NewBoolFromParent.Equals(_IsFromParentDocument) || _ChangedParentValue)
                        {
                            _ChangedParentValue = false;
                            _IsFromParentDocument = _NewBoolFromParent;
                            if (_NewBoolFromParent)
                            {
                                if (_BoolControl._FieldTextBox.Tag == null)
                                {
                                    _SetDefaultValueForField(null, new TPropertyTag());
                                }
                                else
                                {
                                    try
                                    {
                                        TPropertyTag parentTag = (TPropertyTag)_BoolControl._FieldTextBox.Tag;
                                        _SetDefaultValueForField("FromParentDocument", parentTag);
                                        _ParentFieldTag = parentTag;
                                        break;
                                    }
                                    catch
                                    {
                                        _SetDefaultValueForField(null, new TPropertyTag());
                                    }

                                }
                            }
                            else
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                        }

                        // Only true is written as a value, and false clears the default.
                        if (!_NewBoolValue.Equals(_OldBoolValue))
                        {
                            _OldBoolValue = _NewBoolValue;
                            if (_NewBoolValue)
                            {
                                _SetDefaultValueForField(_NewBoolValue, new TPropertyTag());
                            }
                            else
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                        }

                        break;
                    case AttributeFormat.Date:
                    case AttributeFormat.DateTime:
                    case AttributeFormat.DateUTC:
                    case AttributeFormat.DateTimeUTC:
                        // Проверка на ссылку на другой документ.
                        if (!_NewDateFromParent.Equals(_IsFromParentDocument) || _ChangedParentValue)
                        {
                            _ChangedParentValue = false;
                            _IsFromParentDocument = _NewDateFromParent;
                            if (_NewDateFromParent)
                            {
                                if (_DateControl._FieldTextBox.Tag == null)
                                {
                                    _SetDefaultValueForField(null, new TPropertyTag());
                                }
                                else
                                {
                                    try
                                    {
                                        TPropertyTag parentTag = (TPropertyTag)_DateControl._FieldTextBox.Tag;
                                        _SetDefaultValueForField("FromParentDocument", parentTag);
                                        _ParentFieldTag = parentTag;
                                        break;
                                    }
                                    catch
                                    {
                                        _SetDefaultValueForField(null, new TPropertyTag());
                                    }
                                }
                            }
                            else
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                        }

                        // A newly selected "Not set" writes null and syncs the Now and Today
                        // flags. Otherwise a changed date is written first, and then a newly
                        // selected Now or Today marker is sent after it in the same save.
                        if (!_NotSetValueNew.Equals(_NotSetValueOld) && _NotSetValueNew)
                        {
                            _NotSetValueOld = _NotSetValueNew;
                            _IsDateNowOld = _IsDateNowNew;
                            _IsDateTodayOld = _IsDateTodayNew;

                            _SetDefaultValueForField(null, new TPropertyTag());
                        }
                        else
                        {
                            _NotSetValueOld = _NotSetValueNew;

                            if (!_NewDateValue.Equals(_OldDateValue))
                            {
                                _OldDateValue = _NewDateValue;
                                _SetDefaultValueForField(_NewDateValue, new TPropertyTag());
                            }

                            if (!_IsDateNowNew.Equals(_IsDateNowOld) && _IsDateNowNew)
                            {
                                _IsDateNowOld = _IsDateNowNew;
                                _SetDefaultValueForField("Now", new TPropertyTag());
                            }

                            if (!_IsDateTodayNew.Equals(_IsDateTodayOld) && _IsDateTodayNew)
                            {
                                _IsDateTodayOld = _IsDateTodayNew;
                                _SetDefaultValueForField("Today", new TPropertyTag());
                            }

                            // The Now and Today Old flags are synced even when they turned off, so
                            // switching from Now to a specific date is not seen as a change again.
                            _IsDateNowOld = _IsDateNowNew;
                            _IsDateTodayOld = _IsDateTodayNew;
                        }
                        break;
                    case AttributeFormat.Time:
                    case AttributeFormat.TimeUTC:
                        // Проверка на ссылку на другой документ.
                        if (!_NewTimeFromParent.Equals(_IsFromParentDocument) || _ChangedParentValue)
                        {
                            _ChangedParentValue = false;
                            _IsFromParentDocument = _NewTimeFromParent;
                            if (_NewTimeFromParent)
                            {
                                if (_TimeControl._FieldTextBox.Tag == null)
                                {
                                    _SetDefaultValueForField(null, new TPropertyTag());
                                }
                                else
                                {
                                    try
                                    {
                                        TPropertyTag parentTag = (TPropertyTag)_TimeControl._FieldTextBox.Tag;
                                        _SetDefaultValueForField("FromParentDocument", parentTag);
                                        _ParentFieldTag = parentTag;
                                        break;
                                    }
                                    catch
                                    {
                                        _SetDefaultValueForField(null, new TPropertyTag());
                                    }
                                }
                            }
                            else
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                        }

                        // Works like the date case without the Now and Today markers. "Not set"
                        // writes null, and otherwise a changed time is written.
                        if (!_NotSetValueNew.Equals(_NotSetValueOld) && _NotSetValueNew)
                        {
                            _NotSetValueOld = _NotSetValueNew;
                            _IsDateNowOld = _IsDateNowNew;
                            _IsDateTodayOld = _IsDateTodayNew;

                            _SetDefaultValueForField(null, new TPropertyTag());
                        }
                        else
                        {
                            _NotSetValueOld = _NotSetValueNew;

                            if (!_NewDateValue.Equals(_OldDateValue))
                            {
                                _OldDateValue = _NewDateValue;
                                _SetDefaultValueForField(_NewDateValue, new TPropertyTag());
                            }
                        }
                        break;
                    case AttributeFormat.ObjectReference:
                        // Проверка на ссылку на другой документ.
                        if (!_NewOIDFromParent.Equals(_IsFromParentDocument) || _ChangedParentValue)
                        {
                            _ChangedParentValue = false;
                            _IsFromParentDocument = _NewOIDFromParent;
                            if (_NewOIDFromParent)
                            {
                                if (_ObjectReferenceControl._FieldTextBox.Tag == null)
                                {
                                    _SetDefaultValueForField(null, new TPropertyTag());
                                }
                                else
                                {
                                    try
                                    {
                                        TPropertyTag parentTag = (TPropertyTag)_ObjectReferenceControl._FieldTextBox.Tag;
                                        _SetDefaultValueForField("FromParentDocument", parentTag);
                                        _ParentFieldTag = parentTag;
                                        break;
                                    }
                                    catch
                                    {
                                        _SetDefaultValueForField(null, new TPropertyTag());
                                    }
                                }
                            }
                            else
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                        }

                        // Turning the current-user state on sends its marker. Turning it off
                        // writes the OID now chosen, or null, and copies New into Old, so the
                        // final OID check below does not write it again. The department and link
                        // pairs follow the same rule.
                        if (!_IsCurrentUserNew.Equals(_IsCurrentUserOld))
                        {
                            _IsCurrentUserOld = _IsCurrentUserNew;
                            if (_IsCurrentUserNew)
                            {
                                _SetDefaultValueForField("currentUser", new TPropertyTag());
                            }
                            else
                            {
                                _OldOIDValue = _NewOIDValue;
                                if (!_NewOIDValue.IsEmptyOrUnspecified())
                                {
                                    _SetDefaultValueForField(_NewOIDValue, new TPropertyTag());
                                }
                                else
                                {
                                    _SetDefaultValueForField(null, new TPropertyTag());
                                }
                            }
                        }

                        if (!_IsCurrentDepartmentNew.Equals(_IsCurrentDepartmentOld))
                        {
                            _IsCurrentDepartmentOld = _IsCurrentDepartmentNew;
                            if (_IsCurrentDepartmentNew)
                            {
                                _SetDefaultValueForField("currentDepartment", new TPropertyTag());
                            }
                            else
                            {
                                _OldOIDValue = _NewOIDValue;
                                if (!_NewOIDValue.IsEmptyOrUnspecified())
                                {
                                    _SetDefaultValueForField(_NewOIDValue, new TPropertyTag());
                                }
                                else
                                {
                                    _SetDefaultValueForField(null, new TPropertyTag());
                                }
                            }
                        }

                        if (!_IsLinkToTheParentDocumentNew.Equals(_IsLinkToTheParentDocumentOld))
                        {
                            _IsLinkToTheParentDocumentOld = _IsLinkToTheParentDocumentNew;
                            if (_IsLinkToTheParentDocumentNew)
                            {
                                _SetDefaultValueForField("LinkToTheParentDocument", new TPropertyTag());
                            }
                            else
                            {
                                _OldOIDValue = _NewOIDValue;
                                if (!_NewOIDValue.IsEmptyOrUnspecified())
                                {
                                    _SetDefaultValueForField(_NewOIDValue, new TPropertyTag());
                                }
                                else
                                {
                                    _SetDefaultValueForField(null, new TPropertyTag());
                                }
                            }
                        }

                        // Reached with a real change only when no marker pair changed. The chosen
                        // OID is written, or null when none is chosen.
                        if (!_NewOIDValue.IsEquals(_OldOIDValue))
                        {
                            _OldOIDValue = _NewOIDValue;
                            if (!_NewOIDValue.IsEmptyOrUnspecified())
                            {
                                _SetDefaultValueForField(_NewOIDValue, new TPropertyTag());
                            }
                            else
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                        }
                        break;

                    case AttributeFormat.ObjectReferences:
                    case AttributeFormat.MultiDitionary:
                        // Same parent-link steps, using the multi-reference editor's flag and
                        // picker.
                        if (!_NewMultiOIDFromParent.Equals(_IsFromParentDocument) || _ChangedParentValue)
                        {
                            _ChangedParentValue = false;
                            _IsFromParentDocument = _NewMultiOIDFromParent;
                            if (_NewMultiOIDFromParent)
                            {
                                if (_ObjectReferencesControl._FieldTextBox.Tag == null)
                                {
                                    _SetDefaultValueForField(null, new TPropertyTag());
                                }
                                else
                                {
                                    try
                                    {
                                        TPropertyTag parentTag = (TPropertyTag)_ObjectReferencesControl._FieldTextBox.Tag;
                                        _SetDefaultValueForField("FromParentDocument", parentTag);
                                        _ParentFieldTag = parentTag;
                                        break;
                                    }
                                    catch
                                    {
                                        _SetDefaultValueForField(null, new TPropertyTag());
                                    }
                                }
                            }
                            else
                            {
                                _SetDefaultValueForField(null, new TPropertyTag());
                            }
                        }

                        // An empty list is saved as null. Old then takes a copy of New.
                        if (!Sets.Equals<DS.OID>(_NewMultiOIDValue, _OldMultiOIDValue, OID.EqualityComparer.Instance))
                        {
                            if (_NewMultiOIDValue == null
                                || _NewMultiOIDValue.Count == 0)
                                _SetDefaultValueForField(null, new TPropertyTag());
                            else
                                _SetDefaultValueForField(_NewMultiOIDValue.ToArray(), new TPropertyTag());

                            _OldMultiOIDValue = new List<DS.OID>(_NewMultiOIDValue);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Resets every Old/New pair to its "no value" marker and clears every state flag, with new
        /// list instances for the multi-reference pair. The editor references, the dirty flags and
        /// _ParentFieldTag are left unchanged.
        /// </summary>
        private void _CleanAllValues()
        {
            _OldStringValue = string.Empty;
            _NewStringValue = string.Empty;

            _OldBoolValue = false;
            _NewBoolValue = false;

            _OldInt16Value = short.MinValue;
            _NewInt16Value = short.MinValue;

            _OldInt32Value = int.MinValue;
            _NewInt32Value = int.MinValue;

            _OldInt64Value = long.MinValue;
            _NewInt64Value = long.MinValue;

            _OldDoubleValue = double.MinValue;
            _NewDoubleValue = double.MinValue;

            _OldDateValue = DateTime.MinValue;
            _NewDateValue = DateTime.MinValue;

            _IsDateNowOld = false;
            _IsDateTodayOld = false;
            _IsDateNowNew = false;
            _IsDateTodayNew = false;
            _NotSetValueOld = false;
            _NotSetValueNew = false;

            _OldCurrencyValue = new decimal(-1, -1, -1, true, 0);
            _NewCurrencyValue = new decimal(-1, -1, -1, true, 0);

            _IsCurrentUserOld = false;
            _IsCurrentUserNew = false;
            _IsCurrentDepartmentOld = false;
            _IsCurrentDepartmentNew = false;
            _IsLinkToTheParentDocumentOld = false;
            _IsLinkToTheParentDocumentNew = false;

            _OldOIDValue = OID.Unspecified;
            _NewOIDValue = OID.Unspecified;
            _OldMultiOIDValue = new List<DS.OID>();
            _NewMultiOIDValue = new List<DS.OID>();

            _IsUserDictionary = false;
            _IsDepartmentDictionary = false;

            _NewBoolFromParent = false;
            _NewStringFromParent = false;
            _NewMultiStringFromParent = false;
            _NewDecimalFromParent = false;
            _NewDateFromParent = false;
            _NewTimeFromParent = false;
            _NewOIDFromParent = false;
            _NewMultiOIDFromParent = false;
            _IsFromParentDocument = false;
            _ChangedParentValue = false; 
        }

        /// <summary>
        /// Reports unsaved changes when either the value or the parent-field link changed.
        /// </summary>
        public override bool Dirty
        {
            get { return _Dirty || _DirtyParent; }
        }

        /// <summary>
        /// Выполняет действия при закрытии формы.
        /// </summary>
        public override void Shutdown()
        {
            // Очищаем грязные метки.
            _Dirty = false;
            _DirtyParent = false;
            // The FormatDirty setter clears the descriptor only when given true, so the descriptor
            // is cleared explicitly below.
            FormatDirty = false;

            _IsActivated = false;

            // The lists are cleared in place here, while _CleanAllValues replaces them with new
            // lists.
            _OldMultiOIDValue.Clear();
            _NewMultiOIDValue.Clear();
            _CurrentAttributeDescriptionHolder = null;
            _NumberOfDecimalPlaces = -1;
            _ParentID = OID.Unspecified;
            _ParentFieldTag = new TPropertyTag();

            // Removing the Tick handler keeps a later tick from rebuilding the form after
            // shutdown.
            if (_Timer != null)
                _Timer.Tick -= new EventHandler(_Timer_Tick);

            if (_MultiTextControl != null)
            {
                _MultiTextControl.MultiTextAttribute.TextChanged -= new EventHandler(MultiTextAttribute_TextChanged);
                _MultiTextControl._FromTheParentDocumentCheckBox.CheckedChanged -= new EventHandler(MultiTextFromTheParentDocument_CheckedChanged);
                _MultiTextControl._FieldTextBox.TextChanged -= new EventHandler(_FieldTextBox_TextChanged);
            }

            if (_TextControl != null)
            {
                _TextControl.TextAttribute.TextChanged -= new EventHandler(TextAttribute_TextChanged);
                _TextControl._FromTheParentDocumentCheckBox.CheckedChanged -= new EventHandler(TextFromTheParentDocument_CheckedChanged);
                _TextControl._FieldTextBox.TextChanged -= new EventHandler(_FieldTextBox_TextChanged);
            }

            if (_DecimalControl != null)
            {
                // All five numeric handlers are removed, because removing a delegate that was
                // never added does nothing. Only the handler matching the editor's type was
                // attached.
                _DecimalControl.MaskTextBoxControl.Control.TextChanged -= new EventHandler(MaskTextBoxCurrencyControl_TextChanged);
                _DecimalControl.MaskTextBoxControl.Control.TextChanged -= new EventHandler(MaskTextBoxInt16Control_TextChanged);
                _DecimalControl.MaskTextBoxControl.Control.TextChanged -= new EventHandler(MaskTextBoxInt32Control_TextChanged);
                _DecimalControl.MaskTextBoxControl.Control.TextChanged -= new EventHandler(MaskTextBoxInt64Control_TextChanged);
                _DecimalControl.MaskTextBoxControl.Control.TextChanged -= new EventHandler(MaskTextBoxDoubleControl_TextChanged);
                _DecimalControl._FromTheParentDocumentCheckBox.CheckedChanged -= new EventHandler(DecimalFromTheParentDocument_CheckedChanged);
                _DecimalControl._FieldTextBox.TextChanged -= new EventHandler(_FieldTextBox_TextChanged);
            }

            if (_BoolControl != null)
            {
                _BoolControl.BoolAttribute.CheckedChanged -= new EventHandler(BoolAttribute_CheckedChanged);
                _BoolControl._FromTheParentDocumentCheckBox.CheckedChanged -= new EventHandler(BoolFromTheParentDocument_CheckedChanged);
                _BoolControl._FieldTextBox.TextChanged -= new EventHandler(_FieldTextBox_TextChanged);
            }

            if (_DateControl != null)
            {
                _DateControl.NowRadioButton.CheckedChanged -= new EventHandler(NowRadioButton_CheckedChanged);
                _DateControl.TodayRadioButton.CheckedChanged -= new EventHandler(TodayRadioButton_CheckedChanged);
                _DateControl.DateRadioButton.CheckedChanged -= new EventHandler(DateRadioButton_CheckedChanged);
                _DateControl.NotSetValueRadioButton.CheckedChanged -= new EventHandler(NotSetValueRadioButton_CheckedChanged);
                _DateControl.DateAttribute.ValueChanged -= new EventHandler(DateAttribute_ValueChanged);
                _DateControl._FromTheParentDocumentCheckBox.CheckedChanged -= new EventHandler(DateFromTheParentDocumentCheckBox_CheckedChanged);
                _DateControl._FieldTextBox.TextChanged -= new EventHandler(_FieldTextBox_TextChanged);
            }

            if (_TimeControl != null)
            {
                _TimeControl.TimeAttribute.ValueChanged -= new EventHandler(TimeAttribute_ValueChanged);
                _TimeControl.TimeRadioButton.CheckedChanged -= new EventHandler(TimeRadioButton_CheckedChanged);
                _TimeControl.NotSetValueRadioButton.CheckedChanged -= new EventHandler(NotSetValueTimeRadioButton_CheckedChanged);
                _TimeControl._FromTheParentDocumentCheckBox.CheckedChanged -= new EventHandler(TimeFromTheParentDocumentCheckBox_CheckedChanged);
                _TimeControl._FieldTextBox.TextChanged -= new EventHandler(_FieldTextBox_TextChanged);
            }

            if (_ObjectReferenceControl != null)
            {
                _ObjectReferenceControl.CheckBoxLinkOrCurrentUser.CheckedChanged -= new EventHandler(CheckBoxLinkOrCurrentUser_CheckedChanged);
                _ObjectReferenceControl.ObjectReferenceAttribute.OnValueChanged -= new EventHandler(ObjectReferenceAttribute_OnValueChanged);
                _ObjectReferenceControl._FromTheParentDocumentCheckBox.CheckedChanged -= new EventHandler(ObjectReferenceFromTheParentDocument_CheckedChanged);
                _ObjectReferenceControl._FieldTextBox.TextChanged -= new EventHandler(_FieldTextBox_TextChanged);
            }

            if (_ObjectReferencesControl != null)
            {
                _ObjectReferencesControl.ObjectReferencesAttribute.OnValueChanged -= new EventHandler(ObjectReferencesAttribute_OnValueChanged);
                _ObjectReferencesControl._FromTheParentDocumentCheckBox.CheckedChanged -= new EventHandler(ObjectReferencesFromTheParentDocument_CheckedChanged);
                _ObjectReferencesControl._FieldTextBox.TextChanged -= new EventHandler(_FieldTextBox_TextChanged);
            }

            base.Shutdown();
        }

        #endregion

        /// <summary>
        /// The full type name identifies this form. DocumentTypeFieldForm.UniqueName is used the
        /// same way in InstallInContainerComplete to find a form view in the container.
        /// </summary>
        public static readonly string UniqueName = typeof(DefaultValueForm).ToString();
    }
}
