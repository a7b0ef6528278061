using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    /// <summary>
    /// Представляет типизированный объект "DistributionList".
    /// </summary>
    public abstract partial class DistributionList : Address
    {
        protected DistributionList()
        {

        }


        /// <summary>
        /// Идентификатор типизированного объекта "DistributionList".
        /// </summary>
        public static readonly DS.OID CategoryOID
            = OID.FromString( "00000004CB1CC225FD644C2BBE38B49D1661BC13" );


        /// <summary>
        /// Message Class.
        /// </summary>
        public static readonly string MessageClass = "IPM.DistList";
    }


    // Описание типа объекта, которым являются экземпляры DistributionList.
    partial class DistributionList
    {
        /// <summary>
        /// Тип объектов, которыми являются экземпляры "DistributionList".
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Уникальное имя типа объектов, которыми являются экземпляры "DistributionList".
            /// </summary>
            public const string Name
                = "JalmeZo.System.Messaging.Distribution list";

            /// <summary>
            /// Создаёт тип объектов, которыми являются экземпляры "DistributionList".
            /// </summary>
            public Category()
            {

            }

            /// <summary>
			/// Идентификатор типа объектов, которыми являются экземпляры "DistributionList".
            /// </summary>
            public static readonly DS.OID OID = DistributionList.CategoryOID;
        }
    }


    // Типизированные атрибуты объекта "DistributionList".
    partial class DistributionList
    {
        /// <summary>
        /// Типизированные атрибуты объекта "DistributionList".
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// Создаёт типизированные атрибуты объекта "DistributionList".
            /// </summary>
            public Attributes()
            {
            }

            /// <summary>
            /// Атрибут "Почтовые адреса".
            /// </summary>
            public class MailingAddresses
            {
                /// <summary>
                /// Уникальное имя атрибута "Почтовые адреса".
                /// </summary>
                public const string Name = "Mailing addresses";

                /// <summary>
                /// Создаёт атрибут "Почтовые адреса".
                /// </summary>
                public MailingAddresses()
                {
                }

                /// <summary>
                /// Идентификатор атрибута "Почтовые адреса".
                /// </summary>
                public static readonly DS.OID OID
                    = Converters.OID.FromString( "00000004332A526AD54E45528725235CA0FBA55E" );

                /// <summary>
                /// Тег метка атрибута "Почтовые адреса".
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32( 0x360f1f00u );
            }
        }
    }


    // Описание именованных свойств.
    partial class DistributionList
    {
        /// <summary>
        /// Описание именованных свойств объекта "DistributionList".
        /// </summary>
        public static class NamedProperties
        {
            /// <summary>
            /// Описание именованного свойства с идентификатором 0x8055 - "Id:8055" в категории "MAPI.00062004-0000-0000-C000-000000000046".
            /// </summary>
            public static class PidLidDistributionListMembers
            {
                /// <summary>
                /// Категория именованного свойства с идентификатором 0x8055 - "MAPI.00062004-0000-0000-C000-000000000046".
                /// </summary>
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";

                /// <summary>
                /// Имя именованного свойства с идентификатором 0x8055 - "Id:8055".
                /// </summary>
                public static readonly string Name = "Id:8055";

                /// <summary>
                /// Тип именованного свойства с идентификатором 0x8055 - PT_MV_BINARY.
                /// </summary>
                public static readonly short Type = 0x1102;

                /// <summary>
                /// Главное описание именованного свойства с идентификатором 0x8055 - "Id:8055" в категории "MAPI.00062004-0000-0000-C000-000000000046".
                /// </summary>
                public static readonly MAPINameID MAPIName = new MAPINameID( Category, MAPINameIDKind.MNID_ID, Name );
            }
            /// <summary>
            /// Описание именованного свойства с идентификатором 0x8054 - "Id:8054" в категории "MAPI.00062004-0000-0000-C000-000000000046".
            /// </summary>
            public static class PidLidDistributionListOneOffMembers
            {
                /// <summary>
                /// Категория именованного свойства с идентификатором 0x8054 - "MAPI.00062004-0000-0000-C000-000000000046".
                /// </summary>
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";

                /// <summary>
                /// Имя именованного свойства с идентификатором 0x8054 - "Id:8054".
                /// </summary>
                public static readonly string Name = "Id:8054";

                /// <summary>
                /// Тип именованного свойства с идентификатором 0x8054 - PT_MV_BINARY.
                /// </summary>
                public static readonly short Type = 0x1102;

                /// <summary>
                /// Главное описание именованного свойства с идентификатором 0x8054 - "Id:8054" в категории "MAPI.00062004-0000-0000-C000-000000000046".
                /// </summary>
                public static readonly MAPINameID MAPIName = new MAPINameID( Category, MAPINameIDKind.MNID_ID, Name );
            }
            /// <summary>
            /// Описание именованного свойства с идентификатором 0x8005 - "Id:8005" в категории "MAPI.00062004-0000-0000-C000-000000000046".
            /// </summary>
            public static class PidLidFileUnder
            {
                /// <summary>
                /// Категория именованного свойства с идентификатором 0x8005 - "MAPI.00062004-0000-0000-C000-000000000046".
                /// </summary>
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";

                /// <summary>
                /// Имя именованного свойства с идентификатором 0x8005 - "Id:8005".
                /// </summary>
                public static readonly string Name = "Id:8005";

                /// <summary>
                /// Тип именованного свойства с идентификатором 0x8005 - PT_STRING8.
                /// </summary>
                public static readonly short Type = 0x001E;

                /// <summary>
                /// Главное описание именованного свойства с идентификатором 0x8005 - "Id:8005" в категории "MAPI.00062004-0000-0000-C000-000000000046".
                /// </summary>
                public static readonly MAPINameID MAPIName = new MAPINameID( Category, MAPINameIDKind.MNID_ID, Name );
            }
            /// <summary>
            /// Описание именованного свойства с идентификатором 0x8053 - "Id:8053" в категории "MAPI.00062004-0000-0000-C000-000000000046".
            /// </summary>
            public static class PidLidDistributionListName
            {
                /// <summary>
                /// Категория именованного свойства с идентификатором 0x8053 - "MAPI.00062004-0000-0000-C000-000000000046".
                /// </summary>
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";

                /// <summary>
                /// Имя именованного свойства с идентификатором 0x8053 - "Id:8053".
                /// </summary>
                public static readonly string Name = "Id:8053";

                /// <summary>
                /// Тип именованного свойства с идентификатором 0x8053 - PT_STRING8.
                /// </summary>
                public static readonly short Type = 0x001E;

                /// <summary>
                /// Главное описание именованного свойства с идентификатором 0x8053 - "Id:8053" в категории "MAPI.00062004-0000-0000-C000-000000000046".
                /// </summary>
                public static readonly MAPINameID MAPIName = new MAPINameID( Category, MAPINameIDKind.MNID_ID, Name );
            }
            /// <summary>
            /// Описание именованного свойства с идентификатором 0x8029 - "Id:8029" в категории "MAPI.00062004-0000-0000-C000-000000000046".
            /// </summary>
            public static class PidLidAddressBookProviderArrayType
            {
                /// <summary>
                /// Категория именованного свойства с идентификатором 0x8029 - "MAPI.00062004-0000-0000-C000-000000000046".
                /// </summary>
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";

                /// <summary>
                /// Имя именованного свойства с идентификатором 0x8029 - "Id:8029".
                /// </summary>
                public static readonly string Name = "Id:8029";

                /// <summary>
                /// Тип именованного свойства с идентификатором 0x8029 - PT_LONG.
                /// </summary>
                public static readonly short Type = 0x0003;

                /// <summary>
                /// Главное описание именованного свойства с идентификатором 0x8029 - "Id:8029" в категории "MAPI.00062004-0000-0000-C000-000000000046".
                /// </summary>
                public static readonly MAPINameID MAPIName = new MAPINameID( Category, MAPINameIDKind.MNID_ID, Name );
            }
            /// <summary>
            /// Описание именованного свойства с идентификатором 0x804c - "Id:804c" в категории "MAPI.00062004-0000-0000-C000-000000000046"
            /// </summary>
            public static class PidLidDistributionListChecksum
            {
                /// <summary>
                /// Категория именованного свойства с идентификатором 0x804c - "MAPI.00062004-0000-0000-C000-000000000046"
                /// </summary>
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";

                /// <summary>
                /// Имя именованного свойства с идентификатором 0x804c - "Id:804c"
                /// </summary>
                public static readonly string Name = "Id:804c";

                /// <summary>
                /// Тип именованного свойства с идентификатором 0x804c - PT_LONG 
                /// </summary>
                public static readonly short Type = 0x0003;

                /// <summary> 
                /// Главное описание именованного свойства с идентификатором 0x804c - "Id:804c" в категории "MAPI.00062004-0000-0000-C000-000000000046"
                /// </summary>
                public static readonly MAPINameID MAPIName = new MAPINameID( Category, MAPINameIDKind.MNID_ID, Name );
            }
        }
    }
}
