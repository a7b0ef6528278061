/*
 * Describes the route-point notification settings category with its readonly OID and the tags of
 * an enable flag and a feature-disable flag.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications 
{
	public static class RoutePointNotificationSettings
	{
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Routing documents.Route points notifications settings";
			public static readonly DS.OID ID = Converters.OID.FromString("000000046953AFDC9C144F3FBCD029C490BA8DB3");
		}

		public static class Attributes
		{
            public static class EnableNotificationsByRoutePoints
            {
                /// <summary>
                /// The name and the tag value 0x805A000B match the obsolete
                /// Library.Attributes.EnableNotificationsByRoutePoints, whose Obsolete text points
                /// to this schema, so reads through either class use the same tag.
                /// </summary>
                public const string Name = "Enable notifications by route points";
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x805A000B);
            }
            public static class DisableNotificationsByRoutePointsFeature
            {
                public const string Name = "Disable notifications by route points feature";
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x4725000B);
            }

        }
    }
}
