/*
 * Holds one signature ID and one stamp ID, set only by the constructor, for the array passed to
 * IDocumentSendManager.Send.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces
{
    [Serializable]
    public class SignatureInfo
    {
        public SignatureInfo(DS.OID signatureOID, DS.OID stampOID)
        {
            SignatureOID = signatureOID;
            StampOID = stampOID;
        }

        public DS.OID SignatureOID { get; private set; }

        public DS.OID StampOID { get; private set; }
    } // SignatureInfo
}
