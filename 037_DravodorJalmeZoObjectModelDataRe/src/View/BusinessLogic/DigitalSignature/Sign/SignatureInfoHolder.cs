/*
 * Carries one signing target or subobject rule: the object to sign, the signature type to use, and
 * the attribute unique names whose linked objects are signed.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Sign
{
    public class SignatureInfoHolder
    {
        protected string[] _SubobjectAttributes;
        /// <summary>
        /// Both OIDs start as Unspecified; an unspecified type makes the signer take the type from
        /// the object itself.
        /// </summary>
        protected OID _ObjectID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        protected OID _SignatureTypeID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        public SignatureInfoHolder() { }

        public SignatureInfoHolder(OID objectID, OID signatureTypeID)
        {
            this.ObjectID = objectID;
            this.SignatureTypeID = signatureTypeID;
        }

        /// <summary>
        /// Null or empty means the rule yields no linked objects.
        /// </summary>
        public string[] SubobjectAttributes
        {
            get { return _SubobjectAttributes; }
            set { _SubobjectAttributes = value; }
        }

        public OID ObjectID
        {
            get { return _ObjectID; }
            set { _ObjectID = value; }

        }

        public OID SignatureTypeID
        {
            get { return _SignatureTypeID; }
            set { _SignatureTypeID = value; }
        }
    }
}
