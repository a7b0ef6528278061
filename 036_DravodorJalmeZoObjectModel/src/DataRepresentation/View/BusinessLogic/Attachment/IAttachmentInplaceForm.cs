using System;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using System.ComponentModel;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Provides a form for viewing attachments in 
    /// portable object containers.
    /// </summary>
    public interface IAttachmentInplaceForm
    {
        /// <summary>
        /// Handles events for adding attachments, getting suspicious files on disk, ..
        /// </summary>
        IAttachmentContainerView AttachmentContainerView { get; }
        /// <summary>
        /// Allows calling actions in the object container view
        /// </summary>
        IActionManager ActionManager { get; }
        /// <summary>
        /// Sets the in this readonly mode attachment form. There can not changed
        /// the list of attachments.
        /// </summary>
        bool ReadOnly { get; set; }
		/// <summary>
		/// Occurs before the form loads attachment container columns. This might let you
		/// change the column collection.
		/// </summary>
		event CancelEventHandler BeforeLoadAttachmentContainerColumns;
		/// <summary>
		/// Occurs before the form shows a context menu.
		/// </summary>
		event EventHandler BeforeShowContextMenu;
		/// <summary>
		/// Do not use. Is going to be deleted.
		/// </summary>
        void Reload();
		/// <summary>
		/// If true, form will show no buttons on the toolbar, 
		/// overriding any other settings.
		/// </summary>
		bool EverywhereDoNotShowButtons { get; set; }
		/// <summary>
		/// Additional actions placed against default actions.
		/// </summary>
		Dravodor.FUIS.Action[] AdditionalActions { get; set; }
        /// <summary>
        /// After AttachmentInplaceForm.Load/IView.Site setter and AttachmentContainerView.Shutdown this is
        /// NULL by default. User may give here his suspicious file checker with new instance of <see cref="ISuspiciousFileChecker"/>.
        /// </summary>
        ISuspiciousFileChecker SuspiciousFileChecker { get; set; }
    }
}
