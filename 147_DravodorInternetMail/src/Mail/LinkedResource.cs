namespace Dravodor.InternetMail.Mail
{
    using System;
    using System.IO;
    using System.Text;

    using Dravodor.InternetMail.Mime;

    /// <summary>
    /// Represents a resource that is embedded in a message, based on <see cref="AttachmentBase"/>.
    /// </summary>
    [Serializable]
    public class LinkedResource : AttachmentBase
    {
        /// <summary>
        /// Used only by the factory methods, which set the content right after construction.
        /// </summary>
        internal LinkedResource()
        { }

        internal LinkedResource(MimePart mimePart)
            : base(mimePart)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkedResource"/> class with the specified content stream.
        /// </summary>
        /// <param name="contentStream">A readable <see cref="Stream"/> containing the content for this attachment.</param>
        public LinkedResource(Stream contentStream)
            : base(contentStream)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkedResource"/> class with the specific file name.
        /// </summary>
        /// <param name="fileName">A <see cref="String"/> value containing the physical file path to the content file for this attachment.</param>
        public LinkedResource(string fileName)
            : base(fileName)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkedResource"/> class with the specified content stream and content type.
        /// </summary>
        /// <param name="contentStream">A readable <see cref="Stream"/> containing the content for this attachment.</param>
        /// <param name="contentType">A <see cref="ContentType"/> object describing the type of content in <paramref name="contentStream"/>.</param>
        public LinkedResource(Stream contentStream, IContentType contentType)
            : base(contentStream, contentType)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkedResource"/> class with the specified content stream and media type.
        /// </summary>
        /// <param name="contentStream">A readable <see cref="Stream"/> containing the content for this attachment.</param>
        /// <param name="mediaType">A <see cref="String"/> for the Multipurpose Internet Mail Extensions (MIME)
        /// media type and subtype/type template for the specified file.</param>
        public LinkedResource(Stream contentStream, string mediaType)
            : base(contentStream, mediaType)
        { }

        /// <summary>
        ///  Initializes a new instance of the <see cref="LinkedResource"/> class with the specified file name and content type.
        /// </summary>
        /// <param name="fileName">A <see cref="String"/> containing the physical file path to the content file for this attachment.</param>
        /// <param name="contentType">A <see cref="ContentType"/> object describing the type of content in <paramref name="fileName"/></param>
        public LinkedResource(string fileName, IContentType contentType)
            : base(fileName, contentType)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkedResource"/> class with the specified file name and media type.
        /// </summary>
        /// <param name="fileName">A <see cref="String"/> containing the physical file path to the content file for this attachment.</param>
        /// <param name="mediaType">A <see cref="String"/> for the Multipurpose Internet Mail Extensions (MIME) media type and subtype/type
        /// template for the file described by <paramref name="fileName"/>.</param>
        public LinkedResource(string fileName, string mediaType)
            : base(fileName, mediaType)
        { }

        /// <summary>
        /// Creates a <see cref="LinkedResource"/> object with the specified content.
        /// </summary>
        /// <param name="content">A <see cref="String"/> containing the content for the new <see cref="LinkedResource"/>.</param>
        /// <returns>An <see cref="LinkedResource"/> object that contains the specified content.</returns>
        public static LinkedResource CreateLinkedResourceFromString(string content)
        {
            LinkedResource linkedResource = new LinkedResource();
            // No encoding and an empty media type are passed, leaving the choice of defaults to
            // SetContentFromString in the base class.
            linkedResource.SetContentFromString(content, null, string.Empty);
            return linkedResource;
        }

        /// <summary>
        /// Creates a <see cref="LinkedResource"/> object with the specified content and content type.
        /// </summary>
        /// <param name="content">A <see cref="String"/> containing the content for the new <see cref="LinkedResource"/>.</param>
        /// <param name="contentType">A <see cref="ContentType"/> object that describes the data in <paramref name="content"/>.</param>
        /// <returns>An <see cref="LinkedResource"/> object that contains the specified content.</returns>
        public static LinkedResource CreateLinkedResourceFromString(string content, ContentType contentType)
        {
            LinkedResource linkedResource = new LinkedResource();
            linkedResource.SetContentFromString(content, contentType);
            return linkedResource;
        }

        /// <summary>
        /// Creates a <see cref="LinkedResource"/> object with the specified content, character encoding,
        /// and MIME type.
        /// </summary>
        /// <param name="content">A <see cref="String"/> containing the content for the new <see cref="LinkedResource"/>.</param>
        /// <param name="contentEncoding">An <see cref="Encoding"/> that specifies the character encoding of
        /// <paramref name="content"/>.</param>
        /// <param name="mediaType">A <see cref="String"/> for the MIME type and subtype/type template of the attachment
        /// described by <paramref name="content"/>.</param>
        /// <returns>An <see cref="LinkedResource"/> that contains the specified text information.</returns>
        public static LinkedResource CreateLinkedResourceFromString(string content, Encoding contentEncoding, string mediaType)
        {
            LinkedResource linkedResource = new LinkedResource();
            linkedResource.SetContentFromString(content, contentEncoding, mediaType);
            return linkedResource;
        }

        /// <summary>
        /// Gets or sets a <see cref="Uri"/> that represents the location of the content in the attachment.
        /// </summary>
        public Uri ContentLink
        {
            get
            {
                // Another name for ContentLocation; setting either changes both, since they share
                // the same storage.
                return ContentLocation;
            }
            set
            {
                ContentLocation = value;
            }
        }
   }
}
