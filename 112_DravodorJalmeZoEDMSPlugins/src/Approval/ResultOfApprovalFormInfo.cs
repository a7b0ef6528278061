/*
 * Describes the result-of-approval form to the plugin host. It is an inplace form with High
 * priority, bound to the two categories listed in CategoryNames. CreateInstance builds a new
 * ResultOfApprovalForm. ActionInfos adds one open action to the base properties actions. The
 * static UniqueName links this description to the form, whose FormUniqueName returns the same
 * value.
 */
using Dravodor.JalmeZo.EDMS.Plugins;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    public class ResultOfApprovalFormInfo : IFormInfo
    {
        #region Constructors

        public ResultOfApprovalFormInfo() : base() { }

        #endregion
        #region Properties

        ///<summary>Form context.</summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        ///<summary>Form priority.</summary>
        public FormPriority Priority
        {
            // High priority, while ApprovalAddOthersFormInfo uses Normal.
            get { return FormPriority.High; }
        }

        ///<summary>Creates an instance of the form.</summary>
        public IForm CreateInstance()
        {
            return new ResultOfApprovalForm();
        }

        ///<summary>Creates a copy of the form description.</summary>
        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return Resources.image_Signature; }
        }

        /// <summary>
        /// The explicit interface member returns the static UniqueName, so both the host and
        /// ResultOfApprovalForm see the same identifier.
        /// </summary>
        string IExtensionContextInfo.UniqueName { get { return UniqueName; } }

        public string Name
        {
            get { return Resources.ResultOfApprovalForm_Text; }
        }

        public string Description
        {
            get { return Resources.ResultOfApprovalForm_Description; }
        }

        public string[] CategoryNames
        {
            get {
                    return new string[] {  "JalmeZo.EDMS.Approval.Signature",
                                           "JalmeZo.EDMS.Approval.Vise of signature"
                                        }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// A new array is built on every access, with the base properties actions first and the
        /// open action last. The open action's name is ActionNames.ActionOpenResultOfApproval,
        /// which ResultOfApprovalForm handles in ActionPerform and enables in UpdateActionsButtons.
        /// It appears under the standard File menu and shows both image and text.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            { 
                var actionInfos = new List<IActionInfo>();

                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

                var actionOpenResultOfApproval = new ActionInfo(ActionNames.ActionOpenResultOfApproval, Resources.ResultOfApprovalForm_ActionOpenText, Resources.ResultOfApprovalForm_ActionOpenDescription,
                                                                Resources.image_OpenResultOfApproval, -1, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1);
                
                actionInfos.Add(actionOpenResultOfApproval);

                return actionInfos.ToArray(); 
            }
        }

        /// <summary>
        /// Identifier of this form, returned both here and by ResultOfApprovalForm.FormUniqueName;
        /// both must keep using this one field.
        /// </summary>
        public static readonly string UniqueName = "ResultOfApprovalForm_0000000024B7C52EABAA4F76B05396CECE762710";

        #endregion

    }
}
