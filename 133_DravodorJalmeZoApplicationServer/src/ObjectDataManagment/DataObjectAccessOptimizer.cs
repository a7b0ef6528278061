using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
    /// <summary>
    /// Static helper class, that "optimizes" accesses to data objects: It removes
    /// all duplicates from given <b>oids</b> and properties at the specific <b>oids</b>,
    /// so duplicates are only requested one time, but the results are correct for all
    /// specified <b>oids</b> and the correct property for each <b>oid</b>.
    /// </summary>
    /// <remarks>This class is only internally used.</remarks>
    static class DataObjectAccessOptimizer
    {
        /// <summary>
        /// Optimizes given <b>oids</b> and (<b>properties</b> at specific <b>oids</b>) to remove duplicates.
        /// </summary>
        /// <typeparam name="T">This type has to appropriately implement <see cref="Object.GetHashCode"/>
        /// and <see cref="Object.Equals"/>.</typeparam>
        /// <param name="oids"></param>
        /// <param name="properties"></param>
        /// <vmname>Optimize&lt;T&gt;</vmname>
        public static void Optimize<T>(ref DS.OID[] oids, ref T[][] properties)
        {
            // Passing null selects the default equality comparer for properties.
            Optimize<T>(ref oids, ref properties, null);
        }

        /// <summary>
        /// Optimizes given <b>oids</b> and (<b>properties</b> at specific <b>oids</b>) to remove duplicates.
        /// </summary>
        /// <typeparam name="T">This type has to appropriately implement <see cref="Object.GetHashCode"/>
        /// and <see cref="Object.Equals"/>.</typeparam>
        /// <param name="oids"></param>
        /// <param name="properties"></param>
        /// <param name="propertyEqualityComparer">The <see cref="IEqualityComparer{T}"/> to use for comparison
        /// of items of <b>properties</b>.</param>
        /// <vmname>Optimize&lt;T&gt;2</vmname>
        public static void Optimize<T>(ref DS.OID[] oids, ref T[][] properties, IEqualityComparer<T> propertyEqualityComparer)
        {
            if (oids == null)
            {
                throw new ArgumentNullException("oids");
            }
            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }
            // Each oid is paired with the property array at the same index, so both arrays must
            // match in length.
            if (oids.Length != properties.Length)
            {
                throw new ArgumentException("oids.Length != properties.Length");
            }
            if (oids.Length == 0)
            {
                // For empty input the caller's arrays are left as they are instead of being
                // replaced.
                return;
            }

            // dictionary mapping oids to property sets,
            // property sets contain properties as keys and null as well irrelevant values
            var optimizedOidPropertyDictionary = new Dictionary<DS.OID, Dictionary<T, Object>>(oids.Length,
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            // create dictionary
            for (int i = 0; i < oids.Length; i++)
            {
                var oid = oids[i];
                // A null entry in properties fails with a NullReferenceException here.
                var props = properties[i];
                // An oid with an empty property array is dropped entirely, unless the same oid
                // appears elsewhere with properties. With only empty arrays both outputs end up
                // with length zero.
                if (props.Length == 0)
                {
                    continue;
                }

                Dictionary<T, Object> propertySet;
                // Oids that compare equal under the OID equality comparer share one property set,
                // so their properties are merged. For example oids {A, B, A} with {p}, {q}, {p, r}
                // become {A, B} with {p, r}, {q}.
                if (!optimizedOidPropertyDictionary.TryGetValue(oid, out propertySet))
                {
                    // A null comparer makes the dictionary use the default equality comparer of T,
                    // which is what the two-argument overload relies on.
                    propertySet = new Dictionary<T, Object>(props.Length, propertyEqualityComparer);
                    optimizedOidPropertyDictionary.Add(oid, propertySet);
                }

                for (int j = 0; j < props.Length; j++)
                {
                    // Assigning rather than adding keeps only one entry per property, so a
                    // property requested twice for the same oid, even in separate array slots, is
                    // returned once.
                    propertySet[props[j]] = null;
                }
            }

            // optimized arrays
            oids = new DS.OID[optimizedOidPropertyDictionary.Count];
            properties = new T[optimizedOidPropertyDictionary.Count][];

            // fill optimized arrays
            int oidIndex = 0;
            // The output order follows dictionary enumeration, so callers must not assume that the
            // original oid or property order is preserved.
            foreach (var oidPair in optimizedOidPropertyDictionary)
            {
                oids[oidIndex] = oidPair.Key;
                var propertySet = oidPair.Value;
                var newProps = properties[oidIndex] = new T[propertySet.Count];
                int propsIndex = 0;
                foreach (var propPair in propertySet)
                {
                    newProps[propsIndex] = propPair.Key;
                    propsIndex++;
                }
                oidIndex++;
            }
        }
    }
}
