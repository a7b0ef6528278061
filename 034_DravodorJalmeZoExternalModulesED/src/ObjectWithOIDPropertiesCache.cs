/*
 * Fetches, once per instance, a fixed set of properties of one object and caches the OID-valued
 * ones by tag. Derived classes name the tags in _RequestedProperties and may override
 * _DetectProperty to take the remaining values. _TryGetSpecificObjectID and _GetSpecificObjectID
 * trigger the fetch on first use and then read the cached map.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using OID = DS.OID;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    /// <summary>
    /// Класс для кэширования запроса свойств объекта.
    /// </summary>
    public abstract class ObjectWithOIDPropertiesCache : ObjectWithOIDAndSession
    {
        /// <summary>
        /// Set once the fetch has run, even if it returned nothing, so the request is never
        /// repeated for this instance.
        /// </summary>
        private bool _DetectPropertiesDone;
        protected abstract TPropertyTag[] _RequestedProperties { get; }

        private object _LockRoot = new object();

        private Dictionary<TPropertyTag, OID> _Attribs2IDs =
            new Dictionary<TPropertyTag, OID>(PropertyTag.EqualityComparer.Instance);
        
        public ObjectWithOIDPropertiesCache(OID objectID, ISession session)
            : base(objectID, session)
        {
        }

        protected virtual void _DetectProperty(ObjectProperty property)
        {
        }

        protected void _DetectProperties()
        {
            // The flag is checked before the lock and again inside it, so concurrent first callers
            // fetch only once.
            if (_DetectPropertiesDone) return;

            lock (_LockRoot)
            {
                if (_DetectPropertiesDone) return;

                // запрашиваем нужные нам свойства
                TPropertyTag[] requestedProps = _RequestedProperties;
                ObjectProperty[] resultProperties = _Session.ObjectDataManager.GetProperties(_ObjectID,
                                                                                             requestedProps);

                _Attribs2IDs.Clear();
                // A null result leaves the map empty, and later lookups then report every tag as
                // missing.
                if (resultProperties != null)
                {
                    // Results must match the request position by position, so a length difference
                    // aborts before anything is stored.
                    if (requestedProps.Length != resultProperties.Length)
                        throw new ApplicationException(String.Format("Fatal exception: properties.Lenght={0}, resultProperties.Length={1}", requestedProps.Length, resultProperties.Length));
                    for (int i = 0; i < requestedProps.Length; i++)
                    {
                        // A returned tag that differs from the one requested at that position is
                        // skipped.
                        if (PropertyTag.Equals(resultProperties[i].PropertyTag, requestedProps[i]))
                        {
                            // Only tags whose Type is 0x0F00 are stored as OIDs; every other
                            // matching property goes to _DetectProperty.
                            if (resultProperties[i].PropertyTag.Type == 0x0F00)
                            {
                                OID propOID = resultProperties[i].Value.GetoidVal();
                                _Attribs2IDs[resultProperties[i].PropertyTag] = propOID;
                            }
                            else
                            {
                                _DetectProperty(resultProperties[i]);
                            }
                        }
                    }
                }
                _DetectPropertiesDone = true;
            }
        }

        protected bool _TryGetSpecificObjectID(TPropertyTag propertyTag, out OID objectOID)
        {
            _DetectProperties();
            return _Attribs2IDs.TryGetValue(propertyTag, out objectOID);
        }

        protected OID _GetSpecificObjectID(TPropertyTag propertyTag)
        {
            _DetectProperties();

            OID relativeObjectID;
            if (!_Attribs2IDs.TryGetValue(propertyTag, out relativeObjectID))
            throw new KeyNotFoundException(string.Format("Property 0x{0:X} not found", PropertyTag.ToInt32(propertyTag)));
            return relativeObjectID;
        }
    }
}
