/*
 * Reads a TNEF stream into a data object by dispatching each attribute on its tag. An
 * AttachRenddata attribute opens a new attachment child object, and the attachment attributes
 * after it add properties to that most recent attachment. Those properties are held in a buffer
 * until ApplyChanges. Each row of the recipient table becomes its own recipient child object,
 * which is saved and released straight away. Message class and response-requested values go into
 * the inherited property store. An attachment whose data is an embedded message is converted
 * recursively by a nested MessageConverter. Recipients that carry an email address, address type
 * and recipient type are also collected for CreatedRecipients.
 */
using System;

using System.Collections.Generic;

using System.Linq;


using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;


using TRDB = Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;
using MMA = Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Context = Dravodor.JalmeZo.ApplicationServer.Interfaces;
using FD = Dravodor.JalmeZo.ApplicationServer;
using TP = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using PROP = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.TnefToDataObject
{
    /// <summary>
    /// This class performs parsing of the  TNEF stream and writes properties to the data object. 
    /// Resulting object looks like DATAOBJ common.
    /// </summary>
    public class MessageConverter : ObjectConverter
    {
        /// <summary>
        /// Pairs an attachment child object with the properties gathered for it across several TNEF
        /// attributes. The object's reference stays held until ApplyChanges sets those properties,
        /// saves the object and releases it.
        /// </summary>
        private class AttachHolder
        {
            /// <summary>
            /// This property contains the attachment object.
            /// </summary>
            internal DS.IObject Object { get; set; }
            /// <summary>
            /// This property contains current property store that will be applied to the attachment.
            /// </summary>
            internal TP.PropertyTagSet<DS.ObjectProperty> PropertyStore
            {
                get
                {
                    return _PropertyStore;
                }
            }
            /// <summary>
            /// Each holder gets its own store. _CreateAttachObject seeds it with the attachment
            /// category OID, so a holder made there never has an empty store.
            /// </summary>
            TP.PropertyTagSet<DS.ObjectProperty> _PropertyStore = new TP.PropertyTagSet<DS.ObjectProperty>();
        }

        /// <summary>
        /// Holders kept in creation order; the last entry is the target of every later attachment
        /// attribute.
        /// </summary>
        List<AttachHolder> _Attaches = new List<AttachHolder>();
        /// <summary>
        /// Filled only by recipient rows that had all three of email address, address type and
        /// recipient type.
        /// </summary>
        List<AddressAndType> _CreatedRecipients = new List<AddressAndType>();


        /// <summary>
        /// A constructor that performs stream reading.
        /// </summary>
        /// <param name="stream"></param>
        public MessageConverter(Context.IManager manager, System.IO.Stream stream)
            : base(manager, stream)
        { }

        /// <summary>
        /// Initializes the <see cref="MessageConverter"/> with a <see cref="Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef.TnefReader"/> to read from.
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="tnefReader"></param>
        public MessageConverter(Context.IManager manager, TRDB.TnefReader tnefReader)
            : base(manager, tnefReader)
        { }

        protected override void ApplyChanges(DS.IObject dataObject)
        {
            // The base changes are applied before any attachment.
            base.ApplyChanges(dataObject);

            //Apply attaches.

            for (int iLoop = 0; iLoop < _Attaches.Count; iLoop++)
            {
                // An empty store is skipped. Holders from _CreateAttachObject always hold the
                // category OID, so each of them is set and saved.
                if (_Attaches[iLoop].PropertyStore.Count != 0)
                {
                    _Attaches[iLoop].Object.SetProperties(_Attaches[iLoop].PropertyStore.GetValueArray());
                    _Attaches[iLoop].Object.SaveChanges();
                }
                // The reference is released for every holder, whether or not it was saved.
                _Attaches[iLoop].Object.RemoveRef();
            }
        }

        /// <summary>
        /// This method is used to process TNEF attributes and performs inline parsing.
        /// </summary>
        /// <param name="tnefReader">Reader that provides access to the TNEF attributes.</param>
        protected override void ProcessAttribute(DS.IObject dataObject, TRDB.TnefReader tnefReader)
        {
            // Excluded attribute tags are dropped before any dispatch or reading.
            if (IsTnefAttributeTagExcluded(tnefReader.AttributeTag)) return;

            switch (tnefReader.AttributeTag)
            {
                case TRDB.TnefAttributeTag.AttachRenddata:
                    {
                        // A rendering-data attribute starts a new attachment. The goto then runs
                        // the shared attachment case, so this attribute's own properties land on
                        // the attachment just created.
                        _CreateAttachObject(dataObject);
                        goto case TRDB.TnefAttributeTag.Attachment;
                    }
                case TRDB.TnefAttributeTag.Attachment:
                case TRDB.TnefAttributeTag.AttachData:
                case TRDB.TnefAttributeTag.AttachMetafile:
                case TRDB.TnefAttributeTag.AttachTitle:
                case TRDB.TnefAttributeTag.AttachCreatedate:
                case TRDB.TnefAttributeTag.AttachModifydate:
                    {
                        _ProcessAttachments(dataObject, tnefReader);
                        break;
                    }
                case TRDB.TnefAttributeTag.Recipienttable:
                    {
                        _ProcessRecipients(dataObject, tnefReader);
                        break;
                    }
                case TRDB.TnefAttributeTag.MessageClass:
                    {
                        _ProcessMessageClass(tnefReader);
                        break;
                    }
                // Handled the same way as the default case.
                case TRDB.TnefAttributeTag.UserProps://Direct access.
                    {
                        base.ProcessAttribute(dataObject, tnefReader);
                        break;
                    }
                case TRDB.TnefAttributeTag.RequestRes:
                    {
                        _ProcessResponseRequested(tnefReader);
                        break;
                    }
                default:
                    {
                        base.ProcessAttribute(dataObject, tnefReader);
                        break;
                    }
            }
        }

        /// <summary>
        /// Overrides property processing to process special properties.
        /// </summary>
        /// <param name="dataObject"></param>
        /// <param name="propertyReader"></param>
        /// <param name="propertyStore"></param>
        /// <returns></returns>
        protected override bool ProcessProperty(DS.IObject dataObject, TRDB.TnefPropertyReader propertyReader, TP.PropertyTagSet<DS.ObjectProperty> propertyStore)
        {
            if (propertyReader.PropertyTag == TRDB.TnefPropertyTag.AttachDataObj)
            {
                // Only AttachDataObj holding an embedded message is handled here. Any other
                // property, including AttachDataObj without an embedded message, goes to the base
                // method.
                if (propertyReader.IsEmbeddedMessage)
                {
                    using (TRDB.TnefReader tnefReader = propertyReader.GetEmbeddedMessageReader())
                    {
                        // The embedded message becomes a child object under the attachment-data
                        // property and is marked with the message category before conversion.
                        DS.IObject attach = dataObject.CreateObject(Schema.Attachment.PR_ATTACH_DATA_OBJ);
                        try
                        {
                            attach.SetProperty(PROP.ObjectPropertyBuilder.Create(Schema.Message.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                            // A nested converter reads the embedded stream and writes into the
                            // child object, so messages nested at any depth are converted the same
                            // way.
                            MessageConverter converter = new MessageConverter(Manager, tnefReader);
                            converter.SaveTo(attach);//Write to this attachment, recursively.

                            attach.SaveChanges();
                            return true;
                        }
                        finally
                        {
                            // Runs even when conversion throws. The using block then disposes the
                            // embedded reader.
                            attach.RemoveRef();
                        }
                    }

                }
            }
            return base.ProcessProperty(dataObject, propertyReader, propertyStore);
        }

        #region Attaches
        void _CreateAttachObject(DS.IObject dataObject)
        {
            // The new attachment is created under the message's attachment collection. Properties
            // are only buffered here, not set on the object.
            DS.IObject attachObject = dataObject.CreateObject(Schema.Message.PR_MESSAGE_ATTACHMENTS);

            AttachHolder attachHolder = new AttachHolder();
            attachHolder.Object = attachObject;//Remember to which attachment to apply.
            attachHolder.PropertyStore.Add(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                PROP.ObjectPropertyBuilder.Create(Schema.Attachment.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));

            _Attaches.Add(attachHolder);//Remember attachment.
        }
        void _ProcessAttachments(DS.IObject dataObject, TRDB.TnefReader tnefReader)//Does not affect the message object, operates with attachments only.
        {
            // Attachment attributes that arrive before any AttachRenddata have no holder and are
            // ignored.
            if (_Attaches.Count == 0) return;
            AttachHolder attachHolder = _Attaches[_Attaches.Count - 1];
            // Properties go into the holder's buffer for ApplyChanges, not directly onto the
            // message object.
            WriteProps(attachHolder.Object, tnefReader, attachHolder.PropertyStore);
        }
        #endregion


        #region Recipients
        public AddressAndType[] CreatedRecipients
        {
            get
            {
                // Returns a new array on each call, so changing the array does not affect the
                // collected list.
                return _CreatedRecipients.ToArray();
            }
        }

        void _ProcessRecipients(DS.IObject dataObject, TRDB.TnefReader tnefReader)
        {
            // One recipient child object is created and saved per row. A table with no rows
            // creates none.
            while (tnefReader.PropertyReader.ReadNextRow())
            {
                DS.IObject recipientDataObject = dataObject.CreateObject(Schema.Message.PR_MESSAGE_RECIPIENTS);
                recipientDataObject.SetProperty(PROP.ObjectPropertyBuilder.Create(Schema.Recipient.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));

                try
                {
                    // A fresh store per row, so values never carry over from one recipient to the
                    // next.
                    TP.PropertyTagSet<DS.ObjectProperty> propStore = new TP.PropertyTagSet<DS.ObjectProperty>();
                    WriteProps(recipientDataObject, tnefReader, propStore);

                    if (propStore.Count != 0)
                    {
                        recipientDataObject.SetProperties(propStore.GetValueArray());
                    }

                    DS.ObjectProperty op1, op2, op3;
                    // All three values are required. For example, a row with an email address and
                    // address type but no recipient type is still saved as an object but is not
                    // added to CreatedRecipients.
                    if (propStore.TryGetValue(Schema.Address.PR_EMAIL_ADDRESS, out op1) && propStore.TryGetValue(Schema.Address.PR_ADDR_TYPE, out op2) && propStore.TryGetValue(Schema.Recipient.PR_RECIPIENT_TYPE, out op3))
                    {
                        AddressAndType item = new AddressAndType();
                        item.Address = op1.Value.GetstrVal();
                        item.AddressType = op2.Value.GetstrVal();
                        // The integer value is cast straight to the enum.
                        item.RecipientType = (MMA.RecipientType)op3.Value.GetlVal();

                        _CreatedRecipients.Add(item);
                    }
                    // Saved whether or not any properties were read, so an empty row still
                    // produces a recipient object.
                    recipientDataObject.SaveChanges();
                }
                finally
                {
                    // Releases the reference after saving, or when reading or saving throws.
                    recipientDataObject.RemoveRef();
                }
            }
        }
        #endregion




        #region CommonAttributes


        /// <summary>
        /// Processes Message Class property in the file.
        /// </summary>
        /// <param name="tnefReader">Reader that provides access to the TNEF attributes.</param>
        void _ProcessMessageClass(TRDB.TnefReader tnefReader)
        {
            // Scans this attribute's properties and stops at the first MessageClassA. If none is
            // present, no message class is added.
            while (tnefReader.PropertyReader.ReadNextProperty())
            {
                if (tnefReader.PropertyReader.PropertyTag == TRDB.TnefPropertyTag.MessageClassA)
                {
                    // The value is read as a string and stored under the message-class property in
                    // the inherited store.
                    PropertyStore.Add(Schema.Message.PR_MESSAGE_CLASS, PROP.ObjectPropertyBuilder.Create(tnefReader.PropertyReader.ReadValueAsString(), Schema.Message.PR_MESSAGE_CLASS));
                    break;
                }
            }
        }

        /// <summary>
        /// Processes Response Requested property in the file.
        /// </summary>
        /// <param name="tnefReader">Reader that provides access to the TNEF attributes.</param>
        void _ProcessResponseRequested(TRDB.TnefReader tnefReader)
        {
            // Same scan pattern as the message class: only the first ResponseRequested is read, as
            // a boolean. Without one, nothing is stored.
            while (tnefReader.PropertyReader.ReadNextProperty())
            {
                if (tnefReader.PropertyReader.PropertyTag == TRDB.TnefPropertyTag.ResponseRequested)
                {
                    PropertyStore.Add(Schema.Message.PR_RESPONSE_REQUESTED, PROP.ObjectPropertyBuilder.Create(tnefReader.PropertyReader.ReadValueAsBoolean(), Schema.Message.PR_RESPONSE_REQUESTED));
                    break;
                }
            }
        }

        #endregion
    }
}
