/*
 * Extends an address description with an object identifier that takes part in display-independent
 * equality and hashing. Every assignment goes through the ObjectOID setter, which turns empty or
 * unspecified values into OID.Unspecified, so no-identifier has a single representation. Equality
 * needs both the base comparison and a matching identifier. The == operator settles the null and
 * same-instance cases itself before calling Equals, and GetHashCode XORs the base hash with the
 * identifier hash.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    [Serializable]
    public class AddressDescription2 : AddressDescription
    {
        /// <summary>
        /// Starts as Unspecified so that every constructor that takes no identifier leaves a
        /// defined value behind.
        /// </summary>
        DS.OID _ObjectOID = OID.Unspecified;
        public AddressDescription2(string address, string addressType, string addressName, DS.OID oid)
            :
            base(address, addressType, addressName)
        {
            // This goes through the property setter, so an empty identifier passed here is also
            // stored as Unspecified.
            ObjectOID = oid;
        }

        public AddressDescription2(string address, string addressType, string addressName)
            :
            base(address, addressType, addressName)
        {
        }

        public AddressDescription2(string address, string addressType)
            :
            base(address, addressType)
        {
        }

        /// <summary>
        /// Copies only address, type and name, so an identifier on the source object is not carried
        /// over.
        /// </summary>
        public AddressDescription2(AddressDescription addressDescription)
                :
            base(addressDescription.Address, addressDescription.Type, addressDescription.Name)
        {
            
        }

        public AddressDescription2()

        {            
        }

        public DS.OID ObjectOID
        {
            get
            {
                return _ObjectOID;
            }
            set
            {
                if (OID.IsEmptyOrUnspecified(value))
                {
                    _ObjectOID = OID.Unspecified;
                    return;
                }
                _ObjectOID = value;
            }
        }

        /// <summary>
        /// For example, Name "Ann" with Address "a@x" gives "Ann&lt;a@x&gt;" with no space. A blank
        /// name, or a name equal to the address, gives just the address. A blank address gives just
        /// the name.
        /// </summary>
        public override string ToString()
        {
            if (Name == this.Address)
            {
                return Address;
            }
            if (string.IsNullOrWhiteSpace(Name))
            {
                return Address;
            }
            if (string.IsNullOrWhiteSpace(Address))
            {
                return Name;
            }
            return string.Format("{0}<{1}>", Name, Address);
        }

        public static bool operator ==(AddressDescription2 a, AddressDescription2 b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }

        public static bool operator !=(AddressDescription2 a, AddressDescription2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            AddressDescription2 addressDescription = obj as AddressDescription2;
            if (addressDescription == null)
            {
                // A plain AddressDescription carries no identifier, so it never equals this type.
                return false;
            }
            // The base comparison is still required, so two objects with equal identifiers but
            // different address fields are unequal.
            return base.Equals(obj) && DS.OIDExtensions.IsEquals(ObjectOID, addressDescription.ObjectOID);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ ObjectOID.GetHashCode();
        }
    }
}
