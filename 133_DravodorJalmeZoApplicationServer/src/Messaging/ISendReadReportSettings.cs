/*
 * Read-report settings with a settable global switch and per-user lookups. Single users can be
 * dropped from the cache, or everything reloaded. Instances come from
 * ISendReadReportSettingsFactory.
 */
using System;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    internal interface ISendReadReportSettings : IDisposable
    {
        bool GlobalDoNotSendReadReport { get; set; }
        void RemoveUserFromCache( DS.OID userOID );
        SendReadNonReadReports GetUserSendReadNonReadReports( DS.OID userOID );
        void Reload();
    }

    internal interface ISendReadReportSettingsFactory
    {
        ISendReadReportSettings GetSettings();
    }
}
