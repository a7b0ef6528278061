namespace Dravodor.InternetMail.Mail
{
    using System;
    using System.Collections.ObjectModel;
    using Dravodor.InternetMail.Mime;

    /// <summary>
    /// A collection of <see cref="FinalRecipient"/>. This is used in a <see cref="DeliveryStatus"/>.
    /// </summary>
    [Serializable]
    public class FinalRecipientCollection : Collection<FinalRecipient>
    {
        /// <summary>
        /// Each header block read from a report becomes one FinalRecipient.
        /// </summary>
        internal void Add(HeaderCollection headers)
        {
            if (headers == null)
            {
                throw new ArgumentNullException("headers");
            }

            ParseValue(headers);
        }

        /// <summary>
        /// Inserts the <see cref="FinalRecipient"/> <paramref name="item"/> into the zero based collection at index <paramref name="index"/>.
        /// </summary>
        /// <param name="index">The index of where the <see cref="FinalRecipient"/> should be inserted.</param>
        /// <param name="item">The <see cref="FinalRecipient"/> to be inserted.</param>
        protected override void InsertItem(int index, FinalRecipient item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            base.InsertItem(index, item);
        }

        internal void ParseValue(HeaderCollection headers)
        {
            Add(new FinalRecipient(headers));
        }

        internal void Send(HeadersStreamWriter mailWriter)
        {
            foreach (FinalRecipient recipient in this)
            {
                recipient.Send(mailWriter);
                // Every block, the last included, ends with a blank line, which the reader sees as
                // an empty header block.
                mailWriter.WriteLine(); // blank line between each final recipient
            }
        }
    }
}
