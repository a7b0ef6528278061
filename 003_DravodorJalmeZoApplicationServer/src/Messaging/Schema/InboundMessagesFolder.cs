using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	/// <summary>
	/// Предоставляет объектно-ориентированное представление полезной нагрузки объекта InboundMessagesFolder.
	/// </summary>
	public partial class InboundMessagesFolder
	{
		/// <summary>
		/// The class has no instance data. Its schema constants are static and live in the other
		/// part of the partial class.
		/// </summary>
		public InboundMessagesFolder()
		{

		}
	}


	partial class InboundMessagesFolder
	{
		/// <summary>
		/// Идентификатор типизированного объекта "InboundMessagesFolder" - папка с входящими сообщениями.
		/// </summary>
		public static readonly DS.OID CategoryOID
            = OID.FromString( "0000000497E7E5F457FE48B8B3B0B79EDDD719C5" );


		/// <summary>
		/// Описание типизированного объекта "InboundMessagesFolder" - папка с входящими сообщениями.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// The Name field is static readonly, not const, so it cannot be used where a
			/// compile-time constant is required.
			/// </summary>
			public static readonly string Name = "JalmeZo.System.Messaging.Inbound messages folder";
		}


		/// <summary>
		/// Each nested class keeps Name, OID and Tag of one attribute together. All three must
		/// change together.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Описание атрибута-связи InboundMessagesFolder/ReceiveFolders
			/// </summary>
			public static class ReceiveFolders
			{
				public const string Name = "Receive folders";

				public static readonly DS.OID OID
					= Converters.OID.FromString( "000000043549812ABAB74D4F9874A501E70C68F1" );

				/// <summary>
				/// The tag has id 0x59EC and type 0x1F00, the same type as the other link
				/// attributes in this schema.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32( 0x59ec1f00 );
			}


			/// <summary>
			/// Описание атрибута-свойства, хранящего информацию о категории распознаваемых сообщений.
			/// </summary>
			public static class MessagesCategory
			{
				public const string Name = "Messages category";

				public static readonly DS.OID OID
					= Converters.OID.FromString( "00000004C46754EF8DF74EE4AF45E14128EC7E21" );

				/// <summary>
				/// The tag has id 0x59EF and type 0x0F00, which differs from the 0x1F00 used by
				/// ReceiveFolders.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32( 0x59ef0f00 );
			}


			/// <summary>
			/// Описание атрибута-флага, находящегося в состоянии "0x00000001" если получение данной папкой сообщений не вызывает нотификации сервера.
			/// </summary>
			public static class DoNotNotifyNewMessages
			{
				public const string Name = "Do not notify a new messages";

				public static readonly DS.OID OID
					= Converters.OID.FromString( "0000000443338A5272D34840AB60B055F3DB4CFD" );

				/// <summary>
				/// The tag has id 0x59F0 and type 0x000B, the MAPI boolean type. Only the value 1
				/// suppresses notification.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32( 0x59f0000b );
			}
		}
	}
}
