using System;
using System.Collections.ObjectModel;
using System.Threading;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// A multipart entity: its parts are written between boundary lines.
    /// </summary>
    [Serializable]
    public class MimeMultiPart : MimeBasePart, IMimeMultiPart
    {
        private static int _BoundaryCount;
        private readonly Collection<MimeBasePart> _Parts = new Collection<MimeBasePart>();

        internal MimeMultiPart(MimeMultiPartType type)
        {
            ContentType = new ContentType("multipart/" + type.ToString().ToLowerInvariant())
            {
                Boundary = "--boundary_" + Interlocked.Increment(ref _BoundaryCount) + "_" + Guid.NewGuid().ToString("N")
            };
        }

        internal MimeMultiPart(HeaderCollection headers)
            : base(headers)
        {
        }

        public Collection<MimeBasePart> Parts
        {
            get { return _Parts; }
        }

        System.Collections.Generic.IEnumerable<IMimeBasePart> IMimeMultiPart.MimeParts
        {
            get { return _Parts; }
        }

        internal override void Send(BaseWriter writer)
        {
            PrepareHeaders();
            writer.WriteHeaders(Headers);
            writer.WriteLine();
            string boundary = ContentType.Boundary;
            foreach (MimeBasePart part in _Parts)
            {
                writer.WriteLine("--" + boundary);
                part.Send(writer);
                writer.WriteLine();
            }
            writer.WriteLine("--" + boundary + "--");
        }

        /// <summary>
        /// Skips the preamble, then reads part after part until the closing boundary or the end of
        /// the data. After a nested multipart, the text up to this part's next boundary is skipped.
        /// </summary>
        internal override void Receive(BaseReader reader)
        {
            string boundary = ContentType.Boundary;
            _SkipToBoundary(reader, boundary);
            while (!reader.IsCurrentLineEndOfContentBoundary && reader.CurrentContentBoundary != null)
            {
                var headers = new HeaderCollection();
                reader.ReadHeaders(headers, false);
                if (reader.IsCurrentLineEndOfContentBoundary)
                {
                    break;
                }
                MimeBasePart part = Read(reader, headers);
                _Parts.Add(part);
                if (part is MimeMultiPart)
                {
                    _SkipToBoundary(reader, boundary);
                }
            }
        }

        private static void _SkipToBoundary(BaseReader reader, string boundary)
        {
            reader.ContentBoundary = boundary;
            reader.ReadContent((sender, line) => { });
        }
    }
}
