using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.FdFormFieldsProxy;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Represents a collection of attachments.
    /// </summary>
    public interface IAttachmentsCollection : ICollection<IAttachment>
    {
        /// <summary>
        /// Adds the specified file as the attachment into the collection.
        /// </summary>
        /// <param name="fileName">A full path to the file that should be added to the attachments list.</param>
        IAttachment Add(string fileName);
        /// <summary>
        /// Adds the specified file as the attachment into the collection.
        /// </summary>
        /// <param name="fileName">A full path to the file that should be added to the attachments list.</param>
        /// <param name="stream">Stream.</param>
        IAttachment Add(string fileName, System.IO.Stream stream);
        /// <summary>
        /// Adds a file of the specified name as the attachment into the collection.
        /// </summary>
        /// <param name="fileName">A full path to the file that should be added to the attachments list.</param>
        /// <param name="loadBodyFromFile">If true, load the entire file content to memory from file <c>fileName</c> and
        /// stores it in the <c>IObjectHolder</c>.</param>
        IAttachment Add(string fileName, bool loadBodyFromFile);
        /// <summary>
        /// Adds the specified file as the attachment into the collection.
        /// </summary>
        /// <param name="dataObject">IDataObject. This can be e.g. Clipboard.GetDataObject() or a IDataObject created for example
        /// during a drag/drop operation. It must support Outlook Mail drops or Outlook file Drops.
        /// </param>
        IAttachment[] Add(IDataObject dataObject);
        /// <summary>
        /// Gets the  specified attachment by its OID.
        /// </summary>
        /// <value>A reference to the attachment with a specified OID. This should be specified with
        /// the BOinstance OID - this ensures 
        /// predictable and safe results.</value>
        IAttachment this[OID oid] { get; }
        /// <summary>
        /// Gets the attachment with the specified index.
        /// </summary>
        /// <value></value>
        IAttachment this[int index] { get; }
        /// <summary>
        /// Converts the attachment OID to a <see cref="IAttachment"/> and places it in attachment parameter.
        /// </summary>
        /// <param name="oid">OID of the attachment.</param>
        /// <param name="attachment">The attachment instance with Oid = oid.</param>
        /// <returns>
        /// True if the key is found; false otherwise.
        /// </returns>
        bool TryGetValue(OID oid, out IAttachment attachment);
        /// <summary>
        /// Removes the specified attachments from the collection.
        /// </summary>
        void Remove(IAttachment[] attachments);
        /// <summary>
        /// Determines if the specified data object represents a mail drop from Outlook.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        bool IsDataObjectSupported(IDataObject dataObject);
        /// <summary>
        /// Gets the FdAttachments.
        /// </summary>
        IFdAttachmentsProxy FdAttachments { get; }
    }
}
