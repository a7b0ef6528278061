/*
 * Builds, on first read, a fixed-order array of property tags for a contact's three e-mail
 * addresses and related address-book properties, then caches it for later reads. Seventeen named
 * properties are resolved in one GetIDsFromNames call with MAPI_CREATE, through the session's MAPI
 * messaging. Their types are filled in from each property's definition, and three standard tags
 * are appended. Callers can rely on the slot order, because every position is assigned by index.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts
{
    public class AddressNamedPropertiesHelper
    {
        public AddressNamedPropertiesHelper(ISession session)
        {
            this.Session = session;
        }

        /// <summary>
        /// Session whose messaging manager resolves the named properties.
        /// </summary>
        public ISession Session { get; protected set; }

        /// <summary>
        /// Cache for NamedTags; it stays null until the first successful read.
        /// </summary>
        DS.TPropertyTag[] _NamedTags = null;

        public DS.TPropertyTag[] NamedTags
        {
            get
            {
                if(_NamedTags == null)
                {
                    // Requests IDs in a fixed name order. The code below assumes one tag per name,
                    // returned in that same order, so t holds seventeen entries.
                    DS.TPropertyTag[] t = this.Session.MessagingManager.MAPIMessaging.GetIDsFromNames(
                        GetIDsFromNamesFlags.MAPI_CREATE,
                        new MAPINameID[] 
                        {
                            MailUser.NamedProperties.EmailEmailAddress.MAPIName,
                            MailUser.NamedProperties.EmailAddrType.MAPIName,
                            MailUser.NamedProperties.Email2EmailAddress.MAPIName,
                            MailUser.NamedProperties.Email2AddrType.MAPIName,
                            MailUser.NamedProperties.Email3EmailAddress.MAPIName,
                            MailUser.NamedProperties.Email3AddrType.MAPIName,
                            MailUser.NamedProperties.Email1EmailAddressDisplayName.MAPIName,
                            MailUser.NamedProperties.Email1EmailAddressOriginalDisplayName.MAPIName,
                            MailUser.NamedProperties.Email2EmailAddressDisplayName.MAPIName,
                            MailUser.NamedProperties.Email2EmailAddressOriginalDisplayName.MAPIName,
                            MailUser.NamedProperties.Email3EmailAddressDisplayName.MAPIName,
                            MailUser.NamedProperties.Email3EmailAddressOriginalDisplayName.MAPIName,
                            MailUser.NamedProperties.Email1EmailAddressOriginalEntryID.MAPIName,
                            MailUser.NamedProperties.Email2EmailAddressOriginalEntryID.MAPIName,
                            MailUser.NamedProperties.Email3EmailAddressOriginalEntryID.MAPIName,

                            MailUser.NamedProperties.PidLidAddressBookProviderArrayType.MAPIName,
                            MailUser.NamedProperties.PidLidAddressBookProviderEmailList.MAPIName
                        });

                    // If any name resolves to an empty tag, the read throws and nothing is cached,
                    // so the next read calls GetIDsFromNames again.
                    if(!Array.TrueForAll<DS.TPropertyTag>(t, delegate(DS.TPropertyTag x) 
                        { 
                            return !PropertyTag.IsEmpty(x); 
                        }))
                        throw new InvalidOperationException("Cannot obtain named prperties!");


                        // Three extra slots: with seventeen resolved tags the array has twenty.
                        // Index 17 takes PR_EMAIL_ADDRESS, index 18 takes PR_ADDR_TYPE, and index
                        // 19, the last, takes DisplayName.
                        DS.TPropertyTag[] result = new DS.TPropertyTag[t.Length + 3];

                        for (int i = 0; i < t.Length; i++)
                        {
                            result[i] = t[i];
                        }
                        result[result.Length - 1] = PropertyTags.DisplayName;

                        // Each resolved tag gets its Type from the matching property definition.
                        // Index n pairs with the nth name in the request above, so reordering
                        // either list breaks the pairing.
                        result[0].Type = MailUser.NamedProperties.EmailEmailAddress.Type;
                        result[1].Type = MailUser.NamedProperties.EmailAddrType.Type;

                        result[2].Type = MailUser.NamedProperties.Email2EmailAddress.Type;
                        result[3].Type = MailUser.NamedProperties.Email2AddrType.Type;

                        result[4].Type = MailUser.NamedProperties.Email3EmailAddress.Type;
                        result[5].Type = MailUser.NamedProperties.Email3AddrType.Type;

                        result[6].Type = MailUser.NamedProperties.Email1EmailAddressDisplayName.Type;
                        result[7].Type = MailUser.NamedProperties.Email1EmailAddressOriginalDisplayName.Type;

                        result[8].Type = MailUser.NamedProperties.Email2EmailAddressDisplayName.Type;
                        result[9].Type = MailUser.NamedProperties.Email2EmailAddressOriginalDisplayName.Type;


                        result[10].Type = MailUser.NamedProperties.Email3EmailAddressDisplayName.Type;

                        result[11].Type = MailUser.NamedProperties.Email3EmailAddressOriginalDisplayName.Type;

                        result[12].Type = MailUser.NamedProperties.Email1EmailAddressOriginalEntryID.Type;

                        result[13].Type = MailUser.NamedProperties.Email2EmailAddressOriginalEntryID.Type;

                        result[14].Type = MailUser.NamedProperties.Email3EmailAddressOriginalEntryID.Type;
                        result[15].Type = MailUser.NamedProperties.PidLidAddressBookProviderArrayType.Type;
                        result[16].Type = MailUser.NamedProperties.PidLidAddressBookProviderEmailList.Type;

                        result[15].Type = MailUser.NamedProperties.PidLidAddressBookProviderArrayType.Type;
                        result[16].Type = MailUser.NamedProperties.PidLidAddressBookProviderEmailList.Type;

                        // These two indexes are fixed rather than derived from t.Length, so they
                        // depend on exactly seventeen names being requested.
                        result[17] = Address.PR_EMAIL_ADDRESS;
                        result[18] = Address.PR_ADDR_TYPE;

                        // Stored only after every slot has been filled.
                        this._NamedTags = result;
                }

                return this._NamedTags;
            } 
        }


    }}
