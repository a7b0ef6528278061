using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ManagerDocumentsProjects.Plugin.CommandExtension
{
    /// <summary>
    /// Registers the participants' document projects command for every object, so that the client's plug-in
    /// manager installs it in the Tools menu of the object browser.
    /// </summary>
    public class ManagerDocumentsProjectsCommandExtensionInfo : ICommandsExtensionInfo
    {
        public ICommandsExtension Create()
        {
            return new ManagerDocumentsProjectsCommandExtension();
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return "Dravodor.JalmeZo.ManagerDocumentsProjects.Plugin.CommandExtension"; }
        }

        public string Name
        {
            get { return Resource._ActionManagerDocumentsProjects_Text; }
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
