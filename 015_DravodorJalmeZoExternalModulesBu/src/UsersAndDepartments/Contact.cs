/*
 * Represents a contact with an ID, a category and a name, plus up to three optional e-mail
 * addresses, and turns the addresses that are set into messaging address descriptions.
 * GetAddressDescriptons checks Email1, Email2 and Email3 in that order and converts each non-null
 * one through _GetAddressDescripton, which also stamps the contact's ID on the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
    [Serializable]
    public class Contact
    {
        public Contact(OID id, OID categoryID, string name)
        {
            ID = id;
            CategoryID = categoryID;
            Name = name;
        }

        public OID ID { get; private set; }
        public OID CategoryID { get; private set; }
        public string Name { get; private set; }

        public ContactAddress Email1 { get; set; }
        public ContactAddress Email2 { get; set; }
        public ContactAddress Email3 { get; set; }

        /// <summary>
        /// Returns an empty array, not null, when all three addresses are null; with only Email2
        /// set, the result holds just one entry.
        /// </summary>
        public AddressDescription2[] GetAddressDescriptons()
        {
            List<AddressDescription2> adList = new List<AddressDescription2>();

            if (Email1 != null)
            {
                adList.Add(_GetAddressDescripton(Email1));
            }

            if (Email2 != null)
            {
                adList.Add(_GetAddressDescripton(Email2));
            }

            if (Email3 != null)
            {
                adList.Add(_GetAddressDescripton(Email3));
            }

            return adList.ToArray();
        }

        AddressDescription2 _GetAddressDescripton(ContactAddress contactAddr)
        {
            // Address, Name and Type are set through the AddressDescription view of the object,
            // while ObjectOID is set on AddressDescription2 itself.
            AddressDescription2 ad = new AddressDescription2();
            ((AddressDescription)ad).Address = contactAddr.Email;
            ((AddressDescription)ad).Name = contactAddr.Name;
            ((AddressDescription)ad).Type = contactAddr.AddressType;
            ad.ObjectOID = ID;

            return ad;
        }
    }
}
