/*
 * Contract for recording a send record's outcome, either sent with a document ID or rejected with
 * an error.
 */
using System;


namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Ack
{
    internal interface IAckManager
    {
        void ApplyRecordSendStatus(DS.OID recordID, DateTime sentDate, string documentID);
        void ApplyRecordErrorStatus(DS.OID recordID, string errorMessage);
    }
}
