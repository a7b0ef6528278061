/*
 * Describes the mail user category by its unique name and identifier, and one attribute given by a
 * string name, a property tag and its own object identifier.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Messaging
{
	public class EDMSMailUser
	{
		public class Category
		{
			public const string UniqueName = "JalmeZo.EDMS.Messaging.Mail user";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000404C5DAB5D6EB4F309DC1BAA63922BC04");
		}
		public class Attributes
		{
			/// <summary>
			/// Groups the name, tag and object identifier of one attribute; keep the three in step
			/// if any of them is changed.
			/// </summary>
			public class EDMS_FIELD_KORRESPONDENT
			{
				public const string UniqueName = "EDMS_FIELD_KORRESPONDENT";
				/// <summary>
				/// 
				/// Default name EDMS_FIELD_KORRESPONDENT
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x50D50F00);

				/// <summary>
				/// 
				/// Default name EDMS_FIELD_KORRESPONDENT
				/// </summary>
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F67D5F938C7943539238D6BC363F7F70");
			}
		}
	}
}
