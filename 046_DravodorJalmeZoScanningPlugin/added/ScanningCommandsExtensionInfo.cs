using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.Scanning.Plugin
{
    /// <summary>
    /// Registers the scanning commands for objects with attached files, so that the client's plug-in manager installs
    /// them in the object's window. No part held the class that hooks the plug-in in; written from what the plug-in
    /// holds (its ScanOption, its action texts and images, its OCR processor and progress form) and the scanning
    /// library it scans through (145).
    /// </summary>
    public class ScanningCommandsExtensionInfo : ICommandsExtensionInfo
    {
        public const string ExtensionUniqueName = "Dravodor.JalmeZo.Scanning.Plugin.ScanningCommandsExtension";

        public ICommandsExtension Create()
        {
            return new ScanningCommandsExtension();
        }

        public System.Drawing.Image Icon
        {
            get { return Resources.Image_Scanning; }
        }

        public string UniqueName
        {
            get { return ExtensionUniqueName; }
        }

        public string Name
        {
            get { return Resources.ScanningText; }
        }

        public string Description
        {
            get { return Resources.ScanningText; }
        }

        /// <summary>
        /// The objects the scanned pages are attached to: those with attached files.
        /// </summary>
        public string[] CategoryNames
        {
            get { return new[] { "JalmeZo.System.Messaging.Object with attached file" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// None: the extension makes its own actions.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get { return null; }
        }
    }
}
