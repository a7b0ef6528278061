using System.Globalization;

namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// Helpers of the line-based mail protocols.
    /// </summary>
    public static class TextProtocol
    {
        /// <summary>Queues a command line for sending on the session.</summary>
        public static void Write(NetworkSessionBase session, string text)
        {
            session.Write(text);
        }

        /// <summary>A decimal number of a reply; leading and trailing white space is ignored.</summary>
        public static int ParseInteger(string text)
        {
            return int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }
}
