using System.IO;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// A leaf MIME entity whose content is read from a stream.
    /// </summary>
    public interface IMimePart : IMimeBasePart
    {
        Stream Stream { get; }
    }
}
