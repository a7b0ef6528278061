/*
 * Supplies the host's plugin system with a factory for GenderApplyerCommandExtension and the
 * metadata it shows for it: icon, fixed unique name, resource name, empty description and one
 * object category.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.GenderApplyer.Plugin;

namespace Dravodor.JalmeZo.GenderApplyer.Plugin.CommandExtension
{
    public class GenderApplyerCommandExtensionInfo : ICommandsExtensionInfo
    {
        #region ICommandsExtensionInfo Members

        public ICommandsExtension Create()
        {
            // Each call builds a new extension; nothing is cached or shared.
            return new GenderApplyerCommandExtension();
        }

        public System.Drawing.Image Icon
        {
            get { return Resource.exchange; }
        }

        public string UniqueName
        {
            // A fixed literal, unlike Name, which is read from resources.
            get { return "Gender Applyer"; }
        }

        public string Name
        {
            get { return Resource.Name; }
        }

        public string Description
        {
            get { return ""; }
        }

        public string[] CategoryNames
        {
            // Builds a new one-element array on every read.
            get { return new[] { "JalmeZo.System.Object", }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null, not an empty array, for every category name.
            return null;
        }

        #endregion

        /// <summary>
        /// None: the extension makes its own menu action.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get { return null; }
        }
    }
}
