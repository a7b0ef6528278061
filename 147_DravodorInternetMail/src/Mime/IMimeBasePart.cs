namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// A MIME entity as the crypto providers read it: its headers, content type and crypto marks.
    /// </summary>
    public interface IMimeBasePart
    {
        HeaderCollection Headers { get; }

        IContentType ContentType { get; }

        bool IsSigned { get; }

        bool IsEncrypted { get; }
    }
}
