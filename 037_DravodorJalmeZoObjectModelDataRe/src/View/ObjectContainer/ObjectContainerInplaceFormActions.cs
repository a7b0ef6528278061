/*
 * Builds, on each read of ActionInfos, the full list of action descriptions for the in-place
 * object container form. The entries of BasePropertiesControlActions come first, followed by this
 * form's own entries for opening, deleting, appending, creating, choosing, searching, managing
 * views, printing, moving, read flags, auto links, preview placement and copying. Each entry is an
 * ActionInfo that pairs an action name with caption and description resources, an image, a display
 * style, a menu name and a keyboard shortcut. Most names come from Actions; the print name comes
 * from ObjectContainerInplaceForm. Nothing is cached, and ObjectContainerSelectionFormActions
 * extends this list by reading the same property.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Статический класс описаний плагинов действий людя
    /// </summary>
    public static class ObjectContainerInplaceFormActions
    {
        /// <summary>
        /// Возвращает информацию о всех доступных действиях плагина
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            // The getter allocates a new list and new ActionInfo objects every time, so callers
            // may change the returned array without affecting later reads, but each read repeats
            // all of this construction.
            get
            {
                List<IActionInfo> infos = new List<IActionInfo>();

                // actions from base class
                infos.AddRange(BasePropertiesControlActions.ActionInfos);

                // Open shows only its image on a toolstrip and is bound to Ctrl+O; the same
                // resource serves as both its caption and its description.
                ActionInfo ai_OpenObjects = new ActionInfo(Actions.OpenObjects,
                  Resource.OpenObjects, Resource.OpenObjects,
                  Resources.ImageFileOpen, 3,
                  ToolStripItemDisplayStyle.Image, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.CtrlO, 3);
                infos.Add(ai_OpenObjects);

                // This entry uses Actions.DeleteObjectsReferences, so it removes object
                // references, and it has no shortcut.
                ActionInfo ai_DeleteObjects = new ActionInfo(Actions.DeleteObjectsReferences,
                Resource.DeleteObjectsReferences, Resource.DeleteObjectsReferences,
                Resources.ImageDelete, 3,
                ToolStripItemDisplayStyle.Image, true, StandardMenuNames.MenuItemFile,
                null, true, Shortcut.None, 2);
                infos.Add(ai_DeleteObjects);

                ActionInfo ai_AppendReferences = new ActionInfo(Actions.AppendReferences,
                Resource.AppendReferences, Resource.AppendReferences,
                Resources.ImageChooseNewPhoto, 2,
                ToolStripItemDisplayStyle.Image, true, StandardMenuNames.MenuItemFile,
                null, true, Shortcut.None, 1);
                infos.Add(ai_AppendReferences);

                // Create is shown with both image and text and is bound to Ctrl+N.
                ActionInfo ai_CreateObject = new ActionInfo(Actions.CreateObject,
                Resource.CreateObject, Resource.CreateObject,
                Resources.ImageCreateNew, 2,
                ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile,
                null, true, Shortcut.CtrlN, 1);
                infos.Add(ai_CreateObject);

                // The image comes from Resource rather than Resources; both resource classes
                // supply images in this list.
                ActionInfo ai_ChooseObjects = new ActionInfo(Actions.ChooseSelectedObjects, Resource.ChooseObjects, Resource.ChooseObjects,
                Resource.ImageChooseSelected, 0, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile,
                null, true, Shortcut.None, 0);
                infos.Add(ai_ChooseObjects);

                // ManageVirtuality passes ToolbarNumberType.None cast to int in both integer
                // positions and is placed under the View menu with Ctrl+Shift+V.
                ActionInfo ai_ManageVirtuality = new ActionInfo(Actions.ManageVirtuality, Resource.ManageVirtuality,
                Resource.ManageVirtualityDescription, Resources.Filter_Small_16x16, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.Image,
                true, StandardMenuNames.MenuItemView, null, true, Shortcut.CtrlShiftV, (int)ToolbarNumberType.None);
                infos.Add(ai_ManageVirtuality);

                ActionInfo ai_Search = new ActionInfo(Actions.Search, Resource.Search, Resource.SearchDesc,
                Resource.ImageSearch, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.ImageAndText,
                true, StandardMenuNames.MenuItemEdit,
                null, true, Shortcut.CtrlF, 1);
                infos.Add(ai_Search);

                // This entry and the next four view-management entries pass false, null, null,
                // false where other entries give true, a menu name and true, so none of them names
                // a menu; none has a shortcut.
                ActionInfo ai_ActionSetupCurrentViewName = new ActionInfo(Actions.ActionSetupCurrentViewName, Resource.SetupCurrentViewText, Resource.SetupCurrentViewText,
                    Resource.ImageSetupCurrentView, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.ImageAndText, false,null,null,false, Shortcut.None, (int)ToolbarNumberType.None);
                infos.Add(ai_ActionSetupCurrentViewName);
        
                ActionInfo ai_ActionCreateNewViewName = new ActionInfo(Actions.ActionCreateNewViewName, Resource.CreateNewViewText, Resource.CreateNewViewText,
                    Resource.ImageCreateNewView, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.ImageAndText, false, null, null, false, Shortcut.None, (int)ToolbarNumberType.None);
                infos.Add(ai_ActionCreateNewViewName);

                // Deleting the active view uses an ImageDelete picture from Resource, while the
                // reference-delete entry above takes its ImageDelete from Resources.
                ActionInfo ai_ActionDeleteActiveViewName = new ActionInfo(Actions.ActionDeleteActiveViewName, Resource.DeleteActiveViewText, Resource.DeleteActiveViewText,
                    Resource.ImageDelete, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.ImageAndText, false, null, null, false, Shortcut.None, (int)ToolbarNumberType.None);
                infos.Add(ai_ActionDeleteActiveViewName);

                ActionInfo ai_ActionDeleteUserViews = new ActionInfo(Actions.ActionDeleteUserViews, Resource.ResetSettingViews, Resource.ResetSettingViews,
                    Resource.ImageDeleteUserViews, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.ImageAndText, false, null, null, false, Shortcut.None, (int)ToolbarNumberType.None);
                infos.Add(ai_ActionDeleteUserViews);

                ActionInfo ai_ActionCreateNewGeneralViewName = new ActionInfo(Actions.ActionCreateNewGeneralViewName, Resource.CreateNewGeneralViewText, Resource.CreateNewGeneralViewText,
                    Resource.ImageCreateNewView, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.ImageAndText, false, null, null, false, Shortcut.None, (int)ToolbarNumberType.None);
                infos.Add(ai_ActionCreateNewGeneralViewName);

                // The print name is
                // ObjectContainerInplaceForm.ActionObjectContainerReportPrintName instead of a
                // member of Actions, so the form and this description share that constant; the
                // entry uses Ctrl+P.
                ActionInfo ai_ActionPrintReport = new ActionInfo(ObjectContainerInplaceForm.ActionObjectContainerReportPrintName, Resources.PrintReport, Resources.PrintReport, 
                    Resources.print, 4, ToolStripItemDisplayStyle.ImageAndText, 
                    true, StandardMenuNames.MenuItemFile, null, true, Shortcut.CtrlP, 7);
                infos.Add(ai_ActionPrintReport);

                // Moving documents to a folder is bound to F6 and shows only its image.
                ActionInfo ai_ActionMove = new ActionInfo(Actions.MoveToFolder,
                  Resource.MoveDocumentsToFolder, Resource.MoveDocumentsToFolder,
                  Resources.folder_into_16x16, (int)ToolbarNumberType.None,
                  ToolStripItemDisplayStyle.Image, false, StandardMenuNames.MenuItemFile,
                  null, true, Shortcut.F6, 4);
                infos.Add(ai_ActionMove);

                // The read and unread entries pass String.Empty as their third argument, where
                // entries such as Search give a separate description resource; they are bound to
                // Ctrl+Q and Ctrl+U.
                ActionInfo ai_SetRead = new ActionInfo(Actions.SetReadFlag,
                    Resource.MarkAsRead, String.Empty,
                    Resource.image_SetRead, (int)ToolbarNumberType.None,
                    ToolStripItemDisplayStyle.Image, false, StandardMenuNames.MenuItemEdit,
                    null, true, Shortcut.CtrlQ, 2);
                infos.Add(ai_SetRead);

                ActionInfo ai_SetUnread = new ActionInfo(Actions.SetUnreadFlag,
                    Resource.MarkAsUnread, String.Empty,
                    Resource.image_SetUnread, (int)ToolbarNumberType.None,
                    ToolStripItemDisplayStyle.Image, false, StandardMenuNames.MenuItemEdit,
                    null, true, Shortcut.CtrlU, 3);
                infos.Add(ai_SetUnread);

                ActionInfo ai_AutoLinks = new ActionInfo(Actions.AutoLinks,
                    Resource.AutoLinksButtonText,
                    Resource.AutoLinksButtonDescription,
                    Resource.ImageLink, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, (int)ToolbarNumberType.None);
                infos.Add(ai_AutoLinks);

                // The three preview-placement entries are added to the list here and are also
                // passed below as the child array of the preview button, so each appears twice:
                // once at the top level and once under that button.
                ActionInfo ai_Preview_Hide = new ActionInfo(Actions.HidePreview, Resource.HidePreviewText, String.Empty, Resource.ImageHidePreview, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.ImageAndText, false, null, null, true, Shortcut.None, (int)ToolbarNumberType.None);
                infos.Add(ai_Preview_Hide);

                ActionInfo ai_Preview_Right = new ActionInfo(Actions.ShowPreviewRight, Resource.ShowPreviewRightText, String.Empty, Resource.ImageShowPreviewRight, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.ImageAndText, false, null, null, true, Shortcut.None, (int)ToolbarNumberType.None);
                infos.Add(ai_Preview_Right);

                ActionInfo ai_Preview_Bottom = new ActionInfo(Actions.ShowPreviewBottom, Resource.ShowPreviewBottomText, String.Empty, Resource.ImageShowPreviewBottom, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.ImageAndText, false, null, null, true, Shortcut.None, (int)ToolbarNumberType.None);
                infos.Add(ai_Preview_Bottom);

                // The caption is made by inserting the hide-preview text into the
                // PreveiwButtonText format, and the image is the hide-preview image. The three
                // child entries must already exist when this line runs.
                ActionInfo ai_Preview = new ActionInfo(Actions.PreviewManageButton, String.Format(Resource.PreveiwButtonText, Resource.HidePreviewText), String.Empty, Resource.ImageHidePreview, (int)ToolbarNumberType.None, ToolStripItemDisplayStyle.ImageAndText, false, StandardMenuNames.MenuItemView, new ActionInfo[] { ai_Preview_Hide, ai_Preview_Right, ai_Preview_Bottom }, true, Shortcut.None, 2);
                infos.Add(ai_Preview);

                // The copy image is taken from the Resource class of the ObjectProperties
                // namespace, written with its full name; the entry uses Ctrl+C.
                ActionInfo ai_CopyObjects = new ActionInfo(Actions.CopyObjects, Resource.CopyObjects, Resource.CopyObjects, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.Resource.copy, 3,
                ToolStripItemDisplayStyle.Image, false, StandardMenuNames.MenuItemFile,
                null, true, Shortcut.CtrlC, 3);

                infos.Add(ai_CopyObjects);

                // ToArray copies the list, giving the base entries followed by the entries above
                // in the order they were added.
                return infos.ToArray();
            }
        }

    }
}
