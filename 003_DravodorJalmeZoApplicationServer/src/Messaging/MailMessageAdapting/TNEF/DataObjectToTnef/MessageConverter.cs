/*
 * Turns a message data object into a TNEF stream. SaveTo(Stream) wraps the stream in a TnefWriter
 * and calls the writer-based SaveTo. That method collects the message's property tags, keeps only
 * one body representation and reads the remaining values. It then writes, in this order, the
 * message class and response-requested attributes, the recipient table, one MAPI properties
 * attribute holding the properties, and the attachments. IsTagExcluded joins the base class's
 * exclusions with a local set that starts with four message tags and grows through
 * AddExcludedTags.
 */
using System;
using System.IO;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using System.Collections.Generic;
using FD = Dravodor.JalmeZo;
using ServerMessaging = Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
	public class MessageConverter : ObjectConverter
	{
		private const short OemCodePage = 256;
		private const int ErrorPropType = 10;
		/// <summary>
		/// Matched in _DetectBodyTags against the error value of a body property returned with type
		/// ErrorPropType; a property in that state counts the same as one of the expected type.
		/// </summary>
		private const int NotFoundErrorCode = -2147220731;

		private bool _ConvertSimpleAttachments;
		/// <summary>
		/// Tags that IsTagExcluded reports as excluded on top of the base class's own;
		/// AddExcludedTags appends to this set.
		/// </summary>
		private PropertyTagSet _ExcludedTags = new PropertyTagSet()
			{
				{ new DS.TPropertyTag[] { Message.PR_MESSAGE_FLAGS }},
				{ new DS.TPropertyTag[] { Message.PR_PRIMARY_SEND_ACCT } },
				{ new DS.TPropertyTag[] { Message.PR_NEXT_SEND_ACCT } },
                { new DS.TPropertyTag[] { Message.PR_HAS_ATTACH } }
			};

		public MessageConverter(IManager manager, DS.IObject dataObject, bool convertSimpleAttachments) 
			: base(manager, dataObject)
		{
			_ConvertSimpleAttachments = convertSimpleAttachments;
		}
		
		public void AddExcludedTags(params DS.TPropertyTag[] tags)
		{
			_ExcludedTags.AddRange(tags);
		}

		public override bool IsTagExcluded(DS.TPropertyTag tag)
		{
			return base.IsTagExcluded(tag) || _ExcludedTags.ContainsKey(tag);
		}

		public override void SaveTo(TnefWriter tnefWriter, TnefAttributeTag tnefAttributeTag, 
				TnefAttributeLevel tnefAttributeLevel)
		{
			PropertyTagSet tmpTags = new PropertyTagSet();
			GetAllTags(tmpTags);

			// Must run before GetKeyArray, so that the body tags it removes are never read or
			// written.
			_DetectBodyTags(tmpTags);

			DS.TPropertyTag[] tags = tmpTags.GetKeyArray();
			PropertyTagSet<DS.ObjectProperty> props = new PropertyTagSet<DS.ObjectProperty>();
			DS.ObjectProperty[] rawProps = this.GetAllProps(tags, props);

			PropertyTagSet<MAPINameID> namedPropTags = new PropertyTagSet<MAPINameID>();

			this.WritePreambule(props, tnefWriter);
			this.WriteRecipientTable(tnefWriter);
			// The properties attribute is opened here and WriteProps fills it, so these two calls
			// must stay together and come after the recipient table.
			tnefWriter.StartAttribute(TnefAttributeTag.MapiProperties, TnefAttributeLevel.Message);
			this.WriteProps(tnefWriter, props);
			this.WriteAttachments(tnefWriter);
			tnefWriter.Flush();
		}

		public virtual void SaveTo(Stream stream)
		{
			TnefWriter tnefWriter = new TnefWriter(stream, OemCodePage, Encoding.Default.CodePage);
			// The using block disposes the writer only after SaveTo has flushed it and the
			// underlying stream has been flushed too.
			using(tnefWriter)
			{
				SaveTo(tnefWriter, TnefAttributeTag.MapiProperties, TnefAttributeLevel.Message);
				stream.Flush();
			}
		}
		
		protected virtual void WriteRecipientTable(TnefWriter tnefWriter)
		{
			RecipientTableSerializer recipientTableExtractor = new RecipientTableSerializer(_Manager, _DataObject);
			recipientTableExtractor.Write(tnefWriter);
		}

		protected virtual void WriteAttachments(TnefWriter tnefWriter)
		{
			AttachmentsSerializer attachmentsSerializer = 
					new AttachmentsSerializer(_Manager, _DataObject, _ConvertSimpleAttachments);
			attachmentsSerializer.Write(tnefWriter);
		}

		/// <summary>
		/// Chooses one body format and removes the others from tmpTags. The four properties are
		/// read in a fixed order, so index 0 is RTF-in-sync, 1 is HTML, 2 is compressed RTF and 3
		/// is the plain body. The rules are tried in turn: synced RTF, then HTML, then compressed
		/// RTF, and the plain body otherwise; index 3 is never inspected. For example, with
		/// RTF-in-sync false and HTML present, the first rule fails and only PR_HTML is kept.
		/// </summary>
		private void _DetectBodyTags(PropertyTagSet tmpTags)
		{
			DS.ObjectProperty[] propArr = this._DataObject.GetProperties(new DS.TPropertyTag[] { Message.PR_RTF_IN_SYNC, 
					Message.PR_HTML, Message.PR_RTF_COMPRESSED, Message.PR_BODY });

			if(propArr[0].PropertyTag.Type == Message.PR_RTF_IN_SYNC.Type && propArr[0].Value.GetbVal()
					&& (propArr[2].PropertyTag.Type == Message.PR_RTF_COMPRESSED.Type
							|| (propArr[2].PropertyTag.Type == ErrorPropType 
									&& propArr[2].Value.GetlErr() == NotFoundErrorCode)))
			{
				tmpTags.Remove(Message.PR_HTML);
				tmpTags.Remove(Message.PR_BODY);
			}
			else if(propArr[1].PropertyTag.Type == Message.PR_HTML.Type
					|| (propArr[1].PropertyTag.Type == ErrorPropType 
							&& propArr[1].Value.GetlErr() == NotFoundErrorCode))
			{
				tmpTags.Remove(Message.PR_RTF_IN_SYNC);
				tmpTags.Remove(Message.PR_RTF_COMPRESSED);
				tmpTags.Remove(Message.PR_BODY);
			}
			else if(propArr[2].PropertyTag.Type == Message.PR_RTF_COMPRESSED.Type
					|| (propArr[2].PropertyTag.Type == ErrorPropType 
							&& propArr[2].Value.GetlErr() == NotFoundErrorCode))
			{
				tmpTags.Remove(Message.PR_HTML);
				tmpTags.Remove(Message.PR_BODY);
			}
			else
			{
				tmpTags.Remove(Message.PR_RTF_IN_SYNC);
				tmpTags.Remove(Message.PR_RTF_COMPRESSED);
				tmpTags.Remove(Message.PR_HTML);
			}
		}

		protected virtual void WritePreambule(PropertyTagSet<DS.ObjectProperty> props, TnefWriter tnefWriter)
		{
			DS.ObjectProperty prop;
			// Each preamble attribute is written only when its property was read, so a message
			// without PR_MESSAGE_CLASS gets no message class attribute.
			if(props.TryGetValue(Message.PR_MESSAGE_CLASS, out prop))
			{
				tnefWriter.StartAttribute(TnefAttributeTag.MessageClass, TnefAttributeLevel.Message);
				tnefWriter.WriteProperty(TnefPropertyTag.MessageClassA, prop.Value.GetstrVal());
			}

			if(props.TryGetValue(Message.PR_RESPONSE_REQUESTED, out prop))
			{
				tnefWriter.StartAttribute(TnefAttributeTag.ResponseRequested, 
						TnefAttributeLevel.Message);
				tnefWriter.WriteProperty(TnefPropertyTag.ResponseRequested, 
						prop.Value.GetbVal());
			}
		}
	}
}
