/*
 * Plain data holders for the approval sheet. ApprovalList pairs the text of an approval list with
 * the text of a digital signature. ApprovalListItem is one table row, which ApprovalSheet fills
 * through its property setters: the person's position, full name and status, plus the signer name,
 * certificate serial number and validity dates read from the signature.
 */
using System;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.Approval
{
    /// <summary>
    /// Marked serializable so serializers that require the attribute can store or pass the pair of
    /// texts; ApprovalListItem does not carry it.
    /// </summary>
    [Serializable]
    public class ApprovalList
    {
        public string ApprovalListText { get; set; }
        public string DigitalSignatureText { get; set; }

        public ApprovalList() { }
        public ApprovalList(string approvalListText, string digitalSignatureText)
        {
            this.ApprovalListText = approvalListText;
            this.DigitalSignatureText = digitalSignatureText;
        }
    }

    public class ApprovalListItem
    {
        private string _Position;
        private string _FullName;
        private string _Status;
        private string _SignerName;
        private string _SignerSerialNumber;

        public ApprovalListItem() { }
        /// <summary>
        /// Sets every field at once; the parameterless constructor leaves the strings null and both
        /// dates at DateTime.MinValue.
        /// </summary>
        public ApprovalListItem(string position, string fullName, string status,
            string signerName, string signerSerialNumber, DateTime validFrom, DateTime validTo)
        {
            _Position = position;
            _FullName = fullName;
            _Status = status;
            _SignerName = signerName;
            _SignerSerialNumber = signerSerialNumber;
            CertficateValidFrom = validFrom;
            CertficateValidTo = validTo;
        }

        public string Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        public string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public string SignerName
        {
            get { return _SignerName; }
            set { _SignerName = value; }
        }

        public string SignerSerialNumber
        {
            get { return _SignerSerialNumber; }
            set { _SignerSerialNumber = value; }
        }

        /// <summary>
        /// Stays DateTime.MinValue when the signature gave no certificate information, as does
        /// CertficateValidTo.
        /// </summary>
        public DateTime CertficateValidFrom { get; set; }
        public DateTime CertficateValidTo { get; set; }
    }
}
