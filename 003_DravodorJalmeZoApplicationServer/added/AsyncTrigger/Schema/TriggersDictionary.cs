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

			public readonly static DS.OID OID = OIDHelper.FromString("00000004E5822E3A78D74442BC3F18B87EBF79FB");
		}

		public class Dictionary
		{
			public readonly static DS.OID OID = OIDHelper.FromString("00000000C7D68DB88BEA42279B29C1A768752038");
		}
	}
}
