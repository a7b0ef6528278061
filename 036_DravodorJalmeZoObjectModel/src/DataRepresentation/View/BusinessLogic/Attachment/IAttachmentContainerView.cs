using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// When added attachment is included in existing collection of attachments, there are 
    /// handled two events:
    /// 1) before adding attachment (user cannot be allowed adding attachment [eg invalid attchment size], thus eventargs contains Cancel property)
    /// 2) after adding attachment (set editing properties for attachment)). 
    /// </summary>
    public delegate void AttachmentEventHandler(object sender, AttachmentEventArgs e);
    /// <summary>
    /// Represents the method that will handle <see cref="CancelAttachmentEventHandler"/> events.
    /// </summary>
    public delegate void CancelAttachmentEventHandler(object sender, CancelAttachmentEventArgs e);

    /// <summary>
    /// Provides view onto attachments.
    /// </summary>
    public interface IAttachmentContainerView
    {
        /// <summary>
        /// Gets the control where view is open.
        /// </summary>
        /// <value>The control.</value>
        Control Control { get; }

        /// <summary>
        /// Gets or sets an object container for attachments. Object container reference
        /// can be [only!] passed through this property.
        /// </summary>
        /// <value>The object container.</value>
        IObjectContainer ObjectContainer { get; set; }

        /// <summary>
        /// Gets the object container view (owner of this container view).
        /// </summary>
        /// <value>The object container view.</value>
        IObjectContainerView ObjectContainerView { get; }

        /// <summary>
        /// Gets the attachments, that are suported and opened in this form.
        /// </summary>
        /// <value>The attachments.</value>
        IAttachmentsCollection Attachments { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this UC should be readonly.
        /// </summary>
        /// <value><c>true</c> if [read only]; otherwise, <c>false</c>.</value>
        bool ReadOnly { get; set; }

        /// <summary>
        /// Forces reloading attchment references, deletes local copies of the attachment files.
        /// </summary>
        void Reload();

        /// <summary>
        /// Tells the AttachmentContainer that it is being shut down. When this method is called
        /// the container can perform some finalization functions, such as releasing locks on cached
        /// files or deleting local copies of the files.
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Occurs before opening an attachment.
        /// </summary>
        event CancelAttachmentEventHandler BeforeOpenAttachment;
        /// <summary>
        /// Occurs after opening an attachment.
        /// </summary>
        event AttachmentEventHandler AfterOpenAttachment;
        /// <summary>
        /// Occurs before removing an attachment.
        /// </summary>
        event CancelAttachmentEventHandler BeforeRemoveAttachment;
        /// <summary>
        /// Occurs after removing an attachment.
        /// </summary>
        event AttachmentEventHandler AfterRemoveAttachment;
        /// <summary>
        /// Occurs before adding an attachment.
        /// </summary>
        event CancelAttachmentEventHandler BeforeAddAttachment;
        /// <summary>
        /// Occurs after adding an attachment. This event is raised once per each attachment.
        /// This means that when an user selects multiple files from a file dialog, this event will
        /// be raised as many times as is the number of the files. All the attachment in the collection
        /// are accessible through the AttachmentsCollection interface get index property.
        /// </summary>
        event AttachmentEventHandler AfterAddAttachment;
        /// <summary>
        /// Occurs before saving attachment.
        /// </summary>
        event CancelAttachmentEventHandler BeforeSaveAttachment;
        /// <summary>
        /// Occurs after saving attachment.
        /// </summary>
        event AttachmentEventHandler AfterSaveAttachment;
    }
}
