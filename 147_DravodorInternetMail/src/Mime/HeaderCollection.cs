using System.Collections.Specialized;
using System.Text;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// The header fields of a message or MIME part; names are compared without regard to case.
    /// </summary>
    [System.Serializable]
    public class HeaderCollection : NameValueCollection
    {
        public HeaderCollection() { }

        protected HeaderCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Replaces every value holding non-ASCII characters with its RFC 2047 encoded form.
        /// </summary>
        internal void EncodeHeaders(Encoding encoding)
        {
            foreach (string name in AllKeys)
            {
                string value = Get(name);
                if (value != null && !MimeBasePart.IsAscii(value, true, true))
                {
                    Set(name, MimeBasePart.EncodeHeaderValue(value, encoding));
                }
            }
        }
    }
}
