using System.Collections.Generic;

namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// Parses a reply of several lines.
    /// </summary>
    public interface IMultiLineResponseParser : IResponseParser
    {
        IList<string> Lines { get; }
    }
}
