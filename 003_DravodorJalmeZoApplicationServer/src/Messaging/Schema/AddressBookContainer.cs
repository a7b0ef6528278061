using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	/// <summary>
	/// Домашний объект "Контейнер адресных книг".
	/// </summary>
	public static class AddressBookContainer
	{
		/// <summary>
		/// Идентификатор домашнего объекта "Контейнер адресных книг".
		/// </summary>
		public static readonly DS.OID OID
			= Converters.OID.FromString( "0000000114FA8ECF0D6F48F69A569178CB2F233D" );


		/// <summary>
		/// Тип объекта, которым является домашний объект "Контейнер адресных книг".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Уникальное имя типа объекта, которым является домашний объект "Контейнер адресных книг".
			/// </summary>
			public const string Name
				= "JalmeZo.System.Messaging.Address books container";
			/// <summary>
			/// Идентификатор типа объекта, которым является домашний объект "Контейнер адресных книг".
			/// </summary>
			public static readonly DS.OID OID
				= Converters.OID.FromString( "000000048D2ADA22B3E84E3CAF278E2B628A2C44" );
		}


		/// <summary>
		/// Оболочка группы типизированных атрибутов этого объекта, описывающих связи с другими объектами,
		/// то есть содержащих ссылки на другие объекты.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Атрибут, хранящий ссылку на адресные книги.
			/// </summary>
			public static class AddressBooks
			{
				/// <summary>
				/// Уникальное имя атрибута.
				/// </summary>
				public const string Name
					= "Address books";
				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static readonly DS.OID OID
					= Converters.OID.FromString( "000000044BAA0A1829D44C75A41718E0803DECAB" );
				/// <summary>
				/// Тег метка атрибута.
				/// </summary>
				public static DS.TPropertyTag Tag
					= new DS.TPropertyTag( 0x1f00, 0x360E );
			}
			/// <summary>
			/// Атрибут, хранящий ссылку на адресную книгу по умолчанию.
			/// </summary>
			public static class DefaultAddressBook
			{
				/// <summary>
				/// Уникальное имя атрибута.
				/// </summary>
				public const string Name
					= "Address book by default";
				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static readonly DS.OID OID
					= Converters.OID.FromString( "00000004F44D1E441C8F4B219A6FD845B2B9605F" );
				/// <summary>
				/// Тег метка атрибута.
				/// </summary>
				public static DS.TPropertyTag Tag
					= PropertyTag.FromString( "0xA0100F00" );
			}
		}
	}
}
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    /// <summary>
    /// Предоставляет объектно-ориентированное представление части хранилища документов, предназначенной для хранения информации об адресах электронной почты и элементах адресных книг.
    /// </summary>
    public class AddressContainerObject
    {
        /// <summary>
        /// Создает объект <see cref="AddressContainerObject"/>.
        /// </summary>
        public AddressContainerObject()
        {
        }

        /// <summary>
        /// Тип объекта, которым является данный домашний объект - "Контейнер объектов с информацией об адресах".
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Уникальное имя типа объекта, которым является данный объект - "Контейнер объектов с информацией об адресах".
            /// </summary>
            public const string Name = "JalmeZo.System.Messaging.Address container object";

            /// <summary>
            /// Создает объект <see cref="Category"/>.
            /// </summary>
            public Category()
            {
            }

            /// <summary>
            /// Идентификатор типа объекта, которым является данный объект - "Контейнер объектов с информацией об адресах".
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("0000000485DB2629EB65442B896D398582BACA04");
        }
        /// <summary>
        /// Оболочка группы типизированных атрибутов этого объекта.
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// Создает объект <see cref="Attributes"/>.
            /// </summary>
            public Attributes()
            {
            }

            /// <summary>
            /// Атрибут, Описывающий полный, включающий указание на тип адреса, набор ФИО и прочих адресных данных, адрес.
            /// </summary>
            public class PR_EMAIL_ADDRESS
            {
                /// <summary>
                /// Уникальное имя атрибута, Описывающего полный, включающий указание на тип адреса, набор ФИО и прочих адресных данных, адрес.
                /// </summary>
                public const string Name = "PR_EMAIL_ADDRESS";

                /// <summary>
                /// Создает объект <see cref="PR_EMAIL_ADDRESS"/>.
                /// </summary>
                public PR_EMAIL_ADDRESS()
                {
                }

                /// <summary>
                /// Идентификатор атрибута, Описывающего полный, включающий указание на тип адреса, набор ФИО и прочих адресных данных, адрес.
                /// </summary>
                public static readonly DS.OID OID = Converters.OID.FromString("000000040B61D65796904FCD8762161D4EBED409");

                /// <summary>
                /// Тег метка атрибута, Описывающего полный, включающий указание на тип адреса, набор ФИО и прочих адресных данных, адрес.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x3003001eu);
            }

            /// <summary>
            /// Атрибут, Описывающий тип адреса электронной почты, к которому относится объект.
            /// </summary>
            public class PR_ADDR_TYPE
            {
                /// <summary>
                /// Уникальное имя атрибута, Описывающего тип адреса электронной почты, к которому относится объект.
                /// </summary>
                public const string Name = "PR_ADDR_TYPE";

                /// <summary>
                /// Создает объект <see cref="PR_ADDR_TYPE"/>.
                /// </summary>
                public PR_ADDR_TYPE()
                {
                }

                /// <summary>
                /// Идентификатор атрибута, Описывающего тип адреса электронной почты, к которому относится объект.
                /// </summary>
                public static readonly DS.OID OID = Converters.OID.FromString("00000004547571A53C2F4ECDA35F8B44E9CB22BF");

                /// <summary>
                /// Тег метка атрибута, Описывающего тип адреса электронной почты, к которому относится объект.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x3002001eu);
            }
        }
    }
}
