/*
 * Describes the tag ID search command to the host: its identifier, display name, the one category
 * it applies to, and a single action placed under the Tools menu. Create hands the host the
 * extension object that carries the command out. The action name is taken from
 * TagIDSearchFreeCommandExtension.ActionTagIDSearchFreeName, the same string the extension uses to
 * look the action up and to recognise it in ActionPerform, which keeps both sides in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.TagIDSearchFree.Plugin.CommandExtension
{
    /// <summary>
    /// Implements ICommandsInfo and ICommandsExtensionInfo what is avaibale to stub for add a tookstrip commands.
    /// </summary>
    public class TagIDSearchFreeCommandEextensionStub : ICommandsExtensionInfo
    {
        #region ICommandsExtensionInfo Members

        
        /// <summary>
        /// Returns a new extension on every call, so each instance keeps its own menu item, session
        /// and installed contexts.
        /// </summary>
        public ICommandsExtension Create()
        {
            return new TagIDSearchFreeCommandExtension();
        }

        public Image Icon
        {
            // No icon is supplied here; the action's picture comes from Resource.find in
            // ActionInfos.
            get { return null; }
        }

        #endregion

        #region IExtensionContextInfo Members

        public string UniqueName
        {
            get { return "{1C8B3943-9246-48e8-AF03-FEF0CB49BAEB}";}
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
            // A new one-element array is built on each read, so a caller changing it does not
            // affect later reads.
            get { return new string[] { "JalmeZo.System.Object" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // No attribute names are given for any category, as null rather than an empty array.
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // Built anew on each read; the list holds exactly one action and is returned as an
                // array.
                List<IActionInfo> infos = new List<IActionInfo>();
                // The display name doubles as short help, no long help or shortcut key is set, and
                // the item shows image and text under the standard Tools menu; a menu merge index
                // of -1 is the value InstallCommands treats as append at the end.
                ActionInfo info = new ActionInfo(TagIDSearchFreeCommandExtension.ActionTagIDSearchFreeName,
                                                 Name, //ShortHelp
                                                 String.Empty, //LongHelp
                                                 Resource.find, // image
                                                 -1, //imageIndex
                                                  ToolStripItemDisplayStyle.ImageAndText, //displayStyle
                                                  false, //is separator
                                                  StandardMenuNames.MenuItemTools, //menuPath
                                                  null, //mergeSubItems
                                                  false, //shortCutKeyEnabled
                                                  Shortcut.None, //shortCutKey
                                                  -1 //menuMergeIndex
                                                 );

                 infos.Add(info);
                return infos.ToArray();
            }
        }

        #endregion
    }
}
