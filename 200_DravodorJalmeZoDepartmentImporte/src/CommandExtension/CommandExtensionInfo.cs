/*
 * Describes the department importer's command extension to the host. Create hands out a new
 * CommandExtension, the icon and display name come from the Resource class, and the extension is
 * bound to the single category JalmeZo.System.Object.
 */
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.DepartmentImporter.Plugin.CommandExtension
{
    public class CommandExtensionInfo : ICommandsExtensionInfo, IExtensionContextInfo
    {
        #region ICommandsExtensionInfo Members

        /// <summary>
        /// Returns a new instance on every call, so extensions created from this info share no
        /// state.
        /// </summary>
        public ICommandsExtension Create()
        {
            return new CommandExtension();
        }

        #endregion

        #region IPluginInfo Members

        public System.Drawing.Image Icon
        {
            get { return Resource.image_MainIcon; }
        }

        public string UniqueName
        {
            // This literal does not depend on Resource, unlike Name and Icon.
            get { return "Dravodor.JalmeZo.DepartmentImporter.Plugin.CommandExtension"; }
        }

        public string Name
        {
            get { return Resource.Name; }
        }

        public string Description
        {
            get { return string.Empty; }
        }
        #endregion

        #region IExtensionContextInfo Members

        public string[] CategoryNames
        {
            get
            {
                return new string[] { "JalmeZo.System.Object" };
            }
        }

        public string[] GetCategoryAttributeNames( string categoryName )
        {
            // Returns null rather than an empty array for every category name, so callers get no
            // attribute names.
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
