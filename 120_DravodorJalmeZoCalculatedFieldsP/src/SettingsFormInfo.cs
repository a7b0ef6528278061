/*
 * Registers SettingsForm as an inplace form with normal priority for objects in the
 * "JalmeZo.Calculated fields.Calculated field" category. CreateInstance returns a new SettingsForm
 * on each call, and the unique name is read from SettingsForm so the form and its info report the
 * same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.CalculatedFields.Plugin
{
    public class SettingsFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {

        #region Implementation of IExtensionContextInfo

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        #endregion

        #region Implementation of IFormInfo
        public IForm CreateInstance()
        {
            return new SettingsForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region Implementation of IFormTypeInfo

        public string Description
        {
            get { return Resources.SettingsFormDescription; }
        }

        public string[] CategoryNames
        {
            // The only category this form is offered for.
            get { return new string[] { "JalmeZo.Calculated fields.Calculated field" }; }
        }

        /// <summary>
        /// Returns the same single attribute name whatever category is asked about.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[] { "Depends on" };
        }
        #endregion

        #region Implementation of IInfo

        public string UniqueName
        {
            get { return SettingsForm.UniqueName; }
        }

        public string Name
        {
            get { return Resources.SettingFormName; }
        }

        /// <summary>
        /// Builds a new array on each read that holds only the base properties-control actions.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> result = new List<IActionInfo>();
                result.AddRange(BasePropertiesControlActions.ActionInfos);
                return result.ToArray();
            }
        }
        #endregion
    }
}
