/*
 * Picks the image file name used for a mail message, or null when no image should be shown. One
 * static method first requires the message category to be or derive from the inbound or outbound
 * message category. It then gives digitally signed and encrypted inbound messages fixed images.
 * Otherwise it refreshes the stored icon index and read flag and maps them to an image, with a
 * read/unread default. The isMobile flag selects the "_32" variants where they exist and returns
 * null for every other case.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;


namespace JalmeZo.Web.Mail.Helpers
{
    public class MessageIconHelper
    {
        /// <summary>
        /// Three kinds of result: null (unsupported category, or nothing for this device), a file
        /// name, or an empty string when a defined icon index has no image of its own. The first
        /// check goes through the session's CategoriesManager with CategoryId; the later ones use
        /// message.Category directly.
        /// </summary>
        public static string DetermMessageImageFileName(IObjectHolder message, bool isMobile)
        {
            if (!message.Session.CategoriesManager.IsOrInheritedFrom(message.CategoryId, InboundMessage.CategoryOID)
                && !message.Session.CategoriesManager.IsOrInheritedFrom(message.CategoryId, OutboundMessage.CategoryOID))
            {
                return null;  // not supported content type
            }

            // Signed is tested before encrypted and each branch returns, so a category deriving
            // from both gets the signed image.
            if (message.Category.IsOrInheritedFrom(InboundMessageDigitallySigned.Category.OID))
            {
                if (isMobile)
                {
                    return null;
                }

                return "SignedMessage.png";
            }

            if (message.Category.IsOrInheritedFrom(InboundMessageEncrypted.Category.OID))
            {
                if (isMobile)
                {
                    return null;
                }
                return "EncryptedMessage.png";
            }

            // The two attributes passed here are exactly the two read below, and they are passed
            // before either is read. If another attribute is read later, it likely belongs in this
            // call as well.
            message.ReSetFetchedAttributes(Message.PR_ICON_INDEX, PropertyTags.ObjectReaded);

            // -1 means no icon index is stored and always leads to the default read/unread branch.
            int iconIndex = -1;

            if (message[Message.PR_ICON_INDEX].Exists)
            {
                iconIndex = message[Message.PR_ICON_INDEX].IntValue;
            }

            // Falls back to the read/unread view when the stored value is not a declared
            // MessageIconIndex member, is absent, or is 256 or 257. Example: a stored 999 fails
            // IsIconIndexExist, so the message gets ReadedMessage.png or UnreadMessage.png.
            if (!IsIconIndexExist((MessageIconIndex)iconIndex) || iconIndex == -1 || iconIndex == 256 || iconIndex == 257)
            {
                // default view
                bool isReaded = false;
                // A missing read flag counts as unread.
                if (message[PropertyTags.ObjectReaded].Exists)
                {
                    isReaded = message[PropertyTags.ObjectReaded].BoolValue;
                }

                if (isReaded)
                {
                    if (isMobile)
                    {
                        return "ReadedMessage_32.png";
                    }
                    else
                    {
                        return "ReadedMessage.png";
                    }
                }

                // Unread messages get no image on mobile; only read ones do.
                if (isMobile)
                {
                    return null;
                }
                else
                {
                    return "UnreadMessage.png";
                }
            }
            
            // Here the index is a declared member other than 256 or 257. Declared members not
            // listed in the switch fall through to the empty string at the end.
            MessageIconIndex messageIconIndex = (MessageIconIndex)iconIndex;
            switch (messageIconIndex)
            {
                case MessageIconIndex.RepliedMail:
                    if (isMobile)
                    {
                        return"MailReply_32.png";
                    }
                    else
                    {
                        return "MailReply.png";
                    }
                    
                case MessageIconIndex.ForwardedMail:
                    if (isMobile)
                    {
                        return "MailForward_32.png";
                    }
                    else
                    {
                        return "MailForward.png";
                    }

                // From this case on, mobile always gets null; only replied and forwarded mail have
                // mobile images.
                case MessageIconIndex.DeliveryRecipient:
                    if (isMobile)
                    {
                        return null;
                    }

                    return "DeliveryRecipient.png";

                case MessageIconIndex.NonDeliveryRecipient:
                    if (isMobile)
                    {
                        return null;
                    }

                    return "NonDeliveryRecipient.png";

                case MessageIconIndex.NonReadRecipient:
                    if (isMobile)
                    {
                        return null;
                    }

                    return "NonReadRecipient.png";

                case MessageIconIndex.ReadRecipient:
                    if (isMobile)
                    {
                        return null;
                    }

                    return "ReadRecipient.png";

                case MessageIconIndex.Recall_FMail:
                    if (isMobile)
                    {
                        return null;
                    }

                    return "Recall_FMail.png";

                case MessageIconIndex.Recall_SMail:
                    if (isMobile)
                    {
                        return null;
                    }

                    return "Recall_SMail.png";

                case MessageIconIndex.RecipientMail:
                    if (isMobile)
                    {
                        return null;
                    }

                    return "RecipientMail.png";

                case MessageIconIndex.RemoteMail:
                    if (isMobile)
                    {
                        return null;
                    }

                    return "RemoteMail.png";

                case MessageIconIndex.SubmittedMail:
                    if (isMobile)
                    {
                        return null;
                    }

                    return "SubmitedMail.png";

                case MessageIconIndex.TrackingMail:
                    if (isMobile)
                    {
                        return null;
                    }

                    return "TrackingMail.png";

                case MessageIconIndex.UnsentMail:
                    if (isMobile)
                    {
                        return null;
                    }

                    return "UnsentMail.png";
            }

            // have not specific icon
            return string.Empty;
        }

        #region Inner members

        /// <summary>
        /// Enum.IsDefined is true only when the value equals a declared member, so an arbitrary
        /// stored int cast to the enum is caught before the switch.
        /// </summary>
        private static bool IsIconIndexExist(MessageIconIndex index)
        {
            return Enum.IsDefined(typeof(MessageIconIndex), index);
        }

        #endregion
    }
}
