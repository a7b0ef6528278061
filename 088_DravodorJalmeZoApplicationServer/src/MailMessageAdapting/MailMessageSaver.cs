/*
 * Copies a parsed MailMessage into a destination store object, writing the subject, headers,
 * delivery time, addresses, priority, attachments, bodies, embedded messages and message class as
 * properties or child objects. Save is the only entry point and fixes the order. The winmail.dat
 * TNEF part is located first. Ordinary attachments are written next, and then the TNEF stream is
 * converted onto the same object. If an smime.p7m child then exists, its content is reparsed and
 * replaces the source message for all later steps. The MessageType property, computed from the
 * disposition-notification and delivery-status parts, decides whether ordinary-message properties
 * or report category and report properties are written. Nested messages are saved recursively by a
 * new saver working on a child object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using FD;
using DS;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

using Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Mime;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.TemplateLibrary;
using MessageType = Dravodor.JalmeZo.Messaging.MailMessageAdapting.MessageType;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using ObjectPropertyBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.InternetMail;
using TnefAttributeTag = Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef.TnefAttributeTag;
using StreamCopy = Dravodor.TemplateLibrary.StreamCopy;
using String = System.String;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
	/// <summary>
	/// Сохранит все что можно из Mail в OutboundMessage
	/// </summary>
	public class MailMessageSaver
	{
		/// <summary>
		/// Not readonly, because Save replaces it with the message reparsed from an smime.p7m
		/// attachment; every step that runs after that point reads the reparsed message instead of
		/// the one passed to the constructor.
		/// </summary>
		private MailMessage _SourceMailMessage;
		private readonly IObject _DestinationMessageObject;
		private readonly Dravodor.JalmeZo.ApplicationServer.Messaging.IManager _MessagingManager;
		private readonly ISession _ServerSession;
		/// <summary>
		/// Set by _SaveAttachments before each _WriteAttachment call and read there to mark the
		/// stored copy hidden; it stays true after the signed or encrypted original has been
		/// written.
		/// </summary>
		private bool _IsEncryptedAttach;
		/// <summary>
		/// The winmail.dat part. _DetectTnef sets it before anything is written, and
		/// _SaveAttachments sets it again instead of storing that part as an ordinary attachment.
		/// </summary>
		private Attachment _TnefAttachment;
		/// <summary>
		/// Filled from the TNEF converter by _SaveThef and null until then; _SaveRecipients uses it
		/// to skip addresses already created by the conversion.
		/// </summary>
		private AddressAndType[] _CreatedRecipientFromTnef;
		/// <summary>
		/// Stays Unspecified when the four-argument constructor is used, and in that case
		/// _SaveTroughtAccountOID writes nothing.
		/// </summary>
		private readonly OID _TroughtAccountOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

		/// <summary>
		/// Конструктор сохранильщика
		/// </summary>
		/// <param name="sourceMailMessage">Mail message для сохранения</param>
		/// <param name="destinationMessageObject">сообщение для записи</param>
		/// <param name="messagingManager">Messaging менеджер. Нужен для анализа имени типа атрибута во время конвертации атрибутов</param>
		/// <param name="serverSession">Server session. В нем нужно сохранить TNEF объекты.</param>
		public MailMessageSaver(MailMessage sourceMailMessage, IObject destinationMessageObject
			, Dravodor.JalmeZo.ApplicationServer.Messaging.IManager messagingManager, ISession serverSession)
		{
			_ServerSession = serverSession;
			_SourceMailMessage = sourceMailMessage;
			_DestinationMessageObject = destinationMessageObject;
			_MessagingManager = messagingManager;
		}

		/// <summary>
		/// Same as the other constructor, plus the account OID that Save writes under
		/// SendAccountUidTag as its last step.
		/// </summary>
		public MailMessageSaver(MailMessage sourceMailMessage, IObject destinationMessageObject
			, Dravodor.JalmeZo.ApplicationServer.Messaging.IManager messagingManager, ISession serverSession, OID troughtAccountOID)
		{
			_ServerSession = serverSession;
			_SourceMailMessage = sourceMailMessage;
			_DestinationMessageObject = destinationMessageObject;
			_MessagingManager = messagingManager;
			_TroughtAccountOID = troughtAccountOID;
		}

		/// <summary>
		/// Сохранить тему сообщения
		/// </summary>
		private void _SaveSubject()
		{
			// A null or empty subject writes neither the subject nor the conversation topic, so
			// any values already on the object stay.
			string subject = _SourceMailMessage.Subject;
			if (!String.IsNullOrEmpty(subject))
			{
				// Если установить свойство, содержащее одиночные суррогаты, Subject или Conversation Topic, то будет ошибка MAPI_E_TOO_COMPLEX
				// остальные поля тоже могут содержать запрещеные символы.
				// Более серьезные вещи по обработке суррогатов (actionsql.cs) здесь не применимы, т.к. запись значений в хранилище производится 
				// по совершенно другому алгоритму и редактированию не поддается.
				var subjectSurrogateFixed = new string(subject.Where(x => !char.IsSurrogate(x)).ToArray());
				// The subject and the conversation topic both get the text with every surrogate
				// char removed, including properly paired ones, so characters outside the Basic
				// Multilingual Plane are dropped too.
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(subjectSurrogateFixed, Schema.Message.PR_SUBJECT));
			    
                
                // Every occurrence of "FW: " and "RE: " is removed, anywhere in the string and
                // case-sensitively. For example, "RE: FW: Plan" becomes "Plan", while "Re: Plan"
                // is stored unchanged.
                string convTopic = subjectSurrogateFixed.Replace("FW: ", string.Empty).Replace("RE: ", string.Empty);
				
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(convTopic, Schema.Message.PR_CONVERSATION_TOPIC));
				
			}
		}

		/// <summary>
		/// Stores the text as bytes in the given encoding rather than as a string property, so the
		/// caller chooses the byte form; GetBytes is called on encoding directly, so it must not be
		/// null.
		/// </summary>
		private void _WriteLargeString(TPropertyTag tag, string data, Encoding encoding)
		{
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(encoding.GetBytes(data), tag));
		}

		/// <summary>
		/// Stores an HTML body. An explicit body content type on the message is used as is,
		/// together with the message's body encoding; otherwise the charset is read from a meta tag
		/// in the HTML, and UTF-8 is the fallback.
		/// </summary>
		private void _SaveToHtmlBody(string body)
		{
			// The RTF-in-sync flag is cleared before the HTML is written, the same as when an HTML
			// alternate view is stored.
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(false, Schema.Message.PR_RTF_IN_SYNC));

			if (!(_SourceMailMessage.BodyContentType == null))
			{
				// With a known content type, the HTML text is not inspected and its meta charset
				// is not rewritten.
				_BodyContentTypeAndTransferEncoding(_SourceMailMessage.BodyContentType, _SourceMailMessage.BodyTransferEncoding);
				_WriteLargeString(Schema.Message.PR_HTML, body, _SourceMailMessage.BodyEncoding);
				return;
			}
			// UTF-8 is used whenever no meta tag matches or the match has no charset group.
			var bodyCharSet = Encoding.UTF8;
			// выясняем кодировку передаваемого HTML
			Match match = HtmlBodyContentCharsetHelper.Regex.Match(body);
			// The helper regex matches a meta tag whose quoted content contains charset=, and
			// group 2 holds the charset token of 1 to 20 letters, digits or hyphens.
			if (match.Success && match.Groups.Count >= 3)
			{
				Group charsetGroup = match.Groups[2];
				if (charsetGroup.Success)
				{
					string sbst_text = charsetGroup.Value;
					try
					{
						// A charset name that Encoding knows leaves the HTML text untouched,
						// because sbst_text is cleared.
						bodyCharSet = Encoding.GetEncoding(sbst_text);
						sbst_text = null;
					}
					catch (ArgumentException)
					{
						// An unknown charset name (ArgumentException) falls back to UTF-8, and
						// UTF-8's body name is put into the HTML so that the meta tag names the
						// encoding actually used for the bytes. For example, charset=foo-bar
						// becomes charset=utf-8.
						bodyCharSet = Encoding.UTF8;
						sbst_text = bodyCharSet.BodyName;
					}
					if (sbst_text != null)
					{
						// Remove followed by Insert at the group's index replaces only the charset
						// token and leaves the rest of the tag as it was.
						body = body.Remove(charsetGroup.Index, charsetGroup.Length);
						body = body.Insert(charsetGroup.Index, sbst_text);
					}
				}
			}
			// The synthetic content type carries the chosen encoding's WebName, so
			// PR_INTERNET_CPID and the MIME tag both reflect the encoding used for the bytes; no
			// transfer encoding is passed.
			var ctype = new ContentType("text/html");
			ctype.CharSet = bodyCharSet.WebName;
			_BodyContentTypeAndTransferEncoding(ctype, null);

			// The HTML is written in the same encoding that the content type now names.
			_WriteLargeString(Schema.Message.PR_HTML, body, bodyCharSet);
		}

		/// <summary>
		/// Сохранить тело сообщения
		/// </summary>
		private void _SaveBody()
		{
			// Never reset inside the loop. Once any view has been stored, every later view also
			// writes its content type and transfer encoding, and the fallback to the message's own
			// Body is skipped.
			bool isBodySaved = false;

			//Сначала смотрим на ContentType всех AlternateView.
			foreach (AlternateView view in _SourceMailMessage.AlternateViews)
			{                
				// Only rtf, richtext, html and plain views are copied, and each case recreates its
				// property, so a later view of the same kind overwrites an earlier one. Views of
				// other types are not copied, but their linked resources are still written.
				switch (view.ContentType.Type)
				{
					case "text/rtf":
					case "text/richtext": // Тоже что и "text/rtf" но старый (deprecated) стандарт.
						using (
							var rtfPropertyStream =
								new StreamExWrapper(
									(Stream)_DestinationMessageObject.OpenProperty(Schema.Message.PR_RTF_COMPRESSED, DS.IObject_package.PropertyAccessMode.eCreate)))
						{
							// Each view stream is rewound before copying because the parser may
							// have left it at its end.
							view.ContentStream.Position = 0;
							StreamCopy.Copy(view.ContentStream, rtfPropertyStream);
							// WriteDataComplete is called after the copy and before the wrapper is
							// disposed, so that the data is complete when the stream is closed.
							rtfPropertyStream.WriteDataComplete();
							isBodySaved = true;
						}
						break;
					case "text/html":
						using (
							var htmlPropertyStream =
								new StreamExWrapper(
									(Stream)_DestinationMessageObject.OpenProperty(Schema.Message.PR_HTML, DS.IObject_package.PropertyAccessMode.eCreate)))
						{
							view.ContentStream.Position = 0;
							StreamCopy.Copy(view.ContentStream, htmlPropertyStream);
							htmlPropertyStream.WriteDataComplete();
							// Only the HTML case clears the RTF-in-sync flag.
							_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(false, Schema.Message.PR_RTF_IN_SYNC));
							isBodySaved = true;
						}
						break;
					case "text/plain":
						using (
							var bodyPropertyStream =
								new StreamExWrapper(
									(Stream)_DestinationMessageObject.OpenProperty(Schema.Message.PR_BODY, DS.IObject_package.PropertyAccessMode.eCreate)))
						{
							view.ContentStream.Position = 0;
							StreamCopy.Copy(view.ContentStream, bodyPropertyStream);
							bodyPropertyStream.WriteDataComplete();
							isBodySaved = true;
						}
						break;
				}
				// The content type and transfer encoding go onto the message object, so among
				// several views the last one processed is the one that stays.
				if (isBodySaved)
				{
					_BodyContentTypeAndTransferEncoding(view.ContentType, view.TransferEncoding);
				}
				//А затем на LinkedResource AlternateViewa
				foreach (LinkedResource lr in view.LinkedResources)
				{					
					// Linked resources such as inline images become ByValue attachments that carry
					// their Content-ID and, when present, their content link as content location.
					_WriteLinkedResorce2Attachment(lr);
				}
			}
			// The message's own Body is used only when no alternate view was stored; an empty body
			// writes nothing.
			if (!isBodySaved && !string.IsNullOrEmpty(_SourceMailMessage.Body))
			{
				if (_SourceMailMessage.IsBodyHtml)
				{
					_SaveToHtmlBody(_SourceMailMessage.Body);
				}
				else
					if (!string.IsNullOrEmpty(_SourceMailMessage.Body))
					{
						// Plain text defaults to UTF-8 when the message has no body encoding. The
						// same encoding is passed on, so PR_INTERNET_CPID is set even when the
						// message has no body content type.
						Encoding bodyEncoding = _SourceMailMessage.BodyEncoding ?? Encoding.UTF8;

						_WriteLargeString(Schema.Message.PR_BODY, _SourceMailMessage.Body, bodyEncoding);

						//Определяем ContentType, charset и TransferEncoding для Body
						_BodyContentTypeAndTransferEncoding(_SourceMailMessage.BodyContentType,
															_SourceMailMessage.BodyTransferEncoding,
															bodyEncoding);
					}
			}
		}

		/// <summary>
		/// Overload without an encoding, so the code page can come only from the content type's
		/// charset.
		/// </summary>
		private void _BodyContentTypeAndTransferEncoding(IContentType contentType, TransferEncoding? transferEncoding)
		{
			_BodyContentTypeAndTransferEncoding(contentType, transferEncoding, null);
		}

		/// <summary>
		/// Sets PR_INTERNET_CPID from the content type's charset when one is given, otherwise from
		/// encoding. Then, when a content type exists, it writes the content type's string form and
		/// the transfer encoding onto the message object under the attachment MIME-tag and
		/// content-id tags.
		/// </summary>
		private void _BodyContentTypeAndTransferEncoding(IContentType contentType, TransferEncoding? transferEncoding, Encoding encoding)
		{
			// With neither a content type nor an encoding there is nothing to write.
			if (contentType == null && encoding == null) return;
			// Any exception while resolving or writing the code page is swallowed, and the code
			// page property keeps whatever value it had.
			try
			{
				if (contentType != null && !string.IsNullOrEmpty(contentType.CharSet))
					_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(EncodingHelper.GetEncodingOrDefault(contentType.CharSet).CodePage, Schema.Message.PR_INTERNET_CPID));
				else if (encoding != null)
					_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(encoding.CodePage, Schema.Message.PR_INTERNET_CPID));
			}
			catch { } //не удалось определить кодировку, остается значение по умолчанию
			// Without a content type, only the code page can have been written.
			if (contentType == null) return;
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(contentType.ToString(), Schema.Attachment.PR_ATTACH_MIME_TAG));
			if (transferEncoding != null)
			{
				//copy TransferEncoding from enclosuring Body.AlternateView to DataObject.Body.HTML.ContentTransferEncoding
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(TransferEncodingParser.ToString((TransferEncoding)transferEncoding), Schema.Attachment.PR_ATTACH_CONTENT_ID));
			}
		}

		/// <summary>
		/// No rendering position or inline flag is passed, so resource attachments never get
		/// PR_RENDERING_POSITION or the inline attachment flag.
		/// </summary>
		private void _WriteLinkedResorce2Attachment(LinkedResource lr)
		{
			_WriteAttachment(lr.ContentStream, lr.ContentType, lr.ContentId, (lr.ContentLink != null) ? lr.ContentLink.OriginalString : null, null, null, AttachMethod.ByValue);
		}

		/// <summary>
		/// Creates one saved and released recipient row per address and joins each display name, or
		/// the address when the name is empty, with "; " into displayStringTag. For example, a
		/// named address followed by a bare one gives "Name; address". When every address is
		/// skipped, or the list is empty, no display string is written and any earlier value stays.
		/// </summary>
		private void _WriteRecipients(IEnumerable<MailAddress> mailAddresses, RecipientType recipientType, TPropertyTag displayStringTag, Set<AddressAndType> existingAddresses)
		{
			var sb = new StringBuilder();
			foreach (MailAddress ma in mailAddresses)
			{
				// Skipping only happens when the set is non-empty and the address is an
				// ExtendedMailAddress. The key is built from that address's own address, address
				// type and recipient type, not from the recipientType argument.
				if (existingAddresses.Count != 0)
				{
					var addressTyped = ma as ExtendedMailAddress;
					if (addressTyped != null)
					{
						var retColl = new AddressAndType { Address = addressTyped.Address, AddressType = addressTyped.AddressType, RecipientType = addressTyped.RecipientType };

						if (existingAddresses.ContainsKey(retColl))
						{
							continue;
						}
					}
				}
				// The row's recipient type comes from the recipientType argument, whatever the
				// address object itself carries.
				IObject recipient = CreateRecipient(_DestinationMessageObject, ma, recipientType);
				// The row is saved before its reference is released; the message object's display
				// string is written only after the loop.
				recipient.SaveChanges();
				recipient.RemoveRef();

				if (sb.Length != 0)
					sb.Append("; ");
				// Skipped addresses are left out of the display string as well, so the string
				// lists only rows created here.
				sb.Append((!string.IsNullOrEmpty(ma.DisplayName)) ? ma.DisplayName : ma.Address);
			}

			if (sb.Length != 0)
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(sb.ToString(), displayStringTag));
		}

		/// <summary>
		/// Writes the reply-to name, address and type from a single address; null returns without
		/// writing.
		/// </summary>
		private void _WriteReplyTo(MailAddress mailAddresses)
		{
			if (mailAddresses == null) return;
			AddressDescription ad = GetAddressDescription(mailAddresses);
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(ad.Name, Schema.Message.PR_REPLY_TO_NAME));
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(ad.Address, Schema.Message.PR_REPLY_TO_EMAIL_ADDRESS));
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(ad.Type, Schema.Message.PR_REPLY_TO_ADDRTYPE));
		}

		/// <summary>
		/// Writes a name, address and type triple under the three given tags. An empty name is
		/// replaced by the address, so the name tag always gets a value; null throws
		/// ArgumentNullException.
		/// </summary>
		private void _WriteAddress(AddressDescription addressDescription
			, TPropertyTag nameTag, TPropertyTag addressTag, TPropertyTag addressTypeTag)
		{
			if (addressDescription == null)
			{
				throw new ArgumentNullException("addressDescription == null");
			}
			if (!string.IsNullOrEmpty(addressDescription.Name))
			{
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(addressDescription.Name, nameTag));
			}
			else
			{
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(addressDescription.Address, nameTag));
			}
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(addressDescription.Address, addressTag));
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(addressDescription.Type, addressTypeTag));
		}

		/// <summary>
		/// Вернет описание адреса MailAddress в виде описания адреса.
		/// </summary>
		/// <param name="mailAddress"></param>
		/// <returns></returns>
		public static AddressDescription GetAddressDescription(MailAddress mailAddress)
		{
			// An ExtendedMailAddress supplies its own address type, and any other MailAddress is
			// described with type "SMTP".
			var extendedAddress = mailAddress as ExtendedMailAddress;
			if (extendedAddress != null)
			{
				return new AddressDescription(extendedAddress.Address, extendedAddress.AddressType, extendedAddress.DisplayName);
			}
			return new AddressDescription(mailAddress.Address, "SMTP", mailAddress.DisplayName);
		}

		/// <summary>
		/// Записать адреса получателей
		/// </summary>
		protected virtual void _SaveRecipients()
		{
			//Попытка исключить дубликаты адресов получателей. При декодировании TNEF адреса также добавляются. При OR восстановлении адресов отправителей/получателей дубликаты есть.
			var addressesKeys = new Set<AddressAndType>();

			// TNEF-created recipients seed the skip set. The field is still null when Save calls
			// this method for an ordinary message, because _SaveThef runs later; it is filled when
			// the read-report path calls this method.
			if (_CreatedRecipientFromTnef != null)
				addressesKeys.AddRange(_CreatedRecipientFromTnef);

			// Existing recipient rows are deleted before rewriting, so a second call replaces the
			// rows instead of adding to them.
			_ClearRecipientsTable();
			// To, CC and Bcc are written in this order, each with its own display-string property.
			_WriteRecipients(_SourceMailMessage.To, RecipientType.To, Schema.Message.PR_DISPLAY_TO, addressesKeys);
			_WriteRecipients(_SourceMailMessage.CC, RecipientType.CC, Schema.Message.PR_DISPLAY_CC, addressesKeys);
			_WriteRecipients(_SourceMailMessage.Bcc, RecipientType.Bcc, Schema.Message.PR_DISPLAY_BCC, addressesKeys);

			// From goes to the sender properties. Sender goes to the sent-representing properties
			// only when its address differs from From's, compared case-insensitively; when From is
			// null, the filter is null and any Sender with an address is written.
			string senderAddressForFilter = null;
			if (_SourceMailMessage.From != null)
			{
				AddressDescription ad = GetAddressDescription(_SourceMailMessage.From);
				senderAddressForFilter = ad.Address;
				_WriteAddress(ad
					, Schema.Message.PR_SENDER_NAME, Schema.Message.PR_SENDER_EMAIL_ADDRESS, Schema.Message.PR_SENDER_ADDRTYPE);
			}
			if (_SourceMailMessage.Sender != null)
			{
				AddressDescription ad = GetAddressDescription(_SourceMailMessage.Sender);
				if (string.Compare(ad.Address, senderAddressForFilter, true) != 0)
				{
					_WriteAddress(ad
						, Schema.Message.PR_SENT_REPRESENTING_NAME, Schema.Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS, Schema.Message.PR_SENT_REPRESENTING_ADDRTYPE);
				}
			}
			// Only the first reply-to entry is stored; an empty or null list writes nothing.
			if (_SourceMailMessage.ReplyToList != null && _SourceMailMessage.ReplyToList.Count > 0)
			{
				_WriteReplyTo(_SourceMailMessage.ReplyToList[0]);
			}
		}

		/// <summary>
		/// Очистить таблицу получателей MessageObject.
		/// </summary>
		private void _ClearRecipientsTable()
		{
			// The property is read without throwing when it is absent. Only a value whose
			// discriminator equals 7936 is read as a list of child ids, and those recipient
			// objects are deleted; any other value leaves the table as it is.
			ObjectProperty oldRecipientsProperty = _DestinationMessageObject.GetPropertyNoThrow(Schema.Message.PR_MESSAGE_RECIPIENTS);

			if (oldRecipientsProperty.Value.Discriminator != 7936) return;
			_DestinationMessageObject.DeleteObjects(oldRecipientsProperty.Value.GetMVoidVal(),
																								Schema.Message.PR_MESSAGE_RECIPIENTS, null);

		}

		/// <summary>
		/// Maps the four report kinds to their REPORT.IPM.Note.* class names; MessageType.Message
		/// and any other value give "IPM.Note".
		/// </summary>
		private string _MessageClassForMessageType(MessageType messType)
		{
			string messageClass = "IPM.Note";
			switch (messType)
			{
				case MessageType.ReadReport:
					messageClass = "REPORT.IPM.Note.IPNRN";
					break;
				case MessageType.NonReadReport:
					messageClass = "REPORT.IPM.Note.IPNNRN";
					break;
				case MessageType.DeliveryReport:
					messageClass = "REPORT.IPM.Note.DR";
					break;
				case MessageType.NonDeliveryReport:
					messageClass = "REPORT.IPM.Note.NDR";
					break;
			};
			return messageClass;
		}

		/// <summary>
		/// Записать вложение
		/// </summary>
		/// <param name="attachment">Вложение</param>
		private void _WriteAttachment(Attachment attachment)
		{
			// The attachment child is created first and always released in the finally block, but
			// SaveChanges is reached only when every step before it succeeded.
			IObject destinationAttachmentObject = _DestinationMessageObject.CreateObject(Schema.Message.PR_MESSAGE_ATTACHMENTS);
			try
			{
			destinationAttachmentObject.CategoryId = Schema.Attachment.CategoryOID;
			string attachmentName = attachment.Name;
			// An attachment without a name gets no display-name or file-name properties.
			if (!string.IsNullOrEmpty(attachmentName))
			{
				destinationAttachmentObject.SetProperties(new[]
                                                          	{
                                                          		ObjectPropertyBuilder.Create(attachmentName,
                                                          		                             PropertyTags.DisplayName),
                                                          		ObjectPropertyBuilder.Create(attachmentName, Schema.Attachment.PR_ATTACH_FILENAME),
                                                          		ObjectPropertyBuilder.Create(attachmentName, Schema.Attachment.PR_ATTACH_LONG_FILENAME)
                                                          	});
			}
			// The MIME tag gets the content type's Type string, the same form the body switch
			// compares against, such as "text/html".
			destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create(attachment.ContentType.Type, Schema.Attachment.PR_ATTACH_MIME_TAG));

			// Иначе попытка обращения к вложению вызывает главную ошибку MAPI_E_NO_ACCESS
			destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create(true, Schema.Attachment.PR_ATTACH_READONLY));

			// A Content-ID is taken only from ExtendedAttachment.AttachContentId; plain
			// attachments never get one here.
			string attachmentId = string.Empty;
			var extendedAttach = attachment as ExtendedAttachment;
			if (extendedAttach != null)
			{
				attachmentId = extendedAttach.AttachContentId;
			}

			if (!string.IsNullOrEmpty(attachmentId)) destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create(attachmentId, Schema.Attachment.PR_ATTACH_CONTENT_ID));

			if (extendedAttach != null)
			{
				if (extendedAttach.RenderingPosition != null)
				{
					destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create(extendedAttach.RenderingPosition.Value, Schema.Attachment.PR_RENDERING_POSITION));
				}
			}

			// DateTime.MinValue means "not set", so no modification time is written for it.
			if (attachment.LastModificationTime != DateTime.MinValue)
			{
				destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create(attachment.LastModificationTime, PropertyTags.ObjectModificationTime));
			}

			if (attachment.ContentDisposition != null)
			{
				// An inline disposition sets the attachment flags to 1; the value is stored as
				// given.
				if (attachment.ContentDisposition.Inline)
				{
					destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create(1, Schema.Attachment.PR_ATTACH_FLAGS));
				}
				int rpos;
				if (attachment.ContentDisposition.Parameters.ContainsKey("rpos") && int.TryParse(Convert.ToString(attachment.ContentDisposition.Parameters["rpos"]), out rpos))
				{
					// An "rpos" disposition parameter overrides any RenderingPosition set above.
					destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create(rpos, Schema.Attachment.PR_RENDERING_POSITION));
				}
			}

			// A plain Attachment is stored ByValue; an ExtendedAttachment supplies its own attach
			// method and may be marked hidden.
			AttachMethod attachmentType = AttachMethod.ByValue;
			var eAttachment = attachment as ExtendedAttachment;
			if (eAttachment != null)
			{
				attachmentType = eAttachment.AttachmentType;
				if (eAttachment.Hidden)
				{
					destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create(true, Schema.Attachment.PR_ATTACH_HIDDEN));
					destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create(true, Schema.Attachment.PR_ATTACH_READONLY));
				}
			}
			destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create((int)attachmentType, Schema.Attachment.PR_ATTACH_METHOD));

			//запись тела аттача
			StreamEx propertyStream;
			// The raw property stream is kept in propertyStream so that WriteDataComplete is
			// called on the store stream itself, while the copy goes through the optimizer
			// wrapper. The source is rewound first and left at its end.
			using (
				Stream dataStream =
					StreamAccessOptimizer.WrapStream(propertyStream = (StreamEx)destinationAttachmentObject.OpenProperty(Schema.Attachment.PR_ATTACH_DATA_BIN, DS.IObject_package.PropertyAccessMode.eCreate)))
			{
				attachment.ContentStream.Position = 0;
				StreamCopy.Copy(attachment.ContentStream, dataStream);
				propertyStream.WriteDataComplete();
			}
			// Hides the stored copy when the caller flagged it as the signed or encrypted
			// original.
			if (_IsEncryptedAttach) destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create(true, Schema.Attachment.PR_ATTACH_HIDDEN));
			// Saved only after the data stream has been completed and closed.
			destinationAttachmentObject.SaveChanges();
			}
			finally
			{
			destinationAttachmentObject.RemoveRef();
			}
		}

		/// <summary>
		/// Записать "обединенное" вложение.
		/// </summary>
		/// <param name="contentStream">Поток с содержимым вложения.</param>
		/// <param name="contentType"></param>
		/// <param name="contentId">ContentId вложения</param>
		/// <param name="contentLocation">ContentLocation вложения</param>
		/// <param name="renderingPosition">Позиция вложения в родительском'ском сообщении</param>
		/// <param name="inLine">inline вложение. Если есть, false, то будет выставлен в соответствующий атрибут</param>
		/// <param name="attachMethod">Метод присоединения</param>
		private void _WriteAttachment(Stream contentStream, IContentType contentType, string contentId, string contentLocation, int? renderingPosition, bool? inLine, AttachMethod attachMethod)
		{
			// Writes an attachment from loose parts. The name comes from the content type, or else
			// is built from the Content-ID and subtype. Image media types are stored hidden, and
			// the source stream position is restored afterwards.
			IObject aobj = _DestinationMessageObject.CreateObject(Schema.Message.PR_MESSAGE_ATTACHMENTS);
            try
            {
                aobj.CategoryId = Schema.Attachment.CategoryOID;
                // Only a media type of exactly "image", compared case-insensitively, makes the
                // attachment hidden; every other type is written visible.
                bool isImage = String.Compare(contentType.MediaType, "image", StringComparison.OrdinalIgnoreCase) == 0;

                string name = contentType.Name;
                if (string.IsNullOrEmpty(name))
                {
                    // With no name and Content-ID "img1" of subtype gif, the name is "img1.gif".
                    // With no Content-ID, the name becomes "NoName.gif", and "NoName" is also
                    // written as the Content-ID below.
                    if (string.IsNullOrEmpty(contentId)) contentId = "NoName";
                    name = string.Format("{0}.{1}", contentId, contentType.SubType);
                }

                // PR_ATTACH_EXTENSION is taken from the derived name, so "img1.gif" gives ".gif",
                // and a name without a dot gives an empty extension.
                aobj.SetProperties(new[]
									   {
										   ObjectPropertyBuilder.Create(name,PropertyTags.DisplayName),
										   ObjectPropertyBuilder.Create(name, Schema.Attachment.PR_ATTACH_FILENAME),
										   ObjectPropertyBuilder.Create(name, Schema.Attachment.PR_ATTACH_LONG_FILENAME),
										   ObjectPropertyBuilder.Create(isImage, Schema.Attachment.PR_ATTACH_HIDDEN),
										   ObjectPropertyBuilder.Create(true, Schema.Attachment.PR_ATTACH_READONLY),
										   ObjectPropertyBuilder.Create(contentType.Type, Schema.Attachment.PR_ATTACH_MIME_TAG),
										   ObjectPropertyBuilder.Create(Path.GetExtension(name), Schema.Attachment.PR_ATTACH_EXTENSION)
									   });

                if (!string.IsNullOrEmpty(contentId)) aobj.SetProperty(ObjectPropertyBuilder.Create(contentId, Schema.Attachment.PR_ATTACH_CONTENT_ID));

                if (!string.IsNullOrEmpty(contentLocation)) aobj.SetProperty(ObjectPropertyBuilder.Create(contentLocation, Schema.Attachment.PR_ATTACH_CONTENT_LOCATION));

                if (renderingPosition != null)
                {
                    aobj.SetProperty(ObjectPropertyBuilder.Create(renderingPosition.Value, Schema.Attachment.PR_RENDERING_POSITION));
                }

                // The inline flag is set only for an explicit true; null and false both leave it
                // unset.
                if (inLine != null && inLine.Value)
                {
                    aobj.SetProperty(ObjectPropertyBuilder.Create(1, Schema.Attachment.PR_ATTACH_FLAGS));
                }

                aobj.SetProperty(ObjectPropertyBuilder.Create((int)attachMethod, Schema.Attachment.PR_ATTACH_METHOD));

                using (var dataStream = new StreamExWrapper(aobj.OpenProperty(Schema.Attachment.PR_ATTACH_DATA_BIN, DS.IObject_package.PropertyAccessMode.eCreate) as Stream))
                {
                    // The source position is saved and restored, so the caller's stream, such as a
                    // linked resource, is left where it was before the copy.
                    long prevAttachmentStreamPosition = contentStream.Position;
                    contentStream.Position = 0;
                    StreamCopy.Copy(contentStream, dataStream);
                    // Flush before WriteDataComplete pushes buffered bytes into the property
                    // before it is marked complete.
                    dataStream.Flush();
                    dataStream.WriteDataComplete();
                    contentStream.Position = prevAttachmentStreamPosition;
                }
                aobj.SaveChanges();
            }
            finally
            {
                // The release goes through a cast to XInterface; if the object does not implement
                // it, no RemoveRef happens.
                FD.XInterface ifc = aobj as FD.XInterface;
                
                if (ifc != null)
                    ifc.RemoveRef();
            }
		}

		/// <summary>
		/// Записать все вложения
		/// </summary>
		private void _SaveAttachments()
		{
			//Определяем есть ли отдельный alternateView с читабельным rtf.
			bool separateAlternativeViewWithReadableRtf = false;
			// A text/richtext alternate view marks the message as having a readable RTF body, and
			// in that case an attachment named exactly "Message.rtf" is not stored.
			foreach (AlternateView av in _SourceMailMessage.AlternateViews)
			{
				if (av != null && av.ContentType != null && av.ContentType.Type != null)
				{
					if (String.Compare(av.ContentType.Type, "text/richtext", StringComparison.OrdinalIgnoreCase) == 0)
					{
						separateAlternativeViewWithReadableRtf = true;
					}
				}
			}

			// A signed or encrypted message stores only its original as a hidden "original.eml"
			// attachment and returns, so none of its other attachments are written and no TNEF
			// part is recorded here.
			if (_SourceMailMessage.CryptoInformation != null)
			{
				if (_SourceMailMessage.CryptoInformation.Signed || _SourceMailMessage.CryptoInformation.Crypted)
				{
					var att = new Attachment(_SourceMailMessage.CryptoInformation.OriginalMessage, "original.eml");
					_IsEncryptedAttach = true;
					_WriteAttachment(att);
					return;
				}
			}
			foreach (Attachment a in _SourceMailMessage.Attachments)
			{
				// Both the name and the content type must match exactly (ordinal comparison) for a
				// part to count as TNEF. The TNEF part is remembered for _SaveThef and not stored
				// as an attachment.
				if (string.CompareOrdinal(a.Name, "winmail.dat") == 0
						&& string.CompareOrdinal(a.ContentType.Type, "application/ms-tnef") == 0)
				{
					_TnefAttachment = a;
				}
				else
				{
					if (!separateAlternativeViewWithReadableRtf || string.CompareOrdinal(a.Name, "Message.rtf") != 0)//Не сохраняем вложения, у которых форматирование HTML.
					{
						// Recomputed for each attachment, so only names containing "original.fpk"
						// or "original.eml" are stored hidden.
						_IsEncryptedAttach = !string.IsNullOrEmpty(a.Name) && (a.Name.Contains("original.fpk") || a.Name.Contains("original.eml"));
						_WriteAttachment(a);
					}
				}
			}
		}

		private void _SaveEmbeddedMessages()
		{
			// Each nested MailMessage becomes an attachment row with the EmbeddedMessage method,
			// and a child data object that a new saver fills recursively.
			foreach (MailMessage mm in _SourceMailMessage.Messages)
			{
                
				IObject destinationAttachmentObject = _DestinationMessageObject.CreateObject(Schema.Message.PR_MESSAGE_ATTACHMENTS);
                destinationAttachmentObject.CategoryId = Schema.Attachment.CategoryOID;

				// The nested subject, when present, serves as the display name and file names of
				// the attachment row.
				string messagSubject = mm.Subject;
				if (!string.IsNullOrEmpty(messagSubject))
				{
					destinationAttachmentObject.SetProperties(new[]
															{
																ObjectPropertyBuilder.Create(messagSubject, PropertyTags.DisplayName),
																ObjectPropertyBuilder.Create(messagSubject, Schema.Attachment.PR_ATTACH_FILENAME),
																ObjectPropertyBuilder.Create(messagSubject, Schema.Attachment.PR_ATTACH_LONG_FILENAME)
															});
				}

				destinationAttachmentObject.SetProperty(ObjectPropertyBuilder.Create((int)AttachMethod.EmbeddedMessage
					, Schema.Attachment.PR_ATTACH_METHOD));
				
				IObject embObject = destinationAttachmentObject.CreateObject(Schema.Attachment.PR_ATTACH_DATA_OBJ);
				embObject.CategoryId = Schema.InboundMessage.CategoryOID;
				// This class is only an initial value, because the nested Save ends with
				// _SaveMessageClass and writes PR_MESSAGE_CLASS again, with an
				// X-JalmeZo-MessageClass header taking precedence.
				string messageClass = _MessageClassForMessageType(ExtendedMailMessage.GetMessageType(mm));
				embObject.SetProperty(ObjectPropertyBuilder.Create(messageClass,Schema.Message.PR_MESSAGE_CLASS));
				// The nested saver gets no account OID, so nested objects never get
				// SendAccountUidTag; it does share the messaging manager and session.
				new MailMessageSaver(mm, embObject, _MessagingManager, _ServerSession).Save();
				// The child object is saved and released before its attachment row is saved and
				// released.
				embObject.SaveChanges();
				embObject.RemoveRef();
				destinationAttachmentObject.SaveChanges();
				destinationAttachmentObject.RemoveRef();
			}
		}

		/// <summary>
		/// Сохранить заголовки в Internet headers
		/// </summary>
		private void _SaveHeaders()
		{
			// Builds one "Key:Value" line per header name, with no space after the colon and each
			// line ended by Environment.NewLine, and stores the whole text as UTF-8 bytes.
			var sb = new StringBuilder();

			foreach (string key in _SourceMailMessage.Headers.AllKeys)
			{
				sb.AppendFormat("{0}:{1}" + Environment.NewLine, key, _SourceMailMessage.Headers[key]);
			}
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(Encoding.UTF8.GetBytes(sb.ToString()), Schema.InboundMessage.PR_INTERNET_HEADERS));
		}

		/// <summary>
		/// Сохранить приоритет сообщения
		/// </summary>
		private void _SavePriority()
		{
			// Low and Lowest map to 0, High and Highest to 2, and every other priority to 1.
			int importance;
			switch (_SourceMailMessage.Priority)
			{
				case MailPriority.Low:
				case MailPriority.Lowest:
					importance = 0;
					break;
				case MailPriority.High:
				case MailPriority.Highest:
					importance = 2;
					break;
				default:
					importance = 1;
					break;
			}
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(importance, Schema.Message.PR_IMPORTANCE));
			// An FD_Sensitivity header that parses as an integer is copied to PR_SENSITIVITY;
			// missing or non-numeric values write nothing.
			string sensitivity = _SourceMailMessage.Headers["FD_Sensitivity"];
			if (!string.IsNullOrEmpty(sensitivity))
			{
				int sens = -1;
				if (int.TryParse(sensitivity, out sens))
				{
					_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(sens, Schema.Message.PR_SENSITIVITY));
				}
			}
		}

		/// <summary>
		/// Finds the first attachment named exactly "winmail.dat" with content type
		/// "application/ms-tnef" and keeps it in _TnefAttachment; without a match the field stays
		/// as it was.
		/// </summary>
		private void _DetectTnef()
		{
			foreach (Attachment a in _SourceMailMessage.Attachments)
			{
				if (string.CompareOrdinal(a.Name, "winmail.dat") == 0
					&& string.CompareOrdinal(a.ContentType.Type, "application/ms-tnef") == 0)
				{
					_TnefAttachment = a;
					break;
				}
			}
		}

		/// <summary>
		/// Сохнатить сообщение. Сохранить все части в IObject
		/// </summary>
		public void Save()
		{
			//Уже тут надо знать является ли сообщение TNEF. Чтобы в некоторые атрибуты не тыкаться, потому что будет позже перезаписывать их.
			_DetectTnef();
			_SaveSubject();

			_SaveHeaders();
			_SaveDeliveryTime();

			// Reporting flags, MAPI properties, priority, recipients and references are written
			// only for ordinary messages; report messages get their recipients and addresses
			// later, from _SaveReportMessageProperties.
			if (MessageType == MessageType.Message)
			{
				_SaveReportingProperties();
				_SaveMAPIProperties();
				_SavePriority();
				_SaveRecipients();
				_SaveOriginalMessageReferences();
			}

			// A message in transport context also carries envelope recipients, which are stored as
			// parallel address and type arrays.
			var eMailMessage = _SourceMailMessage as ExtendedMailMessageInTransportContext;
			if (eMailMessage != null)
			{
				if (eMailMessage.Recipients != null)
				{
					_SaveTransportedRecipients(eMailMessage);
				}
			}

			// Attachments are written before the TNEF conversion, and the conversion then writes
			// its attributes onto the same object.
			_SaveAttachments();
			if (_TnefAttachment != null)
			{
				_SaveThef();
				// After the conversion, children in the AttachedFiles table whose display name
				// matches "smime.p7m" are searched, with the restriction codes passed exactly as
				// given.
				var restrictionContainsED = new PropertyRestrictionHelper(PropertyTags.DisplayName, "smime.p7m", 4);
				var tableRestriction = new TableRestrictionHelper(4, new IRestrictionHelper[] { restrictionContainsED });
				OID[] foundChildIds = _ServerSession.ObjectDataManager.GetChildren(new[] { _DestinationMessageObject.Id }, new[] { Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag }, tableRestriction);
				if (!(foundChildIds == null || foundChildIds.Length == 0))
				{
					ObjectProperty[][] attachmentProperties = _ServerSession.ObjectDataManager.GetProperties(foundChildIds, new[] { Schema.Attachment.PR_ATTACH_DATA_BIN });
					// Only the first found child's first returned property is used, and only when
					// that property is PR_ATTACH_DATA_BIN.
					if (!(attachmentProperties == null || attachmentProperties.Length == 0) && attachmentProperties[0][0].PropertyTag.IsEquals(Schema.Attachment.PR_ATTACH_DATA_BIN))
					{
						byte[] attachData = attachmentProperties[0][0].Value.GetbinVal();
						string tempReadableMessage = System.Text.Encoding.UTF8.GetString(attachData);
						// The data is decoded as UTF-8 and "multipart/signed" is replaced with
						// "multipart/mixed" before parsing. The parsed message then becomes
						// _SourceMailMessage, so this _SaveAttachments call and every later step
						// read it.
						tempReadableMessage = tempReadableMessage.Replace("multipart/signed", "multipart/mixed");
						attachData = Encoding.UTF8.GetBytes(tempReadableMessage);
						var mlMsg = new MailMessage();
						mlMsg.FromStream(new MemoryStream(attachData));
						_SourceMailMessage = mlMsg;
						_SaveAttachments();
					}
					// All found children are deleted, whether or not their data was reparsed.
					_ServerSession.ObjectDataManager.DeleteObjects(foundChildIds);
				}
			}
			// The body is saved after attachments and TNEF, so when the source was replaced, the
			// body comes from the reparsed message.
			_SaveBody();

			// Report messages get their report category and report properties; ordinary messages
			// get the InboundMessage category id.
			if (MessageType != MessageType.Message)
			{
				_SaveReportMessageProperties();
			}
			else
			{
				_DestinationMessageObject.CategoryId = Schema.InboundMessage.CategoryOID;
			}
			_SaveEmbeddedMessages();
			// The encryption options and the message class are both derived from the
			// X-JalmeZo-MessageClass header; the account OID is written last.
			_SaveEncryptionOptions();
			// An X-JalmeZo-MessageClass header wins over the class derived from MessageType.
			_SaveMessageClass();
			_SaveTroughtAccountOID();
		}

		private void _SaveOriginalMessageReferences()
		{
			// Each reference is trimmed of tab characters only and stored as ASCII bytes in one
			// multi-valued binary property; Encoding.ASCII replaces non-ASCII characters with '?'.
			if (_SourceMailMessage.References.Count > 0)
			{
				var buffer = new System.Collections.Generic.List<byte[]>();
				foreach (string r in _SourceMailMessage.References)
				{
					try
					{
						buffer.Add(System.Text.Encoding.ASCII.GetBytes(r.Trim(new[] { '\t' })));
					}
					catch
					{

					}
				}
				// If no reference could be encoded, the property is not written.
				if (buffer.Count > 0)
				{
					_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(buffer.ToArray(), Schema.Message.References));
				}
			}
			if (!string.IsNullOrEmpty(_SourceMailMessage.InReplyTo))
			{
				// In-Reply-To is also trimmed of tabs only and stored as a string.
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(_SourceMailMessage.InReplyTo.Trim(new[] { '\t' }), Schema.Message.InReplyTo));
			}
		}

		private void _SaveDeliveryTime()
		{
			// The date is written as it is, without the UTC conversion and MinValue check that
			// TryWriteTime applies.
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(_SourceMailMessage.Date, Schema.InboundMessage.PR_MESSAGE_DELIVERY_TIME));
		}

		private void _SaveTransportedRecipients(ExtendedMailMessageInTransportContext transportedMessage)
		{
			// Запоминаем "транспортных" получателей. Если дополнительно нужно, то нужно их добавлять стандартных.
			// Например, за счет SMTP записей в заголовках.

			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(transportedMessage.Recipients.Select(addr => addr.Address).ToArray(), Schema.Message.TransportedAdresses));
			// The addresses and the types are stored as two arrays in the same order, so index i
			// of each describes one envelope recipient.
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(transportedMessage.Recipients.Select(addr => addr.Type).ToArray(), Schema.Message.TransportedAdressTypes));
		}

		/// <summary>
		/// Reads the lower-cased class header. Any class containing "ipm.note.secure" sets the
		/// encryption property to 1 and an encrypted category, and a class containing
		/// "ipm.note.secure.sign" selects the digitally-signed category instead. For example,
		/// "IPM.Note.Secure.Sign" gives the signed category. Without the header nothing is written.
		/// </summary>
		private void _SaveEncryptionOptions()
		{
			bool encrypted = false;
			bool digitallySigned = false;

			string messageC = this.MessageClass;

			if (!string.IsNullOrEmpty(messageC))
			{
				messageC = messageC.ToLower();
				encrypted = messageC.Contains("ipm.note.secure");
				// The signed text contains the secure text, so a signed class here is always
				// treated as encrypted as well.
				digitallySigned = messageC.Contains("ipm.note.secure.sign");
			}

			if (encrypted)
			{
				var entPropArray = new List<ObjectProperty>();

				entPropArray.Add(ObjectPropertyBuilder.Create(1, Schema.AdditionalPropertyTags.EncryptionPropery.Tag));

				if (digitallySigned)
					entPropArray.Add(ObjectPropertyBuilder.Create(Schema.InboundMessageDigitallySigned.Category.OID, Schema.AdditionalPropertyTags.ObjectCategory.Tag));
				else
					entPropArray.Add(ObjectPropertyBuilder.Create(Schema.InboundMessageEncrypted.Category.OID, Schema.AdditionalPropertyTags.ObjectCategory.Tag));

				_DestinationMessageObject.SetProperties(entPropArray.ToArray());
			}
		}

		/// <summary>
		/// The header value, when present, overrides the class derived from MessageType, including
		/// the initial class set on nested messages by their parent.
		/// </summary>
		private void _SaveMessageClass()
		{
			string messageClass = this.MessageClass;
			if (!string.IsNullOrEmpty(messageClass))
			{
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(messageClass, Schema.Message.PR_MESSAGE_CLASS));
			}
			else
			{
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(_MessageClassForMessageType(this.MessageType), Schema.Message.PR_MESSAGE_CLASS));
			}
		}

		/// <summary>
		/// Written only when an account OID other than Unspecified was given to the constructor.
		/// </summary>
		private void _SaveTroughtAccountOID()
		{
			if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(_TroughtAccountOID)) return;
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(_TroughtAccountOID, Schema.OutboundMessage.SendAccountUidTag));
		}

		/// <summary>
		/// Определяется тип сообщения.
		/// </summary>
		private MessageType MessageType
		{
			// Computed on every access from the current source message, so it reflects the
			// reparsed message once Save has replaced it.
			get
			{
				if (_SourceMailMessage.DispositionNotification != null)
				{
					// A disposition notification wins over a delivery status: any disposition
					// other than Displayed counts as a non-read report.
					if (_SourceMailMessage.DispositionNotification.Disposition.DispositionType != DispositionTypeEnum.Displayed)
					{
						return MessageType.NonReadReport;
					}
					else
					{
						return MessageType.ReadReport;
					}
				}
				if (_SourceMailMessage.DeliveryStatus != null)
				{
					// A single final recipient whose action is not Delivered makes the whole
					// report a non-delivery report. An empty FinalRecipients list gives
					// DeliveryReport, because Any returns false.
					if (_SourceMailMessage.DeliveryStatus.FinalRecipients.Any(finalRecipient => finalRecipient.Action != ActionEnum.Delivered))
					{
						return MessageType.NonDeliveryReport;
					}
					else
					{
						return MessageType.DeliveryReport;
					}
				}
				return MessageType.Message;
			}
		}


		private string MessageClass
		{
			get
			{
				// Null when the header is absent; callers treat that the same as an empty value.
				return _SourceMailMessage.Headers.Get("X-JalmeZo-MessageClass");
			}
		}

		private string OriginalMessageId
		{
			get
			{
				// Uses the original Message-ID of a disposition notification, otherwise the
				// original envelope ID of a delivery status, otherwise an empty string.
				if (_SourceMailMessage.DispositionNotification != null)
				{
					return _SourceMailMessage.DispositionNotification.OriginalMessageID;
				}
				if (_SourceMailMessage.DeliveryStatus != null)
				{
					return _SourceMailMessage.DeliveryStatus.OriginalEnvelopeID;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Сохранить отчетные сообщения.
		/// </summary>
		private void _SaveReportMessageProperties()
		{
			// Read once, before the original message is looked up.
			string originalMessageId = OriginalMessageId;

			OID reportCategory;
			switch (MessageType)
			{
				case MessageType.NonReadReport:
					reportCategory = Schema.UnreadReport.Category.OID;
					break;
				case MessageType.ReadReport:
					reportCategory = Schema.ReadReport.Category.OID;
					break;
				case MessageType.DeliveryReport:
					reportCategory = Schema.DeliveryReport.Category.OID;
					break;
				case MessageType.NonDeliveryReport:
					reportCategory = Schema.NondeliveryReport.Category.OID;
					break;
				default:
					// Reached only when the message is not a report; Save calls this method only
					// for report types.
					throw new InvalidOperationException("ERR:{677ADBC3-DD81-460e-A5CA-3F0A5F7E0A56}");
			}

			// The category is set as the ObjectCategoryOID property, while ordinary messages get
			// CategoryId instead.
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(reportCategory, PropertyTags.ObjectCategoryOID));

			//Сохраняем свойства отчетные сообщений.
			if (MessageType == MessageType.DeliveryReport ||
				MessageType == MessageType.NonDeliveryReport)
			{
				_SaveDeliveryReportProperties();
			}
			else
			{
				_SaveReadReportProperties();
			}

			//Пишем время получения отчета
			TryWriteTime(_DestinationMessageObject, _SourceMailMessage.Date, Schema.Report.Attributes.PR_REPORT_TIME.Tag);

			//смотрим какой PR_REPORT_TAG
			ObjectProperty reportTagProp = _DestinationMessageObject.GetPropertyNoThrow(Schema.Report.Attributes.PR_REPORT_TAG.Tag);

			// Stays null when the id is empty, so the fallback below stores the report's own
			// subject.
			OID? originalMessId = null;

			if (!string.IsNullOrEmpty(originalMessageId))
			{

				// The original is first looked up by the raw ASCII bytes of the id, the same form
				// _SaveReportingProperties stores from Message-ID. If nothing is found, the id is
				// decoded as Base64 and looked up again. A successful decode makes the decoded
				// bytes the tag even when the second lookup also finds nothing.
				byte[] reportTagArray = Encoding.ASCII.GetBytes(originalMessageId);
				// Получаем OID оригинального сообщения по ReportTag.
				originalMessId = MailMessageAdapter._FindGalviNorMessageByReportTag(_ServerSession, reportTagArray);

				if (!originalMessId.HasValue)
				{
					// если ничего не нашли, то пробуем сконвертировать в Base64.
					byte[] reportTag;
					OID? origMessId;

					if (_ConvertFromBase64(originalMessageId, out reportTag, out origMessId))
					{
						reportTagArray = reportTag;
						originalMessId = origMessId;
					}
				}
				// The tag is written only when the existing PR_REPORT_TAG value's discriminator
				// equals 10; any other existing value is kept.
				if (reportTagProp.Value.Discriminator == 10)
				{
					_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(reportTagArray, Schema.Report.Attributes.PR_REPORT_TAG.Tag));
				}
			}

			// When the original is found, its subject, display lists and submit time are copied.
			// Otherwise the report's own subject is stored as the original subject.
			if (originalMessId != null)
			{
				_CopyReportPropertiesFromOriginalMessage(originalMessId.Value);
			}
			else
			{
				//Если не нашли оригинальное сообщение, то пишем subject отправленного сообщения, чтобы понять, о чем нам сообщают.
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(_SourceMailMessage.Subject, Schema.Report.Attributes.PR_ORIGINAL_SUBJECT.Tag));
			}
		}
		// Convert from Base 64 less strict
		[System.Diagnostics.DebuggerNonUserCode]
		private bool _ConvertFromBase64(string originalMessageId, out byte[] reportTag, out OID? origMessId)
		{
			// Only FormatException from the Base64 decoding is caught; any other exception from
			// decoding or from the lookup propagates. DebuggerNonUserCode keeps the debugger from
			// stepping into this method.
			try
			{
				reportTag = EncodedStreamFactory.DecodeToBytes(originalMessageId, TransferEncoding.Base64);
				origMessId = MailMessageAdapter._FindGalviNorMessageByReportTag(_ServerSession, reportTag);
				return true;
			}
			catch (FormatException)
			{
				reportTag = null;
				origMessId = null;
				return false;
			}
		}

		/// <summary>
		/// Сохранить отчеты на прочтения
		/// </summary>
		private void _SaveReadReportProperties()
		{
			// Read and non-read reports reuse the ordinary recipient pass, which clears existing
			// rows first and skips TNEF-created addresses, and they are marked to be deleted after
			// submit.
			_SaveRecipients();
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(true, Schema.OutboundMessage.PR_DELETE_AFTER_SUBMIT));
		}

		/// <summary>
		/// Сохранить отчеты доставки/недоставки
		/// </summary>
		private void _SaveDeliveryReportProperties()
		{
			//PR_RCVD_REPRESENTING_NAME копируется из PR_DISPLAY_TO
			//PR_RCVD_REPRESENTING_EMAIL_ADDRESS копируется из PR_DISPLAY_TO
			//PR_RCVD_REPRESENTING_ADDRTYPE копируется из PR_DISPLAY_TO

			foreach (MailAddress mailAddress in _SourceMailMessage.To)
			{
				// Each To address overwrites the received-representing properties, so the last To
				// address wins. A To address without a display name keeps the name written for an
				// earlier address.
				var fma = mailAddress as ExtendedMailAddress;

				if (!string.IsNullOrEmpty(mailAddress.DisplayName))
				{
					_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(mailAddress.DisplayName, Schema.Message.PR_RCVD_REPRESENTING_NAME));
				}

				if (fma != null)
				{
					_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(fma.Address, Schema.Message.PR_RCVD_REPRESENTING_EMAIL_ADDRESS));
					_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(fma.AddressType, Schema.Message.PR_RCVD_REPRESENTING_ADDRTYPE));
				}
				else
				{
					_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(mailAddress.Address, Schema.Message.PR_RCVD_REPRESENTING_EMAIL_ADDRESS));
					_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create("SMTP", Schema.Message.PR_RCVD_REPRESENTING_ADDRTYPE));
				}
			}

			// From goes to the sent-representing properties. Sender, when present, replaces the
			// description used for the sender properties, and otherwise From's description is
			// reused.
			AddressDescription addressDescription = null;
			if (_SourceMailMessage.From != null)
			{
				addressDescription = GetAddressDescription(_SourceMailMessage.From);
				if (addressDescription != null)
				{
					_WriteAddress(addressDescription, Schema.Message.PR_SENT_REPRESENTING_NAME
						, Schema.Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS, Schema.Message.PR_SENT_REPRESENTING_ADDRTYPE);
				}
			}
			if (_SourceMailMessage.Sender != null)
			{
				addressDescription = GetAddressDescription(_SourceMailMessage.Sender);
			}
			if (addressDescription != null)
			{
				_WriteAddress(addressDescription, Schema.Message.PR_SENDER_NAME
					, Schema.Message.PR_SENDER_EMAIL_ADDRESS, Schema.Message.PR_SENDER_ADDRTYPE);
			}

			// Если есть DeliveryStatus, то значит это отчет доставки или недоставки и нужно сохранить отчетные свойства получателей.
			if (_SourceMailMessage.DeliveryStatus != null)
			{
				// One recipient row is added per final recipient, without clearing existing rows.
				// Its address type comes from Sender if that is an ExtendedMailAddress, otherwise
				// from From if that is one, otherwise "SMTP".
				foreach (FinalRecipient fr in _SourceMailMessage.DeliveryStatus.FinalRecipients)
				{
					string fromAddressType = "SMTP";
					if (_SourceMailMessage.Sender is ExtendedMailAddress)
					{
						fromAddressType = ((ExtendedMailAddress)_SourceMailMessage.Sender).AddressType;
					}
					else if (_SourceMailMessage.From is ExtendedMailAddress)
					{
						fromAddressType = ((ExtendedMailAddress)_SourceMailMessage.From).AddressType;
					}

					IObject recipientObject = CreateRecipient(_DestinationMessageObject, new ExtendedMailAddress(fr.Address, fromAddressType), RecipientType.To);
					try
					{
						//Пишем время отчета
						TryWriteTime(recipientObject, _SourceMailMessage.Date, Schema.Recipient.PR_REPORT_TIME);
						if (!string.IsNullOrEmpty(fr.DiagnosticCode))
						{
							recipientObject.SetProperty(ObjectPropertyBuilder.Create(fr.DiagnosticCode, Schema.Recipient.PR_REPORT_TEXT));
						}
						// The status is stored as an integer NDR reason code. The delivery point
						// is 3 for a delivery report and 1 for a non-delivery report.
						recipientObject.SetProperty(ObjectPropertyBuilder.Create((int)fr.Status, Schema.Recipient.PR_NDR_REASON_CODE));
						// The diagnostic code stays OrNameUnrecognized for delivery reports and
						// becomes MailAddressIncorrect for non-delivery reports.
						var ndrDiagCode = NondeliveryReportDiagnosticCode.OrNameUnrecognized;
						switch (MessageType)
						{
							case MessageType.DeliveryReport:
								recipientObject.SetProperty(ObjectPropertyBuilder.Create(3, Schema.Recipient.PR_DELIVERY_POINT));
								break;
							case MessageType.NonDeliveryReport:
								ndrDiagCode = NondeliveryReportDiagnosticCode.MailAddressIncorrect;
								recipientObject.SetProperty(ObjectPropertyBuilder.Create(1, Schema.Recipient.PR_DELIVERY_POINT));
								break;
							default:
								throw new InvalidOperationException("ERR:{677ADBC3-DD81-460e-A5CA-3F0A5F7E0A56}");
						}
						recipientObject.SetProperty(ObjectPropertyBuilder.Create((int)ndrDiagCode, Schema.Recipient.PR_NDR_DIAG_CODE));
						// The row is saved inside the try block, and the reference is released in
						// the finally block even if a property write throws.
						recipientObject.SaveChanges();
					}
					finally
					{
                        recipientObject.RemoveRef();
					}
				}
			}
		}

		/// <summary>
		/// Скопировать некоторые свойства из оригинального сообщения в отчетное сообщение
		/// </summary>
		/// <param name="origMessageOid"></param>
		private void _CopyReportPropertiesFromOriginalMessage(OID origMessageOid)
		{
			// Results are read by index in the order of the requested tags, and each entry is
			// copied only when its tag type matches the requested tag's type. A result with fewer
			// than two entries is ignored.
			var properies = _ServerSession.ObjectDataManager.GetProperties(origMessageOid,
					new[]
						{
							Schema.Message.PR_SUBJECT,
							Schema.Message.PR_DISPLAY_TO,
							Schema.Message.PR_DISPLAY_CC,
							Schema.Message.PR_DISPLAY_BCC,
							Schema.Message.PR_CLIENT_SUBMIT_TIME
						});
			if (properies.Length < 2) return;
			if (properies[0].PropertyTag.Type == Schema.Message.PR_SUBJECT.Type)
			{
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(properies[0].Value.GetstrVal(), Schema.Report.Attributes.PR_ORIGINAL_SUBJECT.Tag));
			}
			if (properies[1].PropertyTag.Type == Schema.Message.PR_DISPLAY_TO.Type)
			{
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(properies[1].Value.GetstrVal(), Schema.Report.Attributes.PR_ORIGINAL_DISPLAY_TO.Tag));
			}
			if (properies[2].PropertyTag.Type == Schema.Message.PR_DISPLAY_CC.Type)
			{
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(properies[2].Value.GetstrVal(), Schema.Report.Attributes.PR_ORIGINAL_DISPLAY_CC.Tag));
			}
			if (properies[3].PropertyTag.Type == Schema.Message.PR_DISPLAY_BCC.Type)
			{
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(properies[3].Value.GetstrVal(), Schema.Report.Attributes.PR_ORIGINAL_DISPLAY_BCC.Tag));
			}
			if (properies[4].PropertyTag.Type == Schema.Message.PR_CLIENT_SUBMIT_TIME.Type)
			{
				// The submit-time property object is reused, with only its tag switched to the
				// original-submit-time tag, so its value is stored exactly as read.
				properies[4].PropertyTag = Schema.Report.Attributes.PR_ORIGINAL_SUBMIT_TIME.Tag;
				_DestinationMessageObject.SetProperty(properies[4]);
			}
		}

		/// <summary>
		/// Записывает DateTime объекта в тэг
		/// </summary>
		/// <param name="writingObject">Объект в который записываем время</param>
		/// <param name="time">Записываемое время</param>
		/// <param name="tag">Тэг</param>
		public void TryWriteTime(IObject writingObject, DateTime time, TPropertyTag tag)
		{
			// DateTime.MinValue means "no time" and writes nothing; any other value is stored in
			// UTC.
			if (time == DateTime.MinValue) return;
			writingObject.SetProperty(ObjectPropertyBuilder.Create(time.ToUniversalTime(), tag));
		}

		/// <summary>
		/// Если есть вложение TNEF, то его нужно сконвертировать в объект и записать в атрибуты сообщения
		/// </summary>
		private void _SaveThef()
		{
			// Rewinds the TNEF stream and converts it onto the message object. PR_REPORT_TAG and
			// one TNEF attribute tag are excluded, so the report tag written from Message-ID or by
			// the report lookup is not replaced with TNEF content.
			if (_TnefAttachment == null) return;
			_TnefAttachment.ContentStream.Position = 0;
			var tnefMessageConv = new TNEF.TnefToDataObject.MessageConverter(_MessagingManager, _TnefAttachment.ContentStream)
									  {
										  TnefAttributeTagsExcluded = new[] { (TnefAttributeTag)0x00069004 },
										  MAPITagsExcluded = new[] { Schema.Report.Attributes.PR_REPORT_TAG.Tag }
									  };
			tnefMessageConv.SaveTo(_DestinationMessageObject);
			// The recipients created during conversion are kept so that a later _SaveRecipients
			// call can skip them.
			_CreatedRecipientFromTnef = tnefMessageConv.CreatedRecipients;
		}

		private void _SaveMAPIProperties()
		{
			// Writes object type 5 and uses the object id's bytes as the search key, so the key is
			// unique per stored object.
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(5, Schema.Object.Attributes.PR_OBJECT_TYPE.Tag));
			byte[] bSearchKey = _DestinationMessageObject.Id.ToByteArray();
			_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(bSearchKey, Schema.Object.Attributes.PR_SEARCH_KEY.Tag));
		}

		/// <summary>
		/// Сохранить свойства необходимые отчетным сообщениям
		/// </summary>
		private void _SaveReportingProperties()
		{
			// ReturnReceiptTo requests a delivery report, and Disposition-Notification-To requests
			// a read receipt; each flag is set only when its address is present.
			if (_SourceMailMessage.ReturnReceiptTo != null)
			{
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(true, Schema.Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED));
			}
			if (_SourceMailMessage.DispositionNotificationTo != null)
			{
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(true, Schema.Message.PR_READ_RECEIPT_REQUESTED));
			}
			string messageId = _SourceMailMessage.MessageId;
			if (!string.IsNullOrEmpty(messageId))
			{
				// The Message-ID's ASCII bytes become PR_REPORT_TAG, the same byte form
				// _SaveReportMessageProperties builds from an incoming report's original id when
				// it looks up the original.
				byte[] bSsource = Encoding.ASCII.GetBytes(messageId);
				_DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(bSsource, Schema.Report.Attributes.PR_REPORT_TAG.Tag));
			}
		}

		/// <summary>
		/// Статический конструктор объекта получателя, в котором заполнены основные зависимости
		/// </summary>
		/// <param name="destinationMessageObject">Объект в котором будет создан получатели</param>
		/// <param name="mailAddress">Адреса, которые нужно сконвертировать в получателя MAPI объекта</param>
		/// <param name="recipientType">Тип копии получателя (скрытая, копия или прямое)</param>
		/// <returns>Проинициализированный объект получателя</returns>
		public static IObject CreateRecipient(IObject destinationMessageObject, MailAddress mailAddress,
														RecipientType? recipientType)
		{
			// Returns the new recipient row without saving it and with its reference still held;
			// callers must call SaveChanges and RemoveRef, as _WriteRecipients does.
			AddressDescription addressDescription = GetAddressDescription(mailAddress);
			IObject addressObject = destinationMessageObject.CreateObject(Schema.Message.PR_MESSAGE_RECIPIENTS);
			addressObject.CategoryId = Schema.Recipient.CategoryOID;
			addressObject.SetProperty(ObjectPropertyBuilder.Create(addressDescription.Address
															  , Schema.Address.PR_EMAIL_ADDRESS));
			addressObject.SetProperty(ObjectPropertyBuilder.Create(addressDescription.Type
															  , Schema.Address.PR_ADDR_TYPE));
			// The display name is trimmed, and an empty result falls back to the address.
			string displayName = addressDescription.Name.Trim();
			if (string.IsNullOrEmpty(displayName))
			{
				displayName = addressDescription.Address;
			}
			addressObject.SetProperty(ObjectPropertyBuilder.Create(displayName
																   , PropertyTags.DisplayName));
			// A null recipientType leaves PR_RECIPIENT_TYPE unset.
			if (recipientType != null)
			{
				addressObject.SetProperty(ObjectPropertyBuilder.Create((int)recipientType.Value, Schema.Recipient.PR_RECIPIENT_TYPE));
			}

			addressObject.SetProperty(ObjectPropertyBuilder.Create(6, Schema.Object.Attributes.PR_OBJECT_TYPE.Tag));

			// The search key is "TYPE:address" with the type upper-cased invariantly, for example
			// "SMTP:<address>", stored as ASCII bytes.
			byte[] binVal = Encoding.ASCII.GetBytes(String.Format("{0}:{1}", addressDescription.Type.ToUpperInvariant()
																	, addressDescription.Address));
			addressObject.SetProperty(ObjectPropertyBuilder.Create(
				 binVal
				, Schema.Object.Attributes.PR_SEARCH_KEY.Tag));
			return addressObject;
		}

		/// <summary>
		/// Регулярное выражение для выяснения кодировки письма
		/// </summary>
		private static class HtmlBodyContentCharsetHelper
		{
			/// <summary>
			/// Регулярное выражение для выяснения кодировки письма
			/// </summary>
			public static readonly Regex Regex = new Regex(
				"<meta.*content.*=.*\".*(charset.*=([a-zA-Z0-9-]{1,20})).*\".*>",
				RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
		}
	}
}
