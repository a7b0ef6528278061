/*
 * Sends one stored message over the GalviNor provider as an FPK package. SendFPK first keeps the
 * recipients whose address type the provider handles and that no other transport has claimed. It
 * converts the site's mail message into an FPK and sets sender, representing-sender and recipient
 * fields. Read and unread reports also get a type, a subject and an ID. Then it sends the package
 * either as an object or as a repacked file from an "ORIGINAL.FPK" attachment, and stores the
 * resulting ID on the message. Most failures are not thrown: they end up as report text on the
 * recipient descriptions. _AnalyzeSender supplies the box name and rejects senders without a
 * usable address.
 */
using System;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.VelveLin.GalviNorConfiguration;
using Dravodor.GalviNor.Provider.Converters;
using Dravodor.GalviNor.Provider.Messaging;
using Dravodor.InternetMail.Mail;
using Dravodor.TemplateLibrary.IO;
using FPK = Dravodor.GalviNor.Provider.Messaging.FPK;
using MAS = Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.VelveLin
{
	/// <summary>
	/// Apply mail addresses from message and address descriptors from site
	/// </summary>
	class OutboundMessageProcessor
	{
		readonly IProvider _Provider = null;
		readonly IOutboundSite _Site = null;
		readonly IFMConfiguration _FMConfiguration = null;

		/// <summary>
		/// Win32 error code, tested both as is and in HRESULT form in the COMException handler.
		/// </summary>
		const uint RPC_S_SERVER_UNAVAILABLE = 1722;

		/// <summary>
		/// convert message from MailMessage to FPK
		/// </summary>
		public OutboundMessageProcessor(IOutboundSite site, IProvider provider, IFMConfiguration fmConfiguration)
		{
			// All three dependencies are required, so a missing one fails here rather than later
			// inside SendFPK.
			if (site == null) throw new ArgumentNullException("site");
			if (provider == null) throw new ArgumentNullException("provider");
			if (fmConfiguration == null) throw new ArgumentNullException("fmConfiguration");
			_Provider = provider;
			_Site = site;
			_FMConfiguration = fmConfiguration;
		}

		/// <summary>
		/// get MailMessage from JalmeZo
		/// create FPK file
		/// send it by GalviNor.dll
		/// </summary>
		public void SendFPK(DS.OID messageId, RecipientAddressDescription[] recipients)
		{
			// The session is taken once here and used for the category, folder and property calls
			// below.
			ApplicationServer.ISession context = _Site.Session;

			// Used only as a set: the values are null, and duplicate address types collapse into
			// one key.
			Dictionary<string, object> jalmeZoAddressTypes = new Dictionary<string, object>();
			foreach (string strAddressType in _Provider.AddressTypes)
			{
				jalmeZoAddressTypes[strAddressType] = null;
			}

			List<RecipientAddressDescription> recipientsToSend = new List<RecipientAddressDescription>();
			// Skips recipients whose type the provider does not list and those already marked
			// Responsibility. A null recipients array throws here, before the try block, so it
			// reaches the caller.
			for (int i = 0; i < recipients.Length; ++i)
			{
				if (!jalmeZoAddressTypes.ContainsKey(recipients[i].Type))
				{
					continue;
				}
				if (recipients[i].Responsibility)
				{
					continue;
				}
				recipientsToSend.Add(recipients[i]);
			}
			// These variables are shared between the try and finally blocks. copyFlags 0 means a
			// full conversion, tempDirectory is removed in finally, and save selects the
			// file-based send.
			FPK.CopyFlags copyFlags = 0;
			string fpkFilePath = null;
			string tempDirectory = null;
			bool save = false;

			try
			{
				ExtendedMailMessageInTransportContext exMailMessage = _Site.MailMessage;
				using (MailMessageToFPKConvertor convertor = new MailMessageToFPKConvertor())
				{
					ExtendedMailMessageInTransportContext exItem = exMailMessage;
					FPK fpk = null;
					if (exItem != null)
					{
						Dravodor.InternetMail.Mail.Attachment fpkAttachment = null;
						// Takes the first attachment whose upper-cased name contains ORIGINAL.FPK.
						// For example, "msg_original.fpk" matches.
						foreach (var attachment in exItem.Attachments)
						{
							if (attachment.Name.ToUpper().Contains("ORIGINAL.FPK"))
							{
								fpkAttachment = attachment;
								break;
							}
						}
						if (fpkAttachment != null && fpkAttachment.ContentStream != null)
						{
							// Copies the attached package to a temp file from the stream's start,
							// using a 131072-byte (128 KiB) buffer.
							tempDirectory = TempFolder.CreateTempFolder("Dravodor-On-Line", "FPK");
							fpkFilePath = Path.Combine(tempDirectory, Path.GetFileName(fpkAttachment.Name));

							using (FileStream outputStream = File.Create(fpkFilePath))
							{
								fpkAttachment.ContentStream.Seek(0, SeekOrigin.Begin);
								StreamCopy.Perform(fpkAttachment.ContentStream, outputStream, 131072);
							}
							// With the package on disk, the conversion skips body and attachments,
							// and save routes the send through the saved file.
							copyFlags = FPK.CopyFlags.SkipAttachments | FPK.CopyFlags.SkipBody;
							save = true;
						}
					}
					if (fpk == null) fpk = new FPK();

					using (fpk)
					{
						convertor.Convert(exMailMessage, fpk, copyFlags);
						// When From and SenderAddress differ after _IsAddressesEquals normalises
						// them, the converted sender moves into the representing fields and
						// SenderAddress becomes the sender. For example, From "Boss <a@x>" with
						// sender "b@x" sends as b@x on behalf of a@x.
						if (exItem != null && exItem.From != null && exItem.SenderAddress != null
							&& !_IsAddressesEquals(exItem.From.Address, exItem.SenderAddress.Address))
						{
							fpk.SenderRepresenting = fpk.Sender;
							fpk.SenderRepresentingName = fpk.SenderName;

							fpk.Sender = exItem.SenderAddress.Address;
							fpk.SenderName = exItem.SenderAddress.Name;
						}

						foreach (var recipient in recipientsToSend)
						{
							// The caller's descriptions are marked as handled here before the
							// send. A later failure does not clear the mark; it only adds
							// ReportText in the handlers below.
							recipient.Responsibility = true;
							Messaging.MailMessageAdapting.ExtendedMailAddress fpkRecipient = new Messaging.MailMessageAdapting.ExtendedMailAddress(recipient.Address, recipient.Type, recipient.Name);
							// A RecipientType of 0 keeps the default that ExtendedMailAddress
							// assigns.
							if (recipient.RecipientType != 0)
							{
								fpkRecipient.RecipientType = recipient.RecipientType;
							}
							fpk.Recipients.Add(fpkRecipient);
						}

						bool bReadOrUnreadReport = true;
						// The four values are read by position in request order. Slots 1 to 3 are
						// used only for reports, and each slot's tag or type is checked before its
						// value is trusted.
						DS.ObjectProperty[] messageProps = _Site.Session.ObjectDataManager.GetProperties(messageId,
							new DS.TPropertyTag[]
							{
								PropertyTags.ObjectCategoryOID,
								MAS.Schema.Report.Attributes.PR_ORIGINAL_SUBJECT.Tag,
								FMSchema.Message.PR_FMAIL_MESSAGE_ID,
								MAS.Schema.Report.Attributes.PR_REPORT_TAG.Tag
							}
						);

						// A null result means the message object no longer exists. The general
						// Exception handler below catches this and turns it into recipient report
						// text.
						if (messageProps == null) throw new ObjectNotExists(OID.ToString(messageId));
						// If slot 0 does not carry the category tag, Unspecified is used, no
						// report category matches, and the message is sent as an ordinary one.
						DS.OID messageCategoryOID = DS.TPropertyTagExtensions.IsEquals(messageProps[0].PropertyTag, PropertyTags.ObjectCategoryOID)
							? messageProps[0].Value.GetoidVal() : OID.Unspecified;
						string headersFilePath = string.Empty;
						// Read and unread reports get their FPK type plus an optional header file
						// built from the JalmeZo-Fpk-Report-Headers header.
						if (context.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(messageCategoryOID, MAS.Schema.ReadReport.Category.OID))
						{
							fpk.Type = FPKType.ReadReport;
							headersFilePath = _GetHeadersFilePath(exMailMessage.Headers["JalmeZo-Fpk-Report-Headers"]);
						}
						else if (context.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(messageCategoryOID, MAS.Schema.UnreadReport.Category.OID))
						{
							fpk.Type = FPKType.NonReadReport;
							headersFilePath = _GetHeadersFilePath(exMailMessage.Headers["JalmeZo-Fpk-Report-Headers"]);
						}
						else
							bReadOrUnreadReport = false;

						if (bReadOrUnreadReport)
						{
							DS.ObjectProperty propOriginalSubject = messageProps[1];
							if (propOriginalSubject.Value.Discriminator == 30)
							{
								string strOriginalSubject = propOriginalSubject.Value.GetstrVal();	// Message.PR_ORIGINAL_SUBJECT_W
								if (!string.IsNullOrEmpty(strOriginalSubject))
									fpk.Subject = strOriginalSubject;
							}

							// The report's FPK ID comes from the message's own PR_FMAIL_MESSAGE_ID
							// first. Otherwise it comes from an Inbox or Sent item with the same
							// PR_REPORT_TAG.
							DS.ObjectProperty[] objectProperties = new DS.ObjectProperty[] { messageProps[2], messageProps[3] };
							string fpkMessageId = null;
							if (objectProperties != null && objectProperties[0].PropertyTag.Type == FMSchema.Message.PR_FMAIL_MESSAGE_ID.Type)
							{
								fpkMessageId = objectProperties[0].Value.GetstrVal();
							}
							else if (objectProperties != null && objectProperties[1].PropertyTag.Type == MAS.Schema.Report.Attributes.PR_REPORT_TAG.Tag.Type)
							{
								// filter for getting SentItem with the same PR_REPORT_TAG
								DS.TableRestriction restr = new TableRestrictionHelper(DS.resProperty.ConstVal, new IRestrictionHelper[] {
									new PropertyRestrictionHelper(
										MAS.Schema.Report.Attributes.PR_REPORT_TAG.Tag,
										objectProperties[1],
										DS.relopEQ.ConstVal)
								}).GetTableRestriction();

								// Empty or unspecified folder OIDs are dropped. Only exactly one
								// matching item supplies an ID; zero or several matches leave
								// fpk.ID as the conversion set it.
								DS.OID[] specialMessagingFolderOIDs = context.MessagingManager.GetSpecialMessagingFolders(new SpecialMessagingFolder[]
							{
								SpecialMessagingFolder.Inbox,
								SpecialMessagingFolder.SentMessages
							});
								if (specialMessagingFolderOIDs != null)
								{
									List<DS.OID> realSpecialMessagingFolderOIDs = new List<DS.OID>();
									for (int i = 0; i < specialMessagingFolderOIDs.Length; ++i)
									{
										if (!OID.IsEmptyOrUnspecified(specialMessagingFolderOIDs[i])) realSpecialMessagingFolderOIDs.Add(specialMessagingFolderOIDs[i]);
									}
									if (realSpecialMessagingFolderOIDs.Count != 0)
									{
										DS.OID[] specialMessagingFoldersContents = context.ObjectDataManager.GetChildren(realSpecialMessagingFolderOIDs.ToArray(), new DS.TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS }, restr);
										if (specialMessagingFoldersContents != null && specialMessagingFoldersContents.Length == 1)
										{
											DS.ObjectProperty[] opProp = context.ObjectDataManager.GetProperties(specialMessagingFoldersContents[0], new DS.TPropertyTag[] { FMSchema.Message.PR_FMAIL_MESSAGE_ID });
											if (opProp != null && opProp[0].PropertyTag.Type == FMSchema.Message.PR_FMAIL_MESSAGE_ID.Type)
											{
												fpkMessageId = opProp[0].Value.GetstrVal();	// Message.FPK_ID
											}
										}
									}
								}
							}

							if (!string.IsNullOrEmpty(fpkMessageId))
							{
								fpk.ID = fpkMessageId;
							}
						}

						string boxName = string.Empty;
						_AnalyzeSender(messageId, exMailMessage, context, fpk, recipientsToSend.ToArray(), out boxName);
						if (string.IsNullOrEmpty(boxName))
						{
							// Fallback when the sender's address gives no box name: take the text
							// after "PN:". For example, "PN:BOX12" yields "BOX12", since pos + 3
							// skips the three marker characters.
							int pos = fpk.Sender.IndexOf("PN:");
							if (pos >= 0)
								boxName = fpk.Sender.Substring(pos + 3, fpk.Sender.Length - pos - 3);
						}

						if (!save)
						{
							// The object send returns the package ID, which is then traced
							// together with the message OID, type, sender name and subject.
							string fpkId = Manager.Send("JalmeZo transport", boxName, fpk, headersFilePath, _FMConfiguration.QueueFolder);
							TraceSources.Main.Instance.TraceInformation(Resource.SendFpk, DS.OIDExtensions.ToStringRepresentation(messageId), fpkId, fpk.Type.ToString(), fpk.SenderName, fpk.Subject);
						}
						else
						{
							string queueFolderPath = _FMConfiguration.QueueFolder;

							// Repacks into the temp copy of the attached package, moves it into
							// the queue folder under a new GUID name, and sends it by path.
							fpk.SaveTo(fpkFilePath, FPK.SaveFlags.Repack | FPK.SaveFlags.SaveToExisting, copyFlags);

							string destFilePath = Path.Combine(queueFolderPath, Guid.NewGuid().ToString() + ".fpk");
							File.Move(fpkFilePath, destFilePath);

							Manager.Send("JalmeZo transport", boxName, destFilePath);
						}

						// Writes the final FPK ID back as PR_FMAIL_MESSAGE_ID. This is the
						// property the report branch reads from matching Inbox or Sent items.
						context.ObjectDataManager.SetProperties(messageId, new DS.ObjectProperty[] {
							ObjectPropertyBuilder.Create(fpk.ID, FMSchema.Message.PR_FMAIL_MESSAGE_ID)
						});
					}
				}
			}
			catch (COMException cex)
			{
				// 0x80070000 | 1722 is the HRESULT form, 0x800706BA. Either form marks the
				// recipients as undeliverable because GalviNor is not running. Any other
				// COMException is rethrown to the caller after finally runs.
				if (((uint)cex.ErrorCode) == RPC_S_SERVER_UNAVAILABLE || ((uint)cex.ErrorCode) == (0x80070000u | RPC_S_SERVER_UNAVAILABLE))
				{
					for (int i = 0; i < recipientsToSend.Count; ++i)
					{
						if (!jalmeZoAddressTypes.ContainsKey(recipientsToSend[i].Type))
						{
							continue;
						}
						recipientsToSend[i].ReportText = Resource.UndeliverableGalviNorNotSTarted;
					}
				}
				else
				{
					throw;
				}
			}
			catch (GalviNorNDRNonCriticalException fndrncEx)
			{
				// The non-critical exception carries its own recipient array, which here is the
				// filtered list from _AnalyzeSender. Only its message text becomes the report.
				for (int i = 0; i < fndrncEx.Recipients.Length; ++i)
				{
					fndrncEx.Recipients[i].ReportText = fndrncEx.Message;
				}
			}
			catch (GalviNorNDRException fndrEx)
			{
				// Reports go to the recipients carried by the exception and include the full
				// exception text.
				for (int i = 0; i < fndrEx.Recipients.Length; ++i)
				{
					fndrEx.Recipients[i].ReportText = fndrEx.ToString();
				}
			}
			catch (Exception ex)
			{
				// Any other failure, including ObjectNotExists, is swallowed. Each filtered
				// recipient gets the full exception text as its report.
				for (int i = 0; i < recipientsToSend.Count; ++i)
				{
					if (!jalmeZoAddressTypes.ContainsKey(recipientsToSend[i].Type))
					{
						continue;
					}
					recipientsToSend[i].ReportText = ex.ToString();
				}
			}
			finally
			{
				// Only the folder used for the attached package is cleaned here, whether the send
				// succeeded or failed.
				if (!string.IsNullOrEmpty(tempDirectory)) FPK.CleanupTemporaryFiles(tempDirectory);
			}
		}

		/// <summary>
		/// convert HTML format headers into TXT file
		/// TXT file was send like a all other types of message :) 
		/// </summary>
		/// <param name="headers"></param>
		/// <returns></returns>
		private string _GetHeadersFilePath(string headers)
		{
			// No headers means an empty path, which is passed on as "no header file".
			if (string.IsNullOrEmpty(headers)) return string.Empty;
			string headersFileName = string.Empty;
			string tempDirPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "VelveLin");
			try
			{
				System.IO.Directory.CreateDirectory(tempDirPath);
			}
			catch
			{
				// If the temp directory cannot be created, the result is the same as for no
				// headers.
				return string.Empty;
			}
			// The file is named by a GUID without extension and is created by the first
			// AppendAllText call.
			headersFileName = System.IO.Path.Combine(tempDirPath, Guid.NewGuid().ToString());

			// Lines are split on Environment.NewLine, with empty lines dropped.
			string[] headersList = headers.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < headersList.Length; i++)
			{
				int modifierIndex = headersList[i].IndexOf(':');
				if (modifierIndex == -1)
				{
					System.IO.File.AppendAllText(headersFileName, headersList[i] + Environment.NewLine);
				}
				else
				{
					// Every occurrence in the line of the text up to and including its first colon
					// is replaced with the name plus "=". For example, "Subject: Hi" becomes
					// "Subject= Hi". Lines without a colon are written unchanged.
					string oldHeaderLexem = headersList[i].Substring(0, modifierIndex + 1);
					string newHeaderLexem = headersList[i].Substring(0, modifierIndex) + "=";
					System.IO.File.AppendAllText(headersFileName, headersList[i].Replace(oldHeaderLexem, newHeaderLexem) + Environment.NewLine);
				}
			}

			return headersFileName;
		}

		private bool _IsAddressesEquals(string address1, string address2)
		{
			if (address1.Contains("<"))
			{
				int pos1 = address1.IndexOf("<");
				address1 = address1.Remove(0, pos1 + 1);	// '<' + 1
				address1 = address1.TrimEnd(new char[] { '>' });
			}
			if (address2.Contains("<"))
			{
				int pos2 = address2.IndexOf("<");
				address2 = address2.Remove(0, pos2 + 1);	// '<' + 1
				address2 = address2.TrimEnd(new char[] { '>' });
			}
			return (string.Compare(address1.Trim(), address2.Trim(), true) == 0 );
		}

		/// <summary>
		/// analyze the sender
		/// for GalviNor don't use SMTP addresses
		/// About from, senderAddress from ExtendedMailMessage see MailMessageToFPKConvertor.CopyNormalFields-method
		/// </summary>
		/// <param name="exMailMessage"></param>
		/// <param name="session"></param>
		/// <param name="fpk"></param>
		private void _AnalyzeSender(DS.OID messageId, ExtendedMailMessageInTransportContext exMailMessage, ApplicationServer.ISession session, FPK fpk, RecipientAddressDescription[] recipients, out string boxName)
		{
			// A non-empty SentRepresentingAddress address or name overwrites the representing
			// fields, including any set by the sender swap in SendFPK.
			if (exMailMessage.SentRepresentingAddress != null && !string.IsNullOrEmpty(exMailMessage.SentRepresentingAddress.Address))
				fpk.SenderRepresenting = exMailMessage.SentRepresentingAddress.Address;

			if (exMailMessage.SentRepresentingAddress != null && !string.IsNullOrEmpty(exMailMessage.SentRepresentingAddress.Name))
				fpk.SenderRepresentingName = exMailMessage.SentRepresentingAddress.Name;

			// get default sender on main mail transport
			AddressDescription2 defaultSenderMailAddress = _Site.ActAsUserIdentity.GetDefaultAddressDescription("FMAIL") as AddressDescription2;
			if (defaultSenderMailAddress == null)
			{
				throw new GalviNorNDRNonCriticalException(Resource.SenderHasNoAddress, messageId, recipients);
			}

			boxName = string.Empty;
			// The two values are read by position. Slot 0 is the disable flag and slot 1 is the
			// box name.
			var senderProperties = session.ObjectDataManager.GetProperties(defaultSenderMailAddress.ObjectOID,
				new DS.TPropertyTag[]
				{
					FMSchema.Address.Attributes.DoNotReceiveAndDeliverMail.Tag,
					FMSchema.Address.Attributes.BoxName.Tag
				}
			);

			bool bDisableAddress = false;
			// If the flag is not returned under its tag, the address counts as enabled.
			if (DS.TPropertyTagExtensions.IsEquals(senderProperties[0].PropertyTag, FMSchema.Address.Attributes.DoNotReceiveAndDeliverMail.Tag))
				bDisableAddress = senderProperties[0].Value.GetbVal();

			if (bDisableAddress)
			{
				// Address disabled
				throw new GalviNorNDRNonCriticalException(Resource.YouAreNotAllowedSendMessages, messageId, recipients);
			}

			// A slot 1 whose type is not the box name's means the address has no box. The
			// non-critical NDR then names fpk.Sender.
			if (senderProperties[1].PropertyTag.Type != FMSchema.Address.Attributes.BoxName.Tag.Type)
			{
				//perhaps from address did not use SMTP 
				throw new GalviNorNDRNonCriticalException(string.Format(Resource.AddressContainsNoBox, fpk.Sender), messageId, recipients);
			}

			boxName = senderProperties[1].Value.GetstrVal();
		}
	}
}
