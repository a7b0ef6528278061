/*
 * Shows a document's signature records in an embedded container and lets users either sign the
 * document themselves or add signature records for other users through a route wizard. The Sign
 * action checks the shared signatures storage for a record by the acting user for this document.
 * If there is none, it creates a record, fills it in, saves it and links it to the document's
 * signatures attribute. CreateObject sets up a route wizard with this form as its site, and the
 * wizard calls back into SaveRoute, ApplyRoutePointExecutor and OnAfterSave while its dialog runs.
 * Group membership read on activation decides which actions UpdateActionsButtons enables, and the
 * storage holder is opened lazily and released on Shutdown or Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using SG = SourceGrid;
using SGRC = SourceGrid.Cells.Real;
using SGR = SourceGrid.Cells.Real;
using SGK = SourceGrid.Cells;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.Groups;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.Signature;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.Signature.Attributes;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.SignaturesStorage;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock;
using Dravodor.TemplateLibrary;
using System.Linq;
using static Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl;
using ASD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using ASSM = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.SignaturesStorage;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentSignature
{
    public class DocumentSignatureInplaceContainerForm : ObjectContainer.PreviewInplaceContainerForm.PreviewInplaceContainerForm, IRouteWizardSite
    {
        /// <summary>
        /// Full type name returned by FormUniqueName as this form's key; the field is static and
        /// not readonly, so assigning it changes the key for every instance.
        /// </summary>
        public static string UniqueName = typeof(DocumentSignatureInplaceContainerForm).FullName;
        private ICategoryDescriptionHolder _CategorySignature;
        private Dravodor.FUIS.Action _ActionSign;
        protected FUIS.Action _ActionSeparator;
        /// <summary>
        /// Holder of the signatures storage object; null until SignEntryStorage is first read, and
        /// disposed and reset to null in Shutdown or Dispose.
        /// </summary>
        private IObjectHolder _SignEntryStorage;
        /// <summary>
        /// Set only while CreateObject runs the wizard; SaveRoute returns early when it is null, so
        /// route saving only acts during that dialog.
        /// </summary>
        private IRouteWizard _RouteWizard;
        /// <summary>
        /// Cached group membership filled by _InitializeUserPermisions; both flags stay false until
        /// ActivateRoutine runs, so UpdateActionsButtons keeps Sign, Add and Delete disabled until
        /// then.
        /// </summary>
        private bool _IsUserHaveAuthorityDocumentsSign;
        private bool _IsUserDocumentsSignatureOperators;
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager(typeof(DocumentSignatureInplaceContainerForm));
            SuspendLayout();
            // 
            // DocumentSignatureInplaceContainerForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "DocumentSignatureInplaceContainerForm";
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Shutdown disposes the same holder; resetting it to null in both places keeps a later
            // call from disposing it twice.
            if (disposing && _SignEntryStorage != null)
            {
                _SignEntryStorage.Dispose();
                _SignEntryStorage = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public DocumentSignatureInplaceContainerForm()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Свойство. Возвращает атрибут, содержащий данные контейнера.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (ObjectHolder == null)
                {
                    return null;
                }
                // Reads the document's signatures attribute straight from the holder's indexer, so
                // the held object must have that attribute for a non-null holder.
                return ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.DocumentWithSignature.Attributes.DocumentSignatures.Tag].Attribute;
            }
        }

        /// <summary>
        /// Адаптация кода ObjectContainer под DocumentSignatureInplaceContainerForm
        /// Внимание! Для корректной работы DocumentSignatureInplaceContainerForm необходимо:
        /// 1. Установить для элементов управления DocumentSignatureInplaceContainerForm свойство "Modifiers"
        /// на "Protected".
        /// 2. Переопределить свойство FormUniqueName.
        /// </summary>
        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        protected override string MessageBoxCaption
        {
            get
            {
                return Resource.DocumentSignatureInplaceContainerFormName;
            }
        }

        protected override string[] StandardActionNamesToHide
        {
            get
            {
                // Only the standard delete-object action is hidden; delete-reference stays and is
                // relabelled as Delete in InitializeActionsButtons.
                return new string[] {
                    StandardActionNames.ActionDeleteObject
                };
            }
        }

        /// <summary>
        /// Инициализация действий выполняемых интерфейсными кнопками
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            _ActionSign = new FUIS.Action();
            _ActionSign.Name = ActionNames.ActionSign;
            _ActionSign.Description = Resource.ActionSignDescription;
            _ActionSign.Image = Resource.ImageSign;
            _ActionSign.Text = Resource.ActionSignText;
            // Signing runs in _ActionSign_Perform; it is enabled only for users with signing
            // authority, see UpdateActionsButtons.
            _ActionSign.Perform += _ActionSign_Perform;

            // The separator and Sign action are appended before the base call runs.
            _ActionSeparator = BasePropertiesControl.ActionSeparator;
            _ActionManager.AppendAction(_ActionSeparator);
            _ActionManager.AppendAction(_ActionSign);

            // добавляем обработчики событий
            base.InitializeActionsButtons();
            // Opening a record from this container is switched off entirely, both hidden and
            // disabled.
            _ActionOpenObject.Visible = false;
            _ActionOpenObject.Enabled = false;

            // меняем названия, описания и картинки для событий
            _ActionCreateObject.Text = Resource.ActionAddText;
            _ActionCreateObject.Image = Resource.ImageAdd;
            _ActionCreateObject.Description = Resource.ActionAddDescription;
            _ActionDeleteReference.Text = Resource.ActionDeleteText;
            _ActionDeleteReference.Description = Resource.ActionDeleteDescription;
            _ActionDeleteReference.Image = Resource.ImageDelete;
        }

        /// <summary>
        /// Opens the storage object with an empty attribute list on first read and caches it;
        /// ObjectHolder and its session must exist by then. Records from both the Sign action and
        /// the wizard are created under this storage's Entries attribute.
        /// </summary>
        private IObjectHolder SignEntryStorage
        {
            get
            {
                if (_SignEntryStorage == null)
                {
                    _SignEntryStorage = ObjectHolder.Session.OpenObject(
                        Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.SignaturesStorage.Objects.EntryStorage, new IAttributeDescriptionHolder[0]);
                }
                return _SignEntryStorage;
            }
        }

        private void _ActionSign_Perform(object sender, EventArgs e)
        {
            using (new FUIS.SystemWaitCursor())
            {
                // The duplicate check matches Entries children of the storage whose author equals
                // the acting user and whose document equals this document, joined with AND. For
                // example, if this user already has one record for this document, count is 1, the
                // message is shown and no record is created.
                OID userOID = ObjectHolder.Session.ActAsUserOID;
                PropertyRestrictionHelper authorRestriction =
                    new PropertyRestrictionHelper(SignatureAuthor.Tag, userOID, DS.relopEQ.ConstVal);
                PropertyRestrictionHelper documentRestriction =
                    new PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.Signature.Attributes.Document.Tag,
                        ObjectHolder.Id, DS.relopEQ.ConstVal);
                TableRestrictionHelper tableRestriction = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { authorRestriction, documentRestriction });
                int count = ObjectHolder.Session.ObjectDataManager.GetChildrenCount(Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.SignaturesStorage.Objects.EntryStorage, Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.SignaturesStorage.Attributes.Entries.Tag, tableRestriction.GetTableRestriction());
                if (count > 0)
                {
                    MessageBox.Show(Resource.AlreadySigned, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The record is created under the storage's Entries attribute with the category
                // the container holds, and its holder is disposed when the block ends.
                using (IObjectHolder newRecord = SignEntryStorage.CreateObject(SignEntryStorage.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.SignaturesStorage.Attributes.Entries.Tag],
                                                                               ObjectContainerControl.ObjectContainer.ContainerAttribute.ContainedCategory))
                {
                    // Для объекта-записи выставляем маршрут для себя
                    ApplyRoutePointExecutor(newRecord, ObjectHolder.Session.ActAsUserOID);
                    // Для объекта-записи выставляем дату создания
                    newRecord[SignatureDate.Tag].DateValue = ObjectHolder.Session.Session.UTCTime.ToLocalTime();
                    // Выставляем отображаемое имя для созданного объекта
                    IPropertyValueHolder oDisplay = newRecord[SignatureAuthor.Tag].ObjectDisplayValue;
                    // The display name is built from the author's display string, or an empty
                    // string when the author has no display value, plus the date set just above.
                    newRecord[JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue =
                        Helper.GetFormattedDisplayName(oDisplay.Exists ? oDisplay.Property.GetstrVal() : "",
                        newRecord[SignatureDate.Tag].DateValue);
                    // Commit is called only when a transaction object is returned; on null, the
                    // save and link below run without a commit here.
                    using (ApplicationServer.ITransaction transaction = ObjectHolder.Session.TransactionManager.BeginTransactionIfNotExist())
                    {
                        // сохраняем изменения
                        newRecord.SaveChanges();
                        // Для объекта-контейнера добавляем созданный объект-запись
                        ObjectHolder.Session.ObjectDataManager.AddChild(ObjectHolder.Id,
                            ObjectContainerControl.ObjectContainer.ContainerAttribute.Tag, newRecord.Id);
                        if (transaction != null) transaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Запуск создания объекта
        /// </summary>
        public override void CreateObject()
        {
            using (new FUIS.SystemWaitCursor())
            {
                try
                {
                    // Kept in the field so that SaveRoute and the other site callbacks reach the
                    // same wizard; the finally resets it to null after the using has disposed it.
                    _RouteWizard = ViewSite.BusinessLogic.CreateRouteWizard();
                    using (_RouteWizard)
                    {
                        IPersistComponentSettings settings = _RouteWizard as IPersistComponentSettings;

                        IJalmeZoSession session = ObjectHolder.Session;
                        _RouteWizard.RouteObject = SignEntryStorage;
                        _RouteWizard.WizardSite = this;
                        _RouteWizard.Caption = Resource.ActionAddDescription;
                        _RouteWizard.Session = session;

                        // The user picker allows several users and is limited to the group with
                        // signing authority; CanCreatePointToMySelf lets the acting user be picked
                        // as well.
                        _RouteWizard.DepartmentControl.MultiSelect = true;
                        _RouteWizard.DepartmentControl.RestrictUserGroup = AuthorityDocumentsSign.OID;
                        _RouteWizard.CanCreatePointToMySelf = true;
                        _RouteWizard.RoutePointsCategory = ObjectContainerControl.ObjectContainer.ContainerAttribute.ContainedCategory;
                        _RouteWizard.RoutePointContainerAttribute = SignEntryStorage.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.SignaturesStorage.Attributes.Entries.Tag];
                        // Used as a set of author OIDs with null values and the OID equality
                        // comparer. Each existing record's author is added, so users who already
                        // have a record are hidden in the picker; for example, two records by one
                        // user give one key and one hidden user.
                        Dictionary<OID, object> authors = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                        IObjectHolder[] childrenObjects = _ObjectContainerControl.ObjectContainer.QueryObjects(0, true);
                        if (childrenObjects != null && childrenObjects.Length > 0)
                        {
                            for (int childrenObjects_i = 0; childrenObjects_i < childrenObjects.Length; childrenObjects_i++)
                            {
                                IObjectPropertyHolder authorProperty = childrenObjects[childrenObjects_i][SignatureAuthor.Tag];
                                if (authorProperty != null && authorProperty.Exists)
                                {
                                    authors[authorProperty.OID] = null;
                                }
                            }
                        }
                        // HiddenUsers is assigned only when at least one author was found;
                        // otherwise the picker keeps its default.
                        if (authors.Count != 0)
                        {
                            _RouteWizard.DepartmentControl.HiddenUsers = Sets.GetKeyArray(authors);
                        }

                        // Settings keyed by this form's full type name are loaded before the
                        // dialog and saved after it closes, only when the wizard implements
                        // IPersistComponentSettings; if ShowDialog throws, the save is skipped.
                        if (settings != null)
                        {
                            settings.SettingsKey = GetType().FullName;
                            settings.LoadComponentSettings();
                        }

                        _RouteWizard.WizardMasterForm.ShowDialog();

                        if (settings != null)
                        {
                            settings.SaveComponentSettings();
                        }
                    }
                }
                catch (JalmeZoObjectLockedException e)
                {
                    // Only lock exceptions are handled here, shown with the adding-entries
                    // context; any other exception passes on after the finally has cleared the
                    // wizard field.
                    UIException.ShowJalmeZoObjectLockedException(ObjectHolder.Session, e, Resource.AddingEntries);
                }
                finally
                {
                    _RouteWizard = null;
                }
            }
        }

        /// <summary>
        /// Удаляет выделенные объекты из контейнера
        /// </summary>
        public override void DeleteSelectedObjects()
        {
            // Without a container attribute the call does nothing.
            if (ObjectContainerControl.ContainerAttribute == null)
            {
                return;
            }
            // Group membership is checked live here rather than through the cached flag, so the
            // rule holds even before ActivateRoutine runs; only signature operators may delete.
            if (false == ObjectHolder.Session.AccessControlManager.UserManagment.IsUserInGroup(ObjectHolder.Session.ActAsUserOID, DocumentsSignatureOperators.OID))
            {
                MessageBox.Show(
                    Resource.NoRightsForDeleteRecordAboutSignatureDocument,
                    Resource.DocumentSignatureInplaceContainerFormName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation
                );
                return;
            }
            base.DeleteSelectedObjects();
        }

        protected override void ActivateRoutine()
        {
            // Permissions are read again after the base activation each time the form activates.
            base.ActivateRoutine();
            _InitializeUserPermisions();
        }

        protected override string DeleteObjectsMessageBoxCaption
        {
            get
            {
                // The caption embeds the container attribute's display name, so that attribute
                // must be set when the delete prompt is built.
                return string.Format(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Resource.RemovingObjects, ObjectContainerControl.ContainerAttribute.DisplayName);
            }
        }

        protected override string DeleteObjectsMessageBoxText
        {
            get
            {
                return Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Resource.DoYouWhantToRemoveObjects;
            }
        }

        private void _InitializeUserPermisions()
        {
            // The results come back by position in the passed array: index 0 is the operators
            // group and index 1 the signing-authority group, so reordering the array means
            // reordering the assignments.
            bool[] isUserInGroups =
                ObjectHolder.Session.AccessControlManager.UserManagment.IsUserInGroups(ObjectHolder.Session.ActAsUserOID, new OID[] { DocumentsSignatureOperators.OID, AuthorityDocumentsSign.OID });
            _IsUserDocumentsSignatureOperators = isUserInGroups[0];
            _IsUserHaveAuthorityDocumentsSign = isUserInGroups[1];
        }

        /// <summary>
        /// Caches the signature category found by its full name; it returns null unless exactly one
        /// non-null match comes back, and a null result is not cached, so a later read retries the
        /// lookup.
        /// </summary>
        private ICategoryDescriptionHolder CategorySignature
        {
            get
            {
                if (_CategorySignature != null)
                {
                    return _CategorySignature;
                }
                ICategoryDescriptionHolder[] categories =
                    ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Document signature.Signature" });
                if (categories == null || categories.Length != 1 || categories[0] == null)
                {
                    return null;
                }
                _CategorySignature = categories[0];
                return _CategorySignature;
            }
        }

        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            // Guards against calls made before InitializeActionsButtons has created the Sign
            // action.
            if (ObjectContainerControl == null || _ActionSign == null)
            {
                return;
            }

            // While the document is new, Sign, Add and Delete are all disabled.
            if (IsNew)
            {
                _ActionSign.Enabled = false;
                _ActionCreateObject.Enabled = false;
                _ActionDeleteReference.Enabled = false;
                return;
            }
            // Sign needs signing authority, Add needs operator rights, and Delete needs operator
            // rights plus a selected row (first selected index of 0 or more).
            _ActionSign.Enabled = _IsUserHaveAuthorityDocumentsSign;
            bool isSelected = ObjectContainerControl.Selection.GetFirstSelectedIndex() >= 0;
            _ActionCreateObject.Enabled = _IsUserDocumentsSignatureOperators;
            _ActionDeleteReference.Enabled = isSelected && _IsUserDocumentsSignatureOperators;
        }

        #region регион для реализации методов интерфейса IRouteWizardSite

        /// <summary>
        /// Возвращает true, если сайт самостоятельно сохраняет объекты (при этом он обязан сохранить и свои объекты,
        /// и объекты маршрутов).
        /// false, если сохранением объекта (не маршрутов) занимается майстер.
        /// </summary>
        public bool CustomSaving
        {
            get { return true; }
        }

        /// <summary>
        /// Вызывается перед сохранением объекта на сервере (после шага проверки объекта)
        /// Процент опеределен [0; 0.4).
        /// </summary>
        public void OnBeforeSave(IProgressInfo progressInfo)
        {
        }

        /// <summary>
        /// Вызывается после сохранения объекта на сервере.
        /// <param name="completed">Признак успешного сохранения</param>
        /// </summary>
        public void OnAfterSave(bool completed)
        {
            // Генерация события о добавлении объекта
            if (completed)
            {
                // The new-event notification is raised only after a successful save.
                ObjectHolder.Session.EventManager.OnNewEventSynchronized();
            }
        }

        /// <summary>
        /// Вызывается для сохранения объектов маршрутов.
        /// Процент опеределен [0.4; 1].
        /// </summary>
        public void SaveRoute(IProgressInfo progressInfo)
        {
            // The progress step is taken first, even when no wizard is active and the method
            // returns at once.
            progressInfo.DoStep();
            if (_RouteWizard == null)
            {
                return;
            }

            List<OID> savedRoutePointsOIDs = new List<OID>();
            try
            {
                // Route points the wizard has already saved are collected first; the finally links
                // every collected Id to the document's container even if a later step throws, so
                // records saved before a failure stay attached.
                savedRoutePointsOIDs.AddRange(_RouteWizard.SavedRoutePointsOIDs);
                // When the template is not applied to all executors, this return still passes
                // through the finally, linking only the wizard's saved points.
                if (_RouteWizard.ApplyToAllExecutors == false)
                {
                    return;
                }
                IObjectHolder routePointTemplateObject = _RouteWizard.NewRoutePointTemplateObject;
                OID[] executors = _RouteWizard.TemplateRoutePointExecutors;

                // An unsaved template is copied on the client into a new storage record for each
                // executor, and each record is saved on its own; a saved template is copied on the
                // server instead.
                if (routePointTemplateObject.IsNew)
                {
                    for (int executorsIterator = 0; executorsIterator < executors.Length; executorsIterator++)
                    {
                        using (
                            IObjectHolder routePointObjectHolder =
                                SignEntryStorage.CreateObject(_RouteWizard.RoutePointContainerAttribute,
                                                              _RouteWizard.RoutePointsCategory))
                        {
                            // CopyTo runs before ApplyRoutePointExecutor so that the author and
                            // document set for the executor override the template's values.
                            routePointTemplateObject.CopyTo(routePointObjectHolder);
                            ApplyRoutePointExecutor(routePointObjectHolder, executors[executorsIterator]);
                            routePointObjectHolder.SaveChanges();
                            savedRoutePointsOIDs.Add(routePointObjectHolder.Id);
                        }
                    }
                }
                else
                {
                    // The two lists run in step: one template Id and one author property per
                    // executor. For example, three executors give the same template Id three
                    // times, three copies, and SetProperties gives each copy its executor's author
                    // in the same order.
                    List<OID> sourceObjectOIDs = new List<OID>();
                    List<ObjectProperty[]> newRouteExecutorProperties = new List<ObjectProperty[]>();
                    for (int executorsIterator = 0; executorsIterator < executors.Length; executorsIterator++)
                    {
                        sourceObjectOIDs.Add(routePointTemplateObject.Id);
                        newRouteExecutorProperties.Add(
                            new ObjectProperty[]
                    {
                        ObjectPropertyBuilder.Create(executors[executorsIterator],
                                                    SignatureAuthor.Tag)
                    });
                    }
                    OID[] routePointsOIDs =
                        routePointTemplateObject.Session.ObjectDataManager.CopyObjects(
                            sourceObjectOIDs.ToArray(), SignEntryStorage.Id, _RouteWizard.RoutePointContainerAttribute.Tag);
                    // On this path only the author property is set on the copies.
                    routePointTemplateObject.Session.ObjectDataManager.SetProperties(routePointsOIDs,
                                                                                 newRouteExecutorProperties.ToArray());
                    savedRoutePointsOIDs.AddRange(routePointsOIDs);
                }
            }
            finally
            {
                if (savedRoutePointsOIDs.Count > 0)
                {
                    ObjectHolder.Session.ObjectDataManager.AddChildren(
                        ObjectHolder.Id,
                        ObjectContainerControl.ObjectContainer.ContainerAttribute.Tag,
                        savedRoutePointsOIDs.ToArray());
                }
            }
        }

        /// <summary>
        /// Обработка загрузки страницы
        /// </summary>
        public void OnPageLoad(object pageObject, IForm pageForm)
        {
            // Only the route point page is changed: its close-form and start-route options are
            // hidden; other pages are left as they are.
            RoutePointFormPage routePointFormPage = pageObject as RoutePointFormPage;
            if (routePointFormPage != null)
            {
                routePointFormPage.CloseMainFormAfterWizardFinishedVisible = false;
                routePointFormPage.StartRouteOnFinishVisible = false;
            }
        }

        /// <summary>
        /// Заполнение свойства "Инициатор" для указанного маршрутного пункта.
        /// Должен быть установлен, но не сохранен на сервере.
        /// Если не возвращает true, теряются все изменения, сделанные для объекта, и объект
        /// удаляется с сервера.
        /// </summary>
        public bool ApplyRoutePointAuthor(IObjectHolder routePointObject, OID authorOID)
        {
            // В данном контейнере в маршрутах нет инициатора, поэтому он не заполняется.
            return true;
        }

        public override void Shutdown()
        {
            // After the base shutdown, the cached category and storage holder are dropped, so the
            // next read looks them up or reopens them again.
            base.Shutdown();
            _CategorySignature = null;
            if (_SignEntryStorage != null)
            {
                _SignEntryStorage.Dispose();
                _SignEntryStorage = null;
            }
        }

        /// <summary>
        /// Заполнение свойств указанного маршрутного пункта в соответствии с указанным исполнителем.
        /// Должен быть установлен, но не сохранен на сервере.
        /// Если не возвращает true, теряются все изменения, сделанные для объекта, и объект
        /// удаляется с сервера.
        /// </summary>
        public bool ApplyRoutePointExecutor(IObjectHolder routePointObject, OID executorOID)
        {
            // Sets the author to the given executor and the document to this form's object; it
            // always returns true, so the wizard keeps the record. The Sign action uses it with
            // the acting user.
            routePointObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.Signature.Attributes.SignatureAuthor.Tag].OID = executorOID;
            routePointObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema.Signature.Attributes.Document.Tag].OID = ObjectHolder.Id;
            return true;
        }
        #endregion
    }
}
