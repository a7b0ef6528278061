// No part defined it; written from its caller, Tasks/TaskManager.cs, which runs it for the scheduled task
// "Changing the fill colour of tasks" (166 Schema.Objects.ColorHighlightingOfTasksTaskID) with the settings loader,
// the colour setter and the palette, and from the module's resources that log its steps (ProcessingTasksColoring,
// TaskColoring*LogMsg, ProcessingTasksColoringDone).
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources;

using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring
{
    /// <summary>
    /// Brings the highlights of all running tasks up to date with their terms and the settings: a term that has passed,
    /// falls today or approaches sets its colour, and a highlight of this palette that no longer applies is taken away
    /// (all of them when highlighting is switched off). Colours of other indexes, set by hand, stay.
    /// </summary>
    internal class ColorHighlightingOfTasks
    {
        private ISession _Session;
        private ISettingsLoader _SettingsLoader;
        private IColorSetter _ColorSetter;
        private ITaskColors _TaskColors;

        public ColorHighlightingOfTasks(ISession session, ISettingsLoader settingsLoader, IColorSetter colorSetter, ITaskColors taskColors)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _SettingsLoader = settingsLoader ?? throw new ArgumentNullException("settingsLoader");
            _ColorSetter = colorSetter ?? throw new ArgumentNullException("colorSetter");
            _TaskColors = taskColors ?? throw new ArgumentNullException("taskColors");
        }

        public void Execute()
        {
            TraceSources.Main.Instance.TraceInformation(Resources.ProcessingTasksColoring);
            var settings = _SettingsLoader.Load();
            var obj = _Session.ObjectDataManager;

            // Running tasks that have a term or a highlight.
            var restriction = new TableRestrictionHelper(DS.resAND.ConstVal,
                new PropertyRestrictionHelper(RoutePoint.Attributes.Active.Tag, true, DS.relopEQ.ConstVal),
                new TableRestrictionHelper(DS.resNOT.ConstVal, new ExistRestrictionHelper(RoutePoint.Attributes.FinishDate.Tag)),
                new TableRestrictionHelper(DS.resOR.ConstVal,
                    new ExistRestrictionHelper(RoutePoint.Attributes.EstimatedFinishDate.Tag),
                    new ExistRestrictionHelper(ObjectPropertyTags.BackColorStyle)));
            OID[] tasks = obj.GetObjectsInContainers(null, restriction.GetTableRestriction(), new SortOrderSet());
            if (tasks == null || tasks.Length == 0)
            {
                TraceSources.Main.Instance.TraceInformation(Resources.ProcessingTasksColoringDone);
                return;
            }

            var props = obj.GetProperties(tasks, RoutePoint.Attributes.EstimatedFinishDate.Tag, ObjectPropertyTags.BackColorStyle);
            var changes = GetChanges(tasks, props, DateTime.Now, settings, _TaskColors);

            foreach (var change in changes)
            {
                _ColorSetter.SetColorMarkToTasks(change.Value.ToArray(), change.Key.Color);
                TraceSources.Main.Instance.TraceInformation("{0}: {1}", change.Key.LogMessage, change.Value.Count);
            }
            TraceSources.Main.Instance.TraceInformation(Resources.ProcessingTasksColoringDone);
        }

        /// <summary>
        /// The tasks whose highlight must change, by new colour and the step that logs it; props hold each task's term
        /// and current highlight, in that order.
        /// </summary>
        internal static Dictionary<(short Color, string LogMessage), List<OID>> GetChanges(OID[] tasks, ObjectProperty[][] props,
            DateTime now, Settings settings, ITaskColors colors)
        {
            var ours = new[] { colors.Overdue, colors.ForToday, colors.Approaching };
            var changes = new Dictionary<(short Color, string LogMessage), List<OID>>();
            for (int i = 0; i < tasks.Length; i++)
            {
                var taskProps = props == null ? null : props[i];
                var deadline = ColorTaskOnStart.Deadline(taskProps, 0);
                short current = 0;
                if (taskProps != null && taskProps.Length > 1 && taskProps[1].PropertyTag.IsEquals(ObjectPropertyTags.BackColorStyle))
                    current = taskProps[1].Value.GetiVal();

                var color = ColorTaskOnStart.GetColor(deadline, now, settings, colors);
                if (color == current || (color == 0 && !ours.Contains(current)))
                    continue;

                string logMessage;
                if (color == colors.Overdue)
                    logMessage = Resources.TaskColoringOverdueLogMsg;
                else if (color == colors.ForToday)
                    logMessage = Resources.TaskColoringForTodayLogMsg;
                else if (color == colors.Approaching)
                    logMessage = Resources.TaskColoringDueDateApproachingLogMsg;
                else if (!settings.ColorHighlightingOfTasks)
                    logMessage = Resources.TaskColoringRemoveAllLogMsg;
                else if (deadline != null)
                    logMessage = Resources.TaskColoringRemoveFarFromDueDateLogMsg;
                else
                    logMessage = Resources.TaskColoringRemoveNotDeadlinedAndNotTodayLogMsg;

                var key = (color, logMessage);
                if (!changes.TryGetValue(key, out var list))
                    changes[key] = list = new List<OID>();
                list.Add(tasks[i]);
            }
            return changes;
        }
    }
}
