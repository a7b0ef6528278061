/*
 * Gives the task-folder-with-preview category a fixed name and a readonly OID converted from a hex
 * string when first accessed.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
	public static class TaskFolderWithPreview
	{
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Task folder with preview";
            public static readonly DS.OID ID = Converters.OID.FromString("0000000498A7B068790641ACBF423EAB64A4C465");
        }

	}

}
