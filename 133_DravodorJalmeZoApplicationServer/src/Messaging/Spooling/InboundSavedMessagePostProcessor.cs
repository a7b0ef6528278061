/*
 * Runs after an inbound message is saved and, when that message is a delivery, non-delivery, read
 * or unread report, copies the report's outcome onto the outgoing message it answers. Run calls
 * _SyncReportsProperties. That method reads the report's tag, recipients, time and sender, and
 * finds the single matching message in Sent Messages or Outbox. It then pairs the report's
 * addresses with that message's recipient objects by address and address type, ignoring case. Most
 * property writes are queued in an ObjectPropertiesHolder and stored together at the end, but
 * recipients missing from the outgoing message are created at once. The caller's session is used
 * when it may modify the outgoing message; otherwise a temporary administrative session is used.
 */
using System;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Spooling
{
  /// <summary>
  /// Class collect all actions needed to complete after message is saved.
  /// </summary>
  internal class InboundSavedMessagePostProcessor
  {
    #region [ Internal Methods ]

    /// <summary>
    /// Only stores its arguments; no work happens until Run is called.
    /// </summary>
    internal InboundSavedMessagePostProcessor(ISession session,
                                              ISessionFactory sessionFactory,
                                              DS.IObject messageObject)
    {
      this.Session = session;
      MessageObject = messageObject;
      _SessionFactory = sessionFactory;
    }
    #endregion [ Internal Methods ]

    #region [ Private Properties ]

    /// <summary>
    /// Session of the caller; used for all reads and also for writes when it has modify rights on
    /// the outgoing message.
    /// </summary>
    private ISession Session { get; set; }
    private DS.IObject MessageObject { get; set; }
    #endregion [ Private Properties ]

    #region [ Public Methods ]

    /// <summary>
    /// Method isn't thread-safe.
    /// </summary>
    public void Run()
    {
      // All post-processing is report tracking; for messages that are not reports this returns
      // without side effects.
      _SyncReportsProperties();
    }
    #endregion [ Public Methods ]

    #region [ Private Methods ]

    /// <summary>
    /// Steps run in a fixed order: classify the report, read its properties, locate the outgoing
    /// message, collect inbound addresses, pair them with outgoing recipients, then flush queued
    /// writes. Every early return before SetProperties leaves the queued writes unsaved.
    /// </summary>
    private void _SyncReportsProperties()
    {
      DS.OID msgCategoryOID = MessageObject.CategoryId;
      // The same category is tested against four report categories in one call; result index 0..3
      // is delivery, non-delivery, read and unread, and this order is relied on by
      // trackingStatusies and by the check at index 0 or 1 below.
      var isOrInheritedArray
        = this.Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(
          new[] 
          { 
            msgCategoryOID, 
            msgCategoryOID,
            msgCategoryOID,
            msgCategoryOID
          },
          new[] 
          { 
            DeliveryReport.Category.OID,
            NondeliveryReport.Category.OID,
            ReadReport.Category.OID,
            UnreadReport.Category.OID
          });
      // No flag set means the saved message is not a report of any of the four kinds, so nothing
      // is tracked.
      if (System.Array.TrueForAll(isOrInheritedArray, t => { return !t; }))
        return;

      TrackingStatus[] trackingStatusies = new[]
      {
        TrackingStatus.olTrackingDelivered,
        TrackingStatus.olTrackingNotDelivered,
        TrackingStatus.olTrackingRead,
        TrackingStatus.olTrackingNotRead
      };
      // Result positions follow this request: 0 report tag, 1 recipients, 2 report time, 3 sender
      // address type, 4 sender address, 5 sender name. A property that is absent comes back with a
      // different tag type, which is why each use checks the type first.
      DS.ObjectProperty[] props = MessageObject.GetProperties(new[] { 
                                                                      Report.Attributes.PR_REPORT_TAG.Tag,
                                                                      Message.PR_MESSAGE_RECIPIENTS,
                                                                      Report.Attributes.PR_REPORT_TIME.Tag,
                                                                      Message.PR_SENDER_ADDRTYPE,
                                                                      Message.PR_SENDER_EMAIL_ADDRESS,
                                                                      Message.PR_SENDER_NAME
                                                                    });
      // Without the report tag the outgoing message cannot be found, so the report is only logged.
      if(props == null || props[0].PropertyTag.Type != Report.Attributes.PR_REPORT_TAG.Tag.Type)
      {
        TraceSource.Instance.TraceWarning("PR_REPORT_TAG not found for report " +
                                          DS.OIDExtensions.ToStringRepresentation(MessageObject.Id) + ". Tracking disabled for this report.");
        return;
      }
      // True for delivery and non-delivery reports, whose affected addresses are the report's
      // recipients; false for read and unread reports, whose affected address is the report's
      // sender.
      bool deliveryOrNon = isOrInheritedArray[0] || isOrInheritedArray[1];

      // Delivery-type reports with no recipients list have nothing to match and are ignored.
      if (deliveryOrNon && props[1].PropertyTag.Type != Message.PR_MESSAGE_RECIPIENTS.Type)
        return;
      
      // The report time is a Windows file time converted to UTC; when it is absent,
      // DateTime.MinValue is used, and _FillProps then writes no time properties.
      DateTime reportDateTime = props[2].PropertyTag.Type == Report.Attributes.PR_REPORT_TIME.Tag.Type
                                  ? DateTime.FromFileTimeUtc(props[2].Value.GettVal())
                                  : DateTime.MinValue;
      // The report tag is looked up only in Sent Messages and Outbox.
      DS.OID[] msgOIDs = MailMessageAdapter.FindMessagesByReportTag(this.Session,
                                                                    props[0],
                                                                    new[] 
                                                                    { 
                                                                      SpecialMessagingFolder.SentMessages, 
                                                                      SpecialMessagingFolder.Outbox 
                                                                    });
      // Zero matches, or more than one, leave the report untracked rather than guessing which
      // outgoing message it belongs to.
      if (msgOIDs == null || msgOIDs.Length != 1)
        return;

      DS.OID outMsgOID = msgOIDs[0];
      // The rights check is made with the caller's session; its result picks which session
      // performs every later read and write.
      bool canModify = this.Session.ObjectDataManager.AccessControlManager.CanIModifyObjects( new [] { outMsgOID })[0];
      bool createAdministrativeSession = false;
      ISession session;

      if (canModify)
      {
        session = this.Session;
      }
      else
      {
        // The flag set next makes the finally block dispose only this session, never the caller's.
        session = _SessionFactory.CreateInternalAdministrativeSession();
        createAdministrativeSession = true;
      }
      try
      {
        // The holder accumulates writes for several objects; they reach storage only through
        // SetProperties near the end.
        using (ObjectPropertiesHolder oph = new ObjectPropertiesHolder(session))
        {
          List<MailAddressHolder> inboundRecipients = new List<MailAddressHolder>();
          if (deliveryOrNon)
          {
            // Multi-valued OID list of the report's recipient objects; addressesProps below is
            // parallel to it, and each inner array follows the requested order 0 address type, 1
            // address, 2 recipient type, 3 display name.
            DS.OID[] recipOIDs = props[1].Value.GetMVoidVal();
            DS.ObjectProperty[][] addressesProps = session.ObjectDataManager.GetProperties(recipOIDs,
                                                                                            new[]{
                                                                                                  Address.PR_ADDR_TYPE, 
                                                                                                  Address.PR_EMAIL_ADDRESS,
                                                                                                  Recipient.PR_RECIPIENT_TYPE,
                                                                                                  PropertyTags.DisplayName
                                                                                                  });
            // A null result stops the method inside the using, so nothing queued so far is
            // written.
            if (addressesProps == null)
              return;
            for (int i = 0; i < recipOIDs.Length; i++ )
            {
              if (addressesProps[i] == null)
                continue;
              // Recipients are kept when they have an address type or an address.
              if (addressesProps[i][0].PropertyTag.Type == Address.PR_ADDR_TYPE.Type 
                  || addressesProps[i][1].PropertyTag.Type == Address.PR_EMAIL_ADDRESS.Type)
              {
                MailAddressHolder mailAddress = new MailAddressHolder();
                mailAddress.Address = addressesProps[i][1].Value.GetstrVal();
                mailAddress.AddressType = addressesProps[i][0].Value.GetstrVal();
                mailAddress.OID = recipOIDs[i];
                mailAddress.DisplayName =
                  addressesProps[i][3].PropertyTag.Type == PropertyTags.DisplayName.Type
                    ? addressesProps[i][3].Value.GetstrVal()
                    : string.Empty;
                // A recipient without a type is treated as To.
                mailAddress.RecipientType =
                  (RecipientType)(addressesProps[i][2].PropertyTag.Type == Recipient.PR_RECIPIENT_TYPE.Type
                                    ? addressesProps[i][2].Value.GetlVal()
                                    : (int)RecipientType.To);
                inboundRecipients.Add(mailAddress);
              }
            }
          }
          else
          {
            // For read and unread reports the person who read the message is the report's sender,
            // so a single holder is built from the sender properties.
            if (props == null || props[3].PropertyTag.Type != Message.PR_SENDER_ADDRTYPE.Type
                || props[4].PropertyTag.Type != Message.PR_SENDER_EMAIL_ADDRESS.Type)
              return;
            MailAddressHolder mailAddress = new MailAddressHolder();
            mailAddress.Address = props[4].Value.GetstrVal();
            mailAddress.AddressType = props[3].Value.GetstrVal();
            // The holder's OID is the report itself; the sender-writing code later recognises this
            // case by comparing it with MessageObject.Id.
            mailAddress.OID = MessageObject.Id;
            // -1 marks a holder built from the sender rather than from a recipient; it becomes To
            // if a recipient object has to be created from it.
            mailAddress.RecipientType = (RecipientType)(-1);
            mailAddress.DisplayName = props[5].PropertyTag.Type == Message.PR_SENDER_NAME.Type
                                        ? props[5].Value.GetstrVal()
                                        : string.Empty;
            if(string.IsNullOrEmpty(mailAddress.DisplayName))
              mailAddress.DisplayName = mailAddress.Address;
            inboundRecipients.Add(mailAddress);
          }
          // Nothing to pair with the outgoing recipients, so no writes are queued or saved.
          if (inboundRecipients.Count == 0)
            return;
          // — FIND CORRESPONDING RECIPIENTS
          DS.ObjectProperty[] outRecipOIDsProps =
            session.ObjectDataManager.GetProperties( outMsgOID,
                                                    new[] { 
                                                            Message.PR_MESSAGE_RECIPIENTS,
                                                            Message.PR_SUBJECT,
                                                            Message.PR_DISPLAY_TO,
                                                            Message.PR_DISPLAY_CC,
                                                            Message.PR_DISPLAY_BCC,
                                                            Message.PR_CLIENT_SUBMIT_TIME
                                                            });
          // Requires all six results and a recipients list on the outgoing message; positions 1..5
          // are copied to the report next.
          if (outRecipOIDsProps == null || outRecipOIDsProps.Length != 6
            || outRecipOIDsProps[0].PropertyTag.Type != Message.PR_MESSAGE_RECIPIENTS.Type)
            return;

          // 1) Save original properties to report
          _AddPropFromMessage(oph, MessageObject.Id, outRecipOIDsProps[1], Message.PR_SUBJECT, Report.Attributes.PR_ORIGINAL_SUBJECT.Tag);
          // Each copy happens only if the outgoing message actually has that property, as checked
          // in _AddPropFromMessage.
          _AddPropFromMessage(oph, MessageObject.Id, outRecipOIDsProps[2], Message.PR_DISPLAY_TO, Report.Attributes.PR_ORIGINAL_DISPLAY_TO.Tag);
          _AddPropFromMessage(oph, MessageObject.Id, outRecipOIDsProps[3], Message.PR_DISPLAY_CC, Report.Attributes.PR_ORIGINAL_DISPLAY_CC.Tag);
          _AddPropFromMessage(oph, MessageObject.Id, outRecipOIDsProps[4], Message.PR_DISPLAY_BCC, Report.Attributes.PR_ORIGINAL_DISPLAY_BCC.Tag);
          _AddPropFromMessage(oph, MessageObject.Id, outRecipOIDsProps[5], Message.PR_CLIENT_SUBMIT_TIME, Report.Attributes.PR_ORIGINAL_SUBMIT_TIME.Tag);

          // 2) Search same recipients
          DS.OID[] fragmentOIDs = outRecipOIDsProps[0].Value.GetMVoidVal();
          // Inner arrays follow this order: 0 address type, 1 address, 2 entry id, 3 entry id OID,
          // 4 display name, 5 recipient type, 6 tracking status. PropertyStore keeps the same
          // order, so indexes 2 and 3 used later mean entry id and entry id OID.
          DS.ObjectProperty[][] fragmentProps = session.ObjectDataManager.GetProperties(fragmentOIDs,
                                                                                          new[] {
                                                                                            Address.PR_ADDR_TYPE,
                                                                                            Address.PR_EMAIL_ADDRESS,
                                                                                            Recipient.PR_RECIPIENT_ENTRYID,
                                                                                            Recipient.PR_RECIPIENT_ENTRYID_OID,
                                                                                            PropertyTags.DisplayName,
                                                                                            Recipient.PR_RECIPIENT_TYPE,
                                                                                            Recipient.PR_RECIPIENT_TRACKSTATUS
                                                                                            });
          // Sets the icon index of the outgoing message to 270 as soon as a report is matched.
          oph.AddProperties(outMsgOID, new [] { ObjectPropertyBuilder.Create(270, Message.PR_ICON_INDEX) });

          // At least one flag is true after the early return above, so the index is 0..3; if
          // several categories match, the first in array order decides the status.
          int tagStatusIndex = System.Array.FindIndex(isOrInheritedArray, t => { return t; } );
          TrackingStatus trackingStatus = trackingStatusies[tagStatusIndex];

          Dictionary<AddressAndType, List<MailAddressHolder>> fragmentAddrHolder = new Dictionary<AddressAndType,List<MailAddressHolder>>();
          for (int i = 0; i < fragmentOIDs.Length; i++)
          {
            if (fragmentProps[i] == null)
              continue;
            if (fragmentProps[i][0].PropertyTag.Type == Address.PR_ADDR_TYPE.Type
                || fragmentProps[i][1].PropertyTag.Type == Address.PR_EMAIL_ADDRESS.Type)
            {
              MailAddressHolder mailAddress = new MailAddressHolder();

              // Save
              mailAddress.PropertyStore.AddRange(fragmentProps[i]);

              mailAddress.AddressType = fragmentProps[i][0].Value.GetstrVal();
              mailAddress.Address = fragmentProps[i][1].Value.GetstrVal();
              mailAddress.OID = fragmentOIDs[i];
              if (fragmentProps[i][4].PropertyTag.Type == PropertyTags.DisplayName.Type)
              {
                mailAddress.DisplayName = fragmentProps[i][4].Value.GetstrVal();
              }
              if (string.IsNullOrEmpty(mailAddress.DisplayName))
                mailAddress.DisplayName = mailAddress.Address;
              // The tracking status is read only when the tag matches exactly; otherwise the
              // holder keeps its default status.
              if(DS.TPropertyTagExtensions.IsEquals(fragmentProps[i][6].PropertyTag, Recipient.PR_RECIPIENT_TRACKSTATUS))
              {
                mailAddress.TrackingStatus = (TrackingStatus)fragmentProps[i][6].Value.GetlVal();
              }
              mailAddress.RecipientType =
                (RecipientType)(fragmentProps[i][5].PropertyTag.Type == Recipient.PR_RECIPIENT_TYPE.Type
                                  ? fragmentProps[i][5].Value.GetlVal()
                                  : (int)RecipientType.To);

              List<MailAddressHolder> list = null;
              // The holder itself serves as the key; its derived fields do not affect lookup.
              if (!fragmentAddrHolder.TryGetValue(mailAddress, out list))
              {
                list = fragmentAddrHolder[mailAddress] = new List<MailAddressHolder>();
              }
              list.Add(mailAddress);
            }
          }
          for (int i = 0; i < inboundRecipients.Count; i++)
          {
            MailAddressHolder inRecip = inboundRecipients[i];
            List<MailAddressHolder> matchedRecipients = null;
            // An inbound address with no matching outgoing recipient gets a new recipient object
            // on the outgoing message, created immediately through the session rather than queued.
            if (!fragmentAddrHolder.TryGetValue(inboundRecipients[i], out matchedRecipients))
            {
              string name = string.IsNullOrWhiteSpace(inRecip.DisplayName)
                            ? inRecip.Address
                            : inRecip.DisplayName;
              DS.OID createdFragmentOID = session.ObjectDataManager.CreateObject( outMsgOID,
                                                                                  Message.PR_MESSAGE_RECIPIENTS,
                                                                                  new[] 
                                                                                  { 
                                                                                    ObjectPropertyBuilder.Create(Recipient.CategoryOID,
                                                                                                                 PropertyTags.ObjectCategoryOID),
                                                                                    ObjectPropertyBuilder.Create(inRecip.Address,
                                                                                                                 Address.PR_EMAIL_ADDRESS),
                                                                                    ObjectPropertyBuilder.Create(inRecip.AddressType,
                                                                                                                 Address.PR_ADDR_TYPE),
                                                                                    ObjectPropertyBuilder.Create(name,
                                                                                                                 PropertyTags.DisplayName),
                                                                                    ObjectPropertyBuilder.Create(name,
                                                                                                                 Recipient.PR_RECIPIENT_DISPLAY_NAME),
                                                                                    ObjectPropertyBuilder.Create((int)inRecip.RecipientType == -1
                                                                                                                   ? (int)RecipientType.To
                                                                                                                   : (int)inRecip.RecipientType,
                                                                                                                 Recipient.PR_RECIPIENT_TYPE)
                                                                                  });
              // MemberwiseClone is shallow, so the clone shares inRecip's PropertyStore list;
              // inbound holders never get stored properties, so this clone is skipped by the
              // sender-writing block and only receives tracking status.
              MailAddressHolder clone = (MailAddressHolder)inRecip.Clone();
              clone.OID = createdFragmentOID;
              matchedRecipients = new List<MailAddressHolder>(){ clone };
            }
            // Sender fields are written at most once per inbound address, from the first matched
            // recipient that has stored properties, even when several outgoing recipients share
            // the address.
            bool hasWrittenSender = false;
            for (int j = 0; j < matchedRecipients.Count; j++)
            {
              if (!hasWrittenSender && matchedRecipients[j].PropertyStore.Count > 0)
              {
                // True only for read and unread reports, where the holder was built from the
                // report's sender; then the matched recipient's entry id and entry id OID are
                // retagged as sender properties and queued on the report.
                if (Converters.OID.Equals(inRecip.OID, MessageObject.Id))
                {
                  DS.ObjectProperty prop = matchedRecipients[j].PropertyStore[2];
                  prop.PropertyTag.Id = Messaging.Schema.Message.PR_SENDER_ENTRYID.Id;
                  // The retagged copy is stored back into PropertyStore before being queued.
                  matchedRecipients[j].PropertyStore[2] = prop;

                  _AddProp(oph, inRecip.OID, matchedRecipients[j].PropertyStore[2]);

                  prop = matchedRecipients[j].PropertyStore[3];
                  prop.PropertyTag.Id = Messaging.Schema.Message.PR_SENDER_OID.Id;
                  matchedRecipients[j].PropertyStore[3] = prop;

                  _AddProp(oph, inRecip.OID, matchedRecipients[j].PropertyStore[3]);
                }

                
                // These targets are the inbound recipient object for delivery-type reports, or the
                // report itself for read and unread reports.
                _AddProp(oph, inRecip.OID, ObjectPropertyBuilder.Create(matchedRecipients[j].DisplayName, Message.PR_SENDER_NAME));
                _AddProp(oph, inRecip.OID, ObjectPropertyBuilder.Create(matchedRecipients[j].Address, Message.PR_SENDER_EMAIL_ADDRESS));
                _AddProp(oph, inRecip.OID, ObjectPropertyBuilder.Create(matchedRecipients[j].AddressType, Message.PR_SENDER_ADDRTYPE));

                hasWrittenSender = true;
              }
              // Only recipients that exist as objects receive tracking values.
              if (!DS.OIDExtensions.IsEmptyOrUnspecified(matchedRecipients[j].OID)) // FOR SENT
              {
                DS.TPropertyTag tTrackingStatus = new DS.TPropertyTag();
                // The general status tag is written only when the recipient's current status is
                // not Read, NotRead or Replied; otherwise it stays a newly built tag, skipped by
                // _FillProps when its Id is 0. For example, a recipient already at Read keeps Read
                // when a delivery report arrives, and only the delivery-specific status changes.
                if (matchedRecipients[j].TrackingStatus != TrackingStatus.olTrackingRead
                    && matchedRecipients[j].TrackingStatus != TrackingStatus.olTrackingNotRead
                    && matchedRecipients[j].TrackingStatus != TrackingStatus.olTrackingReplied)
                  tTrackingStatus = Recipient.PR_RECIPIENT_TRACKSTATUS;

                _FillProps( oph, matchedRecipients[j].OID, trackingStatus,
                            new[]
                            {
                              tTrackingStatus,
                              deliveryOrNon
                                ? Recipient.PR_RECIPIENT_TRACKSTATUS_DELIVERY
                                : Recipient.PR_RECIPIENT_TRACKSTATUS_READ
                            },
                            reportDateTime,
                            new[] { Recipient.PR_RECIPIENT_TRACKSTATUS_TIME, 
                                    deliveryOrNon
                                      ? Recipient.PR_RECIPIENT_TRACKSTATUS_TIME_DELIVERY
                                      : Recipient.PR_RECIPIENT_TRACKSTATUS_TIME_READ
                            });
              }
            }
          }
          // MAPI_CREATE asks for the named property to be resolved, creating its id when needed;
          // the flag is written only when exactly one non-zero id comes back.
          DS.TPropertyTag[] tags = session.MessagingManager.MAPIMessaging.GetIDsFromNames(GetIDsFromNamesFlags.MAPI_CREATE,
                                                                                          new [] { Messaging.Schema.Message.NamedProperties.FHaveWrittenTracking.MAPIName });
          if (tags != null && tags.Length == 1 && tags[0].Id != 0)
          {
            // The returned tag carries only the id, so the expected type is set before the value
            // true is built.
            tags[0].Type = Messaging.Schema.Message.NamedProperties.FHaveWrittenTracking.Type;
            oph.AddProperties(outMsgOID, new[]{ObjectPropertyBuilder.Create(true, tags[0])});
          }

          // All queued writes, on the report, its recipients and the outgoing message, are stored
          // here.
          oph.SetProperties();
          return;
        }
      }
      finally
      {
        // Disposes only the administrative session created above.
        if (createAdministrativeSession)
          Dravodor.TemplateLibrary.Disposable.TryDispose(session);
      }
    }

    /// <summary>
    /// Copies a value read from the outgoing message onto the report under the report's own tag.
    /// The copy happens only when the fetched tag equals the expected message tag, which means the
    /// property was present.
    /// </summary>
    private void _AddPropFromMessage(ObjectPropertiesHolder propsHolder,
                                     DS.OID reportOID, DS.ObjectProperty objectProperty,
                                     DS.TPropertyTag messageTag,
                                     DS.TPropertyTag reportTag)
    {
      if (!DS.TPropertyTagExtensions.IsEquals(objectProperty.PropertyTag, messageTag))
        return;
      _AddProp(propsHolder, reportOID, new DS.ObjectProperty(reportTag, objectProperty.Value));
    }

    /// <summary>
    /// Queues a single property unless its tag type is 10; properties of that type are dropped
    /// without notice.
    /// </summary>
    private void _AddProp(ObjectPropertiesHolder propsHolder,
                          DS.OID objOID, DS.ObjectProperty objectProperty)
    {
      if (objectProperty.PropertyTag.Type != 10)
      {
        propsHolder.AddProperties(objOID, new[] { objectProperty });
      }
    }

    /// <summary>
    /// Writes the status to every tag in tTrackingStatus whose Id is non-zero, which lets the
    /// caller skip a tag by passing one with Id 0. When reportDateTime is not MinValue, the time is
    /// written to every tag in tReportTime.
    /// </summary>
    private void _FillProps(ObjectPropertiesHolder propsHolder,
                            DS.OID oid, TrackingStatus trackingStatus,
                            DS.TPropertyTag[] tTrackingStatus, DateTime reportDateTime, DS.TPropertyTag[] tReportTime)
    {
      for (int i = 0; i < tTrackingStatus.Length; i++)
      {
        if (tTrackingStatus[i].Id != 0)
          propsHolder.AddProperties(oid, new[] { ObjectPropertyBuilder.Create((int)trackingStatus, tTrackingStatus[i]) });
      }
      if (reportDateTime != DateTime.MinValue)
      {
        for (int i = 0; i < tReportTime.Length; i++)
        {
          propsHolder.AddProperties(oid, new[] { ObjectPropertyBuilder.Create(reportDateTime, tReportTime[i]) });
        }
      }
    }
    #endregion [ Private Methods ]

    #region [ Private Fields ]

    /// <summary>
    /// Used only to open an administrative session when the caller's session may not modify the
    /// outgoing message.
    /// </summary>
    private ISessionFactory _SessionFactory;
    #endregion [ Private Fields ]

    #region [ Private Types ]

    // Not case sensetive
    private class AddressAndType
    {
      public string Address { get; set; }
      public string AddressType { get; set; }

      #region [ Object Members ]

      /// <summary>
      /// Compares both strings with OrdinalIgnoreCase. A null argument, or one that is not an
      /// AddressAndType, falls back to base.Equals.
      /// </summary>
      public override bool Equals(object obj)
      {
        if (obj == null)
          return base.Equals(obj);
        AddressAndType key = obj as AddressAndType;
        if ((object)key == null)
          return base.Equals(obj);
        return string.Compare(Address, key.Address, System.StringComparison.OrdinalIgnoreCase) == 0
          && string.Compare(AddressType, key.AddressType, System.StringComparison.OrdinalIgnoreCase) == 0;
      }

      /// <summary>
      /// XORs the hashes of the lower-cased strings, skipping null or empty ones. When both are
      /// skipped or the hashes cancel to 0, it falls back to base.GetHashCode.
      /// </summary>
      public override int GetHashCode()
      {
        int hash = 0;
        if(!string.IsNullOrEmpty(Address))
          hash ^= Address.ToLower().GetHashCode();
        if(!string.IsNullOrEmpty(AddressType))
          hash ^= AddressType.ToLower().GetHashCode();
        if(hash == 0)
          return base.GetHashCode();
        return hash;
      }

      /// <summary>
      /// Reference equality or two nulls give true; exactly one null gives false; otherwise the
      /// case-insensitive Equals decides.
      /// </summary>
      public static bool operator ==(AddressAndType a, AddressAndType b)
      {
        if (object.ReferenceEquals(a, b))
          return true;
        if (((object)a == null) || ((object)b == null))
        {
          return false;
        }
        return a.Equals(b);
      }

      public static bool operator !=(AddressAndType a, AddressAndType b)
      {
        return !(a == b);
      }
      #endregion [ Object Members ]
    }

    /// <summary>
    /// Adds to the address key the details needed for writing sender and tracking values. Because
    /// Clone is shallow, a clone shares PropertyStore with its source.
    /// </summary>
    private class MailAddressHolder : AddressAndType, ICloneable
    {
      public string DisplayName { get; set; }
      public RecipientType RecipientType { get; set; }
      public DS.OID OID { get; set; }
      /// <summary>
      /// Filled only for outgoing recipients, in the fetch order 0 address type through 6 tracking
      /// status.
      /// </summary>
      public List<DS.ObjectProperty> PropertyStore { get { return _PropertyStore; } }
      public TrackingStatus TrackingStatus { get; set; }

      #region ICloneable Members

      public object Clone()
      {
        return this.MemberwiseClone();
      }
      #endregion
      private List<DS.ObjectProperty> _PropertyStore = new List<DS.ObjectProperty>();
    }

    /// <summary>
    /// Member order matches the order of the category checks and of trackingStatusies in
    /// _SyncReportsProperties.
    /// </summary>
    private enum ReportIndexes
    { 
      DeliveryReport,
      NondeliveryReport,
      ReadReport,
      UnreadReport
    }
    #endregion [ Private Types ]
  }
}
