namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// How the content of a MIME part is written on the wire (the Content-Transfer-Encoding field).
    /// Unknown lets the part choose: quoted-printable for text, base64 for anything else.
    /// </summary>
    public enum TransferEncoding
    {
        Unknown = -1,
        QuotedPrintable = 0,
        Base64 = 1,
        SevenBit = 2,
        EightBit = 3,
        Binary = 4
    }
}
