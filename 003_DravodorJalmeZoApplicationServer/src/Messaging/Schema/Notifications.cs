using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    /// <summary>
    /// Holds OIDs of server events for the contacts storage. Its only member is static.
    /// </summary>
    public class Notifications
    {
        /// <summary>
        /// The public constructor is never needed to reach the static OID.
        /// </summary>
        public Notifications()
        {
        }
        

        /// <summary>
        /// Идентификатор события "Добавлена корневая папка контактов в общем хранилище контактов".
        /// </summary>
        public static readonly DS.OID PublicContactsFolderAddedOID
            = OID.FromString( "0000000073B0FF735DF341D3A3190953E85568E1" );
    }
}
