using System;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// Converts between TransferEncoding and the Content-Transfer-Encoding field value.
    /// </summary>
    public static class TransferEncodingParser
    {
        public static string ToString(TransferEncoding transferEncoding)
        {
            switch (transferEncoding)
            {
                case TransferEncoding.QuotedPrintable:
                    return "quoted-printable";
                case TransferEncoding.Base64:
                    return "base64";
                case TransferEncoding.EightBit:
                    return "8bit";
                case TransferEncoding.Binary:
                    return "binary";
                default:
                    return "7bit";
            }
        }

        /// <summary>
        /// A missing value means 7bit (RFC 2045); an unknown one gives Unknown.
        /// </summary>
        public static TransferEncoding FromString(string value)
        {
            switch ((value ?? "7bit").Trim().ToLowerInvariant())
            {
                case "quoted-printable":
                    return TransferEncoding.QuotedPrintable;
                case "base64":
                    return TransferEncoding.Base64;
                case "7bit":
                case "":
                    return TransferEncoding.SevenBit;
                case "8bit":
                    return TransferEncoding.EightBit;
                case "binary":
                    return TransferEncoding.Binary;
                default:
                    return TransferEncoding.Unknown;
            }
        }
    }
}
