/*
 * Registers RemoveGlobalAddressBookCommandExtension for the global address book category and
 * declares its single toolbar and File menu action. The action is keyed by the extension's
 * ACTION_REMOVE_GLOBAL_ADDRESS_BOOK constant.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.CommandExtension
{
    public class RemoveGlobalAddressBookCommandExtensionInfo : ICommandsExtensionInfo
    {
        /// <summary>
        /// This category name is both the registration category in CategoryNames and the one the
        /// extension's UpdateCommands tests with IsOrInheritedFrom.
        /// </summary>
        public const String CATEGORY_GLOBAL_ADDRESS_BOOK = "JalmeZo.Messaging.Global address book";

        #region ICommandsExtensionInfo Members

        /// <summary>
        /// Each call returns a new extension, so each instance keeps its own installed items and
        /// session.
        /// </summary>
        public ICommandsExtension Create()
        {
            return new RemoveGlobalAddressBookCommandExtension();
        }

        #endregion

        #region IExtensionContextInfo Members

        public Image Icon
        {
            get
            {
                return null;
            }
        }

        public String UniqueName
        {
            get
            {
                // A fixed literal rather than a type name serves as this extension's unique key.
                return "RemoveGlobalAddressBookCommandExtension";
            }
        }

        public String Name
        {
            get
            {
                return Resource.RemoveGlobalAddressBookText;
            }
        }

        public String Description
        {
            get
            {
                return "";
            }
        }

        public String[] CategoryNames
        {
            get
            {
                return new String[] { CATEGORY_GLOBAL_ADDRESS_BOOK };
            }
        }

        public String[] GetCategoryAttributeNames(String categoryName)
        {
            // No category attribute names are declared.
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actions = new List<IActionInfo>();

                
                // The action name must match the extension's constant for ActionPerform and
                // _InstallCommand to find it. The action has no description, is shown in the
                // toolbar and under the File menu, and is hidden when nothing is selected. The
                // final argument takes the position labelled as the toolbar merge index in
                // ContactsContainerInplaceFormInfo.
                ActionInfo a = new ActionInfo(
                        RemoveGlobalAddressBookCommandExtension.ACTION_REMOVE_GLOBAL_ADDRESS_BOOK,
                        Resource.RemoveGlobalAddressBookText,
                        string.Empty, 
                        Resource.image_Delete_GlobalAddrBook,
                        3,
                        ToolStripItemDisplayStyle.ImageAndText,
                        true, // behavior - visible in toolbar
                        StandardMenuNames.MenuItemFile,                        
                        null,
                        false, // behavior - visible without selection,
                        Shortcut.None,
                        3
                    );
                
                actions.Add(a);

                return actions.ToArray();
            }
        }
        #endregion
    }
}
