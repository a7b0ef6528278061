/*
 * Holds an e-mail address with its display name and address type; all three are fixed at
 * construction.
 */
using System;
using System.Linq;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
    [Serializable]
    public class ContactAddress
    {
        public ContactAddress(string email, string name, string addressType)
        {
            Email = email;
            Name = name;
            AddressType = addressType;
        }

        public string Email { get; private set; }
        public string Name { get; private set; }
        public string AddressType { get; private set; }

        /// <summary>
        /// Name N, Email E and type T give "N (E), T"; String.Concat turns any null part into an
        /// empty string.
        /// </summary>
        public override string ToString()
        {
            return String.Concat(Name, " (", Email, "), ", AddressType);
        }
    }
}
