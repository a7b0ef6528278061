using System;
using System.Collections.ObjectModel;
using System.Text;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// The addresses of one header field (To, Cc, ...).
    /// </summary>
    [Serializable]
    public class MailAddressCollection : Collection<MailAddress>
    {
        /// <summary>
        /// Adds every address of a comma or semicolon separated list.
        /// </summary>
        public void Add(string addresses)
        {
            if (addresses == null)
            {
                throw new ArgumentNullException("addresses");
            }
            foreach (MailAddressInternal address in MailAddressParser.ParseMultipleAddresses(addresses, true))
            {
                Add(string.IsNullOrEmpty(address.UserName) && string.IsNullOrEmpty(address.Domain)
                    ? new MailAddress(address.DisplayName)
                    : new MailAddress(address.DisplayName, address.UserName, address.Domain));
            }
        }

        protected override void InsertItem(int index, MailAddress item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, MailAddress item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            base.SetItem(index, item);
        }

        internal string Encode(Encoding encoding)
        {
            var result = new StringBuilder();
            foreach (MailAddress address in this)
            {
                if (result.Length != 0)
                {
                    result.Append(",\r\n ");
                }
                result.Append(address.Encode(encoding));
            }
            return result.ToString();
        }

        public override string ToString()
        {
            return string.Join(", ", this);
        }
    }
}
