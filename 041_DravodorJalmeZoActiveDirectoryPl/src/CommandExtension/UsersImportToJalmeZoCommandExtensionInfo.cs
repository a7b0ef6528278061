/*
 * Describes the command extension to the plugin host: its identity, icon, description and
 * category, a factory that creates UsersImportToJalmeZoCommandExtension, and the single action it
 * contributes. That action is the one the extension later looks up by name through the action
 * manager to build its menu item.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Drawing;

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin.CommandExtension {
    public class UsersImportToJalmeZoCommandExtensionInfo : ICommandsExtensionInfo {
        public UsersImportToJalmeZoCommandExtensionInfo() {
        }

        public ICommandsExtension Create() {
            return new UsersImportToJalmeZoCommandExtension();
        }

        public Image Icon {
            get { return Resources.images_ImportUsersFromActiveDirectory; }
        }

        public string UniqueName {
            get { return "UsersExportToJalmeZoCommandExtensionInfo_0000000042E75E8050204FE599575BCFFBADFF28"; }
        }

        public string Name {
            get { return "UsersExportToJalmeZo"; }
        }

        public string Description {
            get { return Resources.UsersImportToJalmeZoDescription; }
        }

        public string[] CategoryNames {
            // Declares exactly one category, and GetCategoryAttributeNames reports no attribute
            // names for it.
            get { return new string[] {"JalmeZo.System.Object"}; }
        }

        public string[] GetCategoryAttributeNames(string categoryName) {
            return null;
        }

        /// <summary>
        /// Builds a new one-element array on each read. The action is tied to the standard Tools
        /// menu name, which InstallCommands looks for in the main menu.
        /// </summary>
        public IActionInfo[] ActionInfos {
            get {
                List<IActionInfo> actions = new List<IActionInfo>();

                // The action name must match ActionUsersImportToJalmeZoName, because
                // ActionPerform and the menu lookup both use that name.
                ActionInfo action = new ActionInfo(UsersImportToJalmeZoCommandExtension.
                        ActionUsersImportToJalmeZoName,
                    Resources.ActionUsersImportToJalmeZoDescription,
                    string.Empty,
                    Resources.images_ImportUsersFromActiveDirectory,
                    -1, //Index Order
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemTools,
                    null,
                    false,
                    System.Windows.Forms.Shortcut.None,
                    -1);
                actions.Add(action);

                return actions.ToArray();
            }
        }
    }
}
