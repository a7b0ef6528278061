/*
 * Adds to the OID object cache a tag set passed to the constructor and kept read-only for derived
 * classes.
 */
using System;
using System.Diagnostics;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    /// <summary>
    /// базовый класс контроллера событий
    /// </summary>
    public abstract class CacheBaseWithMonitoredTags : CacheBase
    {
        protected readonly TagSet _MonitoredTags;
        
        public CacheBaseWithMonitoredTags(ISession session, TagSet monitoredTags, string logPrefix, TraceSource traceSource)
            : base(session, logPrefix, traceSource)
        {
            // A null tag set is rejected here, so derived classes can use _MonitoredTags without
            // checking it.
            _MonitoredTags = monitoredTags ?? throw new ArgumentNullException(nameof(monitoredTags));
        }
    }
}
