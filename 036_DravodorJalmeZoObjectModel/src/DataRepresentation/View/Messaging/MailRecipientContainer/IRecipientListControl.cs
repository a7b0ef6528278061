/*
 * Describes one recipient line control: a button, a set-only label text, the wrapped IRichTextBox,
 * and dirty and read-only state with a DirtyChanged event. It also exposes the WinForms Control
 * and the MailField it serves.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer
{
    /// <summary>
    /// Same as msn messenger`s "To:" container for <see cref="Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2"/>
    /// </summary>
    public interface IRecipientListControl
    {
        Button Button { get;}
        string LabelText { set; }
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox.IRichTextBox RichTextBox { get; }
        bool Dirty { get; set; }
        bool ReadOnly { get; set; }
        Control Control { get;}
        event EventHandler DirtyChanged;
        MailField MailField { get; }
    }
}
