
/*
 * Identifies the email amount quota category and two attributes named for the inbox and sent email
 * maximum amounts. Each attribute pairs a const display name with a numeric tag, and the category
 * OID field is called ID.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas
{
	public static class EmailAmountQuota
	{
		public static class Category
		{
			public const string Name = "JalmeZo.Messaging.Quotas.Email amount";
			public static readonly DS.OID ID = Converters.OID.FromString("00000004361D95C6628E46ABB40991EEDBD5704F");
		}
		
		public static class Attributes
		{
			public static class InboxMaximumAmount
			{
				public const string Name = "Inbox emails maximum amount";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(1170341891);
			}

			public static class SentMaximumAmount
			{
				public const string Name = "Sent emails maximum amount";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(1170407427);
			}
		}
	}
}
