/*
 * Holds the projectable document category's const unique name and its OID, together with the
 * license key string exposed by the nested Licensing class.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	public static class Projectable	
	{
		public const string UniqueName = "JalmeZo.EDMS.Document.Base projectable document";
		
		public static DS.OID CategoryID = OID.FromString( "0000000471EE774521D44A79AB45DFF5534F2AB6" );

		public static class Licensing
		{
			public const string LICENSE_KEY_EDMS_PROJECTS = "EDMS_Projects";
		}
	}
}
