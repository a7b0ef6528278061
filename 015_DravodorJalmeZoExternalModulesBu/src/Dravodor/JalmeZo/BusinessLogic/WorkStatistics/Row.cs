/*
 * Carries work totals for a pairing of user and acting user (review count, total review time and
 * total modifications) as public, mutable fields of a serializable class.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics
{
    [Serializable()]
    public class Row
    {
        public OID UserOID;
        public OID ActingUserOID;
        public Int32 ReviewCount;
        public TimeSpan TotalReviewTime;
        public Int64 TotalModifications;

        public Row(OID userOID, OID actingUserOID, Int32 reviewCount, TimeSpan totalReviewTime, Int64 totalModifications)
        {
            UserOID = userOID;
            ActingUserOID = actingUserOID;
            ReviewCount = reviewCount;
            TotalReviewTime = totalReviewTime;
            TotalModifications = totalModifications;
        }

        /// <summary>
        /// Leaves ReviewCount, TotalReviewTime and TotalModifications at their defaults (0,
        /// TimeSpan.Zero and 0), so the row starts with empty totals.
        /// </summary>
        public Row(OID userOID, OID actingUserOID)
        {
            UserOID = userOID;
            ActingUserOID = actingUserOID;
        }

    }
}
