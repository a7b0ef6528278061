/*
 * Wraps a step's point OIDs so the step can serve as a dictionary key. Equality compares the
 * arrays with the OID comparer, and the hash is the XOR of the element hashes, computed once and
 * cached.
 */
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using TLibrary = Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.StepClose
{
    /// <summary>
    /// Класс вспомогательный - определитель этапа
    /// </summary>
    internal class StepDescriptor
    {
        public StepDescriptor(OID[] pointsOIDs)
        {
            _PointsOIDs = pointsOIDs;
        }

        private OID[] _PointsOIDs;

        public OID[] PointsOIDs
        {
            get { return _PointsOIDs; }
        }

        /// <summary>
        /// -1 means "not computed". A null array keeps returning -1, and a XOR that happens to
        /// equal -1 is simply recomputed on each call.
        /// </summary>
        private int _HashCode = -1;

        public override int GetHashCode()
        {
            if (_HashCode == -1)
            {
                if (_PointsOIDs != null)
                {
                    _HashCode = 0;

                    for (int i = 0; i < _PointsOIDs.Length; i++)
                    {
                        _HashCode ^= Converters.OID.GetHashCode(_PointsOIDs[i]);
                    }
                }
            }

            return _HashCode;
        }

        public override bool Equals(object obj)
        {
            StepDescriptor desc = obj as StepDescriptor;
            // Arguments that are not a StepDescriptor fall back to object equality.
            if (desc == null)
                return base.Equals(obj);

            return this == desc;
        }

        public static bool operator ==(
	        StepDescriptor stepDescriptor1, StepDescriptor stepDescriptor2)
        {
            // The same reference, or both null, counts as equal; exactly one null counts as
            // unequal.
            if (object.ReferenceEquals(stepDescriptor1, stepDescriptor2))
                return true;

            if (object.ReferenceEquals(stepDescriptor1, null) ||
                object.ReferenceEquals(stepDescriptor2, null))
                return false;

            return TLibrary.Arrays.Equals(
                stepDescriptor1.PointsOIDs, stepDescriptor2.PointsOIDs, Converters.OID.EqualityComparer.Instance
                    );
        }

        public static bool operator !=(
	        StepDescriptor stepDescriptor1, StepDescriptor stepDescriptor2)
        {
            return !(stepDescriptor1 == stepDescriptor2);
        }
    }
}
