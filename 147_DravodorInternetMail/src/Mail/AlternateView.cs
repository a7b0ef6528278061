using System.IO;
using System.Text;
using Dravodor.InternetMail.Mime;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// One representation of the message body (plain text, HTML, ...) with its linked resources.
    /// </summary>
    [System.Serializable]
    public class AlternateView : AttachmentBase
    {
        private LinkedResourceCollection _LinkedResources;

        internal AlternateView()
        {
        }

        internal AlternateView(MimePart mimePart)
            : base(mimePart)
        {
        }

        public AlternateView(string fileName)
            : base(fileName)
        {
        }

        public AlternateView(Stream contentStream, IContentType contentType)
            : base(contentStream, contentType)
        {
        }

        public LinkedResourceCollection LinkedResources
        {
            get { return _LinkedResources ?? (_LinkedResources = new LinkedResourceCollection()); }
        }

        /// <summary>
        /// A view holding the text in the given encoding and media type (text/plain when none); a
        /// given transfer encoding replaces the chosen one.
        /// </summary>
        public static AlternateView CreateAlternateViewFromString(string content, Encoding contentEncoding, string mediaType, TransferEncoding? transferEncoding)
        {
            var view = new AlternateView();
            view.SetContentFromString(content, contentEncoding, mediaType);
            if (transferEncoding.HasValue)
            {
                view.TransferEncoding = transferEncoding.Value;
            }
            return view;
        }

        public static AlternateView CreateAlternateViewFromString(string content, IContentType contentType, TransferEncoding? transferEncoding)
        {
            var view = new AlternateView();
            view.SetContentFromString(content, contentType);
            if (transferEncoding.HasValue)
            {
                view.TransferEncoding = transferEncoding.Value;
            }
            return view;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _LinkedResources != null)
            {
                _LinkedResources.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
