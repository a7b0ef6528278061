/*
 * Declares fixed schema identifiers for the module's library: an object id, a category with a
 * unique name and id, and three attributes, each with a display name, an id and a property tag.
 * Ids and tags are parsed from hex strings when each nested class is first initialized.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;
#pragma warning disable 1591

namespace Dravodor.JalmeZo.ExternalModules.MobileID.Schema
{
	public class Library
	{
		public class Objects
		{
			public static OID LibraryOID = ApplicationServer.Converters.OID.FromString("00000000301B4858C1E4499C86CC904E13DF720F");
		}

		public class Category
		{
			public const string UniqueName = "JalmeZo.MobileID.Library";
			public static readonly OID OID = ApplicationServer.Converters.OID.FromString("0000000443E054879C3A43F8996D054032447477");
		}

		public class Attributes
		{
			public class AuthorizationServerUrl
			{
				public const string Name = "Authorization server url";
				public static OID OID = ApplicationServer.Converters.OID.FromString("00000004DDA58C0A88624DCFB6A5903E3B35BBD2");
				/// <summary>
				/// The tag is built from its hex string by PropertyTag.FromString.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromString("0xC050001E");
			}

			public class SigningServerUrl
			{
				public const string Name = "Signing server url";
				public static OID OID = ApplicationServer.Converters.OID.FromString("00000004433B6C2F8EA24E84BDEC4B818B280CE9");
				public static TPropertyTag Tag = PropertyTag.FromString("0xC051001E");
			}

			public class NumberServerPollingCalls
			{
				public const string Name = "Number of server polling calls for authorization or signature";
				public static OID OID = ApplicationServer.Converters.OID.FromString("0000000439FFAC8137684931AE05F2E4854C6E7C");
				public static TPropertyTag Tag = PropertyTag.FromString("0xC0520003");
			}
		}
	}
}
