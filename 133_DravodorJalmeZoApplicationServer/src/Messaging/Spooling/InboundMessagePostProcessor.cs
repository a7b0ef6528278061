using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

using Dravodor.JalmeZo;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Spooling
{
  /// <summary>
  /// Files an incoming message: first aligns its class and category, then places it in the
  /// category's receive folder.
  /// </summary>
  internal class InboundMessagePostProcessor
  {
    private ISession _Session;
    private IObject _MessageObject;
    private DS.OID _MessageFolderOID;
    private DS.OID? _MessageCategoryOID = null;

    public InboundMessagePostProcessor(ISession session, IObject messageObject)
    {
      _Session = session;
      _MessageObject = messageObject;
    }

    public DS.OID MessageFolderOID { get { return _MessageFolderOID; } }
    private DS.OID MessageCategoryOID
    {
      get
      {
        // The category is read from the object once and cached; the sync step refreshes the cache
        // when it sets a category.
        if (!_MessageCategoryOID.HasValue)
          _MessageCategoryOID = _MessageObject.CategoryId;

        return _MessageCategoryOID.Value;
      }
    }
    private void _Route()
    {
      // determine the folder
      DS.OID categoryTargetFolderOID = _Session.MessagingManager.GetReceiveFolder(MessageCategoryOID);
      // A category without its own receive folder falls back to the inbox.
      if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(categoryTargetFolderOID))
        categoryTargetFolderOID = _Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);

      _MessageFolderOID = categoryTargetFolderOID;

      // route to the folder if not already there

      // message's parent
      DS.OID messageParentOID = _MessageObject.ParentObjectOID;


      TPropertyTag propertyTag;
      propertyTag = MessagesFolder.PR_CONTAINER_CONTENTS;

      if (!OIDExtensions.IsEquals(messageParentOID, categoryTargetFolderOID))
      {
        // move the message
        // recheck if this is a new message
        if (_MessageObject.TransactionStatus().Discriminator == DS.ITransactiveEntity_package.TransactionStatusEnum.eTransactionStatusNew)
        {
          // this message is not yet submitted, just set the parent
          _MessageObject.ParentObjectOID = categoryTargetFolderOID;
        }
        else
          _Session.ObjectDataManager.MoveChild(messageParentOID, propertyTag, categoryTargetFolderOID, propertyTag, _MessageObject.Id);
      }
    }

    public void Run()
    {
      // sync the CategoryId and MessageClass
      _SyncMessageClass();

      _Route();
    }
    private void _SyncMessageClass()
    {
      string messageClass = null;
      ObjectProperty vMessageClass = _MessageObject.GetPropertyNoThrow(Message.PR_MESSAGE_CLASS);
      // Only a string value counts as a message class; any other value type is treated as none.
      if (vMessageClass.Value.Discriminator == 30)
        messageClass = vMessageClass.Value.GetstrVal();

      DS.OID messageCategoryOID = MessageCategoryOID;
      bool areCategoryOIDSpecified = !Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(messageCategoryOID);
      bool isMessageClassSpecified = !string.IsNullOrEmpty(messageClass);

      // Each side fills the other only when it is missing; when both or neither are set, nothing
      // changes.
      if (areCategoryOIDSpecified && !isMessageClassSpecified)
      { // query message class and store it
        messageClass = _Session.MessagingManager.MAPIMessaging.GetCategoryMessageClass(messageCategoryOID);

        _MessageObject.SetProperty(ObjectPropertyBuilder.Create(messageClass, Message.PR_MESSAGE_CLASS));
      }
      if (!areCategoryOIDSpecified && isMessageClassSpecified)
      { // query category
        _MessageObject.CategoryId = _Session.MessagingManager.MAPIMessaging.GetMessageClassCategory(messageClass);
        _MessageCategoryOID = _MessageObject.CategoryId;
      }
    }
  }
}
