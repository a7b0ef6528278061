
/*
 * Names the global address book object, its category and six attribute tags. The object OID under
 * Objects and the category OID under Category are separate values. Every tag is parsed from a hex
 * string at run time, so a malformed string is not caught at compile time.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	public static class GlobalAddressBook
	{
		public static class Objects
		{
			public static readonly DS.OID GlobalAddressBookOID = Converters.OID.FromString("00000001064BA3950A144D728F4DC1D3C6CBC031");
		}
		
		public static class Category
        {
			public static readonly DS.OID OID = Converters.OID.FromString("00000004985E881EA13E414A89F163B99E9DEE9C");
        }

		public static class Attributes
		{
			public static class InternetMailServers
			{
				/// <summary>
				/// Each tag is created by its own nested class's static initializer; if FromString
				/// throws, every access to that class then fails with a
				/// TypeInitializationException.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x81B21F00");
			}

			public static class Records
			{
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x360F1F00");
			}
			
			public static class AddressBooks
            {
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x81F51F00");
            }

			public static class Departments
            {
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x360E1F00");
            }
			
			public static class FabFolderPath
            {
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x833B001E");
            }

			public static class AdditionalFabFolderPaths
            {
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x833C101E");
            }
		}
	}
}
