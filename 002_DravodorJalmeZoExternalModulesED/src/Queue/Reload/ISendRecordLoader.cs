/*
 * Loads send records for an array of record OIDs, as ISendRecordBase items.
 */
using System.Collections.Generic;

using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Reload
{
    internal interface ISendRecordLoader
    {
        ISendRecordBase[] Load(OID[] recordIDs);
    }
}
