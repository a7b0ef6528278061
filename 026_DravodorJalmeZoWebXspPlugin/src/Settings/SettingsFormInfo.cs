/*
 * Describes the settings form to the host's plugin form system. It reports an in-place context and
 * normal priority, and builds a new SettingsForm on each CreateInstance call. Its name and
 * description come from resources, and it lists one fixed category. The action list is a new array
 * copied from BasePropertiesControlActions on each read, so changing the returned array leaves the
 * source collection unchanged.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dravodor.JalmeZo.WebXsp.Plugin.Settings
{
    public class SettingsFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp
    {
        #region IFormInfo Members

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
            // The host gets a separate form each time, so no state is shared between created
            // forms.
            return new SettingsForm();
        }

        public IFormInfo Clone()
        {
            // Any caller that tries to copy this descriptor gets NotSupportedException instead.
            throw new NotSupportedException();
        }

        #endregion

        #region IFormInfoUII Members

        public Image Icon
        {
            // Null means the form shows no icon of its own.
            get { return null; }
        }

        public string UniqueName
        {
            get { return SettingsForm.UniqueName; }
        }

        public string Name
        {
            get { return Resources.SettingsFormName; }
        }

        public string Description
        {
            get { return Resources.SettingsFormDescription; }
        }

        public string[] CategoryNames
        {
            get{ return new string[]{ "JalmeZo.WebXsp.Settings" };}
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Null means no attribute names for any category, including the single one listed
            // above.
            return null;
        }

        public string URL
        {
            get
            {
                return "0000000401591FE81D8A415CBEC2D3B8BF2EF8D7";
            }
        }
        #endregion

        #region IFormInfoOnLine Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> lst = new List<IActionInfo>();
                lst.AddRange(BasePropertiesControlActions.ActionInfos);    
                return lst.ToArray();
            }
        }

        #endregion
    }
}
