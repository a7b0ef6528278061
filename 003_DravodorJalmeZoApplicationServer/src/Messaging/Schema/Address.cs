using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ThreadManagement;
using System.Net.Mail;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    /// <summary>
    /// Типизированный объект "адрес электронной почты".
    /// </summary>
    public abstract class Address : Object
    {
        /// <summary>
        /// Only derived types can be created. The statics below are schema constants that are read
        /// without an instance.
        /// </summary>
        protected Address()
        {
        }


        /// <summary>
        /// Идентификатор типизированного объекта "адрес электронной почты".
        /// </summary>
        public static readonly DS.OID CategoryOID
            = OID.FromString( "0000000460E5F14F2C8343ADAD13F5FDDC7BA69A" );

        /// <summary>
        /// Свойство "Полный адрес электронной почты".
        /// </summary>
        public static readonly DS.TPropertyTag PR_EMAIL_ADDRESS
            = PropertyTag.FromUInt32( 0x3003001eu );
        /// <summary>
        /// Свойство "Тип адреса".
        /// </summary>
        public static readonly DS.TPropertyTag PR_ADDR_TYPE
            = PropertyTag.FromUInt32( 0x3002001e );
        /// <summary>
        /// Свойство "Отображаемое имя".
        /// </summary>
        public static readonly DS.TPropertyTag PR_DISPLAY_NAME
            = PropertyTag.FromUInt32( 0x3001001e );


        /// <summary>
        /// Свойство "Приоритет при рассылке сообщения по нескольким адресам".
        /// </summary>
        public static readonly DS.TPropertyTag Priority
            = PropertyTag.FromUInt32( 0x816c0003 );

        /// <summary>
        /// Ссылка на адрес почты.
        /// </summary>
        public static readonly DS.TPropertyTag EmailAddressLinkedToGalviNorAddress
            = PropertyTag.FromString( "0xDA400F00" );
    }
}
