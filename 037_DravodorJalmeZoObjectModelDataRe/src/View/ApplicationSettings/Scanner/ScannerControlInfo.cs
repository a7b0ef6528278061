/*
 * Describes the scanner settings page to the global settings framework, giving its identity,
 * label, image and ordering, and creating the page on request.
 */
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.Scanner
{
    internal class ScannerControlInfo : IGlobalSettingsInfo
    {
        public string UniqueName
        {
            get
            {
                // The full type name of ScannerControl serves as the unique name.
                return typeof(ScannerControl).FullName;
            }
        }

        public string DisplayName
        {
            get
            {
                return Resources.Scanner;
            }
        }

        public string Description
        {
            get
            {
                // The description uses the same resource string as DisplayName.
                return Resources.Scanner;
            }
        }

        public FormPriority Priority
        {
            get
            {
                // An explicit number is cast to FormPriority rather than using a named member.
                return (FormPriority)2000;
            }
        }

        public Image Image
        {
            get
            {
                return Resources.image_Scanner;
            }
        }

        public IGlobalSettingsControl CreateInstance()
        {
            // Each call returns a new ScannerControl.
            return new ScannerControl();
        }
    }
}
