/*
 * Creates a non-delivery report for a source message in the session's Inbox and stamps tracking
 * data on the source message and its recipients. CreateNonDeliveryReport opens a transaction if
 * none is open and calls _CreateReportMessage, which builds the report object, its optional body
 * stream, its recipient rows and an attachment that points back at the source. When recipients are
 * given, it then runs EnableTrackingInternal with responsibility set. EnableTracking does the same
 * stamping without building a report. Flush does nothing, and Dispose only calls Flush.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting
{
	#region NonDeliveryReportingContext
	/// <summary>
	/// Defines the context of non delivery report creation
	/// </summary>
	internal class Context : IContext, IDisposable
	{
		#region private fields
		/// <summary>
		/// related session
		/// </summary>
		ISession _Session;
		/// <summary>
		/// defines the database manager
		/// </summary>
		IObjectDataManager _ObjectDataManager;
		#endregion
		#region constants
		/// <summary>
		/// defines the message body text delimiter, which divides the original (user) and created (by NDR) texts
		/// </summary>
		const string NDRTabString = "      ";
		#endregion
		#region internal constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Context"/> class.
		/// </summary>
		/// <param name="session"></param>
		internal Context(ISession session)
		{
			// The session must not be null, because the next line reads its ObjectDataManager at
			// once.
			this._Session = session;
			this._ObjectDataManager = session.ObjectDataManager;
		}
		#endregion
		#region internal properties
		/// <summary>
		/// Returns the session in this NDR context
		/// </summary>
		internal ISession Session
		{
			get { return this._Session; }
		}
		#endregion
		#region public methodes
		/// <summary>
		/// Adds the report to the database
		/// </summary>
		public void CreateNonDeliveryReport(OID sourceMessageOID, string subject, string body, AddressDescription2[] recipients)
		{
			// The returned transaction is null when one is already open. In that case the commit
			// at the end is skipped and left to whoever owns the outer transaction, so the report
			// and stamps join that unit of work.
			using (var tn = this._Session.TransactionManager.BeginTransactionIfNotExist())
			{
				// collect main properties of the source message
				var props = this._Session.ObjectDataManager.GetProperties(sourceMessageOID,
					new TPropertyTag[] { Messaging.Schema.Message.PR_SUBJECT, Messaging.Schema.Message.PR_CLIENT_SUBMIT_TIME }
				);
				// These fallbacks stay in place when the property comes back with another value
				// type, for example when it is not set. The discriminator is checked before the
				// typed getter is called.
				string sourceMessageSubject = Resource.Unknown;
				if (props[0].Value.Discriminator == DS.ptUnicodeString.ConstVal)
					sourceMessageSubject = props[0].Value.GetstrVal();
				DateTime sourceMessageSent = DateTime.MinValue;
				// The value is read as a Windows file time, counted in 100-nanosecond ticks since
				// 1601 UTC, which is what FromFileTimeUtc expects.
				if (props[1].Value.Discriminator == DS.ptTime.ConstVal)
					sourceMessageSent = DateTime.FromFileTimeUtc(props[1].Value.GettVal());
				// The report is built before the tracking stamps. Both run inside the same
				// transaction, so committing once covers the report object, its children and the
				// stamps.
				this._CreateReportMessage(sourceMessageOID, subject, body, recipients);
				// With null or empty recipients no tracking is done at all. This also keeps
				// _StampRecipients from reading Length on a null array.
				if (recipients != null && recipients.Length > 0)
				{
					// Recipients without an object OID still pass through here as empty OIDs, and
					// _StampRecipients skips them.
					var oids = recipients.Select(ad => ad.ObjectOID).ToArray();
					this.EnableTrackingInternal(sourceMessageOID, oids, true);
				}
				if (tn != null)
					tn.Commit();
			}
		}
		/// <summary>
		/// No transaction is opened here, so the stamps are written through whatever transaction is
		/// current. The caller must pass a non-null array.
		/// </summary>
		public void EnableTracking(OID sourceMessageOID, OID[] recipientOIDs)
		{
			this.EnableTrackingInternal(sourceMessageOID, recipientOIDs, false);
		}
		private void EnableTrackingInternal(OID sourceMessageOID, OID[] recipientOIDs, bool addResponsibility)
		{
			// The source message is stamped before its recipients. This happens whether or not the
			// named property ID could be resolved there.
			this._StampSourceMessage(sourceMessageOID);
			this._StampRecipients(recipientOIDs, addResponsibility);
		}
		/// <summary>
		/// Builds report message and places it to the database
		/// </summary>
		/// <param name="sourceMessageOID">OID of the source message, for which report message should be farmed</param>
		/// <param name="subject">test of report subject</param>
		/// <param name="body">test of report body, or null if not used</param>
		/// <param name="recipients">descriptions of recipients (if message recipients should be stored with report message), or null if non are stored</param>
		void _CreateReportMessage(OID sourceMessageOID, string subject, string body, AddressDescription2[] recipients)
		{
            // The report lands in the Inbox special folder of this context's session, not of the
            // administrative session held by the factory.
            var reportFolder = this._Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
			// The administrator's display name is used as the sender and sent-representing name.
			// When it is null or empty, "System" is used instead.
			var adminName = _Session.ObjectDataManager.GetObjectDisplayName(AccessControl.Schema.Objects.AdministratorUserOID);

			// collect required properties of source message
			var srcProps = this._Session.ObjectDataManager.GetProperties(
				sourceMessageOID,
				new TPropertyTag[] {
					Messaging.Schema.Message.PR_SUBJECT,
					Messaging.Schema.Message.PR_DISPLAY_BCC,
					Messaging.Schema.Message.PR_DISPLAY_CC,
					Messaging.Schema.Message.PR_DISPLAY_TO,
					Messaging.Schema.Message.PR_SUBJECT,
					Messaging.Schema.Message.PR_CLIENT_SUBMIT_TIME,
					Messaging.Schema.Report.Attributes.PR_REPORT_TAG.Tag,
					Messaging.Schema.Message.PR_CONVERSATION_TOPIC
				}
			);
			// get all display names (if specified) and translate them into the original equivalents
			var propertyBuffer = new ObjectPropertyList();
			// Index 0 is the source subject, read again further down, so the scan starts at 1.
			// Each slot advances index whether or not its tag matched, so every check compares
			// against its own slot.
			int index = 1;
			// handle description of Bcc recipients
			if (srcProps[index].PropertyTag.IsEquals(Messaging.Schema.Message.PR_DISPLAY_BCC))
			{
				// Re-tagging in place keeps the fetched value and stores it under the report's
				// "original" tag. For example, a To line "Ann; Bob" becomes PR_ORIGINAL_DISPLAY_TO
				// with the same text.
				srcProps[index].PropertyTag = Messaging.Schema.Report.Attributes.PR_ORIGINAL_DISPLAY_BCC.Tag;
				propertyBuffer.Add(srcProps[index++]);
			}
			else index++;
			// handle description of Cc recipients
			if (srcProps[index].PropertyTag.IsEquals(Messaging.Schema.Message.PR_DISPLAY_CC))
			{
				// This slot, number 2, is handled like Bcc: it is renamed to its "original"
				// counterpart only when the returned tag matches what was requested.
				srcProps[index].PropertyTag = Messaging.Schema.Report.Attributes.PR_ORIGINAL_DISPLAY_CC.Tag;
				propertyBuffer.Add(srcProps[index++]);
			}
			else index++;
			// handle description of To recipients
			if (srcProps[index].PropertyTag.IsEquals(Messaging.Schema.Message.PR_DISPLAY_TO))
			{
				// Slot 3 carries the To display line. After this check the index reaches 4
				// whatever the outcome.
				srcProps[index].PropertyTag = Messaging.Schema.Report.Attributes.PR_ORIGINAL_DISPLAY_TO.Tag;
				propertyBuffer.Add(srcProps[index++]);
			}
			else index++;
			// handle message subject
			if (srcProps[index].PropertyTag.IsEquals(Messaging.Schema.Message.PR_SUBJECT))
			{
				// Slot 4 is the second request for the subject. It is stored as the original
				// subject, while slot 0 stays untouched for the normalized and formatted subjects
				// built below.
				srcProps[index].PropertyTag = Messaging.Schema.Report.Attributes.PR_ORIGINAL_SUBJECT.Tag;
				propertyBuffer.Add(srcProps[index++]);
			}
			else index++;
			// handle message delivery time
			if (srcProps[index].PropertyTag.IsEquals(Messaging.Schema.Message.PR_CLIENT_SUBMIT_TIME))
			{
				// The source's submit time becomes the original submit time. The report's own
				// submit time is set from ContinualTimeSource in the fixed set below.
				srcProps[index].PropertyTag = Messaging.Schema.Report.Attributes.PR_ORIGINAL_SUBMIT_TIME.Tag;
				propertyBuffer.Add(srcProps[index++]);
			}
			else index++;
			// handle report tag (service data for recipient reports)
			if (srcProps[index].PropertyTag.IsEquals(Messaging.Schema.Report.Attributes.PR_REPORT_TAG.Tag))
			{
				// After this slot the index is 7, so the conversation-topic check in the fixed set
				// reads the last requested property.
				srcProps[index].PropertyTag = Messaging.Schema.Report.Attributes.PR_REPORT_TAG.Tag;
				propertyBuffer.Add(srcProps[index++]);
			}
			else index++;
			// build minimal set of properties for the report message
			propertyBuffer.Add(
				Converters.Properties.ObjectPropertyBuilder.Create(true, Messaging.Schema.Message.PR_MESSAGE_TO_ME),
				Converters.Properties.ObjectPropertyBuilder.Create(true, Messaging.Schema.Message.PR_PROCESSED),
				Converters.Properties.ObjectPropertyBuilder.Create(false, Messaging.Schema.Message.PR_RTF_IN_SYNC),
				Converters.Properties.ObjectPropertyBuilder.Create(Messaging.Schema.NondeliveryReport.Category.OID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
				Converters.Properties.ObjectPropertyBuilder.Create("REPORT.IPM.Note.NDR", Messaging.Schema.Message.PR_MESSAGE_CLASS),
				Converters.Properties.ObjectPropertyBuilder.Create("JALMEZO", Messaging.Schema.Message.PR_SENDER_ADDRTYPE),
				Converters.Properties.ObjectPropertyBuilder.Create(String.IsNullOrEmpty(adminName)?"System":adminName, Messaging.Schema.Message.PR_SENDER_EMAIL_ADDRESS),
				Converters.Properties.ObjectPropertyBuilder.Create(String.IsNullOrEmpty(adminName)?"System":adminName, Messaging.Schema.Message.PR_SENDER_NAME),
				Converters.Properties.ObjectPropertyBuilder.Create(String.IsNullOrEmpty(adminName)?"System":adminName, Messaging.Schema.Message.PR_SENT_REPRESENTING_NAME),
				Converters.Properties.ObjectPropertyBuilder.Create(Time.ContinualTimeSource.GetTime(), Messaging.Schema.Message.PR_CLIENT_SUBMIT_TIME),
				Converters.Properties.ObjectPropertyBuilder.Create(Time.ContinualTimeSource.GetTime(), Messaging.Schema.InboundMessage.PR_MESSAGE_DELIVERY_TIME),
				Converters.Properties.ObjectPropertyBuilder.Create(AccessControl.Schema.Objects.AdministratorUserOID, Messaging.Schema.Message.PR_SENDER_OID),
				Converters.Properties.ObjectPropertyBuilder.Create(
					(srcProps != null && srcProps[index].PropertyTag.IsEquals(Messaging.Schema.Message.PR_CONVERSATION_TOPIC)) ? srcProps[index++].Value.GetstrVal() : String.Empty,
					Messaging.Schema.Message.PR_CONVERSATION_TOPIC
				),
				Converters.Properties.ObjectPropertyBuilder.Create(
					(srcProps != null && srcProps[0].PropertyTag.IsEquals(Messaging.Schema.Message.PR_SUBJECT)) ? srcProps[0].Value.GetstrVal() : String.Empty,
					Messaging.Schema.Message.PR_NORMALIZED_SUBJECT
				),
				Converters.Properties.ObjectPropertyBuilder.Create(
					String.Format(Resource.UndeliverableThemeFormat,
						(srcProps != null && srcProps[0].PropertyTag.IsEquals(Messaging.Schema.Message.PR_SUBJECT)) ? srcProps[0].Value.GetstrVal() : String.Empty
					),
					Messaging.Schema.Message.PR_SUBJECT
				)
			);
			// The fixed set above gives the report its message class, flags, admin sender and
			// current times. It also takes the conversation topic from slot 7, or an empty string,
			// and builds the subject by formatting UndeliverableThemeFormat with the source
			// subject. The acting user's display string is added as the received-representing name
			// only when it is not empty.
			var displayName = this._Session.ObjectDataManager.GetObjectDisplayString(this._Session.AccessControlManager.RoleManager.ActAsUserOID);
			if (!String.IsNullOrEmpty(displayName))
				propertyBuffer.Add(Converters.Properties.ObjectPropertyBuilder.Create(displayName, Messaging.Schema.Message.PR_RCVD_REPRESENTING_NAME));
			// create report message object
			var reportMessageOID = this._Session.ObjectDataManager.CreateObject(reportFolder, Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS, propertyBuffer.ToArray());
			// A null body means no PR_BODY stream is created at all. Otherwise the text is written
			// as UTF-8, which with Encoding.UTF8 starts with a byte-order mark, and disposing the
			// writer flushes it before the stream is released.
			if (body != null)
			{
				using (var s = this._Session.ObjectDataManager.UpdateBinaryStream(reportMessageOID, Messaging.Schema.Message.PR_BODY, BinaryStreamAccessMode.CreateAndReadWrite))
				using (var w = new System.IO.StreamWriter(s, System.Text.Encoding.UTF8))
				{
					w.Write(body);
				}
			}
			// build list of specified recipients
			if (recipients != null && recipients.Length > 0)
			{
				// Recipients are split by OID. Those with an empty or unspecified OID get new
				// recipient rows built from name, address and type, while those with an OID have
				// their existing objects copied under the report.
				var orgRecips = new List<OID>();
				var newRecips = new List<AddressDescription2>();
				foreach (var ad in recipients)
				{
					if (ad.ObjectOID.IsEmptyOrUnspecified())
						newRecips.Add(ad);
					else
						orgRecips.Add(ad.ObjectOID);
				}
				// add new recipient objects
				if (recipients.Length > 0)
				{
					foreach (var ad in newRecips)
					{
						// When the name is missing, the address stands in. For example, Name ""
						// with Address "a@x" gives "a@x" for both display-name properties.
						string name = (String.IsNullOrEmpty(ad.Name)) ? ad.Address : ad.Name;
						this._Session.ObjectDataManager.CreateObject(reportMessageOID, Messaging.Schema.Message.PR_MESSAGE_RECIPIENTS,
							Converters.Properties.ObjectPropertyBuilder.Create(name, Messaging.Schema.Recipient.PR_ORIGINAL_DISPLAYNAME),
							Converters.Properties.ObjectPropertyBuilder.Create(name, Messaging.Schema.Recipient.PR_RECIPIENT_DISPLAY_NAME),
							Converters.Properties.ObjectPropertyBuilder.Create(ad.Address, Messaging.Schema.Address.PR_EMAIL_ADDRESS),
							Converters.Properties.ObjectPropertyBuilder.Create(ad.Type, Messaging.Schema.Address.PR_ADDR_TYPE)
						);
					}
				}
				// replace as 'original' those existing recipient properties which do not meet the original set
				if (orgRecips.Count > 0)
				{
					// The copies are made under the report's recipient collection. The loop below
					// relies on newOIDs[i] and origRecipProps[i] lining up with each other and
					// with the requested tags, in the order entry ID, display name, search key.
					var newOIDs = this._Session.ObjectDataManager.CopyObjects(orgRecips.ToArray(), reportMessageOID, Messaging.Schema.Message.PR_MESSAGE_RECIPIENTS, null);
					var origRecipProps = this._Session.ObjectDataManager.GetProperties(newOIDs, new TPropertyTag[]{
						Messaging.Schema.Recipient.PR_RECIPIENT_ENTRYID,
						Messaging.Schema.Recipient.PR_RECIPIENT_DISPLAY_NAME,
						Messaging.Schema.Object.Attributes.PR_SEARCH_KEY.Tag
					});
					using (var op = new Utilities.ObjectPropertiesHolder(_Session))
					{
						for (int i = 0; i < origRecipProps.Length; i++)
						{
							// Each property the copy actually has is re-tagged to its "original"
							// counterpart and queued for that copy. Properties that are not
							// present are simply not queued.
							if (origRecipProps[i][0].PropertyTag.IsEquals(Messaging.Schema.Recipient.PR_RECIPIENT_ENTRYID))
							{
								var prop = origRecipProps[i][0];
								prop.PropertyTag = Messaging.Schema.Recipient.PR_ORIGINAL_ENTRYID;
								op.AddProperties(newOIDs[i], prop);
							}
							if (origRecipProps[i][1].PropertyTag.IsEquals(Messaging.Schema.Recipient.PR_RECIPIENT_DISPLAY_NAME))
							{
								var prop = origRecipProps[i][1];
								prop.PropertyTag = Messaging.Schema.Recipient.PR_ORIGINAL_DISPLAYNAME;
								op.AddProperties(newOIDs[i], prop);
							}
							if (origRecipProps[i][2].PropertyTag.IsEquals(Messaging.Schema.Object.Attributes.PR_SEARCH_KEY.Tag))
							{
								var prop = origRecipProps[i][2];
								prop.PropertyTag = Messaging.Schema.Recipient.PR_ORIGINAL_SEARCH_KEY;
								op.AddProperties(newOIDs[i], prop);
							}
						}
						// All queued updates for every copied recipient are written in one call
						// before the holder is disposed.
						op.SetProperties();
					}
				}
			}
			// A missing subject falls back to the literal "Message". This is used for the
			// attachment's names, unlike the empty-string fallback used for the report subject.
			string sourceSubject = (srcProps != null && srcProps[0].PropertyTag.IsEquals(Messaging.Schema.Message.PR_SUBJECT)) ? srcProps[0].Value.GetstrVal() : "Message";
			// add attachment to report message, referencing message which caused this report (to have a chance to make NDR message bounceable)
			var attProps = new ObjectPropertyList();
			// The attachment references the source message by OID rather than carrying its
			// content. The source subject serves as short file name, long file name and display
			// name.
			attProps.Add(
				Converters.Properties.ObjectPropertyBuilder.Create(Messaging.Schema.Attachment.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
				Converters.Properties.ObjectPropertyBuilder.Create(5, Messaging.Schema.Attachment.PR_ATTACH_METHOD),
				Converters.Properties.ObjectPropertyBuilder.Create(sourceMessageOID, Messaging.Schema.Attachment.PR_ATTACH_DATA_OBJ),
				Converters.Properties.ObjectPropertyBuilder.Create(sourceSubject, Messaging.Schema.Attachment.PR_ATTACH_FILENAME),
				Converters.Properties.ObjectPropertyBuilder.Create(sourceSubject, Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME),
				Converters.Properties.ObjectPropertyBuilder.Create(sourceSubject, ObjectDataManagment.Schema.PropertyTags.DisplayName)
			);
			// The attachment is created last, after the report object and its recipients exist.
			this._Session.ObjectDataManager.CreateObject(reportMessageOID, Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS, attProps.ToArray());
		}
		void _StampSourceMessage(OID sourceMessageOID)
		{
			// MAPI_CREATE asks for the named property to be mapped if it is not yet. The stamp is
			// written only when exactly one non-zero ID comes back; otherwise the source message
			// is left unchanged without any error.
			var namedIDs = this._Session.MessagingManager.MAPIMessaging.GetIDsFromNames(GetIDsFromNamesFlags.MAPI_CREATE, new[] {Messaging.Schema.Message.NamedProperties.FHaveWrittenTracking.MAPIName});
			if (namedIDs != null && namedIDs.Length == 1 && namedIDs[0].Id != 0)
			{
				// The returned ID gets its value type from the schema definition before it is used
				// as the tag for the boolean value.
				namedIDs[0].Type = Messaging.Schema.Message.NamedProperties.FHaveWrittenTracking.Type;
				this._Session.ObjectDataManager.SetProperties(sourceMessageOID, 
					Converters.Properties.ObjectPropertyBuilder.Create(true, namedIDs[0]),
					Converters.Properties.ObjectPropertyBuilder.Create(270, Messaging.Schema.Message.PR_ICON_INDEX)
				);
			}
		}
		/// <summary>
		/// Passes no recipients, so only the report is created and no tracking stamps are written.
		/// </summary>
		public void CreateNonDeliveryReport(OID sourceMessageOID, string body)
		{
			this.CreateNonDeliveryReport(sourceMessageOID, Resource.UndeliverableThemeFormat, body, null);
		}
		/// <summary>
		/// Passes a null body, so the report gets no PR_BODY stream, while the given recipients are
		/// both added to the report and stamped.
		/// </summary>
		public void CreateNonDeliveryReport(OID sourceMessageOID, AddressDescription2[] recipients)
		{
			this.CreateNonDeliveryReport(sourceMessageOID, Resource.UndeliverableThemeFormat, null, recipients);
		}
		/// <summary>
		/// All updates are queued in one property holder and written together at the end.
		/// recipientOIDs must not be null.
		/// </summary>
		void _StampRecipients(OID[] recipientOIDs, bool addResposibility)
		{
			// add new props or update existing
			using (var op = new Utilities.ObjectPropertiesHolder(_Session))
			{
				// Entries with empty or unspecified OIDs are skipped, since they have no stored
				// object to update.
				for (int i = 0; i < recipientOIDs.Length; i++)
				{
					if (!recipientOIDs[i].IsEmptyOrUnspecified())
					{
						// Responsibility is set only on the report path; EnableTracking leaves it
						// alone.
						if (addResposibility)
						{
							op.AddProperties(recipientOIDs[i],
								Converters.Properties.ObjectPropertyBuilder.Create(true, Messaging.Schema.Recipient.PR_RESPONSIBILITY)
							);
						}
						// The time is read once per recipient, so both tracking times of one
						// recipient match, though different recipients may get different times.
						var now = Time.ContinualTimeSource.GetTime();
						op.AddProperties(recipientOIDs[i],
							Converters.Properties.ObjectPropertyBuilder.Create(2, Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS),
							Converters.Properties.ObjectPropertyBuilder.Create(2, Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS_DELIVERY),
							Converters.Properties.ObjectPropertyBuilder.Create(now, Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS_TIME),
							Converters.Properties.ObjectPropertyBuilder.Create(now, Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS_TIME_DELIVERY)
						);
					}
				}
				// One write applies every queued property. If no OID passed the check, nothing has
				// been queued.
				op.SetProperties();
			}
		}
		#endregion
		#region IContext Members
		/// <summary>
		/// There is nothing buffered to write, because every method writes through the object data
		/// manager directly.
		/// </summary>
		public void Flush()
		{
			//do nothing
		}
		#endregion
		#region IDisposable Members
		/// <summary>
		/// Disposing only calls Flush. The session and its managers are left open for their owner.
		/// </summary>
		public void Dispose()
		{
			this.Flush();
		}
		#endregion
	}
	#endregion
}
