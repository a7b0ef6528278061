/*
 * Plugs a wizard launcher into the object browser. SetupOrderOfFoldersInfo describes the extension
 * and its single action, and its Create method yields the SetupOrderOfFolders command object.
 * InstallCommands places the action's menu item under the drop-down named by the action's
 * MenuPath. UpdateCommands enables or disables that item as the selection changes and captures the
 * session of the first selected object. ActionPerform with the action name then opens
 * SetupOrderOfFoldersWizard modally over that session.
 */
using System;
using System.Collections.Generic;

using DataRepresentation = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Commands = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Plugins = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using ObjectModelData = Dravodor.JalmeZo.ObjectModel.Data;
using DataRepresentationView = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Windows = System.Windows.Forms;
using DravodorApp = Dravodor.FUIS;
using ObjectDeleterWizard = Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders.Wizard;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders
{
    internal class SetupOrderOfFolders : Commands.ICommandsExtension2
    {
        /// <summary>
        /// Shared key: it names the action in SetupOrderOfFoldersInfo.ActionInfos, is looked up
        /// through the action manager, keys the drop-down menu item, and is the only name
        /// ActionPerform reacts to.
        /// </summary>
        public static string ActionRunWizardName = "SetupOrderOfFolders";

        /// <summary>
        /// Session of the first selected object as of the last UpdateCommands call with a non-empty
        /// selection; it stays null until then and is what the wizard receives.
        /// </summary>
        private ObjectModelData.IJalmeZoSession _Session;

        #region ICommandsExtension Members

        public SetupOrderOfFolders() { }
        DataRepresentation.IViewSite _ViewSite;
        /// <summary>
        /// Menu item created or reused by InstallCommands; it stays null when the menu, action or
        /// drop-down was not found, so UpdateCommands checks it before toggling Enabled.
        /// </summary>
        Windows.ToolStripMenuItem _ToolStripRunWizard;
        Commands.IActionManager _ActionManager;

        /// <summary>
        /// Builds the wizard over the current session and shows it modally. The dialog is owned by
        /// the view's form when ContextForm implements IWindowForm and has no owner otherwise; the
        /// wizard is disposed when the dialog closes.
        /// </summary>
        private void _ActionRunWizard_Perform()
        {
            using (new DravodorApp.SystemWaitCursor())
            {
                using (ObjectDeleterWizard.SetupOrderOfFoldersWizard wizard =
                    new Wizard.SetupOrderOfFoldersWizard(_Session))
                {
                    var winForm = _ViewSite.ContextForm as Plugins.Forms.IWindowForm;
                    wizard.ShowDialog(winForm == null ? null : winForm.Form);
                }
            }
        }

        #region Private Methods
        // Словарь для хранения установленных контекстов выполнения команд.
        Dictionary<Commands.ViewContext, object> _InstalledContexts = new Dictionary<Commands.ViewContext, object>();
        #endregion
        /// <summary>
        /// Works only in the object browser context and returns false for any other. It resolves
        /// the registered action by ActionRunWizardName, finds the drop-down named by the action's
        /// MenuPath anywhere in the main menu, and adds the action's item there once. It still
        /// returns true when the menu, action or drop-down is missing, leaving _ToolStripRunWizard
        /// null.
        /// </summary>
        public bool InstallCommands(Commands.ViewContext viewContext,
            DataRepresentation.IViewSite viewSite,
            DataRepresentation.ISelectionContext selectionContext,
            Plugins.IToolStripProvider toolStripProvider)
        {
            if (viewContext != Commands.ViewContext.ObjectBrowser)
                return false;

            if (_InstalledContexts.ContainsKey(viewContext))
                return true;

            _ViewSite = viewSite;
            _ActionManager = toolStripProvider.ActionManager;

            //Получаем ссылок на главное меню.
            Windows.MenuStrip mainMenu = toolStripProvider.MainMenu;
            DravodorApp.Action action = _FindFUISActionByName(ActionRunWizardName);
            if (mainMenu != null && action != null && action.MenuPath != null)
            {
                // Находим в главном меню пункт меню, в котором добавляем свои пункты.
                Windows.ToolStripItem[] items = mainMenu.Items.Find(action.MenuPath.Name, true);
                if (items != null && items.Length > 0)
                {
                    Windows.ToolStripMenuItem drowDownItem = (Windows.ToolStripMenuItem) items[0];
                    if (drowDownItem != null)
                    {
                        // If an item with this key is already there, it is reused rather than
                        // added a second time.
                        if (!drowDownItem.DropDownItems.ContainsKey(ActionRunWizardName))
                        {
                            // Создаем объект и добавляем в меню.
                            _ToolStripRunWizard = action.CreateToolStripMenuItem();
                            // An index of -1 or one past the end appends the item; any other index
                            // inserts it there, so with five items and index 2 it becomes the
                            // third entry.
                            if (action.MenuMergeIndex == -1 || action.MenuMergeIndex > drowDownItem.DropDownItems.Count)
                            {
                                drowDownItem.DropDownItems.Add(_ToolStripRunWizard);
                            }
                            else
                            {
                                drowDownItem.DropDownItems.Insert(action.MenuMergeIndex, _ToolStripRunWizard);
                            }
                        }
                        else
                        {
                            _ToolStripRunWizard =
                                (Windows.ToolStripMenuItem) drowDownItem.DropDownItems[ActionRunWizardName];
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Contributes no context-menu items: the output array is null and the result is false.
        /// </summary>
        public bool GetContextMenuCommands(
            Commands.ViewContext viewContext,
            DataRepresentation.IViewSite viewSite,
            DataRepresentation.ISelectionContext selectionContext,
            out Windows.ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;
            return false;
        }
        /// <summary>
        /// With no selection, or a null first item or object, the menu item is disabled and
        /// _Session keeps its previous value. Otherwise the item is enabled and the session is
        /// taken from the first selected object, which must implement ISessionHolder or the cast
        /// throws.
        /// </summary>
        public void UpdateCommands(Commands.ViewContext viewContext, DataRepresentation.IViewSite viewSite,
                                   DataRepresentation.ISelectionContext selectionContext)
        {
            if (selectionContext == null || selectionContext.Count == 0 || selectionContext[0] == null ||
                selectionContext[0].Object == null)
            {
                if (_ToolStripRunWizard != null)
                {
                    _ToolStripRunWizard.Enabled = false;
                }
                return;
            }

            if (_ToolStripRunWizard != null)
            {
                _ToolStripRunWizard.Enabled = true;
            }
            _Session = ((ObjectModelData.ISessionHolder) selectionContext[0].Object).Session;
        }

        public void Shutdown() { }

        #endregion

        /// <summary>
        /// Returns null before InstallCommands has stored the action manager.
        /// </summary>
        private DravodorApp.Action _FindFUISActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Names other than ActionRunWizardName are ignored.
        /// </summary>
        public void ActionPerform(string actionUniqueName)
        {
            // Вызываем обработчик.
            if (actionUniqueName == ActionRunWizardName)
            {
                _ActionRunWizard_Perform();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            
        }
        #endregion
    }

    public class SetupOrderOfFoldersInfo : Commands.ICommandsExtensionInfo
    {
        #region ICommandsExtensionInfo Members

        /// <summary>
        /// Each call yields a new command object with its own menu item, session and view site.
        /// </summary>
        public Commands.ICommandsExtension Create()
        {
            return new SetupOrderOfFolders();
        }

        #endregion

        #region IExtensionContextInfo Members

        public System.Drawing.Image Icon
        {
            get { return Resources.delete; }
        }

        public string UniqueName
        {
            get { return "{F3B5CBB6-E6DE-437A-92C8-5142C68E7054}"; }
        }

        #endregion

        #region IExtensionInfo Members

        public string Name
        {
            get { return Resources.SetupOrderOfFoldersName; }
        }

        public string Description
        {
            get { return Resources.SetupOrderOfFoldersDesc; }
        }

        /// <summary>
        /// The extension is offered for one category only, and GetCategoryAttributeNames supplies
        /// no attribute names for it.
        /// </summary>
        public string[] CategoryNames
        {
            get { return new[] {"JalmeZo.System.Object"}; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Each read builds a fresh array holding one action. Its name equals
        /// SetupOrderOfFolders.ActionRunWizardName, so InstallCommands can find it and
        /// ActionPerform can dispatch it, and its menu path is the standard Tools item.
        /// </summary>
        public Commands.IActionInfo[] ActionInfos
        {
            get
            {
                var actions = new System.Collections.Generic.List<Commands.IActionInfo>();
                actions.Add(new Commands.ActionInfo(
                                SetupOrderOfFolders.ActionRunWizardName, // Название действия.
                                Resources.SetupOrderOfFoldersName,
                                Resources.SetupOrderOfFoldersDesc,
                                Resources.setupOrderOfFolders, // Иконка.
                                -1, // Индекс иконки.
                                Windows.ToolStripItemDisplayStyle.ImageAndText, // Стиль отображения.
                                false,
                                Plugins.StandardMenuNames.MenuItemTools, // Путь к элементу меню.
                                null,
                                false,
                                Windows.Shortcut.None, // Быстрая клавиша.
                                -1));
                return actions.ToArray();
            }
        }

        #endregion
    }
}
