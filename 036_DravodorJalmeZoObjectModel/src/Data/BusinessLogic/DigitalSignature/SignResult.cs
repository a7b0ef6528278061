namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DigitalSignature
{
    /// <summary>
    /// Links a signed object to the signature record made for it.
    /// </summary>
    public class SignResult
    {
        public SignResult(DS.OID objectID, DS.OID signatureRecordID)
        {
            ObjectID = objectID;
            SignatureRecordID = signatureRecordID;
        }

        public DS.OID ObjectID { get; private set; }

        public DS.OID SignatureRecordID { get; private set; }
    }
}
