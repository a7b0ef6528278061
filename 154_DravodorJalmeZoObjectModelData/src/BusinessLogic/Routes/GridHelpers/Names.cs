/*
 * Caches object display names by OID for grid rows. Lookups are serialized by a single lock, and
 * each OID is fetched from the session at most once per instance.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
    using System;
    using System.Collections.Generic;
    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data;

    public class Names : INames
    {
        private IJalmeZoSession _Session;
        /// <summary>
        /// Keys are compared with the OID converter's equality comparer, so equal OIDs held in
        /// different instances share one entry. Entries are never removed.
        /// </summary>
        private Dictionary<OID, string> _NamesCache = new Dictionary<OID, string>(
            Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        private object _LockRoot = new object();

        public Names(IJalmeZoSession session)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            _Session = session;
        }

        public string GetName(OID objectID)
        {
            lock (_LockRoot)
            {
                string displayName;
                // The cache is checked before the unspecified test, which is harmless because
                // unspecified OIDs are never stored.
                if (_NamesCache.TryGetValue(objectID, out displayName))
                {
                    return displayName;
                }
                else
                {
                    // Unspecified OIDs give an empty string without calling the session and are
                    // not cached.
                    if (objectID.IsUnspecified())
                    {
                        return string.Empty;
                    }
                    else
                    {
                        // The session call runs while the lock is held, so a second caller waits
                        // even if it wants a different OID.
                        displayName = _Session.GetObjectDisplayName(objectID);
                        _NamesCache[objectID] = displayName;
                        return displayName;
                    }
                }
            }
        }
    }
}
