/*
 * Builds the toolbar and File menu actions for the approval window. The route point control
 * actions come first, followed by six approval actions in a fixed order. Every read of ActionInfos
 * creates a new list and new ActionInfo objects, so each caller gets its own array. All positions
 * are offsets from one base value, which keeps the approval actions grouped and ordered relative
 * to each other.
 */
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Класс для окна согласования. Содержит действия, касающиеся данного типа окна
    /// </summary>
    public static class ApprovalBaseFormActions
    {
        /// <summary>
        /// Свойство определяет  действия для окна поручения
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            get
            {
                // This is the base position for the group. The actions below sit at 4, 5, 7, 9, 12
                // and 15, so changing this value shifts them all while keeping the gaps between
                // them.
                const int GroupPosition = 4;

                List<IActionInfo> actionInfos = new List<IActionInfo>();

                // The inherited route point actions are added first, so the approval actions
                // follow them in the returned array.
                actionInfos.AddRange(RoutePointControlActions.ActionInfos);

                // Agree and not-agree take the first two positions, 4 and 5. They use the shared
                // Routes.ActionNames constants and Routes resources, so they match any code keyed
                // on those constants.
                ActionInfo actionInfoAgree = new ActionInfo(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionAgree,
                                                            Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.ActionAgree_Text,
                                                            Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.ActionAgree_Description,
                                                            Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.image_Document_Agree,
                                                            GroupPosition,
                                                            System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                                                            true,
                                                            StandardMenuNames.MenuItemFile,
                                                            null, false, System.Windows.Forms.Shortcut.None, -1);
                actionInfos.Add(actionInfoAgree);

                ActionInfo actionInfoNoAgree = new ActionInfo(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNoAgree,
                                                              Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.ActionNotAgree_Text,
                                                              Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.ActionNotAgree_Description,
                                                              Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.image_Document_NotAgree,
                                                              GroupPosition + 1,
                                                              System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                                                              true,
                                                              StandardMenuNames.MenuItemFile,
                                                              null, false, System.Windows.Forms.Shortcut.None, -1);
                actionInfos.Add(actionInfoNoAgree);

                // The assistant-completion action is identified by this literal string rather than
                // an ActionNames constant, so anything that reacts to it must use exactly the same
                // text. It sits at position 7.
                ActionInfo ActionInfoAssist = new ActionInfo("ActionActionAssistComplete",
                                                              Resources.AssistCompleteActionText,
                                                              Resources.AssistCompleteActionDescription,
                                                              EDMS.Plugins.Resource.ImageAssistCompleted,
                                                              GroupPosition + 3,
                                                              System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                                                              true,
                                                              StandardMenuNames.MenuItemFile,
                                                              null, false, System.Windows.Forms.Shortcut.None, -1);
                actionInfos.Add(ActionInfoAssist);

                // The to-execution action passes the same resource text as both caption and
                // description, and sits at position 9.
                ActionInfo ActionInfoExecution = new ActionInfo(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionToExecution,
                                             Resources.ActionToExecutionText,
                                             Resources.ActionToExecutionText,
                                             Resources.document_ToExecution_16x16,
                                             GroupPosition + 5,
                                             System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                                             true,
                                             StandardMenuNames.MenuItemFile,
                                             null, false, System.Windows.Forms.Shortcut.None, -1);
                actionInfos.Add(ActionInfoExecution);

                // The point-closed notification, at position 12, is shown as an image only, unlike
                // the four image-and-text actions before it. It also repeats its text as the
                // description.
                ActionInfo NotificationClosed = new ActionInfo(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed,
                                                             Resources.ActionNotifyPointClosedText,
                                                             Resources.ActionNotifyPointClosedText,
                                                             Resources.ImageNotify,
                                                             GroupPosition + 8,
                                                             System.Windows.Forms.ToolStripItemDisplayStyle.Image,
                                                             true,
                                                             StandardMenuNames.MenuItemFile,
                                                             null, false, System.Windows.Forms.Shortcut.None, -1);
                actionInfos.Add(NotificationClosed);

                // Copying attachments comes last, at position 15, and is also shown as an image
                // only.
                ActionInfo actionCopyAttachmentsInRoutePoint = new ActionInfo(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionCopyAttachmentsInRoutePoint,
                                                                              Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.ActionCopyAttachmentsInRoutePointText,
                                                                              Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.ActionCopyAttachmentsInRoutePointDescription,
                                                                              Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.image_Copy,
                                                                              GroupPosition + 11,
                                                                              System.Windows.Forms.ToolStripItemDisplayStyle.Image,
                                                                              true,
                                                                              StandardMenuNames.MenuItemFile,
                                                                              null, false, System.Windows.Forms.Shortcut.None, -1);
                actionInfos.Add(actionCopyAttachmentsInRoutePoint);

                return actionInfos.ToArray();
            }
        }
    }
}
