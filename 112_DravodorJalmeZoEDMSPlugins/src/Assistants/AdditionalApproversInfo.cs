/*
 * Registers AssistantsForm as the in-place form for the "JalmeZo.EDMS.Assistants.System" category
 * and gives it only the standard properties control actions. Its unique name is the form's full
 * type name, exposed through the explicit IExtensionContextInfo member.
 */
using System.Collections.Generic;
using System.Linq;

using System.Drawing;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.EDMS.Plugins.Assistants
{
    public class AdditionalApproversInfo : IFormInfo, ICommandsInfo
    {
        #region IFormInfo
        public FormContext Context
        {
            get{return FormContext.Inplace;}
        }

        public FormPriority Priority
        {
            get {return FormPriority.Normal;}
        }

        public IForm CreateInstance()
        {
            return new AssistantsForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get{return null;}
        }

        string IExtensionContextInfo.UniqueName
        {
            get { return AdditionalApproversInfo.UniqueName;}
        }

        /// <summary>
        /// The name is computed once from the type, so renaming or moving AssistantsForm changes
        /// the registered name.
        /// </summary>
        public static readonly string UniqueName = typeof(AssistantsForm).FullName;

        public string Name
        {
            get { return Resource.AssistantsFormName; }
        }

        public string Description
        {
            // Description reuses the name resource, so both show the same text.
            get { return Resource.AssistantsFormName; }
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[] { "JalmeZo.EDMS.Assistants.System" };
            }
        }
 
        public string[] GetCategoryAttributeNames(string categoryName){return null;}
        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get 
            {
                // A new list is built on every read and holds only BasePropertiesControlActions,
                // so this info adds no actions of its own.
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
