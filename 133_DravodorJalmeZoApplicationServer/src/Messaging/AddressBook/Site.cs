/*
 * Remotable object handed to address-book providers at logon, giving them the caller's session and
 * a lookup of a user's addresses by type. Dispose disconnects it from .NET Remoting, so remote
 * references held by providers stop working once the owner disposes it.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook
{
    using System.Collections.Generic;
    using System.Runtime.Remoting;
    using Dravodor.JalmeZo.ApplicationServer.Implementation;

    internal class Site : MarshalByRefObject, ISite, IDisposable
    {
        #region Fields

        private readonly ISession _Session;

        #endregion

        #region .ctors

        public Site(ISession session)
        {
            _Session = session;
        }

        #endregion

        #region ISite members

        public ISession UserSession
        {
            get
            {
                return _Session;
            }
        }

        /// <summary>
        /// Flattens every array the messaging manager returns for this one user and keeps the
        /// entries whose Type equals addrType, ignoring case. Returns null when the manager returns
        /// nothing, and an empty array when no entry matches.
        /// </summary>
        public AddressDescription[] GetAddressDescriptionForUser(OID userOID, string addrType)
        {
            AddressDescription[][] addresses = _Session.MessagingManager.GetUsersAddressDescriptions(new OID[] { userOID });
            if (addresses == null || addresses.Length == 0)
            {
                return null;
            }

            List<AddressDescription> listAddress = new List<AddressDescription>();
            foreach (var descriptionsArray in addresses)
            {
                if (descriptionsArray != null && descriptionsArray.Length != 0)
                {
                    foreach (var description in descriptionsArray)
                    {
                        if (description != null && String.Compare(description.Type, addrType, true) == 0)
                        {
                            listAddress.Add(description);
                        }
                    }
                }
            }

            return listAddress.ToArray();
        }

        public void Dispose()
        {
            RemotingServices.Disconnect(this);
        }
        #endregion
    }
}
