/*
 * Treats an array of point OIDs as a value-like key. Equality compares two arrays through
 * Arrays.Equals with OID.EqualityComparer.Instance, and the hash XORs the OID hashes of the
 * elements and caches the result after the first call.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Routes.Notifications
{
    class StepDescriptor
    {
        private DS.OID[] _PointsOIDs;
        /// <summary>
        /// -1 means "not yet computed", so a null array always hashes to -1.
        /// </summary>
        private int _HashCode = -1;
        public StepDescriptor(DS.OID[] pointsOIDs)
        {
            _PointsOIDs = pointsOIDs;
        }
        public DS.OID[] PointsOIDs
        {
            get { return _PointsOIDs; }
        }
        public override int GetHashCode()
        {
            if (_HashCode == -1 && _PointsOIDs != null)
            {
                // XOR ignores element order, so [a, b] and [b, a] hash alike, and a duplicated
                // pair cancels out: [a, a] hashes to 0.
                _HashCode = 0;
                for (int i = 0; i < _PointsOIDs.Length; i++)
                {
                    _HashCode = _HashCode ^ OID.GetHashCode(_PointsOIDs[i]);
                }
            }
            return _HashCode;
        }
        public override bool Equals(Object obj)
        {
            StepDescriptor stepDescriptor = obj as StepDescriptor;
            if (stepDescriptor == null)
                return base.Equals(obj);
            return this == stepDescriptor;
        }
        public static bool operator ==(StepDescriptor stepDescriptor1, StepDescriptor stepDescriptor2)
        {
            // This also covers the case where both are null.
            if (object.ReferenceEquals(stepDescriptor1, stepDescriptor2))
                return true;
            // The casts to object keep these null checks from calling this operator again.
            if ((object)stepDescriptor1 == null || (object)stepDescriptor2 == null)
                return false;
            return Arrays.Equals(stepDescriptor1.PointsOIDs, stepDescriptor2.PointsOIDs, OID.EqualityComparer.Instance);
        }
        public static bool operator !=(StepDescriptor stepDescriptor1, StepDescriptor stepDescriptor2)
        {
            return !(stepDescriptor1 == stepDescriptor2);
        }
    }
}
