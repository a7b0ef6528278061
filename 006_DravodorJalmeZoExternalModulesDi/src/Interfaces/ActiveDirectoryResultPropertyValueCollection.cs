/*
 * Holds one property's values as a serializable object array, either taken as given or copied
 * entry by entry from a ResultPropertyValueCollection, where a null collection gives an empty
 * array.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces {
    [Serializable]
    public class ActiveDirectoryResultPropertyValueCollection {
        public object[] _Objects;

        public ActiveDirectoryResultPropertyValueCollection(object[] objects) {
            _Objects = objects;
        }

        public ActiveDirectoryResultPropertyValueCollection(ResultPropertyValueCollection coll) {
            List<object> objects = new List<object>();

            if (coll != null)
                foreach (object obj in coll) {
                    objects.Add(obj);
                }

            _Objects = objects.ToArray();
        }

        /// <summary>
        /// An index outside the array throws IndexOutOfRangeException.
        /// </summary>
        public object this[int index] {
            get {
                return _Objects[index];
            }
        }
    }
}
