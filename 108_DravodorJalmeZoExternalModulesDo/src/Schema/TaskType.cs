/*
 * Holds the OID of the discussion notification task type, parsed once at type initialization.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema
{
	public static class TaskType
	{
		public static DS.OID TASK_TYPE_NOTIFICATION_DISCUSSION = OID.FromString("000000000E2AFAB3FA0045A69DB6242A5EAC940E");
	}
}
