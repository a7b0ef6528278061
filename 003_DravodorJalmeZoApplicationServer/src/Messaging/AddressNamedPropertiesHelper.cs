/*
 * Turns twelve address-related named properties into property tags once per helper instance and
 * caches them. The first read of NamedTags calls GetIDsFromNames on the session's messaging
 * manager with MAPI_CREATE and the twelve names. It then writes onto each returned tag the type
 * declared for the matching name. Later reads return the cached array without another call.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    public class AddressNamedPropertiesHelper
    {
        /// <summary>
        /// Supplies the messaging manager used for the single lookup. It must be usable when
        /// NamedTags is first read, not when the helper is built.
        /// </summary>
        ISession _Session;
        TPropertyTag[] _NamedTags;
        public AddressNamedPropertiesHelper(ISession session)
        {
            _Session = session;
        }

        public TPropertyTag[] NamedTags
        {
            get
            {
                if (_NamedTags == null)
                {
                    // This array of twelve default tags becomes the cached result if the lookup
                    // returns null or nothing. Because the field is then non-null, the lookup is
                    // not tried again on this instance.
                    _NamedTags = new TPropertyTag[12];
                    // MAPI_CREATE is passed so that names with no existing ID can be given one
                    // rather than being left unresolved.
                    TPropertyTag[] tags = _Session.MessagingManager.MAPIMessaging.GetIDsFromNames(
                        GetIDsFromNamesFlags.MAPI_CREATE,
                        new MAPINameID[] {
                            UserAddress.NamedProperties.PidLidPostalAddressId.MAPIName,
                            UserAddress.NamedProperties.PidLidWorkAddressCity.MAPIName,
                            UserAddress.NamedProperties.PidLidWorkAddressPostalCode.MAPIName,
                            UserAddress.NamedProperties.PidLidWorkAddressState.MAPIName,
                            UserAddress.NamedProperties.PidLidWorkAddressStreet.MAPIName,
                            UserAddress.NamedProperties.PidLidHomeAddressCountryCode.MAPIName,
                            UserAddress.NamedProperties.PidLidWorkAddressCountryCode.MAPIName,
                            UserAddress.NamedProperties.PidLidOtherAddressCountryCode.MAPIName,
                            UserAddress.NamedProperties.PidLidWorkAddressCountry.MAPIName,
                            UserAddress.NamedProperties.PidLidHomeAddress.MAPIName,
                            UserAddress.NamedProperties.PidLidWorkAddress.MAPIName,
                            UserAddress.NamedProperties.PidLidOtherAddress.MAPIName
                        });
                    // The types are written by position, so index i must match the i-th name in
                    // the request above. Reordering one list without the other gives tags the
                    // wrong types.
                    if (tags != null && tags.Length > 0)
                    {
                        _NamedTags = tags;
                        _NamedTags[0].Type = UserAddress.NamedProperties.PidLidPostalAddressId.Type;
                        _NamedTags[1].Type = UserAddress.NamedProperties.PidLidWorkAddressCity.Type;
                        _NamedTags[2].Type = UserAddress.NamedProperties.PidLidWorkAddressPostalCode.Type;
                        _NamedTags[3].Type = UserAddress.NamedProperties.PidLidWorkAddressState.Type;
                        _NamedTags[4].Type = UserAddress.NamedProperties.PidLidWorkAddressStreet.Type;
                        _NamedTags[5].Type = UserAddress.NamedProperties.PidLidHomeAddressCountryCode.Type;
                        _NamedTags[6].Type = UserAddress.NamedProperties.PidLidWorkAddressCountryCode.Type;
                        _NamedTags[7].Type = UserAddress.NamedProperties.PidLidOtherAddressCountryCode.Type;
                        _NamedTags[8].Type = UserAddress.NamedProperties.PidLidWorkAddressCountry.Type;
                        _NamedTags[9].Type = UserAddress.NamedProperties.PidLidHomeAddress.Type;
                        _NamedTags[10].Type = UserAddress.NamedProperties.PidLidWorkAddress.Type;
                        _NamedTags[11].Type = UserAddress.NamedProperties.PidLidOtherAddress.Type;
                    }
                }
                return _NamedTags;
            }
        }
    }
}
