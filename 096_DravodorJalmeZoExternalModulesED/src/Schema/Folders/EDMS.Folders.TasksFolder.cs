using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Folders
{
	/// <summary>
	/// Incoming task folder category and its folder setting.
	/// </summary>
	public class TasksFolder
	{
		public class Category
		{
			public const string UniqueName = "JalmeZo.EDMS.Tasks incoming folder";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C3C0020D75AC442BB843C84153F02CAD");
		}		

		public class Attribute
		{
            /// <summary>
            /// This tag is identical to the one in TasksOutgoingFolder. Reading it from either
            /// folder type uses the same attribute.
            /// </summary>
            public static DS.TPropertyTag Move_The_Closed_Tasks_In_The_Folder_Finished = PropertyTag.FromString("0x8C46000B"); //Move The Closed Tasks In The Folder "Finished"	"Move the closed tasks in the folder ""Finished"""	Boolean
            public static readonly string Move_The_Closed_Tasks_In_The_Folder_Finished_Name = "Move the closed tasks in the folder \"Finished\"";
		}
	}
}
