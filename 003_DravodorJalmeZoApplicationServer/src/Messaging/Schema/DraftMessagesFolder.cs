using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	/// <summary>
	/// Предоставляет объектно-ориентированное представление полезной нагрузки объекта DraftMessagesFolder.
	/// </summary>
	public partial class DraftMessagesFolder
	{
		/// <summary>
		/// The class has no instance data. Its schema constants are static and live in the other
		/// part of the partial class.
		/// </summary>
		public DraftMessagesFolder()
		{

		}
	}


	partial class DraftMessagesFolder
	{
		/// <summary>
		/// Идентификатор типизированного объекта "DraftMessagesFolder" - папка с черновиками сообщений.
		/// </summary>
		public static readonly DS.OID CategoryOID
            = OID.FromString( "0000000484505CBCD8DD4E0D9613F18957D61DB1" );


		/// <summary>
		/// Описание типизированного объекта "DraftMessagesFolder" - папка с черновиками сообщений.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// The Name field is static readonly, not const, so it is read at run time and cannot
			/// be used in attributes or switch labels.
			/// </summary>
			public static readonly string Name = "JalmeZo.System.Messaging.Drafts folder";
		}
	}
}
