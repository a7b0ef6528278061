using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema
{
	/// <summary>
	/// The dictionary under the system dictionaries that holds the asynchronous triggers. The
	/// category name is the one the clients protect from removal; no part held the OIDs, so they
	/// are this build's own.
	/// </summary>
	public class TriggersDictionary
	{
		public class Category
		{
			public const string UniqueName = "JalmeZo.System.AsyncTriggers.Triggers dictionary";

			public readonly static DS.OID OID = OIDHelper.FromString("00000004CAB26205275DA3A3DEFE602B18D95A29");
		}

		public class Dictionary
		{
			public readonly static DS.OID OID = OIDHelper.FromString("000000008CB736B7E7E94372EE346E62C3239575");
		}
	}
}
