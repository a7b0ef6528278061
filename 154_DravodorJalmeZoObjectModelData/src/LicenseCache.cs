/*
 * Caches license values per key for 60 minutes, under one lock so that concurrent callers share
 * entries. A miss or an expired entry asks the licensing manager, which is fetched lazily from the
 * session. If that call throws, the manager is fetched again and the call retried once.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data
{
    using System;
    using System.Collections.Generic;

    using T_ = Dravodor.JalmeZo.ApplicationServer.Licensing;

    internal class LicenseCache
    {
        private const int _CACHE_EXPIRATION_MINUTES = 60;

        private IJalmeZoSession _Session;
        private T_.IManager _LicensingManager;
        /// <summary>
        /// Keys ignore case under the current culture, so "Key" and "KEY" share one entry.
        /// </summary>
        private Dictionary<string, LicenseModule> _CachedValues = new Dictionary<string, LicenseModule>(StringComparer.CurrentCultureIgnoreCase);
        private object _LockRoot = new object();  // Locks: _CachedValues
        
        public LicenseCache(IJalmeZoSession session)
        {
            _Session = session;
        }

        private T_.IManager LicensingManager
        {
            get
            {
                if (_LicensingManager == null)
                {
                    _LicensingManager = _Session.Session.LicensingManager;
                }

                return _LicensingManager;
            }
        }

        public string GetLicenseValue(string keyName)
        {
            lock (_LockRoot)
            {
                LicenseModule module;

                if (_CachedValues.TryGetValue(keyName, out module))
                {
                    // An entry cached 61 minutes ago gives 61 > 60 and is reloaded. One cached
                    // exactly 60 minutes ago is still served.
                    if ((DateTime.Now - module.Cached).TotalMinutes > _CACHE_EXPIRATION_MINUTES)
                    {
                        _CachedValues.Remove(keyName);
                        module = null;
                    }

                    if (module != null)
                    {
                        return module.LicenseValue;
                    }
                }

                string value = null;

                try
                {
                    // On any exception, the cached manager reference is dropped and re-resolved
                    // for one retry. If the retry throws, it propagates and nothing is cached.
                    value = LicensingManager.GetLicenseUserValue(keyName);
                }
                catch (Exception)
                {
                    _LicensingManager = null;
                    value = LicensingManager.GetLicenseUserValue(keyName);
                }

                // A null value is cached as well, and is served like any other until it expires.
                module = new LicenseModule
                {
                    LicenseKey = keyName,
                    LicenseValue = value,
                    Cached = DateTime.Now
                };

                _CachedValues[keyName] = module;
                return value;
            }
        }
    }

    /// <summary>
    /// One cache entry, where Cached is the local time used for expiry.
    /// </summary>
    internal class LicenseModule
    {
        public string LicenseKey { get; set; }

        public string LicenseValue { get; set; }

        public DateTime Cached { get; set; }
    }
}
