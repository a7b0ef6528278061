/*
 * Supplies the action descriptors of the inplace mailing form: the base messaging container
 * actions followed by four mail-creation actions. Each read of ActionInfos builds a new list, so
 * every caller gets a new array, although the base action objects inside it come from
 * BaseMessagingContainerActions.ActionInfos.
 */
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer
{
    public static class InplaceFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> list = new List<IActionInfo>();
                // Base actions are added first, so they come before the mail actions in the
                // returned array.
                list.AddRange(BaseMessagingContainerActions.ActionInfos);
                ActionInfo actionNewMail_WithAttach = new ActionInfo(InplaceForm.ActionNewMailWithAttachName, Resource.MailNewTextWithAttach, Resource.MailNewTextWithAttach, Resource.ImageMailWithAttach, 5, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, false, null, null, true, System.Windows.Forms.Shortcut.None, 5);
                list.Add(actionNewMail_WithAttach);
                ActionInfo actionNewMail_WithoutAttach = new ActionInfo(InplaceForm.ActionNewMailWithoutAttachName, Resource.MailNewTextWithoutAttach, Resource.MailNewTextWithoutAttach, Resource.MailNewImage, 6, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, false, null, null, true, System.Windows.Forms.Shortcut.None, 6);
                list.Add(actionNewMail_WithoutAttach);
                ActionInfo actionMailWithSelectedAttach = new ActionInfo(InplaceForm.ActionNewMailWithSelectedAttachName, Resource.MailNewText, Resource.MailNewText, Resource.ImageMailWithAttach, 7, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, false, null, null, true, System.Windows.Forms.Shortcut.None, 7);
                list.Add(actionMailWithSelectedAttach);
                // This action receives the with-attach and without-attach objects as its array
                // argument, together with "Actions", so those two objects appear both on their own
                // in the list and inside this one; the selected-attachment action is not included.
                ActionInfo actionNewMail_1 = new ActionInfo(InplaceForm.ActionNewMessageName, Resource.MailNewText, Resource.MailNewDesc, Resource.ImageMailWithAttach, 2, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true, "Actions", new IActionInfo[] { actionNewMail_WithAttach, actionNewMail_WithoutAttach }, true, System.Windows.Forms.Shortcut.None, 2);
                list.Add(actionNewMail_1);
                return list.ToArray();
            }
        }
    }

}
