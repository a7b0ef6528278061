/*
 * Names the approval category that lets other employees be added, with its OID and three attribute
 * tags, each converted by Converters when its nested class is first used.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
    public static class ApprovalWithAddOthers
    {
		public static class Category
		{
			/// <summary>
			/// Name is a const, so its text is copied into every calling assembly at compile time,
			/// and changing it takes effect only after those callers are rebuilt.
			/// </summary>
			public const string Name = "JalmeZo.EDMS.Approval.Approval with adding other employees";
			public static DS.OID ID = Converters.OID.FromString("0000000426B2FECE05B249B99E6709CAEFA5F88D");

		}

		public static class Attributes
		{
			public static class AdditionalApproversContent
			{
				public const string Name = "Additional approvers content";
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x1E22001E);
			}

			public static class AdditionalApprovers
			{
				public const string Name = "Additional approvers";
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x10101F00);
			}

            public static class DoNotCreateNewStageIfNextStageExists
            {
                public const string Name = "Do not create new stage if next stage exists";
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x1E45000B);
            }
		}
	}
}
