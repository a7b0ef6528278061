/*
 * Builds the list of priority records for a department's acknowledgement download. It lists the
 * department's children under PriorityRecordsForDownloadAcknowledgement and resolves their unique
 * file names through IUniqueFileNamesFromRecords.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;

using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader
{
    internal class UniqueFileNamesSourceLoader : IUniqueFileNamesSourceLoader
    {
        private IObjectDataManager _Obj;
        private IUniqueFileNamesFromRecords _UniqueFileNamesFromRecords;

        public UniqueFileNamesSourceLoader(
            IObjectDataManager obj,
            IUniqueFileNamesFromRecords uniqueFileNamesFromRecords)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            
            _UniqueFileNamesFromRecords = uniqueFileNamesFromRecords
                ?? throw new ArgumentNullException(nameof(uniqueFileNamesFromRecords));
        }
        
        public bool TryGetPriorityRecordsForDownloadKvt(DS.OID departmentID, out IUniqueFileNamesSource resultRecords)
        {
            resultRecords = null;

            var recordIDs = _Obj.GetChildren(
                departmentID,
                Settings.PriorityRecordsForDownloadAcknowledgement.Tag);

            // A null or empty child list yields false with resultRecords null, so the empty-array
            // checks further down are never reached.
            if (recordIDs == null || recordIDs.Length == 0)
            {
                return false;
            }
            
            RecordWithUniq[] uniqueNames = 
                _UniqueFileNamesFromRecords.GetRecordUniqueNames(recordIDs);

            // The wrapped array has one slot per child, which can be null for a child without a
            // unique file name.
            resultRecords = new UniqueFileNamesSource(uniqueNames);

            return true;
        }
    }
}
