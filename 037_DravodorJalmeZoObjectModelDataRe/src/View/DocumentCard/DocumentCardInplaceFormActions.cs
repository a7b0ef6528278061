/*
 * Builds the list of actions a document card offers: the base properties-control actions, then
 * lock, unlock, delete, copy link, show parents, copy document and properties.
 * DocumentCardInplaceForm.ActionPerform dispatches on each entry's name. UpdateActionsButtons uses
 * the same name to find the action and to set whether it is shown and enabled. A new array is
 * built on every read of ActionInfos.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    using System.Collections.Generic;
    using Plugins.Commands;
    using System.Windows.Forms;
    using Resource=Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

    public static class DocumentCardInplaceFormActions
    {
        /// <summary>
        /// массив реализованных комманд карточки документа
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> result = new List<IActionInfo>();
                // The base actions come first, so the card's own entries follow them in the array.
                result.AddRange(BasePropertiesControlActions.ActionInfos);
                // Lock and unlock use the ActionNames constants, sit under the Edit menu and show
                // an image-only button.
                ActionInfo actionLock = new ActionInfo(
                    ActionNames.ActionLock,
                    Resource.ActionLockCaption,
                    Resource.ActionLockCaption,
                    Resource.image_lock_16,
                    5, 
                    ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemEdit,
                    null,
                    true,
                    Shortcut.None,
                    5);
                result.Add(actionLock);
                ActionInfo actionUnLock = new ActionInfo(
                    ActionNames.ActionUnlock,
                    Resource.ActionUnlockCaption,
                    Resource.ActionUnlockCaption,
                    Resource.image_unlock_16,
                    6,
                    ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemEdit,
                    null,
                    true,
                    Shortcut.None,
                    6);
                result.Add(actionUnLock);
                // Delete goes under the File menu. Whether it is shown is decided per user in
                // UpdateActionsButtons.
                ActionInfo actionDeleteDocument = new ActionInfo(DocumentCardInplaceForm.ActionDeleteDocumentName, 
                    Plugins.Forms.Resource.RemoveDocumentFromSystem,
                    Plugins.Forms.Resource.RemoveDocumentFromSystem,
                    Plugins.Forms.Resource.imageDeleteDocument,
                    -1, 
                    ToolStripItemDisplayStyle.ImageAndText,
                    false, 
                    StandardMenuNames.MenuItemFile,
                    null, 
                    true,
                    Shortcut.None,
                    2);
                result.Add(actionDeleteDocument);
                // Copy link sits under the Edit menu and reuses the copy image from the
                // object-properties resources.
                ActionInfo actionCopyLink = new ActionInfo(DocumentCardInplaceForm.ActionCopyLinkName, 
                    Resource.CopyLinkText,
                    Resource.CopyLinkDescription,
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.Resource.copy,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemEdit,
                    null,
                    true,
                    Shortcut.None,
                    1);
                result.Add(actionCopyLink);
                // Show parents takes its image from this namespace's Resources class, not from the
                // Resource alias.
                ActionInfo actionShowParents = new ActionInfo(DocumentCardInplaceForm.ActionShowAllParentsName,
                    Resource.ShowParentsText,
                    Resource.ShowParentsText,
                    Resources.image_find,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    3);
                result.Add(actionShowParents);
                // Copy document shares the copy image with Copy link. It is shown only when the
                // document type lists fields to copy.
                ActionInfo actionCreateCopyDocument = new ActionInfo(DocumentCardInplaceForm.ActionCreateCopyDocumentName,
                    Resource.CreateCopyDocumentText,
                    Resource.CreateCopyDocumentText,
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.Resource.copy,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None
                    ,0);
                result.Add(actionCreateCopyDocument);
                // Properties opens the server properties dialog for the document, through
                // _ActionPropertiesName_Perform.
                ActionInfo actionProperties = new ActionInfo(DocumentCardInplaceForm.ActionPropertiesName,
                    Resource.PropertiesText,
                    Resource.PropertiesText,
                    Resource.image_properties,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemFile,
                    null,
                    false,
                    Shortcut.None,
                    15);
                result.Add(actionProperties);
                return result.ToArray();
            }
        }
    }
}
