using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.OrgStructureExport.Plugin.CommandExtension
{
    /// <summary>
    /// Registers the organisation structure export command for every object, so that the client's plug-in
    /// manager installs it in the Tools menu of the object browser.
    /// </summary>
    public class OrgStructureExportCommandExtensionInfo : ICommandsExtensionInfo
    {
        public ICommandsExtension Create()
        {
            return new OrgStructureExportCommandExtension();
        }

        public System.Drawing.Image Icon
        {
            get { return Resource.exchange; }
        }

        public string UniqueName
        {
            get { return "Dravodor.JalmeZo.OrgStructureExport.Plugin.CommandExtension"; }
        }

        public string Name
        {
            get { return Resource.Name; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            get { return new[] { "JalmeZo.System.Object" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// None: the extension makes its own menu action.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get { return null; }
        }
    }
}
