using System;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
    /// <summary>
    /// Contains an address and the address type including if it's a
    /// to, cc or bcc address. Used to unify retrieving email address
    /// information across multiple pieces of data.
    /// </summary>
    public class AddressAndType
    {
        private string address;
        private string addressType;
        private RecipientType recipientType;

        /// <summary>
        /// The email address.
        /// </summary>
        public string Address
        {
            get { return this.address; }
            set { this.address = value; }
        }

        /// <summary>
        /// The type of the address. Should uniquely identify when
        /// different addresses of the same type are being passed in
        /// a given blob of data.
        /// </summary>
        public string AddressType
        {
            get { return this.addressType; }
            set { this.addressType = value; }
        }

        /// <summary>
        /// The type of the recipient.
        /// </summary>
        public RecipientType RecipientType
        {
            get { return this.recipientType; }
            set { this.recipientType = value; }
        }


        /// <summary>
        /// Any non-null object that is not an AddressAndType compares unequal, so mixed-type
        /// collections never match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else
            {
                AddressAndType other = obj as AddressAndType;

                // The cast to object avoids calling the overloaded == operator, which would call
                // back into Equals.
                if ((object)other == null)
                {
                    return false;
                }

                return Equals(other);
            }
        }

        public bool Equals(AddressAndType p)
        {
            if ((object)p == null)
            {
                return false;
            }

            return String.Compare(this.Address, p.Address, true) == 0 && 
                    String.Compare(this.AddressType, p.AddressType, true) == 0 &&
                    this.RecipientType == p.RecipientType; 
        }

        public override int GetHashCode()
        {
            // Uses the same culture-insensitive casing as Equals, so equal instances hash alike.
            // RecipientType is left out; to/cc copies of one address share a hash. A null
            // Address or AddressType hashes as 0.
            return (this.Address == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(this.Address)) ^
                    (this.AddressType == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(this.AddressType));
        }

        public static bool operator ==(AddressAndType a, AddressAndType b)
        {
            // Also covers both sides being null, which counts as equal.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(AddressAndType a, AddressAndType b)
        {
            return !(a == b);
        }


    }
}
