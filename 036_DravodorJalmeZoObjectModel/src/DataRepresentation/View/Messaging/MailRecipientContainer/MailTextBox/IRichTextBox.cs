/*
 * Wraps a WinForms RichTextBox that keeps a RichEditItem list beside its text. It offers sync
 * calls in both directions, clipboard copy, paste and cut, suspend and resume, selection through
 * CHARRANGEEx, and item double-click and right-button events.
 */
#region Using directives

using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    /// <summary>
    /// UI container for mail recipients
    /// </summary>
    public interface IRichTextBox
    {
        RichTextBox RichTextBox { get; }
        void Suspend();
        void Resume();
        bool Suspended { get; }

        bool Dirty { get; set; }

        /// <summary>
        /// SyncItemsToText and SyncTextToItems carry changes between Items and the text in opposite
        /// directions.
        /// </summary>
        void SyncItemsToText();
        void SyncTextToItems();
        void PasteFromClipBoard();
        void CopyToClipboard();
        void Cut();
        IList<RichEditItem> Items { get; }

        CHARRANGEEx GetSelection();
        void SetSelection(CHARRANGEEx range);

        event ItemDoubleClickEventHandler ItemDoubleClick;
        event ItemMouseDownEventHandler MouseRightButtonDown;
    }
}
