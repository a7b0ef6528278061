using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Folders
{
	/// <summary>
	/// Outgoing task folder category. It shares its move-to-finished attribute with TasksFolder.
	/// </summary>
	public class TasksOutgoingFolder
	{
		public class Category
		{
			public const string UniqueName = "JalmeZo.EDMS.Tasks outgoing folder";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004975C41C012FE44A097C3D13A15B9979F");
		}

		public class Attribute
		{
			//Move_The_Closed_Tasks_In_The_Folder_Finished	"Move the closed tasks in the folder ""Finished"""	Boolean
			public static DS.TPropertyTag Move_The_Closed_Tasks_In_The_Folder_Finished = PropertyTag.FromString("0x8C46000B"); //Move The Closed Tasks In The Folder "Finished"	"Move the closed tasks in the folder ""Finished"""	Boolean
			public static readonly string Move_The_Closed_Tasks_In_The_Folder_Finished_Name = "Move the closed tasks in the folder \"Finished\"";
		}
	}
}
