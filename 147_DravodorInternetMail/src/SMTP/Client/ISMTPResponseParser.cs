using Dravodor.InternetMail.Protocols;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// Parses an SMTP reply: lines with a three-digit code.
    /// </summary>
    public interface ISMTPResponseParser : IMultiLineResponseParser
    {
        /// <summary>The reply code, -1 until read.</summary>
        int Code { get; }
    }
}
