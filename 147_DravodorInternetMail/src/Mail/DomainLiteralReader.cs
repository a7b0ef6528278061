namespace Dravodor.InternetMail.Mail
{
    using System;
    using Dravodor.InternetMail.Mime;

    static class DomainLiteralReader
    {
        /// <summary>
        /// Scans leftward from just before index over a bracketed domain literal and returns the
        /// position before its opening '['.
        /// </summary>
        internal static int ReadReverse(string data, int index)
        {
            // index points at the closing ']' (or past the end), so scanning begins one character
            // to its left.
            index--;
            do
            {
                index = WhitespaceReader.ReadFwsReverse(data, index);

                if (index < 0)
                {
                    break; // reached the beginning.
                }

                // quoted pair is valid in domain literals. It isn't stated to be, but it makes sense and is sometimes used in message id's.
                int quotedCharsCount = QuotedPairReader.CountQuotedChars(data, index, false); // do not skip 
                if (quotedCharsCount > 0)
                {
                    // Steps over the whole quoted pair at once, so an escaped '[' is not taken as
                    // the literal's start.
                    index -= quotedCharsCount;
                    continue;
                }
                if (data[index] == MailBnfHelper.StartSquareBracket) // we've reached dtext (end of the domain literal)
                {
                    return index - 1;
                }
                // Guarded by the 7-bit check first so the Dtext lookup never indexes past its
                // table.
                if (data[index] > MailBnfHelper.Ascii7BitMaxValue || MailBnfHelper.Dtext[data[index]] == false)
                {
                    throw new FormatException("MailHeaderFieldInvalidCharacter");
                }

                index--;
            }
            while (index >= 0);
            // if we got here the message string is not a valid domain literal
            throw new FormatException("MailHeaderFieldInvalidCharacter");
        }
    }
}
