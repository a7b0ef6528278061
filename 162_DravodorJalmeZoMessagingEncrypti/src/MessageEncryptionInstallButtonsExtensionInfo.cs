using System.Collections.Generic;

using System.Windows.Forms;

using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    /// <summary>
    /// Класс, определяющий информацию о типе и параметрах расширения.
    /// </summary>
    public class MessageEncryptionInstallButtonsExtensionInfo : ICommandsExtensionInfo
    {
        #region ICommandsExtensionInfo Members

        /// <summary>
        /// Создание объекта класса необходимого расширения.
        /// </summary>
        /// <returns>Созданный объект.</returns>
        public ICommandsExtension Create()
        {
            // A new extension instance is returned on every call; the shared exit subscription
            // guards against repeated subscribing.
            return new MessageEncryptionInstallButtonsCommandsExtension();
        }

        #endregion

        #region IExtensionContextInfo Members

        /// <summary>
        /// Иконка для отображения в пользовательском интерфейсе.
        /// </summary>
        public Image Icon
        {
            get
            {
                return Resource.shield;
            }
        }

        /// <summary>
        /// Уникальное имя расширения.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return MessageEncryptionInstallButtonsCommandsExtension.UniqueName;
            }
        }

        #endregion

        #region IExtensionInfo Members

        /// <summary>
        /// Название расширения для отображения в настойках.
        /// </summary>
        public string Name
        {
            get
            {
                return Resource.CommnadExtensionEncryptionSignatureButton;
            }
        }

        /// <summary>
        /// Описание расширения для отображения в панели управления.
        /// </summary>
        public string Description
        {
            get 
            { 
                return Resource.MessageEncryptionInstallButtonsDesc; 
            }
        }

        /// <summary>
        /// Имя категории которая расширяется.
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // These four categories match the category check in the command extension; a
                // category added here but not there would never get a visible button.
                return new string[]
                {
                    InboundMessageEncrypted.Category.Name,
                    InboundMessageDigitallySigned.Category.Name,
                    OutboundMessageDigitallySigned.Category.Name,
                    OutboundMessageEncrypted.Category.Name
                };
            }
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Возвращает имена определенных в расширении атрибутов.
        /// </summary>
        /// <param name="categoryName">Имя категории для определения.</param>
        /// <returns>Имена атрибутов. Null или пустой массив не используются в системе.</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Возвращает информацию о действиях расширения.
        /// Каждый элемент массива определяет поддерживаемое расширением действие.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                // The name must equal ActionCheckEncryptionAndSignatureMessageName, because the
                // command extension finds the action and toolbar item by that name and compares it
                // in ActionPerform. The two -1 values are the toolbar and menu merge indexes, so
                // the button and menu item are appended at the end. The action goes under the File
                // menu.
                ActionInfo arhGetFileInfo = new ActionInfo(
                    MessageEncryptionInstallButtonsCommandsExtension.ActionCheckEncryptionAndSignatureMessageName,
                    Resource.CheckMessageStatus,
                    Resource.CheckMessageStatus,
                    Resource.CheckStatusOfEncryptedMessage,
                    -1,
                    ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    false,
                    Shortcut.None,
                    -1);
                actionInfos.Add(arhGetFileInfo);

                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
