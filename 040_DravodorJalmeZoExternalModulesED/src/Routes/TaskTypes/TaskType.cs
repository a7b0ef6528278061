/*
 * Loads task types from the children of the task types dictionary and returns them as a map keyed
 * by OID. For each child, it reads the display name and four boolean settings in a single call.
 * When the display name is missing, the name falls back to the OID's string form, and any missing
 * flag stays false.
 */
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using OdmPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskTypes
{
    /// <summary>
    /// Holds one task type's settings; its setters are limited to the class itself and its
    /// subclasses.
    /// </summary>
    public class TaskType
    {
        public OID ID { get; protected set; }
        public string Name { get; protected set; }
        public bool Notification { get; protected set; }
        public bool DontDeleteNotificationAfterRead { get; protected set; }
        public bool TaskNotStoppedByRegistrationInDepartment { get; protected set; }
        /// <summary>
        /// Filled from the CloseInFactOfReportExecutor property.
        /// </summary>
        public bool IsAutoClose { get; protected set; }

        /// <summary>
        /// Returns Name, which LoadTaskTypes fills with either the display name or the OID text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Loads task types from the task types dictionary
        /// </summary>
        /// <param name="session"></param>
        public static Dictionary<OID, TaskType> LoadTaskTypes(ISession session)
        {
            // The OID comparer makes keys compare by value; a child returned twice overwrites the
            // earlier entry.
            var ret = new Dictionary<OID, TaskType>(OIDConverter.EqualityComparer.Instance);
            var odm = session.ObjectDataManager;

            // Returns an empty dictionary when the dictionary folder has no children.
            var oids = odm.GetChildren(Dictionaries.TaskTypesDictionary, Folder.Attributes.Documents.Tag);
            if (oids != null && oids.Length != 0)
            {
                // The order of the tags fixes the indices 0 to 4 that are checked below.
                var properties = odm.GetProperties(oids,
                OdmPropertyTags.DisplayName,
                PropertyTags.TaskSubsystem_TaskType.Notification,
                PropertyTags.TaskSubsystem_TaskType.DontDeleteNotificationAfterRead,
                PropertyTags.TaskSubsystem_TaskType.TaskNotStoppedByRegistrationInDepartment,
                PropertyTags.TaskSubsystem_TaskType.CloseInFactOfReportExecutor
                );
                for (int i = 0; i < oids.Length; i++)
                {
                    var prop = properties[i];
                    // A child with no property row is skipped and does not appear in the result.
                    if (prop != null)
                    {
                        var taskType = new TaskType();
                        taskType.ID = oids[i];
                        if (prop[0].PropertyTag.IsEquals(OdmPropertyTags.DisplayName))
                            taskType.Name = prop[0].Value.GetstrVal();
                        else
                            taskType.Name = taskType.ID.ToStringRepresentation();
                        // Each flag is set only when its tag comes back; otherwise it keeps the
                        // default of false.
                        if (prop[1].PropertyTag.IsEquals(PropertyTags.TaskSubsystem_TaskType.Notification))
                            taskType.Notification = prop[1].Value.GetbVal();
                        if (prop[2].PropertyTag.IsEquals(PropertyTags.TaskSubsystem_TaskType.DontDeleteNotificationAfterRead))
                            taskType.DontDeleteNotificationAfterRead = prop[2].Value.GetbVal();
                        if (prop[3].PropertyTag.IsEquals(PropertyTags.TaskSubsystem_TaskType.TaskNotStoppedByRegistrationInDepartment))
                            taskType.TaskNotStoppedByRegistrationInDepartment = prop[3].Value.GetbVal();
                        if (prop[4].PropertyTag.IsEquals(PropertyTags.TaskSubsystem_TaskType.CloseInFactOfReportExecutor))
                            taskType.IsAutoClose = prop[4].Value.GetbVal();
                        ret[taskType.ID] = taskType;
                    }
                }
            }
            return ret;
        }
    }
}
