// BrimeTro.Client.Components (no part holds it): written from the BrimeTro plug-ins (223 SelectCorrespondentForm, CreateXMLForm,
// XMLCreator; 224 SelectKorrespondentsForm).
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using CorrespondentOBTELIX = BrimeTro.ExternalModule.Schema.CorrespondentOBTELIX;
using ContactOBTELIX = BrimeTro.ExternalModule.Schema.ContactOBTELIX;

namespace BrimeTro.Client.Components
{
    /// <summary>
    /// A correspondent of the correspondents dictionary, read once on construction: its name, its OBTELIX host ID and its
    /// contact persons.
    /// </summary>
    public class Correspondent
    {
        static readonly TPropertyTag[] _CONTACT_TAGS = new TPropertyTag[]
        {
            Address.PR_DISPLAY_NAME,
            MailUser.Attributes.Email1EmailAddress.Tag,
            MailUser.Attributes.Email1EmailAddressType.Tag,
            ContactOBTELIX.Attributes.IdMailbox.Tag
        };

        public Correspondent(IJalmeZoSession session, OID correspondentID)
        {
            if (session == null)
                throw new ArgumentNullException("session");
            if (correspondentID.IsEmptyOrUnspecified())
                throw new ArgumentException("correspondentID.IsEmptyOrUnspecified", "correspondentID");

            var obj = session.ObjectDataManager;
            ID = correspondentID;
            Name = obj.GetObjectDisplayName(correspondentID);
            IdHost = _GetString(obj.GetProperties(correspondentID, CorrespondentOBTELIX.Attributes.IdHost.Tag), 0, CorrespondentOBTELIX.Attributes.IdHost.Tag);

            var emails = new List<ContactEmail>();
            OID[] contacts = obj.GetChildren(correspondentID, PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS);
            if (contacts != null)
            {
                foreach (OID contactID in contacts)
                {
                    ObjectProperty[] props = obj.GetProperties(contactID, _CONTACT_TAGS);
                    string name = _GetString(props, 0, _CONTACT_TAGS[0]);
                    if (string.IsNullOrEmpty(name))
                        name = obj.GetObjectDisplayName(contactID);
                    emails.Add(new ContactEmail(contactID, name, _GetString(props, 1, _CONTACT_TAGS[1]), _GetString(props, 2, _CONTACT_TAGS[2]),
                        _GetString(props, 3, _CONTACT_TAGS[3]), IdHost));
                }
            }
            Emails = emails.ToArray();
        }

        public OID ID { get; private set; }

        public string Name { get; private set; }

        /// <summary>The OBTELIX host (organization) ID; empty when the correspondent has none.</summary>
        public string IdHost { get; private set; }

        /// <summary>The contact persons of the correspondent, in stored order.</summary>
        public ContactEmail[] Emails { get; private set; }

        /// <summary>
        /// A property that did not come back under its own tag (absent, or an error value) reads as null; the OBTELIX ids are
        /// unicode (wide) strings.
        /// </summary>
        static string _GetString(ObjectProperty[] props, int index, TPropertyTag tag)
        {
            if (props == null || props.Length <= index || !props[index].PropertyTag.IsEquals(tag))
                return null;
            return props[index].Value.Discriminator == 31 ? props[index].Value.GetwstrVal() : props[index].Value.GetstrVal();
        }
    }
}
