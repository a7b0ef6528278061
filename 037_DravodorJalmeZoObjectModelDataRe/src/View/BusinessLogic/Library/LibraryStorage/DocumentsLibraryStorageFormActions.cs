namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// Actions of <see cref="DocumentsLibraryStorageForm"/>: the list actions and "import library".
    /// </summary>
    public static class DocumentsLibraryStorageFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                var actionInfos = new List<IActionInfo>(ObjectContainerInplaceFormActions.ActionInfos);
                actionInfos.Add(new ActionInfo(DocumentsLibraryStorageForm.ActionImportLibraryName,
                    Resources.ImportLibraryText, Resources.ImportLibraryDescription, Library.Resources.data_copy,
                    -1, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, -1));
                return actionInfos.ToArray();
            }
        }
    }
}
