/*
 * Adds a second identifier for a user on top of AddressDescription2. Unlike ObjectOID, it is
 * stored exactly as given, with no normalisation. Equals checks the user identifier only when the
 * other object is also an AddressDescription3. Against any other object it falls back to
 * AddressDescription2's rules, which compare address fields and ObjectOID.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    [Serializable]
    public class AddressDescription3 : AddressDescription2
    {
        /// <summary>
        /// Has no initializer. Constructors that take no user identifier leave it at the type's
        /// default value.
        /// </summary>
        DS.OID _UserOID;

        public AddressDescription3(string address, string addressType, string addressName, DS.OID addressOID)
            : base(address, addressType, addressName, addressOID)
        {
        }
        
        public AddressDescription3(string address, string addressType, string addressName, DS.OID addressOID, DS.OID userOID)
            :
            base(address, addressType, addressName, addressOID)
        {
            _UserOID = userOID;
        }

        public AddressDescription3(string address, string addressType, string addressName)
            :
            base(address, addressType, addressName)
        {
        }

        public AddressDescription3(string address, string addressType)
            :
            base(address, addressType)
        {
        }

        /// <summary>
        /// Copies address, type and name but no identifier from the source.
        /// </summary>
        public AddressDescription3(AddressDescription addressDescription)
            :
            base(addressDescription.Address, addressDescription.Type, addressDescription.Name)
        {

        }

        /// <summary>
        /// Unlike the AddressDescription overload, this one also carries over ObjectOID. UserOID
        /// stays unset.
        /// </summary>
        public AddressDescription3(AddressDescription2 addressDescription2)
            :
            base(addressDescription2.Address, addressDescription2.Type, addressDescription2.Name, addressDescription2.ObjectOID)
        {

        }


        public AddressDescription3()

        {
        }

        public DS.OID UserOID
        {
            get
            {
                return _UserOID;
            }
            set
            {
                _UserOID = value;                
            }
        }

        /// <summary>
        /// Always formats with a space, for example "Ann &lt;a@x&gt;". It does not collapse blank
        /// parts as the base ToString does, so a blank name yields " &lt;a@x&gt;".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} <{1}>", Name, Address);
        }

        public static bool operator ==(AddressDescription3 a, AddressDescription3 b)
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

        public static bool operator !=(AddressDescription3 a, AddressDescription3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            AddressDescription3 addressDescription = obj as AddressDescription3;
            if (addressDescription == null)
            {
                // When the other object is a plain AddressDescription2, UserOID is ignored and
                // only the base rules decide.
                return base.Equals(obj);
            }            
            return base.Equals(obj) && DS.OIDExtensions.IsEquals(UserOID, addressDescription.UserOID);
        }

        public override int GetHashCode()
        {
            // Mixes UserOID into the base hash with XOR, the same way the base mixes in ObjectOID.
            return base.GetHashCode() ^ UserOID.GetHashCode();
        }
    }



}
