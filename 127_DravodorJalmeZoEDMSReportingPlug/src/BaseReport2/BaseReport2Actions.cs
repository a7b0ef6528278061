/*
 * Supplies the action list for BaseReport2 views. Every read of ActionInfos builds a new array:
 * the base properties-control actions, followed by the generate and save actions, both placed in
 * the File menu with image and text. Their unique names come from BaseReport2's constants, which
 * is how ActionPerform recognises them. Their captions and icons come from resources.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2
{
    public static class BaseReport2Actions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                System.Collections.Generic.List<IActionInfo> acts = new System.Collections.Generic.List<IActionInfo>();
                acts.AddRange((IActionInfo[])BasePropertiesControlActions.ActionInfos);

                // The generate and save entries differ only in name, caption, icon and the two
                // numeric arguments (20 and 21, 1 and 2); all other arguments are identical.
                var actReportGenerate = new ActionInfo(
                            BaseReport2.ActionGenerateReportName,
                            Resource.GenerateReport,
                            Resource.GenerateReport,
                            ReportOnControl.Resource.document_gear,
                            20,
                            ToolStripItemDisplayStyle.ImageAndText,
                            true,
                            StandardMenuNames.MenuItemFile,
                            null,
                            false,
                            Shortcut.None,
                            1);
                acts.Add(actReportGenerate);

                var actReportSave = new ActionInfo(
                            BaseReport2.ActionSaveReportName,
                            Resource.SaveReport,
                            Resource.SaveReport,
                            ReportOnControl.Resource.save_report,
                            21,
                            ToolStripItemDisplayStyle.ImageAndText,
                            true,
                            StandardMenuNames.MenuItemFile,
                            null,
                            false,
                            Shortcut.None,
                            2);
                acts.Add(actReportSave);

                return acts.ToArray();
            }
        }
    }
}
