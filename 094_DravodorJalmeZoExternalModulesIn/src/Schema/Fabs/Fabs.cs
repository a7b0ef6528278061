/*
 * Collects fixed identifiers for address-book synchronization: the synchronization service user
 * and its email address, and the notifications exchanged about sync records and about sync between
 * servers. Every field is static readonly and parsed by OID.FromString during its class's static
 * initialization, at or before first use. A string that FromString rejects would make the whole
 * class fail to initialize.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Fabs
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using DS;
    using OID = DS.OID;

    public static class FabSynchronizationServiceUser
    {
        /// <summary>
        /// The user and address identifiers share this class, so initializing it parses both.
        /// </summary>
        public readonly static OID FabSynchronizationServiceUserOID = ApplicationServer.Converters.OID.FromString("0000000462E0CF6B8FF348D684FC24C592096CA3");
        public readonly static OID FabSynchronizationServiceEmailAddressOID = ApplicationServer.Converters.OID.FromString("00000004B578DE6FDA394B2AA8F8CB4041139B37");
    }

    /// <summary>
    /// All six are static readonly, set once during the class's initialization and never
    /// reassignable afterwards.
    /// </summary>
    public static class Notifications
    {
        /// <summary>
        /// Уведомление о положительном подтверждении синхронизации записи сервером 
        /// </summary>
        public readonly static OID SyncConfirmationNotification = ApplicationServer.Converters.OID.FromString("00000000C4588DBD200B48B5836A2B5B44F1CF42");

        /// <summary>
        /// Уведомление - запрос о синхронизации записи
        /// </summary>
        public readonly static OID SyncRequestNotification = ApplicationServer.Converters.OID.FromString("000000000C818E3FA4A04F11800C56D1D897AE48");

        /// <summary>
        /// Уведомление о удалении записи, отвечающей за синхронизацию
        /// </summary>
        public readonly static OID SyncRecordWasDeletedNotification = ApplicationServer.Converters.OID.FromString("000000004DF90092358A4C84A811388238F89CB6");

        /// <summary>
        /// Уведомление об изменении статуса записи синхронизации
        /// </summary>
        public readonly static OID SyncStateWasChangedNotification = ApplicationServer.Converters.OID.FromString("000000002DC4CF4FF14A40F9ABB29F510F16E473");

        public readonly static OID DiffServerDeletesSyncRecordNotification = ApplicationServer.Converters.OID.FromString("000000007C6AA9CD98FE4CC2B9D54F99DA589D65");

        public readonly static OID InitializeFabSyncBetweenServers = ApplicationServer.Converters.OID.FromString("00000000EC023A35BDA9475B9B89EF6A3029A004");
    }
}
