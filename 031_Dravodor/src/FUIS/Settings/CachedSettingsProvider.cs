/*
 * Caches settings values in memory, keyed by section name, and defers writes to the base XML
 * provider. GetPropertyValues serves a section from the static store when it is there; otherwise
 * it loads the section from the base class and caches it. While IsCached is true,
 * SetPropertyValues only replaces the cached section and then arms a one-shot 15-minute timer.
 * When the timer fires, SaveAll replays every cached section through the last instance that
 * received a write, with caching switched off so the calls reach the base class. The store, timer
 * and last-known provider are static, so all instances share them.
 */
#region *** using ***
using System.Collections.Generic;
using System.Configuration;
using System.Xml;
using System.Threading;
using System.Globalization;

using Dravodor.FUIS.LogFile;

using Trace = System.Diagnostics.Trace;
#endregion

namespace Dravodor.FUIS.Settings
{
    public class CachedSettingsProvider
    : SettingsProviderEx
    {
        #region types
        /// <summary>
        /// Keeps the context a section was written with next to its values, so SaveAll can later
        /// replay both to the base provider.
        /// </summary>
        class SettingsHolder
        {
            public SettingsContext Context;
            public SettingsPropertyValueCollection Values;
        }
        #endregion

        #region static fields
        /// <summary>
        /// Set on every SetPropertyValues call. SaveAll flushes all sections through this one
        /// instance and does nothing while it is null.
        /// </summary>
        static CachedSettingsProvider _LastKnownCachedSettingsProvider = null;
        /// <summary>
        /// Guards creation and disposal of _Timer; whenever both locks are held, _Store's lock is
        /// taken first.
        /// </summary>
        static object _TimerLock = new object();
        /// <summary>
        /// Non-null while a flush is pending; null means the next write starts a new countdown.
        /// </summary>
        static Timer _Timer = null;
        /// <summary>
        /// Shared by all instances and keyed by the encoded section name from GetSectionName.
        /// </summary>
        static Dictionary<string, SettingsHolder> _Store = new Dictionary<string, SettingsHolder>();
        #endregion


        #region ctor
        public CachedSettingsProvider()
        : base()
        {
            // Caching is on by default; SaveAll switches it off only while a flush runs.
            IsCached = true;
        }
        #endregion

        #region properties
        public bool IsCached
        {
            get;
            set;
        }
        #endregion

        #region static functions
        /// <summary>
        /// Logs each value's name, serialized value and IsDirty/Deserialized flags to the "csp"
        /// log, printing 'null' when nothing is serialized.
        /// </summary>
        static private void _DumpProperties(SettingsPropertyValueCollection properties)
        {
            foreach (SettingsPropertyValue spv in properties)
            {
                LogFile.LogFile.Instance("csp").Write(string.Format("         {0} = ", spv.Name));
                if (spv.SerializedValue == null)
                {
                    LogFile.LogFile.Instance("csp").WriteLine("'null'. IsDirty = '{0}'. Deserialized = {1}", spv.IsDirty, spv.Deserialized);
                }
                else
                {
                    LogFile.LogFile.Instance("csp").WriteLine("'{0}'. IsDirty = '{1}. Deserialized = {2}'", spv.SerializedValue, spv.IsDirty, spv.Deserialized);
                }
            }
        }
        #endregion

        #region *** SettingsProvider overrides ***
        #region public
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
        {
            SettingsPropertyValueCollection readValues = null;

            if (IsCached == false)
            {
                readValues = base.GetPropertyValues(context, properties);
            }

            SettingsHolder cachedHolder;
            string hash = GetSectionName(context);
            if (!string.IsNullOrEmpty(hash))
            {
                lock (_Store)
                {
                    if (_Store.TryGetValue(hash, out cachedHolder))
                    {
                        readValues = new SettingsPropertyValueCollection();

                        // A cached empty section answers every request with an empty collection,
                        // whichever properties were asked for.
                        if (cachedHolder.Values.Count == 0)
                        {
                            return readValues;
                        }

                        foreach (SettingsProperty setting in properties)
                        {
                            string key = setting.Name;

                            bool isDirty = cachedHolder.Values[key].IsDirty;

                            SettingsPropertyValue spv = new SettingsPropertyValue(setting);

                            // Dirty entries are copied by their live PropertyValue, others by
                            // SerializedValue so the new value deserializes it on first access;
                            // either way the copy is handed out clean.
                            if (isDirty)
                            {
                                spv.PropertyValue = cachedHolder.Values[key].PropertyValue;
                            }
                            else
                            {
                                spv.SerializedValue = cachedHolder.Values[key].SerializedValue;
                            }

                            spv.IsDirty = false;

                            readValues.Add(spv);
                        }
                        return readValues;
                    }
                }
            }

            // If we were not in cache, we need to load them
            readValues = base.GetPropertyValues(context, properties);
            // On a cache miss the freshly loaded collection itself becomes the cache entry, so
            // later reads copy from it.
            cachedHolder = new SettingsHolder();
            cachedHolder.Context = context;
            cachedHolder.Values = readValues;
            lock (_Store)
            {
                _Store[hash] = cachedHolder;
            }
            return readValues;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
        {
            try
            {
                lock (_Store)
                {
                    // Recorded before anything else, even on write-through calls, so SaveAll knows
                    // which instance to flush through.
                    _LastKnownCachedSettingsProvider =this;
                }

                string hash;

                // During a flush SaveAll has set IsCached to false, so its calls land here and go
                // to the base class.
                if (IsCached == false)
                {
                    base.SetPropertyValues(context, values);
                    return;
                }

                hash = GetSectionName(context);
                if (!string.IsNullOrEmpty(hash))
                {
                    SettingsHolder cachedHolder = new SettingsHolder();
                    cachedHolder.Context = context;
                    cachedHolder.Values = values;
                    lock (_Store)
                    {
                        // Replaces the whole section with the caller's collection; nothing reaches
                        // disk until the timer or SaveAll runs.
                        _Store[hash] = cachedHolder;
                    }
                    return;
                }
                // Without a section name the values cannot be cached, so they are written through.
                base.SetPropertyValues(context, values);
            }
            finally
            {
                // Runs on every path, including write-through, so any write arms the flush timer
                // if it is not already armed.
                _RefreshTimer();
            }
        }
        #endregion
        #endregion

        #region priv
        static private void _RefreshTimer()
        {
            lock (_TimerLock)
            {
                // Later writes do not extend the countdown: a write made 14 minutes after the
                // first is flushed about one minute later.
                if (_Timer != null)
                {
                    // timer is running. so do not need to restart it
                    return;
                }

                // Created with no due time; the Change call below sets a single 15-minute delay.
                _Timer = new Timer(_TimerThreadProcedure);

                // Call _TimerThreadProcedure after 900 seconds (== 15 min). And do not restart automatically.
                _Timer.Change(15 * 60 * 1000, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. SaveAll's nested SetPropertyValues calls still see _Timer
        /// set, so they do not arm a new one; clearing it afterwards lets the next write start a
        /// fresh countdown.
        /// </summary>
        static private void _TimerThreadProcedure(object state)
        {
            lock (_Store)
            {
                SaveAll();
                lock (_TimerLock)
                {
                    _Timer.Dispose();
                    _Timer = null;
                }
            }
        }
        #endregion

        #region priv static
        /// <summary>
        /// "group.key" when a key is set, else just the group, escaped by
        /// XmlConvert.EncodeLocalName; e.g. group "Main" and key "A B" give "Main.A_x0020_B".
        /// </summary>
        private static string GetSectionName(SettingsContext context)
        {
            string group = (string)context["GroupName"];
            string key = (string)context["SettingsKey"];

            string retVal = group;

            if (!string.IsNullOrEmpty(key))
            {
                retVal = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}", group, key);
            }

            return XmlConvert.EncodeLocalName(retVal);
        }
        #endregion

        #region public static
        /// <summary>
        /// Can be called directly or from the timer; it holds _Store's lock throughout, so reads
        /// and writes on other threads wait until the flush ends.
        /// </summary>
        static public void SaveAll()
        {
            lock (_Store)
            {
                if (_LastKnownCachedSettingsProvider == null)
                    return;

                /**
                 * There could be a situation, like an exception that is thrown while writing config,
                 * and we then rethrow the exception we caught. When this happens, we are gonna call SaveAll again
                 * => there would be infinite loop. For this reason, we have this workaround.
                 * */
                bool tmpFlushLock = _LastKnownCachedSettingsProvider.IsCached;
                if (tmpFlushLock == false)
                    return;

                // With caching off, the SetPropertyValues calls below reach the base class instead
                // of going back into _Store.
                _LastKnownCachedSettingsProvider.IsCached = false;
                try
                {
                    foreach (KeyValuePair<string, SettingsHolder> holder in _Store)
                    {
                        // Marks every value dirty, so cached reads after the flush take
                        // PropertyValue rather than SerializedValue.
                        _MakeDirty(holder.Value.Values);

                        // If we fail to save the settings, we retry after a while
                        // It may happen in case user copies his hard-drive on VMWare
                        for (int i = 0; i < 3; ++i)
                        {
                            try
                            {
                                // Each section goes out with the context it was cached under,
                                // through the last-known provider, whichever instance cached it.
                                _LastKnownCachedSettingsProvider.SetPropertyValues(holder.Value.Context, holder.Value.Values);
                                break;
                            }
                            catch
                            {
                            }
                            // Reached only after a failed attempt; after three failures the
                            // section is skipped without error and the loop moves on.
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                }
                finally
                {
                    // Switches caching back on, so later writes are cached again.
                    _LastKnownCachedSettingsProvider.IsCached = tmpFlushLock;
                }
            }
        }

        /// <summary>
        /// Changes the collection in place, so the cached holder that shares it sees the flags.
        /// </summary>
        static void _MakeDirty(SettingsPropertyValueCollection values)
        {
            foreach (SettingsPropertyValue pv in values)
            {
                pv.IsDirty = true;
            }
        }
        #endregion
    }
}
