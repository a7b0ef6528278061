/*
 * Declares DocumentCardInplaceForm as the form it overrides and creates AssistantRecordForm in its
 * place. The form's unique name and the name of the extra action both come from members of
 * AssistantRecordForm, so the form defines the keys by which it is registered and by which its
 * action is invoked.
 */
using System.Collections.Generic;
using System.Linq;

using System.Drawing;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.EDMS.Plugins.Assistants
{
    /// <summary>
    /// Replaces the in-place document card form for the "JalmeZo.EDMS.Assistants.Assistant"
    /// category. It keeps that form's actions and appends the action for adding typical groups.
    /// </summary>
    public class AssistantRecordFormInfo : IFormInfoOverride, ICommandsInfo
    {
        #region IFormInfoOverride
        /// <summary>
        /// Only this one form name is listed, so no other form of the category is replaced.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[]
                {
                    DocumentCardInplaceForm.UniqueName
                };
            }
        }
        #endregion

        #region  Члены IFormInfo
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new AssistantRecordForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }
        public System.Drawing.Image Icon
        {
            get { return null; }
        }
        public string UniqueName
        {
            // Unlike the other infos here, the name is not a static field of this class but is
            // read from AssistantRecordForm.UniqName.
            get { return AssistantRecordForm.UniqName; }
        }
        public string Name
        {
            get { return Resource.AssistantRecordFormName; }
        }
        public string Description
        {
            get { return Resource.AssistantRecordFormName; }
        }
        public string[] CategoryNames
        {
            get
            {
                return new string[] { "JalmeZo.EDMS.Assistants.Assistant" };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName) { return null; }
        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get 
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                // The card form's actions are copied first, so the group action follows them in
                // the array.
                actionInfos.AddRange(DocumentCardInplaceFormActions.ActionInfos);

                // Caption and description both use the AddTypicalGroups text, and the action is
                // placed in the File menu with the image_Group picture. Its name is the constant
                // defined by AssistantRecordForm, which the form must handle in ActionPerform.
                ActionInfo actionInfoAddGroup = new ActionInfo(
                                AssistantRecordForm.ActionToGroupsName,
                                Resource.AddTypicalGroups,
                                Resource.AddTypicalGroups,
                                Resource.image_Group,
                                -1,
                                System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                                true,
                                StandardMenuNames.MenuItemFile,
                                null, true, Shortcut.None, -1);
                actionInfos.Add(actionInfoAddGroup);

                return actionInfos.ToArray(); 
            }
        }
        #endregion
    }
}
