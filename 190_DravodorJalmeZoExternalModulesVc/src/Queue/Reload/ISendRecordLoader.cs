/*
 * Contract for turning send record IDs into queue items.
 */
using System.Collections.Generic;


namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Queue.Reload
{
    internal interface ISendRecordLoader
    {
        ISendRecordBase[] Load(DS.OID[] recordIDs);
    }
}
