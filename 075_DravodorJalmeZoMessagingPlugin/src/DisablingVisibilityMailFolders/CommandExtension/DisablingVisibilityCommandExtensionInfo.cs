/*
 * Describes the command extension to the host: it creates DisablingVisibilityCommandExtension
 * instances, supplies the resource name and icon, names the single object category the extension
 * applies to and defines its one action. That action is keyed by ACTION_VISIBILITY_MAIL_FOLDERS,
 * the name under which the extension later finds it through the action manager when installing its
 * toolbar button and menu item.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.CommandExtension
{
    public class DisablingVisibilityCommandExtensionInfo : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsExtensionInfo
    {
        /// <summary>
        /// Besides registering the extension for this category, UpdateCommands tests the selected
        /// object against it, so changing it affects both registration and when the command is
        /// shown.
        /// </summary>
        public const string CATEGORY_LIBRARY_MAIL = "JalmeZo.Business logic.Library mail";

        /// <summary>
        /// Each call returns a new, uninstalled extension instance.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsExtension Create()
        {
            return new DisablingVisibilityCommandExtension();
        }

        public Image Icon
        {
            get { return Resource.image_MessagesFolder; }
        }

        public string UniqueName
        {
            get { return "DisablingVisibilityCommandExtension"; }
        }

        public string Name
        {
            get { return Resource.Name; }
        }

        public string Description
        {
            // An empty description is reported.
            get { return ""; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { CATEGORY_LIBRARY_MAIL }; }
        }

        /// <summary>
        /// No category attributes are requested for any category.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Builds a new single-element array on every read, holding the one action that the command
        /// extension looks up by ACTION_VISIBILITY_MAIL_FOLDERS and installs on the toolbar and
        /// menu.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> actionInfosList = new System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();

                Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo visibilityMailFolder = 
                    new Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(
                        DisablingVisibilityCommandExtension.ACTION_VISIBILITY_MAIL_FOLDERS,
                        Resource.Name,
                        string.Empty,
                        Resource.image_MessagesFolder,
                        -1,
                        ToolStripItemDisplayStyle.ImageAndText,
                        true,
                        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                        null,
                        false,
                        Shortcut.None,
                        -1);
                actionInfosList.Add(visibilityMailFolder);

                return actionInfosList.ToArray();
            }
        }
    }
}
