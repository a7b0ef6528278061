/*
 * Describes a commands extension that adds a send menu to documents in two categories. Create
 * hands out a new SendForRouteExtension, and every action name used here comes from that type's
 * static members. ActionInfos builds eight send actions: execution with and without auto-closing,
 * examination, approval, signing, resolution, registration and sending on a route. It then builds
 * one parent send action in the File menu that lists those eight as children, and all nine come
 * back in one flat array.
 */
using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.EDMS.Plugins.Documents;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.RouteSendExtension
{
    public class SendForRouteExtensionInfo : ICommandsExtensionInfo
    {
        /// <summary>
        /// Builds a new extension on each call, so no instance is shared between callers.
        /// </summary>
        public ICommandsExtension Create()
        { return new SendForRouteExtension(); }

        #region ICommandsExtensionInfo Members


        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return SendForRouteExtension.UniqueName; }
        }
        
        public string Name
        {
            get { return Resource.SendRouteText; }
        }

        public string Description
        {
            // Description comes from a different resource than Name, which reuses the parent
            // action's caption.
            get { return Resource.SendForExecutionExtensionName; }
        }

        public string[] CategoryNames
        {
            // Built anew on each read; the second category is written inline rather than as a
            // constant.
            get { return new string[] { CATEGORY_DOCUMENT_CAN_BE_SEND,
                                        "JalmeZo.Business logic.Routes.Document"}; }
        }

        /// <summary>
        /// Public constant that CategoryNames returns as its first entry.
        /// </summary>
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND = "JalmeZo.Business logic.Document which can be send";

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category, so no attribute names are declared.
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Builds a new list on every read, so each caller gets fresh ActionInfo objects. The
        /// children must be created before the parent, because the parent's constructor takes them
        /// as an array.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                // Every child passes -1 in the fifth and last arguments and false in the seventh,
                // with no menu name and no children. The parent below passes 0, true, the File
                // menu and this set instead.
                ActionInfo sendForExecutionWithAutoCloseTask = new ActionInfo(
                   SendForRouteExtension.ActionSendDocumentForExecutionAutoCloseName,
                       Resource.SendForExecutionAutoClose,
                       Resource.SendForExecutionAutoCloseHint,
                       Documents.Resources.image_SendWithTask,
                       -1,
                       System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                       false,
                       null,
                       null,
                       false,
                       System.Windows.Forms.Shortcut.None,
                       -1);
                actionInfos.Add(sendForExecutionWithAutoCloseTask);

                // Examination reuses the task-sending image of the execution actions.
                ActionInfo sendForExamination = new ActionInfo(
                       SendForRouteExtension.ActionSendDocumentForExaminationName,
                       Resource.SendForExamination,
                       Resource.SendForExaminationHint,
                       Documents.Resources.image_SendWithTask,
                       -1,
                       System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                       false,
                       null,
                       null,
                       false,
                       System.Windows.Forms.Shortcut.None,
                       -1);
                actionInfos.Add(sendForExamination);

                // Differs from the auto-closing execution action only in its name and texts; both
                // use the same image.
                ActionInfo sendForExecutionWithoutAutoCloseTask = new ActionInfo(
                   SendForRouteExtension.ActionSendDocumentForExecutionName,
                       Resource.SendForExecution,
                       Resource.SendForExecutionHint,
                       Documents.Resources.image_SendWithTask,
                       -1,
                       System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                       false,
                       null,
                       null,
                       false,
                       System.Windows.Forms.Shortcut.None,
                       -1);
                actionInfos.Add(sendForExecutionWithoutAutoCloseTask);

                // Approval, signing and registration each take their own image from
                // Documents.Resources, unlike the three task-sending actions above.
                ActionInfo sendForApprovalTask = new ActionInfo(
                    SendForRouteExtension.ActionSendDocumentForApprovalName,
                    Resource.SendForApproval,
                    Resource.SendForApprovalHint,
                    Documents.Resources.image_SendDocumentOnApproval,
                    -1,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    null,
                    null,
                    false,
                    System.Windows.Forms.Shortcut.None,
                    -1);
                actionInfos.Add(sendForApprovalTask);

                ActionInfo sendForSignTask = new ActionInfo(
                    SendForRouteExtension.ActionSendDocumentForSignName,
                    Resource.SendForSign,
                    Resource.SendForSignHint,
                    Documents.Resources.image_SendDocumentOnSign,
                    -1,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    null,
                    null,
                    false,
                    System.Windows.Forms.Shortcut.None,
                    -1);
                actionInfos.Add(sendForSignTask);

                // Resolution and the on-route action take their images from this module's
                // Resource; the other children use Documents.Resources.
                ActionInfo sendForResolutionTask = new ActionInfo(
                    SendForRouteExtension.ActionSendDocumentForResolutionName,
                    Resource.SendForResolution,
                    Resource.SendForResolutionHint,
                    Resource.image_SendRouteResolution,
                    -1,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    null,
                    null,
                    false,
                    System.Windows.Forms.Shortcut.None,
                    -1);
                actionInfos.Add(sendForResolutionTask);

                ActionInfo sendForRegestrationTask = new ActionInfo(
                    SendForRouteExtension.ActionSendDocumentForRegistrationName,
                    Resource.SendForRegistration,
                    Resource.SendForRegistrationHint,
                    Documents.Resources.image_SendDocumentOnRegistration,
                    -1,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    null,
                    null,
                    false,
                    System.Windows.Forms.Shortcut.None,
                    -1);
                actionInfos.Add(sendForRegestrationTask);

                // Passes the same text for both the caption and the hint.
                ActionInfo sendOnRoute = new ActionInfo(
                    SendForRouteExtension.ActionSendDocumentOnRouteName,
                    Resource.ActionSendDocumentOnRouteCaption,
                    Resource.ActionSendDocumentOnRouteCaption,
                    Resource.image_GoOnTemplateRoute,
                    -1,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    null,
                    null,
                    false,
                    System.Windows.Forms.Shortcut.None,
                    -1);

                actionInfos.Add(sendOnRoute);

                // Parent action placed in the File menu; its children array holds all eight
                // sub-actions in the order they were built above.
                ActionInfo sendABitch = new ActionInfo(
                    SendForRouteExtension.ActionNameSendDocumentName,
                    Resource.SendRouteText,
                    Resource.SendRouteText,
                    Documents.Resources.image_SendRoute,
                    0,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    new IActionInfo[] {
                        sendForExecutionWithAutoCloseTask,
                        sendForExamination,
                        sendForExecutionWithoutAutoCloseTask,
                        sendForApprovalTask,
                        sendForSignTask,
                        sendForResolutionTask,
                        sendForRegestrationTask,
                        sendOnRoute },
                    false,
                    System.Windows.Forms.Shortcut.None,
                    0);

                // Added last, so the returned array holds the eight children at indices 0 to 7 and
                // the parent at 8. Each child therefore appears both on its own and inside the
                // parent.
                actionInfos.Add(sendABitch);

                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
