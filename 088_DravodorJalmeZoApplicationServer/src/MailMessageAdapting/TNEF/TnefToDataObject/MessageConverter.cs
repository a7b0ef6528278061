/*
 * Converts a TNEF stream into a tree of data objects: recipient rows become recipient child
 * objects, attachment attributes become attachment child objects, and embedded messages are
 * converted recursively into their own child objects. ProcessAttribute routes each attribute by
 * its tag, and tags it does not handle go to the base converter. An AttachRenderData attribute
 * opens a new attachment, and the attachment attributes after it fill the most recently opened
 * one. Attachment properties are buffered and only written, saved and released in ApplyChanges,
 * after the base class has applied its own changes.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.TnefToDataObject
{
  public class MessageConverter:ObjectConverter
  {
    /// <summary>
    /// Attachments opened so far, in stream order; each holder keeps its object reference until
    /// ApplyChanges releases it.
    /// </summary>
    private List<AttachHolder> _Attaches = new List<AttachHolder>();

    public MessageConverter(IManager manager, Stream stream):base(manager, stream){}
    public MessageConverter(IManager manager, TnefReader tnefReader):base(manager, tnefReader){}

    protected override void ApplyChanges(IObject dataObject)
    {
      // The base changes are applied first; then each attachment gets its buffered properties and
      // is saved, and its reference is released whether or not it had properties.
      base.ApplyChanges(dataObject);

      for (int a = 0; a < _Attaches.Count; a++)
      {
        if (_Attaches[a].PropertyStore.Count!=0)
        {
          _Attaches[a].Object.SetProperties(_Attaches[a].PropertyStore.GetValueArray());
          ((ITransactiveEntity)_Attaches[a].Object).SaveChanges();
        }
        ((FD.XInterface)_Attaches[a].Object).RemoveRef();
      }
    }
    protected override void ProcessAttribute(IObject dataObject, TnefReader tnefReader)
    {
      // Excluded tags are dropped before any handling, including the base fallback.
      if (IsTnefAttributeTagExcluded(tnefReader.AttributeTag)) return;

      switch (tnefReader.AttributeTag)
      {
        case TnefAttributeTag.RequestResponse:
          _ProcessResponseRequested(tnefReader);
          break;
        case TnefAttributeTag.MessageClass:
          _ProcessMessageClass(tnefReader);
          break;
        // AttachRenderData starts a new attachment, so the holder is created before this
        // attribute's properties are read into it.
        case TnefAttributeTag.AttachRenderData:
          _CreateAttachObject(dataObject);
          _ProcessAttachments(dataObject, tnefReader);
          break;
        case TnefAttributeTag.AttachTitle:
        case TnefAttributeTag.AttachCreateDate:
        case TnefAttributeTag.AttachModifyDate:
        // These attributes go to the last opened attachment and are ignored if no AttachRenderData
        // has been seen yet.
        case TnefAttributeTag.AttachData:
        case TnefAttributeTag.AttachMetaFile:
        case TnefAttributeTag.Attachment:
          _ProcessAttachments(dataObject, tnefReader);
          break;
        case TnefAttributeTag.RecipientTable:
          _ProcessRecipients(dataObject, tnefReader);
          break;
        default:
          base.ProcessAttribute(dataObject, tnefReader);
          break;
      }
    }
    protected override bool ProcessProperty(IObject dataObject, TnefPropertyReader propertyReader, PropertyTagSet<ObjectProperty> propertyStore)
    {
      // An embedded message gets a child object under the attachment's data-object property,
      // marked with the message category and filled by a nested converter on its own reader.
      // Returning true keeps the base from also processing the property. The finally block
      // releases the child object and the using block disposes the nested reader.
      if (propertyReader.PropertyTag == TnefPropertyTag.AttachDataObj && propertyReader.IsEmbeddedMessage)
      {
        using (TnefReader embeddedTnefReader = propertyReader.GetEmbeddedMessageReader())
        {
          IObject embeddedObj = dataObject.CreateObject(Attachment.PR_ATTACH_DATA_OBJ);
          try
          {
            embeddedObj.SetProperty(ObjectPropertyBuilder.Create(Message.CategoryOID, PropertyTags.ObjectCategoryOID));
            MessageConverter converter = new MessageConverter(this.Manager, embeddedTnefReader);
            converter.SaveTo(embeddedObj);
            ((ITransactiveEntity)embeddedObj).SaveChanges();
            return true;
          }
          finally { ((FD.XInterface)embeddedObj).RemoveRef(); }
        }
      }
      return base.ProcessProperty(dataObject, propertyReader, propertyStore);
    }

    #region processing

    private void _CreateAttachObject(IObject dataObject)
    {
      IObject attachObject = dataObject.CreateObject(Message.PR_MESSAGE_ATTACHMENTS);
      AttachHolder attachHolder = new AttachHolder();

      attachHolder.Object = attachObject;
      // Because the category entry is added here, no holder's store is empty, so ApplyChanges sets
      // properties on and saves every attachment.
      attachHolder.PropertyStore.Add(PropertyTags.ObjectCategoryOID, ObjectPropertyBuilder.Create(Attachment.CategoryOID, PropertyTags.ObjectCategoryOID));

      _Attaches.Add(attachHolder);
    }
    private void _ProcessMessageClass(TnefReader tnefReader)
    {
      // Properties are scanned until the first MessageClassA, whose string goes into the inherited
      // message-level store; if none is found, nothing is stored.
      while (tnefReader.PropertyReader.ReadNextProperty())
      {
        if (tnefReader.PropertyReader.PropertyTag == TnefPropertyTag.MessageClassA)
        {
          PropertyStore.Add(Message.PR_MESSAGE_CLASS, ObjectPropertyBuilder.Create(tnefReader.PropertyReader.ReadValueAsString(), Message.PR_MESSAGE_CLASS));
          break;
        }
      }
    }
    private System.Collections.Generic.List<AddressAndType> _CreatedRecipients=new List<AddressAndType>();
    /// <summary>
    /// Returns a new array, so callers cannot change the internal list.
    /// </summary>
    public AddressAndType[] CreatedRecipients { get { return _CreatedRecipients.ToArray(); } }
    
    private void _ProcessRecipients(IObject dataObject, TnefReader tnefReader)
    {
      // Each row is one recipient; its child object is marked with the recipient category before
      // the row's properties are read.
      while (tnefReader.PropertyReader.ReadNextRow())
      {
        IObject recipient = dataObject.CreateObject(Message.PR_MESSAGE_RECIPIENTS);
        recipient.SetProperty(ObjectPropertyBuilder.Create(Recipient.CategoryOID, PropertyTags.ObjectCategoryOID));
        try
        {
          PropertyTagSet<ObjectProperty> propertyStore = new PropertyTagSet<ObjectProperty>();
          WriteProps(recipient, tnefReader, propertyStore);
          // Properties are applied only when the row produced any.
          if (propertyStore.Count != 0) recipient.SetProperties(propertyStore.GetValueArray());
          ObjectProperty email, type, recipType;
          // A recipient is listed only when its address, address type and recipient type are all
          // present; otherwise it is still saved, just not listed.
          if (propertyStore.TryGetValue(Address.PR_EMAIL_ADDRESS, out email) && propertyStore.TryGetValue(Address.PR_ADDR_TYPE, out type) && propertyStore.TryGetValue(Recipient.PR_RECIPIENT_TYPE, out recipType))
          {
            AddressAndType ad = new AddressAndType();
            ad.Address = email.Value.GetstrVal();
            ad.AddressType = type.Value.GetstrVal();
            // The stored long value is cast directly to the recipient type enum.
            ad.RecipientType = (Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType)recipType.Value.GetlVal();
            _CreatedRecipients.Add(ad);
          }
          ((ITransactiveEntity)recipient).SaveChanges();
        }
        finally { ((FD.XInterface)recipient).RemoveRef(); }
      }
    }
    private void _ProcessAttachments(IObject dataObject, TnefReader tnefReader)
    {
      if (_Attaches.Count == 0) return;

      // Properties always go to the most recently opened attachment.
      AttachHolder attachHolder=_Attaches[_Attaches.Count-1];

      WriteProps(attachHolder.Object, tnefReader, attachHolder.PropertyStore);
    }
    private void _ProcessResponseRequested(TnefReader tnefReader)
    {
      while (tnefReader.PropertyReader.ReadNextProperty())
      {
        if (tnefReader.PropertyReader.PropertyTag == TnefPropertyTag.ResponseRequested)
        {
          // Only the first ResponseRequested property is read, as a boolean, into the
          // message-level store.
          PropertyStore.Add(Message.PR_RESPONSE_REQUESTED, ObjectPropertyBuilder.Create(tnefReader.PropertyReader.ReadValueAsBoolean(), Message.PR_RESPONSE_REQUESTED));
          break;
        }
      }
    }

    #endregion

    #region private class AttachHolder

    /// <summary>
    /// Pairs an attachment object with the properties gathered for it until ApplyChanges writes
    /// them.
    /// </summary>
    private class AttachHolder
    {
      internal IObject Object { get; set; }
      internal PropertyTagSet<ObjectProperty> PropertyStore { get { return _PropertyStore; } }

      private PropertyTagSet<ObjectProperty> _PropertyStore = new PropertyTagSet<ObjectProperty>();
    }

    #endregion
  }
}
