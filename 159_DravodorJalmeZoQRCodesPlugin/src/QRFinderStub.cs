/*
 * Describes the QR finder extension to the host. Create builds a QRFinder, and the remaining
 * members give its icon, a fixed unique name that also serves as Name, the single category it
 * applies to and its one action.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    public class QRFinderStub : ICommandsExtensionInfo, IExtensionContextInfo, ICommandsInfo
    {
        public ICommandsExtension Create()
        {
            return new QRFinder();
        }

        public Image Icon
        {
            get { return Resource.Qr_code_image; }
        }

        public string UniqueName
        {
            get { return "{27C9EEE3-CE2E-4323-85D9-4642494FA454}"; }
        }

        public string Name
        {
            get { return UniqueName; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.System.Object" }; }
        }

        /// <summary>
        /// Null for every category, so no category attributes are listed.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Builds a new one-element array on each read. The action's name must equal
        /// QRFinder.ActionQRFinderName, because QRFinder looks up the action and dispatches on that
        /// name.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                ActionInfo findAction = new ActionInfo(QRFinder.ActionQRFinderName, Resource.FindQR, Resource.FindQR, Resource.Qr_code_image, -1, ToolStripItemDisplayStyle.ImageAndText, false, StandardMenuNames.MenuItemEdit, null, false, Shortcut.None, -1);
                actionInfos.Add(findAction);
                return actionInfos.ToArray();
            }
        }
    }
}
