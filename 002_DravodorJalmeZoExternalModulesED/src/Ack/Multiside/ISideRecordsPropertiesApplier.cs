/*
 * Contract for applying a unique file-name key to the side records of one main record, using a
 * supplied object data manager.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Ack.Multiside
{
    internal interface ISideRecordsPropertiesApplier
    {
        void ApplyUniqueFileNameToSideRecords(IObjectDataManager obj, OID mainRecordID, string fileNameUniqueKey);
    }
}
