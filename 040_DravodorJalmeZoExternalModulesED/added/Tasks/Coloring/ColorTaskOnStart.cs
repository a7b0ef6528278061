// No part defined it; written from its callers: Configuration/Configuration.cs builds it on the module's session,
// the cached settings loader, the colour setter and the palette, and Routes/AllPoints/Processor.cs calls
// SetColorHighlightingForPoints with the base points that have just started. Its rule (GetColor) is shared with
// the scheduled job ColorHighlightingOfTasks, whose log messages (resources TaskColoring*LogMsg) name the cases.
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring
{
    /// <summary>
    /// Highlights route points by their term as soon as they start.
    /// </summary>
    internal class ColorTaskOnStart : IColorTaskOnStart
    {
        private ISession _Session;
        private ISettingsLoader _SettingsLoader;
        private IColorSetter _ColorSetter;
        private ITaskColors _TaskColors;

        public ColorTaskOnStart(ISession session, ISettingsLoader settingsLoader, IColorSetter colorSetter, ITaskColors taskColors)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _SettingsLoader = settingsLoader ?? throw new ArgumentNullException("settingsLoader");
            _ColorSetter = colorSetter ?? throw new ArgumentNullException("colorSetter");
            _TaskColors = taskColors ?? throw new ArgumentNullException("taskColors");
        }

        public void SetColorHighlightingForPoints(params OID[] pointsOIDs)
        {
            if (pointsOIDs == null || pointsOIDs.Length == 0)
                return;
            var settings = _SettingsLoader.Load();
            if (!settings.ColorHighlightingOfTasks)
                return;

            var props = _Session.ObjectDataManager.GetProperties(pointsOIDs, RoutePoint.Attributes.EstimatedFinishDate.Tag);
            if (props == null)
                return;

            var now = DateTime.Now;
            var byColor = new Dictionary<short, List<OID>>();
            for (int i = 0; i < pointsOIDs.Length; i++)
            {
                var color = GetColor(Deadline(props[i], 0), now, settings, _TaskColors);
                if (color == 0)
                    continue;
                if (!byColor.TryGetValue(color, out var points))
                    byColor[color] = points = new List<OID>();
                points.Add(pointsOIDs[i]);
            }

            foreach (var pair in byColor)
                _ColorSetter.SetColorMarkToTasks(pair.Value.ToArray(), pair.Key);
        }

        /// <summary>
        /// The local term stored at the index of a task's properties, or null when the task has none.
        /// </summary>
        internal static DateTime? Deadline(ObjectProperty[] props, int index)
        {
            if (props == null || props.Length <= index || !props[index].PropertyTag.IsEquals(RoutePoint.Attributes.EstimatedFinishDate.Tag))
                return null;
            return DateTime.FromFileTime(props[index].Value.GettVal()).ToLocalTime();
        }

        /// <summary>
        /// The highlight of a task with the given term, 0 for none: overdue once its term has passed, for today when it
        /// falls later today, approaching (if that is switched on) when it falls within the number of days after today.
        /// </summary>
        internal static short GetColor(DateTime? deadline, DateTime now, Settings settings, ITaskColors colors)
        {
            if (!settings.ColorHighlightingOfTasks || deadline == null)
                return 0;
            if (deadline.Value < now)
                return colors.Overdue;
            if (deadline.Value.Date == now.Date)
                return colors.ForToday;
            if (settings.ColorHighlightDueDateApproaching && deadline.Value.Date <= now.Date.AddDays(settings.DueDateApproachNumberOfDays))
                return colors.Approaching;
            return 0;
        }
    }
}
