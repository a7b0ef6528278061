/*
 * Describes the tasks-redirect category with its OID and two attribute tags: the user that tasks
 * are redirected to and the flag saying the redirect is active.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
    public static class TasksRedirect
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Routing documents.Tasks redirect";
            /// <summary>
            /// The fully qualified Converters path names the same class as the alias imported at
            /// the top.
            /// </summary>
            public static readonly DS.OID ID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000046FAF150C94684E2FB01A5A90B6A547A3");
        }

        public static class Attributes
        {
            public static class RedirectTasksToUser
            {
                public const string Name = "Redirect tasks to user";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x4D800F00);
            }
            public static class TasksRedirectActive
            {
                public const string Name = "Tasks redirect active";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x4D81000B);
            }
        }
    }
}
