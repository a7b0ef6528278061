using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ViewUpdater.Plugin.Wizard.Pages;

namespace Dravodor.JalmeZo.ViewUpdater.Plugin
{
    /// <summary>
    /// Registers the employees update command for every object, so that the client's plug-in manager installs it in the
    /// Tools menu of the object browser. No part held the class that hooks the plug-in in; written from its pages (the
    /// participants page of the route wizard they move back to, the progress page that updates the chosen employees, the
    /// finish page) as the participants' document projects plug-in (207) hooks in its wizard.
    /// </summary>
    public class ViewUpdaterCommandExtensionInfo : ICommandsExtensionInfo
    {
        public ICommandsExtension Create()
        {
            return new ViewUpdaterCommandExtension();
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return "Dravodor.JalmeZo.ViewUpdater.Plugin.CommandExtension"; }
        }

        public string Name
        {
            get { return Resource.DescriptionAction; }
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
