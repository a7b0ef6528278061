/*
 * Turns stored messages into read or non-read report messages placed in the session's outbox. Both
 * public entry points forward to one internal routine. That routine fetches a fixed list of
 * properties for all source messages in a single call, then stamps one report per message, logging
 * and skipping any message whose stamping throws. Stamping walks the fetched properties by
 * position and renames several original values to their report counterparts. It takes the report's
 * sender from the send-through account, from a matching user address among the original
 * recipients, or from the acting user. It then creates the report and adds the original sender to
 * it as a recipient object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using DS;

using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Time;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
	/// <summary>
	/// Every report is created with the session given to the constructor, so the outbox, acting
	/// user and address lookups all come from that session.
	/// </summary>
	public class ReportMessageSaver
	{
		/************************************************************************/
		/* Fields                                                               */
		/************************************************************************/
		private ISession _Session;
		/// <summary>
		/// May be null; errors are then dropped without any trace output.
		/// </summary>
		private TraceSource _TraceSource;
		/************************************************************************/
		/* Methods                                                              */
		/************************************************************************/
		public ReportMessageSaver(ISession session,TraceSource traceSource)
		{
			_Session = session;
			_TraceSource = traceSource;
		}
		/// <summary>
		/// Returns the OIDs of the reports that were created, which can be fewer than the source
		/// OIDs given.
		/// </summary>
		public OID[] CreateReadReportMessages(OID[] sourceMessageOIDs)
		{
			return _CreateReadReportMessagesInternal(sourceMessageOIDs,true);
		}
		private OID[] _CreateReadReportMessagesInternal(OID[] sourceMessageOIDs,bool read)
		{
			// The tag order is a contract with _StampReportMessage, which reads each row by
			// position: 0 subject, 1 send account, 2 display to, 3 subject again, 4 submit time, 5
			// report tag, 6 sender name, 7 recipients, 8 conversation topic, 9 sender email, 10
			// sender address type. PR_SUBJECT is requested twice because slot 3 is renamed in
			// place to the original subject, while slot 0 must still carry PR_SUBJECT when the new
			// subject is built.
			ObjectProperty[][] originalMessages;
			
			//If the value for the new-mail-notification attribute is set to false (0),
			//the server SHOULD generate a non-read report message, which has the message
			//property PR_READ_RECEIPT_REQUESTED set to "False"
			
			originalMessages = _Session.ObjectDataManager.GetProperties(sourceMessageOIDs,new TPropertyTag[]{
				Message.PR_SUBJECT,
				OutboundMessage.SendAccountUidTag,
				Message.PR_DISPLAY_TO,
				Message.PR_SUBJECT,
				Message.PR_CLIENT_SUBMIT_TIME,
				Report.Attributes.PR_REPORT_TAG.Tag,
				Message.PR_SENDER_NAME,
				Message.PR_MESSAGE_RECIPIENTS,
				Message.PR_CONVERSATION_TOPIC,
				Message.PR_SENDER_EMAIL_ADDRESS,
				Message.PR_SENDER_ADDRTYPE
			                                                             	});
			List<OID> result = new List<OID>();
			// Assumes the fetch returns one row per requested OID, in the same order, so that
			// originalMessages[i] belongs to sourceMessageOIDs[i].
			for(int i = 0 ; i < sourceMessageOIDs.Length ; i++)
			{
				try
				{
					// With three source OIDs where the second throws, the result holds two OIDs,
					// for the first and third messages, so its positions no longer line up with
					// the input.
					result.Add(_StampReportMessage(originalMessages[i],read));
				}
				catch(Exception exc)
				{
					// The failure is only traced; the caller gets no sign of which message was
					// skipped.
					if(_TraceSource != null)
						_TraceSource.TraceEvent(TraceEventType.Error,0,exc.ToString());
				}
			}
			return(result.ToArray());
		}
		/// <summary>
		/// Each slot is used only when it carries the expected tag; otherwise its value is not
		/// carried over to the report. Renaming changes the caller's property array in place.
		/// </summary>
		private OID _StampReportMessage(ObjectProperty[] originalMessageProperties,bool readed)
		{
			DS.OID newReportOID;
			//I need some props from the original mail - I will need to write theese to my report mail
			OID outbox = _Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);
			OID? originalMessageSendThroughAccountOID = null;
			ObjectPropertyList reportMessageProperties = new ObjectPropertyList();
			
			// Starts at 1 because slot 0, the subject, is read directly further down instead of in
			// sequence.
			int index = 1;
			string originalSenderDisplayName = String.Empty;
			OID[] originalMessageRecipients = null;
			
			//I will copy the sendThrourhAccountOID - get compatibility with the other implementation
			if(originalMessageProperties[index].PropertyTag.IsEquals(OutboundMessage.SendAccountUidTag))
			{
				// The send-account property is copied unchanged. Its OID is only kept for sender
				// selection when the value is of the OID type.
				reportMessageProperties.Add(originalMessageProperties[index]);
				if(originalMessageProperties[index].Value.Discriminator == DS.ptOID.ConstVal)//extended value
				{
					originalMessageSendThroughAccountOID = originalMessageProperties[index].Value.GetoidVal();
				}
			}
			index++;
			if(originalMessageProperties[index].PropertyTag.IsEquals(Message.PR_DISPLAY_TO))
			{
				// Original values are stored under the report's "original" tags, so the report's
				// own subject and submit time can be set freshly below.
				originalMessageProperties[index].PropertyTag = Report.Attributes.PR_ORIGINAL_DISPLAY_TO.Tag;
				reportMessageProperties.Add(originalMessageProperties[index]);
			}
			index++;
			if(originalMessageProperties[index].PropertyTag.IsEquals(Message.PR_SUBJECT))
			{
				originalMessageProperties[index].PropertyTag = Report.Attributes.PR_ORIGINAL_SUBJECT.Tag;
				reportMessageProperties.Add(originalMessageProperties[index]);
			}
			index++;
			if(originalMessageProperties[index].PropertyTag.IsEquals(Message.PR_CLIENT_SUBMIT_TIME))
			{
				originalMessageProperties[index].PropertyTag = Report.Attributes.PR_ORIGINAL_SUBMIT_TIME.Tag;
				reportMessageProperties.Add(originalMessageProperties[index]);
			}
			index++;
			if(originalMessageProperties[index].PropertyTag.IsEquals(Report.Attributes.PR_REPORT_TAG.Tag))
			{
				// The report tag keeps its own tag and is copied as it is.
				originalMessageProperties[index].PropertyTag = Report.Attributes.PR_REPORT_TAG.Tag;
				reportMessageProperties.Add(originalMessageProperties[index]);
			}
			index++;
			if(originalMessageProperties[index].PropertyTag.IsEquals(Message.PR_SENDER_NAME))
			{
				// The sender name is remembered only when it is a string8 value; it later becomes
				// the recipient's display name. The same value is also stored as the report's
				// PR_DISPLAY_TO.
				if(originalMessageProperties[index].Value.Discriminator == DS.ptString8.ConstVal)
					originalSenderDisplayName = originalMessageProperties[index].Value.GetstrVal();
				//I need this plus it's need to show display to
				originalMessageProperties[index].PropertyTag = Message.PR_DISPLAY_TO;
				reportMessageProperties.Add(originalMessageProperties[index]);
			}
			index++;
			originalMessageRecipients = null;
			if(originalMessageProperties[index].PropertyTag.IsEquals(Message.PR_MESSAGE_RECIPIENTS))
			{
				// Recipients are only used when the value is a multi-valued OID list; otherwise
				// the list stays null and sender matching below is skipped.
				if(originalMessageProperties[index].Value.Discriminator == DS.ptmvOID.ConstVal)
				{
					originalMessageRecipients = originalMessageProperties[index].Value.GetMVoidVal();
				}
			}
			index++;
			
			//IMPORTANT
			//if the message is processed we convert it to report message and the assigned values in later will be overwritten
			//if the message is not processed we can't use the subject prefix for the subject Property and from now use normalized subject 
			
			//The processor for converting the message object DataProperties to messaging engine DataProperties ist not handling the "CategoryOID" Property , so on server site we set it explicite
			string accountString =  _Session.ObjectDataManager.GetObjectDisplayString(_Session.AccessControlManager.RoleManager.ActAsUserOID);
			
			// Slot 8 is read here as the conversation topic, without a type check. The read flag
			// selects the category, the message class, the subject prefix and the subject format.
			// The normalized subject is the original subject; for example, "Hello" becomes the
			// normalized subject, and the subject is the read or unread format applied to "Hello".
			// Submit and report times both come from ContinualTimeSource.
			reportMessageProperties.Add(
				/**MESSAGE SWITCHES****************************************************/
				ObjectPropertyBuilder.Create(true,Message.PR_MESSAGE_TO_ME),
				ObjectPropertyBuilder.Create(true,Message.PR_PROCESSED),
				ObjectPropertyBuilder.Create(false,Message.PR_RTF_IN_SYNC),/*This field must be false,otherwise you have the preparing problem (needs an Objectconstructor on Client site)*///Fetched message does not have an RTF body that is in sync with its text body or HTML body.
				/**MESSAGE TO Read Report**********************************************/
				ObjectPropertyBuilder.Create(readed?ReadReport.Category.OID:UnreadReport.Category.OID,PropertyTags.ObjectCategoryOID),
				/** REPORT INFO *******************************************************/
				ObjectPropertyBuilder.Create(readed?"REPORT.IPM.Note.IPNRN":"REPORT.IPM.Note.IPNNRN",Message.PR_MESSAGE_CLASS),
				ObjectPropertyBuilder.Create(accountString,Message.PR_SENDER_NAME),
				ObjectPropertyBuilder.Create(accountString,Message.PR_SENT_REPRESENTING_NAME),
				ObjectPropertyBuilder.Create(ContinualTimeSource.GetTime(),Message.PR_CLIENT_SUBMIT_TIME),
				ObjectPropertyBuilder.Create(ContinualTimeSource.GetTime(),Report.Attributes.PR_REPORT_TIME.Tag),
				ObjectPropertyBuilder.Create(true,OutboundMessage.PR_DELETE_AFTER_SUBMIT),
				ObjectPropertyBuilder.Create(false,Message.PR_READ_RECEIPT_REQUESTED),
				ObjectPropertyBuilder.Create(false,Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED),
				ObjectPropertyBuilder.Create(readed?Resource.ReadSubjectPrefix:Resource.UnreadSubjectPrefix,InboundMessage.PR_SUBJECT_PREFIX),
				ObjectPropertyBuilder.Create(originalMessageProperties[index].PropertyTag.IsEquals(Message.PR_CONVERSATION_TOPIC)?originalMessageProperties[index].Value.GetstrVal():String.Empty,Message.PR_CONVERSATION_TOPIC),
				ObjectPropertyBuilder.Create(originalMessageProperties[0/*PR_SUBJECT*/].PropertyTag.IsEquals(Message.PR_SUBJECT)?originalMessageProperties[0].Value.GetstrVal():String.Empty,Message.PR_NORMALIZED_SUBJECT),
				ObjectPropertyBuilder.Create(String.Format(readed?Resource.ReadTableFormat:Resource.UnreadTableFormat,(originalMessageProperties[0/*PR_SUBJECT*/].PropertyTag.IsEquals(Message.PR_SUBJECT)?originalMessageProperties[0].Value.GetstrVal():String.Empty)),Message.PR_SUBJECT)
				);
			// Moves to slot 9, the original sender's email address.
			index++;
			string proxyAccountDisplayString = _Session.ObjectDataManager.GetObjectDisplayString(_Session.AccessControlManager.RoleManager.ActAsUserOID);
			// The received-representing name is only set when the acting user has a non-empty
			// display string.
			if(!String.IsNullOrEmpty(proxyAccountDisplayString))
			{
				reportMessageProperties.Add(ObjectPropertyBuilder.Create(proxyAccountDisplayString,Message.PR_RCVD_REPRESENTING_NAME));
			}
			
			if(originalMessageSendThroughAccountOID != null)
			{
				AddressDescription[] r = _Session.MessagingManager.GetAddressDescriptions(new OID[]{originalMessageSendThroughAccountOID.Value});
				// Only the first address description is used. If the lookup returns nothing, no
				// sender properties are added in this branch.
				if(r != null && r.Length > 0)
					reportMessageProperties.Add(
						ObjectPropertyBuilder.Create(r[0].Name,Message.PR_SENDER_NAME),
						ObjectPropertyBuilder.Create(r[0].Address,Message.PR_SENDER_EMAIL_ADDRESS),
						ObjectPropertyBuilder.Create(r[0].Type,Message.PR_SENDER_ADDRTYPE),
						ObjectPropertyBuilder.Create(r[0].Name,Message.PR_SENT_REPRESENTING_NAME),
						ObjectPropertyBuilder.Create(r[0].Address,Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS),
						ObjectPropertyBuilder.Create(r[0].Type,Message.PR_SENT_REPRESENTING_ADDRTYPE)
					);
			}
			else
			{
				// Looks for the first original recipient whose address equals one of the current
				// user's addresses and uses that account as the sender. Recipients that are not
				// AddressDescription2 are ignored.
				bool found = false;
				if(originalMessageRecipients != null && originalMessageRecipients.Length > 0)
				{
					AddressDescription[] addresses = _Session.MessagingManager.GetAddressDescriptions(originalMessageRecipients);
					AddressDescription3[] accounts = _Session.MessagingManager.GetCurrentUserAddressDescriptions(UserAddresses.All);
					foreach(AddressDescription addressDescription in addresses)
					{
						AddressDescription2 address2 = addressDescription as AddressDescription2;
						if(address2 == null)continue;
						foreach(AddressDescription3 account in accounts)
						{
							// A match ends both loops, so when several addresses match, the first
							// recipient in order wins.
							if(address2.Address.CompareTo(account.Address) == 0)
							{
								reportMessageProperties.Add(
									ObjectPropertyBuilder.Create(account.Name,Message.PR_SENDER_NAME),
									ObjectPropertyBuilder.Create(account.Address,Message.PR_SENDER_EMAIL_ADDRESS),
									ObjectPropertyBuilder.Create(account.Type,Message.PR_SENDER_ADDRTYPE),
									ObjectPropertyBuilder.Create(account.Name,Message.PR_SENT_REPRESENTING_NAME),
									ObjectPropertyBuilder.Create(account.Address,Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS),
									ObjectPropertyBuilder.Create(account.Type,Message.PR_SENT_REPRESENTING_ADDRTYPE)
								);
								found = true;
								break;
							}
						}
						if(found)
							break;
					}
				}
				// Without a match, only the acting user's OID is set as the sender.
				if(!found)
				{
					reportMessageProperties.Add(
						ObjectPropertyBuilder.Create(_Session.AccessControlManager.RoleManager.ActAsUserOID,Message.PR_SENDER_OID));
				}
			}
			
			// The report must exist before its recipient can be added under it.
			newReportOID = _Session.ObjectDataManager.CreateObject(outbox,Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS,reportMessageProperties.ToArray());

			string pr_sender_email_address = String.Empty;
			string pr_sender_addrtype = String.Empty;
			// The original sender's email and address type are only used when they are string8
			// values; otherwise empty strings are written.
			if(originalMessageProperties[index].PropertyTag.IsEquals(Message.PR_SENDER_EMAIL_ADDRESS) && originalMessageProperties[index].Value.Discriminator == DS.ptString8.ConstVal)
			{
				pr_sender_email_address = originalMessageProperties[index].Value.GetstrVal();
			}
			index++;
			if(originalMessageProperties[index].PropertyTag.IsEquals(Message.PR_SENDER_ADDRTYPE) && originalMessageProperties[index].Value.Discriminator == DS.ptString8.ConstVal)
			{
				pr_sender_addrtype = originalMessageProperties[index].Value.GetstrVal();
			}
			// The recipient is created as a child of the new report. An exception here leaves the
			// report in the outbox, but the caller's catch keeps its OID out of the result.
			_Session.ObjectDataManager.CreateObject(
				newReportOID,
				Message.PR_MESSAGE_RECIPIENTS,
				ObjectPropertyBuilder.Create(Recipient.CategoryOID,PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(pr_sender_email_address,Messaging.Schema.Address.PR_EMAIL_ADDRESS),
				ObjectPropertyBuilder.Create(pr_sender_addrtype,Messaging.Schema.Address.PR_ADDR_TYPE),
				ObjectPropertyBuilder.Create(originalSenderDisplayName,PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(originalSenderDisplayName,Recipient.PR_RECIPIENT_DISPLAY_NAME),
				ObjectPropertyBuilder.Create(1,Recipient.PR_RECIPIENT_TYPE)
				);
			return newReportOID;
		}
		/// <summary>
		/// Same path as CreateReadReportMessages, but stamps non-read reports with their own
		/// category, message class, subject prefix and subject format.
		/// </summary>
		public OID[] CreateNonReadReportMessages(OID[] sourceMessageOIDs)
		{
			return _CreateReadReportMessagesInternal(sourceMessageOIDs,false);
		}
	}
}
