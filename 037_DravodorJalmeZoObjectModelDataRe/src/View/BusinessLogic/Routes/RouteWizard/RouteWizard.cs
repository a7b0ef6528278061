/*
 * Runs a multi-page wizard form that lets the user pick route recipients, fill in one route-point
 * page per chosen executor, optionally start the route, and then save everything. The
 * ValidatedPage handlers of the pages choose what comes next: the recipient page builds or reuses
 * the point pages, each point page sends the user on to the run page or a progress page, and the
 * run page records the start choice. PerformActions then saves the point pages in a transaction,
 * hands the route to the wizard site, and reports progress through the IProgressInfo members.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl;
using Dravodor.JalmeZo.ObjectModel.Properties;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.TemplateLibrary;
using Dravodor.FUIS.ActionProgress;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using AddressDescription2 = Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2;
using MessagingSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard
{
    ///<summary>
    ///Мастер настройки маршрута. 
    ///</summary>    
    /// <remarks>Для пользователей с встроенной BL(BusinessLogic. TransactionManager.IsServer == false),
    /// мастер работает полностью на стороне пользователя за счет текущего коннекта к серверу. 
    /// Для пользователей с внешней BL (BusinessLogic. TransactionManager.IsServer == true),
    /// мастер работает с collection, которая должна находится на клиенте.
    ///</remarks>
    public class RouteWizard : Dravodor.FUIS.Wizard.Master, IRouteWizard, IRouteDesigner, Dravodor.JalmeZo.ObjectModel.Data.IObjectHolderEventsNotifier, Dravodor.JalmeZo.ObjectModel.Data.IProgressInfo
    {
        /// <summary>
        /// Shared option state: _SaveOptionsState copies it from a point page, the recipient-page
        /// handler pushes it back into the first page when that page's options panel is refreshed,
        /// and the settings methods persist it through _Settings.
        /// </summary>
        private bool _StartRouteOnFinish = false;
        private bool _StartRoute = false;
        private bool _CloseMainFormAfterFinished = false;
        /// <summary>
        /// When true, PerformActions saves only the first entry of _RoutePointFormPages and then
        /// leaves the loop.
        /// </summary>
        private bool _ApplyToAllExecutors = false;
        /// <summary>
        /// The point page that ended the page sequence, either because ApplyToAllExecutors was
        /// checked or because no page followed it. Its object is exposed as
        /// NewRoutePointTemplateObject, and Dispose shuts it down.
        /// </summary>
        private RoutePointFormPage _AllExecutorsRoutePointFormPage = null;
        private IRouteWizardSite _RouteWizardSite = null;
        private Settings _Settings = new Settings();

        private IObjectHolder _DocumentObject;
        private IObjectHolder _RouteObject;
        private IJalmeZoSession _Session;

        private SelectRouteActors _PageSelectRouteActors;
        private RunRoutesPage _RunRoutePage;
        private ProgressPage _ProgressPage;

        private ICategoryDescriptionHolder _RoutePointsCategory;
        private IAttributeDescriptionHolder _RoutePointContainerAttribute;
        /// <summary>
        /// One page per executor, keyed by executor UniqueID with a case-insensitive culture
        /// comparer, so two IDs that differ only in case share a page. A page stays here while its
        /// executor remains selected, so going back and forward reuses the same page instance.
        /// </summary>
        private Dictionary<string, RoutePointFormPage> _RoutePointFormPages =
            new Dictionary<string, RoutePointFormPage>(StringComparer.CurrentCultureIgnoreCase);
        private IObjectHolder _RoutePointObject;
        private bool _ShowStartRoutePage = true;
        /// <summary>
        /// PerformActions appends each saved point Id here, and nothing in this class clears the
        /// list.
        /// </summary>
        private List<OID> _SavedRoutePointsOIDs = new List<OID>();
        private OID[] _CreatedRoutePointsOIDs;
        /// <summary>
        /// Target of DoStep and of the Status setter. It is assigned only at the start of
        /// PerformActions, so those members rely on PerformActions having set it.
        /// </summary>
        private INotificatable _ActionProgressNotificatable;
        private bool _CanCreatePointToMySelf = true;

        /// <summary>
        /// Divisor used by DoStep, built up through AppendSteps from the page count plus any steps
        /// reported by the observed object.
        /// </summary>
        private double _TotalSteps = 0;

        private System.ComponentModel.IContainer components = null;

        public RouteWizard()
        {
            // The recipient page and the run page must exist before InitializeComponent, because
            // InitializeComponent ends by calling LoadComponentSettings, which calls into
            // _PageSelectRouteActors.
            this._PageSelectRouteActors = new SelectRouteActors(this);
            this._PageSelectRouteActors.ValidatedPage +=
                    new EventHandler(this._PageSelectRouteActors_ValidatedPage);
            this._RunRoutePage = new RunRoutesPage(this);
            this._RunRoutePage.ValidatedPage += 
                new EventHandler(this._RunRoutePage_ValidatedPage);

            this.InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Отображать ли страницу, на которой можно запустить маршрут.
        /// </summary>
        public bool ShowStartRoutePage
        {
            get
            {
                return _ShowStartRoutePage;
            }
            set
            {
                _ShowStartRoutePage = value;
            }
        }

        /// <summary>
        /// Определяет алгоритм расположения добавленных точек
        /// </summary>
        public RoutePointArrangeMode ArrangerMode
        {
            get
            {
                // Forwarded to the recipient page, which owns the setting.
                return _PageSelectRouteActors.ArrangerMode;
            }
            set
            {
                _PageSelectRouteActors.ArrangerMode = value;
            }
        }

        /// <summary>
        /// Срабатывает, когда пользователь выбрал получателей маршрута.
        /// Обрабатывает получателей, чтобы создать для каждого из них 
        /// соответствующую страницу.
        /// </summary>
        private void _PageSelectRouteActors_ValidatedPage(object sender, EventArgs e)
        {
            Dravodor.FUIS.Wizard.Page sourcePage = this._PageSelectRouteActors;
            RoutePointExecutor[] selectedExecutors = this._PageSelectRouteActors.SelectedExecutors;
            // An empty or null selection ends the wizard at once, and no point pages are built or
            // changed.
            if (selectedExecutors == null || selectedExecutors.Length == 0)
            {
                this.Finished = true;
                return;
            }

            // A site that supplies its own pages replaces the point-page step entirely, and
            // _RoutePointFormPages is left as it was.
            IRouteWizardSite2 wizardSite2 = this.WizardSite as IRouteWizardSite2;
            if (wizardSite2 != null && wizardSite2.AlternativeWizardPages != null)
            {
                sourcePage.SetSequence(wizardSite2.AlternativeWizardPages);
                return;
            }

            // checkDict serves only as a set of the selected UniqueIDs, using the same comparer as
            // the page dictionary. A new page, with the ValidatedPage handler attached, is created
            // only for an executor that has no page yet.
            Dictionary<string, object> checkDict = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
            for (int i = 0; i < selectedExecutors.Length; i++)
            {
                RoutePointExecutor executor = selectedExecutors[i];
                checkDict[executor.UniqueID] = null;
                RoutePointFormPage rpfp;
                if (!_RoutePointFormPages.TryGetValue(executor.UniqueID, out rpfp))
                {
                    rpfp = new RoutePointFormPage(this, executor);
                    rpfp.ValidatedPage += new EventHandler(routePointFormPage_ValidatedPage);
                    _RoutePointFormPages[executor.UniqueID] = rpfp;
                }
            }

            // Keys of deselected executors are collected first and removed in a second pass, so
            // the dictionary is not changed while it is being enumerated. For example, with pages
            // for A, B and C and a new selection of A and C, only B is detached and removed.
            List<string> removed = new List<string>();
            foreach (KeyValuePair<string, RoutePointFormPage> executorPageKVPair in this._RoutePointFormPages)
            {
                string key = executorPageKVPair.Key;
                if (!checkDict.ContainsKey(key))
                {
                    removed.Add(key);
                }
            }

            for (int i = 0; i < removed.Count; i++)
            {
                RoutePointFormPage rpfp;
                if (this._RoutePointFormPages.TryGetValue(removed[i], out rpfp))
                {
                    rpfp.ValidatedPage -= new EventHandler(routePointFormPage_ValidatedPage);
                }
                this._RoutePointFormPages.Remove(removed[i]);
            }

            //This is only to check this page in loop next time
            RoutePointExecutor firstExecutor = selectedExecutors[0];
            // The advanced options are shown only on the page of selectedExecutors[0]. The indexer
            // cannot miss here, because the loop above created a page for every selected executor.
            RoutePointFormPage firstRoutePointFormPage = this._RoutePointFormPages[firstExecutor.UniqueID];

            // True when the "apply to all" checkbox visibility no longer matches whether there is
            // more than one page. For example, going from one selected executor to two makes Count
            // > 1 true while the checkbox is still hidden.
            bool moreExecutorsChanged = (this._RoutePointFormPages.Count > 1) !=
                this._RoutePointFormPages[firstExecutor.UniqueID].ApplyToAllExecutorsVisible;

            // The page is refreshed from the wizard's saved flags only when its panel was hidden
            // or the multi-executor state changed. A page whose panel was already shown keeps the
            // values the user entered.
            if (!firstRoutePointFormPage.AdvancedOptionsVisible || moreExecutorsChanged)
            {
                firstRoutePointFormPage.AdvancedOptionsVisible = true;
                firstRoutePointFormPage.ApplyToAllExecutorsVisible = (this._RoutePointFormPages.Count > 1);
                //Because just changed to visible it may have incorrect values, we need to update it according global state
                firstRoutePointFormPage.ApplyToAllExecutors = _ApplyToAllExecutors;
                firstRoutePointFormPage.CloseMainFormAfterFinished = _CloseMainFormAfterFinished;
                firstRoutePointFormPage.StartRouteOnFinish = _StartRouteOnFinish;
            }

            // Following pages are set in the dictionary's enumeration order, not necessarily in
            // selection order.
            sourcePage.SetSequence(
                this._RoutePointFormPages.GetValueArray<string, RoutePointFormPage>());
        }

        /// <summary>
        /// Срабатывает, когда пользователь нажал на кнопку пишется на
        /// RoutePointFormPage.
        /// </summary>
        private void routePointFormPage_ValidatedPage(object sender, EventArgs e)
        {
            RoutePointFormPage page = sender as RoutePointFormPage;
            // Options are saved before the next page is chosen, so the ApplyToAllExecutors checked
            // below is also what PerformActions later sees.
            _SaveOptionsState(page);

            // The point pages end here when the user chose to apply this page to every executor,
            // or when this is the last page. The page is kept as the template page in both cases.
            if (page.ApplyToAllExecutors || page.NextPage == null)
            {
                _AllExecutorsRoutePointFormPage = page;
                //If _ApplyToAllExecutors, all  RoutePointFormPages are removed 
                //and pages contains RunRoutesPage only. 
                if (!_ShowStartRoutePage)
                {
                    // Without the start page, a ProgressPage flagged Finished comes next directly,
                    // so _StartRoute stays false and PerformActions does not start the route.
                    this._ProgressPage = new ProgressPage(this);
                    this._ProgressPage.Finished = true;
                    page.SetSequence(this._ProgressPage);
                }
                else
                {
                    page.SetSequence(_RunRoutePage);
                }
            }
            else
            {
                RoutePointFormPage[] routePointFormPages =
                    this._RoutePointFormPages.GetValueArray<string, RoutePointFormPage>();
                // By this point at least one point page must exist, and an empty dictionary is
                // treated as an error.
                if (routePointFormPages.Length == 0)
                    throw new Exception();

                // A page can already lead straight to the run page, for example when an earlier
                // pass set that sequence with apply-to-all checked. If that page is not the last
                // point page, the full list is set again so the remaining pages are visited.
                if (page.NextPage == _RunRoutePage &&
                    this.CurrentPage != routePointFormPages[routePointFormPages.Length - 1])
                {                    
                    page.SetSequence(routePointFormPages);
                }
            }
        }

        private void _RunRoutePage_ValidatedPage(object sender, EventArgs e)
        {
            // Records whether PerformActions should start the route, then ends the wizard on a new
            // ProgressPage flagged Finished.
            RunRoutesPage page = sender as RunRoutesPage;
            this._StartRoute = page.StartRoute;
            this._ProgressPage = new ProgressPage(this);
            this._ProgressPage.Finished = true;
            page.SetSequence(this._ProgressPage);
        }

        private void _SaveOptionsState(RoutePointFormPage routePointFormPage)
        {
            // Only a page whose advanced panel is visible carries the options, so any other page
            // leaves the shared flags unchanged.
            if (!routePointFormPage.AdvancedOptionsVisible)
                return;
            this._ApplyToAllExecutors = routePointFormPage.ApplyToAllExecutors;
            this._CloseMainFormAfterFinished = routePointFormPage.CloseMainFormAfterFinished;
            this._StartRouteOnFinish = routePointFormPage.StartRouteOnFinish;
        }

        private void RouteWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The page on screen has not necessarily been validated, so its options are captured
            // here before the settings are saved.
            RoutePointFormPage page = this.CurrentPage as RoutePointFormPage;
            if (page != null)
            {
                this._SaveOptionsState(page);
            }

            if (_RoutePointFormPages != null)
            {
                // Pages still in the dictionary are shut down here, and the template page is shut
                // down again in Dispose.
                foreach (var kvp in this._RoutePointFormPages)
                {
                    kvp.Value.Shutdown();
                }
            }
        }

        private void RouteWizard_Load(object sender, EventArgs e)
        {
            IRouteWizardSite2 wizardSite2 = this.WizardSite as IRouteWizardSite2;
            // RouteObject and RoutePointsCategory are required only when the wizard builds its own
            // point pages, not when the site supplies alternative ones.
            if (wizardSite2 == null || wizardSite2.AlternativeWizardPages == null)
            {
                if (this.RouteObject == null)
                    throw new InvalidOperationException("Specify RouteObject or RoutePointObject property first.");
                if (this.RoutePointsCategory == null)
                    throw new InvalidOperationException("Specify RoutePointsCategory property first.");
            }

            this.SetSequence(this._PageSelectRouteActors);

            // With recipients already preselected, the selection page is passed over:
            // recipient-category items are split off as addresses and the wizard moves on at once.
            if (this._PageSelectRouteActors.RouteActorsControl.SelectedItems.Length != 0)
            {
                OID[] addedItems = this._PageSelectRouteActors.RouteActorsControl.SelectedItems;
                AddressDescription2[] addresses;
                OID[] newIDs = _ExtractAddresses(addedItems, out addresses);
                // addresses stays null when no item is a recipient, and the preselected items are
                // then left exactly as they were.
                if (addresses != null)
                {
                    _PageSelectRouteActors.RouteActorsControl.SelectedItems = newIDs;
                    _PageSelectRouteActors.RouteActorsControl.SelectedAddresses = addresses;
                }
                this.MoveNext();
            }
        }

        private OID[] _ExtractAddresses(OID[] executors, out AddressDescription2[] addresses)
        {
            // Splits executors by category. For example, [A recipient, B user, C with null
            // category] returns [B], with addresses holding A's description, and C is dropped from
            // both outputs.
            addresses = null;
            List<AddressDescription2> addrsList = new List<AddressDescription2>();

            // Null or empty input is returned unchanged, with addresses left null.
            if (executors == null || executors.Length == 0)
                return executors;

            List<OID> newIDs = new List<OID>();
            ICategoryDescriptionHolder[] categories = this._Session.CategoriesManager.GetObjectsCategories(executors);
            // Categories are matched to executors by the index i, so each entry of the returned
            // array must belong to the executor at the same position.
            for (int i = 0; i < categories.Length; i++)
            {
                ICategoryDescriptionHolder cat = categories[i];
                if (cat != null)
                {
                    OID item = executors[i];
                    if (cat.IsOrInheritedFrom(MessagingSchema.Recipient.CategoryOID))
                    {
                        // One property request per recipient asks for the display name, address
                        // type and e-mail address. A property that does not exist leaves the
                        // matching AddressDescription2 field unset.
                        IPropertyValueHolder[][] props = this._Session.GetObjectsProperties(
                            new OID[] { item },
                            new DS.TPropertyTag[] { MessagingSchema.Address.PR_DISPLAY_NAME, MessagingSchema.Address.PR_ADDR_TYPE, MessagingSchema.Address.PR_EMAIL_ADDRESS });
                        AddressDescription2 adddesc = new AddressDescription2();
                        adddesc.ObjectOID = item;
                        if (props[0][0].Exists)
                            adddesc.Name = props[0][0].Property.GetstrVal();
                        if (props[0][1].Exists)
                            adddesc.Type = props[0][1].Property.GetstrVal();
                        if (props[0][2].Exists)
                            adddesc.Address = props[0][2].Property.GetstrVal();
                        addrsList.Add(adddesc);
                    }
                    else
                    {
                        newIDs.Add(item);
                    }
                }
            }

            // addresses is non-null only when at least one recipient was found.
            if (addrsList.Count > 0)
                addresses = addrsList.ToArray();

            return (newIDs.ToArray());
        }
        #region IRouteWizard members

        /// <summary>
        /// OIDs of created RoutePoints
        /// </summary>
        public OID[] SavedRoutePointsOIDs
        {
            get
            {
                // Returns a new array each time, so a caller cannot change the internal list.
                return this._SavedRoutePointsOIDs.ToArray();
            }
        }
        /// <summary>
        /// Отдаёт контрол выбора получателей мастера для тонкой настройки
        /// </summary>
        public IDepartmentControl DepartmentControl
        {
            get { return this._PageSelectRouteActors.RouteActorsControl; }
        }

        /// <summary>
        /// Гетсет для свойства Текст(Text) мастера. 
        /// Позволяет задавать или возвращать текст заголовка мастера маршрутов.
        /// </summary>
        public string Caption
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        /// <summary>
        /// Гетсет для текущей категории контейнера точек маршрута. 
        /// </summary>
        public ICategoryDescriptionHolder RoutePointsCategory
        {
            get
            {
                return this._RoutePointsCategory;
            }

            set
            {
                this._RoutePointsCategory = value;
            }
        }

        /// <summary>
        /// Закрывать ли приложение по завершению работы мастера
        /// </summary>
        public bool CloseApplicationAfterWizrdFinished
        {
            get
            {
                // Reflects the last saved close-after-finish flag, not a value read live from the
                // page on screen.
                return _CloseMainFormAfterFinished;
            }
        }

        /// <summary>
        /// Отдаёт текущий мастер как объект родительского класса Windows.Form
        /// </summary>
        public Form WizardMasterForm
        {
            get { return this; }
        }

        /// <summary>
        /// Задает и возвращает обьект Session для доступа к БД.
        /// </summary>
        public IJalmeZoSession Session
        {
            get
            {
                return this._Session;
            }

            set
            {
                this._Session = value;
            }
        }
        

        /// <summary>
        /// Возможность создавать точки с отправкой себе. Полезно отключать, 
        /// чтобы создавать маршруты экспериментаторов.
        /// По умолчанию разрешено.
        /// </summary>
        public bool CanCreatePointToMySelf
        {
            get
            {
                return this._CanCreatePointToMySelf;
            }

            set
            {
                this._CanCreatePointToMySelf = value;
            }
        }

        /// <summary>
        /// Гетсет для аттрибута контейнера точек маршрута.
        /// </summary>
        public IAttributeDescriptionHolder RoutePointContainerAttribute
        {
            get
            {
                return this._RoutePointContainerAttribute;
            }

            set
            {
                this._RoutePointContainerAttribute = value;
            }
        }

        /// <summary>
        /// Гетсет для documentObject, используемого в маршруте. 
        /// </summary>
        public IObjectHolder DocumentObject
        {
            get
            {
                return this._DocumentObject;
            }

            set
            {
                this._DocumentObject = value;
            }
        }


        /// <summary>
        /// Гетсет для RoutePointObject - точки маршрута. 
        /// </summary>
        public IObjectHolder RoutePointObject
        {
            get
            {
                return this._RoutePointObject;
            }

            set
            {
                //Changing _RoutePointObject shouldn't disturb current ABL
                if (value == null)
                    throw new ArgumentNullException();
                // Null and non-route-point categories are rejected before assignment, so the
                // previous value remains if the check throws.
                if (!value.Category.IsOrInheritedFrom("JalmeZo.Business logic.Routes.Route point"))
                    throw new ArgumentException("RouteObject must be RoutePoint category.");
                _RoutePointObject = value;
            }

        }

        /// <summary>
        /// Гетсет для RouteObject - маршрута. 
        /// </summary>
        public IObjectHolder RouteObject
        {
            get
            {
                return this._RouteObject;
            }

            set
            {
                this._RouteObject = value;
            }
        }

        /// <summary>
        /// Гетсет для IRouteWizardSite. 
        /// </summary>
        public IRouteWizardSite WizardSite
        {
            get
            {
                return this._RouteWizardSite;
            }

            set
            {
                this._RouteWizardSite = value;
            }
        }

        /// <summary>
        /// Отдаёт выбранных получателей в виде OID-ов
        /// </summary>
        public OID[] SelectedActors
        {
            // Raw selection of the recipient control, before recipients are split into addresses.
            get { return this._PageSelectRouteActors.RouteActorsControl.SelectedItems; }
        }

        /// <summary>
        /// Отдаёт выбранных получателей в виде RoutePointExecutor-ов
        /// </summary>
        public RoutePointExecutor[] SelectedExecutors
        {
            get { return this._PageSelectRouteActors.SelectedExecutors; }
        }

        /// <summary>
        /// Отдаёт OID-ы созданных объектов
        /// </summary>
        public OID[] CreatedRoutePointsOIDs
        {
            get
            {
                return this._CreatedRoutePointsOIDs;
            }

            set
            {
                this._CreatedRoutePointsOIDs = value;
            }

        }

        #endregion

        /// <summary>
        /// Загружает сохранённые параметры компонента
        /// </summary>
        protected override void InternalLoadComponentSettings()
        {
            base.InternalLoadComponentSettings();

            // Persisted flags are copied into the wizard fields, and the first point page picks
            // them up when its options panel is refreshed.
            this._ApplyToAllExecutors = this._Settings.ApplyToAllExecutors;
            this._CloseMainFormAfterFinished = this._Settings.CloseMainFormAfterFinished;
            this._StartRouteOnFinish = this._Settings.StartRouteOnFinish;
            FontApplier.ApplyWizardSize(this);
        }

        #region IComponentSettings Members
        /// <summary>
        /// Загружает сохранённые параметры компонента
        /// </summary>
        public override void LoadComponentSettings()
        {
            // The settings store is reloaded before the base load, and the recipient page loads
            // its own settings afterwards.
            this._Settings.Reload();
            base.LoadComponentSettings();
            this._PageSelectRouteActors.LoadComponentSettings();
        }

        /// <summary>
        /// Сбрасывает настройки этого компонента и всех которые содержит
        /// </summary>
        public override void ResetComponentSettings()
        {
            this._Settings.Reset();
            base.ResetComponentSettings();
            this._PageSelectRouteActors.ResetComponentSettings();
        }

        /// <summary>
        /// Сохраняет параметры компонента
        /// </summary>
        public override void SaveComponentSettings()
        {
            base.SaveComponentSettings();
            this._PageSelectRouteActors.SaveComponentSettings();

            // The fields written here were last refreshed by _SaveOptionsState, including the call
            // made from FormClosing.
            this._Settings.ApplyToAllExecutors = this._ApplyToAllExecutors;
            this._Settings.CloseMainFormAfterFinished = this._CloseMainFormAfterFinished;
            this._Settings.StartRouteOnFinish = this._StartRouteOnFinish;
            this._Settings.Save();
        }

        /// <summary>
        /// Возвращает ключ, который является префиксом для пути до каждого свойства этого компонента
        /// в хранилище
        /// </summary>
        public override string SettingsKey
        {
            get
            {
                return base.SettingsKey;
            }
            set
            {
                // A single key is assigned to this wizard's settings, the base component and the
                // recipient control, so all three are stored under the same prefix.
                this._Settings.SettingsKey = base.SettingsKey = this._PageSelectRouteActors.RouteActorsControl.SettingsKey = value;
            }
        }
        #endregion

        internal void PerformActions(INotificatable actionProgressNotificatable)
        {
            // Stored first, because DoStep and Status write to it during the loop below.
            this._ActionProgressNotificatable = actionProgressNotificatable;
            // One progress step per point page; the observed object's own step count is added
            // below when it implements IProgressInfo.
            this.AppendSteps(this._RoutePointFormPages.Count);
            if (this.WizardSite == null || !this.WizardSite.CustomSaving)
            {
                IProgressInfo progressInfo = null;
                // Object-holder events are subscribed on the route point object if one is set and
                // otherwise on the route object, so RouteObject must be non-null here when
                // RoutePointObject is null. The finally block undoes the same choice.
                if (this.RoutePointObject != null)
                {
                    this.RoutePointObject.AdviseOnObjectHolderEvents(this);
                    progressInfo = this.RoutePointObject as IProgressInfo;
                }
                else
                {
                    this.RouteObject.AdviseOnObjectHolderEvents(this);
                    progressInfo = this.RouteObject as IProgressInfo;
                }
                if (progressInfo != null)
                    this.AppendSteps(progressInfo.TotalSteps);
            }


            if (this.WizardSite != null)
                this.WizardSite.OnBeforeSave(this);

            Dictionary<string, DS.OID> executorsToPointsMap = new Dictionary<string, DS.OID>(StringComparer.CurrentCultureIgnoreCase);
            using (InterfaceHolder<IRouteManager> rmHolder =
                new InterfaceHolder<IRouteManager>(this._Session, "Business logic", typeof(IRouteManager).FullName))
            {
                bool saved = false;
                // The transaction may be null, and Commit is called only when it is not.
                using (ITransaction transaction = this._Session.TransactionManager.BeginTransactionIfNotExist())
                {
                    foreach (KeyValuePair<string, RoutePointFormPage> item in this._RoutePointFormPages)
                    {
                        // With _ApplyToAllExecutors set, the loop breaks after this first entry,
                        // so only one point is saved.
                        RoutePointExecutor exec = item.Value.Executor;
                        string execUniqName = exec.UniqueID;

                        // When called off the UI thread, each save and its progress update run on
                        // the form's thread through SynchronizeInvoker. execUniqName is declared
                        // inside the loop, so each delegate captures its own value.
                        if (base.InvokeRequired)
                        {
                            SynchronizeInvoker.Invoke(this, (SynchronizeInvoker.VoidInvoker)delegate
                                {
                                    item.Value.SaveObject();
                                    this._SavedRoutePointsOIDs.Add(item.Value.RoutePointObject.Id);
                                    executorsToPointsMap[execUniqName] = item.Value.RoutePointObject.Id;
                                    this.StatusMessage = String.Format(Resources.CreationOfObject, item.Value.PageTitle, exec.ToString());
                                    DoStep();
                                });
                        }
                        else
                        {
                            item.Value.SaveObject();
                            this._SavedRoutePointsOIDs.Add(item.Value.RoutePointObject.Id);
                            executorsToPointsMap[execUniqName] = item.Value.RoutePointObject.Id;

                            this.StatusMessage = String.Format(Resources.CreationOfObject, item.Value.PageTitle, exec.ToString());
                            DoStep();

                        }

                        //If applyToAllExecutors just _AllExecutorsRoutePointFormPage were added.
                        if (this._ApplyToAllExecutors)
                            break;
                    }
                    IRouteManager rm = rmHolder.Interface;
                    try
                    {
                        // The document is linked only when both the document and the route exist.
                        if (this.DocumentObject != null && this.RouteObject != null)
                        {
                            this.RouteObject[Schema.Route.Attributes.LinkedDocument.Tag].OID = this.DocumentObject.Id;
                        }


                        //Calculate route visibility based of global preferences
                        IPropertyValueHolder[][] evalProps = this._Session.GetObjectsProperties(
                            new OID[] { Schema.RoutesRoot.OID }, Schema.RoutesRoot.Attributes.RoutesVisibleToAllDefaultState.Tag);

                        // Every level of the result is checked, so a missing default-visibility
                        // property leaves the route's visibility flag untouched.
                        if (evalProps[0] != null && evalProps[0].Length > 0 && evalProps[0][0] != null && evalProps[0][0].Exists)
                        {
                            bool showRouteToAll = evalProps[0][0].Property.GetbVal();
                            RouteObject[Schema.Route.Attributes.ShowRouteForAllUsers.Tag].BoolValue = showRouteToAll;
                        }



                        // The route itself is saved by the site, and this path requires
                        // CustomSaving. Without it the method throws NotImplementedException
                        // before committing.
                        if (this.WizardSite != null && this.WizardSite.CustomSaving)
                        {
                            this.WizardSite.SaveRoute(this);
                        }
                        else
                        {
                            throw new NotImplementedException("RouteWizard unexpected use, report to developer");
                        }

                        // The route is started after the site has saved it but before Commit, so
                        // an exception from StartRoutes skips the commit and leaves saved false.
                        if (this._StartRoute)
                        {
                            this.StatusMessage = Resource.RunRouteText;
                            rm.StartRoutes(new OID[] { this.RouteObject.Id });
                            this.RouteStarted = true;
                        }

                        if (transaction != null)
                            transaction.Commit();

                        saved = true;
                    }
                    finally
                    {
                        // OnAfterSave reports whether every step above completed. The subscription
                        // from the start of the method is removed using the same object choice.
                        if (this.WizardSite != null)
                            this.WizardSite.OnAfterSave(saved);
                        if (this.WizardSite == null || !this.WizardSite.CustomSaving)
                        {
                            if (this.RoutePointObject != null)
                            {
                                this.RoutePointObject.UnadviseFromObjectHolderEvents(this);
                            }
                            else
                            {
                                this.RouteObject.UnadviseFromObjectHolderEvents(this);
                            }
                        }

                    }
                }
                
            }
        }


        /// <summary>
        /// Обработка, запущен ли маршрут или оба пункта остановлены
        /// </summary>
        public bool RouteStarted { get; private set; }

        /// <summary>
        /// применить к всем точкам маршрута
        /// </summary>
        public bool ApplyToAllExecutors
        {
            get { return this._ApplyToAllExecutors; }
        }

        /// <summary>
        ///Текущие настройки точки маршрута в текущей ОZF.
        /// </summary>
        public IObjectHolder NewRoutePointTemplateObject
        {
            get
            {
                // Stays null until a point page has ended the page sequence.
                if (this._AllExecutorsRoutePointFormPage == null)
                    return null;
                return _AllExecutorsRoutePointFormPage.RoutePointObject;
            }
        }

        /// <summary>
        ///Текущий пользователь установленный в точку маршрута.
        /// </summary>
        public DS.OID[] TemplateRoutePointExecutors
        {
            get
            {
                throw new NotImplementedException("TemplateRoutePointExecutors - unexpected call, report to developer");
            }
        }

        public RoutePointExecutor[] TemplateRoutePointExecutors2
        {
            get
            {
                // Reading this removes the template page's executor from _RoutePointFormPages, so
                // the result lists only the other executors, and later reads and PerformActions no
                // longer see that page.
                if (this._AllExecutorsRoutePointFormPage != null)
                    this._RoutePointFormPages.Remove(this._AllExecutorsRoutePointFormPage.Executor.UniqueID);
                List<RoutePointExecutor> result = new List<RoutePointExecutor>();
                foreach (KeyValuePair<string, RoutePointFormPage> kvp in this._RoutePointFormPages)
                {
                    result.Add(kvp.Value.Executor);
                }

                return result.ToArray();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {

                // The template page is shut down and the reference cleared, so a second Dispose
                // call does not repeat the shutdown.
                if (this._AllExecutorsRoutePointFormPage != null)
                {
                    this._AllExecutorsRoutePointFormPage.Shutdown();
                    this._AllExecutorsRoutePointFormPage = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region IObjectHolderEventsNotifier Members

        public virtual void ObjectDisposed(IObjectHolder sender)
        {
            // NOTHING
        }

        public virtual void BeforeSaveChanges(IObjectHolder sender, bool savingToServer)
        {
            // NOTHING
        }

        public virtual void AfterSaveChanges(IObjectHolder sender, bool succeeded, bool savingToServer)
        {
            // NOTHING
        }

        #endregion
        #region IProgressInfo Members

        public double Progress { get; set; }

        public string Status
        {
            get
            {
                return string.Empty;
            }
            set
            {
                // Writes go only to the progress notifier set by PerformActions, and the getter
                // does not return what was written.
                this._ActionProgressNotificatable.Description = value;
            }
        }

        public double TotalSteps
        {
            get
            {
                return this._TotalSteps;
            }
            internal set
            {
                this._TotalSteps = value;
            }
        }

        public void AppendSteps(double stepsCount)
        {
            // Steps only accumulate here. Nothing in this class resets _TotalSteps, because the
            // setter is internal and unused in this class.
            this._TotalSteps += stepsCount;
        }

        public string StatusMessage
        {
            get
            {
                return Status;
            }
            set
            {
                Status = value;
            }
        }

        public void DoStep()
        {
            // Each step adds 100 / TotalSteps percent, capped at 100. For example, with TotalSteps
            // 5 each step adds 20, and a step from 90 sets the progress to 100. With TotalSteps 0
            // the double division gives infinity, which also sets the progress to 100.
            double a = 100.0 / this.TotalSteps;
            if (a + this._ActionProgressNotificatable.Progress > 100.0)
                this._ActionProgressNotificatable.Progress = 100.0;
            else
                this._ActionProgressNotificatable.Progress += a;
        }

        public ICategoryDescriptionHolder[] RoutePointsCategories
        {
            get
            {
                // Always a one-element array, which holds null when no category is set.
                return new ICategoryDescriptionHolder[] { this.RoutePointsCategory };
            }
            set
            {
                if (value == null)
                    this.RoutePointsCategory = null;
                else
                {
                    // Null clears the category and an array longer than one is rejected. An empty
                    // array fails at value[0] with IndexOutOfRangeException.
                    if (value.Length > 1)
                        throw new ArgumentException("value");
                    this.RoutePointsCategory = value[0];
                }
            }
        }

        public RoutePointsRelationDirectionEnum RoutePointsRelationDirection
        {
            get
            {
                // Route points are always reported as related in series, and the setter is not
                // supported.
                return RoutePointsRelationDirectionEnum.InSeries;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion    

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. The last steps also hook Load and FormClosing and load the persisted
        /// settings through IPersistComponentSettings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RouteWizard));
            this.WizardTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // WizardTop
            this.WizardTop.Size = new System.Drawing.Size(624, 64);
            // LogoPictureBox
            this.LogoPictureBox.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageRouteWizardLogo;
            this.LogoPictureBox.Location = new System.Drawing.Point(565, 0);
            // BottomPanel
            this.BottomPanel.Location = new System.Drawing.Point(0, 402);
            this.BottomPanel.Size = new System.Drawing.Size(624, 40);
            // RouteWizard
            this.ClientSize = new System.Drawing.Size(624, 442);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Logo = Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageRouteWizardLogo;
            this.Name = "RouteWizard";
            this.MinimumSize = new System.Drawing.Size(504, 394);
            this.SideBarImage = Dravodor.JalmeZo.ObjectModel.Properties.Resources.SideBarImage;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RouteWizard_FormClosing);
            this.Load += new System.EventHandler(this.RouteWizard_Load);
            this.WizardTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            ((System.Configuration.IPersistComponentSettings)(this)).LoadComponentSettings();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
