/*
 * Supplies the card form that stands in for the standard inplace document card for documents in
 * the "JalmeZo.SEV.NPA.Document" category. OverridenFromsUniqueNames names the single form being
 * replaced, and CreateInstance builds an NPADocumentForm under that form's unique name.
 * ActionInfos builds the toolbar and menu actions fresh on every read: the shared document actions
 * come first, followed by seven NPA actions whose identifiers are the public constants at the top.
 * The host can read those constants to tell these actions apart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Documents;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV.NPA
{
    /// <summary>
    /// Информация о форме карточки заявления СЭВ-а
    /// </summary>
    public class NPADocumentFormInfo : IFormInfoOverride
    {
        #region Константи

        /// <summary>
        /// Сформировать вихідний лист
        /// </summary>
        public const string ACTION_CREATE_OUTGOING_LETTER = "NPA.Action.CreateOutgoingLetter";

        /// <summary>
        /// Відкликати заявку
        /// </summary>
        public const string ACTION_REVOKE_PROJECT = "NPA.Action.RevokeProject";

        /// <summary>
        /// Надати додатковий час
        /// </summary>
        public const string ACTION_ADD_MORE_TIME = "NPA.Action.AddMoreTime";

        /// <summary>
        /// Закрити етап
        /// </summary>
        public const string ACTION_CLOSE_STAGE = "NPA.Action.CloseStage";

        #region PZZ.SEV.NPA.NOTIFY

                /// <summary>
        /// Статус погодження проекту НПА
        /// </summary>
        public const string ACTION_NPA_APPROVAL_STATUS = "NPA.Action.ApprovalStatus";

        /// <summary>
        /// Статус погодження проекту НПА PDF
        /// </summary>
        public const string ACTION_NPA_APPROVAL_REPORT_PDF = "NPA.Action.ApprovalReport.PDF";

        /// <summary>
        /// Передача НПА до іншої організації
        /// </summary>
        public const string ACTION_NPA_TRANSFER_TO_OTHER_ORG = "NPA.Action.Transfer to other organization";

        #endregion

        #endregion

        #region Overrides of IFormInfoOverride

        /// <summary>
        /// Names the one standard form this info replaces. A new array is built on each read, so a
        /// caller that changes it affects only its own copy.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new[]
                       {
                           DocumentCardInplaceForm.UniqueName
                       };
            }
        }
        
        #endregion

        #region Implementation of IFormInfo

        /// <summary>
        /// Inplace matches the context of the inplace card form named in OverridenFromsUniqueNames.
        /// </summary>
        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }

        public FormPriority Priority
        {
            get
            {
                return FormPriority.Normal;
            }
        }

		/// <summary>
		/// Each call returns a new form instance, and nothing is cached between calls.
		/// </summary>
		public IForm CreateInstance()
		{
		    return new NPADocumentForm();
		}

		/// <summary>
		/// No copy is produced, so any caller of Clone gets null back.
		/// </summary>
		public IFormInfo Clone()
		{
		    return null;
		}

        public Image Icon
        {
            get { return null;}
        }

        public string UniqueName
        {
            // Taken from NPADocumentForm, so this info and the form it creates share one
            // identifier.
            get { return NPADocumentForm.UniqueName;}
        }

        public string Name
        {
            get { return Resources.DocumentFormName; }
        } 

        public string Description
        {
            get { return Resources.DocumentFormDescription; }
        }

        public string[] CategoryNames
        {
            get
            {
                return new[]
                       {
                           "JalmeZo.SEV.NPA.Document"
                       };
            }
        }

        /// <summary>
        /// Returns null for every category name, with no per-category attribute list.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                // The list is rebuilt on every read, so repeated reads give equal but separate
                // sets of ActionInfo objects.
                var ai = new List<IActionInfo>();
                // The shared document actions are added first, so the NPA actions always come
                // after them in the resulting array.
                ai.AddRange(DocumentFormActions.ActionInfos);
                //// Сформировать вихідний лист
                var createOutgoingLetterAction = new ActionInfo(
                    ACTION_CREATE_OUTGOING_LETTER,
                    Resource.ActionCreateOutgoingLetter,
                    Resource.ActionCreateOutgoingLetterDescr,
                    Resource.image_CreateOutgoingDocument,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemActions);

                ai.Add(createOutgoingLetterAction);

                //// Статус погодження проекту НПА
                var statusinfoAction = new ActionInfo(
                    ACTION_NPA_APPROVAL_STATUS,
                    Resource.ActionNPAStatus,
                    Resource.ActionNPAStatusDescr,
                    Resource.image_NPA_Status,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemActions);

                // The two actions up to this point pass true as the boolean argument, and the five
                // after it pass false. Apart from that argument, the entries differ only in
                // identifier, text and image.
                ai.Add(statusinfoAction);

                //// Статус погодження проекту НПА PDF
                var reportPdfAction = new ActionInfo(
                    ACTION_NPA_APPROVAL_REPORT_PDF,
                    Resource.ActionNPAReportPDF,
                    Resource.ActionNPAReportPDFDescr,
                    Resource.image_NPA_Dovidka,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemActions);

                // Apart from the shared document actions, this is the third of the seven
                // NPA-specific actions, in the fixed order outgoing letter, status, status PDF,
                // revoke, more time, transfer, close stage.
                ai.Add(reportPdfAction);

                //Відкликати заявку
                var revokeAction = new ActionInfo(
                    ACTION_REVOKE_PROJECT,
                    Resource.ActionNPARevoke,
                    Resource.ActionNPARevokeDescr,
                    Resource.image_Revoke,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemActions);

                ai.Add(revokeAction);

                //Надати додатковий час
                var addMoreTimeAction = new ActionInfo(
                    ACTION_ADD_MORE_TIME,
                    Resource.ActionNPAAddMoreTime,
                    Resource.ActionNPAAddMoreTimeDescr,
                    Resource.image_AddMoreTime,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemActions);

                ai.Add(addMoreTimeAction);

                //Передати до іншої організації
                var transferToOtherOrgAction = new ActionInfo(
                    ACTION_NPA_TRANSFER_TO_OTHER_ORG,
                    Resource.ActionNPATransfer,
                    Resource.ActionNPATransferDescr,
                    Resource.image_NPA_Transfer,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemActions);

                ai.Add(transferToOtherOrgAction);

                //Закрити етап
                var closeStageAction = new ActionInfo(
                    ACTION_CLOSE_STAGE,
                    Resource.ActionNPACloseStage,
                    Resource.ActionNPACloseStageDescr,
                    Resource.image_CloseStage,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemActions);

                ai.Add(closeStageAction);

                // Gives the caller an independent array: shared actions followed by exactly seven
                // NPA actions.
                return ai.ToArray();
            }
        }

        #endregion
    }
}
