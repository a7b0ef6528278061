using System;

using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    /// <summary>
    /// Класс расширение для плагина EncryptionSignaturePlugin для 
    /// инсталляции кнопок обработки FPK- и EML- сообщений
    /// </summary>
    public class MessageEncryptionInstallButtonsCommandsExtension : ICommandsExtension2, ICommandsExtension, IDisposable
    {
        #region Поля

        /// <summary>
        /// Контекст выделения, в котором находится текущее письмо
        /// </summary>
        private ISelectionContext _SelectionContext;

        /// <summary>
        /// Кнопка "проверить статус зашифрованного сообщения"
        /// </summary>
        private ToolStripButton _ActionCheckEncryptionAndSignatureMessageButton;

        /// <summary>
        /// Пункт меню "проверить статус зашифрованного сообщения"
        /// </summary>
        private ToolStripMenuItem _ActionCheckEncryptionAndSignatureMessage;

        /// <summary>
        /// Контроллер, предоставляющий доступ ко всем панелям инструментов
        /// </summary>
        private IToolStripProvider _ToolStripProvider;

        #endregion Поля

        /// <summary>
        /// Название FUIS-команды действия по проверке сообщения
        /// </summary>
        public static string ActionCheckEncryptionAndSignatureMessageName = "Check message status";

        /// <summary>
        /// Признак того, что выполнена подписка на событие закрытия приложения
        /// </summary>
        private static bool _ApplicationExitEvent = false;

        #region ICommandsExtension Members

        /// <summary>
        /// Defaults to true and is overwritten on every InstallCommands call.
        /// </summary>
        private bool _EnabledSecurityPlugins = true;

        /// <summary>
        /// Установка всех кноп
        /// </summary>
        /// <param name="viewContext">Views-информация о команде.</param>
        /// <param name="viewSite">Обеспечивает доступ к интерфейсам ObjectBrowser'а.</param>
        /// <param name="selectionContext">Information about the selected object if Mail-plugin is chosen in TreeView.</param>
        /// <param name="toolStripProvider">Контроллер, предоставляющий доступ ко всем панелям инструментов.</param>
        /// <returns>True в случае выполнения инсталляции и false в случае ошибки.</returns>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            _ToolStripProvider = toolStripProvider;
            _SelectionContext = selectionContext;

            _EnabledSecurityPlugins = FPK.FPKCrypted.IsSecurityPluginsEnabled;

            _InstallSecurityPlugins(toolStripProvider);

            // Register on the application exit event to destroy plugins data
            if (!_ApplicationExitEvent)
            {
                Application.ApplicationExit += new EventHandler(this.Application_ApplicationExit);
                _ApplicationExitEvent = true;
            }

            return true;
        }

        /// <summary>
        /// Метод, реакиция на событие закрытия приложки
        /// </summary>
        /// <param name="sender">Отправитель события sender.</param>
        /// <param name="e">События.</param>
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            FPK.FPKCrypted.DestroyPluginsData();
        }

        /// <summary>
        /// Свойство для получения текущего объекта 
        /// </summary>
        private IObjectHolder ObjectHolder
        {
            get
            {
                // Anything other than exactly one selected item counts as no object.
                if (_SelectionContext == null || _SelectionContext.Count != 1)
                {
                    return null;
                }

                return _SelectionContext[0].Object;
            }
        }

        /// <summary>
        /// Метод для установки контролов в панель инструментов видимых только для FPK-сообщения
        /// </summary>
        /// <param name="toolStripProvider">Контроллер, предоставляющий доступ ко всем панелям инструментов</param>
        private void _InstallSecurityPlugins(IToolStripProvider toolStripProvider)
        {
            // Controls are created only when one signed or encrypted message is selected at
            // install time; otherwise the fields stay null and later visibility updates do
            // nothing.
            if (ObjectHolder == null || !_EnabledSecurityPlugins)
            {
                return;
            }

            // Проверка, зашифрованное или подписанное письмо
            IObjectHolder propertyValueHolderMessage = ObjectHolder;
            if (!propertyValueHolderMessage.Session.CategoriesManager.IsOrInheritedFrom(
                propertyValueHolderMessage.CategoryId, InboundMessageDigitallySigned.Category.OID) &&
                !propertyValueHolderMessage.Session.CategoriesManager.IsOrInheritedFrom(
                propertyValueHolderMessage.CategoryId, InboundMessageEncrypted.Category.OID) &&
                !propertyValueHolderMessage.Session.CategoriesManager.IsOrInheritedFrom(
                propertyValueHolderMessage.CategoryId, OutboundMessageDigitallySigned.Category.OID) &&
                !propertyValueHolderMessage.Session.CategoriesManager.IsOrInheritedFrom(
                propertyValueHolderMessage.CategoryId, OutboundMessageEncrypted.Category.OID))
            {
                return;
            }

            // Создаетс контрол для обработки зашифрованного сообщения
            ToolStrip toolStrip = toolStripProvider.MainToolStrip;
            if (toolStrip == null)
            {
                return;
            }

            FUIS.Action fpkCryptoAction = _FindFUISActionByName(ActionCheckEncryptionAndSignatureMessageName);
            if (fpkCryptoAction == null)
            {
                return;
            }

            // A button with this name already on the toolbar is reused, so repeated installs do
            // not add duplicates. The cast throws if that item is not a ToolStripButton.
            if (toolStrip.Items.ContainsKey(ActionCheckEncryptionAndSignatureMessageName))
            {
                _ActionCheckEncryptionAndSignatureMessageButton = (ToolStripButton)toolStrip.Items[ActionCheckEncryptionAndSignatureMessageName];
            }
            else
            {
                if (fpkCryptoAction.VisibleInToolbar)
                {
                    _ActionCheckEncryptionAndSignatureMessageButton = fpkCryptoAction.CreateToolStripButton();

                    // A merge index of -1 or past the end of the toolbar appends the button;
                    // otherwise it is inserted at that position.
                    if (fpkCryptoAction.MergeIndex == -1 || fpkCryptoAction.MergeIndex > toolStripProvider.MainToolStrip.Items.Count)
                    {
                        toolStripProvider.MainToolStrip.Items.Add(_ActionCheckEncryptionAndSignatureMessageButton);
                    }
                    else
                    {
                        toolStripProvider.MainToolStrip.Items.Insert(fpkCryptoAction.MergeIndex, _ActionCheckEncryptionAndSignatureMessageButton);
                    }
                }
            }

            if (fpkCryptoAction.MenuPath == null)
            {
                return;
            }

            // The menu is searched recursively by the name of the menu path, and only the first
            // match is used; if it is not a ToolStripMenuItem, no menu item is added.
            ToolStripItem[] foundItems = toolStripProvider.MainMenu.Items.Find(fpkCryptoAction.MenuPath.Name, true);
            ToolStripMenuItem parentItem = foundItems.Length > 0 ? foundItems[0] as ToolStripMenuItem : null;
            if (parentItem == null)
            {
                return;
            }

            if (!parentItem.DropDownItems.ContainsKey(ActionCheckEncryptionAndSignatureMessageName))
            {
                _ActionCheckEncryptionAndSignatureMessage = fpkCryptoAction.CreateToolStripMenuItem();
                // Same placement rule as the toolbar: -1 or an index past the end appends the
                // item.
                if (fpkCryptoAction.MenuMergeIndex == -1 || fpkCryptoAction.MenuMergeIndex > parentItem.DropDownItems.Count)
                {
                    parentItem.DropDownItems.Add(_ActionCheckEncryptionAndSignatureMessage);
                }
                else
                {
                    parentItem.DropDownItems.Insert(fpkCryptoAction.MenuMergeIndex, _ActionCheckEncryptionAndSignatureMessage);
                }
            }
            else
            {
                _ActionCheckEncryptionAndSignatureMessage = (ToolStripMenuItem)parentItem.DropDownItems[ActionCheckEncryptionAndSignatureMessageName];
            }
        }

        /// <summary>
        /// Метод позволяет получить правило по имени контрола
        /// </summary>
        /// <param name="name">имя контрола по которому требуется определить правило</param>
        /// <returns>правило по имени контрола</returns>
        private FUIS.Action _FindFUISActionByName(string name)
        {
            if (_ToolStripProvider == null || _ToolStripProvider.ActionManager == null)
            {
                return null;
            }

            return _ToolStripProvider.ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Получить контекстное меню
        /// </summary>
        /// <param name="viewContext">Views-информация о команде.</param>
        /// <param name="viewSite">Обеспечивает доступ к интерфейсам ObjectBrowser'а.</param>
        /// <param name="selectionContext">Information about the selected object if Mail-plugin is chosen in TreeView.</param>
        /// <param name="contextMenuItems">Созданный массив ToolStripItem.</param>
        /// <returns>Возвращает булево-значение, показывающее успех операции.</returns>
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;
            return false;
        }

        /// <summary>
        /// Метод предназначен для обновления интерфейса 
        /// </summary>
        /// <param name="viewContext">Views-информация о команде.</param>
        /// <param name="viewSite">Обеспечивает доступ к интерфейсам ObjectBrowser'а.</param>
        /// <param name="selectionContext">Information about the selected object if Mail-plugin is chosen in TreeView.</param>
        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            _SelectionContext = selectionContext;

            _UpdateVisibiltyOfCheckButton();
        }

        /// <summary>
        /// Обновляет видимость кнопки проверки статуса письма
        /// </summary>
        private void _UpdateVisibiltyOfCheckButton()
        {
            // The visibility update only changes controls that InstallCommands has already
            // created.
            if (_SelectionContext == null || _SelectionContext.Count != 1)
            {
                _SetActionVisibleState(false);
                return;
            }

            // Проверка, зашифрованное или подписанное письмо
            IObjectHolder propertyValueHolderMessage = ObjectHolder;
            if (!propertyValueHolderMessage.Session.CategoriesManager.IsOrInheritedFrom(
                propertyValueHolderMessage.CategoryId, InboundMessageDigitallySigned.Category.OID) &&
                !propertyValueHolderMessage.Session.CategoriesManager.IsOrInheritedFrom(
                propertyValueHolderMessage.CategoryId, InboundMessageEncrypted.Category.OID) &&
                !propertyValueHolderMessage.Session.CategoriesManager.IsOrInheritedFrom(
                propertyValueHolderMessage.CategoryId, OutboundMessageDigitallySigned.Category.OID) &&
                !propertyValueHolderMessage.Session.CategoriesManager.IsOrInheritedFrom(
                propertyValueHolderMessage.CategoryId, OutboundMessageEncrypted.Category.OID))
            {
                _SetActionVisibleState(false);
                return;
            }

            _SetActionVisibleState(true);
        }

        /// <summary>
        /// Активизирует/скрывает пункты меню
        /// </summary>
        /// <param name="visible">Активизирует, если значение истина</param>
        private void _SetActionVisibleState(bool visible)
        {
            if (_ActionCheckEncryptionAndSignatureMessage != null)
            {
                _ActionCheckEncryptionAndSignatureMessage.Visible = visible;
            }

            if (_ActionCheckEncryptionAndSignatureMessageButton != null)
            {
                _ActionCheckEncryptionAndSignatureMessageButton.Visible = visible;
            }
        }

        /// <summary>
        /// Shutdown.
        /// </summary>
        public void Shutdown()
        {
            // Only the button reference is cleared; the menu item and the selection context stay
            // referenced.
            _ActionCheckEncryptionAndSignatureMessageButton = null;
        }

        /// <summary>
        /// Отображает, расшифровывает и обрабатывает FPK-сообщение
        /// </summary>
        private void _ActionCheckEncryptionAndSignatureMessage_Perform()
        {
            // The form is created before the try block so the catch can write the fallback error
            // text into it.
            DecriptionResultForm decriptionResultForm = new DecriptionResultForm();
            try
            {
                if (_SelectionContext == null || _SelectionContext.Count != 1)
                {
                    // With no single selection the method returns from inside the try block, so no
                    // dialog is shown.
                    decriptionResultForm.Dispose();
                    return;
                }

                // Reads the decryption results stored on the message, including the text that
                // OpenObject attaches after a failure. Any exception here, such as a missing
                // property, is replaced by a generic error text.
                string[] lstrErrorText = ObjectHolder[AdditionalPropertyTags.DecriptionResult.Tag].StringValues;
                decriptionResultForm.SetTextBoxText(lstrErrorText);
            }
            catch (Exception)
            {
                decriptionResultForm.SetTextBoxText(Resource.ErrorInCheckingStatus);
            }

            decriptionResultForm.ShowDialog();
            decriptionResultForm.Dispose();
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// IDisposable Members.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// Свойство для получения имени расширения.
        /// </summary>
        public static string UniqueName
        {
            get
            {
                return typeof(MessageEncryptionInstallButtonsCommandsExtension).FullName;
            }
        }

        #region ICommandsExtension2 Members


        public void ActionPerform(string actionUniqueName)
        {
            // Only the check status action is handled; other action names are ignored.
            if (actionUniqueName == MessageEncryptionInstallButtonsCommandsExtension.ActionCheckEncryptionAndSignatureMessageName)
            {
                _ActionCheckEncryptionAndSignatureMessage_Perform();
            }
        }
        #endregion
    }
}
