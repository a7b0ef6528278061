using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	/// <summary>
	/// The e-mail message category and the property tags its objects carry. Standard MAPI tags
	/// keep their MAPI values; the category OID and the store's own tags (0x65F0..0x65F7 in the
	/// provider range, next to JalmeZoSpoolerAsyncSubmit 0x65FE) are fixed here, and the schema
	/// scripts create the category and its attributes with them.
	/// </summary>
	public class Message
	{
		public static readonly DS.OID CategoryOID = Converters.OID.FromString("0000000448C1A04054B24BD79764A4B047644528");
		public static readonly string CategoryName = "JalmeZo.System.Messaging.Message";

		public static readonly DS.TPropertyTag PR_SUBJECT = Converters.PropertyTag.FromInt32(0x0037001E);
		public static readonly DS.TPropertyTag PR_NORMALIZED_SUBJECT = Converters.PropertyTag.FromInt32(0x0E1D001E);
		public static readonly DS.TPropertyTag PR_ORIGINAL_SUBJECT_W = Converters.PropertyTag.FromInt32(0x0049001F);
		public static readonly DS.TPropertyTag PR_CONVERSATION_TOPIC = Converters.PropertyTag.FromInt32(0x0070001E);
		public static readonly DS.TPropertyTag PR_CONVERSATION_INDEX = Converters.PropertyTag.FromInt32(0x00710102);
		public static readonly DS.TPropertyTag PR_MESSAGE_CLASS = Converters.PropertyTag.FromInt32(0x001A001E);
		public static readonly DS.TPropertyTag PR_MESSAGE_FLAGS = Converters.PropertyTag.FromInt32(0x0E070003);
		public static readonly DS.TPropertyTag PR_MESSAGE_SIZE_LONG = Converters.PropertyTag.FromInt32(0x0E080014);
		public static readonly DS.TPropertyTag PR_MESSAGE_TO_ME = Converters.PropertyTag.FromInt32(0x0057000B);
		public static readonly DS.TPropertyTag PR_MESSAGE_RECIPIENTS = Converters.PropertyTag.FromUInt32(0x0E121F00);
		public static readonly DS.TPropertyTag PR_MESSAGE_ATTACHMENTS = Converters.PropertyTag.FromUInt32(0x0E131F00);
		public static readonly DS.TPropertyTag PR_HAS_ATTACH = Converters.PropertyTag.FromInt32(0x0E1B000B);
		public static readonly DS.TPropertyTag PR_BODY = Converters.PropertyTag.FromInt32(0x10000102);
		public static readonly DS.TPropertyTag PR_HTML = Converters.PropertyTag.FromInt32(0x10130102);
		public static readonly DS.TPropertyTag PR_RTF_COMPRESSED = Converters.PropertyTag.FromInt32(0x10090102);
		public static readonly DS.TPropertyTag PR_RTF_IN_SYNC = Converters.PropertyTag.FromInt32(0x0E1F000B);
		public static readonly DS.TPropertyTag PR_INTERNET_CPID = Converters.PropertyTag.FromInt32(0x3FDE0003);
		public static readonly DS.TPropertyTag PR_IMPORTANCE = Converters.PropertyTag.FromInt32(0x00170003);
		public static readonly DS.TPropertyTag PR_SENSITIVITY = Converters.PropertyTag.FromInt32(0x00360003);
		public static readonly DS.TPropertyTag PR_ICON_INDEX = Converters.PropertyTag.FromInt32(0x10800003);
		public static readonly DS.TPropertyTag PR_FLAG_ICON = Converters.PropertyTag.FromInt32(0x10950003);
		public static readonly DS.TPropertyTag PR_LAST_VERB_EXECUTED = Converters.PropertyTag.FromInt32(0x10810003);
		public static readonly DS.TPropertyTag PR_LAST_VERB_EXECUTION_TIME = Converters.PropertyTag.FromInt32(0x10820040);
		public static readonly DS.TPropertyTag PR_CLIENT_SUBMIT_TIME = Converters.PropertyTag.FromInt32(0x00390040);
		public static readonly DS.TPropertyTag PR_PROCESSED = Converters.PropertyTag.FromInt32(0x7D01000B);
		public static readonly DS.TPropertyTag PR_DISPLAY_TO = Converters.PropertyTag.FromInt32(0x0E04001E);
		public static readonly DS.TPropertyTag PR_DISPLAY_CC = Converters.PropertyTag.FromInt32(0x0E03001E);
		public static readonly DS.TPropertyTag PR_DISPLAY_BCC = Converters.PropertyTag.FromInt32(0x0E02001E);
		public static readonly DS.TPropertyTag PR_READ_RECEIPT_REQUESTED = Converters.PropertyTag.FromInt32(0x0029000B);
		public static readonly DS.TPropertyTag PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED = Converters.PropertyTag.FromInt32(0x0023000B);
		public static readonly DS.TPropertyTag PR_RESPONSE_REQUESTED = Converters.PropertyTag.FromInt32(0x0063000B);
		public static readonly DS.TPropertyTag PR_PRIMARY_SEND_ACCT = Converters.PropertyTag.FromInt32(0x0E28001E);
		public static readonly DS.TPropertyTag PR_NEXT_SEND_ACCT = Converters.PropertyTag.FromInt32(0x0E29001E);
		public static readonly DS.TPropertyTag PR_SENTMAIL_ENTRYID = Converters.PropertyTag.FromInt32(0x0E0A0102);
		public static readonly DS.TPropertyTag PR_SENDER_ENTRYID = Converters.PropertyTag.FromInt32(0x0C190102);
		public static readonly DS.TPropertyTag PR_SENDER_NAME = Converters.PropertyTag.FromInt32(0x0C1A001E);
		public static readonly DS.TPropertyTag PR_SENDER_ADDRTYPE = Converters.PropertyTag.FromInt32(0x0C1E001E);
		public static readonly DS.TPropertyTag PR_SENDER_EMAIL_ADDRESS = Converters.PropertyTag.FromInt32(0x0C1F001E);
		public static readonly DS.TPropertyTag PR_SENT_REPRESENTING_NAME = Converters.PropertyTag.FromInt32(0x0042001E);
		public static readonly DS.TPropertyTag PR_SENT_REPRESENTING_ADDRTYPE = Converters.PropertyTag.FromInt32(0x0064001E);
		public static readonly DS.TPropertyTag PR_SENT_REPRESENTING_EMAIL_ADDRESS = Converters.PropertyTag.FromInt32(0x0065001E);
		public static readonly DS.TPropertyTag PR_RCVD_REPRESENTING_NAME = Converters.PropertyTag.FromInt32(0x0044001E);
		public static readonly DS.TPropertyTag PR_RCVD_REPRESENTING_ADDRTYPE = Converters.PropertyTag.FromInt32(0x0077001E);
		public static readonly DS.TPropertyTag PR_RCVD_REPRESENTING_EMAIL_ADDRESS = Converters.PropertyTag.FromInt32(0x0078001E);
		public static readonly DS.TPropertyTag PR_RECEIVED_BY_NAME = Converters.PropertyTag.FromInt32(0x0040001E);
		public static readonly DS.TPropertyTag PR_RECEIVED_BY_ADDRTYPE = Converters.PropertyTag.FromInt32(0x0075001E);
		public static readonly DS.TPropertyTag PR_RECEIVED_BY_EMAIL_ADDRESS = Converters.PropertyTag.FromInt32(0x0076001E);
		public static readonly DS.TPropertyTag InReplyTo = Converters.PropertyTag.FromInt32(0x1042001E);

		/// <summary>The OID twins of the entry id tags: same id, OID type 0x0F00.</summary>
		public static readonly DS.TPropertyTag PR_SENDER_OID = Converters.PropertyTag.FromInt32(0x0C190F00);
		public static readonly DS.TPropertyTag PR_SENT_REPRESENTING_ENTRYID = Converters.PropertyTag.FromInt32(0x00410102);
		public static readonly DS.TPropertyTag PR_SENT_REPRESENTING_OID = Converters.PropertyTag.FromInt32(0x00410F00);

		/// <summary>Message-Id values of the References header, one binary value each.</summary>
		public static readonly DS.TPropertyTag References = Converters.PropertyTag.FromInt32(0x65F01102);
		/// <summary>The addresses (and their types) the transport delivered the message to.</summary>
		public static readonly DS.TPropertyTag TransportedAdresses = Converters.PropertyTag.FromInt32(0x65F1101E);
		public static readonly DS.TPropertyTag TransportedAdressTypes = Converters.PropertyTag.FromInt32(0x65F2101E);
		/// <summary>Marks a system message that the cleaning task removes.</summary>
		public static readonly DS.TPropertyTag ToBeRemoved = Converters.PropertyTag.FromInt32(0x65F3000B);
		/// <summary>The read receipt request of a received message, kept after the receipt is handled.</summary>
		public static readonly DS.TPropertyTag PR_READ_RECEIPT_REQUESTED_ORIGINAL = Converters.PropertyTag.FromInt32(0x65F4000B);
		/// <summary>The Reply-To address.</summary>
		public static readonly DS.TPropertyTag PR_REPLY_TO_NAME = Converters.PropertyTag.FromInt32(0x65F5001E);
		public static readonly DS.TPropertyTag PR_REPLY_TO_EMAIL_ADDRESS = Converters.PropertyTag.FromInt32(0x65F6001E);
		public static readonly DS.TPropertyTag PR_REPLY_TO_ADDRTYPE = Converters.PropertyTag.FromInt32(0x65F7001E);

		public static class NamedProperties
		{
			/// <summary>PidLidUseTnef: PSETID_Common 0x8582, boolean.</summary>
			public static class UseTnef
			{
				public static readonly short Type = 11;
				public static readonly MAPINameID MAPIName = new MAPINameID(MAPINamedProperties.PropertySets.PSETID_Common, MAPINameIDKind.MNID_ID, "Id:8582");
			}

			/// <summary>PidLidVerbStream: PSETID_Common 0x8520, binary.</summary>
			public static class PidLidVerbStream
			{
				public static readonly short Type = 258;
				public static readonly MAPINameID MAPIName = new MAPINameID(MAPINamedProperties.PropertySets.PSETID_Common, MAPINameIDKind.MNID_ID, "Id:8520");
			}

			/// <summary>Set once the tracking of a report has been written to the original message; boolean, named by string.</summary>
			public static class FHaveWrittenTracking
			{
				public static readonly short Type = 11;
				public static readonly MAPINameID MAPIName = new MAPINameID(MAPINamedProperties.PropertySets.PS_PUBLIC_STRINGS, MAPINameIDKind.MNID_STRING, "FHaveWrittenTracking");
			}
		}
	}
}
