/*
 * Creates one recipient child object under a given message's PR_MESSAGE_RECIPIENTS property, built
 * from an address description and a recipient type. ConstructMail calls it once per address after
 * clearing the old recipient list.
 */
namespace JalmeZo.WebApi.Data.Mails
{
    using System.Collections.Generic;
    using System.Text;

    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
    using Interfaces.Mails;
    using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
    using Attributes = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes;

    public class Recipient
    {
        private DS.OID _MessageID;
        private IObjectDataManager _Obj;

        /// <summary>
        /// The object data manager and message OID are stored as given, without null checks. Every
        /// Create call adds a new child to that message.
        /// </summary>
        public Recipient(IObjectDataManager obj, DS.OID messageID)
        {
            _Obj = obj;
            _MessageID = messageID;
        }

        public void Create(AddressDescription addr, RecipientType recipientType)
        {
            List<DS.ObjectProperty> Properties = new List<DS.ObjectProperty>();

            Properties.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.CategoryOID, ObjectPropertyTags.ObjectCategoryOID));
            Properties.Add(ObjectPropertyBuilder.Create(addr.Address, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS));
            Properties.Add(ObjectPropertyBuilder.Create(addr.Type, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE));
            Properties.Add(ObjectPropertyBuilder.Create(addr.Name, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_DISPLAY_NAME));
            
            // The enum is stored as its integer value in PR_RECIPIENT_TYPE.
            var recipienttpye = (int)recipientType;

            Properties.Add(ObjectPropertyBuilder.Create(recipienttpye, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_RECIPIENT_TYPE));
            Properties.Add(ObjectPropertyBuilder.Create((int)Dravodor.JalmeZo.ApplicationServer.Messaging.ObjectType.MailUser, Attributes.PR_OBJECT_TYPE.Tag));
            Properties.Add(ObjectPropertyBuilder.Create(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", addr.Type.ToUpperInvariant(), addr.Address)), Attributes.PR_SEARCH_KEY.Tag));
            _Obj.CreateObject(_MessageID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_RECIPIENTS, Properties.ToArray());
        }
    }
}
