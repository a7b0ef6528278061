/*
 * Groups a license key string with the category for route points that store acting-user
 * information and the tag of its acting-executor attribute.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
	public static class PointWithActingInformation
	{
	    /// <summary>
	    /// As a const, the key text is compiled into each caller, so a changed key takes effect
	    /// only after those callers are rebuilt.
	    /// </summary>
	    public const string LICENSE_KEY_ACTING_USERS_IN_WORKFLOW_POINTS = "EDMS_Workflows_StoreActingUsersInWorkflowPoints";
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Routes.Point with acting user information";
			public static readonly DS.OID ID = Converters.OID.FromString("0000000478BD141287DA4E72B2CBF82F78CDCD1E");
		}

        public static class Attributes
        {
            public static class ActingExecutor
            {
                public const string Name = "Acting executor";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x4F8A0F00);
            }
        }
    }
}
