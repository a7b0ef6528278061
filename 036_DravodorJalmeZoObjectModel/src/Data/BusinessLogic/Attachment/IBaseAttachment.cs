/*
 * Describes a file attached to an object, with its path, long and short names, extension, new,
 * dirty and read-only state, and a Save call. Content is read through a stream, either the default
 * one or one opened in a given binary access mode, and can be replaced by writing a whole stream
 * back.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment {
    using System;
	using System.IO;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using System.Windows.Forms;
	using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

    /// <summary>
    /// Disposable, so whoever holds an attachment releases it with Dispose when done.
    /// </summary>
    public interface IBaseAttachment : IDisposable {
        string FilePath { set; get; }
        string LongFileName { set; get; }
        string ShortFileName { set; get; }
        string FileExtension { get; }

        IObjectHolder ObjectHolder { get; }

        bool IsNew { get; }

        bool ReadOnly { set; get; }

        bool Dirty { get; }

        void Save();

        Stream GetStream();

        void SetFileName(string filePath);

		Stream GetStream(BinaryStreamAccessMode binaryStreamAccessMode);

		void WriteStreamToAttachment(Stream stream);

		AttachMethod AttachMethod { get; }

        bool IsAttachmentCategory { get; }

        DateTime LastModificationTime { get; }
	}
}
