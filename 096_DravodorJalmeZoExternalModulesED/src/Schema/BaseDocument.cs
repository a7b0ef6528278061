/*
 * Identifies one document category by a const unique name and an OID that is set when Category is
 * first used; callers refer to the category through these two values.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	public class BaseDocument
	{
		public class Category
		{
			public const string Name = "JalmeZo.EDMS.Document.Base document";

			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "0000000487BA6F84D5D74630A83729312763868E" );
		}
	}
}
