/*
 * Keeps the calculated fields of a document card up to date while the card is shown as an inplace
 * preview, without showing any control of its own. Init finds the card form through the host
 * window, reads each attribute's DependsOn list from the session, and records calculated fields,
 * their dependencies and the tags of both. When the preview form is first activated, the
 * calculated fields are made read-only and the form subscribes to field changes. From then on each
 * edit of a dependency sends the current card values to the CalculatedFields module and writes the
 * result back. Server-side changes to calculated fields trigger a reload of those fields, and
 * Shutdown undoes every subscription. DocumentCardPhantomFormInfo registers the form as hidden and
 * inplace for the document category.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DS;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using System.ComponentModel;

namespace Dravodor.JalmeZo.CalculatedFields.Plugin
{
    /// <summary>
    /// Форма быстрого доступа расчетных полей
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class DocumentCardPhantomForm : BasePropertiesControl, IObjectContainerNotifierEx
    {
        #region Фиелды

        /// <summary>
        /// Форма-контейнер фонового окна быстрого просмотра карточки документа
        /// </summary>
        private IInplaceFormView _DocumentCardFormView;

        /// <summary>
        /// Dependence properties object
        /// </summary>
        private Dictionary<AttributeDescription, OID[]> _AttributeOIDOnDependsOn = new Dictionary<AttributeDescription, OID[]>();

        /// <summary>
        /// Maps an attribute OID to its property tag, for calculated fields and for the attributes
        /// they depend on; filled in Init and read in _Recalculate to find card fields by tag.
        /// </summary>
        private Dictionary<OID, TPropertyTag> _AttributeOIDOnTag = new Dictionary<OID, TPropertyTag>();

        /// <summary>
        /// Event manager
        /// </summary>
        private IEventManager _EventManager;
        
        /// <summary>
        /// Модуль расчетных полей запущен.
        /// </summary>
        private bool _IsStartedCalculatedFieldsModule;

        /// <summary>
        /// DocumentCard Inplace Form
        /// </summary>
        private IDocumentCardInplaceForm _DocumentCardInplaceForm;

        /// <summary>
        /// Контейнер компонентов формы
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Свойства

        /// <summary>
        /// Контрол формы
        /// </summary>
        public override System.Windows.Forms.Control Control
        {
            // The form has no visual part, so no control is supplied to the host.
            get { return null; }
        }

        /// <summary>
        /// Форма-контейнер карточки документа
        /// </summary>
        private IDocumentCardInplaceForm DocumentCardInplaceForm
        {
            get
            {
                // A found card form is cached; a null result is not, so every access repeats the
                // lookup until the preview card exists.
                if (_DocumentCardInplaceForm != null)
                    return _DocumentCardInplaceForm;

                // Without a view site there is no host window to search yet.
                if (ViewSite == null)
                    return null;

                IDocumentCardInplaceForm inplaceForm = null;

                // окно предпросмотра по времени обязательно будет позже создано, чем это поле, 
                // поэтому связываем с контейнерами
                IForm2 form = ViewSite.ContextForm as IForm2;

                // Only IForm2 hosts are searched; any other host yields null and nothing is
                // cached.
                if (form == null)
                    return null;

                IInplaceFormView formView = null;

                // контейнер MasterForm
                IDefaultWindowForm masterForm = form as IDefaultWindowForm;

                if (masterForm != null)
                {
                    // A master window is searched across its whole inplace form collection.
                    inplaceForm = _GetDocumentCardInplaceForm(masterForm.InplaceFormCollectionContainer, out formView);
                }
                else
                {
                    // объектный контейнер
                    IObjectContainerInplaceForm container = form as IObjectContainerInplaceForm;

                    if (container != null)
                    {
                        // An object container is searched only through its current preview form;
                        // with no preview open the result stays null.
                        if (container.FormPreviewSupport.CurrentInplaceForm != null)
                            inplaceForm = _GetDocumentCardInplaceForm(container.FormPreviewSupport.CurrentInplaceForm, out formView);
                    }
                }

                // Both fields are overwritten together on every lookup, so the form view always
                // belongs to the last lookup, even when that lookup found nothing.
                _DocumentCardFormView = formView;
                _DocumentCardInplaceForm = inplaceForm;

                return inplaceForm;
            }
        }
        #endregion

        #region Методы

        /// <summary>
        /// Конструктор
        /// </summary>
        public DocumentCardPhantomForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Запуск формы
        /// </summary>
        /// <param name="objectHolder">holds an object</param>
        /// <param name="objectSite">низкоуровневый доступ к объекту с которым работает форма</param>
        /// <param name="creation">динамическое создание.</param>
        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);

            // If no card form is found, Init stops here: no dependency maps are filled and no
            // events are wired, so the form then does nothing.
            if (DocumentCardInplaceForm == null)
                return;


            // preview form (container form) event
            if (_DocumentCardFormView != null)
                _DocumentCardFormView.OnInplaceFormActivated += _DocumentCardFormView_OnInplaceFormActivated;


            var attributes = ObjectHolder.Category.Attributes;
            // A category without attributes has no calculated fields to track.
            if (attributes == null || attributes.Length == 0)
                return;


            // The initializer already creates this map, so this branch only runs if the field was
            // set to null, which Shutdown does.
            if (_AttributeOIDOnTag == null)
                _AttributeOIDOnTag = new Dictionary<OID, TPropertyTag>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);


            IJalmeZoSession session = ObjectHolder.Session;
            var categoriesManager = session.ObjectDataManager;

            // found all dependence attributions
            var attributionOIDs = new OID[attributes.Length];
            for (int i = 0; i < attributes.Length; i++)
            {
                attributionOIDs[i] = attributes[i].AttributeDescription.AttributeOID;
            }

            // One batch request reads DependsOn for every attribute; the result is indexed like
            // attributionOIDs, and each entry holds one value per requested tag, so element [0] is
            // DependsOn.
            var dependsOnValueHolders = session.GetObjectsProperties(attributionOIDs,
                                                                     new[]
                                                                         {
                                                                             CalculatedField.Attributes.DependsOn.Tag
                                                                         });

            for (int i = 0; i < attributes.Length; i++)
            {
                var dependsOnValueHolder = dependsOnValueHolders[i];

                if (dependsOnValueHolder == null || dependsOnValueHolder.Length == 0)
                    continue;

                // An attribute counts as a calculated field only when its DependsOn property
                // exists.
                if (dependsOnValueHolder[0].Exists)
                {
                    // изначально добавляем расчетное поле, ибо в случае, когда у расчетного поля нет props
                    TPropertyTag dependTPropertyTag;
                    // The TryGetValue check keeps the first tag recorded for an OID, so a later
                    // entry never replaces it.
                    if (!_AttributeOIDOnTag.TryGetValue(attributes[i].AttributeDescription.AttributeOID, out dependTPropertyTag))
                    {
                        _AttributeOIDOnTag[attributes[i].AttributeDescription.AttributeOID] = attributes[i].AttributeDescription.Tag;
                    }    

                    var attributeOIDs = dependsOnValueHolder[0].Property.GetMVoidVal();
                    // Only the Tag field is requested; descriptions are read by index j, so the
                    // result is taken to match attributeOIDs in order and length.
                    AttributeDescription[] attributeDescriptions = ObjectHolder.Session.ObjectDataCategoriesManager.GetAttributeDescriptions(attributeOIDs, AttributeDescription.Fields.Tag);

                    for (int j = 0; j < attributeOIDs.Length; j++)
                    {
                        TPropertyTag descriptionTag;
                        if (!_AttributeOIDOnTag.TryGetValue(attributeOIDs[j], out descriptionTag))
                        {
                            _AttributeOIDOnTag[attributeOIDs[j]] = attributeDescriptions[j].Tag;
                        }     
                    }
                    
                    if (_AttributeOIDOnDependsOn == null)
                        _AttributeOIDOnDependsOn = new Dictionary<AttributeDescription, OID[]>();

                    // The key is the calculated field and the value its full dependency list, for
                    // example a total that depends on the OIDs of price and quantity.
                    _AttributeOIDOnDependsOn[attributes[i].AttributeDescription] = attributeOIDs;
                }
            }

            // The flag is reset on each Init and stays false when there are no calculated fields
            // or the module is missing or not started; while it is false, field edits trigger no
            // recalculation.
            _IsStartedCalculatedFieldsModule = false;

            if (_AttributeOIDOnDependsOn != null && _AttributeOIDOnDependsOn.Count > 0)
            {
                Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation externalModule = null;

                try
                {
                    // A NotFound exception from this lookup is swallowed below, leaving the flag
                    // false.
                    externalModule = ObjectHolder.Session.ExternalModuleManager.GetExternalModuleByName("CalculatedFields");

                    if (externalModule != null &&
                        externalModule.Status == Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation.StatusEnum.Started)
                    {
                        _IsStartedCalculatedFieldsModule = true;
                    }
                }
                catch (Dravodor.JalmeZo.ApplicationServer.ExternalModules.NotFound)
                {
                }
            }

            _EventManager = ObjectHolder.Session.EventManager; 
            // Subscribing to container events routes server-side changes to OnRowsModified;
            // Shutdown unsubscribes.
            _EventManager.AdviseOnContainerEvents(this);
        }

        /// <summary>
        /// Событие перед открытием окна предпросмотра карточки документа(для работы с событями карточки документа)
        /// </summary>
        private void _DocumentCardFormView_OnInplaceFormActivated()
        {
            #region Отказ от событий окна предпросмотра

            // отказ от событий окна предпросмотра
            if (_DocumentCardFormView != null)
                _DocumentCardFormView.OnInplaceFormActivated -= _DocumentCardFormView_OnInplaceFormActivated;

            #endregion

            // Подключение к событиям карточки документа
            _AdviceOnEvents();

            // A card with no calculated fields needs neither read-only marking nor an initial
            // calculation.
            if (_AttributeOIDOnDependsOn == null || _AttributeOIDOnDependsOn.Count == 0)
                return;

            // make readonly the calculated fields
            foreach (var item in _AttributeOIDOnDependsOn)
            {
                // Fields are looked up by tag; a calculated field that is not on the card gives
                // null and is skipped.
                var field = DocumentCardInplaceForm.DocumentCardView.Fields[item.Key.Tag];

                if (field != null)
                {
                    field.ReadOnly = true;

                    // A new object gets an initial value by recalculating from its first
                    // dependency; _Recalculate then updates every calculated field whose list
                    // contains that OID, so shared dependencies can cause repeated calculations.
                    // Unlike field edits, this path does not check whether the module is started;
                    // any failure is caught in _Recalculate and clears the field.
                    if (ObjectHolder.IsNew && item.Value != null && item.Value.Length > 0)
                    {
                        _Recalculate(item.Value[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Событие после изменения значения поля документа(для работы с событями карточки документа)
        /// </summary>
        /// <param name="sender">отработавший объект</param>
        /// <param name="e">параметры события</param>
        private void DocumentCardPhantomForm_AfterFieldChanged(object sender, FieldChangeEventArgs e)
        {
            // After Shutdown the map is null, so late events are ignored.
            if (_AttributeOIDOnDependsOn == null || _AttributeOIDOnDependsOn.Count == 0)
                return;

            // Edits are not recalculated when the CalculatedFields module was not found running
            // during Init.
            if (!_IsStartedCalculatedFieldsModule)
                return;

            if (e.DocumentCardField == null || e.DocumentCardField.Attribute == null)
                return;

            IDocumentCardField senderField = e.DocumentCardField;

            // The edited attribute's OID selects which calculated fields depend on it.
            _Recalculate(senderField.Attribute.AttributeDescription.AttributeOID);
        }

        /// <summary>
        /// Пересчитать значение расчетного поля
        /// </summary>
        private void _Recalculate(OID attributeOID)
        {
            // Each calculated field whose dependency list contains the changed OID is recomputed
            // from the current card values of all its dependencies.
            foreach (var item in _AttributeOIDOnDependsOn)
            {
                // dependence contains sender attribute
                if (item.Value.Contains(attributeOID))
                {
                    // Properties and display names are added in pairs, so both arrays stay
                    // parallel even when some dependencies are skipped.
                    List<ObjectProperty> depsProperties = new List<ObjectProperty>();
                    List<string> depsNames = new List<string>();

                    for (int i = 0; i < item.Value.Length; i++)
                    {
                        TPropertyTag tag;
                        if (_AttributeOIDOnTag.TryGetValue(item.Value[i], out tag))
                        {
                            var depField = DocumentCardInplaceForm.DocumentCardView.Fields[tag];

                            // Dependencies missing from the card or holding no value are left out,
                            // so the module may get fewer values than the field depends on.
                            if (depField != null && depField.Value != null)
                            {
                                var prop = new ObjectProperty();

                                prop.PropertyTag = tag;

                                prop.Value = new PropertyValue();

                                // Each card value is converted to the property value type matching
                                // its attribute format.
                                switch (depField.Attribute.Format)
                                {
                                    case AttributeFormat.Int16:
                                        prop.Value.SetiVal((short)depField.Value);
                                        break;

                                    case AttributeFormat.Int32:
                                        prop.Value.SetlVal((int)depField.Value);
                                        break;

                                    case AttributeFormat.Int64:
                                        prop.Value.SetliVal((long)depField.Value);
                                        break;

                                    case AttributeFormat.Double:
                                        // Double fields hold a decimal on the card, so the boxed
                                        // value is unboxed as decimal first; unboxing it straight
                                        // to double would throw.
                                        decimal decimalOfDoubleValue = (decimal)depField.Value;
                                        prop.Value.SetdblVal((double)decimalOfDoubleValue);
                                        break;

                                    case AttributeFormat.Currency:
                                        // Currency is passed as the OLE scaled integer, for
                                        // example 12.34m becomes 123400.
                                        prop.Value.SetcurVal(decimal.ToOACurrency((decimal)depField.Value));
                                        break;

                                    case AttributeFormat.Date:
                                    case AttributeFormat.DateTime:
                                        DateTime dateValue = (DateTime)depField.Value;
                                        // Plain date formats are converted as local time, the UTC
                                        // formats below as UTC.
                                        prop.Value.SettVal(dateValue.ToFileTime());
                                        break;

                                    case AttributeFormat.DateUTC:
                                    case AttributeFormat.DateTimeUTC:
                                        DateTime utcDateValue = (DateTime)depField.Value;
                                        prop.Value.SettVal(utcDateValue.ToFileTimeUtc());
                                        break;
                                }

                                // Formats without a case above are still added, with an unset
                                // value.
                                depsProperties.Add(prop);
                                depsNames.Add(depField.Attribute.DisplayName);
                            }
                        }
                    }

                    var calcField = DocumentCardInplaceForm.DocumentCardView.Fields[item.Key.Tag];

                    // A calculated field that is not on the card is skipped, and the calculated
                    // fields after it in the dictionary are still recalculated for this change.
                    if (calcField == null)
                        continue;

                    // A fresh module interface is fetched for each matching calculated field and
                    // released by the using block.
                    using (var dvcProxy = (ICalculatedFieldsManager)ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface("CalculatedFields", typeof(ICalculatedFieldsManager).FullName))
                    {
                        try
                        {
                            // The module gets the category, the calculated attribute's OID and
                            // tag, and the collected dependency values with their display names.
                            var resultProperty = dvcProxy.GetCalculatedValueForField(ObjectHolder.CategoryId,
                                item.Key.AttributeOID, item.Key.Tag, depsProperties.ToArray(), depsNames.ToArray());

                            // The result is read according to the calculated field's format;
                            // formats without a case here leave the field's value unchanged.
                            switch (calcField.Attribute.Format)
                            {
                                case AttributeFormat.Int16:
                                    short shortValue = resultProperty.Value.GetiVal();
                                    calcField.Value = shortValue;
                                    break;

                                case AttributeFormat.Int32:
                                    int intValue = resultProperty.Value.GetlVal();
                                    calcField.Value = intValue;
                                    break;

                                case AttributeFormat.Int64:
                                    long llValue = resultProperty.Value.GetliVal();
                                    calcField.Value = llValue;
                                    break;

                                case AttributeFormat.Double:
                                    double dValue = resultProperty.Value.GetdblVal();

                                     if (calcField.AttributeDescription.NumberOfDecimalPlaces==null)
                                    {
                                        calcField.Value = dValue;
                                    }
                                     else
                                     {
                                         // Rounding uses the attribute's decimal places; with 2
                                         // places, 3.14159 becomes 3.14.
                                         calcField.Value = Math.Round(dValue, calcField.AttributeDescription.NumberOfDecimalPlaces.Value);
                                     }

                                    break;

                                case AttributeFormat.Currency:
                                    // The OLE currency integer is scaled back, so 123400 becomes
                                    // 12.34m.
                                    decimal curValue = decimal.FromOACurrency(resultProperty.Value.GetcurVal());
                                    calcField.Value = curValue;
                                    break;
                            }
                        }
                        catch
                        {
                            // Any failure, in the module call or in reading the result, clears the
                            // calculated field.
                            calcField.Value = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Подключиться к событиям
        /// </summary>
        private void _AdviceOnEvents()
        {
            // Only called from the activation handler, which runs after Init found the card form,
            // so the property is expected to be non-null here.
            DocumentCardInplaceForm.AfterFieldChanged += DocumentCardPhantomForm_AfterFieldChanged;
        }

        /// <summary>
        /// Отключиться от событий
        /// </summary>
        private void _UnadviceFromEvents()
        {
            // The property may repeat the lookup here; with no card form found there is nothing to
            // unsubscribe.
            if (DocumentCardInplaceForm == null)
                return;

            DocumentCardInplaceForm.AfterFieldChanged -= DocumentCardPhantomForm_AfterFieldChanged;
        }

        /// <summary>
        /// Получить перечень экземпляров IDocumentCardInplaceForm
        /// </summary>
        /// <param name="container">коллекция контейнеров in place форм</param>
        private IDocumentCardInplaceForm _GetDocumentCardInplaceForm(IInplaceFormCollectionContainer container,
            out IInplaceFormView formView)
        {
            IDocumentCardInplaceForm inplaceForm = null;
            formView = null;

            // The first view whose inplace form is a document card is returned; formView stays
            // null if there is none.
            foreach (var item in container)
            {
                IInplaceFormView iformView = item as IInplaceFormView;

                if (iformView != null && iformView.InplaceForm != null)
                {
                    // The as-cast reassigns inplaceForm on each view, so a view holding another
                    // form type resets it to null.
                    inplaceForm = iformView.InplaceForm as IDocumentCardInplaceForm;

                    if (inplaceForm != null)
                    {
                        formView = iformView;
                        break;
                    }
                }
            }

            return inplaceForm;
        }

        /// <summary>
        /// Уничтожение формы
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

            // Unsubscribing goes through the property, which uses the cached card form.
            _UnadviceFromEvents();

            // The activation handler is removed as well, in case the preview was never activated
            // and the handler never removed itself.
            if (_DocumentCardFormView != null)
                _DocumentCardFormView.OnInplaceFormActivated -= _DocumentCardFormView_OnInplaceFormActivated;

            if (_AttributeOIDOnDependsOn != null && _AttributeOIDOnDependsOn.Count > 0)
            {
                _AttributeOIDOnDependsOn.Clear();
            }
            // Nulling the maps makes the event handlers and OnRowsModified return early if they
            // are called after shutdown.
            _AttributeOIDOnDependsOn = null;

            if (_AttributeOIDOnTag != null && _AttributeOIDOnTag.Count > 0)
            {
                _AttributeOIDOnTag.Clear();
            }
            _AttributeOIDOnTag = null;

            if (_EventManager != null)
            {
                // Stops server container events from reaching this form; the manager reference is
                // dropped so this runs only once.
                _EventManager.UnadviseFromContainerEvents(this);
                _EventManager = null;
            }
        }

        /// <summary>
        /// Добавлены новые объекты
        /// </summary>
        public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
        {
        }

        /// <summary>
        /// Удалены объекты
        /// </summary>
        public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
        }

        /// <summary>
        /// Изменены объекты
        /// </summary>
        public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            // only dependences fields matters

            if (_AttributeOIDOnDependsOn == null || _AttributeOIDOnDependsOn.Count == 0)
                return;

            // A set collects each calculated field's tag once, however many events mention it.
            HashSet<TPropertyTag> refreshTags = new HashSet<TPropertyTag>();
            HashSet<OID> refreshOids = new HashSet<OID>();

            // objectOIDs and modifiedTags are indexed with the same i as events, so the three
            // arrays are taken to be parallel.
            for (int i = 0; i < events.Length; i++)
			{
                // intrest only itemId
                if (ObjectHolder.Id.IsEquals(objectOIDs[i]))
                {
                    foreach (var item in _AttributeOIDOnDependsOn)
                    {
                        for (int j = 0; j < modifiedTags[i].Length; j++)
                        {
                            // match by attribute tag
                            if (item.Key.Tag.IsEquals(modifiedTags[i][j]))
                            {
                                // Only calculated-field tags are collected; a server change to a
                                // dependency alone causes no reload here.
                                refreshTags.Add(item.Key.Tag);
                                refreshOids.Add(item.Key.AttributeOID);
                            }
                        }
                    }
                }
			}

            // need refresh
            if (refreshTags.Count > 0)
            {
                // Only the changed calculated fields are reloaded on the card, not the whole card.
                DocumentCardInplaceForm.Reload(refreshTags.ToArray()); 
            }           
        }

        /// <summary>
        /// Выполнить действие
        /// </summary>
        /// <param name="actionUniqueName">UniqueName действия</param>
        public override void ActionPerform(string actionUniqueName)
        {
            // No actions of its own; every action goes to the base control.
            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        /// <param name="disposing">освобождать управляемые ресурсы</param>
        protected override void Dispose(bool disposing)
        {
            // Container components are released only when disposing managed resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Инициализация компонентов формы
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }


    /// <summary>
    /// Информация о конструкторе формы
    /// </summary>
    public class DocumentCardPhantomFormInfo : IFormInfo, ICommandsInfo
    {
        /// <summary>
        /// UniqueName формы
        /// </summary>
        public static readonly string UniqueName = typeof (DocumentCardPhantomForm).FullName;

        #region Интерфейс IFormInfo

        /// <summary>
        /// Контекст формы
        /// </summary>
        public FormContext Context
        {
            // Hidden and Inplace: the form runs inside the card preview without its own visible
            // window.
            get { return FormContext.Hidden | FormContext.Inplace; }
        }

        /// <summary>
        /// Приоритет формы
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Создать экземпляр формы
        /// </summary>
        public IForm CreateInstance()
        {
            // Each call makes a new form, so each card preview gets its own dependency maps and
            // subscriptions.
            return new DocumentCardPhantomForm();
        }

        /// <summary>
        /// Клонировать экземпляр формы
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Иконка формы
        /// </summary>
        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        #endregion 

        #region Реализация интерфейса IExtensionContextInfo

        /// <summary>
        /// Уникальное имя контекста
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Имя типа контекста 
        /// </summary>
        public string Name
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Описание контекста
        /// </summary>
        public string Description
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Допустимые категори объектов БИЗ
        /// null - для всех
        /// </summary>
        public string[] CategoryNames
        {
            // для категории "документ"
            get
            {
                // The form is offered only for the document category.
                return new string[] { "JalmeZo.Business logic.Document" };
            }
        }

        /// <summary>
        /// Допустимые атрибуты категории
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null; //все 
        }

        #endregion

        #region Интерфейса ICommandsInfo

        /// <summary>
        /// Информация о доступных действиях
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> allActionInfos = new List<IActionInfo>();
                // A new array holding the base control's actions is built on each read.
                allActionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                return allActionInfos.ToArray();
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Конструктор
        /// </summary>
        public DocumentCardPhantomFormInfo()
        {
        }

        #endregion
    }
}
