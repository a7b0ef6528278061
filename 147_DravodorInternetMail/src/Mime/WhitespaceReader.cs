namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// Skips folding white space (RFC 5322 FWS) while a field value is read from its end.
    /// </summary>
    internal static class WhitespaceReader
    {
        /// <summary>
        /// Returns the index of the first character at or before index that is not a space, tab, CR
        /// or LF; -1 when only white space remains.
        /// </summary>
        internal static int ReadFwsReverse(string data, int index)
        {
            while (index >= 0 && (data[index] == ' ' || data[index] == '\t' || data[index] == '\r' || data[index] == '\n'))
            {
                index--;
            }
            return index;
        }
    }
}
