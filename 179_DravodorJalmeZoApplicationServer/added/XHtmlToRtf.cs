namespace Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion.SpecializedConverters {
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// A specialized converter from XHTML to RTF: the last step of the HTML to RTF chain. The
    /// markup is read with a namespace-aware XML reader; text keeps its bold, italic and underline,
    /// block elements end paragraphs, and head, title, script and style are left out.
    /// </summary>
    internal class XHtmlToRtf : SpecializedConverterBase, IPushStreamSpecializedConverter {

        public void Convert(Stream sourceStream, Stream destinationStream) {
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            XmlReader reader = XmlReader.Create(new StreamReader(sourceStream, this.SourceEncoding), settings);
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0 ");
            // True at the start of a paragraph, where leading white space is dropped.
            bool lineStart = true;

            bool advance = true;
            while (advance ? reader.Read() : !reader.EOF) {
                advance = true;
                switch (reader.NodeType) {
                    case XmlNodeType.Element:
                        switch (reader.LocalName) {
                            case "head": case "title": case "script": case "style":
                                reader.Skip();
                                // Skip leaves the reader on the next node, which the loop must not pass over.
                                advance = false;
                                break;
                            case "br":
                                rtf.Append(@"\line ");
                                lineStart = true;
                                break;
                            case "li":
                                rtf.Append(@"\bullet  ");
                                lineStart = true;
                                break;
                            default:
                                string group = _Group(reader.LocalName);
                                if (group != null && !reader.IsEmptyElement)
                                    rtf.Append(group);
                                break;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        if (_Group(reader.LocalName) != null)
                            rtf.Append('}');
                        else if (_IsBlock(reader.LocalName) && !lineStart) {
                            rtf.Append(@"\par ");
                            lineStart = true;
                        }
                        break;
                    case XmlNodeType.Text:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Whitespace:
                    case XmlNodeType.SignificantWhitespace:
                        lineStart = _AppendText(rtf, reader.Value, lineStart);
                        break;
                }
            }
            rtf.Append('}');

            TextWriter writer = new StreamWriter(destinationStream, this.DestinationEncoding);
            writer.Write(rtf.ToString());
            // The writer is not closed, so the destination stays open for the chain.
            writer.Flush();
        }

        private static string _Group(string name) {
            switch (name) {
                case "b": case "strong": return @"{\b ";
                case "i": case "em": return @"{\i ";
                case "u": return @"{\ul ";
                default: return null;
            }
        }

        private static bool _IsBlock(string name) {
            switch (name) {
                case "p": case "div": case "tr": case "li": case "table": case "ul": case "ol": case "blockquote":
                case "h1": case "h2": case "h3": case "h4": case "h5": case "h6": case "pre":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Appends text with its white space collapsed to single spaces, as HTML shows it, and RTF
        /// special and non-ASCII characters escaped. Returns whether the line is still empty.
        /// </summary>
        private static bool _AppendText(StringBuilder rtf, string text, bool lineStart) {
            bool space = false;
            foreach (char c in text) {
                if (char.IsWhiteSpace(c)) {
                    space = true;
                    continue;
                }
                if (space && !lineStart)
                    rtf.Append(' ');
                space = false;
                lineStart = false;
                if (c == '\\' || c == '{' || c == '}')
                    rtf.Append('\\').Append(c);
                else if (c > 127)
                    rtf.Append(@"\u").Append((short)c).Append('?');
                else
                    rtf.Append(c);
            }
            if (space && !lineStart)
                rtf.Append(' ');
            return lineStart;
        }
    }
}
