/*
 * Shifts controls of a mail form by the system 3D border size and can later put them back. Adapt
 * records the subject label padding, the subject box location and size, and the To, Copy and Blind
 * copy button paddings before changing them; Reset writes those records back.
 * AdaptRecipientListControlFrom and ResetRecipientListControlFrom do the same for the sender box.
 * Each reset needs a matching earlier adapt on the same instance.
 */
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer;

namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer 
{
    internal class MailFormAppearanceAdapter
    {
		/// <summary>
		/// Each step copies a struct value, stores it as the original, changes the copy and assigns
		/// it back; Padding, Point and Size are structs, so assigning the changed copy is what
		/// updates the control.
		/// </summary>
		public void Adapt (BaseMailForm baseMailForm)
		{
			Padding tmpPadding;
			
            tmpPadding = _OriginalSubjectLablePadding = baseMailForm.SubjectLabel.Padding;
            // For example, with a 2 by 2 Border3DSize a bottom padding of 3 becomes 3 + 2 + 2 = 7.
            tmpPadding.Bottom = tmpPadding.Bottom + SystemInformation.Border3DSize.Height + 2;
            baseMailForm.SubjectLabel.Padding = tmpPadding;

            var tmpLocation = _OriginalSubjectRichTetxBoxLocation = baseMailForm.SubjectRichTextBox.Location;
            // The box moves right by the border width plus one and its width shrinks by the same
            // amount below, so its right edge stays put: X 80 and width 300 with a border of 2
            // become X 83 and width 297, still ending at 380.
            tmpLocation.X = tmpLocation.X + SystemInformation.Border3DSize.Width + 1;
            baseMailForm.SubjectRichTextBox.Location = tmpLocation;

            var size = _OriginalSubjectRichTetxBoxSize = baseMailForm.SubjectRichTextBox.Size;
            size.Width = size.Width - (SystemInformation.Border3DSize.Width + 1);
            baseMailForm.SubjectRichTextBox.Size = size;

            // The three recipient buttons grow by the border height only, without the extra 2
            // given to the subject label.
            tmpPadding = _OriginalToButtonPadding = baseMailForm.MailContainer.RecipientListControlTo.Button.Padding;
            tmpPadding.Bottom = tmpPadding.Bottom + SystemInformation.Border3DSize.Height;
            baseMailForm.MailContainer.RecipientListControlTo.Button.Padding = tmpPadding;
           
            tmpPadding = _OriginalCopyButtonPadding = baseMailForm.MailContainer.RecipientListControlCopy.Button.Padding;
            tmpPadding.Bottom = tmpPadding.Bottom + SystemInformation.Border3DSize.Height;
            baseMailForm.MailContainer.RecipientListControlCopy.Button.Padding = tmpPadding;

            tmpPadding = _OriginalBlindCopyButtonPadding = baseMailForm.MailContainer.RecipientListControlBlindCopy.Button.Padding;
            tmpPadding.Bottom = tmpPadding.Bottom + SystemInformation.Border3DSize.Height;
            baseMailForm.MailContainer.RecipientListControlBlindCopy.Button.Padding = tmpPadding;
		}
		
		/// <summary>
		/// Writes back the values Adapt captured; if Adapt never ran on this instance, the fields
		/// hold zero padding, location and size. Calling Adapt twice before Reset overwrites the
		/// originals with already shifted values.
		/// </summary>
		public void Reset (BaseMailForm baseMailForm)
		{
            baseMailForm.SubjectLabel.Padding = _OriginalSubjectLablePadding;
            baseMailForm.SubjectRichTextBox.Location = _OriginalSubjectRichTetxBoxLocation;
            baseMailForm.SubjectRichTextBox.Size = _OriginalSubjectRichTetxBoxSize;

            baseMailForm.MailContainer.RecipientListControlTo.Button.Padding = _OriginalToButtonPadding;
            baseMailForm.MailContainer.RecipientListControlCopy.Button.Padding = _OriginalCopyButtonPadding;
            baseMailForm.MailContainer.RecipientListControlBlindCopy.Button.Padding = _OriginalBlindCopyButtonPadding;
            
		}
		
		public void AdaptRecipientListControlFrom (IRecipientListControl recipientListControl)
		{
            var tmpLocation = _OriginalFromRichTetxBoxLocation = recipientListControl.RichTextBox.RichTextBox.Location;
            // The sender box moves down by Border3DSize.Width plus one, and its height is cut by
            // the same amount below, so its bottom edge stays where it was.
            tmpLocation.Y = tmpLocation.Y + SystemInformation.Border3DSize.Width + 1;
            recipientListControl.RichTextBox.RichTextBox.Location = tmpLocation;

            var size = _OriginalFromRichTetxBoxSize = recipientListControl.RichTextBox.RichTextBox.Size;
            size.Height = size.Height - (SystemInformation.Border3DSize.Width + 1);
            recipientListControl.RichTextBox.RichTextBox.Size = size;
		}
		
		public void ResetRecipientListControlFrom (IRecipientListControl recipientListControl)
		{
            recipientListControl.RichTextBox.RichTextBox.Size = _OriginalFromRichTetxBoxSize;
            recipientListControl.RichTextBox.RichTextBox.Location = _OriginalFromRichTetxBoxLocation;		
		}
		
        /// <summary>
        /// Filled only by the adapt methods; the sender pair is kept apart from the rest, so the
        /// two adapt and reset pairs can be used independently.
        /// </summary>
        private Padding _OriginalSubjectLablePadding;
        
        
        
        private Point _OriginalSubjectRichTetxBoxLocation;
        private Size _OriginalSubjectRichTetxBoxSize;
        
        private Point _OriginalFromRichTetxBoxLocation;
        private Size _OriginalFromRichTetxBoxSize;

        private Padding _OriginalToButtonPadding;
        private Padding _OriginalCopyButtonPadding;
        private Padding _OriginalBlindCopyButtonPadding;
    }
}
