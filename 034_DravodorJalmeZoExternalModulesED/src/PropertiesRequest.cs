/*
 * Holds selected properties of one object in a tag-keyed map and serves them through typed
 * getters. Built with a data manager, it fetches lazily on the first read. Built with properties
 * that were already fetched, it fills the map at construction and never queries. Every getter
 * calls RequestProperties first, so the map is filled before any lookup.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer;

using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    public class PropertiesRequest
    {
        protected OID _ObjectID;
        protected IObjectDataManager _Obj;
        protected TPropertyTag[] _RequestedProperties;
        /// <summary>
        /// Becomes true only after a successful fill, so a failed fetch leaves it false and the
        /// next read retries.
        /// </summary>
        protected bool _PropertiesRequested = false;

        protected Dictionary<TPropertyTag, ObjectProperty> _Props =
            new Dictionary<TPropertyTag, ObjectProperty>(PropertyTag.EqualityComparer.Instance);

        public PropertiesRequest(OID objectID, IObjectDataManager obj, params TPropertyTag[] requestedProperties)
        {
            _ObjectID = objectID;
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            _RequestedProperties = requestedProperties ?? throw new ArgumentNullException(nameof(requestedProperties));
        }

        /// <summary>
        /// Leaves _Obj unset. The fill sets _PropertiesRequested, so RequestProperties never calls
        /// _Obj afterwards.
        /// </summary>
        public PropertiesRequest(OID objectID, TPropertyTag[] requestedProperties, ObjectProperty[] objectProps)
        {
            _ObjectID = objectID;
            _RequestedProperties = requestedProperties ?? throw new ArgumentNullException("propTags");
            _FillPropertiesDictionary(requestedProperties, objectProps);
        }

        protected void _FillPropertiesDictionary(TPropertyTag[] propTags, params ObjectProperty[] objectProps)
        {
            // A null array means the object was not found, so ObjectNotExists is thrown with its
            // OID.
            if (objectProps == null)
                throw new ObjectNotExists(String.Format("Object {0} does not exist!", Converters.OID.ToString(_ObjectID)));
            
            for (int i = 0; i < propTags.Length; i++)
            {
                TPropertyTag propertyTag = propTags[i];
                // objectProps must align with propTags by position and be at least as long. An
                // entry whose tag differs from the requested one, as for a missing property, is
                // left out of the map.
                ObjectProperty objProp = objectProps[i];
                if (objProp.PropertyTag.IsEquals(propertyTag))
                {
                    _Props[propertyTag] = objProp;
                }
            }
            
            _PropertiesRequested = true;
        }

        public void RequestProperties()
        {
            if (!_PropertiesRequested)
            {
                ObjectProperty[] rawProperties = _Obj.GetProperties(_ObjectID, _RequestedProperties);
                _FillPropertiesDictionary(_RequestedProperties, rawProperties);
            }
        }

        public ObjectProperty this[TPropertyTag tag]
        {
            get
            {
                RequestProperties();
                try
                {
                    return _Props[tag];
                }
                catch (KeyNotFoundException)
                {
                    // Rethrows with a resource message that names the tag and the object, in place
                    // of the bare dictionary error.
                    throw new KeyNotFoundException(String.Format(Resources.PropertyNotFound, tag.ToStringRepresentation(), _ObjectID.ToStringRepresentation()));
                }
            }
        }

        /// <summary>
        /// Like each typed getter below, this goes through the indexer, so it throws
        /// KeyNotFoundException when the tag is absent.
        /// </summary>
        public OID GetValueOID(TPropertyTag tag)
        {
            return this[tag].Value.GetoidVal();
        }

        public OID[] GetValueOIDs(TPropertyTag tag)
        {
            return this[tag].Value.GetMVoidVal();
        }

        public string GetValueString(TPropertyTag tag)
        {
            return this[tag].Value.GetstrVal();
        }

        public Int32 GetValueInt(TPropertyTag tag)
        {
            return this[tag].Value.GetlVal();
        }

        public DateTime GetValueDate(TPropertyTag tag)
        {
            // The stored value is read as a Windows file time and converted to a DateTime in local
            // time.
            return DateTime.FromFileTime(this[tag].Value.GettVal()).ToLocalTime();
        }

        public bool TryGetValue(TPropertyTag tag, out OID oidValue)
        {
            RequestProperties();
            // On a miss the out value is Converters.OID.Unspecified, never the caller's value.
            oidValue = Converters.OID.Unspecified;
            ObjectProperty prop;
            if (_Props.TryGetValue(tag, out prop))
            {
                oidValue = prop.Value.GetoidVal();
                return true;
            }

            return false;
        }

        public bool TryGetValue(TPropertyTag tag, out OID[] oidsValue)
        {
            RequestProperties();
            // On a miss the out array is null.
            oidsValue = null;
            ObjectProperty prop;
            if (_Props.TryGetValue(tag, out prop))
            {
                oidsValue = prop.Value.GetMVoidVal();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the indexer, a missing tag returns false instead of throwing.
        /// </summary>
        public bool TryGetPropertyValue(TPropertyTag tag, out ObjectProperty property)
        {
            RequestProperties();
            return _Props.TryGetValue(tag, out property);
        }
    }
}
