// No part defined it; written from its callers: Configuration/Configuration.cs wraps the colour settings loader in
// it and hands it to EventBasedManagement, which calls ClearCacheOnModification for every property change event,
// and to ColorTaskOnStart, which loads the settings each time route points start.
using System;
using DS;
using DS.Events;
using RoutingLibrary = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring
{
    /// <summary>
    /// Keeps the settings once loaded until the routing documents library, which holds them, is modified.
    /// </summary>
    internal class SettingsLoaderCached : ISettingsLoaderCached
    {
        private readonly object _LockRoot = new object();
        private ISettingsLoader _SettingsLoader;
        private Settings _Settings;

        public SettingsLoaderCached(ISettingsLoader settingsLoader)
        {
            _SettingsLoader = settingsLoader ?? throw new ArgumentNullException("settingsLoader");
        }

        public Settings Load()
        {
            lock (_LockRoot)
            {
                if (_Settings == null)
                    _Settings = _SettingsLoader.Load();
                return _Settings;
            }
        }

        public void ClearCacheOnModification(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            if (objectOIDs == null)
                return;
            foreach (var objectOID in objectOIDs)
            {
                if (!objectOID.IsEquals(RoutingLibrary.Objects.LibraryOID))
                    continue;
                lock (_LockRoot)
                {
                    _Settings = null;
                }
                return;
            }
        }
    }
}
