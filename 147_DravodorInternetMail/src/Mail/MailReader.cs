/*
 * Parses an internet mail message from a stream line by line: header blocks, multipart boundary
 * lines and the content lines between them. Every read goes through _InternalReadLine, which
 * raises OnLineReaded for each line. The shared fields _ContentBoundary and the two "current line"
 * flags carry boundary state between ReadHeaders, ReadToBoundary and ReadContent. Boundary
 * matching is fuzzy. It ignores '-', '=' and line breaks, and it needs at least five matching
 * characters. Exceptions from header decoding and content callbacks are collected in ErrorsList
 * instead of being thrown.
 */
namespace Dravodor.InternetMail.Mail
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    using Dravodor.InternetMail.IO;
    using Dravodor.InternetMail.Mime;
    using Dravodor.TemplateLibrary.IO;

    public class MailReader : BaseReader
    {
        #region Class fields

        private Stream _OriginalStream;
        /// <summary>
        /// Used as a set of every boundary name assigned through ContentBoundary. The values are
        /// always null. _IsLineContentBoundaryEOF looks names up here to recognise a closing
        /// boundary.
        /// </summary>
        private Dictionary<string, object> _Boundaries = new Dictionary<string, object>();
        /// <summary>
        /// Only the stream constructor assigns this reader. The parameterless constructor leaves it
        /// unset, and every read method depends on it.
        /// </summary>
        private readonly StreamLineReader _Reader;
        private const string CRLF = "\n\r";
        private const string LFCR = "\r\n";

        /// <summary>
        /// The boundary currently expected. After a boundary line is read, this holds that raw
        /// line, including dashes and line break. It is null when no boundary is active or after a
        /// closing boundary.
        /// </summary>
        private byte[] _ContentBoundary;
        private string _ContentBoundaryString;
        private bool _IsCurrentLineContentBoundary;
        private bool _IsCurrentLineEndOfContentBoundary;
        /// <summary>
        /// Collects exceptions from header decoding and from content callbacks, so reading can go
        /// on past bad data.
        /// </summary>
        private List<Exception> _ErrorsList = new List<Exception>();

        #endregion Class fields

        #region Constructors
        public MailReader()
        {
        }

        public MailReader(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            _OriginalStream = stream;
            _Reader = new StreamLineReader(this.OriginalStream);
        }
        #endregion Constructors

        #region Properties
        public override Stream OriginalStream
        {
            get { return _OriginalStream; }
        }
        #endregion Properties

        #region Methods
        public override Stream CreateContentStream()
        {
            // Content streams come from the temporary storage service, not from the original
            // stream.
            return MemoryOrFileTemporaryStorageService.CreateStream();
        }

        /// <summary>
        /// Single entry point for line reads, so that OnLineReaded sees every consumed line,
        /// lookahead lines included. Peek calls do not raise the event.
        /// </summary>
        protected byte[] _InternalReadLine()
        {
            byte[] result = _Reader.ReadLine();
            _OnLineReaded(result);
            return result;
        }

        /// <summary>
        /// Implementation of BaseReader to read header of internet stream data object.
        /// </summary>
        /// <param name="headers">Collection of Header object to receive headers reads</param>
        /// <param name="decodeHeaders">Decoding of value</param>
        public override void ReadHeaders(HeaderCollection headers, bool decodeHeaders)
        {
            // Collects one header value across its continuation lines. It is cleared after each
            // header.
            StringBuilder currentHeaderValue = new StringBuilder();
            byte[] rawLine = _InternalReadLine();
            string currentLine = rawLine == null ? null : Encoding.Default.GetString(rawLine);
            // Stops at end of stream, at an empty or line-break-only line (the blank line ending
            // the header block), or at a boundary line below.
            while (!string.IsNullOrEmpty(currentLine) && currentLine != CRLF && currentLine != LFCR && currentLine != "\n")
            {
                _IsCurrentLineContentBoundary = _IsLineContentBoundary(rawLine);
                _IsCurrentLineEndOfContentBoundary = false;
                // A boundary line here means the part has no blank line after its headers. The
                // flags are left set so the caller can tell why reading stopped.
                if (IsCurrentLineContentBoundary)
                {
                    _IsCurrentLineEndOfContentBoundary = _IsLineContentBoundaryEOF(rawLine);
                    break;
                }

                int pos = currentLine.IndexOf(':');
                // Lines with no colon, or with a colon in the first position, are skipped without
                // adding a header.
                if (pos > 0)
                {
                    string headerName = currentLine.Substring(0, pos);
                    currentHeaderValue.Append(currentLine.Substring(pos + 1, currentLine.Length - pos - 1).Trim());
                    // Reads all header continuation lines. These lines starts with blank or tab character.
                    int nextChar = _Reader.Peek();
                    // Folded headers: a following line starting with tab or space belongs to this
                    // header. Its line break is trimmed but its leading whitespace is kept.
                    while (nextChar == '\x0009' || nextChar == ' ')
                    {
                        rawLine = _InternalReadLine();
                        if (rawLine == null)
                            break;

                        currentLine = Encoding.Default.GetString(rawLine);
                        if (string.IsNullOrEmpty(currentLine))
                            break;
                        currentHeaderValue.Append(currentLine.Trim('\r', '\n'));
                        nextChar = _Reader.Peek();
                    }
                    // Adds header to header collections.
                    try
                    {
                        if (decodeHeaders)
                        {
                            String decodedValue = MimeBasePart.DecodeHeaderValue(currentHeaderValue.ToString());
                            headers.Add(headerName, decodedValue);
                        }
                        else
                            headers.Add(headerName, currentHeaderValue.ToString());
                    }
                    catch (Exception exception)
                    {
                        // A failing decode or Add drops only this header and records the error.
                        _ErrorsList.Add(exception);
                        System.Diagnostics.Trace.WriteLine(exception.ToString());
                    }
                }
                currentHeaderValue.Length = 0;

                // Next line..
                rawLine = _InternalReadLine();
                if (rawLine == null)
                    break;
                currentLine = Encoding.Default.GetString(rawLine);
            }
        }


        /// <summary>
        /// Settings of content boundary.
        /// </summary>
        public override string ContentBoundary
        {
            // Assigning null clears the active boundary but leaves the registered names in
            // _Boundaries.
            set
            {
                _ContentBoundary = null;
                if (value != null)
                {
                    _ContentBoundaryString = value.Trim();
                    _Boundaries[_ContentBoundaryString] = null;
                    // Example: " abc12 " is stored as "abc12", registered in _Boundaries and kept
                    // as bytes for line comparisons.
                    _ContentBoundary = Encoding.Default.GetBytes(_ContentBoundaryString);
                }
            }
        }

        public override byte[] CurrentContentBoundary
        {
            get { return _ContentBoundary; }
        }

        public override bool CompareContentBoundary(string otherContentBoundary)
        {
            return _CompareBoundary(_ContentBoundary, Encoding.Default.GetBytes(otherContentBoundary.Trim()));
        }

        public override bool IsCurrentLineContentBoundary
        {
            get { return _IsCurrentLineContentBoundary; }
        }

        public override bool IsCurrentLineEndOfContentBoundary
        {
            get { return _IsCurrentLineEndOfContentBoundary; }
        }

        public override void ReadToBoundary(string boundary)
        {
            if (string.IsNullOrEmpty(boundary)) throw new ArgumentException("boundary");

            // Boundaries are compared ignoring '-', '=' and line break characters.
            byte[] boundaryBytes = Encoding.Default.GetBytes(boundary);
            // First checks the boundary text itself against the current boundary. If they match,
            // the reader is already on that boundary and no lines are read.
            _IsCurrentLineContentBoundary = _IsLineContentBoundary(boundaryBytes);
            _IsCurrentLineEndOfContentBoundary = false;
            if (_IsCurrentLineContentBoundary)
            {
                // The EOF check runs on the stored boundary line, which may end in "--".
                _IsCurrentLineEndOfContentBoundary = _IsLineContentBoundaryEOF(_ContentBoundary);
                if (_IsCurrentLineEndOfContentBoundary)
                    _ContentBoundary = null;
                return;
            }
            byte[] rawLine = _InternalReadLine();
            // Skips lines until one fuzzily matches the boundary text.
            while (rawLine != null && !_CompareBoundary(rawLine, boundaryBytes))
                rawLine = _InternalReadLine();
            _IsCurrentLineContentBoundary = true;
            // The matching line itself becomes the current boundary. If the stream ended first,
            // rawLine is null, the EOF check returns true and the boundary is cleared.
            _ContentBoundary = rawLine;
            _IsCurrentLineEndOfContentBoundary = _IsLineContentBoundaryEOF(rawLine);
            if (_IsCurrentLineEndOfContentBoundary)
                _ContentBoundary = null;
        }

        public override void ReadContent(Action<BaseReader, byte[]> contentLineReaded)
        {
            // Tracks whether the loop stopped on a boundary. If it did not, the boundary is
            // cleared after the loop.
            bool readedBoundary = false;
            {
                byte[] rawLine = _InternalReadLine();
                while (rawLine != null)
                {
                    _IsCurrentLineContentBoundary = _IsLineContentBoundary(rawLine);
                    _IsCurrentLineEndOfContentBoundary = false;
                    if (IsCurrentLineContentBoundary)
                    {
                        _IsCurrentLineEndOfContentBoundary = _IsLineContentBoundaryEOF(rawLine);
                        _ContentBoundary = rawLine;
                        readedBoundary = true;
                        break;
                    }
                    // remove first double points. At beginning of mail POP3 peeks doubtful points to indicate the end of content.
                    if (rawLine.Length >= 2)
                    {
                        // Removes dot-stuffing: a line starting with ".." is passed on with its
                        // first dot removed.
                        if (rawLine[0] == '.' && rawLine[1] == '.')
                        {
                            for (int i = 1; i < rawLine.Length; i++)
                                rawLine[i - 1] = rawLine[i];
                            Array.Resize(ref rawLine, rawLine.Length - 1);
                        }
                        else if (rawLine.Length >= 3 && rawLine[0] == '.' && rawLine[1] == '\r' && rawLine[2] == '\n')
                            break;
                    }
                    // read next line to be able to make decision about end of reading..
                    byte[] nextline = _InternalReadLine();
                    _IsCurrentLineContentBoundary = _IsLineContentBoundary(nextline);
                    _IsCurrentLineEndOfContentBoundary = false;
                    if (nextline == null || IsCurrentLineContentBoundary)
                    {
                        _IsCurrentLineEndOfContentBoundary = _IsLineContentBoundaryEOF(nextline);
                        if (rawLine.Length >= 2 && rawLine[rawLine.Length - 1] == '\n' && rawLine[rawLine.Length - 2] == '\r')
                            Array.Resize(ref rawLine, rawLine.Length - 2);
                        else if (rawLine[rawLine.Length - 1] == '\n')
                            Array.Resize(ref rawLine, rawLine.Length - 1);
                    }
                    // Lines that are empty after trimming are not delivered.
                    if (rawLine.Length > 0)
                    {
                        try
                        {
                            contentLineReaded(this, rawLine);
                        }
                        catch (Exception exception)
                        {
                            _ErrorsList.Add(exception);
                            // When the callback fails while the lookahead line is a boundary, that
                            // line becomes the current boundary, so the caller can still go on to
                            // the next part.
                            if (IsCurrentLineContentBoundary)
                            {
                                _ContentBoundary = nextline;
                                readedBoundary = true;
                            }
                            break;
                        }
                    }

                    rawLine = nextline;
                }
            }
            if (!readedBoundary)
                _ContentBoundary = null;
            // To complete anything that hangs on content..
            contentLineReaded(this, null);
        }

        public IEnumerable<Exception> ErrorsList
        {
            get
            {
                // Recreates the list if it is null, so callers never get null.
                if (_ErrorsList == null)
                    _ErrorsList = new List<Exception>();
                return _ErrorsList;
            }
        }

        protected bool _IsLineContentBoundaryEOF(byte[] contentBoundary)
        {
            // A null line, meaning end of stream, counts as a closing boundary.
            if (contentBoundary == null)
                return true;

            if (_ContentBoundary == null)
                return false;

            string s = Encoding.Default.GetString(contentBoundary).Trim();
            // Example: "--abc12--" trims to "--abc12--". Removing both "--" pairs gives "abc12",
            // which matches if "abc12" was registered through ContentBoundary.
            if (s.EndsWith("--"))
            {
                string item = s.Substring(0, s.Length - 2);
                if (item.StartsWith("--"))
                    item = item.Substring(2, item.Length - 2);

                object value;
                if (_Boundaries.TryGetValue(item, out value))
                    return true;
            }
            return false;
        }

        private bool _IsLineContentBoundary(byte[] line)
        {
            if (_ContentBoundary == null)
                return false;

            return _CompareBoundary(_ContentBoundary, line);
        }

        /// <summary>
        /// Fuzzy comparison that skips leading dashes, then walks both arrays while skipping '-',
        /// '\r', '\n' and '='. Only one side advances on a skip step. Example: "--abc12--\r\n"
        /// against "abc12" gives five equal bytes and then stops when the shorter array ends.
        /// Characters left over on the longer side are not checked, so the result is true.
        /// </summary>
        protected bool _CompareBoundary(byte[] line1, byte[] line2)
        {
            if (line1 == null && line2 == null)
                return true;
            if (line1 == null || line2 == null)
                return false;

            int equals = 0;
            int i1, i2, l1, l2;
            i1 = 0;
            i2 = 0;
            l1 = line1.Length;
            l2 = line2.Length;

            bool foundAny = false;
            try
            {
                while (line1[i1] == '-' && i1 < l1) i1++;
                while (line2[i2] == '-' && i2 < l2) i2++;

                while (i1 < l1 && i2 < l2)
                {
                    bool skipOnly = false;
                    // A separator on either side makes this step a skip step, and no bytes are
                    // compared in that step.
                    if (line1[i1] == '-' || line1[i1] == '\r' || line1[i1] == '\n' || line1[i1] == '=') { i1++; skipOnly = true; }
                    if (line2[i2] == '-' || line2[i2] == '\r' || line2[i2] == '\n' || line2[i2] == '=') { i2++; skipOnly = true; }
                    if (!skipOnly)
                    {
                        if (line1[i1] != line2[i2])
                            return false;

                        foundAny = true;
                        i1++;
                        i2++;
                        equals++;
                    }
                }
            }
            catch
            {
                // Any index error while scanning makes the comparison false.
                foundAny = false;
            }
            // At least 5 characters equals.
            if (equals < 5)
                return false;
            return foundAny;
        }
        #endregion Methods

        #region Events
        /// <summary>
        /// Event informs readed lines.
        /// </summary>
        public override event BaseReaderEventHandler OnLineReaded;

        private void _OnLineReaded(byte[] result)
        {
            // Raised with the raw line, which is null at end of stream.
            if (OnLineReaded != null)
                OnLineReaded(this, new BaseReaderEventArgs(result));
        }
        #endregion Events
    }
}
