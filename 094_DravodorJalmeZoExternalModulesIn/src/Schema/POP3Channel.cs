/*
 * Names the POP3 channel category and two default channel objects. The category sits inside an
 * abstract Channel that derives from the messaging schema's Channel, so callers write
 * POP3Channel.Channel.Category.OID.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using DS;
    using OID = DS.OID;

    public static class POP3Channel
    {
        /// <summary>
        /// Abstract, so it is usable only through derived types or its nested static members.
        /// </summary>
        public abstract class Channel : Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Channel
        {
            public static class Category
            {
                /// <summary>
                /// Наименование категории объекта
                /// </summary>
                public const string Name = "JalmeZo.Messaging.Transports.InternetMail.Protocol.POP3.Channel";

                /// <summary>
                /// Идентификатор категории объектов
                /// </summary>
                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000047F59D7AA6A164291919E0737CBED32BA");
            }

            public static class Objects
            {
                /// <summary>
                /// Ссылка на входящий канал по умолчанию
                /// </summary>
                public static OID DefaultPOP3ChannelOID = ApplicationServer.Converters.OID.FromString("000000002CCC2C80391D48EFB178B3841BEFD0E9");
                /// <summary>
                /// Like DefaultPOP3ChannelOID above, this field is public static and writable, so a
                /// reassignment changes it for every later reader.
                /// </summary>
                public static OID DefaultPOP3SSLChannelOID = ApplicationServer.Converters.OID.FromString("00000000B8923722D5124AB9A808DD077FA09D07");
            }
        }
    }
}
