using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    /// <summary>
    /// Представляет <see cref="PublicContactsStorage"/> - домашний объект общего контактного хранилища.
    /// </summary>
    public partial class PublicContactsStorage
    {
        /// <summary>
        /// Создает объект <see cref="PublicContactsStorage"/>.
        /// </summary>
        public PublicContactsStorage()
        {
        }


        /// <summary>
        /// OID <see cref="PublicContactsStorage"/> - объекта.
        /// </summary>
        public static readonly DS.OID OID = Converters.OID.FromString("00000001A288C56103CD497CA58EA86090414026");
    }


    partial class PublicContactsStorage
    {
        /// <summary>
        /// Тип объектов, которыми являются экземпляры <see cref="PublicContactsStorage"/>.
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Создает <see cref="PublicContactsStorage.Category"/>.
            /// </summary>
            public Category()
            {
            }


            /// <summary>
            /// Уникальный идентификатор типа объектов, которыми являются экземпляры <see cref="PublicContactsStorage"/>.
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("000000045F700AAF8EF245CE89C22D1D954522CC");
        }


        /// <summary>
        /// Атрибуты принадлежащие данному объекту.
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// Создает объект <see cref="PublicContactsStorage.Attributes"/>.
            /// </summary>
            public Attributes()
            {
            }


            /// <summary>
            /// Атрибут, который описывает папку контактов общего хранилища.
            /// </summary>
            public class Folders
            {
                /// <summary>
                /// Создает объект <see cref="Folders"/>.
                /// </summary>
                public Folders()
                {
                }


                /// <summary>
                /// Идентификатор атрибута <see cref="Folders"/> папки контактов, принадлежащей объекту <see cref="PublicContactsStorage"/>.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString( "0x360E1F00" );
            }
        }
    }
}
