/*
 * Registers PluggableComponentsForm with the host. It supplies fixed display metadata, a factory
 * that creates the form, and the base properties control's action list. Name and Description both
 * read the same localized resource string.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using System.Drawing;

namespace Dravodor.JalmeZo.PluggableComponents.Plugin
{
    public class PluggableComponentsFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        #region IExtensionContextInfo Members

        /// <summary>
        /// A single fixed category under which the form is listed.
        /// </summary>
        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.Business logic.Server libraries" }; }
        }

        #endregion IExtensionContextInfo Members

        #region IFormInfo Members

        /// <summary>
        /// Always reports FormContext.Inplace here and FormPriority.Normal below; Icon supplies no
        /// image and returns null.
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public string Description
        {
            get { return global::Dravodor.JalmeZo.PluggableComponents.Plugin.Resources.PluggableComponentsFormName; }
        }

        public Image Icon
        {
            get { return null; }
        }

        public string Name
        {
            get { return global::Dravodor.JalmeZo.PluggableComponents.Plugin.Resources.PluggableComponentsFormName; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Returns the form's static UniqueName, the full type name, so this info and the form it
        /// creates share one identifier.
        /// </summary>
        public string UniqueName
        {
            get { return PluggableComponentsForm.UniqueName; }
        }

        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Each call returns a new, separate form instance.
        /// </summary>
        public IForm CreateInstance()
        {
            return new PluggableComponentsForm();
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion IFormInfo Members

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // Builds a new array on each call from BasePropertiesControlActions.ActionInfos
                // and adds no actions of its own.
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                return actionInfos.ToArray();
            }
        }

        #endregion ICommandsInfo Members
    }
}
