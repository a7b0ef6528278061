/*
 * Exposes a server session's user address lookups through a remotable object. The highest-priority
 * lookups pass straight through to the session's address store. The list lookups first find the
 * user's address record and return null when no record matches the OID.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging;

using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses
{
    class UsersAddressesManager : MarshalByRefObject,  IUsersAddressesManager
    {
        readonly ServerSession _ServerSession;

        public UsersAddressesManager(ServerSession serverSession)
        {
            _ServerSession = serverSession;
        }

        /// <summary>
        /// Returning null from InitializeLifetimeService gives the remoting object an unlimited
        /// lease, so a proxy held by a client keeps reaching it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // Do not remove this code! Otherwise the lease will expire immediately because of reconfigure lease.
            return null;
        }

        public AddressDescription2 GetHighestPriorityExternalMailAccount(DS.OID userOID)
        {
            return _ServerSession.UsersAddresses.GetHighestPriorityExternalMailAccount(userOID);
        }

        public AddressDescription2 GetHighestPriorityInternalMailAccount(DS.OID userOID)
        {
            return _ServerSession.UsersAddresses.GetHighestPriorityInternalMailAccount(userOID);
        }

        public AddressDescription2[] GetInternalMailAccounts(DS.OID userOID)
        {
            UserAddresses userAddresses = _ServerSession.UsersAddresses.GetUserAddressesByOID(userOID);

            if (userAddresses == null)
            {
                return null;
            }
            return userAddresses.InternalAccounts;
        }

        public AddressDescription2[] GetExternalMailAccounts(DS.OID userOID)
        {
            UserAddresses userAddresses = _ServerSession.UsersAddresses.GetUserAddressesByOID(userOID);

            if (userAddresses == null)
            {
                return null;
            }

            // Each external account entry is wrapped in a new AddressDescription2, so a known user
            // with no external accounts gets an empty array, while an unknown OID gets null.
            List<AddressDescription2> ret = new List<AddressDescription2>();

            foreach (ExternalAccountUserAddress externalAccount in userAddresses.ExternalAccounts)
            {
                ret.Add(new AddressDescription2(externalAccount));
            }

            return ret.ToArray();
        }
    }
}
