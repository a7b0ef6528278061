/*
 * Reads the ResultUniqueFileName property for a list of record OIDs and returns one RecordWithUniq
 * slot per OID, in input order. GetRecordUniqueNames splits the OIDs into blocks of BLOCK_SIZE,
 * and _GetRecordsFileNames queries each block with one batched GetProperties call. A record
 * without the property leaves a null slot instead of being dropped, so positions line up with the
 * input.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader
{
    internal class UniqueFileNamesFromRecords : IUniqueFileNamesFromRecords
    {
        /// <summary>
        /// Upper bound on OIDs per GetProperties call; 120 OIDs give blocks of 50, 50 and 20.
        /// </summary>
        public const int BLOCK_SIZE = 50;
        
        private IObjectDataManager _Obj;

        public UniqueFileNamesFromRecords(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        public RecordWithUniq[] GetRecordUniqueNames(OID[] recordIDs)
        {
            if (recordIDs == null)
            {
                throw new ArgumentNullException(nameof(recordIDs));
            }

            if (recordIDs.Length == 0)
            {
                // An empty input is rejected here, so _GetRecordsFileNames never receives an empty
                // block.
                throw new ArgumentException("recordIDs.Length == 0", nameof(recordIDs));
            }
            
            var resultRecords = new List<RecordWithUniq>(recordIDs.Length);
            var blockRecordIDs = new List<OID>(BLOCK_SIZE);

            for (int i = 0; i < recordIDs.Length; i++)
            {
                var recordID = recordIDs[i];

                blockRecordIDs.Add(recordID);

                // если набралась первая пачка идентификаторов
                if (blockRecordIDs.Count == BLOCK_SIZE)
                {
                    var recordsWithUnicq1 = _GetRecordsFileNames(blockRecordIDs.ToArray());

                    for (int j = 0; j < recordsWithUnicq1.Length; j++)
                    {
                        resultRecords.Add(recordsWithUnicq1[j]);
                    }

                    // Clearing after each full block lets the list be reused; whatever is left
                    // over is handled after the loop.
                    blockRecordIDs.Clear();
                }
            }

            if (blockRecordIDs.Count > 0)
            {
                var recordsWithUnicq2 = _GetRecordsFileNames(blockRecordIDs.ToArray());
                
                for (int j = 0; j < recordsWithUnicq2.Length; j++)
                {
                    resultRecords.Add(recordsWithUnicq2[j]);
                }
            }

            // Guards that the blocks together produced exactly one entry per requested OID.
            if (resultRecords.Count != recordIDs.Length)
            {
                throw new ApplicationException(string.Format("result.Count({0}) != recordIDs.Length({1})", 
                    resultRecords.Count, recordIDs.Length));
            }

            return resultRecords.ToArray();
        }
        
        private RecordWithUniq[] _GetRecordsFileNames(OID[] recordIDs)
        {
            if (recordIDs == null)
            {
                throw new ArgumentNullException(nameof(recordIDs));
            }

            if (recordIDs.Length == 0)
            {
                throw new ArgumentException("recordIDs.Length == 0", nameof(recordIDs));
            }
            
            // One batched call covers the whole block, and the code reads allProps[i] as the
            // properties of recordIDs[i].
            var allProps = _Obj.GetProperties(
                recordIDs,
                new[]
                {
                    BaseRecord.Attributes.ResultUniqueFileName.Tag
                });

            // Slots stay null unless the property is found, so the array always has the block's
            // length.
            var resultRecords = new RecordWithUniq[recordIDs.Length];

            for (int i = 0; i < recordIDs.Length; i++)
            {
                var recProps = allProps[i];

                // A null property set for a record leaves that record's slot null.
                if (recProps == null)
                    continue;

                // Only the first property is checked, since exactly one tag was requested.
                if (recProps[0].PropertyTag.IsEquals(BaseRecord.Attributes.ResultUniqueFileName.Tag))
                {
                    RecordWithUniq record = new RecordWithUniq();

                    record.ID = recordIDs[i];
                    record.UniqueFileXML = recProps[0].Value.GetstrVal();

                    resultRecords[i] = record;
                }
            }
            
            return resultRecords;
        }
    }
}
