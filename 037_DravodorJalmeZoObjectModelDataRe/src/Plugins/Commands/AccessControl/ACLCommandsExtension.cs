/*
 * Adds an object access-rights setup command to a view's main menu and context menu, keeps its
 * enabled and visible state in step with the current selection, and opens the setup form for a
 * single selected object. InstallCommands must run first. It stores the action manager, view site
 * and selection, and creates the shared context-menu item. It also places a main-menu item before
 * Refresh or SaveObjectAndCloseForm and registers each view context with its toolstrip provider.
 * UpdateCommands later disables the standard remove-object-reference action for objects whose
 * category name is in a static set of protected categories, and enables it again once the
 * selection moves elsewhere. ActionPerform routes the command name to the handler that shows the
 * modal form.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.AccessControl
{
   /// <summary>
   ///  асширение контекстных команд, отвечающих за взаимодействие с прав доступа.
   /// </summary>
   internal class ACLCommandsExtension : IACLCommandsExtension
   {
      /// <summary>
      /// Builds the set of category names whose objects may not be removed; only the keys matter
      /// and every value is null. The field initializer for the dictionary runs before this body,
      /// so the dictionary already exists here. Indexer assignment adds or overwrites, so a name
      /// written more than once stays a single entry. Matching in _UpdateRestrictedCommands uses
      /// the exact Category.Name with the dictionary's default case-sensitive comparer.
      /// </summary>
      static ACLCommandsExtension()
      {
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Locked object dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Users and groups dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.User session dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.External module dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Category storage"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Document type"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Category"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Attribute"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Document type field"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Document type dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Business objects convertation version"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Department"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Documents library storage"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Data.Common objects"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Data.Dictionary of system dictionaries"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Data.Dictionary of service dictionaries"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Data.Dictionary of service dictionaries"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Data.Data storage"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Data.Users private storage"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Data.Auxilary folder root"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Ticket Authentication.Dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Event Log.Dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Data.Locked object dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Task dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.External module dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Channels.ChannelTypes"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.WorkablingMonitoring"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Settings"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.WebXsp.Settings"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Localization.Settings"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Data.FullDataSearchSettings"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Messaging.Quotas.Quota storage"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Task.Recurrent tasks"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Settings.Lock UI policy"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Settings.Password Policy"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Data.DigitalSignature.Digital signature provider dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Settings.FileStream"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.User session dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Scripting.Dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Data.Schema management.Schema dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.AsyncTriggers.Triggers dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Documents transfer journal.Settings"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.History.Settings"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Business objects convertation version"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Document monitoring"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Routes.RoutesRoot"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.File handling settings"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.EDMS.Settings"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Nomenclature.Dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Numerator dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Online help dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Document signature.Dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Department dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Reporting.Dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Physical person subsystem.Folder"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Notifications"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Coordination.Settings"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Employee position dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.ObjectModel.Profiles dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Document registration.Settings"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Employee dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Employee state dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Statistics.Settings"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Gender dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Document type dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.DigitalSignature.DS types dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business-logic.Typical text.Dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Department template dictionary"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.System.Messaging.Messages templates folder"] = null;
         _RestrictedForRemoveCategoryNames["JalmeZo.Business logic.Employee template dictionary"] = null;
      }



      /// <summary>
      /// Identifies this command in three ways: the FUIS action looked up through the action
      /// manager, the Name key of the main-menu drop-down item, and the value ActionPerform
      /// dispatches on.
      /// </summary>
      public static string ActionConfigObjectACLName = "CommandConfigObjectACL";
      public static string UniqueName = "Access control commands extension";
      /// <summary>
      /// Contexts whose menus InstallCommands has already handled; it is used as a set so that
      /// repeat installs return early.
      /// </summary>
      private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
      /// <summary>
      /// Toolstrip provider registered for each context; _UpdateRestrictedCommands reads its action
      /// manager and does nothing for contexts missing here.
      /// </summary>
      private Dictionary<ViewContext, IToolStripProvider> _ViewContextOnToolStripProvider = new Dictionary<ViewContext, IToolStripProvider>();
      /// <summary>
      /// Static, so the set is built once by the static constructor and shared by every instance.
      /// </summary>
      static Dictionary<string, object> _RestrictedForRemoveCategoryNames = new Dictionary<string, object>();
      /// <summary>
      /// Main-menu item from the latest installation, or the one already present in that menu;
      /// there is one field, so a later context replaces the reference.
      /// </summary>
      private ToolStripMenuItem _MainMenuActionConfigObjectACL = null;
      /// <summary>
      /// Created on the first install that finds the action, then shared by all contexts.
      /// </summary>
      private ToolStripMenuItem _ContextMenuActionConfigObjectACL = null;
      /// <summary>
      /// Site and selection last passed to InstallCommands or GetContextMenuCommands;
      /// _ActionConfigObjectACL_Perform acts on these stored values, not on a parameter.
      /// </summary>
      private IViewSite _ViewSite = null;
      private ISelectionContext _SelectionContext = null;
      /// <summary>
      /// Set only by InstallCommands; until then _FindFUISActionByName returns null and every step
      /// that needs the action is skipped.
      /// </summary>
      private IActionManager _ActionManager = null;
      /// <summary>
      /// True after _UpdateRestrictedCommands has disabled the remove-object-reference action. It
      /// tells later updates to enable that action again when the selection is no longer protected,
      /// and they clear it when they do.
      /// </summary>
      private bool _InLastUpdateCommandWasEnabled = false;

      /// <summary>
      /// Construct ACLCommandsExtension
      /// </summary>
      public ACLCommandsExtension()
      {
      }


      /// <summary>
      /// Находит FUIS.Action по имени
      /// </summary>
      /// <param name="name">Уникальное имя действия</param>
      /// <returns>Object Action</returns>
      private Dravodor.FUIS.Action _FindFUISActionByName(string name)
      {
         // Covers calls made before InstallCommands, such as UpdateCommands on an extension that
         // was never installed.
         if (_ActionManager == null)
         {
            return null;
         }
         return _ActionManager.FindFUISAction(name);
      }


      /// <summary>
      /// Обработчик действия "Настройка прав доступа к объекту"
      /// </summary>
      private void _ActionConfigObjectACL_Perform()
      {
         // Only InstallCommands or GetContextMenuCommands set these fields, so the command does
         // nothing before one of them has run.
         if (_ViewSite == null || _SelectionContext == null)
         {
            return;
         }
         // The form edits the rights of exactly one object; with zero or several selected items
         // the call ends silently.
         if (_SelectionContext.Count != 1)
         {
            return;
         }

         ISelectedItem selectedItem = _SelectionContext[0];

         if (selectedItem == null)
         {
            return;
         }

         using (new SystemWaitCursor())
         {
            // The using block disposes the form after ShowModal returns, so each invocation builds
            // a fresh form.
            using (ISetupObjectACLForm setupObjectACLForm = _ViewSite.CreateSetupObjectACLForm())
            {
               setupObjectACLForm.Load(selectedItem.Object);

               // A null owner is passed when the context form is not an IWindowForm; the form is
               // then centred on the screen instead of on a parent window.
               IWin32Window owner = null;

               IWindowForm windowForm = _ViewSite.ContextForm as IWindowForm;
               if (windowForm != null)
               {
                  owner = windowForm.Form;
               }
               else
               {
                  setupObjectACLForm.Form.StartPosition = FormStartPosition.CenterScreen;
               }
               setupObjectACLForm.ShowModal(owner);
            }
         }
      }

      #region IACLCommandsExtension implementation

      /// <summary>
      /// Installs extension's commands and handlers.
      /// </summary>
      /// <param name="viewContext">Context the commands are installed in.</param>
      /// <param name="viewSite">View site reference.</param>
      /// <param name="selectionContext">Current selection context.</param>
      /// <param name="toolStripProvider">Provider of toolstrip controls.</param>
      /// <returns>true if installation is successfull, otherwise false.</returns>
      public bool InstallCommands(ViewContext viewContext, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
      {
         // These three fields are stored before any early return. A missing action or an
         // InplaceForm context therefore still leaves them pointing at the latest caller.
         _ActionManager = toolStripProvider.ActionManager;
         _ViewSite = viewSite;
         _SelectionContext = selectionContext;

         // If the action is missing, the method reports success but installs nothing, and later
         // updates find no menu items to change.
         Dravodor.FUIS.Action acl = _FindFUISActionByName(ActionConfigObjectACLName);
         if (acl == null)
         {
            return true;
         }
         // The context-menu item is created only once, on the first successful lookup, and every
         // later context reuses it.
         if (_ContextMenuActionConfigObjectACL == null)
         {
            _ContextMenuActionConfigObjectACL = acl.CreateToolStripMenuItem();
         }
         // InplaceForm contexts get the shared context item but no main-menu item and no
         // registration, so _UpdateRestrictedCommands skips them; false is returned.
         if (viewContext == ViewContext.InplaceForm)
         {
            return false;
         }
         // A repeat install for the same context does nothing.
         if (_InstalledContexts.ContainsKey(viewContext))
         {
            return true;
         }
         // Registration happens before the main-menu checks. A context without a main menu or menu
         // path therefore still gets restricted-remove updates, and a later call will not try
         // again to place the main-menu item.
         _ViewContextOnToolStripProvider[viewContext] = toolStripProvider;
         _InstalledContexts[viewContext] = null;

         MenuStrip mainMenu = toolStripProvider.MainMenu;
         if (mainMenu == null)
         {
            return true;
         }

         if (acl.MenuPath == null)
         {
            return true;
         }
         //ищем меню, в котором размещается действие
         ToolStripItem[] foundMenuItems = mainMenu.Items.Find(acl.MenuPath.Name, true);
         // The search covers all nested items; only the first match is used, and a match that is
         // not a ToolStripMenuItem counts as not found.
         ToolStripMenuItem actionsMenu = foundMenuItems.Length > 0 ? foundMenuItems[0] as ToolStripMenuItem : null;
         if (actionsMenu == null)
         {
            return true;
         }

         // The item may already be present, for example placed by another context sharing this
         // menu; it is then reused rather than duplicated.
         if (actionsMenu.DropDownItems.ContainsKey(ActionConfigObjectACLName) == false)
         {
            // A value of -1 means no anchor was found, so the item goes to the end unless the
            // action supplies its own MenuMergeIndex.
            int mergeIndex = -1;

            //ищем позицию для вставки перед "ActionRefresh"
            if (actionsMenu.DropDownItems.ContainsKey(StandardActionNames.ActionRefresh))
            {
               // The direct cast assumes the item with this name is a ToolStripMenuItem. The index
               // is taken within the Refresh item's owner drop-down, so inserting at it puts the
               // new item just before Refresh. For example, Refresh at index 3 gives mergeIndex 3,
               // and Refresh moves to 4.
               ToolStripMenuItem dropDownAction = (ToolStripMenuItem)actionsMenu.DropDownItems[StandardActionNames.ActionRefresh];
               if (dropDownAction != null)
               {
                  ToolStripMenuItem parentToolItem = dropDownAction.OwnerItem as ToolStripMenuItem;
                  if (parentToolItem != null)
                  {
                     mergeIndex = parentToolItem.DropDownItems.IndexOf(dropDownAction);
                  }
               }
            }
            else if (actionsMenu.DropDownItems.ContainsKey(StandardActionNames.ActionSaveObjectAndCloseForm))
            {
               // Same anchor rule using SaveObjectAndCloseForm, applied only when there is no
               // Refresh item.
               ToolStripMenuItem dropDownAction = (ToolStripMenuItem)actionsMenu.DropDownItems[StandardActionNames.ActionSaveObjectAndCloseForm];
               if (dropDownAction != null)
               {
                  ToolStripMenuItem parentToolItem = dropDownAction.OwnerItem as ToolStripMenuItem;
                  if (parentToolItem != null)
                  {
                     mergeIndex = parentToolItem.DropDownItems.IndexOf(dropDownAction);
                  }
               }
            }
            // Unlike the context item, a new main-menu item is created for each context whose menu
            // lacks one.
            _MainMenuActionConfigObjectACL = acl.CreateToolStripMenuItem();

            // An explicit MenuMergeIndex from the action overrides the Refresh or
            // SaveObjectAndCloseForm anchor.
            if (acl.MenuMergeIndex != -1)
            {
               // An index past the end becomes an append. With 5 items, MenuMergeIndex 7 appends,
               // while 5 inserts at position 5, which is also the end.
               if (acl.MenuMergeIndex > actionsMenu.DropDownItems.Count)
               {
                  actionsMenu.DropDownItems.Add(_MainMenuActionConfigObjectACL);
               }
               else
               {
                  actionsMenu.DropDownItems.Insert(acl.MenuMergeIndex, _MainMenuActionConfigObjectACL);
               }
            }
            else
            {
               if (mergeIndex == -1)
               {
                  actionsMenu.DropDownItems.Add(_MainMenuActionConfigObjectACL);
               }
               else
               {
                  actionsMenu.DropDownItems.Insert(mergeIndex, _MainMenuActionConfigObjectACL);
               }
            }
         }
         else
         {
            // The direct cast requires the existing item with this name to be a ToolStripMenuItem.
            _MainMenuActionConfigObjectACL = (ToolStripMenuItem)actionsMenu.DropDownItems[ActionConfigObjectACLName];
         }
         return true;
      }

      /// <summary>
      /// Supplies the context-menu items and stores the site and selection, so a click on the item
      /// runs _ActionConfigObjectACL_Perform on this selection. It returns false with null items
      /// when the command is disabled. It returns true with null items when the item was never
      /// created or the user lacks the group membership needed for visibility.
      /// </summary>
      public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
      {
         _ViewSite = viewSite;
         _SelectionContext = selectionContext;
            
         contextMenuItems = null;

         bool actionEnabled = _IsActionConfigObjectACLEnabled(selectionContext);
         if (actionEnabled == false)
         {
            return false;
         }

         contextMenuItems = null;
         if (_ContextMenuActionConfigObjectACL != null && _GetCommandACLVisible(selectionContext))
         {
            contextMenuItems = new ToolStripItem[] { _ContextMenuActionConfigObjectACL };
         }
         return true;
      }


      /// <summary>
      /// Обновление состояния команд.
      /// </summary>
      /// <param name="viewContext">Контекст вызова команд.</param>
      /// <param name="viewSite">Ссылка на объект, определяющий сайт представления.</param>
      /// <param name="selectionContext">Контекст выделения.</param>
      public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
      {
         // Runs first, so the remove-reference action reflects the new selection even when the ACL
         // items below do not exist.
         _UpdateRestrictedCommands(viewContext, selectionContext);

         //контекстное меню
         if (_ContextMenuActionConfigObjectACL != null)
         {
            // Enabled and Visible are computed separately, so an item can be visible yet disabled,
            // for example for a new object or a read-only library object.
            _ContextMenuActionConfigObjectACL.Enabled = _IsActionConfigObjectACLEnabled(selectionContext);
         }

         //главное меню
         if (_MainMenuActionConfigObjectACL != null)
         {
            _MainMenuActionConfigObjectACL.Enabled = _IsActionConfigObjectACLEnabled(selectionContext);
         }

         //определяем можно ли показываывать команды
         bool actionVisibilified = _GetCommandACLVisible(selectionContext);
         // The FUIS action's own visibility is set too, keeping it in step with both menu items.
         Dravodor.FUIS.Action acl = _FindFUISActionByName(ActionConfigObjectACLName);

         if (acl != null)
         {
            acl.Visible = actionVisibilified;
         }

         //контекстное меню
         if (_ContextMenuActionConfigObjectACL != null)
         {
            _ContextMenuActionConfigObjectACL.Visible = actionVisibilified;
         }

         //главное меню
         if (_MainMenuActionConfigObjectACL != null)
         {
            _MainMenuActionConfigObjectACL.Visible = actionVisibilified;
         }
      }


      /// <summary>
      /// Определяет , можно ли выделенный объект можно отдать на настройку прав.
      /// </summary>
      /// <param name="selectionContext">Контекст выделения. Выделяется только объект.</param>
      /// <returns>True - видимые, false - не видимые</returns>
      private bool _GetCommandACLVisible(ISelectionContext selectionContext)
      {
         // Returns true only for exactly one selected, non-null object whose session user belongs
         // to the access-to-permissions command group or the administrators group; any other
         // selection gives false.
         bool retVal = false;

         if (selectionContext != null)
         {
            if (selectionContext.Count == 1)
            {
               ISelectedItem selectedItem = selectionContext[0];

               if (selectedItem != null)
               {
                  if (selectedItem.Object != null)
                  {
                     // The results are read by position, matching the order of the OID array:
                     // index 0 is the permissions command group and index 1 is administrators.
                     bool[] isInGroup = selectedItem.Object.Session.IsUserInGroups(
                                                                                    new OID[] {  Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.AccessToPermissionsCommandGroup,
                                                                                                 Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID}
                                                                                 );
                     if (isInGroup[0] || isInGroup[1])
                     {
                        retVal = true;
                     }
                     else
                     {
                        retVal = false;
                     }
                  }
               }
            }
         }
         return retVal;
      }


      /// <summary>
      /// Проверка последних добавленных папок в глобальные котегории без возможности удаления 
      /// </summary>
      /// <param name="viewContext">контекст вызова акций</param>
      /// <param name="selectionContext">БО</param>
      private void _UpdateRestrictedCommands(ViewContext viewContext, ISelectionContext selectionContext)
      {
         IToolStripProvider stripProvider;

         // Contexts that InstallCommands did not register, including InplaceForm, are left
         // untouched.
         if (!_ViewContextOnToolStripProvider.TryGetValue(viewContext, out stripProvider))
         {
            return;
         }

         IActionManager actionManager = stripProvider.ActionManager;
         if (actionManager == null)
         {
            return;
         }
         // With no single selection there is nothing to protect, so a block left by an earlier
         // update is lifted.
         if (selectionContext == null || selectionContext.Count != 1)
         {
            if (_InLastUpdateCommandWasEnabled)
            {
               IAction action = actionManager.FindAction(StandardActionNames.ActionRemoveObjectReference);
               if (action != null)
               {
                  action.Enabled = true;
               }

               _InLastUpdateCommandWasEnabled = false;
            }
         }
         else
         {
            // If the item or object is null, or the object is reached through a container
            // attribute, no branch runs and the remove action keeps the state the previous update
            // left.
            if (selectionContext[0] != null && selectionContext[0].Object != null && selectionContext[0].ContainerAttribute == null) 
            {
               string categoryName = selectionContext[0].Object.Category.Name;
               if (_RestrictedForRemoveCategoryNames.ContainsKey(categoryName))
               {
                  // These two categories are protected only for objects held directly in the
                  // categories storage. For example, a Category whose parent is the categories
                  // storage is blocked, while one under any other parent falls into the branch
                  // below and stays removable.
                  if (string.Compare(categoryName, "JalmeZo.Business logic.Document type") == 0 || string.Compare(categoryName, "JalmeZo.System.Category") == 0)
                  {
                     if (selectionContext[0].Object.Parent.Id.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID) == false)
                     {
                        // An ordinary object of these categories may be removed, so an earlier
                        // block is undone before returning.
                        if (_InLastUpdateCommandWasEnabled)
                        {
                           IAction enableAction = actionManager.FindAction(StandardActionNames.ActionRemoveObjectReference);
                           if (enableAction != null)
                           {
                              enableAction.Enabled = true;
                           }

                           _InLastUpdateCommandWasEnabled = false;
                        }
                        return;
                     }
                  }

                  // The action may be absent from this manager; the flag is set anyway, so the
                  // next unprotected selection tries to enable it again.
                  IAction action = actionManager.FindAction(StandardActionNames.ActionRemoveObjectReference);
                  if (action != null)
                  {
                     action.Enabled = false;
                  }
                  _InLastUpdateCommandWasEnabled = true;
               }
               else
               {
                  // The category is not protected, so a block left by a previous update is undone.
                  if (_InLastUpdateCommandWasEnabled)
                  {
                     IAction action = actionManager.FindAction(StandardActionNames.ActionRemoveObjectReference);
                     if (action != null)
                     {
                        action.Enabled = true;
                     }

                     _InLastUpdateCommandWasEnabled = false;
                  }
               }
            }
         }
      }


      /// <summary>
      /// Определяет, может ли быть выполнена команды "Настройка прав доступа к объекту"
      /// в текущем контексте.
      /// </summary>
      /// <param name="selectionContext">Контекст выделения (выделяется только объект).</param>
      /// <returns>true, если команда может быть включена.</returns>
      private bool _IsActionConfigObjectACLEnabled(ISelectionContext selectionContext)
      {
         // Enabling needs exactly one selected, non-null object; a null selection, zero items or
         // several items give false.
         if (selectionContext == null)
            return false;

         if (selectionContext.Count != 1)
         {
            return false;
         }

         ISelectedItem selectedItem = selectionContext[0];

         if (selectedItem == null || selectedItem.Object == null)
         {
            return false;
         }

         // Objects of the documents library category, or of a category derived from it, are
         // disabled when their ReadOnly attribute exists and is true; a missing or false attribute
         // leaves them to the final check.
         if (selectedItem.Object.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Category.OID))
         {
            IObjectPropertyHolder property = selectedItem.Object[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Attributes.ReadOnly.Tag];

            if (property != null && property.Exists && property.BoolValue)
            {
               return false;
            }
         }

         // #6817  [JalmeZo] стоит проверку, чтобы menuItem не был доступен на новом объекте	

         return !selectedItem.Object.IsNew;
      }

      /// <summary>
      /// Освобождает связанные объекту ресурсы при выгрузке расширения.
      /// </summary>
      public void Shutdown()
      {
      }

      #endregion

      #region IDisposable implementation

      /// <summary>
      /// Освобождает ресурсы, связанные с объектом.
      /// </summary>
      public void Dispose()
      {
      }
      #endregion

      #region ICommandsExtension2 Members

      /// <summary>
      /// Dispatches by unique action name; only the ACL command is handled, and any other name is
      /// ignored.
      /// </summary>
      public void ActionPerform(string actionUniqueName)
      {
         if (actionUniqueName == ActionConfigObjectACLName)
         {
            _ActionConfigObjectACL_Perform();
            return;
         }
      }

      #endregion
   }
}
