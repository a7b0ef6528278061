using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	/// <summary>
	/// Класс типизированного объекта "адресная книга".
	/// </summary>
	public abstract class AddressBook : AddressBookFolder
	{
		/// <summary>
		/// Only derived types can be created. This Category hides AddressBookFolder.Category, so an
		/// address book and its folder form have different unique names and OIDs.
		/// </summary>
		protected AddressBook()
		{
		}


		/// <summary>
		/// Тип объекта, которым являются экземпляры.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Уникальное имя типизированного объекта "адресная книга".
			/// </summary>
			public const string Name
				= "JalmeZo.System.Messaging.Address book";
			/// <summary>
			/// Идентификатор типизированного объекта "адресная книга".
			/// </summary>
			public static readonly DS.OID OID
				= Converters.OID.FromString( "0000000498C0FFB849F44CDCB96CCC431083310A" );
		}
	}
}
