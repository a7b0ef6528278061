/*
 * Builds the command list for the author/executor route form by taking the approval form's
 * commands and appending the route-specific ones. Each read of ActionInfos builds a fresh list, so
 * callers get a new array every time. The two automatic-report variants are created before their
 * parent because each is added to the list itself and also passed as a child of the
 * report-automatically command.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Approval;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.BaseAuthorExecutorForm {
    /// <summary>
    /// Класс описывает методы для реализации событий
    /// </summary>
    public static class BaseAuthorExecutorFormActions {
        /// <summary>
        /// Возвращает команды для представления заготовки документа для ответственного
        /// </summary>
        public static IActionInfo[] ActionInfos {
            // Nothing is cached: every get constructs new ActionInfo objects, so two reads never
            // share elements.
            get {
                var items = new List<IActionInfo>();
                // The inherited approval commands go first, so they come before all route commands
                // in the returned order.
                items.AddRange(ApprovalBaseFormActions.ActionInfos);
                // Closing the route by approval result uses the same resource string as both text
                // and description, and is placed under the File menu as an image-only command.
                var taskCommand = new ActionInfo(
                    BaseAuthorExecutorForm.ActionCloseRouteByResultApprovalName,
                    Resources.RouteCloseByResultApprovalDesciption,
                    Resources.RouteCloseByResultApprovalDesciption,
                    Resources.ImageStopRoute, -1,
                    ToolStripItemDisplayStyle.Image, true, StandardMenuNames.MenuItemFile,
                    null, false, Shortcut.None, -1);
                items.Add(taskCommand);
                // Unlike the close command, waiting for the executor report has separate name and
                // description strings.
                var taskCommand1 = new ActionInfo(
                    BaseAuthorExecutorForm.ActionWaitingForExecutorReport,
                    Resources.WaitingForExecutorReportName,
                    Resources.WaitingForExecutorReportDescription, Resources.ImagenavRightRed, -1,
                    ToolStripItemDisplayStyle.Image, true, StandardMenuNames.MenuItemFile, null,
                    false, Shortcut.None, -1);
                items.Add(taskCommand1);
                //Автоматический отчет об исполнении задачи
                var reportAutomaticallyPositive = new ActionInfo(BaseAuthorExecutorForm.
                                                                     ActionReportAutomaticallyPositive,
                                                                 Resources.
                                                                     ReportAutomaticallyResultPositiveText,
                                                                 Resources.
                                                                     ReportAutomaticallyResultPositiveText,
                                                                 null, 0,
                                                                 ToolStripItemDisplayStyle.Text,
                                                                 false);

                // The negative variant mirrors the positive one, differing only in its resource
                // text and in passing 1 where the positive passes 0; both use the short
                // constructor and text display instead of an image.
                var reportAutomaticallyNegative = new ActionInfo(BaseAuthorExecutorForm.
                                                                     ActionReportAutomaticallyNegative,
                                                                 Resources.
                                                                     ReportAutomaticallyResultNegativeText,
                                                                 Resources.
                                                                     ReportAutomaticallyResultNegativeText,
                                                                 null, 1,
                                                                 ToolStripItemDisplayStyle.Text, false);
                // Both variants are added at top level here and are also nested under the parent
                // below, so each appears twice: once in the flat list and once as a child.
                items.Add(reportAutomaticallyPositive);
                items.Add(reportAutomaticallyNegative);
                // The children array holds the same two variant instances that were just added to
                // the flat list.
                items.Add(
                    new ActionInfo(BaseAuthorExecutorForm.ActionReportAutomatically,
                                   Resources.DoNotReportAutomaticallyText,
                                   Resources.DoNotReportAutomaticallyText,
                                   Resources.ImageReportAutomaticallyNot, -1, ToolStripItemDisplayStyle.Image, true,
                                   StandardMenuNames.MenuItemFile,
                                   new IActionInfo[] {reportAutomaticallyPositive, reportAutomaticallyNegative},
                                   false, Shortcut.None, -1));
                // Task transfer is appended last, again as an image-only command under the File
                // menu.
                items.Add(new ActionInfo(BaseAuthorExecutorForm.ActionTransferTask,
                                         Resources.DoNotTransferTaskActionText,
                                         Resources.DoNotTransferTaskActionText, Resources.ImageUsersInto,
                                         -1, ToolStripItemDisplayStyle.Image, true, StandardMenuNames.MenuItemFile,
                                         null, false, Shortcut.None, -1));
                // ToArray copies the list, so changing the returned array does not affect later
                // reads.
                return items.ToArray();
            }
        }
    }
}
