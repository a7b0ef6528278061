/*
 * Adds a "send document" drop-down to a form's main toolbar and a matching submenu in the main
 * menu, filled with items for execution (three variants), approval, signature, resolution,
 * registration and sending by route template. InstallCommands builds or reuses these items and
 * must run first, because it stores the action manager that every item lookup needs.
 * UpdateCommands runs for the current selection; it shows or hides each item by the category of
 * the single selected object and the license, and rebuilds the route helper, object site and route
 * view that the actions use. ActionPerform maps an action name to its perform method. Most perform
 * methods run the validation chain, open the start-route form, sign route points once a route has
 * started, and select the new route in the route view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.EDMS.Plugins.Documents;
using Dravodor.JalmeZo.EDMS.Plugins.License;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.Resolution;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.Data;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using OID = DS.OID;
using ConvertersOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;

namespace Dravodor.JalmeZo.EDMS.Plugins.RouteSendExtension
{
    /// <summary>
    /// Команды для отправления документов по маршруту.
    /// </summary>
    public class SendForRouteExtension : ICommandsExtension2
    {
        /// <summary>
        /// Уникальное имя расширения.
        /// </summary>
        public static string UniqueName = "SendForRouteExtension";

        #region ActionComponents

        /// <summary>
        /// Название выпадающего списка для отправления документа.
        /// </summary>
        public static string ActionNameSendDocumentName = "SendDocument";

        /// <summary>
        /// Название действия "Отправить на выполнение по контролю".
        /// </summary>
        public static string ActionSendDocumentForExaminationName = "SendDocumentForExamination";

        /// <summary>
        /// Название действия "Отправить на автоматическое закрытие выполнения".
        /// </summary>
        public static string ActionSendDocumentForExecutionAutoCloseName = "SendDocumentForExecutionAutoClose";

        /// <summary>
        /// Название действия "Отправить на выполнение".
        /// </summary>
        public static string ActionSendDocumentForExecutionName = "SendDocumentForExecution";

        /// <summary>
        /// Название действия "Отправить на согласование".
        /// </summary>
        public static string ActionSendDocumentForApprovalName = "SendDocumentForApproval";

        /// <summary>
        /// Название действия "Отправить на подписание".
        /// </summary>
        public static string ActionSendDocumentForSignName = "SendDocumentForSign";

        /// <summary>
        /// Название действия "Отправить на регистрацию".
        /// </summary>
        public static string ActionSendDocumentForRegistrationName = "SendDocumentForRegistration";

        /// <summary>
        /// Название действия "Отправить на резолюцию".
        /// </summary>
        public static string ActionSendDocumentForResolutionName = "SendDocumentForResolution";

        /// <summary>
        /// Название действия "Отправить документ по шаблону маршрута".
        /// </summary>
        public static string ActionSendDocumentOnRouteName = "ActionSendDocumentOnRouteInToolStripMenu";
        #endregion

        #region Categories

        /// <summary>
        /// Может быть отправлен категория.
        /// </summary>
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND = "JalmeZo.Business logic.Document which can be send";

        /// <summary>
        /// Может быть отправлен на согласование.
        /// </summary>
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_APPROVAL = "JalmeZo.EDMS.Document which can be send for approval";

        /// <summary>
        /// Может быть отправлен на выполнение.
        /// </summary>
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_EXECUTION = "JalmeZo.EDMS.Document which can be send for execution";

        /// <summary>
        /// Автоматическое закрытие при выполнении.
        /// </summary>
        public const string CATEGORY_EXECUTION_EXECUTION_AUTO_CLOSE = "JalmeZo.EDMS.Execution.Execution auto close";

        /// <summary>
        /// Ручное закрытие при выполнении.
        /// </summary>
        public const string CATEGORY_EXECUTION_EXECUTION_HAND_CLOSING = "JalmeZo.EDMS.Execution.Execution hand closing";

        /// <summary>
        /// Выполнение с контролем.
        /// </summary>
        public const string CATEGORY_EXECUTION_EXECUTION_EXAMINATION = "JalmeZo.EDMS.Execution.Examination";

        /// <summary>
        /// Может быть отправлен на подписание.
        /// </summary>
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_SIGNATURE = "JalmeZo.EDMS.Document which can be send for sign";

        /// <summary>
        /// Может быть отправлен на регистрацию.
        /// </summary>
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_REGISTRATION = "JalmeZo.EDMS.Document which can be send for registration";

        /// <summary>
        /// Наложение резолюции.
        /// </summary>
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_RESULUTION = "JalmeZo.EDMS.Object with resolutions";
        #endregion

        #region Private field
        /// <summary>
        /// Toolbar drop-down that holds the send items. It is created here, or taken from the
        /// toolbar when an item with the same name already exists there. UpdateCommands sets its
        /// Visible and Enabled flags.
        /// </summary>
        private ToolStripDropDownButton _SendDocumentSplitButton;
        /// <summary>
        /// Main-menu counterpart of the toolbar drop-down. It is created or reused by name in the
        /// menu group named by the action's MenuPath.
        /// </summary>
        private ToolStripMenuItem _ActionSendDocument;
        /// <summary>
        /// Route helper for the single selected object. Whenever exactly one object is selected,
        /// UpdateCommands disposes it and clears it, then creates a new one only if the object's
        /// category allows sending. It stays null otherwise, which makes _ValidateObjectBeforeSend
        /// return false.
        /// </summary>
        private RouteHelper _RouteHelper;
        /// <summary>
        /// View of the route inplace form in the current form's container. It is looked up by
        /// unique name on each UpdateCommands and is null when the container has no such view. New
        /// routes are selected in it, and template sending goes through it.
        /// </summary>
        private IInplaceFormView _RouteInplaceFormView;
        /// <summary>
        /// Object site of the current form container, used to save the object before sending. When
        /// it is null, no save is attempted.
        /// </summary>
        private IObjectSite _Site;

        /// <summary>
        /// Each action has a toolbar item (Button) and a separate menu item (Menu) because a
        /// WinForms ToolStripItem can sit in only one item collection at a time. Both instances are
        /// created from the same IAction.
        /// </summary>
        private ToolStripMenuItem _ButtonActionExecutionExamination;
        private ToolStripMenuItem _MenuActionExecutionExamination;

        private ToolStripMenuItem _ButtonActionExecutionAutoClose;
        private ToolStripMenuItem _MenuActionExecutionAutoClose;

        private ToolStripMenuItem _ButtonActionExecution;
        private ToolStripMenuItem _MenuActionExecution;

        private ToolStripMenuItem _ButtonActionApproval;
        private ToolStripMenuItem _MenuActionApproval;

        private ToolStripMenuItem _ButtonActionSignature;
        private ToolStripMenuItem _MenuActionSignature;

        private ToolStripMenuItem _ButtonActionRegistration;
        private ToolStripMenuItem _MenuActionRegistration;

        private ToolStripMenuItem _ButtonActionResolution;
        private ToolStripMenuItem _MenuActionResolution;

        private ToolStripMenuItem _ButtonActionSendDocumentOnRouteTemplate;
        private ToolStripMenuItem _MenuActionSendDocumentOnRouteTemplate;

        /// <summary>
        /// Taken from the tool strip provider during InstallCommands. Until then both find methods
        /// return null, so no items can be created.
        /// </summary>
        private IActionManager _ActionManager;

        /// <summary>
        /// Used as a set of contexts already installed; the stored values are always null. A second
        /// InstallCommands for a recorded context returns true without rebuilding anything.
        /// </summary>
        private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
        #endregion

        /// <summary>
        /// Конструктор.
        /// </summary>
        public SendForRouteExtension()
            : base()
        {
        }
        #region View logic
        /// <summary>
        /// Read-only access to the current route helper. _ActionRegistration_Perform uses it for
        /// its null check and its session.
        /// </summary>
        internal RouteHelper RouteHelper
        {
            get { return _RouteHelper; }
        }
        /// <summary>
        /// Отобразить форму создания маршрута.
        /// </summary>
        /// <param name="startRoutePointOID">ИД стартовой точки маршрута.</param>
        /// <param name="routeCategoryOID">Категория маршрута.</param>
        /// <param name="caption">Заголовок формы.</param>
        /// <param name="revisionPointOID">ИД точки маршрута на доработку</param>
        /// <param name="restrictUserGroup">ИД группы</param>
        protected OID _ShowStartDocumentRouteForm(OID startRoutePointOID, OID? routeCategoryOID,
            string caption, OID? revisionPointOID, OID restrictUserGroup)
        {
            // Checks run in a fixed order: save, new-object and employee checks, then the group
            // restriction, digital signing and the registration requirement. Any failing check has
            // already shown its own message box, and an unspecified OID means no route was
            // started.
            if (!_ValidateObjectBeforeSend())
                return ConvertersOID.Unspecified;

            if (!_ValidateRestrictFreeRouting(startRoutePointOID))
                return ConvertersOID.Unspecified;

            if (!_ValidateRoutingOnlyIfDigitallySigned()) //  Нельзя пускать на маршрут если не подписан
                return ConvertersOID.Unspecified;

            if (!_ValidateRoutingOnlyIfRegistered())   //  Нельзя пускать на маршрут если не зарегестрирован
                return ConvertersOID.Unspecified;
            
            // The helper shows the route form and returns the route OID. RouteStarted separately
            // tells whether the route was actually started, so a returned OID alone does not
            // trigger signing.
            OID routeOID = _RouteHelper.ShowStartDocumentRouteForm(startRoutePointOID, routeCategoryOID, restrictUserGroup, caption, revisionPointOID);
            //#3547 Нужно не забыть подписать файлы после запуска маршрута 
            if (!OIDExtensions.IsEmptyOrUnspecified(routeOID) && _RouteHelper.RouteStarted)
            {
                // Route points are signed through the helper's session only after a started route
                // with a real OID.
                RouteSign.RouteSign routeSign = new Dravodor.JalmeZo.EDMS.Plugins.RouteSign.RouteSign(_RouteHelper.Session);
                routeSign.SignRoutePoints(routeOID);
            }
            // Called even when the route was not started; the method itself ignores empty or
            // unspecified OIDs.
            _SelectRouteInRouteInplaceForm(routeOID);

            return routeOID;
        }

        /// <summary>
        /// Signs the current object through a signature manager bound to the object's session.
        /// TestSign runs first; Sign then receives the holder, an unspecified OID, true and an
        /// empty OID array, as they stand. Exceptions are not caught here and reach the catch
        /// blocks in ActionPerform.
        /// </summary>
        private void _DigitalSignDocument()
        {
            IObjectHolder objectHolder = _RouteHelper.Object;
            var manager = new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(objectHolder.Session);
            manager.TestSign();
            manager.Sign(objectHolder, ConvertersOID.Unspecified, true, new OID[0]);

        }
        /// <summary>
        /// Static pass-through to the helper's "with vise" form. It runs none of the validations of
        /// this class, so callers get no save, employee or restriction checks.
        /// </summary>
        public static OID ShowRouteFormWithVise(RouteHelper helper, OID startRoutePointOID, OID? routeCategoryOID)
        {
            return helper.ShowStartDocumentRouteFormWithVise(startRoutePointOID, routeCategoryOID);
        }
        /// <summary>
        /// Проверка объекта перед отправкой.
        /// </summary>
        /// <returns>true - проверка пройдена.</returns>
        private bool _ValidateObjectBeforeSend()
        {
            // A null helper means the last UpdateCommands found no single sendable object.
            if (_RouteHelper == null)
                return false;

            // Сохранение объекта.
            if (_Site != null && _Site.SaveObject() == ActionStatus.Failed)
                return false;
            
            // Checked after the save, so an object that is still new once saved cannot be sent.
            if (_RouteHelper.Object != null && _RouteHelper.Object.IsNew)
            {
                MessageBox.Show(Resource.CannotSendNewDocument, Resource.SendOnRouteCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // Проверка, что текущий пользователь - сотрудник.
            IJalmeZoSession session = _RouteHelper.Session;
            if (session != null)
            {
                // The employee check uses the user the session acts as. The display name for the
                // message is the first entry returned for that single OID.
                OID userOID = session.ActAsUserOID;

                if (!session.CategoriesManager.IsObjectBelongToCategory(userOID, Employee.Category.OID))
                {
                    MessageBox.Show(string.Format(Resource.YouAreNotEmployee, session.GetObjectsDisplayNames(new OID[] {userOID })[0]),
                        Resource.SendOnRouteCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Проверка выполнение условия "Разрешать отправлять на маршрут только подписанные файлы"
        /// </summary>
        /// <returns></returns>
        private bool _ValidateRoutingOnlyIfDigitallySigned()
        {
            // Applies only when the object's category is or inherits the category that requires a
            // digital signature; other documents pass at once.
            IJalmeZoSession session = _RouteHelper.Session;
            if (!_RouteHelper.Object.Category.IsOrInheritedFrom(RoutingRequiresDigitalSignature.Category.ID))
                return true;

            // The validator works on the session's object data manager and checks the object by
            // its Id; passing validation returns true without signing.
            Dravodor.JalmeZo.EDMS.Plugins.Data.Routes.ValidateDigitallySigned.FilesDigitallySigned fileDigSign = new Data.Routes.ValidateDigitallySigned.FilesDigitallySigned(session.ObjectDataManager);
            if (fileDigSign.Validate(_RouteHelper.Object.Id))
                return true;

            // When the files fail validation, the document is signed here and the method still
            // returns true. This check therefore never blocks sending; a signing error instead
            // surfaces as an exception in ActionPerform.
            _DigitalSignDocument();
            
            return true;
        }

        /// <summary>
        /// Blocks sending only for documents whose category requires registration and that have no
        /// registration records. Other documents pass.
        /// </summary>
        private bool _ValidateRoutingOnlyIfRegistered()
        {
            IJalmeZoSession session = _RouteHelper.Session;
            if (!_RouteHelper.Object.Category.IsOrInheritedFrom(RoutingRequiresRegistration.Category.ID))
                return true;

            //  Документ не урегистрирован выводим сообщение
            IObjectPropertyHolder registrationRecords = _RouteHelper.Object[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag];
            // A missing property holder and a holder whose Exists is false are both treated as
            // "not registered".
            if ((registrationRecords == null) || (registrationRecords.Exists == false))
            {
                MessageBox.Show(Resource.MustRegisteredDocumentText, Resource.SendOnRouteCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies group restrictions to free routing only when the license turns them on and the
        /// document's category inherits the restriction category. The start point then selects the
        /// group whose members may use it.
        /// </summary>
        private bool _ValidateRestrictFreeRouting(OID startRoutePointOID)
        {
            // The license value is parsed with bool.TryParse. For example, "True" or "true"
            // enables restrictions, while an empty, missing or unparsable value such as "yes"
            // leaves the flag false, so no restriction applies.
            string restrictFreeRouting = _RouteHelper.Session.GetLicenseValue("EDMS_Workflows_RestrictFreeRoutingByGroups");
            bool isRestrictFreeRouting = false;
            if (!string.IsNullOrEmpty(restrictFreeRouting))
                bool.TryParse(restrictFreeRouting, out isRestrictFreeRouting);
            if(!isRestrictFreeRouting)//Дополнительных ограничений нет
                return true;
            if (!_RouteHelper.Object.Category.IsOrInheritedFrom(RestrictFreeRouting.Category.ID)) //Ограничения есть, но данный док не наследуется от них
                return true;

            #region Выполнение
            // All three execution variants (plain, auto close, examination) check the same
            // execution access group. They differ only in the action caption used in the message.
            if (OIDExtensions.IsEquals(startRoutePointOID, ExecutionPoint.Category.OID))
            {
                // IsUserInGroups receives a one-element array, and the answer for that single
                // group is read from index 0.
                if (_RouteHelper.Session.IsUserInGroups(new OID[] { RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID })[0])
                    return true;
                // GroupRestrictErrorText is formatted with the action caption and the display name
                // of the required group.
                MessageBox.Show(string.Format(Resource.GroupRestrictErrorText, Resource.SendForExecution, _RouteHelper.Session.GetObjectDisplayName(RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID)),
                Resource.SendOnRouteCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            
            
            // Auto-close execution uses the same execution group as plain execution.
            if (OIDExtensions.IsEquals(startRoutePointOID, ExecutionAutoClosePoint.Category.OID))
            {
                if (_RouteHelper.Session.IsUserInGroups(new OID[] { RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID })[0])
                    return true;
                MessageBox.Show(string.Format(Resource.GroupRestrictErrorText, Resource.SendForExecutionAutoClose, _RouteHelper.Session.GetObjectDisplayName(RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID)),
                Resource.SendOnRouteCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // Execution with examination also uses the execution group.
            if (OIDExtensions.IsEquals(startRoutePointOID, ExaminationPoint.Category.OID))
            {
                if (_RouteHelper.Session.IsUserInGroups(new OID[] { RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID })[0])
                    return true;
                MessageBox.Show(string.Format(Resource.GroupRestrictErrorText, Resource.SendForExamination, _RouteHelper.Session.GetObjectDisplayName(RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID)),
                Resource.SendOnRouteCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            
            #endregion

            #region Согласование
            // Approval is the only other restricted start point and checks the separate approval
            // access group.
            if (OIDExtensions.IsEquals(startRoutePointOID, EDMS_Approval.Category.OID))
            {
                if (_RouteHelper.Session.IsUserInGroups(new OID[] { RestrictFreeRouting.Objects.AccessToRoutingApprovalGroupOID })[0])
                    return true;
                MessageBox.Show(string.Format(Resource.GroupRestrictErrorText, Resource.SendForApproval, _RouteHelper.Session.GetObjectDisplayName(RestrictFreeRouting.Objects.AccessToRoutingApprovalGroupOID)),
                Resource.SendOnRouteCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            #endregion

            // Every other start point, such as signature, registration or a revision point passed
            // to AddRevisionRoute, is not restricted here.
            return true;
        }
        /// <summary>
        /// Отобразить созданный маршрут в представлении документов по маршруту.
        /// </summary>
        /// <param name="routeOID">ИД маршрута.</param>
        private void _SelectRouteInRouteInplaceForm(OID routeOID)
        {
            // Nothing to show when no route was created or the form has no route view.
            if (OIDExtensions.IsEmptyOrUnspecified(routeOID) || _RouteInplaceFormView == null)
                return;

            // The view is activated before its form is reloaded, so the new route is shown in the
            // view the user sees.
            _RouteInplaceFormView.Activate();                // Активизируем данное представление.
            // The inplace form may not implement IRoutesInplaceForm; then the view is only
            // activated.
            IRoutesInplaceForm fr = _RouteInplaceFormView.InplaceForm as IRoutesInplaceForm;
            if (fr != null)
            {
                // Only the new route's OID is passed to ReloadRoutes, and the route is then
                // selected by the same OID.
                fr.ReloadRoutes(new OID[] { routeOID });    // Загружаем в представление созданный маршрут.
                fr.SelectRoute(routeOID);                   // Выбираем маршрут.
            }
        }
        #endregion


        /// <summary>
        /// Инициализация кнопки действия "Отправить на выполнение".
        /// </summary>
        private ToolStripMenuItem[] _InitializeButtonAction_Execution()
        {
            // Each toolbar item is created once from its IAction and cached in its field; later
            // calls return the cached item. When an action is not found, its item is left out and
            // its field stays null, so the next call tries again. Order in the result: auto close,
            // examination, plain execution.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();

            if (_ButtonActionExecutionAutoClose == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForExecutionAutoCloseName);
                if (action != null)
                {
                    _ButtonActionExecutionAutoClose = action.CreateToolStripMenuItem();
                  
                    // New items start visible; UpdateCommands later hides them by category.
                    _ButtonActionExecutionAutoClose.Visible = true;
                    res.Add(_ButtonActionExecutionAutoClose);
                }
            }
            else
                res.Add(_ButtonActionExecutionAutoClose);

            if (_ButtonActionExecutionExamination == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForExaminationName);
                if (action != null)
                {
                    _ButtonActionExecutionExamination = action.CreateToolStripMenuItem();
                   
                    _ButtonActionExecutionExamination.Visible = true;
                    res.Add(_ButtonActionExecutionExamination);
                }
            }
            else
                res.Add(_ButtonActionExecutionExamination);

            if (_ButtonActionExecution == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForExecutionName);
                if (action != null)
                {
                    _ButtonActionExecution = action.CreateToolStripMenuItem();
                    
                    _ButtonActionExecution.Visible = true;
                    res.Add(_ButtonActionExecution);
                }
            }
            else
                res.Add(_ButtonActionExecution);

            return res.ToArray();
        }

        /// <summary>
        /// Инициализация меню "Отправить на выполнение".
        /// </summary>
        /// <returns></returns>
        private ToolStripMenuItem[] _InitializeMenuAction_Execution()
        {
            // Same lazy pattern as the toolbar version, but with separate menu instances, since
            // one item cannot be placed in both the toolbar and the menu.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();
            if (_MenuActionExecutionAutoClose == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForExecutionAutoCloseName);
                if (action != null)
                {
                    _MenuActionExecutionAutoClose = action.CreateToolStripMenuItem();
                    
                    _MenuActionExecutionAutoClose.Visible = true;
                    res.Add(_MenuActionExecutionAutoClose);
                }
            }
            else
                res.Add(_MenuActionExecutionAutoClose);

            if (_MenuActionExecutionExamination == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForExaminationName);
                if (action != null)
                {
                    _MenuActionExecutionExamination = action.CreateToolStripMenuItem();
                   
                    _MenuActionExecutionExamination.Visible = true;
                    res.Add(_MenuActionExecutionExamination);
                }
            }
            else
                res.Add(_MenuActionExecutionExamination);

            if (_MenuActionExecution == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForExecutionName);
                if (action != null)
                {
                    _MenuActionExecution = action.CreateToolStripMenuItem();
                   
                    _MenuActionExecution.Visible = true;
                    res.Add(_MenuActionExecution);
                }
            }
            else
                res.Add(_MenuActionExecution);

            return res.ToArray();
        }

        /// <summary>
        /// Отправить документы на выполнение.
        /// </summary>
        private void _ActionExecution_Perform()
        {
            // Plain execution starts at the execution point within the execution route category,
            // with no revision point and no group restricting the users.
            _ShowStartDocumentRouteForm(ExecutionPoint.Category.OID, Execution.Category.OID, Resource.SendForExecutionExtensionName, null, ConvertersOID.Unspecified);
        }

        /// <summary>
        /// Отправить документы на выполнение с автоматическим закрытием.
        /// </summary>
        private void _ActionExecutionAutoClose_Perform()
        {
            // Shares the execution route category and differs only in the auto-close start point
            // and caption.
            _ShowStartDocumentRouteForm(ExecutionAutoClosePoint.Category.OID, Execution.Category.OID, Resource.SendForExecutionAutoCloseExtensionName, null, ConvertersOID.Unspecified);
        }

        /// <summary>
        /// Отправить документы на выполнение с контролем.
        /// </summary>
        private void _ActionExecutionExamination_Perform()
        {
            // Same route category as the other execution variants, with the examination start
            // point.
            _ShowStartDocumentRouteForm(ExaminationPoint.Category.OID, Execution.Category.OID, Resource.SendForExaminationExtensionName, null, ConvertersOID.Unspecified);
        }

        //#3397
        /// <summary>
        /// Добавляет маршрут на доработку 
        /// </summary>
        /// <param name="pointOID">Точка маршрута обязательный параметр</param>
        /// <param name="routeCategoryOID">Категория маршрута обязательный параметр</param>
        /// <param name="routeHelper">Обязательный параметр</param>
        /// <param name="revisionPointOID">Точка доработки, если null то "текущий пользователь".</param>
        /// <returns></returns>
        public OID AddRevisionRoute(OID pointOID, OID routeCategoryOID, RouteHelper routeHelper, OID? revisionPointOID)
        {
            // Replaces this instance's helper with the caller's helper, which then stays in the
            // field after the call. A later UpdateCommands with one selected object disposes it.
            // All validations of _ShowStartDocumentRouteForm apply, and the revision point is
            // passed through unchanged.
            _RouteHelper = routeHelper;            
            return _ShowStartDocumentRouteForm(pointOID, routeCategoryOID, Resource.Revision, revisionPointOID, ConvertersOID.Unspecified);
        }

        /// <summary>
        /// Инициализация кнопки действия "Отправить на согласование".
        /// </summary>
        private ToolStripMenuItem[] _InitializeButtonAction_Approval()
        {
            // Single lazily created toolbar item for approval; it stays null and is retried while
            // the action is not found.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();

            if (_ButtonActionApproval == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForApprovalName);
                if (action != null)
                {
                    _ButtonActionApproval = action.CreateToolStripMenuItem();
                  
                    _ButtonActionApproval.Visible = true;
                    res.Add(_ButtonActionApproval);
                }
            }
            else
                res.Add(_ButtonActionApproval);

            return res.ToArray();
        }

        /// <summary>
        /// Инициализация меню "Отправить на согласование".
        /// </summary>
        /// <returns></returns>
        private ToolStripMenuItem[] _InitializeMenuAction_Approval()
        {
            // Menu instance for approval, created the same way as the toolbar one.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();

            if (_MenuActionApproval == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForApprovalName);
                if (action != null)
                {
                    _MenuActionApproval = action.CreateToolStripMenuItem();
                   
                    _MenuActionApproval.Visible = true;
                    res.Add(_MenuActionApproval);
                }
            }
            else
                res.Add(_MenuActionApproval);

            return res.ToArray();
        }

        /// <summary>
        /// Отправить документы на согласование.
        /// </summary>
        private void _ActionApproval_Perform()
        {
            // The start point comes from the statically imported Approval schema class, and the
            // route category from the Routes.Approval class. The full name keeps the two
            // "Approval" types apart.
            _ShowStartDocumentRouteForm(EDMS_Approval.Category.OID, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.Approval.Category.OID, Resource.SendForApprovalExtensionName, null, ConvertersOID.Unspecified);
        }

        /// <summary>
        /// Инициализация кнопки действия "Отправить на подписание".
        /// </summary>
        private ToolStripMenuItem[] _InitializeButtonAction_Signature()
        {
            // Single lazily created toolbar item for signature.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();

            if (_ButtonActionSignature == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForSignName);
                if (action != null)
                {
                    _ButtonActionSignature = action.CreateToolStripMenuItem();
                   
                    _ButtonActionSignature.Visible = true;
                    res.Add(_ButtonActionSignature);
                }
            }
            else
                res.Add(_ButtonActionSignature);

            return res.ToArray();
        }

        /// <summary>
        /// Инициализация меню "Отправить на подписание".
        /// </summary>
        /// <returns></returns>
        private ToolStripMenuItem[] _InitializeMenuAction_Signature()
        {
            // Menu instance for signature, separate from the toolbar item.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();

            if (_MenuActionSignature == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForSignName);
                if (action != null)
                {
                    _MenuActionSignature = action.CreateToolStripMenuItem();
                   
                    _MenuActionSignature.Visible = true;
                    res.Add(_MenuActionSignature);
                }
            }
            else
                res.Add(_MenuActionSignature);

            return res.ToArray();
        }

        /// <summary>
        /// Отправить документы на подписание.
        /// </summary>
        private void _ActionSignature_Perform()
        {
            // Unlike execution and approval, signature passes the document-signing authority group
            // as the restricting user group to the route form.
            _ShowStartDocumentRouteForm(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Signature.Category.OID, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.Signature.Category.OID, Resource.SendForSignExtensionName, null, Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema.Groups.AuthorityDocumentsSign.OID);
        }

        /// <summary>
        /// Инициализация кнопки действия "Отправить на регистрацию".
        /// </summary>
        private ToolStripMenuItem[] _InitializeButtonAction_Registration()
        {
            // Single lazily created toolbar item for registration.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();

            if (_ButtonActionRegistration == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForRegistrationName);
                if (action != null)
                {
                    _ButtonActionRegistration = action.CreateToolStripMenuItem();
                   
                    _ButtonActionRegistration.Visible = true;
                    res.Add(_ButtonActionRegistration);
                }
            }
            else
                res.Add(_ButtonActionRegistration);

            return res.ToArray();
        }

        /// <summary>
        /// Инициализация меню "Отправить на регистрацию".
        /// </summary>
        /// <returns></returns>
        private ToolStripMenuItem[] _InitializeMenuAction_Registration()
        {
            // Menu instance for registration.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();

            if (_MenuActionRegistration == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForRegistrationName);
                if (action != null)
                {
                    _MenuActionRegistration = action.CreateToolStripMenuItem();
                    
                    _MenuActionRegistration.Visible = true;
                    res.Add(_MenuActionRegistration);
                }
            }
            else
                res.Add(_MenuActionRegistration);

            return res.ToArray();
        }

        /// <summary>
        /// Отправить документы на регистрацию.
        /// </summary>
        private void _ActionRegistration_Perform()
        {
            // Returns silently when no helper exists, because the interface check below needs the
            // helper's session and object.
            if (RouteHelper == null)
                return;
            // The document-management interface is obtained by module name and interface type
            // name, and it is released by the using block before the route form opens.
            using (InterfaceHolder<IDocumentsManagement> iMan = new InterfaceHolder<IDocumentsManagement>(RouteHelper.Session, "EDMS", typeof(IDocumentsManagement).ToString()))
            {
                // When the server-side check refuses registration for the object's Id, a warning
                // is shown and no form is opened.
                if (!iMan.Interface.CanSendForRegistartion(RouteHelper.Object.Id))
                {
                    MessageBox.Show(Resource.NotSendUnregistration, Resource.SendForRegistrationExtensionName,MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // Registration passes the registrars group as the restricting user group.
            _ShowStartDocumentRouteForm(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Registration.Category.OID, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.Registration.Category.OID, Resource.SendForRegistrationExtensionName, null, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Registers);
        }

        /// <summary>
        /// Инициализация кнопки действия "Отправить на резолюцию".
        /// </summary>
        private ToolStripMenuItem[] _InitializeButtonAction_Resolution()
        {
            // Single lazily created toolbar item for resolution.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();

            if (_ButtonActionResolution == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForResolutionName);
                if (action != null)
                {
                    _ButtonActionResolution = action.CreateToolStripMenuItem();
                  
                    _ButtonActionResolution.Visible = true;
                    res.Add(_ButtonActionResolution);
                }
            }
            else
                res.Add(_ButtonActionResolution);

            return res.ToArray();
        }

        /// <summary>
        /// Инициализация меню "Отправить на резолюцию".
        /// </summary>
        /// <returns></returns>
        private ToolStripMenuItem[] _InitializeMenuAction_Resolution()
        {
            // Menu instance for resolution.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();

            if (_MenuActionResolution == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentForResolutionName);
                if (action != null)
                {
                    _MenuActionResolution = action.CreateToolStripMenuItem();
                   
                    _MenuActionResolution.Visible = true;
                    res.Add(_MenuActionResolution);
                }
            }
            else
                res.Add(_MenuActionResolution);

            return res.ToArray();
        }

        /// <summary>
        /// Отправить документы на резолюцию.
        /// </summary>
        private void _ActionResolution_Perform()
        {
            // Resolutions skip the group restriction and registration checks and open no route
            // form; only the save, new-object, employee and signing checks run.
            if (!_ValidateObjectBeforeSend())
                return;

            if (!_ValidateRoutingOnlyIfDigitallySigned()) // Нельзя отправлять на маршрут если не подписан
                return;

            // The creator gets null and the current helper, as they stand, and Create does the
            // work.
            ResolutionCreator resCreator = new ResolutionCreator(null, _RouteHelper);
            resCreator.Create();
        }

        /// <summary>
        /// Инициализация кнопки действия "Стартовать маршрут по шаблону".
        /// </summary>
        private ToolStripMenuItem[] _InitializeButtonAction_SendDocumentOnRoute()
        {
            // Single lazily created toolbar item for sending by route template.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();
            if (_ButtonActionSendDocumentOnRouteTemplate == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentOnRouteName);
                if (action != null)
                {
                    _ButtonActionSendDocumentOnRouteTemplate = action.CreateToolStripMenuItem();
                    
                    _ButtonActionSendDocumentOnRouteTemplate.Visible = true;
                    res.Add(_ButtonActionSendDocumentOnRouteTemplate);
                }
            }
            else
                res.Add(_ButtonActionSendDocumentOnRouteTemplate);

            return res.ToArray();
        }

        /// <summary>
        /// Инициализация меню "Стартовать маршрут по шаблону".
        /// </summary>
        /// <returns></returns>
        private ToolStripMenuItem[] _InitializeMenuAction_SendDocumentOnRoute()
        {
            // Menu instance for sending by route template.
            List<ToolStripMenuItem> res = new List<ToolStripMenuItem>();

            if (_MenuActionSendDocumentOnRouteTemplate == null)
            {
                IAction action = _FindActionByName(ActionSendDocumentOnRouteName);
                if (action != null)
                {
                    _MenuActionSendDocumentOnRouteTemplate = action.CreateToolStripMenuItem();
                   
                    _MenuActionSendDocumentOnRouteTemplate.Visible = true;
                    res.Add(_MenuActionSendDocumentOnRouteTemplate);
                }
            }
            else
                res.Add(_MenuActionSendDocumentOnRouteTemplate);

            return res.ToArray();
        }

        /// <summary>
        /// Отправить документ по шаблону маршрута.
        /// </summary>
        private void _ActionSendDocumentOnRouteTemplate_Perform()
        {
            // Set by SendDocumentOnRoute through its out parameter.
            bool newRouteCreated = false;

            if (!_ValidateObjectBeforeSend())
                return;  // Нельзя отправлять на маршрут если не допустимый статус объекта 

            if (!_ValidateRoutingOnlyIfDigitallySigned())
                return;  // Нельзя отправлять на маршрут если не подписан

            // Template sending needs the route view, so without one the action does nothing after
            // validation.
            if (_RouteInplaceFormView == null)
                return;

            // The route inplace form does the sending and returns route OIDs, reporting through
            // newRouteCreated whether it created a new route.
            OID[] res =  (_RouteInplaceFormView.InplaceForm as IRoutesInplaceForm).SendDocumentOnRoute(out newRouteCreated);

            // A route is selected only when the form reports no new route and returns at least one
            // OID, and then only the first OID is used.
            if (newRouteCreated || res == null || res.Length == 0)
                return;

            _SelectRouteInRouteInplaceForm(res[0]);
        }
        #region ICommandsExtension2
        /// <summary>
        /// Установка команд.
        /// </summary>
        /// <param name="viewContext">Контекст просмотра команд.</param>
        /// <param name="viewSite">Сайт представления, являющегося контекстом команд.</param>
        /// <param name="selectionContext">Контекст выбора.</param>
        /// <param name="toolStripProvider">Поставщик панелей инструментов для данного контекста команд.</param>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            // По контексту формы
            if (viewContext == ViewContext.WindowForm || viewContext == ViewContext.NoContext)
            {
                // Only window-form and no-context views are handled. Without a main toolbar the
                // context is not recorded, so a later call can install again.
                if (toolStripProvider.MainToolStrip == null) return false;   // Нет панели инструментов

                if (_InstalledContexts.ContainsKey(viewContext))
                    return true;        // Контекст уже установлен

                // Recorded before building, so any later call for this context returns true at
                // once.
                _InstalledContexts[viewContext] = null;
                // Must be set before any item lookup, because both find methods return null
                // without it.
                _ActionManager = toolStripProvider.ActionManager; 

                // One action describes the drop-down for both the toolbar and the menu.
                Dravodor.FUIS.Action FUISactionSendDocument = _FindFUISActionByName(ActionNameSendDocumentName);

                // В панель инструментов
                if (toolStripProvider.MainToolStrip.Items.ContainsKey(ActionNameSendDocumentName) == false)
                {
                    // The toolbar button is built only when the action exists and allows the
                    // toolbar.
                    if (FUISactionSendDocument != null && FUISactionSendDocument.VisibleInToolbar)
                    {
                        _SendDocumentSplitButton = FUISactionSendDocument.CreateToolStripDropDownButton();

                        // MergeIndex -1 or an index past the end appends the button; otherwise it
                        // is inserted there. For example, with 5 items, MergeIndex 3 inserts at
                        // position 3 and MergeIndex 7 appends. MergeIndex 5 equals Count, so
                        // Insert also puts it at the end.
                        if (FUISactionSendDocument.MergeIndex == -1 || FUISactionSendDocument.MergeIndex > toolStripProvider.MainToolStrip.Items.Count)
                            toolStripProvider.MainToolStrip.Items.Add(_SendDocumentSplitButton);
                        else
                            toolStripProvider.MainToolStrip.Items.Insert(FUISactionSendDocument.MergeIndex, _SendDocumentSplitButton);
                    }

                    // Drop-down items are added only when the selection holds at least one object
                    // and a button exists to hold them.
                    if (selectionContext.Count != 0 && selectionContext[0].Object != null && _SendDocumentSplitButton != null)
                    {
                        IObjectHolder MainObject = selectionContext[0].Object;
                        IJalmeZoSession session = MainObject.Session;

                        ToolStripMenuItem[] itemsButton = _InitializeButtonActions();
                        if (itemsButton.Length > 0)
                            _SendDocumentSplitButton.DropDownItems.AddRange(itemsButton.ToArray());
                    }
                }
                else
                {
                    // The button already exists in the toolbar, put there by another extension or
                    // by an earlier install. The existing items are taken by name into the fields
                    // so UpdateCommands can toggle them; nothing is created in this branch.
                    _SendDocumentSplitButton = (ToolStripDropDownButton)toolStripProvider.MainToolStrip.Items[ActionNameSendDocumentName];
                    if (_SendDocumentSplitButton != null && _SendDocumentSplitButton.DropDownItems != null)
                    {
                        if (_SendDocumentSplitButton.DropDownItems.ContainsKey(ActionSendDocumentForExaminationName))
                            _ButtonActionExecutionExamination = (ToolStripMenuItem)_SendDocumentSplitButton.DropDownItems[ActionSendDocumentForExaminationName];

                        if (_SendDocumentSplitButton.DropDownItems.ContainsKey(ActionSendDocumentForExecutionAutoCloseName))
                            _ButtonActionExecutionAutoClose = (ToolStripMenuItem)_SendDocumentSplitButton.DropDownItems[ActionSendDocumentForExecutionAutoCloseName];

                        if (_SendDocumentSplitButton.DropDownItems.ContainsKey(ActionSendDocumentForExecutionName))
                            _ButtonActionExecution = (ToolStripMenuItem)_SendDocumentSplitButton.DropDownItems[ActionSendDocumentForExecutionName];

                        if (_SendDocumentSplitButton.DropDownItems.ContainsKey(ActionSendDocumentForApprovalName))
                            _ButtonActionApproval = (ToolStripMenuItem)_SendDocumentSplitButton.DropDownItems[ActionSendDocumentForApprovalName];

                        if (_SendDocumentSplitButton.DropDownItems.ContainsKey(ActionSendDocumentForSignName))
                            _ButtonActionSignature = (ToolStripMenuItem)_SendDocumentSplitButton.DropDownItems[ActionSendDocumentForSignName];

                        if (_SendDocumentSplitButton.DropDownItems.ContainsKey(ActionSendDocumentForRegistrationName))
                            _ButtonActionRegistration = (ToolStripMenuItem)_SendDocumentSplitButton.DropDownItems[ActionSendDocumentForRegistrationName];

                        if (_SendDocumentSplitButton.DropDownItems.ContainsKey(ActionSendDocumentForResolutionName))
                            _ButtonActionResolution = (ToolStripMenuItem)_SendDocumentSplitButton.DropDownItems[ActionSendDocumentForResolutionName];

                        if (_SendDocumentSplitButton.DropDownItems.ContainsKey(ActionSendDocumentOnRouteName))
                            _ButtonActionSendDocumentOnRouteTemplate = (ToolStripMenuItem)_SendDocumentSplitButton.DropDownItems[ActionSendDocumentOnRouteName];
                    }
                }

                // В главное меню
                System.Windows.Forms.MenuStrip mainMenu = toolStripProvider.MainMenu;
                // The menu branch runs regardless of which toolbar branch ran.
                if (mainMenu != null)
                {
                    // FUISactionSendDocument can be null here if the action was not found; the
                    // menu branch is then skipped.
                    if (FUISactionSendDocument != null && FUISactionSendDocument.MenuPath != null)	// Если действие помещают в меню
                    {
                        // Поиск групповой кнопки
                        // Может быть: 
                        // 1. Ранее добавлена данным расширением.
                        // 2. Ранее добавлена каким-либо другим расширением.
                        // 3. Ещё не добавлена.

                        ToolStripMenuItem menuGroupButton = (ToolStripMenuItem)mainMenu.Items.Find(FUISactionSendDocument.MenuPath.Name, true)[0];

                        // Same create-or-reuse choice as the toolbar, made inside the group item
                        // named by the action's menu path.
                        if (menuGroupButton.DropDownItems.ContainsKey(ActionNameSendDocumentName) == false)
                        {
                            _ActionSendDocument = FUISactionSendDocument.CreateToolStripMenuItem();
                                
                            // MenuMergeIndex -1 appends the item; any other value is used as the
                            // insert position.
                            if (FUISactionSendDocument.MenuMergeIndex == -1)
                                menuGroupButton.DropDownItems.Add(_ActionSendDocument);
                            else
                                menuGroupButton.DropDownItems.Insert(FUISactionSendDocument.MenuMergeIndex, _ActionSendDocument);

                            // Menu items come from the separate menu instances, never from the
                            // toolbar ones.
                            ToolStripMenuItem[] itemsMenu = _InitializeMenuActions();
                            if (itemsMenu.Length > 0)
                                _ActionSendDocument.DropDownItems.AddRange(itemsMenu.ToArray());
                        }
                        else
                        {
                            // Reuse branch: existing menu items are picked up by name into the
                            // menu fields.
                            _ActionSendDocument = (ToolStripMenuItem)menuGroupButton.DropDownItems[ActionNameSendDocumentName];
                            if (_ActionSendDocument != null && _ActionSendDocument.DropDownItems != null)
                            {
                                if (_ActionSendDocument.DropDownItems.ContainsKey(ActionSendDocumentForExaminationName))
                                    _MenuActionExecutionExamination = (ToolStripMenuItem)_ActionSendDocument.DropDownItems[ActionSendDocumentForExaminationName];

                                if (_ActionSendDocument.DropDownItems.ContainsKey(ActionSendDocumentForExecutionAutoCloseName))
                                    _MenuActionExecutionAutoClose = (ToolStripMenuItem)_ActionSendDocument.DropDownItems[ActionSendDocumentForExecutionAutoCloseName];

                                if (_ActionSendDocument.DropDownItems.ContainsKey(ActionSendDocumentForExecutionName))
                                    _MenuActionExecution = (ToolStripMenuItem)_ActionSendDocument.DropDownItems[ActionSendDocumentForExecutionName];

                                if (_ActionSendDocument.DropDownItems.ContainsKey(ActionSendDocumentForApprovalName))
                                    _MenuActionApproval = (ToolStripMenuItem)_ActionSendDocument.DropDownItems[ActionSendDocumentForApprovalName];

                                if (_ActionSendDocument.DropDownItems.ContainsKey(ActionSendDocumentForSignName))
                                    _MenuActionSignature = (ToolStripMenuItem)_ActionSendDocument.DropDownItems[ActionSendDocumentForSignName];

                                if (_ActionSendDocument.DropDownItems.ContainsKey(ActionSendDocumentForRegistrationName))
                                    _MenuActionRegistration = (ToolStripMenuItem)_ActionSendDocument.DropDownItems[ActionSendDocumentForRegistrationName];

                                if (_ActionSendDocument.DropDownItems.ContainsKey(ActionSendDocumentForResolutionName))
                                    _MenuActionResolution = (ToolStripMenuItem)_ActionSendDocument.DropDownItems[ActionSendDocumentForResolutionName];

                                if (_ActionSendDocument.DropDownItems.ContainsKey(ActionSendDocumentOnRouteName))
                                    _MenuActionSendDocumentOnRouteTemplate = (ToolStripMenuItem)_ActionSendDocument.DropDownItems[ActionSendDocumentOnRouteName];
                            }
                        }
                    }
                }
                // True once the context is recorded, even when no toolbar button or menu item
                // could be built.
                return true;
            }
            // Other view contexts get no commands from this extension.
            return false;
        }

        /// <summary>
        /// Инициализация действий для панели инструментов.
        /// </summary>
        private ToolStripMenuItem[] _InitializeButtonActions()
        {
            // Sets the drop-down order: execution variants, approval, signature, resolution,
            // registration, then route template. Any group may be empty when its action is not
            // found.
            List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();
           
            var actionExecution = _InitializeButtonAction_Execution();
            if (actionExecution != null && actionExecution.Length > 0)
                items.AddRange(actionExecution);
            
            var actionApproval = _InitializeButtonAction_Approval();
            if (actionApproval != null && actionApproval.Length > 0)
                items.AddRange(actionApproval);

            var actionSignature = _InitializeButtonAction_Signature();
            if (actionSignature != null && actionSignature.Length > 0)
                items.AddRange(actionSignature);

            var actionResolution = _InitializeButtonAction_Resolution();
            if (actionResolution != null && actionResolution.Length > 0)
                items.AddRange(actionResolution);

            var actionRegistration = _InitializeButtonAction_Registration();
            if (actionRegistration != null && actionRegistration.Length > 0)
                items.AddRange(actionRegistration);

            var actionSendDocumentOnRoute = _InitializeButtonAction_SendDocumentOnRoute();
            if (actionSendDocumentOnRoute != null && actionSendDocumentOnRoute.Length > 0)
                items.AddRange(actionSendDocumentOnRoute);

            return items.ToArray();
        }

        /// <summary>
        /// Инициализация действий для меню.
        /// </summary>
        /// <returns></returns>
        private ToolStripMenuItem[] _InitializeMenuActions()
        {
            // Same order as the toolbar list, built from the menu instances.
            List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();

            var actionExecution = _InitializeMenuAction_Execution();
            if (actionExecution != null && actionExecution.Length > 0)
                items.AddRange(actionExecution);

            var actionApproval = _InitializeMenuAction_Approval();
            if (actionApproval != null && actionApproval.Length > 0)
                items.AddRange(actionApproval);

            var actionSignature = _InitializeMenuAction_Signature();
            if (actionSignature != null && actionSignature.Length > 0)
                items.AddRange(actionSignature);

            var actionResolution = _InitializeMenuAction_Resolution();
            if (actionResolution != null && actionResolution.Length > 0)
                items.AddRange(actionResolution);

            var actionRegistration = _InitializeMenuAction_Registration();
            if (actionRegistration != null && actionRegistration.Length > 0)
                items.AddRange(actionRegistration);

            var actionSendDocumentOnRoute = _InitializeMenuAction_SendDocumentOnRoute();
            if (actionSendDocumentOnRoute != null && actionSendDocumentOnRoute.Length > 0)
                items.AddRange(actionSendDocumentOnRoute);

            return items.ToArray();
        }

        /// <summary>
        /// Построение контекстного меню.
        /// </summary>
        /// <param name="viewContext">Контекст просмотра команд.</param>
        /// <param name="viewSite">Сайт представления, являющегося контекстом команд.</param>
        /// <param name="selectionContext">Контекст выбора.</param>
        /// <param name="contextMenuItems">Элементы контекстного меню.</param>
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        { 
            // This extension adds no context-menu commands, so the out value is null and the
            // result is false.
            contextMenuItems = null;

            return false;
        }

        /// <summary>
        /// Обновление команд.
        /// </summary>
        /// <param name="viewContext">Контекст просмотра команд.</param>
        /// <param name="viewSite">Сайт представления, являющегося контекстом команд.</param>
        /// <param name="selectionContext">Контекст выбора.</param>
        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            // Every flag starts false, so with no selection or several selected objects each
            // existing item ends hidden.
            bool visibled = false;
            bool enabled = false;
            bool visibledApproval = false;
            bool visibledSignature = false;
            bool visibledRegistration = false;
            bool visibledResolution = false;
            bool visibledExecution = false;
            bool visibledExecutionAutoClose = false;
            bool visibledExecutionHandClosing = false;
            bool visibledExaminationClose = false;
            bool visibledRoutePointDocument = false;
            // Only a single selected object can make items visible or set up a helper.
            if (selectionContext.Count == 1)
            {
                IObjectHolder mainObject = selectionContext[0].Object;
                ICategoryDescriptionHolder category = mainObject.Category;
                // A new license holder is created on each update, and only its Resolutions flag is
                // read.
                var licenseHolder = new Licensing(mainObject.Session);

                // The previous helper is released before any check. When the new object does not
                // qualify, the helper stays null and later actions fail their first validation.
                Disposable.TryDisposeAndClear(ref _RouteHelper);

                // A null category leaves every flag false and the helper null.
                if (category != null)
                {
                    // A route point document makes the send drop-down visible even without the
                    // can-be-sent category, and it alone enables template sending.
                    bool isRoutePoint = category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Category.OID);
                    if (category.IsOrInheritedFrom(CATEGORY_DOCUMENT_CAN_BE_SEND) || isRoutePoint)
                    {
                        visibled = true;
                        enabled = true;
                        if (category.IsOrInheritedFrom(CATEGORY_DOCUMENT_CAN_BE_SEND_EXECUTION))
                        {
                            visibledExecution = true;
                        }
                        if (category.IsOrInheritedFrom(CATEGORY_DOCUMENT_CAN_BE_SEND_APPROVAL))
                        {
                            visibledApproval = true;
                        }
                        if (category.IsOrInheritedFrom(CATEGORY_DOCUMENT_CAN_BE_SEND_SIGNATURE))
                        {
                            visibledSignature = true;
                        }
                        if (category.IsOrInheritedFrom(CATEGORY_DOCUMENT_CAN_BE_SEND_RESULUTION))
                        {
                            // Resolution needs both the category and the resolutions license; with
                            // the category but no license the item stays hidden.
                            visibledResolution = licenseHolder.Resolutions;
                        }
                        if (category.IsOrInheritedFrom(CATEGORY_DOCUMENT_CAN_BE_SEND_REGISTRATION))
                        {
                            visibledRegistration = true;
                        }
                        if (category.IsOrInheritedFrom(CATEGORY_EXECUTION_EXECUTION_AUTO_CLOSE))
                        {
                            visibledExecutionAutoClose = true;
                        }
                        if (category.IsOrInheritedFrom(CATEGORY_EXECUTION_EXECUTION_HAND_CLOSING))
                        {
                            visibledExecutionHandClosing = true;
                        }
                        if (category.IsOrInheritedFrom(CATEGORY_EXECUTION_EXECUTION_EXAMINATION))
                        {
                            visibledExaminationClose = true;
                        }
                        if (isRoutePoint)
                        {
                            visibledRoutePointDocument = true;
                        }
                        // The helper is created only for objects that passed the category check
                        // above.
                        _RouteHelper = new RouteHelper(mainObject);

                        // The container is taken from the context form directly, or, failing that,
                        // through a default window form.
                        IInplaceFormCollectionContainer formContainer = viewSite.ContextForm as IInplaceFormCollectionContainer;
                        // _Site is cleared so that a form without an inplace container cannot save
                        // a previously selected object. _RouteInplaceFormView is cleared as well
                        // so it cannot keep the view of an earlier form.
                        _Site = null;
                        _RouteInplaceFormView = null;
                        if (formContainer == null)
                        {
                            IDefaultWindowForm windowForm = viewSite.ContextForm as IDefaultWindowForm;
                            if (windowForm != null)
                                formContainer = windowForm.InplaceFormCollectionContainer;
                        }
                        if (formContainer != null)
                        {
                            // The container doubles as the object site only when it implements
                            // IObjectSite; otherwise no save happens before sending.
                            _Site = formContainer as IObjectSite;
                            // The route view is found by the route inplace form's unique name; it
                            // is null when the container has no such view.
                            _RouteInplaceFormView = formContainer.GetFormView(RouteInplaceForm3.UniqName);
                        }
                    }
                }
            }

            // Fields stay null for items that were never created, so only existing items are
            // updated.
            if (_SendDocumentSplitButton != null)
            {
                _SendDocumentSplitButton.Visible = visibled;
                _SendDocumentSplitButton.Enabled = enabled;
            }
            if (_ActionSendDocument != null)
            {
                _ActionSendDocument.Visible = visibled;
                _ActionSendDocument.Enabled = enabled;
            }

            if (_MenuActionApproval != null)
            {
                _MenuActionApproval.Visible = visibledApproval;
            }
            if (_ButtonActionApproval != null)
            {
                _ButtonActionApproval.Visible = visibledApproval;
            }

            if (_MenuActionSignature != null)
            {
                _MenuActionSignature.Visible = visibledSignature;
            }
            if (_ButtonActionSignature != null)
            {
                _ButtonActionSignature.Visible = visibledSignature;
            }

            if (_MenuActionRegistration != null)
            {
                _MenuActionRegistration.Visible = visibledRegistration;
            }
            if (_ButtonActionRegistration != null)
            {
                _ButtonActionRegistration.Visible = visibledRegistration;
            }

            if (_MenuActionResolution != null)
            {
                _MenuActionResolution.Visible = visibledResolution;
            }
            if (_ButtonActionResolution != null)
            {
                _ButtonActionResolution.Visible = visibledResolution;
            }

            // The general execution category turns on all three execution variants. Otherwise each
            // variant needs its own category: for example, a category that inherits only the
            // auto-close category shows just the auto-close item.
            if (visibledExecution)
            {
                visibledExecutionAutoClose = true;
                visibledExecutionHandClosing = true;
                visibledExaminationClose = true;
            }

            // The plain execution item follows the hand-closing flag, not the general execution
            // flag directly.
            if (_MenuActionExecution != null)
            {
                _MenuActionExecution.Visible = visibledExecutionHandClosing;
            }
            if (_ButtonActionExecution != null)
            {
                _ButtonActionExecution.Visible = visibledExecutionHandClosing;
            }

            if (_MenuActionExecutionAutoClose != null)
            {
                _MenuActionExecutionAutoClose.Visible = visibledExecutionAutoClose;
            }
            if (_ButtonActionExecutionAutoClose != null)
            {
                _ButtonActionExecutionAutoClose.Visible = visibledExecutionAutoClose;
            }

            if (_MenuActionExecutionExamination != null)
            {
                _MenuActionExecutionExamination.Visible = visibledExaminationClose;
            }
            if (_ButtonActionExecutionExamination != null)
            {
                _ButtonActionExecutionExamination.Visible = visibledExaminationClose;
            }    

            // Template sending is shown only for route point documents.
            if (_MenuActionSendDocumentOnRouteTemplate != null)
            {
                _MenuActionSendDocumentOnRouteTemplate.Visible = visibledRoutePointDocument;
            }
            if (_ButtonActionSendDocumentOnRouteTemplate != null)
            {
                _ButtonActionSendDocumentOnRouteTemplate.Visible = visibledRoutePointDocument;
            }
        }

        /// <summary>
        /// Действия при выходе.
        /// </summary>
        public void Shutdown()
        {
            // Clears the installed contexts, releases the helper and drops the toolbar button
            // reference. The other item fields keep their references.
            _InstalledContexts = null;
            Disposable.TryDisposeAndClear(ref _RouteHelper);
            _SendDocumentSplitButton = null;
        }
        #endregion

        #region IDisposable Members
        
        /// <summary>
        /// Holds nothing to release itself; the route helper is released in Shutdown.
        /// </summary>
        public void Dispose()
        {
            
        }
        #endregion

        #region Find Action

        /// <summary>
        /// Поиск действия по уникальному имени.
        /// </summary>
        /// <param name="name">Имя действия.</param>
        private IAction _FindActionByName(string name)
        {
            // Null until InstallCommands has stored the action manager.
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Поиск действия по уникальному имени.
        /// </summary>
        /// <param name="name">Имя действия.</param>
        private Dravodor.FUIS.Action _FindFUISActionByName(string name)
        {
            // Same guard for the action used to build the drop-down and its menu item.
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindFUISAction(name);
        }
        #endregion

        #region Perform

        /// <summary>
        /// Выполнить действие.
        /// </summary>
        /// <param name="actionUniqueName">Уникальное имя действия.</param>
        public void ActionPerform(string actionUniqueName)
        {
            // The name is compared with each action name in turn, and the first match runs.
            // Unknown names, including the drop-down's own name, do nothing.
            try
            {
                if (actionUniqueName == ActionSendDocumentForExecutionAutoCloseName)
                {
                    _ActionExecutionAutoClose_Perform();
                    return;
                }

                if (actionUniqueName == ActionSendDocumentForExaminationName)
                {
                    _ActionExecutionExamination_Perform();
                    return;
                }

                if (actionUniqueName == ActionSendDocumentForExecutionName)
                {
                    _ActionExecution_Perform();
                    return;
                }

                if (actionUniqueName == ActionSendDocumentForApprovalName)
                {
                    _ActionApproval_Perform();
                    return;
                }

                if (actionUniqueName == ActionSendDocumentForSignName)
                {
                    _ActionSignature_Perform();
                    return;
                }

                if (actionUniqueName == ActionSendDocumentForResolutionName)
                {
                    _ActionResolution_Perform();
                    return;
                }

                if (actionUniqueName == ActionSendDocumentForRegistrationName)
                {
                    _ActionRegistration_Perform();
                    return;
                }

                if (actionUniqueName == ActionSendDocumentOnRouteName)
                {
                    _ActionSendDocumentOnRouteTemplate_Perform();
                    return;
                }
            }
            catch (Dravodor.JalmeZo.Cryptography.CryptographyException exc)
            {
                // A cryptography error is shown to the user only when its status lacks the
                // DisplayingNotRequired flag; otherwise it is swallowed
                // silently. This catch must stay before the general Exception catch, or it would
                // never be reached.
                if ((exc.Status & Dravodor.JalmeZo.Cryptography.Inter.ExceptionStatus.DisplayingNotRequired) != Dravodor.JalmeZo.Cryptography.Inter.ExceptionStatus.DisplayingNotRequired)
                {
                    // Shows the exception's message and its full text in the error form.
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc.Message, exc.ToString(), Dravodor.JalmeZo.EDMS.Plugins.Resource.ErrorOccured);
                }
            }
            catch (Exception exc)
            {
                // The session, when a helper exists, is passed to the message builder; without a
                // helper, null is passed.
                IJalmeZoSession session = null;
                if (_RouteHelper != null)
                    session = _RouteHelper.Session;
                // Any other exception from a perform method, signing included, ends here and is
                // shown instead of propagating to the caller.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ExceptionHelper.GetExceptionMessage(exc, session), exc.ToString(), Dravodor.JalmeZo.EDMS.Plugins.Resource.ErrorOccured);
            }
        }
        #endregion
    }
}
