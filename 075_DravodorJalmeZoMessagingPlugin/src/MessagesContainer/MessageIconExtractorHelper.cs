/*
 * Chooses the status image for a message row in a grid and lets a column value provider show that
 * image instead of the default cell value. MessageIconExtractorHelper sorts rows: non-messages get
 * null, and signed and encrypted messages get fixed images. Other messages are resolved from their
 * stored icon index and read flag, and these images are kept in a static cache that all callers
 * share. MessagingContainerColumnValueProvider wraps another provider and forwards each event to
 * it. It only steps in on QueryCellValue for image columns bound to the category attribute, and it
 * falls back to the wrapped provider when no image is found.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer
{
    /// <summary>
    /// Maps a message's category, icon index and read flag to one of the Resource images, or to
    /// null when no status image applies.
    /// </summary>
    public static class MessageIconExtractorHelper
    {
        /// <summary>
        /// Holds images keyed by icon index, filled the first time each index is resolved, so later
        /// lookups return the same image instance without going back to Resource. Only the
        /// index-based images are stored here, and the signed and encrypted images bypass it.
        /// </summary>
        static Dictionary<MessageIconIndex, System.Drawing.Image> _StateToImageCache = new Dictionary<MessageIconIndex, System.Drawing.Image>();

        /// <summary>
        /// Does not throw exceptions; returns null if the image cannot be determined
        /// </summary>
        /// <param name="message">message</param>
        /// <returns>Return message datgridview cell image</returns>
        public static System.Drawing.Image DetermMessageImage(IObjectHolder message)
        {
            // Any exception from the lookup, including one from a null message or a failed
            // property read, is swallowed and turns into null, so callers must treat null as "use
            // no special image".
            try
            {
                return _DetermMessageImage(message);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The checks run in a fixed order: message category first, then signed, then encrypted,
        /// then icon index. A category that inherits from both a signed and an encrypted category
        /// therefore gets the signed image.
        /// </summary>
        private static System.Drawing.Image _DetermMessageImage(IObjectHolder message)
        {
            // Only rows whose category is, or inherits from, the inbound or outbound message
            // category go on; all other objects return null before any property is read.
            if (!message.Session.CategoriesManager.IsOrInheritedFrom(message.CategoryId, InboundMessage.CategoryOID) &&
                !message.Session.CategoriesManager.IsOrInheritedFrom(message.CategoryId, OutboundMessage.CategoryOID))
            {
                return null;
            }
            
            if (message.Category.IsOrInheritedFrom(InboundMessageDigitallySigned.Category.OID) ||
                message.Category.IsOrInheritedFrom(OutboundMessageDigitallySigned.Category.OID))
            {
                return Resource.SignedMessageImage;
            }
            if (message.Category.IsOrInheritedFrom(InboundMessageEncrypted.Category.OID) ||
                message.Category.IsOrInheritedFrom(OutboundMessageEncrypted.Category.OID))
            {
                return Resource.EncryptedMessageImage;
            }
 
            // This call is passed the same two tags, icon index and read flag, that are the only
            // properties read below.
            message.ReSetFetchedAttributes(new DS.TPropertyTag[] { Message.PR_ICON_INDEX, PropertyTags.ObjectReaded });
            System.Drawing.Image image = null;
            // -1 stands for "no icon index stored" and sends the message down the read/unread
            // path.
            int index = -1;
            if (message[Message.PR_ICON_INDEX].Exists)
            {
                index = message[Message.PR_ICON_INDEX].IntValue;
            }
            // A missing index (-1), a value not defined in MessageIconIndex, or an explicit
            // ReadMail or UnreadMail index all fall back to the read flag. Example: an absent
            // index with ObjectReaded true yields the read-message image, while the same row with
            // the flag false or absent yields null.
            if(!IsIconIndexExist((MessageIconIndex)index) || index == -1 || index == (int)MessageIconIndex.ReadMail || index == (int)MessageIconIndex.UnreadMail)
            {
                bool isRead = false;
                
                // A missing read flag counts as unread.
                if (message[PropertyTags.ObjectReaded].Exists)
                {
                    isRead = message[PropertyTags.ObjectReaded].BoolValue;
                }
                if (isRead)
                {
                    if(_StateToImageCache.TryGetValue(MessageIconIndex.ReadMail, out image))
                    {
                        return image;
                    }
                    image = Resource.ImageReadedMessage;
                    // On a cache miss the image is stored under ReadMail and then returned by the
                    // final return statement.
                    _StateToImageCache[MessageIconIndex.ReadMail] = image;
                }
                else
                {
                    // Unread messages get no special image, so the caller's default cell value is
                    // used.
                    return null;
                }
            }
            else
            {
                // Here the index is a defined enum value other than ReadMail or UnreadMail. A
                // cached image for it is returned directly.
                if(_StateToImageCache.TryGetValue((MessageIconIndex) index, out image))
                {
                    return image;
                }
                // Each case loads its image and caches it under its own index. A defined index
                // with no matching case leaves image null, so null is returned and nothing is
                // cached.
                switch ((MessageIconIndex) index)
                {
                    case MessageIconIndex.RepliedMail:
                        image = Resource.ImageMailReply;
                        _StateToImageCache[MessageIconIndex.RepliedMail] = image;
                        break;
                    case MessageIconIndex.ForwardedMail:
                        image = Resource.ImageMailForward;
                        _StateToImageCache[MessageIconIndex.ForwardedMail] = image;
                        break;
                    case MessageIconIndex.DeliveryRecipient:
                        image = Resource.ImageDeliveryRecipient;
                        _StateToImageCache[MessageIconIndex.DeliveryRecipient] = image;
                        break;
                    case MessageIconIndex.NonDeliveryRecipient:
                        image = Resource.ImageNonDeliveryRecipient;
                        _StateToImageCache[MessageIconIndex.NonDeliveryRecipient] = image;
                        break;
                    case MessageIconIndex.NonReadRecipient:
                        image = Resource.ImageNonReadRecipient;
                        _StateToImageCache[MessageIconIndex.NonReadRecipient] = image;
                        break;
                    case MessageIconIndex.ReadRecipient:
                        image = Resource.ImageReadRecipient;
                        _StateToImageCache[MessageIconIndex.ReadRecipient] = image;
                        break;
                    case MessageIconIndex.Recall_FMail:
                        image = Resource.ImageRecall_FMail;
                        _StateToImageCache[MessageIconIndex.Recall_FMail] = image;
                        break;
                    case MessageIconIndex.Recall_SMail:
                        image = Resource.ImageRecall_SMail;
                        _StateToImageCache[MessageIconIndex.Recall_SMail] = image;
                        break;
                    case MessageIconIndex.RecipientMail:
                        image = Resource.ImageRecipientMail;
                        _StateToImageCache[MessageIconIndex.RecipientMail] = image;
                        break;
                    case MessageIconIndex.RemoteMail:
                        image = Resource.ImageRemoteMail;
                        _StateToImageCache[MessageIconIndex.RemoteMail] = image;
                        break;
                    case MessageIconIndex.SubmittedMail:
                        image = Resource.ImageSubmitedMail;
                        _StateToImageCache[MessageIconIndex.SubmittedMail] = image;
                        break;
                    case MessageIconIndex.TrackingMail:
                        image = Resource.ImageTrackingMail;
                        _StateToImageCache[MessageIconIndex.TrackingMail] = image;
                        break;
                    case MessageIconIndex.UnsentMail:
                        image = Resource.ImageUnsentMail;
                        _StateToImageCache[MessageIconIndex.UnsentMail] = image;
                        break;
                }
                
            }
            return image;
        }

        /// <summary>
        /// Enum.IsDefined checks the value against the declared members of MessageIconIndex, so the
        /// -1 used for a missing index is reported as defined only if the enum declares -1.
        /// </summary>
        private static bool IsIconIndexExist(MessageIconIndex index)
        {
            return Enum.IsDefined(typeof (MessageIconIndex), index);
        }
    }

    /// <summary>
    /// Wraps another IColumnValueProvider2 and passes each call straight to it. QueryCellValue is
    /// the only method that can return something different.
    /// </summary>
    public class MessagingContainerColumnValueProvider : IColumnValueProvider2
    {
        /// <summary>
        /// The wrapped provider is stored exactly as passed to the constructor and receives every
        /// forwarded call.
        /// </summary>
        private IColumnValueProvider2 _DefaultColumnValueProvider;

        public MessagingContainerColumnValueProvider(IColumnValueProvider2 defaultColumnValueProvider)
        {
            _DefaultColumnValueProvider = defaultColumnValueProvider;
        }

        #region IColumnValueProvider2 Members

        public void EditingControlShowing(System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {
            ((IColumnValueProvider)_DefaultColumnValueProvider).EditingControlShowing(e);
        }

        public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
        {
            ((IColumnValueProvider)_DefaultColumnValueProvider).CacheData(firstRow, lastRow, cachedObjects);
        }

        public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            ((IColumnValueProvider)_DefaultColumnValueProvider).CellContentClick(rowObject, columnFieldSettings, e);
        }

        public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            ((IColumnValueProvider)_DefaultColumnValueProvider).CellContentDoubleClick(rowObject, columnFieldSettings, e);
        }

        public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.DataGridViewCellValueEventArgs e)
        {
            ((IColumnValueProvider)_DefaultColumnValueProvider).CellValueCommited(rowObject, columnFieldSettings, e);
        }

        public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.DataGridViewCellParsingEventArgs e)
        {
            ((IColumnValueProvider)_DefaultColumnValueProvider).CellParsing(rowObject, columnFieldSettings, e);
        }

        public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            ((IColumnValueProvider)_DefaultColumnValueProvider).CellEndEdit(rowObject, columnFieldSettings, e);
        }

        public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
            ((IColumnValueProvider)_DefaultColumnValueProvider).CellBeginEdit(rowObject, columnFieldSettings, e);
        }

        /// <summary>
        /// The message image is returned only when the row's property for this column exists, its
        /// tag type equals 3840, the column is a DataGridViewImageColumn, the tag is
        /// ObjectCategoryOID, and the helper finds an image. Otherwise the wrapped provider
        /// supplies the value. Example: an unread message with no icon index gets null from the
        /// helper, so the default value is shown.
        /// </summary>
        public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.DataGridViewCellValueEventArgs e)
        {
            IObjectPropertyHolder pHolder = rowObject[columnFieldSettings.Attribute.Tag];
            // If the row has no holder for the column's tag, the image checks are skipped and the
            // default value is used.
            if(pHolder != null)
            {
                if(pHolder.Exists && pHolder.Tag.Type == 3840)
                {
                    if(columnFieldSettings.DataGridViewColumnType == typeof(System.Windows.Forms.DataGridViewImageColumn))
                    {
                        if(PropertyTag.Equals(pHolder.Tag, PropertyTags.ObjectCategoryOID))
                        {
                            System.Drawing.Image image = MessageIconExtractorHelper.DetermMessageImage(rowObject);
                            if(image != null)
                            {
                                return image;
                            }
                        }
                    }
                }
            }
            return ((IColumnValueProvider)_DefaultColumnValueProvider).QueryCellValue(rowObject, columnFieldSettings, e);
        }

        public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            ((IColumnValueProvider)_DefaultColumnValueProvider).CellClick(rowObject, columnFieldSettings, e);
        }

        public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            ((IColumnValueProvider)_DefaultColumnValueProvider).CellMouseMove(rowObject, columnFieldSettings, e);
        }

        public void MouseMove(System.Windows.Forms.DataGridView dataGridView, System.Windows.Forms.MouseEventArgs e)
        {
            ((IColumnValueProvider)_DefaultColumnValueProvider).MouseMove(dataGridView, e);
        }

        public void CellMouseDown(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, System.Windows.Forms.MouseEventArgs e)
        {
            // Unlike the other forwarders, this call goes through the IColumnValueProvider2
            // reference rather than a cast to IColumnValueProvider.
            _DefaultColumnValueProvider.CellMouseDown(rowObject, columnFieldSettings, e);
        }

        #endregion
    }
}
