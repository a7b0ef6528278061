using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dravodor.InternetMail.DKIM
{
    public static class DkimCanonicalizer
    {
        #region Header Canonicalization
        /// <summary>
        /// Takes the headers of an email message and prepares them for signing using the DKIM canonicalization process.
        /// </summary>
        /// <param name="headers">The headers to canonicalize and prepare.</param>
        /// <param name="type">The DKIM canonicalization algorithm to be used.</param>
        /// <param name="includeSignatureHeader">Specifies whether or not the DKIM-Signature header should be included in the prepared header string.</param>
        /// <param name="headersToSign">The headers from the original message that must be canonicalized for the signature to be valid and that should be included in the prepared header string.</param>
        /// <returns>The combination of the canonicalized headers from the original message that must be properly signed for the signature to be valid according to the DKIM specification, and the minimal DKIM-signature header, if specified.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="headers"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="type"/> is an invalid <see cref="DkimCanonicalizationAlgorithm"/> value.
        /// <para>- OR -</para>
        /// <para>One or more elements of <paramref name="headersToSign"/> do not exist in <paramref name="headers"/>.</para>
        /// </exception>
        public static string CanonicalizeHeaders(Dictionary<string, EmailHeader> headers, DkimCanonicalizationAlgorithm type, Boolean includeSignatureHeader, params string[] headersToSign)
        {
            if (headers == null)
            {
                throw new ArgumentNullException("headers");
            }

            // With no names given, only From is signed. When requested, DKIM-Signature always
            // comes last.
            if (includeSignatureHeader)
            {
                if (headersToSign == null || headersToSign.Length == 0)
                {
                    headersToSign = new[] { "From", "DKIM-Signature" };
                }
                else
                {
                    // A new array is built, so the caller's array is left unchanged.
                    string[] tmp = new string[headersToSign.Length + 1];
                    Array.Copy(headersToSign, 0, tmp, 0, headersToSign.Length);
                    tmp[headersToSign.Length] = "DKIM-Signature";
                    headersToSign = tmp;
                }
            }
            else
            {
                if (headersToSign == null || headersToSign.Length == 0)
                {
                    headersToSign = new[] { "From" };
                }
            }
            // Throws before any output if a named header is missing. Null names are ignored here
            // and skipped below.
            ValidateHeaders(headers, headersToSign);

            StringBuilder preparedHeaders = new StringBuilder();

            switch (type)
            {
                case DkimCanonicalizationAlgorithm.Simple:
                    // Output order follows headersToSign, and a name listed twice is emitted
                    // twice.
                    foreach (string headerName in headersToSign)
                    {
                        if (headerName == null)
                        {
                            continue;
                        }

                        // Headers are joined by CRLF, with none after the last one.
                        if (preparedHeaders.Length > 0)
                        {
                            preparedHeaders.Append("\r\n");
                        }

                        // Whether this lookup ignores case depends on the dictionary's comparer;
                        // Email.Parse builds a case-insensitive one.
                        var currentHeader = headers[headerName.Trim()];

                        // Simple keeps the name and value exactly as parsed, including the space
                        // after the colon and any folding CRLFs.
                        preparedHeaders.Append(currentHeader.Key);
                        preparedHeaders.Append(':');
                        preparedHeaders.Append(currentHeader.Value);
                    }
                    break;
                case DkimCanonicalizationAlgorithm.Relaxed:
                    foreach (var headerName in headersToSign)
                    {
                        if (headerName == null)
                        {
                            continue;
                        }

                        if (preparedHeaders.Length > 0)
                        {
                            preparedHeaders.Append("\r\n");
                        }

                        var currentHeader = headers[headerName.Trim()];

                        // Relaxed lowercases the name and trims the value. Folded values lose
                        // their CRLFs before whitespace is reduced, so "Subject: Hi" starts
                        // "subject:" with no space.
                        preparedHeaders.Append(currentHeader.Key.Trim().ToLowerInvariant());
                        preparedHeaders.Append(':');
                        preparedHeaders.Append(
                            currentHeader.FoldedValue
                                ? (WhiteSpace.ReduceWitespace(currentHeader.Value.Trim().Replace("\r\n", String.Empty)))
                                : (WhiteSpace.ReduceWitespace(currentHeader.Value.Trim())));
                    }
                    break;
                default:
                    throw new ArgumentException("Invalid canonicalization type.");
            }

            return preparedHeaders.ToString();
        }

        private static void ValidateHeaders(Dictionary<string, EmailHeader> headers, IEnumerable<string> headersToSign)
        {
            List<string> misses = headersToSign
                .Where(x => x != null)
                .Select(x => x.Trim())
                .Where(x => !headers.ContainsKey(x))
                .ToList();

            if (misses.Count > 0)
            {
                throw new ArgumentException("The following headers to be signed do not exist: "
                                            + String.Join(", ", misses.ToArray()));
            }
        }
        #endregion

        #region Body Canonicalization
        /// <summary>
        /// Prepares a message body for computing a message hash, using the DKIM canonicalization process and the algorithm specified by <paramref name="type"/>.
        /// </summary>
        /// <param name="body">The message body to canonicalize and prepare.</param>
        /// <param name="type">The DKIM canonicalization algorithm to be used.</param>
        /// <returns>The message body prepared for computing a message hash according to the DKIM specification.</returns>
        /// <exception cref="ArgumentException"><paramref name="type"/> is an invalid <see cref="DkimCanonicalizationAlgorithm"/> value.</exception>
        public static string CanonicalizeBody(string body, DkimCanonicalizationAlgorithm type)
        {
            // A null body is treated as empty.
            if (body == null)
            {
                body = String.Empty;
            }

            // The capacity leaves room for one added line break.
            var preparedBody = new StringBuilder(body.Length + "\r\n".Length);

            switch (type)
            {
                case DkimCanonicalizationAlgorithm.Simple:
                    using (var reader = new StringReader(body))
                    {
                        String line;
                        // Empty lines are only counted, then written once a non-empty line
                        // follows, so trailing empty lines are dropped. For example,
                        // "a\r\n\r\n\r\n" becomes "a" plus one break.
                        int empty = 0;
                        // ReadLine splits on CR, LF or CRLF. Each line is written with
                        // a CRLF.
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line == String.Empty) { empty++; continue; }
                            for (; empty > 0; empty--) { preparedBody.Append("\r\n"); }
                            preparedBody.Append(line).Append("\r\n");
                        }
                    }
                    // Simple turns an empty body into a single line break, while Relaxed leaves it
                    // empty.
                    if (preparedBody.Length == 0)
                    {
                        preparedBody.Append("\r\n");
                    }
                    break;
                case DkimCanonicalizationAlgorithm.Relaxed:
                    using (StringReader reader = new StringReader(body))
                    {
                        String line;
                        int empty = 0;
                        while ((line = reader.ReadLine()) != null)
                        {
                            line = line.TrimEnd(new char[0]);
                            // ignore empty lines at the end until we see something again
                            if (line == String.Empty) { empty++; continue; }
                            for (; empty > 0; empty--) { preparedBody.Append("\r\n"); }
                            // Passing an empty char array makes TrimEnd remove trailing white
                            // space.
                            preparedBody.Append(WhiteSpace.ReduceWitespace(line.TrimEnd(new char[0]))).Append("\r\n");
                        }
                    }
                    break;
                default:
                    throw new ArgumentException("Invalid canonicalization type.");
            }

            return preparedBody.ToString();
        }
        #endregion
    }
}
