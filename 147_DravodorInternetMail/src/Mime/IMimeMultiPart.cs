using System.Collections.Generic;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// A multipart MIME entity; its direct children in order.
    /// </summary>
    public interface IMimeMultiPart : IMimeBasePart
    {
        IEnumerable<IMimeBasePart> MimeParts { get; }
    }
}
