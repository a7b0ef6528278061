using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment;
using DS;
using System.Diagnostics;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Provides information about attachment from user's view point.
    /// </summary>
    public interface IAttachment : IBaseAttachment, IDisposable
    {
        /// <summary>
        /// Creates a file in temporary directory with file name
        /// and extension got from IAttachment.Name property.
        /// </summary>
        /// <returns>Full path to the created file.</returns>
        string CreateFileInTempDirectory();
        /// <summary>
        /// Gets the opened process.
        /// </summary>
        /// <value>The opened process.</value>
        Process OpenedProcess { get; }
        /// <summary>
        /// Gets the opened file path.
        /// </summary>
        /// <value>The opened file path.</value>
        string OpenedFilePath { get; }
        /// <summary>
        /// Gets a value indicating whether this <see cref="ObjectModel.Data.BusinessLogic.Attachment.IAttachment"/> is opened.
        /// </summary>
        /// <value><c>true</c> if opened; otherwise, <c>false</c>.</value>
        bool Opened { get; }
        /// <summary>
        /// Gets a small 16x16 image asociated with this attachment.
        /// </summary>
        Image SmallImage { get; }
        /// <summary>
        /// Gets a large 32x32 image asociated with this attachment.
        /// </summary>
        Image LargeImage { get; }
        /// <summary>
        /// Opens the file with default application assigned to 
        /// the extension of the attachment by the operating system.
        /// </summary>
        void Open();
        /// <summary>
        /// This method copies content from its file stream 
        /// into JalmeZo object holder, which host it.
        /// </summary>
        void SyncStreamToObjectHolder();
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="FullSharp.BusinessLogic.Attachment.Attachment"/> is locked.
        /// </summary>
        /// <value><c>true</c> if locked; otherwise, <c>false</c>.</value>
        bool Locked { get; set; }
    }
}
