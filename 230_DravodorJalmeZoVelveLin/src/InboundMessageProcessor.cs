/*
 * Turns a parsed FPK into a new inbound message object in the site's store.
 * CreateInboundMessageObject first trims oversized recipient lists and converts the FPK to a mail
 * message. It then stamps received-by properties taken from the acting user's first FMAIL address.
 * Reports are linked to the earlier message with the same FPK id and categorised by report type,
 * while ordinary messages record their FPK id and get a signed or encrypted category when that
 * applies. The mail message is saved before the report subject and signing properties are written,
 * and the submit and delivery times come last.
 */
namespace Dravodor.JalmeZo.VelveLin {
	using System;
	using GalviNor.Provider.Converters;
	using GalviNor.Provider.Messaging;
	using JalmeZo.ApplicationServer;
	using JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
	using Dravodor.JalmeZo.ApplicationServer.Utilities;
	using Dravodor.JalmeZo.ApplicationServer.Messaging;
	using JalmeZo.ApplicationServer.Converters;
	using static JalmeZo.ApplicationServer.Converters.Properties;
	using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
	using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using System.Collections.Generic;
	using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
	using Msgs=Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    internal class InboundMessageProcessor
    {
        private readonly ISite _Site;
        private readonly ISession _Session;
        /// <summary>
        /// Recipient cap; zero or a negative value disables _PreprocessFPK.
        /// </summary>
        private readonly int _LimitRecipientsCountForInboundMessage;
		
		public InboundMessageProcessor(ISite site, Int32 limitRecipientsCountForInboundMessage)
        {
            this._Site = site;
            _Session = site.Session;
            _LimitRecipientsCountForInboundMessage = limitRecipientsCountForInboundMessage;
        }
		
		/// <summary>
		/// DateTime.MinValue means the FPK carried no time, so nothing is written; any other value
		/// is stored as UTC.
		/// </summary>
		public static void TryWriteTime(DateTime time, DS.IObject messageObject, DS.TPropertyTag tag)
		{
			if(DateTime.MinValue==time)return;
			messageObject.SetProperty(ObjectPropertyBuilder.Create(time.ToUniversalTime(), tag));
		}
		
		/// <summary>
		/// Searches Inbox and Drafts for a message whose FMAIL message id equals fpkId exactly,
		/// which is the property non-report messages receive below. Returns the first match, or
		/// null.
		/// </summary>
		private DS.OID? _FindGalviNorMessageWithFPKId(string fpkId)
		{
			var session=_Site.Session;
			var rootMessageFolders=session.MessagingManager.GetSpecialMessagingFolders(SpecialMessagingFolder.Inbox, 
			                                                                                         SpecialMessagingFolder.Drafts);
			//If we have somewhere to send report on, just look if it is there.
			var likeExpression=new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal);
			likeExpression.Add(new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.ContentRestrictionHelper(FMSchema.Message.PR_FMAIL_MESSAGE_ID, fpkId, DS.flFullString.ConstVal));
			var messagesWithReports=session.ObjectDataManager.GetChildren(
					rootMessageFolders,
					new DS.TPropertyTag[]{Msgs.MessagesFolder.PR_CONTAINER_CONTENTS},
					likeExpression,
			                               	SortOrderSet.Empty);
			
			if(messagesWithReports.Length==0)
				return null;
			
			return messagesWithReports[0];
		}

		public DS.IObject CreateInboundMessageObject(FPK fpk, DS.OID troughtAccountOID)
		{
			Boolean isReport=fpk.IsReport;
			
			FPKToMailMessageConvertor fpkConvertor=new FPKToMailMessageConvertor();
			var inboundMessage=_Site.CreateInboundMessageObject();
			
			// Must run before Convert so that cleared recipients never reach the converted
			// message.
			_PreprocessFPK(fpk);

			using(var message=fpkConvertor.Convert(fpk, true))
			{
				var objectProperties=new List<DS.ObjectProperty>();
				{
					// Only the first FMAIL description of the acting user is used. Its empty
					// fields are skipped, and nothing is written if all three are empty.
					AddressDescription[] index = _Site.ActAsUserIdentity.GetAddressDescriptions("FMAIL");
					if((index!=null)
						&& index.Length!=0
						&& index[0]!=null)
					{
						AddressDescription userDesc = index[0];
						if(!string.IsNullOrEmpty(userDesc.Address))
						{
							objectProperties.Add(ObjectPropertyBuilder.Create(userDesc.Address, Msgs.Message.PR_RECEIVED_BY_EMAIL_ADDRESS));
							objectProperties.Add(ObjectPropertyBuilder.Create(userDesc.Address, Msgs.Message.PR_RCVD_REPRESENTING_EMAIL_ADDRESS));
						}
						if(!string.IsNullOrEmpty(userDesc.Type))
						{
							objectProperties.Add(ObjectPropertyBuilder.Create(userDesc.Type, Msgs.Message.PR_RECEIVED_BY_ADDRTYPE));
							objectProperties.Add(ObjectPropertyBuilder.Create(userDesc.Type, Msgs.Message.PR_RCVD_REPRESENTING_ADDRTYPE));
						}
						if(!string.IsNullOrEmpty(userDesc.Name))
						{
							objectProperties.Add(ObjectPropertyBuilder.Create(userDesc.Name, Msgs.Message.PR_RECEIVED_BY_NAME));
							objectProperties.Add(ObjectPropertyBuilder.Create(userDesc.Name, Msgs.Message.PR_RCVD_REPRESENTING_NAME));
						}
						if(objectProperties.Count!=0)
							inboundMessage.SetProperties(objectProperties.ToArray());
					}
				}//Clear reference to Address descriptions array

                var statusTag = default(string);
				string subject=fpk.Subject;
				if(isReport)
				{
					Boolean isUnreadedReport=(fpk.Type==FPKType.NonReadReport||fpk.Type==FPKType.NonDeliveryReport);
					//Do we have mail message, that we sent before?
					var reportedMessageOID=_FindGalviNorMessageWithFPKId(fpk.ID);
					if(reportedMessageOID.HasValue)
					{
						var session=_Site.Session;
                        DS.ObjectProperty[] properties = session.ObjectDataManager.GetProperties(reportedMessageOID.Value, new DS.TPropertyTag[] { Msgs.Report.Attributes.PR_REPORT_TAG.Tag, Msgs.Message.PR_SUBJECT });
                        if (properties[0].Value.Discriminator == Msgs.Report.Attributes.PR_REPORT_TAG.Tag.Type)
                            inboundMessage.SetProperty(properties[0]);
                        if (properties[1].Value.Discriminator == Msgs.Message.PR_SUBJECT.Type)
                            subject = properties[1].Value.GetstrVal();
						// Non-read and non-delivery reports embed the original message; Destroy in
						// finally releases the opened object even if loading fails.
						if(isUnreadedReport)
						{
							DS.IObject reportedMessageObject=((FD.IUserSession)_Session).OpenLoneObject(reportedMessageOID.Value);
							try
							{
								message.Messages.Add(MailMessageAdapter.LoadMailMessageFromObject(reportedMessageObject, _Session));
							}
							finally
							{
								reportedMessageObject.Destroy();
							}
						}
					}
					
					DS.OID reportOID;
					// Each of the four report types maps to a category and a status text. An FPK
					// flagged as a report with any other type throws InvalidOperationException
					// before the message is saved.
					switch(fpk.Type)
					{
						case FPKType.DeliveryReport:
							reportOID=Msgs.DeliveryReport.Category.OID;
							statusTag=Resource.RTS_Delivered;
							break;
						case FPKType.NonDeliveryReport:
							statusTag=Resource.RTS_Undeliverable;
							reportOID=Msgs.NondeliveryReport.Category.OID;
							break;
						case FPKType.NonReadReport:
							reportOID=Msgs.UnreadReport.Category.OID;
							statusTag=Resource.RTS_NotRead;
							break;
						case FPKType.ReadReport:
							reportOID=Msgs.ReadReport.Category.OID;
							statusTag=Resource.RTS_Read;
							break;
						default:
							throw new InvalidOperationException("ERR:{677ADBC3-DD81-460e-A5CA-3F0A5F7E0A55}");
					}
					inboundMessage.SetProperty(ObjectPropertyBuilder.Create(reportOID,
					                                                     PropertyTags.ObjectCategoryOID));
					
					inboundMessage.SetProperty(ObjectPropertyBuilder.Create(subject, Msgs.Report.Attributes.PR_ORIGINAL_SUBJECT.Tag));
					TryWriteTime(fpk.OriginalMessageCreationTime, inboundMessage, Msgs.Report.Attributes.PR_ORIGINAL_SUBMIT_TIME.Tag);
					TryWriteTime(fpk.CreationTime, inboundMessage, Msgs.Report.Attributes.PR_REPORT_TIME.Tag);
				}
				else
				{
					// Both properties hold the FPK id, the second as UTF-16 bytes. The first is
					// what lets later reports find this message.
					inboundMessage.SetProperties(new DS.ObjectProperty[]{
					                             	ObjectPropertyBuilder.Create(fpk.ID, FMSchema.Message.PR_FMAIL_MESSAGE_ID),
					                             	ObjectPropertyBuilder.Create(System.Text.Encoding.Unicode.GetBytes(fpk.ID), Msgs.Report.Attributes.PR_REPORT_TAG.Tag),
					                             });
				}

				#region SMIME handling
                // The checks run in this order, so an FPK that is both signed and encrypted ends
                // up with the encrypted category.
                DS.OID? digitalySignedType = default(DS.OID?);
				if(isReport==false)
				{
					if(fpk.IsDigitallySigned)
					{
						digitalySignedType=Msgs.InboundMessageDigitallySigned.Category.OID;
					}
					if(fpk.IsEncrypted )
					{
						digitalySignedType=Msgs.InboundMessageEncrypted.Category.OID;
					}
					// The untouched FPK file is attached as a hidden original.fpk so the original
					// file stays with the message.
					if(fpk.IsDigitallySigned || fpk.IsEncrypted)
					{
						var originalFPKFile=new ExtendedAttachment(fpk.FileFullPath);
						originalFPKFile.Name="original.fpk";
						originalFPKFile.Hidden=true;
						
						message.Attachments.Add(originalFPKFile);
					}
				}
				#endregion
				
				// Runs before the report subject and signing properties below, so those later
				// writes override any value the save stored under the same tags.
				MailMessageAdapter.SaveMailMessageToObject(message, inboundMessage, _Site.Session.MessagingManager,_Site.Session, troughtAccountOID);
				
                #region DigitalySignedMessage_ProcessResults_MessageBody
				if(isReport)
				{
					// Example: a delivery report on "Budget" becomes "<delivered text>: Budget",
					// with the status text taken from the resources.
					if(statusTag!=null)
					{
						inboundMessage.SetProperty(
							ObjectPropertyBuilder.Create(
								string.Concat(statusTag, ": ", subject), Msgs.Message.PR_SUBJECT)
							);
					}
				}
				else
				{
					if(digitalySignedType.HasValue)
					{
                        string messageClass = _Session.MessagingManager.MAPIMessaging.GetCategoryMessageClass(digitalySignedType.Value);
						//Add DigitalyOrEncrypted category.
						ObjectPropertyList list=new ObjectPropertyList();
						list.Add(
							ObjectPropertyBuilder.Create(
								digitalySignedType.Value,
								PropertyTags.ObjectCategoryOID));
						list.Add(
							ObjectPropertyBuilder.Create(
								OID.Equals(digitalySignedType.Value, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessageEncrypted.Category.OID)?
								1://Encrypted, thus it is trusted.
								2,//Digital Signed.
									PropertyTag.FromString("0x40F10003")));
						if(!string.IsNullOrEmpty(messageClass)) {
							list.Add(ObjectPropertyBuilder.Create(messageClass, Msgs.Message.PR_MESSAGE_CLASS));
						}
						inboundMessage.SetProperties(list.ToArray());
					}
					//Set property digitaly or encrypted category
				}
				
				#endregion
			}
			TryWriteTime(fpk.CreationTime, inboundMessage, Msgs.Message.PR_CLIENT_SUBMIT_TIME);
			// Without a delivery time, the creation time stands in, so a delivery time is written
			// whenever the FPK has a creation time.
			if(fpk.DeliveryTime==DateTime.MinValue)
			{
				TryWriteTime(fpk.CreationTime, inboundMessage, Msgs.InboundMessage.PR_MESSAGE_DELIVERY_TIME);
			}
			else
			{
				TryWriteTime(fpk.DeliveryTime, inboundMessage, Msgs.InboundMessage.PR_MESSAGE_DELIVERY_TIME);
			}
			
			return inboundMessage;
		}

		/// <summary>
		/// Clears all To and CC recipients rather than truncating them. With a limit of 10, 8 To
		/// plus 5 CC (13) clears both lists, while exactly 10 keeps them.
		/// </summary>
		private void _PreprocessFPK(FPK fpk)
		{
			if(_LimitRecipientsCountForInboundMessage<=0)
				return;

			var allCount=0;

			if(fpk.To!=null)
			{
				allCount+=fpk.To.Count;
			}
			if(fpk.CC!=null)
			{
				allCount+=fpk.CC.Count;
			}

			if(allCount>_LimitRecipientsCountForInboundMessage)
			{
				if(fpk.To!=null)fpk.To.Clear();
				if(fpk.CC!=null)fpk.CC.Clear();
			}
		}
    }
}
