/*
 * Parses a raw message string into a header dictionary and a body by reading it line by line until
 * the first empty line. Each header line is split at its first colon, and lines that start with
 * whitespace are appended to the previous header as folded continuations. Raw keeps the input
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Dravodor.InternetMail.DKIM
{
    public class Email
    {
        public const string NewLine = "\r\n";

        public Dictionary<string, EmailHeader> Headers { get; private set; }

        public string Body { get; private set; }

        public string Raw { get; private set; }

        private Email()
        {
        }

        public static Email Parse(string data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Keys are stored lowercased below, and this comparer lets callers still look up names
            // such as "From" or "DKIM-Signature".
            Dictionary<string, EmailHeader> headers =
                new Dictionary<string, EmailHeader>(StringComparer.InvariantCultureIgnoreCase);

            using (StringReader reader = new StringReader(data))
            {
                string line;
                string lastHeaderName = null;

                // ReadLine strips CR, LF or CRLF endings, so stored header values carry no line
                // terminator.
                while ((line = reader.ReadLine()) != null)
                {
                    if (line == String.Empty)
                    {
                        // Everything after the first empty line becomes the body unchanged, e.g.
                        // "A: 1\r\n\r\nHi" gives the body "Hi".
                        return new Email { Headers = headers, Body = reader.ReadToEnd(), Raw = data };
                    }
                    else if (lastHeaderName != null && line.Length > 0 && WhiteSpace.IsWhiteSpace(line[0]))
                    {
                        EmailHeader header = headers[lastHeaderName];
                        header.FoldedValue = true;
                        // The continuation keeps its leading whitespace and is rejoined with CRLF,
                        // which relaxed canonicalization removes because FoldedValue is set.
                        header.Value = header.Value + Email.NewLine + line;
                        continue;
                    }

                    // Only the first colon splits, so "Subject: a:b" keeps the value " a:b" with
                    // its leading space.
                    int seperatorIndex = line.IndexOf(':');

                    if (seperatorIndex == -1)
                    {
                        throw new FormatException("Expected seperator not found in line." + line);
                    }

                    string name = line.Substring(0, seperatorIndex);
                    string value = line.Substring(seperatorIndex + 1);
                    lastHeaderName = name.Trim().ToLower();
                    // A repeated header name keeps the last instance, which DKIM signs first.
                    headers[lastHeaderName] = new EmailHeader { Key = name, Value = value };
                }
            }

            // Input without an empty line is treated as all headers with an empty body.
            return new Email { Headers = headers, Body = String.Empty, Raw = data };
        }
    }
}
