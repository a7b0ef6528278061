/*
 * Fixed unique names and OIDs of two delegation categories; each OID is parsed once per class from
 * a hex string.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema
{
    public static class Categories
    {
        public static class PlanOfDistributionDelegation
        {
            public const string UniqueName = "JalmeZo.System.Access control.Plan of distribution delegation";
            /// <summary>
            /// Converters.OID is written in full because, inside this class, the bare name OID
            /// means the field being declared.
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("000000047AC4AA1662984670B52C05CF4491D894");
        }

		public static class TaskDistributionDelegation
		{
			public const string UniqueName = "JalmeZo.System.Task.Distribution delegation";
			public static readonly DS.OID OID = Converters.OID.FromString("0000000453E41134A570461FA9057E4667C1939E");
		}
    }
}
