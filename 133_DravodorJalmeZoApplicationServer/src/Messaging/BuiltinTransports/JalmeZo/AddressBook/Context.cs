/*
 * Resolves names by reading the login and display name of every user in one GetProperties call,
 * then prefix-matching each requested name against them, case-insensitively under the solution
 * culture. ResolveNames2 gathers every match for each name, and ResolveNames reduces that to the
 * first match. Address lookups for a user are passed on to the site, and Dispose drops the site
 * reference.
 */
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.BuiltinTransports.JalmeZo.AddressBook
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;

    /// <summary>
    /// Address-book context for the built-in transport; resolves names against every user account
    /// and tags each match with address type "JALMEZO".
    /// </summary>
    internal class Context : Implementation.XInterface, IContext
    {
        #region Properties

        /// <summary>
        /// Set at construction by Provider.Logon and cleared on Dispose; every method reads it.
        /// </summary>
        private ISite _Site
        {
            get;
            set;
        }

        #endregion

        #region .ctors

        internal Context(ISite site)
        {
            _Site = site;
        }

        #endregion

        /// <summary>
        /// A null input throws from ResolveNames2 before its length is read here; names without a
        /// match keep a null entry.
        /// </summary>
        public bool[] ResolveNames(string[] addressDisplayNames, out AddressDescription[] oneOffAddresses)
        {
            AddressDescription2[][] __oneOffAddresses;
            var result = ResolveNames2(addressDisplayNames, out __oneOffAddresses);

            oneOffAddresses = new AddressDescription[addressDisplayNames.Length];
            for (int i = 0; i < result.Length; i++)
            {
                if (result[i])
                {
                    oneOffAddresses[i] = __oneOffAddresses[i][0];
                }
            }

            return result;
        }

        public bool[] ResolveNames2(string[] addressDisplayNames, out AddressDescription2[][] oneOffAddresses)
        {
            if (addressDisplayNames == null)
            {
                throw new ArgumentNullException("addressDisplayNames");
            }

            int count = addressDisplayNames.Length;
            if (count == 0)
            {
                oneOffAddresses = new AddressDescription2[0][];
                return new bool[0];
            }

            List<AddressDescription2>[] resultList = new List<AddressDescription2>[count];

            TPropertyTag userLoginPropertyTag = AccessControl.Schema.PropertyTags.UserLogin;

            TPropertyTag displayNamePropertyTag = ObjectDataManagment.Schema.PropertyTags.DisplayName;
            
            // The code pairs properties[i] with userOIDs[i], so it relies on GetProperties
            // answering in request order, with the login at position 0 and the display name at
            // position 1.
            OID[] userOIDs = _Site.UserSession.AccessControlManager.UserManagment.Users;

            var properties = _Site.UserSession.ObjectDataManager.GetProperties(userOIDs, new TPropertyTag[] { userLoginPropertyTag, displayNamePropertyTag });

            CultureInfo cultureInfo = _Site.UserSession.LocalizationManager.SolutionCultureInfo;

            for (int i = 0; i < properties.Length; i++)
            {
                // A property whose returned type differs from the requested one is treated as an
                // empty string.
                string userLogin = userLoginPropertyTag.Type == properties[i][0].PropertyTag.Type ? properties[i][0].Value.GetstrVal() : string.Empty;
                string userDisplayName = displayNamePropertyTag.Type == properties[i][1].PropertyTag.Type ? properties[i][1].Value.GetstrVal() : string.Empty;

                // Users with neither a login nor a display name cannot match and are skipped.
                if (string.IsNullOrEmpty(userLogin) == false || string.IsNullOrEmpty(userDisplayName) == false)
                {
                    for (int j = 0; j < addressDisplayNames.Length; j++)
                    {
                        if (string.IsNullOrEmpty(addressDisplayNames[j]) == false)
                        {
                            string name;
                            // For input of the form "Name <address>", name holds the trimmed text
                            // before '<' and address the text inside the brackets; any other input
                            // comes back whole with an empty name.
                            string address = _ParsAddress(addressDisplayNames[j], out name);
                            // In the first form, the bracketed address must be a prefix of the
                            // login, and the match carries the name typed by the caller. Example:
                            // "Team A <sa>" matches the login "sales1" with Name "Team A". A
                            // prefix can fit several users, so one name may collect many matches.
                            if (string.IsNullOrEmpty(userLogin) == false && string.IsNullOrWhiteSpace(name) == false && userLogin.StartsWith(address, true, cultureInfo))
                            {
                                if (resultList[j] == null)
                                {
                                    resultList[j] = new List<AddressDescription2>();
                                }

                                AddressDescription2 description = new AddressDescription2()
                                    {
                                        Address = userLogin,
                                        Type = "JALMEZO",
                                        Name = name,
                                        ObjectOID = userOIDs[i],
                                    };
                                resultList[j].Add(description);
                            }
                            else if ((string.IsNullOrEmpty(userLogin) == false && userLogin.StartsWith(addressDisplayNames[j], true, cultureInfo))
                                || userDisplayName.StartsWith(addressDisplayNames[j], true, cultureInfo))
                            {
                                // This branch is reached when the first form does not apply: the
                                // whole requested string is a prefix of the login or of the
                                // display name, and the match carries the user's display name.
                                // Example: "sa" matches the login "sales1".
                                if (resultList[j] == null)
                                {
                                    resultList[j] = new List<AddressDescription2>();
                                }

                                AddressDescription2 description = new AddressDescription2()
                                    {
                                        Address = userLogin,
                                        Type = "JALMEZO",
                                        Name = userDisplayName,
                                        ObjectOID = userOIDs[i],
                                    };
                                resultList[j].Add(description);
                            }
                        }
                    }
                }
            }

            bool[] success = new bool[count];
            AddressDescription2[][] addresses = new AddressDescription2[count][];
            for (int i = 0; i < resultList.Length; i++)
            {
                // A name is resolved only when at least one user matched; every other name gets an
                // empty array.
                success[i] = (resultList[i] != null && resultList[i].Count != 0);
                if (!success[i])
                {
                    addresses[i] = new AddressDescription2[0];
                    continue;
                }

                addresses[i] = resultList[i].ToArray();
            }

            oneOffAddresses = addresses;

            return success;
        }

        /// <summary>
        /// Returns addressInfo unchanged with an empty name unless it holds a '&lt;' after the
        /// first character, a later '&gt;' and non-blank text between them. Example: "Team A
        /// &lt;ta&gt;" gives "ta" with the name "Team A", while "&lt;ta&gt;" is returned as it is
        /// because its '&lt;' is at position 0.
        /// </summary>
        private string _ParsAddress(string addressInfo, out string name)
        {
            name = string.Empty;
            int indexName = addressInfo.IndexOf('<');
            if (0 >= indexName)
            {
                return addressInfo;
            }

            // Only the first '>' is used; if it comes before the '<', the input is not split.
            int IndexAddress = addressInfo.IndexOf('>');
            if (-1 == IndexAddress || indexName > IndexAddress)
            {
                return addressInfo;
            }

            string nameBuff = addressInfo.Substring(0, indexName);
            string adddressBuff;

            try
            {
                adddressBuff = addressInfo.Substring(indexName + 1, IndexAddress - (indexName + 1));
            }
            catch
            {
                return addressInfo;
            }

            if (string.IsNullOrWhiteSpace(adddressBuff))
            {
                return addressInfo;
            }

            name = nameBuff.Trim();
            return adddressBuff;
        }

        public AddressDescription[] GetAddressDescriptionForUser(OID userOID, string addrType)
        {
            return _Site.GetAddressDescriptionForUser(userOID, addrType);
        }

        /// <summary>
        /// The site reference is dropped only on explicit disposal, before the base class does its
        /// own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Site = null;
            }

            base.Dispose(disposing);
        }
    }
}
