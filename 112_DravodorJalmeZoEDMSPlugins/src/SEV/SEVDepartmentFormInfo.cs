/*
 * Describes to the plugin host an in-place form for the settings category, each member returning a
 * fixed value. CreateInstance builds a new SEVDepartmentForm each call, and that type's full name
 * serves as the form's unique name.
 */
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    public class SEVDepartmentFormInfo : IFormInfo, IFormInfoUserGroup
    {
        /// <summary>
        /// This full type name is also returned through the explicit
        /// IExtensionContextInfo.UniqueName, so renaming or moving SEVDepartmentForm changes the
        /// key the host sees.
        /// </summary>
        public static readonly string UniqueName = typeof (SEVDepartmentForm).FullName;

        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return (FormPriority) 250; }
        }

        public IForm CreateInstance()
        {
            return new SEVDepartmentForm();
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

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.SEVFormName; }
        }

        #endregion

        #region IControlInfo Members

        public string Description
        {
            get { return Resource.SEVFormName; }
        }

        public string[] CategoryNames
        {
            // The form attaches only to the "JalmeZo.SEV.Settings" category; the string has to
            // match the category name exactly.
            get { return new string[] {"JalmeZo.SEV.Settings"}; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region IFormInfoUserGroup Members

        public DS.OID[] UserGroups
        {
            // Only the administrators group is listed, while SEVFormInfo also lists
            // Groups.Registers.
            get { return new DS.OID[] {ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID}; }
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // A new list and array are built on every read, so a caller changing the returned
                // array leaves BasePropertiesControlActions.ActionInfos as it was; no action of
                // this form's own is added.
                List<IActionInfo> list = new List<IActionInfo>();
                list.AddRange(BasePropertiesControlActions.ActionInfos);
                return list.ToArray();
            }
        }

        #endregion
    }
}
