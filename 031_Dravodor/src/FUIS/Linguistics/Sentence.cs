namespace Dravodor.FUIS.Linguistics
{
    public static class Sentence
    {
        /// <summary>
        /// Removes the declarative sentence end sign.
        /// </summary>
        /// <param name="sentence">The sentence.</param>
        public static string RemoveDeclarativeSentenceEndSign(string sentence)
        {
            // Removes every trailing period and space, so "Done.. " gives "Done". '!' and '?' are
            // kept.
            return sentence.TrimEnd(new char[] { '.', ' ' });
        }

        /// <summary>
        /// Appends a declarative sentence end sign if the sentence has no end sign.
        /// </summary>
        /// <param name="sentence">The sentence.</param>
        public static string EnsureDeclarativeSentenceEndSign(string sentence)
        {
            // An empty string stays empty. Trailing spaces and colons are replaced by one period,
            // so "Note: " gives "Note.".
            string trimmed = sentence.TrimEnd(new char[] {' ', ':'});
            if (sentence.Length > 0 && trimmed.EndsWith("!") == false && trimmed.EndsWith(".") == false && trimmed.EndsWith("?") == false)
            {
                return trimmed + ".";
            }

            return trimmed;
        }

        /// <summary>
        /// Combines the specified sentence.
        /// </summary>
        /// <param name="a">a.</param>
        /// <param name="b">The b.</param>
        public static string Combine(string a, string b)
        {
            // b is appended unchanged. For example, ("Saved", "Restart now.") gives "Saved.
            // Restart now.", and an empty a gives just b.
            a = EnsureDeclarativeSentenceEndSign(a);

            if (string.IsNullOrEmpty(a) == false)
            {
                a += " ";
            }

            a += b;
            return a;
        }
    }
}
