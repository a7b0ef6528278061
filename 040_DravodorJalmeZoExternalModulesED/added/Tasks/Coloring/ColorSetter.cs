// No part defined it; written from its callers: Configuration/Configuration.cs and Tasks/TaskManager.cs build it
// on the module's session for ColorTaskOnStart and ColorHighlightingOfTasks (IColorSetter.SetColorMarkToTasks).
// The mark is the object property the client draws as the row colour (003 ObjectDataManagment.Schema.PropertyTags
// .BackColorStyle, read by 037 ObjectContainerControl); index 0 takes the mark away.
using System;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring
{
    /// <summary>
    /// Writes the colour mark of tasks.
    /// </summary>
    internal class ColorSetter : IColorSetter
    {
        private ISession _Session;

        public ColorSetter(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException("session");
        }

        public void SetColorMarkToTasks(OID[] taskIDs, short colorIndex)
        {
            if (taskIDs == null || taskIDs.Length == 0)
                return;

            // A session of its own, so that tasks open by their users are marked through their locks.
            using (var session = _Session.Clone())
            {
                var obj = session.ObjectDataManager;
                using (obj.BeginIgnoreObjectLocks())
                {
                    if (colorIndex == 0)
                        obj.DeleteProperties(taskIDs, taskIDs.Select(id => new[] { ObjectPropertyTags.BackColorStyle }).ToArray());
                    else
                        obj.SetProperties(taskIDs, ObjectPropertyBuilder.Create(colorIndex, ObjectPropertyTags.BackColorStyle));
                }
            }
        }
    }
}
