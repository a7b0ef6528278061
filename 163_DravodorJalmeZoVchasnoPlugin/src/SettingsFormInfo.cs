/*
 * Describes the settings page to the plugin framework. The page opens in place with normal
 * priority for the single category in CategoryNames, each CreateInstance call builds a new
 * SettingsForm, and its actions are the standard properties-control actions. Its unique name is
 * the full type name of SettingsForm, exposed statically and through IExtensionContextInfo.
 */
using System.Collections.Generic;
using System.Drawing;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

// ReSharper disable once CheckNamespace
namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    /// <summary>
    /// Registers the settings page as a properties form for objects in the
    /// "JalmeZo.Vchasno.Settings" category.
    /// </summary>
    public class SettingsFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        /// <summary>
        /// Static, so the form can be referred to without an instance; the explicit interface
        /// property returns this same value.
        /// </summary>
        public static readonly string UniqueName = typeof(SettingsForm).FullName;

        public FormContext Context { get { return FormContext.Inplace; } }
        public FormPriority Priority { get { return FormPriority.Normal; } }

        public Image Icon
        {
            get { return null; }
        }

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.SettingsFormName; }
        }
        public string Description
        {
            get { return Resource.SettingsFormName; }
        }

        public string[] CategoryNames { get { return new[] { "JalmeZo.Vchasno.Settings" }; } }

        #region IFormInfo Members

        public IFormInfo Clone()
        {
            return null;
        }

        public IForm CreateInstance()
        {
            return new SettingsForm();
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion
        
        /// <summary>
        /// Builds a new array on each access by copying the shared base action list, so changes to
        /// the returned array do not reach that list.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                actionInfos.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);
                return actionInfos.ToArray();
            }
        }
    }
}
