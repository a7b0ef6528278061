/*
 * Keeps a directory search result's properties in serializable form as a names array and a
 * parallel values array, set directly or copied from a ResultPropertyCollection. Lookups by name
 * go through a case-insensitive dictionary that is not serialized and is rebuilt from the two
 * arrays on each lookup. Null arrays or arrays of different lengths make lookups report a missing
 * name instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces {
    [Serializable]
    public class ActiveDirectoryResultPropertyCollection {
        string[] _PropertyNames;
        ActiveDirectoryResultPropertyValueCollection[] _PropertyValues;

        /// <summary>
        /// Skipped by serialization, so it is null after deserialization until the next lookup
        /// creates it.
        /// </summary>
        [NonSerialized]
        Dictionary<string, ActiveDirectoryResultPropertyValueCollection> _MappedValues;

        public ActiveDirectoryResultPropertyCollection(string[] propertyNames, ActiveDirectoryResultPropertyValueCollection[] propertyValues) {
            _PropertyNames = propertyNames;
            _PropertyValues = propertyValues;
        }

        /// <summary>
        /// A null collection leaves both arrays empty, so every lookup misses.
        /// </summary>
        public ActiveDirectoryResultPropertyCollection(ResultPropertyCollection coll) {
            List<string> names = new List<string>();
            List<ActiveDirectoryResultPropertyValueCollection> values = new List<ActiveDirectoryResultPropertyValueCollection>();

            if (coll != null) {
                foreach (string name in coll.PropertyNames) {
                    names.Add(name);
                    values.Add(new ActiveDirectoryResultPropertyValueCollection(coll[name]));
                }
            }

            _PropertyNames = names.ToArray();
            _PropertyValues = values.ToArray();
        }

        #region Properties

        public System.Collections.ICollection PropertyNames {
            get { return _PropertyNames; }
        }

        public System.Collections.ICollection Values {
            get { return _PropertyValues; }
        }

        /// <summary>
        /// Returns null for an unknown name instead of throwing.
        /// </summary>
        public ActiveDirectoryResultPropertyValueCollection this[string name] {
            get {
                ActiveDirectoryResultPropertyValueCollection ret;
                if (!_TryGetValue(name, out ret))
                    return null;
                return ret;
            }
        }

        internal bool _TryGetValue(string name, out ActiveDirectoryResultPropertyValueCollection res) {
            if (_PropertyNames == null
                || _PropertyValues == null
                || _PropertyNames.Length != _PropertyValues.Length) {
                res = null;
                return false;
            }

            _CreateOrFillDictionary();
            return _MappedValues.TryGetValue(name, out res);
        }

        /// <summary>
        /// Names that differ only in case make Add throw ArgumentException; with names
        /// {"cn","mail"}, a lookup of "CN" finds the first value collection.
        /// </summary>
        internal void _CreateOrFillDictionary() {
            if (_MappedValues == null)
                _MappedValues = new Dictionary<string, ActiveDirectoryResultPropertyValueCollection>(StringComparer.OrdinalIgnoreCase);
            else
                _MappedValues.Clear();

            for (int i = 0; i < _PropertyNames.Length; ++i) {
                _MappedValues.Add(_PropertyNames[i], _PropertyValues[i]);
            }
        }

        #endregion

        /// <summary>
        /// Uses the same checks as the indexer but only reports whether the name is present.
        /// </summary>
        public bool Contains(string propertyName) {
            ActiveDirectoryResultPropertyValueCollection res;
            return _TryGetValue(propertyName, out res);
        }
    }
}
