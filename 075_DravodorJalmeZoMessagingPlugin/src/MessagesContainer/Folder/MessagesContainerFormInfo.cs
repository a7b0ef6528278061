/*
 * Describes the messaging folder view plugin to the host: an in-place container form with normal
 * priority. It applies to the inbound, outbound, sent, draft and wastebasket folder categories and
 * to user private storage. Each CreateInstance call builds a new MessagesContainerForm, whose
 * ActionPerform handles the action names registered here. The action list joins the shared
 * messaging container actions with three create actions and a parent create menu that groups them.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.Folder
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

    /// <summary>
    /// Клас описывает View плагин для сообщений
    /// </summary>
    public class MessagesContainerFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        /// <summary>
        /// Контекст, в котором может использоваться данные плагин, согласно <see cref="IExtensionContextInfo"/>
        /// </summary>
        public FormContext Context
        {
            // Tells the host to place the form in-place inside a container view, not as a
            // standalone form.
            get { return FormContext.InplaceContainer; }
        }

        /// <summary>
        /// Приоритет плагина, согласно <see cref="IExtensionContextInfo"/>
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Уникальное имя для плагина
        /// </summary>
        public static string UniqName = typeof(MessagesContainerForm).FullName;

        /// <summary>
        /// Создает экземпляр формы
        /// </summary>                
        public IForm CreateInstance()
        {
            // Returns a new, uninitialized form on every call; the host is responsible for its
            // lifetime.
            return new MessagesContainerForm();
        }

        /// <summary>
        /// Клонирует данный профиль
        /// </summary>        
        public IFormInfo Clone()
        {
            // Cloning is not supported, so any caller that clones this info gets
            // NotSupportedException.
            throw new NotSupportedException();
        }

        #region IFormInfo

        #region Resources

        /// <summary>
        /// Иконка плагина
        /// </summary>
        public Image Icon
        {
            get { return Plugin.Resource.image_MessagesFolder; }
        }

        /// <summary>
        /// Уникальное имя формы
        /// </summary>
        public string UniqueName
        {
            // Equal to the full type name of MessagesContainerForm, which keeps it unique across
            // plugins.
            get { return UniqName; }
        }

        /// <summary>
        /// Имя, под которым показывается плагин в выпадающем меню
        /// </summary>
        public string Name
        {
            get { return Resource.FolderFormName; }
        }

        /// <summary>
        /// Описание которое появляется при наведении курсора
        /// </summary>
        public string Description
        {
            get { return Resource.FolderFormDescription; }
        }

        /// <summary>
        /// Имена категорий с которыми работает данный плагин
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // Builds a new six-element array on each read, so changing the result does not
                // affect later reads.
                return new[]
                           {
                               InboundMessagesFolder.Category.Name, OutboundMessagesFolder.Category.Name, 
                               SentMessagesFolder.Category.Name, DraftMessagesFolder.Category.Name, 
                               WastebasketMessagesFolder.Category.Name, Categories.CategoryUserPrivateStorageName
                           };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Ignores categoryName and returns the single PR_CONTAINER_CONTENTS attribute for
            // every category.
            return new[] {MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Name};
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                // The shared base actions come first; this plugin's actions are appended after
                // them.
                var actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(BaseMessagingContainerActions.ActionInfos);

                // Create-message action with the Ctrl+N shortcut; it is listed on its own and is
                // also a child of the create menu below.
                ActionInfo a2 = new ActionInfo(MessagesContainerFormActionsNames.ActionCreateNewMessage, Resource.MessageText,
                                               Resource.MessageDescription, Plugin.Resource.image_NewMail, 
                                               -1, ToolStripItemDisplayStyle.ImageAndText, false, null, null, true, Shortcut.CtrlN, -1);
                actionInfos.Add(a2);

                // Create-contact action with Ctrl+Shift+C.
                ActionInfo a3 = new ActionInfo(MessagesContainerFormActionsNames.ActionCreateNewContact, Resource.ContactText,
                                               Resource.ContactDescription, Plugin.Resource.image_NewContact,
                                               -1, ToolStripItemDisplayStyle.ImageAndText, false, null, null, true, Shortcut.CtrlShiftC, -1);
                actionInfos.Add(a3);

                // Create-folder action with Ctrl+Shift+E.
                ActionInfo a4 = new ActionInfo(MessagesContainerFormActionsNames.ActionCreateNewFolder, Resource.FolderText,
                                               Resource.FolderDescription, Plugin.Resource.image_NewMessagesFolder,
                                               -1, ToolStripItemDisplayStyle.ImageAndText, false, null, null, true, Shortcut.CtrlShiftE, -1);
                actionInfos.Add(a4);

                // Built last because it takes a2, a3 and a4 as its child actions, together with
                // the File menu name; its own name also opens a new message in ActionPerform.
                ActionInfo a1 = new ActionInfo(MessagesContainerFormActionsNames.ToolStripCreateMenuName, Resource.CreateText, Resource.CreateDesc,
                                               Plugin.Resource.image_NewMail, 0, ToolStripItemDisplayStyle.ImageAndText, true,
                                               StandardMenuNames.MenuItemFile, new IActionInfo[] { a2, a3, a4 }, true, Shortcut.None, 0);
                actionInfos.Add(a1);

                // A new array is produced on every read of the property.
                return actionInfos.ToArray();
            }
        }

        #endregion

        #endregion

    }
}
