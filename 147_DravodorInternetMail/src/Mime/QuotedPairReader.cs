namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// Recognises quoted pairs ("\x") while a field value is read from its end.
    /// </summary>
    internal static class QuotedPairReader
    {
        /// <summary>
        /// The number of characters to step back over when the character at index is escaped by
        /// an odd run of backslashes (the pair itself plus the remaining escaped backslashes); 0
        /// when it is not escaped. Non-ASCII characters may be escaped only when permitted.
        /// </summary>
        internal static int CountQuotedChars(string data, int index, bool permitUnicodeEscaping)
        {
            int backslashes = 0;
            for (int i = index - 1; i >= 0 && data[i] == '\\'; i--)
            {
                backslashes++;
            }
            if (backslashes % 2 == 0)
            {
                return 0;
            }
            if (data[index] > MailBnfHelper.Ascii7BitMaxValue && !permitUnicodeEscaping)
            {
                throw new System.FormatException("MailHeaderFieldInvalidCharacter");
            }
            return backslashes + 1;
        }
    }
}
