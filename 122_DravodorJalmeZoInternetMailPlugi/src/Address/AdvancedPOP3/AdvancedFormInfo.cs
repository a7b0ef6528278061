/*
 * Describes the advanced POP3 form to the plugin host. The form is shown in place, with low
 * priority, for the external POP3 account category, and its name, description and icon come from
 * resources. CreateInstance makes a new AdvancedForm on each call, and the action list is copied
 * from the shared base property control actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address.AdvancedPOP3
{
    public class AdvancedFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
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
                return FormPriority.Low;
            }
        }

        public IForm CreateInstance()
        {
            return new AdvancedForm();
        }

        public IFormInfo Clone()
        {
            // Any caller that tries to clone this form info gets NotSupportedException.
            throw new NotSupportedException();
        }

        #endregion
        #region IExtensionContextInfo Members

        public Image Icon
        {
            get
            {
                return Resource.ServerAdvanced;
            }
        }

        public string UniqueName
        {
            get
            {
                // Same value as AdvancedForm.UniqueName, which links this info to the form it
                // creates.
                return AdvancedForm.UniqueName;
            }
        }

        #endregion
        #region IFormInfo Members

        public string Name
        {
            get
            {
                return Resource.AdvancedFormName;
            }
        }

        public string Description
        {
            get
            {
                return Resource.AdvancedFormDesc;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[] { @"JalmeZo.Messaging.Transports.InternetMail.Address.ExternalPop3Account" };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category instead of an attribute list.
            return null;
        }

        #endregion
        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // Builds a fresh array on each read, so changes to the returned array do not reach
                // BasePropertiesControlActions.ActionInfos.
                List<IActionInfo> actions = new List<IActionInfo>();

                actions.AddRange(BasePropertiesControlActions.ActionInfos);

                return actions.ToArray();
            }
        }

        #endregion
    }
}
