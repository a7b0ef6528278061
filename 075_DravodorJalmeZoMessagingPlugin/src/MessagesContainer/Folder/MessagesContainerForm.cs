/*
 * Hosts messaging folders in place, hiding or removing the generic create-object command and
 * putting its own create actions in its place. The container lifecycle hooks (Activate,
 * InstallCommands, InitializeActionsButtons, UpdateActionsButtons) each call the base first and
 * then adjust actions through the action manager or the main tool strip. ActionPerform then routes
 * the names in MessagesContainerFormActionsNames to handlers that open forms for a new message,
 * contact or folder. When the session supports advertising, the advertising form is shown before
 * the message or contact form opens. A nested helper can open a new outbound message form in the
 * Drafts folder, owning a form manager only if it created one.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.Folder
{
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ObjectModel;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
    using Dravodor.FUIS;
    using Dravodor.TemplateLibrary;

    /// <summary>
    /// Форма контейнера для сообщений
    /// </summary>
    public class MessagesContainerForm : BaseMessagingContainer
    {
        /// <summary>
        /// Created by InitializeComponent and released in Dispose(bool) when disposing.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Конструктор
        /// </summary>
        public MessagesContainerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Активирует форму
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            // Runs after base activation; if there is no action manager or no such action, nothing
            // is hidden.
            IAction action = _FindActionByName(Actions.CreateObject);
            if (action != null)
                action.Visible = false;
        }

        /// <summary>
        /// Removes only the first main tool strip item whose Name equals Actions.CreateObject,
        /// using an ordinal string comparison. Removal happens after the loop, because changing
        /// Items while enumerating it would throw.
        /// </summary>
        private void _RemoveCreateCommandFromMain()
        {
            if ((ToolStripProvider != null) && (ToolStripProvider.MainToolStrip != null))
            {
                ToolStripItem createItem = null;
                foreach (ToolStripItem tsItem in ToolStripProvider.MainToolStrip.Items)
                {
                    if (string.Equals(tsItem.Name, Actions.CreateObject))
                    {
                        createItem = tsItem;
                        break;
                    }
                }

                if (createItem != null)
                    ToolStripProvider.MainToolStrip.Items.Remove(createItem);
            }
        }

        /// <summary>
        /// Устанавливает команды для контейнера
        /// </summary>
        protected override void InstallCommands()
        {
            base.InstallCommands();

            // Called after the base install, so a create item the base put on the main tool strip
            // can be found and removed.
            _RemoveCreateCommandFromMain();
        }

        /// <summary>
        /// Проверяет является ли сессия рекламной, и если является, открывает форму рекламы
        /// </summary>
        private void _IsShowAD()
        {
            // Only sessions that implement IAdvertisingSession and have a non-null manager show
            // the form, with this form passed as the argument.
            var advSession = Session as IAdvertisingSession;
            if ((advSession != null) && (advSession.AdvertisingManager != null))
                advSession.AdvertisingManager.ShowAdvertisingForm(this);
        }

        /// <summary>
        /// Активирует кнопку создания
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();

            // An unset (null) ShowCreateButton counts as true, so the create menu stays visible
            // unless it is explicitly set to false.
            bool showCreateButton = ShowCreateButton ?? true;
            IAction action = _FindActionByName(MessagesContainerFormActionsNames.ToolStripCreateMenuName);
            if (action != null)
                action.Visible = showCreateButton;
        }

        private IAction _FindActionByName(string name)
        {
            // Returns null when there is no action manager, so callers simply skip the change.
            return (_ActionManager == null) ? null : _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Перформ команды создания нового контакта
        /// </summary>
        private void _ActionCreateNewContact_Perform()
        {
            _IsShowAD();
            IObjectHolder obj;
            // The holder returned through out is discarded; only the form is shown.
            this.MessagingHelper.CreateNewContactForm(out obj).Show();
        }

        private void _ActionCreateNewFolder_Perform()
        {
            // The using block restores the cursor on every path, including the early returns
            // below.
            using (new SystemWaitCursor())
            {
                if (ObjectHolder == null)
                    return;

                var formManager = ObjectHolder.Session.ViewSite.CreateFormManager();

                IObjectHolder objViewHolder = null;
                // Opens a creation form for the current object's PR_FOLDER_CONTENTS attribute; a
                // null form means nothing is shown.
                var form = formManager.CreateNewForm(ObjectHolder, ObjectHolder.Category[MessagesFolder.PR_FOLDER_CONTENTS],
                                                     null, null, false, out objViewHolder);
                if (form == null)
                    return;

                form.Show();
            }
        }

        /// <summary>
        /// Обновляет команды
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            // Applied after the base update, so every refresh ends with the generic create-object
            // action set to false.
            ChangeAction(Actions.CreateObject, false);
        }

        private void _ActionCreateNewMessage_Perform()
        {
            _IsShowAD();

            IObjectHolder obj;
            this.MessagingHelper.CreateNewOutboundMessageForm(out obj).Show();
        }

        /// <summary>
        /// Opens a new outbound message form in the Drafts folder. It resolves the message category
        /// and the Drafts object lazily and caches them. It shuts down the form manager only when
        /// it created that manager itself.
        /// </summary>
        private class CreateNewMessageHelper : System.IDisposable
        {
            /// <summary>
            /// Cached on the first successful lookup; it stays null after a failed lookup, so the
            /// next access tries again.
            /// </summary>
            private ICategoryDescriptionHolder _MessageCategory;
            private bool _NeedToDisposeFormManager;
            private IFormManager _FormManager;
            private IObjectHolder _ObjectHolder;

            private IObjectHolder _Drafts;

            private ICategoryDescriptionHolder MessageCategory
            {
                get
                {
                    if (_MessageCategory != null)
                        return _MessageCategory;

                    if (_ObjectHolder == null)
                        return null;

                    // Takes the first category matching OutboundMessage.CategoryName; a null or
                    // empty result returns null.
                    var categories = _ObjectHolder.Session.CategoriesManager.FindCategories(OutboundMessage.CategoryName);
                    if ((categories == null) || (categories.Length < 1))
                        return null;

                    _MessageCategory = categories[0];
                    return _MessageCategory;
                }
            }

            /// <summary>
            /// When formManager is null, objectHolder must be non-null, because its session
            /// supplies the new manager.
            /// </summary>
            public CreateNewMessageHelper(IObjectHolder objectHolder, IFormManager formManager)
            {
                _FormManager = formManager;

                if (_FormManager == null)
                {
                    _FormManager = objectHolder.Session.ViewSite.CreateFormManager();
                    _NeedToDisposeFormManager = true;
                }

                _ObjectHolder = objectHolder;
            }

            public IObjectHolder Drafts
            {
                get
                {
                    if (_Drafts != null)
                        return _Drafts;

                    if (_ObjectHolder == null)
                        return null;

                    // Opens the session's special Drafts folder by its OID and caches the opened
                    // object, which Dispose later releases.
                    var drafsOID = _ObjectHolder.Session.GetSpecialMessagingFolder(SpecialMessagingFolder.Drafts);
                    _Drafts = _ObjectHolder.Session.OpenObject(drafsOID);
                    return _Drafts;
                }
            }

            public void ShowMessageForm()
            {
                using (new SystemWaitCursor())
                {
                    if (_ObjectHolder == null)
                        return;

                    if (Drafts == null)
                        return;

                    IObjectHolder viewHolder = null;
                    // Creates the form under Drafts' PR_CONTAINER_CONTENTS attribute, using
                    // MessageCategory as the category of the new object.
                    var form = _FormManager.CreateNewForm(Drafts, Drafts.Category[MessagesFolder.PR_CONTAINER_CONTENTS],
                                                          MessageCategory, null, false, out viewHolder);

                    form.Show();
                }
            }

            public void Dispose()
            {
                _ObjectHolder = null;

                // An owned manager is first asked to save changes and then shut down; a borrowed
                // one is only dereferenced, leaving its lifetime to the caller.
                if (_NeedToDisposeFormManager)
                {
                    _FormManager.QueryShutdown(ShutdownMode.QuerySaveChanges);
                    _FormManager.Shutdown();
                }
                else
                    _FormManager = null;

                Disposable.TryDisposeAndClear(ref _Drafts);
            }
        }

        /// <summary>
        /// Action, вызванное в контейнере
        /// </summary>
        /// <param name="actionUniqueName">Уникальное имя action</param>
        public override void ActionPerform(string actionUniqueName)
        {
            // The base handles the action first; the checks below use string value equality, and
            // at most one handler runs.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == MessagesContainerFormActionsNames.ActionCreateNewMessage)
            {
                _ActionCreateNewMessage_Perform();
                return;
            }

            if (actionUniqueName == MessagesContainerFormActionsNames.ActionCreateNewContact)
            {
                _ActionCreateNewContact_Perform();
                return;
            }

            if (actionUniqueName == MessagesContainerFormActionsNames.ActionCreateNewFolder)
            {
                _ActionCreateNewFolder_Perform();
                return;
            }

            if (actionUniqueName == MessagesContainerFormActionsNames.ToolStripCreateMenuName)
            {
                // The parent create menu itself also opens a new message, like
                // ActionCreateNewMessage.
                _ActionCreateNewMessage_Perform();
                return;
            }
        }

        /// <summary>
        /// Passes straight through to the base; InitializeActionsButtons reads it to decide whether
        /// the create menu is visible.
        /// </summary>
        public override bool? ShowCreateButton
        {
            get
            {
                return base.ShowCreateButton;
            }
            set
            {
                base.ShowCreateButton = value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose call, not on the finalizer path.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

    }

    /// <summary>
    /// Имена actions формы
    /// </summary>
    public abstract class MessagesContainerFormActionsNames
    {
        /// <summary>
        /// Имя action'а создания объекта
        /// </summary>
        public static string ToolStripCreateMenuName = "FolderViewFormActions.ToolStripCreateMenu";

        /// <summary>
        /// Создание нового сообщения
        /// </summary>
        public static string ActionCreateNewMessage = "FolderViewFormActions.ActionCreateNewMessage";

        /// <summary>
        /// Dispatched by ActionPerform to folder creation and registered with a matching ActionInfo
        /// in MessagesContainerFormInfo.
        /// </summary>
        public static string ActionCreateNewFolder = "FolderViewFormActions.ActionCreateNewFolder";

        /// <summary>
        /// Dispatched by ActionPerform to contact creation; the advertising check runs first.
        /// </summary>
        public static string ActionCreateNewContact = "FolderViewFormActions.ActionCreateNewContact";
    }
}
