/*
 * Describes the sharing plugin to the host: a normal-priority inplace form, bound to the Access
 * attribute of the publication category, whose instances are SharingForm. It also supplies the
 * command list, made of the base properties actions plus the apply-rights action. That action
 * shares its name with SharingForm.ActionPerform, which links the two.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Plugins.Sharing
{
    public class SharingFormInfo : IFormInfo, ICommandsInfo, IExtensionContextInfo
    {
        #region Fields

        /// <summary>
        /// Matches the string returned by SharingForm.FormUniqueName.
        /// </summary>
        public const string SHARING_FORM_UNIQ_NANE = @"EDMS.Plugins.SharingForm";

        #endregion

        #region IFormInfo Members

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



        public IForm CreateInstance()
        {
            return new SharingForm();
        }


        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        #endregion

        #region IExtensionContextInfo Members

        public string UniqueName
        {
            get
            {
                return SHARING_FORM_UNIQ_NANE;
            }
        }

        public string Name
        {
            get
            {
                return SHARING_FORM_UNIQ_NANE;
            }
        }

        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #region IFormCategoryInfo Members

        public string[] CategoryNames
        {
            get { return new string[] { @"JalmeZo.Business logic.Publication" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // The same attribute is returned for any category name; the parameter is not used.
            return new string[] { @"Access" };
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // A new list and array are built on each read, so each caller gets its own copy.
                List<IActionInfo> list = new List<IActionInfo>();
                
                list.AddRange(BasePropertiesControlActions.ActionInfos);

                // Using SharingForm.ActionApplyRightsName as the name lets ActionPerform and the
                // tool strip lookup find this action; its title, description and image come from
                // Resource.
                ActionInfo ai = new ActionInfo(SharingForm.ActionApplyRightsName, Resource.ApplyTypicalEDMSRights,
                    Resource.ApplyTypicalEDMSRightsDescription, Resource.Image_ApplyEDMSRights,
                    5, ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemFile,
                    null, true, Shortcut.None, -1);

                list.Add(ai);

                return list.ToArray();
            }
        }

        #endregion       
    }
}
