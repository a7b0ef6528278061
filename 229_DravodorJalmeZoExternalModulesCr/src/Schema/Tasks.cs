/*
 * Holds the revoked certificates update task's object ID, parsed from a fixed string.
 */
namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

	public static class Tasks
	{
		public static DS.OID RevokatedCertificatesUpdateTask = OID.FromString("000000009F66C1EC40014A7EB3F200BBF83B3D54");

	}
}
