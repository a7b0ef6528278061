/*
 * Adds a create-library command to the host's main menu and main toolbar. When the command runs,
 * it saves the current object and opens a modal form for a new library folder under that object.
 * InstallCommands only stores the tool strip provider. Init then calls _InstallCommand, which
 * finds the action by name, places a menu item under the action's menu path and adds a toolbar
 * button, skipping either one if an item with the action's key is already there. ActionPerform
 * routes the action name to _ActionCreateLibrary_Perform, and Shutdown removes both items by that
 * same key.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Action=Dravodor.FUIS.Action;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library
{
    /// <summary>
    /// Фантомная форма для создания библиотек
    /// </summary>
    [ToolboxItem( false )]
    [Browsable( false )]
    public class CreateLibraryPhantomForm : BasePropertiesControl
    {
        /// <summary>
        /// Уникальное имя
        /// </summary>
        public static readonly string UniqueName = typeof ( CreateLibraryPhantomForm ).FullName;

        /// <summary>
        /// Имя действия создания библиотеки.
        /// </summary>
        public static string ActionCreateLibraryName = "ActionCreateLibrary";

        /// <summary>
        /// Пукт меню "Создать"
        /// </summary>
        private ToolStripMenuItem _MenuCreateLibrary;

        /// <summary>
        /// Аттрибут папки
        /// </summary>
        IAttributeDescriptionHolder _DocumentsAttribute;

        /// <summary>
        /// Схема Дескриптора Категории библиотеки
        /// </summary>
        ICategoryDescriptionHolder _LibraryCategoryDescription;

        /// <summary>
        /// Tool strip provider saved by InstallCommands; it stays null until then, and
        /// _InstallCommand does nothing while it is null.
        /// </summary>
        IToolStripProvider _ToolStripProvider;

        /// <summary>
        /// Контрол формы.
        /// </summary>
        public override Control Control
        {
            get
            {
                // Returns null because this form has no visible control of its own and acts only
                // through the menu and toolbar items it installs.
                return null;
            }
        }

        /// <summary>
        /// Уникальное имя формы CreateLibraryPhantomForm
        /// </summary>
        protected override string FormUniqueName
        {
            get { return CreateLibraryPhantomForm.UniqueName;}
        }

        /// <summary>
        /// Инициализация CreateLibraryPhantomForm
        /// </summary>
        /// <param name="objectHolder">объект</param>
        /// <param name="objectSite">ссылка на site объекта</param>
        /// <param name="creation">признак создания</param>
        protected override void Init( IObjectHolder objectHolder, IObjectSite objectSite, bool creation )
        {
            base.Init( objectHolder, objectSite, creation );
            // Runs after base.Init, and installs nothing unless InstallCommands has already stored
            // a provider.
            _InstallCommand();            
        }



        public override bool InstallCommands( ViewContext viewContext, IViewSite viewSite,
                                              ISelectionContext selectionContext, IToolStripProvider toolStripProvider )
        {
            // Only keeps the provider for _InstallCommand, which Init calls; no items are added
            // here, and the method always returns true.
            _ToolStripProvider = toolStripProvider;

            return true;
        }




        /// <summary>
        /// Добавление действия в меню 
        /// </summary>
        private void _InstallCommand()
        {
            if (_ToolStripProvider == null)
                return;

            // A missing action, or a missing action manager, leaves both the menu and the toolbar
            // untouched.
            var actionCreateLibrary = _FindFUISActionByName(ActionCreateLibraryName);
            if (actionCreateLibrary == null)
                return;

            var mainMenu = _ToolStripProvider.MainMenu;
            if (mainMenu != null)
                if (actionCreateLibrary.MenuPath != null)
                {
                    // Find searches nested items too; when the menu path name matches nothing
                    // no menu item is added.
                    var foundMenuItems = mainMenu.Items.Find(actionCreateLibrary.MenuPath.Name, true);
                    // Only the first match is used as the parent menu.
                    _MenuCreateLibrary = foundMenuItems.Length > 0 ? (ToolStripMenuItem)foundMenuItems[0] : null;

                    // The key check stops a repeated Init from adding a second item under the same
                    // parent.
                    if (_MenuCreateLibrary != null && _MenuCreateLibrary.DropDownItems != null && !_MenuCreateLibrary.DropDownItems.ContainsKey(ActionCreateLibraryName))
                    {
                        var menuItem = actionCreateLibrary.CreateToolStripMenuItem();
                        // A merge index of -1, or one past the end, gives no usable position, so
                        // the item is placed next to the Exit item, or else next to the Close
                        // item, or else at the end.
                        if (actionCreateLibrary.MenuMergeIndex == -1 || actionCreateLibrary.MenuMergeIndex > _MenuCreateLibrary.DropDownItems.Count)
                        {
                            var exitFoundedItems = _MenuCreateLibrary.DropDownItems.Find(StandardActionNames.ActionAppExit, false);
                            if (exitFoundedItems.Length > 0 && exitFoundedItems[0] != null)
                            {
                                var exitMenuIndex = _MenuCreateLibrary.DropDownItems.IndexOf(exitFoundedItems[0]);
                                if (exitMenuIndex != -1)
                                {
                                    // Inserting at the index before Exit puts the new item above
                                    // the entry that precedes Exit. With [Open, Save, Separator,
                                    // Exit], Exit is at 3, so the item goes in at 2, giving [Open,
                                    // Save, Create, Separator, Exit]. If Exit is first, the index
                                    // is -1 and the item is appended instead.
                                    var createIndex = exitMenuIndex - 1;

                                    if (createIndex != -1)
                                        _MenuCreateLibrary.DropDownItems.Insert(createIndex, menuItem);
                                    else
                                        _MenuCreateLibrary.DropDownItems.Add(menuItem);
                                }
                            }
                            else
                            {
                                // Close is looked for only when no Exit item exists, and when
                                // neither exists the item is appended.
                                var closeFoundedItems = _MenuCreateLibrary.DropDownItems.Find(StandardActionNames.ActionCloseForm, false);
                                if (closeFoundedItems.Length > 0 && closeFoundedItems[0] != null)
                                {
                                    var closeMenuIndex = _MenuCreateLibrary.DropDownItems.IndexOf(closeFoundedItems[0]);
                                    if (closeMenuIndex != -1)
                                    {
                                        // Same placement as for Exit: the item goes before the
                                        // entry that precedes Close, and it is appended when Close
                                        // is at index 0.
                                        var createIndex = closeMenuIndex - 1;

                                        if (createIndex != -1)
                                            _MenuCreateLibrary.DropDownItems.Insert(createIndex, menuItem);
                                        else
                                            _MenuCreateLibrary.DropDownItems.Add(menuItem);
                                    }
                                }
                                else
                                    _MenuCreateLibrary.DropDownItems.Add(menuItem);
                            }
                        }
                        else
                            _MenuCreateLibrary.DropDownItems.Insert(actionCreateLibrary.MenuMergeIndex, menuItem);
                    }
            }

            var toolBar = _ToolStripProvider.MainToolStrip;
            // The button is added only when the action asks to be shown in the toolbar and no item
            // with its key exists yet. A merge index of -1 or past the end appends the button, and
            // any other index inserts it there.
            if (toolBar != null && actionCreateLibrary.VisibleInToolbar && !toolBar.Items.ContainsKey(ActionCreateLibraryName))
            {
                var button = actionCreateLibrary.CreateToolStripButton();
                if (actionCreateLibrary.MergeIndex == -1 || actionCreateLibrary.MergeIndex > toolBar.Items.Count)
                    toolBar.Items.Add(button);
                else
                   toolBar.Items.Insert(actionCreateLibrary.MergeIndex, button);

            }
        }

        /// <summary>
        /// Возвращает действие по имени.
        /// </summary>
        /// <param name="name">Имя.</param>
        /// <returns>Действие.</returns>
        private Action _FindFUISActionByName(String name)
        {
            // Returns null when the base has no action manager, which makes _InstallCommand return
            // early.
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindFUISAction(name);
        }
        /// <summary>
        /// Удаляет созданные в <see cref="_InstallCommand"/> команды меню и панели инструментов.
        /// </summary>
        private void _UnInstallCommand()
        {
            // Items are removed by the action's key, not by reference. The menu part is skipped if
            // _InstallCommand never found a parent menu.
            if (_MenuCreateLibrary != null && _MenuCreateLibrary.DropDownItems.ContainsKey(ActionCreateLibraryName))
                _MenuCreateLibrary.DropDownItems.RemoveByKey(ActionCreateLibraryName);
            
            if ( _ToolStripProvider != null && _ToolStripProvider.MainToolStrip != null )
                if ( _ToolStripProvider.MainToolStrip.Items.ContainsKey(ActionCreateLibraryName) )
                _ToolStripProvider.MainToolStrip.Items.RemoveByKey(ActionCreateLibraryName);
        }

        /// <summary>
        /// Создает новую папку-библиотеку
        /// </summary>
        private void _ActionCreateLibrary_Perform()
        {           
            // The current object is saved first; a failed save cancels creation before any form
            // opens.
            if ( ObjectSite.SaveObject() == ActionStatus.Failed )
                return;

            IObjectHolder library;
            // Passes the current object, the library's Folders attribute and the library category
            // to the new-object form. The using block disposes the form once the modal dialog
            // closes.
            using ( var folderForm = FormManager.CreateNewForm( ObjectHolder, DocumentsAttribute, LibraryCategoryDescription, null, false, out library ) )
                folderForm.ShowModal();
        }

        private IAttributeDescriptionHolder DocumentsAttribute
        {
            get
            {
                // Looked up once from the library category by the Folders attribute tag and then
                // cached.
                if ( _DocumentsAttribute == null )
                    _DocumentsAttribute = LibraryCategoryDescription[DocumentsLibrary.Attributes.Folders.Tag];
                return _DocumentsAttribute;
            }
        }

        private ICategoryDescriptionHolder LibraryCategoryDescription
        {
            get
            {
                // Requests the single library category by OID and takes element 0; the result is
                // cached, so later calls reuse it.
                if ( _LibraryCategoryDescription == null )
                    _LibraryCategoryDescription = ObjectHolder.Session.CategoriesManager.GetCategories( new[] { DocumentsLibrary.Category.OID } )[0];
                return _LibraryCategoryDescription;
            }
        }

        /// <summary>
        /// Завершение работы CreateLibraryPhantomForm
        /// </summary>
        public override void Shutdown()
        {
            // Removes the installed menu and toolbar items first, then lets the base shut down.
            _UnInstallCommand();
            base.Shutdown();
        }

        /// <summary>
        /// Операция с действиями
        /// </summary>
        /// <param name="actionUniqueName">уникальное имя действия</param>
        public override void ActionPerform( string actionUniqueName )
        {
            // The base handles its own actions first; only the create-library name is handled
            // here.
            base.ActionPerform( actionUniqueName );

            if ( actionUniqueName == ActionCreateLibraryName )
            {
                _ActionCreateLibrary_Perform();
                return;
            }

        }
    }
}
