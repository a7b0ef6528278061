/*
 * Builds the action list this access control command extension registers. The list holds one
 * action, named by ACLCommandsExtension.ActionConfigObjectACLName. It uses the permission resource
 * strings and the ImageSetupObjectACL image, is shown as image and text, is tied to the standard
 * File menu name and has no keyboard shortcut.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.AccessControl
{
    public static class ACLCommandsExtensionActions
    {
        /// <summary>
        /// A new list and array are built on every read, so each caller gets its own array and
        /// changing it does not affect later reads.
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            get { return new List<IActionInfo>()
                            {
                                new ActionInfo(ACLCommandsExtension.ActionConfigObjectACLName,
                                               Resource.Permissons,
                                               Resource.ManagePermissions,
                                               Properties.Resources.ImageSetupObjectACL,
                                               -1,
                                               ToolStripItemDisplayStyle.ImageAndText,
                                               false,
                                               StandardMenuNames.MenuItemFile,
                                               null,
                                               false,
                                               Shortcut.None,
                                               -1)
                            }.ToArray();
            }
        }
    }
}
