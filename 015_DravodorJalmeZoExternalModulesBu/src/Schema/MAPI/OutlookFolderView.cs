/*
 * Defines only a category name and OID for the MAPI Outlook folder view schema.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.MAPI
{
	public static class OutlookFolderView
	{
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.MAPI.Outlook folder view";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F52F213E33E047FD8373373FC6278133");
		}
	}
}
