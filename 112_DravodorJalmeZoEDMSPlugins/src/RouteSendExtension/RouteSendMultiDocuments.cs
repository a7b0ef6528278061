/*
 * Adds a toolbar command to folder objects that sends every document selected in a form onto one
 * or more route templates in a single batch. Init accepts only folder categories, caches the
 * folder's inplace form views and subscribes to selection changes of the form whose container
 * attribute is named "Documents". LoadObject then appends the command to that form's action
 * manager, and each selection change shows it and enables it only while at least one row is
 * selected. When the command runs, ActionPerform collects the selected OIDs, asks for the route
 * templates, then creates routes for each document and signs them behind a progress form. Shutdown
 * removes the command, unsubscribes the handler and drops the cached form views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using FUIS = Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.EDMS.Plugins.RouteSign;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.EDMS.Plugins.RouteSendExtension
{
    /// <summary>
    /// Отправка нескольких документов на маршрут
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class RouteSendMultiDocuments : BasePropertiesControl
    {
        #region fields

        /// <summary>
        /// Shared key for the command: the action info registered in
        /// RouteSendMultiDocumentsInfo.ActionInfos, the action manager lookups and the dispatch in
        /// ActionPerform all use this value.
        /// </summary>
        public static string ActionSendObjectsName = "ActionSendRouter";

        #endregion

        #region constructor

        public RouteSendMultiDocuments()
            : base()
        {
        }

        #endregion

        #region properties

        /// <summary>
        /// Визуальный компонент
        /// </summary>
        public override System.Windows.Forms.Control Control
        {
            // No visual control of its own; the extension works only through the other inplace
            // forms of the same object.
            get { return null; }
        }

        /// <summary>
        /// Формы
        /// </summary>
        IInplaceFormView[] _FormsView;

        /// <summary>
        /// Форма документов
        /// </summary>
        IInplaceFormView _DocumentsForm;


        /// <summary>
        /// Уникальное имя формы
        /// </summary>
        protected override string FormUniqueName
        {
            // Comes from the info class, so the name this control reports matches the name it is
            // registered under.
            get { return RouteSendMultiDocumentsInfo.UniqueName; }
        }

        #endregion

        #region Private method

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="objectHolder"></param>
        /// <param name="objectSite"></param>
        /// <param name="creation"></param>
        protected override void Init(IObjectHolder objectHolder, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite, bool creation)
        {
            // Base initialisation comes first; the checks below read ObjectHolder and the inplace
            // form container afterwards.
            base.Init(objectHolder, objectSite, creation);


            // Only a Folder, or a category inherited from it, gets the extension. For any other
            // object neither the form cache nor the documents form is set, so LoadObject installs
            // no command.
            if (!ObjectHolder.Category.IsOrInheritedFrom(ExternalModules.BusinessLogic.Schema.Folder.Category.OID))
                return;

            // The property is read only to fill the _FormsView cache that the send action walks
            // later; the local itself is not used.
            var formview = FormsView;
            _InitializeDocumentsForm();
        }

        /// <summary>
        /// Получить формы
        /// </summary>
        IInplaceFormView[] FormsView
        {
            get
            {
                // Built once and then reused until Shutdown sets the cache back to null.
                if (_FormsView != null)
                    return _FormsView;

                IInplaceFormView[] arrForm = null;
                
                // The container's enumeration order is kept, which matters because the send action
                // takes the first activated form that has a selection.
                arrForm = _GetInplaceFormView(InplaceFormCollectionContainer);
                _FormsView = arrForm;
                
                return arrForm;
            }
        }

        /// <summary>
        /// Получить коллекцию форм
        /// </summary>
        /// <param name="container">контейнер</param>
        /// <returns>коллекция форм</returns>
        private IInplaceFormView[] _GetInplaceFormView(IInplaceFormCollectionContainer container)
        {
            List<IInplaceFormView> list = new List<IInplaceFormView>();
            
            foreach (object formView in container)
            {
                // Entries that do not implement IInplaceFormView are dropped rather than failing
                // the cast.
                IInplaceFormView inplaceFormView = formView as IInplaceFormView;
                if (inplaceFormView != null)
                    list.Add(inplaceFormView);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Загрузить объект
        /// </summary>
        /// <param name="loadedObject"></param>
        /// <param name="contextContainerAttribute"></param>
        /// <param name="objectSite"></param>
        public override void LoadObject(
            Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder loadedObject,
             Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder contextContainerAttribute,
             Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite)
        {
            // Base loading always runs; the command is installed only when Init found a documents
            // form, so non-folders and folders without one get no command.
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);

            if (_DocumentsForm == null)
                return;

            InstallCommandsInToolbar();
        }

        /// <summary>
        /// Установить коммманды на панель
        /// </summary>
        private void InstallCommandsInToolbar()
        {
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionManager actionManager = GetActionManager();
            if (actionManager == null)
                return;

            // The command is looked up by ActionSendObjectsName; if no action of that name exists,
            // nothing is added.
            FUIS.Action actionSendObjects = _FindFUISActionByName(_ActionManager, ActionSendObjectsName);

            if (actionSendObjects == null)
                return;

            // The command starts disabled and becomes enabled only when a selection change runs
            // _UpdateActionsButtons.
            actionSendObjects.Enabled = false;
            actionManager.AppendAction(actionSendObjects);
        }

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionManager GetActionManager()
        {
            // Each link of the chain (documents form, container inplace form, concrete
            // ActionManager type) is checked, and any missing link yields null, which every caller
            // treats as "no command to manage".
            if (_DocumentsForm == null)
                return null;

            var containerInplaceForm = _DocumentsForm.InplaceForm as IObjectContainerInplaceForm;
            if (containerInplaceForm == null)
                return null;

            var results = containerInplaceForm.ActionManager as Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionManager;
            if (results == null)
                return null;

            return results;
        }


        /// <summary>
        /// Инициализация формы документов
        /// </summary>
        private void _InitializeDocumentsForm()
        {
            // Stores the found form even when it turns out not to be a container form, so
            // LoadObject still calls InstallCommandsInToolbar, which then stops at
            // GetActionManager.
            _DocumentsForm = _FindDocumentsForm();

            if (_DocumentsForm == null)
                return;

            IObjectContainerInplaceForm containerInplaceForm = _DocumentsForm.InplaceForm as IObjectContainerInplaceForm;

            if (containerInplaceForm == null)
                return;
            // Subscribes to selection changes so the command's state follows the rows the user
            // selects. Shutdown removes this handler with an equal delegate.
            containerInplaceForm.ObjectContainerView.SelectionChanged += new EventHandler(ObjectContainerView_SelectionChanged);
        }

        private void ObjectContainerView_SelectionChanged(object sender, EventArgs e)
        {
            _UpdateActionsButtons();
        }

        private void _UpdateActionsButtons()
        {
            // The action is looked up again on every selection change instead of being cached in a
            // field.
            FUIS.Action actionSendObjects = null;
            var actionManager = GetActionManager();
            if (actionManager != null)
            {
                actionSendObjects = _FindFUISActionByName(actionManager, ActionSendObjectsName);
            }

            // Without a documents form, or below without a container form, the command is hidden
            // rather than just disabled.
            if (_DocumentsForm == null)
            {
                if (actionSendObjects != null)
                {
                    actionSendObjects.Visible = false;
                }
                return;
            }

            var containerInplaceForm = _DocumentsForm.InplaceForm as IObjectContainerInplaceForm;

            if (containerInplaceForm == null)
            {
                if (actionSendObjects != null)
                    actionSendObjects.Visible = false;

                return;
            }
            // The command is first shown and enabled, then disabled again below when nothing is
            // selected. With 0 rows selected it stays visible but greyed; with 3 rows it is
            // enabled.
            if (actionSendObjects != null)
            {
                actionSendObjects.Visible = true;
                actionSendObjects.Enabled = true;
            }

            var selectedRowCount = containerInplaceForm.ObjectContainerView.Selection.GetSelectedRowCount();
            if (selectedRowCount == 0)
            {
                if (actionSendObjects != null)
                    actionSendObjects.Enabled = false;
            }
        }

        /// <summary>
        /// Найти форму документов
        /// </summary>
        /// <returns></returns>
        protected virtual IInplaceFormView _FindDocumentsForm()
        {
            // Forms are checked in container order and the first match is returned, so with
            // several "Documents" containers only the first is used.
            foreach (IInplaceFormView inplaceFormView in InplaceFormCollectionContainer)
            {
                IObjectContainerInplaceForm containerInplaceForm = inplaceFormView.InplaceForm as IObjectContainerInplaceForm;
                // Non-container forms and this control itself are skipped.
                if (containerInplaceForm == null || containerInplaceForm == this)
                    continue;

                // The attribute name comes from the live form when it has a ContainerAttribute,
                // and otherwise from its registration info (IInplaceContainerInfo). A form with
                // neither is skipped.
                if ((containerInplaceForm.ContainerAttribute == null))
                {
                    var inplaceContainerInfo = inplaceFormView.FormInfo as IInplaceContainerInfo;
                    if (inplaceContainerInfo == null)
                        continue;
                    if (inplaceContainerInfo.ContainerAttribute.Name != "Documents")
                        continue;
                }
                else if (containerInplaceForm.ContainerAttribute.Name != "Documents")
                    continue;

                return inplaceFormView;
            }

            return null;
        }


        /// <summary>
        /// Действие при нажатии на команду 'Отправить маршрутом'
        /// </summary>
        private void _ActionSendObjects_Perform()
        {
            

            try
            {
                // Stays null unless some activated form yields a selection, in which case the
                // method returns at the check below without showing any dialog.
                DS.OID[] objectsToSendOID = null;

                // One RouteManager on the control's session is used to create routes for every
                // document in the batch.
                RouteManager _RouteManager = new Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteManager(base.Session);
                // Set inside the progress delegate and read after ExecuteWithProgressForm returns,
                // so a failure in the batch is reported once.
                Exception exception = null;

                // Walks the forms cached in Init. Any activated form that provides a selection can
                // supply the OIDs, not only the documents form, and the first one with a non-empty
                // selection wins.
                for (int i = 0; i < _FormsView.Length; i++)
                {
                    //Если форма активна
                    if (_FormsView[i].WasActivated)
                    {
                        //Если форма поддерживает интерфейс провайдера выделения
                        var selectionForm = _FormsView[i].InplaceForm as ISelectionProvider;
                        if (selectionForm != null)
                        {
                            //получаем индекс первого выделенного объекта
                            var selectedIndex = selectionForm.GetFirstSelectedIndex();

                            //если нет выделенных объектов
                            if (selectedIndex == -1)
                            {
                                // An active form with nothing selected is skipped and the search
                                // goes on with the next form.
                                continue;
                            }

                            List<DS.OID> objectsToSendOIDList = new List<DS.OID>();

                            //получаем из формы OID выделенных объектов
                            do
                            {
                                // Selected indices are walked from the first one by
                                // GetNextSelectedIndex until it returns a negative value. Each
                                // index is turned into an object OID, keeping selection order.
                                objectsToSendOIDList.Add(selectionForm.GetObjectOID(selectedIndex));
                                selectedIndex = selectionForm.GetNextSelectedIndex(selectedIndex);
                            } while (selectedIndex >= 0);

                            //Если есть выделенные объекты
                            if (objectsToSendOIDList.Count != 0)
                            {
                                objectsToSendOID = objectsToSendOIDList.ToArray();
                                break;
                            }
                        }
                    }
                }

                // Nothing selected in any activated form: the method ends silently.
                if (objectsToSendOID == null || objectsToSendOID.Length == 0)
                    return;

                RouteSign.RouteSign routeSign;
                // The first selected object is opened only for the time it takes to construct
                // RouteSign with the holder's session. The same RouteSign instance then signs
                // routes for all documents.
                using (Session.OpenObject(objectsToSendOID[0]))
                {
                    //создаём экземпляр класса подписей
                    routeSign = new RouteSign.RouteSign(((ISessionHolder)ObjectHolder).Session);
                }

                // The wait cursor covers dialog creation; a nested one below covers the work after
                // OK.
                using (new FUIS.SystemWaitCursor())
                {
                    //Создаём форму выбора шаблона
                    using (ISelectRouteTemplateForm dialog = ((ISessionHolder)ObjectHolder).Session.ViewSite.BusinessLogic
                        .CreateSelectRouteTemplateForm(((ISessionHolder)ObjectHolder).Session, ObjectHolder.CategoryId))
                    {
                        //Даём ссылку на форму менеджера, для работы с формой
                        dialog.FormManager = FormManager;

                        //Включаем настройки формы выбора шаблона
                        var formSettings = dialog as System.Configuration.IPersistComponentSettings;
                        // Saved dialog settings are loaded before the dialog is shown and saved
                        // after it closes, whether or not the user pressed OK.
                        if (formSettings != null)
                            formSettings.LoadComponentSettings();

                        //Выключаем кнопку "Завершить после выполнения"
                        dialog.CloseAfterExecutionVisible = false;

                        //показываем форму выбора шаблона
                        if (dialog.Form.ShowDialog() == DialogResult.OK)
                        {
                            using (new FUIS.SystemWaitCursor())
                            {
                                //получаем, выбранные пользователем, маршруты
                                DS.OID[] routeOIDs = dialog.SelectedRouteOIDs;
                                // Cancelling or choosing no template skips all work; the settings
                                // are still saved.
                                if (routeOIDs != null && routeOIDs.Length != 0)
                                {
                                    // Manual progress starting at 1 with a Stop button. Progress
                                    // is set per document below rather than being advanced
                                    // automatically.
                                    var progress = new ProgressExecutor
                                    {
                                        ManualProgress = true,
                                        Progress = 1,
                                        ShowStopButton = true
                                    };

                                    // Applies the application font to the progress form before it
                                    // is shown.
                                    FontApplier.ApplyFont(progress.ProgressForm.Form);

                                    progress.ExecuteWithProgressForm(null, delegate()
                                    {
                                        // Any exception inside the batch is stored in exception
                                        // instead of escaping the delegate. Processing stops at
                                        // the failing document, and routes already created for
                                        // earlier documents are kept.
                                        try
                                        {
                                            //процент документа
                                            double step = 100.0 / objectsToSendOID.Length;

                                            //прогресс
                                            double procent = 0.0;

                                            // One-based counter shown in the progress text as
                                            // "document N of total".
                                            int docN = 1;

                                            //цикл по всем выбранным документам
                                            foreach (var documentOID in objectsToSendOID)
                                            {
                                                //Если нажата кнопка "Стоп"
                                                if (progress.StopProgress)
                                                    return;

                                                //Открываем объект
                                                using (var documentHolder = base.Session.OpenObject(documentOID))
                                                {
                                                    //Если установлена галочка "Не стартовать маршрут"
                                                    bool startRoute = !dialog.DontStartRoute;

                                                    //текст формы прогресса
                                                    progress.ProgressString = String.Format(Resource.ProgressBarTitle, docN, objectsToSendOID.Length);

                                                    //Если объект является документом
                                                    if (documentHolder.Category.IsOrInheritedFrom(ExternalModules.BusinessLogic.Routes.Schema.Document.Category.OID))
                                                    {
                                                        //Создаём маршруты
                                                        var createdRoutes = _RouteManager.ServerRouteManager.CreateRoutes(
                                                            DS.OIDExtensions.CreateArray(documentOID, routeOIDs.Length)
                                                            , routeOIDs
                                                            , Enumerable.Repeat(startRoute, routeOIDs.Length).ToArray()
                                                        );

                                                        // Signing happens only for started routes; routes
                                                        // created but not started are left unsigned.
                                                        if (startRoute && createdRoutes != null)
                                                        {
                                                            foreach (var created in createdRoutes)
                                                            //На всех созданных маршрутах ставим подпись
                                                            {
                                                                // Signs the route points of each route created for
                                                                // this document, using the RouteSign instance built
                                                                // before the dialog.
                                                                routeSign.SignRoutePoints(created);
                                                            }
                                                        }

                                                       
                                                        #region ProgressBar
                                                        docN++;
                                                        //устанавливаем процент выполенной работы; используется для формы прогресса
                                                        procent += step;

                                                        // Each document adds an equal share of 100. With 4
                                                        // documents the step is 25, giving 25, 50, 75 and
                                                        // 100. Truncation to int can leave the bar just
                                                        // under 100 for uneven counts, and Math.Min keeps
                                                        // rounding from going above 100.
                                                        progress.Progress = Math.Min((int)procent, 100);
                                                        #endregion
                                                    }
                                                    else
                                                    {
                                                        //Выдаём ошибку, если объект не является документом
                                                        throw new JalmeZoException(String.Format(Resource.NotSupportRoute, documentHolder.DisplayName));
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            exception = ex;
                                        }
                                    });
                                     
                                    // Reports the first failure from the batch after the progress
                                    // form is done; Text is passed as the caption.
                                    if (exception != null)
                                        ExceptionForm.ShowException(exception.Message, exception.ToString(), Text);
                                }
                            }
                        }

                        //сохранение настроек формы выбора шаблона
                        if (formSettings != null)
                            formSettings.SaveComponentSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the progress delegate (selection walk, dialog, settings) is
                // shown in the same error form instead of propagating.
                ExceptionForm.ShowException(ex.Message, ex.ToString(), Text);
            }
        }

        /// <summary>
        /// Вызывается при уничтожении компонента
        /// </summary>
        public override void Shutdown()
        {
            // Removes the command from the documents form's action manager, so it does not remain
            // there after this control is gone.
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionManager actionManager = GetActionManager();
            if (actionManager != null)
            {
                Dravodor.FUIS.Action actionSendObjects = _FindFUISActionByName(actionManager, ActionSendObjectsName);
                if (actionSendObjects != null)
                {
                    actionManager.RemoveAction(actionSendObjects);
                }
            }

            if (_DocumentsForm != null)
            {
                var containerInplaceForm = _DocumentsForm.InplaceForm as IObjectContainerInplaceForm;
                if (containerInplaceForm != null)
                    containerInplaceForm.ObjectContainerView.SelectionChanged -= new EventHandler(ObjectContainerView_SelectionChanged);
            }

            if (_FormsView != null)
            {
                // Dropping the cache means FormsView would rebuild it from the container if it
                // were read again.
                _FormsView = null;
            }
        }

        /// <summary>
        /// FUIS.Action по имени кнопки
        /// </summary>
        /// <param name="actionManager">Менеджер действий</param>
        /// <param name="name">Имя FUIS.Action</param>
        /// <returns></returns>
        private FUIS.Action _FindFUISActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionManager actionManager, string name)
        {
            // Null-tolerant so callers can pass the result of GetActionManager directly.
            if (actionManager == null)
                return null;

            return actionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Обработка команд ActionPerform
        /// </summary>
        /// <param name="actionUniqueName">имя команды</param>
        public override void ActionPerform(string actionUniqueName)
        {
            // Base handling always runs first; the send action is run only when the name matches
            // ActionSendObjectsName.
            base.ActionPerform(actionUniqueName);


            if (actionUniqueName == ActionSendObjectsName)
            {
                _ActionSendObjects_Perform();
                return;
            }
        }
        #endregion


    }

    /// <summary>
    /// Информация для класса RouteSendMultiDocuments
    /// </summary>
    public class RouteSendMultiDocumentsInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        #region IFormInfo Members

        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public static readonly string UniqueName = typeof(RouteSendMultiDocuments).FullName;

        /// <summary>
        /// Контекст.
        /// </summary>
        public FormContext Context
        {
            // Registered as an inplace form shown inside the object's form set, which is how Init
            // can see the neighbouring inplace forms.
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Приоритет формы.
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Фабрика конструирования объектов формы.
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            // Each call returns a fresh control, so every opened object gets its own cache,
            // subscriptions and command.
            return new RouteSendMultiDocuments();
        }

        /// <summary>
        /// Клонирование форм.
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region IExtensionContextInfo Members

        /// <summary>
        /// Иконка контекста.
        /// </summary>
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Уникальное имя контекста.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Второе имя контекста.
        /// </summary>
        public string Name
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Описание контекста.
        /// </summary>
        public string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Категории.
        /// </summary>
        public string[] CategoryNames
        {
            // Registered for the base object category; Init narrows the behaviour down to folders
            // at run time.
            get { return new string[] { "JalmeZo.System.Object" }; }
        }

        /// <summary>
        /// Атрибуты категорий.
        /// </summary>
        /// <param name="categoryName">Имя категории.</param>
        /// <returns>Имена атрибутов из категории которые нужно отображать.</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Инф о кмендах.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> result = new List<IActionInfo>();
                // Keeps the standard property-control actions and appends the send command after
                // them.
                result.AddRange(BasePropertiesControlActions.ActionInfos);

                // Named by ActionSendObjectsName so the toolbar lookups and the ActionPerform
                // dispatch find this entry; caption, description and image come from the
                // resources.
                var resultsActionInfo = new ActionInfo(RouteSendMultiDocuments.ActionSendObjectsName,
                    Resource.ActionSendDocumentOnRouteCaption,
                    Resource.ActionSendDocumentDescription,
                    Resource.image_GoOnTemplateRoute,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true, System.Windows.Forms.Shortcut.None, 5
                );

                result.Add(resultsActionInfo);

                return result.ToArray();
            }
        }

        #endregion
    }
}
