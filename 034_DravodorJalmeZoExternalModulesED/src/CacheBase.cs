/*
 * Keeps a per-instance cache of objects keyed by OID on top of the event-controller base.
 * GetObject returns the cached entry or asks the derived class to build one through
 * _CreateNewObject, and _RemoveObjectFromCache drops an entry after flagging it discarded. Both
 * paths lock the same dictionary, so lookups, creation and removal are serialized across threads.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using System.Diagnostics;

using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    /// <summary>
    /// базовый класс контроллера событий
    /// </summary>
    public abstract class CacheBase : EventControllerBase
    {
        /// <summary>
        /// Keys compare through the OID equality comparer, and the dictionary itself is the lock
        /// object for every access to it.
        /// </summary>
        protected Dictionary<OID, object> _ObjectsDictionary =
            new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

        public CacheBase(ISession session, string logPrefix, TraceSource traceSource)
            : base(session, logPrefix, traceSource)
        {
        }

        /// <summary>
        /// Удаляет объект из кэша по ID  
        /// </summary>
        /// <param name="objectID">ID объекта которого необходимо удалить из кэша</param>
        protected virtual void _RemoveObjectFromCache(OID objectID)
        {
            lock(_ObjectsDictionary)
            {
                object objFromCache;
                if (_ObjectsDictionary.TryGetValue(objectID, out objFromCache))
                {
                    // Code that still holds a reference to the removed object can see the
                    // Discarded flag; an ID that is not cached is a no-op.
                    if (objFromCache is IDiscardable)
                    {
                        (objFromCache as IDiscardable).Discarded = true;
                    }
                    _ObjectsDictionary.Remove(objectID);
                }
            }
        }

        /// <summary>
        /// Создает объект по его ID
        /// </summary>
        /// <param name="objectID">ID объекта который необходимо создать</param>
        protected virtual object _CreateNewObject(OID objectID)
        {
            // Derived classes must override this, since the base version always throws and so
            // GetObject fails on any cache miss.
            throw new System.Exception(Resources.OverrideRequired);
        }

        public object GetObject(OID objectID)
        {
            object result = null;
            lock (_ObjectsDictionary)
            {
                if (_ObjectsDictionary.TryGetValue(objectID, out result))
                {
                    return result;
                }

                // Creation runs inside the lock, so other callers wait until it finishes. A null
                // result is not cached, and the next GetObject for that ID tries creation again.
                result = _CreateNewObject(objectID);
                if (result != null)
                {
                    _ObjectsDictionary.Add(objectID, result);
                }
            }
            return result;
        }


    }
}
