using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ThreadManagement;
using System.Net.Mail;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    /// <summary>
    /// Типизированный объект "Вложенный файл".
    /// </summary>
    public abstract class Attachment : Object
    {
        /// <summary>
        /// Only derived types can be created. Every member is a static schema constant. Tags are
        /// given in the MAPI layout: property id in the high 16 bits and type in the low 16. For
        /// example, 0x37010102 is id 0x3701 with type 0x0102. PR_ATTACH_DATA_OBJ uses the same id
        /// 0x3701 with type 0x0f00. PR_ATTACH_SIZE and PR_ATTACH_SIZE_LONG share id 0x0E20 and
        /// differ only in type, 0x0003 and 0x0014.
        /// </summary>
        protected Attachment()
        {
        }


        /// <summary>
        /// Идентификатор типизированного объекта "Вложенный файл".
        /// </summary>
        public static readonly DS.OID CategoryOID
            = OID.FromString( "000000041DD7FAF67E0247398D8D3F50CA0C5442" );


        /// <summary>
        /// Уникальное имя типизированного объекта "Вложенный файл".
        /// </summary>
        public static readonly string CategoryUniqueName
			= "JalmeZo.System.Messaging.Attached file";


        /// <summary>
        /// Свойство "Является скрытым вложением".
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_HIDDEN
            = PropertyTag.FromString( "0x7FFE000B" );


        /// <summary>
        /// Свойство "Двоичные данные вложения".
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_DATA_BIN
            = PropertyTag.FromInt32( 0x37010102 );
        /// <summary>
        /// Свойство "Идентификатор вложения".
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_DATA_OBJ
            = new DS.TPropertyTag( 0x0f00, 0x3701 );

        /// <summary>
        /// $outlook$ Свойство "Тип файла вложения"(eg. ".doc").
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_EXTENSION
            = PropertyTag.FromInt32( 0x3703001E );
        /// <summary>
        /// Свойство "Код типа объекта с точки зрения MAPI" ("Тип объекта MAPI").
        /// </summary>
        public static readonly DS.TPropertyTag PR_OBJECT_TYPE
            = PropertyTag.FromInt32( 0x0ffe0003 );


        /// <summary>
        /// Длинное имя файла, содержащее UNC путь.
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_LONG_PATHNAME
            = PropertyTag.FromInt32( 0x370D001E );


        /// <summary>
        /// Короткое имя файла.
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_FILENAME
            = PropertyTag.FromInt32( 0x3704001E );
        /// <summary>
        /// Свойство "Длинное имя файла".
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_LONG_FILENAME
            = PropertyTag.FromInt32( 0x3707001E );


        /// <summary>
        /// Свойство "Метод формирования вложения".
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_METHOD
            = PropertyTag.FromInt32( 0x37050003 );
        /// <summary>
        /// Свойство "MIME тип файла вложения".
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_MIME_TAG
            = PropertyTag.FromInt32( 0x370E001E );
        /// <summary>
        /// Свойство "Размер файла вложения".
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_SIZE
            = PropertyTag.FromInt32( 0x0E200003 );
        /// <summary>
        /// Свойство "Размер файла вложения".
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_SIZE_LONG
            = PropertyTag.FromInt32( 0x0E200014 );


        /// <summary>
        /// HTML. Одержит ContentId. Для описания использования MIME во вложении HTML. Используется при рендеринге.
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_CONTENT_ID
            = PropertyTag.FromInt32( 0x3712001e );
        /// <summary>
        /// HTML. Содержит имя файла. Используется при рендеринге.
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_CONTENT_LOCATION
            = PropertyTag.FromInt32( 0x3713001e );
        /// <summary>
        /// HTML. Содержит меняющиеся с течением времени флаги. Используется при рендеринге.
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_FLAGS
            = PropertyTag.FromInt32( 0x37140003 );
        /// <summary>
        /// CF_HTML. Содержит позицию вложения. Используется при рендеринге.
        /// </summary>
        public static readonly DS.TPropertyTag PR_RENDERING_POSITION
            = PropertyTag.FromInt32( 0x370b0003 );
        /// <summary>
        /// RTF. Содержит флаги рендеринга. Используется при рендеринге.
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_RENDERING
            = PropertyTag.FromInt32( 0x37090102 );


        /// <summary>
        /// Свойство-флаг "Файл вложения является защищённым от записи".
        /// </summary>
        public static readonly DS.TPropertyTag PR_ATTACH_READONLY
            = PropertyTag.FromInt32( 0x3710000B );
    }
}
