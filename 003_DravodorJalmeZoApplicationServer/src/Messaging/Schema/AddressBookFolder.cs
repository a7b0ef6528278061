using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	/// <summary>
	/// Класс хранилища с типизированным объектом "адресная книга".
	/// </summary>
	public abstract class AddressBookFolder
	{
		/// <summary>
		/// Only derived types can be created. AddressBook derives from this class and declares its
		/// own Category, which hides this one.
		/// </summary>
		protected AddressBookFolder()
		{
		}


		/// <summary>
		/// Тип объекта, которым являются экземпляры.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Уникальное имя типизированного хранилища "адресная книга".
			/// </summary>
			public const string Name
				= "JalmeZo.System.Messaging.Address book.Folder";
			/// <summary>
			/// Идентификатор типизированного хранилища "адресная книга".
			/// </summary>
			public static readonly DS.OID OID
				= Converters.OID.FromString( "0000000432C332D5133D49688C46659C31C638B4" );
		}


		/// <summary>
		/// Only derived types can be created. The nested static classes hold the attribute
		/// descriptors.
		/// </summary>
		public abstract class Attributes
		{
			/// <summary>
			/// Kept protected so that Attributes is used only as a holder of nested descriptors.
			/// </summary>
			protected Attributes()
			{
			}


			/// <summary>
			/// Атрибут "Записи".
			/// </summary>
			public static class Records
			{
				/// <summary>
				/// Name, OID and Tag identify the same attribute. Changing one of them without the
				/// others breaks lookups that use a different key.
				/// </summary>
				public const string Name = "Records";
				public static readonly DS.OID OID = Converters.OID.FromString( "000000042BFA8189023A4136BDFB20CF16BC8E7A" );
				/// <summary>
				/// Tag is a mutable static field, not readonly. Any assignment to it changes the
				/// tag for every caller. 0x360F here matches the 0x360f in
				/// DistributionList.MailingAddresses.Tag (0x360f1f00).
				/// </summary>
				public static DS.TPropertyTag Tag = new DS.TPropertyTag( 0x1F00, 0x360F );
			}

			/// <summary>
			/// Атрибут "Папки".
			/// </summary>
			public static class Folders
			{
				/// <summary>
				/// Name, OID and Tag identify the same attribute and must change together.
				/// </summary>
				public const string Name = "Folders";
				public static readonly DS.OID OID = Converters.OID.FromString( "00000004FB9EB0E31DF9461E80FF904378C5C37D" );
				/// <summary>
				/// This tag has the same values as AddressBookContainer.Attributes.AddressBooks.Tag
				/// (0x1f00, 0x360E), and 0x360E also appears in
				/// PublicContactsStorage.Attributes.Folders.Tag. Any change must be checked against
				/// those definitions. The field is mutable static, not readonly.
				/// </summary>
				public static DS.TPropertyTag Tag = new DS.TPropertyTag( 0x1F00, 0x360E );
			}
		}
	}
}
