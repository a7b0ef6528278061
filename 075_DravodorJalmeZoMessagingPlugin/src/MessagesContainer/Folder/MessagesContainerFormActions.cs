/*
 * Names the create tool strip menu and its three creation actions (message, folder, contact) as
 * string keys; every value starts with FolderViewFormActions followed by a dot.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.Folder
{
    /// <summary>
    /// Manages menu for creation new objects.
    /// </summary>
    public abstract class MessagesContainerFormActions
    {

        public static string ToolStripCreateMenuName = "FolderViewFormActions.ToolStripCreateMenu";

        public static string ActionCreateNewMessage = "FolderViewFormActions.ActionCreateNewMessage";
        public static string ActionCreateNewFolder = "FolderViewFormActions.ActionCreateNewFolder";
        public static string ActionCreateNewContact = "FolderViewFormActions.ActionCreateNewContact";        
    }
}
