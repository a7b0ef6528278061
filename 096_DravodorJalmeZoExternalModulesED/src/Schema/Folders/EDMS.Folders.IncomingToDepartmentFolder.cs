/*
 * Gives the unique name and object identifier of the category for incoming-to-department folders.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Folders
{
	public class IncomingToDepartmentFolder
	{
		public class Category
		{
			public const string UniqueName = "JalmeZo.EDMS.Incoming to department.Folder";
			/// <summary>
			/// Parsed from its hex string on first use.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004577E44BEDA42409CAF7BC3B1FA5241A5");
		}
	}
}
