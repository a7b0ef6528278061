/*
 * Keeps each plugin form's unique name as a static string, with one nested class per form. Four
 * names are fixed hexadecimal strings. The outbound and inbound message names differ only in their
 * first character.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin
{
    public static class Forms
    {
        public static class OutboundMessageForm
        {
            public static readonly string UniqueName = "00000000AC9C55A92A134FE98444D7C48033D7C9";
        }

        public static class InboundMessageForm
        {
            public static readonly string UniqueName= "10000000AC9C55A92A134FE98444D7C48033D7C9";
        }

        public static class TrackingForm
        {
            public static readonly string UniqueName= "0000000087A6D53D728A44D8AC24F72BB389EF95";
        }

        public static class OutboundMessageTrackingController
        {
            public static readonly string UniqueName = "0000000098688FFC6E974E9A8494466110354EBA";  
        }

        public static class MailingContainerInplaceForm
        {          
            /// <summary>
            /// This name is the type's full name, taken when the class is initialized. Renaming or
            /// moving InplaceForm therefore changes it.
            /// </summary>
            public static readonly string UniqueName = typeof(MessagesContainer.MailingContainer.InplaceForm).FullName;
        }
    }
}
