/*
 * Property tags for messaging settings: check intervals for inbound and outbound messages, and
 * whether deletion via POP3 is allowed for internal or external client addresses. Each tag is
 * parsed once from hex text by PropertyTag.FromString.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	public static class Settings
	{
		public static class Attributes
		{
			public static class InboundMessagesCheckInterval
			{
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x80160003");
			}

			public static class OutboundMessagesCheckInterval
			{
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x80170003");
			}

			public static class AllowDeletionViaPOP3ForClientInternalAddress
			{
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0xB000000B");
			}

			public static class AllowDeletionViaPOP3ForClientExternalAddress
			{
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0xB001000B");
			}
		}
	}
}
