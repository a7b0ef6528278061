/*
 * Describes the clipboard command plugin to the host and creates a new ClipboardCommandExtension
 * on each Create call. It declares two actions, copy and cut. Their standard names are the ones
 * ClipboardCommandExtension looks up in InstallCommands and dispatches on in ActionPerform.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using System.Windows.Forms;
using System.Drawing;

namespace Dravodor.JalmeZo.Clipboard.Plugin
{
    public class ClipboardCommandExtensionStub : ICommandsExtensionInfo
    {
        #region ICommandsExtensionInfo Members

        public ICommandsExtension Create()
        {
            return new ClipboardCommandExtension();
        }

        public System.Drawing.Image Icon
        {
            get { return Resources.paste; }
        }
        public string UniqueName
        {
            get { return "{F3FB5E5C-228C-4314-A5BE-511D3DD0DFE5}"; }
        }

        public string Name
        {
            get { return Resources.Name; }
        }


        public string Description
        {
            get { return Resources.Description; }
        }



        public string[] CategoryNames
        {
            // The plugin is registered for a single category name, built into a new array on each
            // read.
            get { return new string[] { "JalmeZo.System.Object" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category name, so no attribute names are declared.
            return null;
        }

        /// <summary>
        /// Builds a new array on every read, with copy first and cut second. Both go under the File
        /// menu with Shortcut.None, so neither gets a keyboard shortcut.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get 
            {
                List<IActionInfo> result = new List<IActionInfo>();


                // The same resource text fills both the display text and the description; the cut
                // action below does the same with its own text.
                ActionInfo actionCopy = new ActionInfo( StandardActionNames.ActionEditCopy,
                                                         Resources.CopyText,
                                                         Resources.CopyText,
                                                         Resources.copy,
                                                         -1,
                                                         ToolStripItemDisplayStyle.ImageAndText,
                                                         false,
                                                         StandardMenuNames.MenuItemFile,
                                                         null,
                                                         false,
                                                         Shortcut.None,
                                                         -1
                                                       );
                
                result.Add( actionCopy );

                ActionInfo actionCut = new ActionInfo( StandardActionNames.ActionEditCut,
                                                         Resources.CutText,
                                                         Resources.CutText,
                                                         Resources.cut,
                                                         -1,
                                                         ToolStripItemDisplayStyle.ImageAndText,
                                                         false,
                                                         StandardMenuNames.MenuItemFile,
                                                         null,
                                                         false,
                                                         Shortcut.None,
                                                         -1
                                                       );

                result.Add(actionCut);
                

                return result.ToArray();
            }
        }


        #endregion
    }
}
