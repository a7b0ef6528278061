using System;
using System.Collections.ObjectModel;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// Messages attached to a message (message/rfc822 parts).
    /// </summary>
    [Serializable]
    public class MessageCollection : Collection<MailMessage>
    {
        protected override void InsertItem(int index, MailMessage item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            base.InsertItem(index, item);
        }
    }
}
