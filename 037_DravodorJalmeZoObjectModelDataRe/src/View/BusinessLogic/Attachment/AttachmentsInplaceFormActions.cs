/*
 * Supplies the full list of toolbar and menu action descriptions for the in-place attachments
 * form. Each read of ActionInfos starts with the actions from BasePropertiesControlActions and
 * then appends eleven attachment actions: append and delete references, open, print, save as,
 * rename, create new, copy, paste, show hidden attachments and set main. Nothing is cached, so
 * every access builds new ActionInfo objects and returns a new array. Every appended entry is
 * filed under the File menu name except show hidden attachments, which is filed under View.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment {
    public static class AttachmentsInplaceFormActions   {
        public static IActionInfo[] ActionInfos {
            get
            {
                // A list is used because the number of inherited base actions is not fixed here;
                // it is turned into an array only at the end.
                System.Collections.Generic.List<IActionInfo> actions =
                    new System.Collections.Generic.List<IActionInfo>( );
                // The base-control actions are added first, so in the returned array they come
                // before every attachment entry; moving this call changes that order.
                actions.AddRange( BasePropertiesControlActions.ActionInfos );

                // Append references shows only its image and passes the same resource string as
                // both its name and its description.
                ActionInfo appAttach = new ActionInfo( Actions.AppendAttach, Resources.AppendReferences, Resources.AppendReferences,
                                                       Resources.ImageAttach, -1,
                                                       ToolStripItemDisplayStyle.Image, true,
                                                       Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                                                       null, true, Shortcut.None, 1 );
                actions.Add( appAttach );

                // Unlike the entry above, the delete image comes from the ObjectModel Properties
                // resources rather than the local Resources class, so both resource sets have to
                // be reachable from this assembly.
                ActionInfo deleteAppAttach = new ActionInfo( Actions.DeleteAttach, Resources.DeleteObjectsReferences,
                                                             Resources.DeleteObjectsReferencesDes,
                                                             Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageDelete,
                                                             -1,
                                                             ToolStripItemDisplayStyle.Image, true,
                                                             Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                                                             null, true, Shortcut.None, 2 );
                actions.Add( deleteAppAttach );

                // Open also takes its image from the shared ObjectModel resources and shows both
                // image and text; its label resource is reused as its description.
                ActionInfo openAttachments = new ActionInfo( Actions.OpenObjects, Resources.Open, Resources.Open,
                                                             Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageFileOpen,
                                                             -1,
                                                             ToolStripItemDisplayStyle.ImageAndText, false,
                                                             Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                                                             null, false, Shortcut.None, 0 );
                actions.Add( openAttachments );

                // Print, save as and rename each have a separate description resource and show
                // both image and text.
                ActionInfo printAction = new ActionInfo( Actions.PrintFile, Resources.ActionPrint, Resources.ActionPrintDesc,
                                                         Resources.Image_PrintDocument, -1,
                                                         ToolStripItemDisplayStyle.ImageAndText, false,
                                                         Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                                                         null, true, Shortcut.None, 3 );
                actions.Add( printAction );

                ActionInfo saveAsAction = new ActionInfo( Actions.SaveAs, Resources.ActionSaveAs, Resources.ActionSaveAsDesc,
                                                          Resources.ImageSaveAs, -1,
                                                          ToolStripItemDisplayStyle.ImageAndText, true,
                                                          Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                                                          null, true, Shortcut.None, 4 );
                actions.Add( saveAsAction );

                ActionInfo renameAction = new ActionInfo( Actions.Rename, Resources.ActionRename, Resources.ActionRenameDesc,
                                                          Resources.ImageRename, -1,
                                                          ToolStripItemDisplayStyle.ImageAndText, true,
                                                          Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                                                          null, true, Shortcut.None, 5 );
                actions.Add( renameAction );

                // Create new is the only appended entry that passes 6 rather than -1 in the fifth
                // argument; like copy and paste below, it passes -1 as its last argument.
                ActionInfo newAction = new ActionInfo( Actions.CreateNew, Resources.ActionCreateNew,
                                                       Resources.ActionCreateNewDesc, Resources.ImageCreateNew,
                                                       6,
                                                       ToolStripItemDisplayStyle.Image, true,
                                                       Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                                                       null, false, Shortcut.None, -1 );
                actions.Add( newAction );

                // Copy and paste reuse their label resource as their description and pass the same
                // flags, differing only in action id, text and image.
                ActionInfo copyAction = new ActionInfo( Actions.Copy, Resources.ActionCopy, Resources.ActionCopy,
                                                        Resources.ImageCopy, -1,
                                                        ToolStripItemDisplayStyle.ImageAndText, false,
                                                        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                                                        null, false, Shortcut.None, -1 );
                actions.Add( copyAction );

                ActionInfo pasteAction = new ActionInfo( Actions.Paste, Resources.ActionPaste, Resources.ActionPaste,
                                                         Resources.ImagePaste, -1,
                                                         ToolStripItemDisplayStyle.ImageAndText, false,
                                                         Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                                                         null, false, Shortcut.None, -1 );
                actions.Add( pasteAction );

                // Show hidden attachments is the only appended action filed under the View menu
                // name rather than File.
                ActionInfo showHiddenRef = new ActionInfo( Actions.ShowHiddenAttachments, Resources.ActionShowHiddenAttachments,
                                                           Resources.ActionShowHiddenAttachments,
                                                           Resources.Image_MailPreview, -1,
                                                           ToolStripItemDisplayStyle.ImageAndText, false,
                                                           Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemView,
                                                           null, false, Shortcut.None, 2 );

                actions.Add( showHiddenRef );

                // Set main is identified by a literal string instead of a member of Actions, so
                // any code that looks the action up by id has to use exactly this text; it passes
                // 7 in both its fifth and its last argument.
                ActionInfo setMain = new ActionInfo( "AttachmentsActionController_SetMain", Resources.ActionSetMain,
                                                     Resources.ActionSetMainDescr,
                                                     Resources.Image_SetMainAttach, 7,
                                                     ToolStripItemDisplayStyle.ImageAndText, false,
                                                     Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                                                     null, false, Shortcut.None, 7 );

                actions.Add( setMain );

                // ToArray copies the list, so each call gives an array of its own that a caller
                // can change without affecting later callers.
                return actions.ToArray( );
            }
        }
    }
}
