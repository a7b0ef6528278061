using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Common.Attributes;
using Dravodor.JalmeZo.ObjectModel.Common;
using Dravodor.JalmeZo.Plugin.Gui;
using Dravodor.JalmeZo.ObjectModel.Scripting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProviderMultiColumnContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProviderMultiColumnContainer.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Application;

namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.Folder
{
    /// <summary>
    /// Manages menu for creation new objects.
    /// </summary>
    public abstract class MessagesContainerFormActions
    {

        /// <summary>
        /// These strings are lookup keys for the create menu and its actions; renaming one breaks
        /// any code that finds the item by the old name.
        /// </summary>
        public static string ToolStripCreateMenuName = "FolderViewFormActions.ToolStripCreateMenu";

        public static string ActionCreateNewMessage = "FolderViewFormActions.ActionCreateNewMessage";
        public static string ActionCreateNewFolder = "FolderViewFormActions.ActionCreateNewFolder";
        public static string ActionCreateNewContact = "FolderViewFormActions.ActionCreateNewContact";        
    }
}
