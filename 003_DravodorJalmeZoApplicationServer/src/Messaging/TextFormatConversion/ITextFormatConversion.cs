using System;
using System.IO;
using System.Text;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion
{
    /// <summary>
    /// Creates a converter for one source and destination format pair, named by strings such as the
    /// WellknownTextFormats constants.
    /// </summary>
    public interface ITextFormatConversionService
    {
        ITextFormatConverter CreateTextFormatConverter(string sourceTextFormat, string destinationTextFormat);
    }

    /// <summary>
    /// The format of the resulting encoded document is determined by
    /// <see cref="DestinationTextFormat" /> parameter. This document can then
    /// be used as it is to display rich-formatted document. In this case this
    /// output document must be returned as the property value of the
    /// appropriate attribute (which designates the input document) between
    /// the opening and closing tags without any transformations.
    ///
    /// For algorithms purposes it is assumed that this encoded text is in
    /// the one special format designated by the <code>SourceTextFormat</code>
    /// parameter. Usually rich-formatted texts for different encodings
    /// contain additional special formatting information. So if you want to
    /// convert text with other rich-formatting type (not presented in the algorithm
    /// enumeration) then <code>XhtmlPlainText</code> format should be used for this purpose.
    /// </summary>
    public interface ITextFormatConverter : IDisposable
    {
        System.Text.Encoding SourceEncoding
        {
            get;
            set;
        }

        string SourceTextFormat
        {
            get;
            set;
        }

        System.Text.Encoding DestinationEncoding
        {
            get;
            set;
        }

        string DestinationTextFormat
        {
            get;
            set;
        }

        string[] TextFormatChain
        {
            get;
            set;
        }

        /// <summary>
        /// Reads the whole source stream and writes the converted text to the destination stream.
        /// The converter is IDisposable, so dispose it once conversion is done.
        /// </summary>
        void Convert(Stream sourceStream, Stream destinationStream);        
    }

    public static class WellknownTextFormats
    {
        /// <summary>
        /// Format names are plain strings compared by value; use these constants rather than
        /// literals, since for example Rtf holds "RTF".
        /// </summary>
        public const string Plain = "Plain";
        public const string HTML = "HTML";
        public const string XHTML = "XHTML";        
        public const string Rtf = "RTF";
    }
}
