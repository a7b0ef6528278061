/*
 * Identifies one document category by a const unique name and an OID set when Category is first
 * used; callers refer to the category through these two values.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	public class DocumentWithCloseTasks
	{
		public class Category
		{
			public const string Name = "JalmeZo.EDMS.Document with close tasks ability";
			
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "00000004FFC8392B7FCD4C8DAE9730B24AB38D77" );
		}
	}
}
