/*
 * Describes the commands of the outgoing-message form and registers that form with the host.
 * OutboundMessageFormActions.ActionInfos builds a fresh array on every read, with the base
 * mail-form actions first and then the recipient, priority, sender, parameter, blind-copy and
 * signature actions. OutboundMessageFormInfo gives the host the form's name, category, icon and
 * in-place context, creates OutboundMessageForm instances, names InboundMessageForm as the form it
 * overrides, and passes on the same action list.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.Messaging.Plugin.Signature;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
    public static class OutboundMessageFormActions
    {
        /// <summary>
        /// Each read builds new ActionInfo objects and a new array, so callers never share
        /// instances between reads.
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> _ActionInfos = new List<IActionInfo>();

                // The inherited mail-form commands are added first, so the form-specific ones
                // always follow them in the result.
                _ActionInfos.AddRange(BaseMailFormActions.ActionInfos);
                
                // Unlike the later actions, this one is placed in the "Actions" group rather than
                // the File menu and is passed false where they pass true.
                ActionInfo ActionOpenRecipients = new ActionInfo(
                    OutboundMessageForm.ActionOpenRecipientsName,
                    Resource.ActionOpenRecipientsText, string.Empty,
                    Resource.AllUsersOld,
                    -1,
                    System.Windows.Forms.ToolStripItemDisplayStyle.Image,
                    false,
                    "Actions", null, true, System.Windows.Forms.Shortcut.None, 1);
                _ActionInfos.Add(ActionOpenRecipients);

                ActionInfo ActionResolveRecipients = new ActionInfo(
                    OutboundMessageForm.ActionResolveName,
                    Resource.ActionResolve_Description, Resource.ActionResolve_Description,
                    Resource.ActionResolve_Image,
                    7,
                    System.Windows.Forms.ToolStripItemDisplayStyle.Image,
                    true,
                    "Actions", null, true, System.Windows.Forms.Shortcut.None, 2);
                _ActionInfos.Add(ActionResolveRecipients);

                ActionInfo ActionPriorityMax = new ActionInfo(
                    OutboundMessageForm.ActionPriorityMaxName,
                    Resource.ActionPriorityMax_Description, Resource.ActionPriorityMax_Description,
                    Resource.ActionPriorityMax_Image,
                    8,
                    System.Windows.Forms.ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemFile, null, true, System.Windows.Forms.Shortcut.None, 3);
                _ActionInfos.Add(ActionPriorityMax);

                ActionInfo ActionPriorityMin = new ActionInfo(
                    OutboundMessageForm.ActionPriorityMinName,
                    Resource.ActionPriorityMin_Description, Resource.ActionPriorityMin_Description,
                    Resource.ActionPriorityMin_Image,
                    9,
                    System.Windows.Forms.ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemFile, null, true, System.Windows.Forms.Shortcut.None, 4);
                _ActionInfos.Add(ActionPriorityMin);

                // The sender and blind-copy actions have no image and are shown as text only.
                ActionInfo ActionResolveFrom = new ActionInfo(
                    OutboundMessageForm.ActionFromName,
                    Resource.ActionToolStripButtonShowFrom_Text,
                    Resource.ActionToolStripButtonShowFrom_Text,
                    null,
                    10,
                    System.Windows.Forms.ToolStripItemDisplayStyle.Text,
                    true,
                    StandardMenuNames.MenuItemFile, null, true, System.Windows.Forms.Shortcut.None, 5);
                _ActionInfos.Add(ActionResolveFrom);

                ActionInfo ActionResolveParametr = new ActionInfo(
                    OutboundMessageForm.ActionParametrsName,
                    Resource.ActionComboRecipientsControlView_Text,
                    Resource.ActionParametersOutboundMessageDesc,
                    Resource.ActionComboRecipientsControlView_Image,
                    11,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile, null, true,System.Windows.Forms.Shortcut.None, 6);
                _ActionInfos.Add(ActionResolveParametr);

                ActionInfo ActionResolveBCC = new ActionInfo(
                    OutboundMessageForm.ActionBCCName,
                    Resource.ActionToolStripButtonShowBCC_Text,
                    Resource.ActionToolStripButtonShowBCC_Text,
                    null,
                    12,
                    System.Windows.Forms.ToolStripItemDisplayStyle.Text,
                    true,
                    StandardMenuNames.MenuItemFile, null, true, System.Windows.Forms.Shortcut.None, 7);
                _ActionInfos.Add(ActionResolveBCC);

                // This action has no menu name and is added to the list on its own, and it is also
                // passed as the only child of the sign-message action below.
                ActionInfo ActionOpenSignatures = new ActionInfo(
                    OutboundMessageForm.ActionSignaturesName,
                    Resource.ActionSignaturesText,
                    Resource.ActionSignaturesText,
                    null,
                    -1,
                    System.Windows.Forms.ToolStripItemDisplayStyle.Text,
                    false,
                    null, null, false, System.Windows.Forms.Shortcut.None, -1);

                _ActionInfos.Add(ActionOpenSignatures);

                // The child array links the signatures command to this action, so both entries
                // refer to the same ActionOpenSignatures object.
                ActionInfo ActionResolveAddDefaultSignature = new ActionInfo(
                    OutboundMessageForm.ActionSignMessageName,
                    Resource.ActionSignMessageDescription,
                    Resource.ActionSignMessageDescription,
                    Resources.ImageSignature,
                    13,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile, new IActionInfo[] { ActionOpenSignatures }, true, System.Windows.Forms.Shortcut.None, 8);
                _ActionInfos.Add(ActionResolveAddDefaultSignature);

                return _ActionInfos.ToArray();
            }
        }
    }

    public class OutboundMessageFormInfo : IFormInfoOverride
    {
        #region IFormInfo

        /// <summary>
        /// A new form is created on every call; nothing is cached.
        /// </summary>
        public IForm CreateInstance()
        {
            return new OutboundMessageForm();
        }

        public string UniqueName
        {
            get { return OutboundMessageForm.UniqueName; }
        }

        public string Description
        {
            get { return Resource.OutboundFormDesc; }
        }

        public string Name
        {
            get { return Resource.OutboundFormText; }
        }

        public string[] CategoryNames
        {
            // Ties the form to objects of the OutboundMessage schema category.
            get { return new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName }; }
        }

        public FormContext Context
        {
            // The form is requested in place rather than in a separate context.
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        #endregion

        #region IFormInfo

        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return Resource.ImageMail; }
        }

        #endregion

        #region IFormInfo

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for any category name.
            return null;
        }

        public string[] OverridenFromsUniqueNames
        {
            // Lists InboundMessageForm as the form this one overrides.
            get { return new string[] { InboundMessageForm.UniqueName }; }
        }

        #endregion

        #region ICommandsInfo

        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> _ActionInfos = new List<IActionInfo>();
                // Copies the static list into a new array, so this property returns the same
                // actions in the same order as OutboundMessageFormActions.ActionInfos.
                _ActionInfos.AddRange(OutboundMessageFormActions.ActionInfos);

                return _ActionInfos.ToArray();
                
            }
        }

        #endregion
    }
}
