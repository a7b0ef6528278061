/*
 * Adds one recipient to an existing stored message. The constructor checks the object data manager
 * and the message OID, and Create validates the address and the recipient kind. Create then adds a
 * recipient child object under the message's recipient list. That object holds the address, type,
 * display name, recipient kind, MailUser object type and a search key.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using DS;

namespace BrimeTro.XMLByMail
{
    public class Recipient
    {
        private DS.OID _MessageID;
        private IObjectDataManager _Obj;

        #region Конструктори

        /// <exception cref="ArgumentNullException">obj - null.-или- messageOID - null.</exception>
        /// <exception cref="ArgumentException">messageOID is empty or unsepcified.</exception>
        public Recipient(IObjectDataManager obj, DS.OID messageID)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));

            // Empty or unspecified message OIDs are rejected here, so Create never runs without a
            // target message.
            if (messageID.IsEmptyOrUnspecified())
                throw new ArgumentException(nameof(messageID));

            _MessageID = messageID;
        }

        #endregion

        #region Розширені об'єкти
		/// <exception cref="ArgumentNullException">addr - null.</exception>
		/// <exception cref="ArgumentException">recipientType value is invalid.</exception>
		public void Create(AddressDescription addr, RecipientType recipientType)
        {
            if (addr == null)
                throw new ArgumentNullException(nameof(addr));
            //перевірка на валідність
            if (recipientType != RecipientType.To &&
                  recipientType != RecipientType.CC &&
                  recipientType != RecipientType.Bcc)

                throw new ArgumentException($"{nameof(recipientType)} невалідний", nameof(recipientType));

            var pro = new List<ObjectProperty>();

            pro.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.CategoryOID, PropertyTags.ObjectCategoryOID));
            pro.Add(ObjectPropertyBuilder.Create(addr.Address, Address.PR_EMAIL_ADDRESS));
            pro.Add(ObjectPropertyBuilder.Create(addr.Type, Address.PR_ADDR_TYPE));
            pro.Add(ObjectPropertyBuilder.Create(addr.Name, Address.PR_DISPLAY_NAME));

            int rt = (int)recipientType;
            pro.Add(ObjectPropertyBuilder.Create(rt, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_RECIPIENT_TYPE));

            pro.Add(ObjectPropertyBuilder.Create((int)ObjectType.MailUser, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes.PR_OBJECT_TYPE.Tag));
            // The search key is the ASCII bytes of the uppercased type, a colon and the address;
            // for example, type "smtp" and address "a@b" give "SMTP:a@b". addr.Type must be
            // non-null for this, and characters outside ASCII become question marks.
            pro.Add(ObjectPropertyBuilder.Create(Encoding.ASCII.GetBytes($"{addr.Type.ToUpperInvariant()}:{addr.Address}"), Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes.PR_SEARCH_KEY.Tag));

            // Each call creates a new recipient object, and nothing here checks for an existing
            // recipient with the same address.
            _Obj.CreateObject(_MessageID, Message.PR_MESSAGE_RECIPIENTS, pro.ToArray());
        }

		#endregion
	}
}
