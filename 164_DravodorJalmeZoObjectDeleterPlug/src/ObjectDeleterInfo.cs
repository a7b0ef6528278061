/*
 * Describes a command plugin to its host: Create supplies a new ObjectDeleter, the properties give
 * its icon, fixed identifier, name and description, and CategoryNames restricts it to the single
 * "JalmeZo.System.Object" category. ActionInfos exposes one action, keyed by
 * ObjectDeleter.ActionRunWizardName and placed in the Tools standard menu, which ties the menu
 * entry back to the command object that Create returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin {
    public class ObjectDeleterInfo : ICommandsExtensionInfo {
        /// <summary>
        /// A new ObjectDeleter is built on every call, so no instance is shared between callers.
        /// </summary>
        public ICommandsExtension Create() {
            return new ObjectDeleter();
        }

        public Image Icon {
            get {
                return Resources.delete;
            }
        }

        /// <summary>
        /// A constant literal, so every call returns the same identifier string.
        /// </summary>
        public string UniqueName {
            get {
                return "{EAF100F5-447A-46ad-B40B-7D49891FFED5}";
            }
        }

        public string Name {
            get {
                return Resources.Name;
            }
        }

        public string Description {
            get {
                return Resources.Desc;
            }
        }

        /// <summary>
        /// A fresh one-element array is built on each read, so changing a returned array has no
        /// effect on later reads.
        /// </summary>
        public string[] CategoryNames {
            get {
                return new string[] { 
        "JalmeZo.System.Object",
      };
            }
        }

        /// <summary>
        /// Returns null, not an empty array, for every category name, so callers must handle null.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName) {
            return null;
        }

        public IActionInfo[] ActionInfos {
            get {
                List<IActionInfo> actions = new List<IActionInfo>();

                // Reuses the plugin's own name, description and icon, so the menu entry matches
                // the plugin metadata.
                ActionInfo action = new ActionInfo(
                  ObjectDeleter.ActionRunWizardName,
                  Resources.Name,
                  Resources.Desc,
                  Resources.delete, //image
                  -1, //image list index
                  ToolStripItemDisplayStyle.ImageAndText,
                  false, //check ok
                  StandardMenuNames.MenuItemTools,  //standard menu name
                  null,
                  false, //check point
                  Shortcut.None,
                  -1);

                actions.Add(action);

                // Rebuilt on each read and always holds exactly one action.
                return actions.ToArray();
            }
        }
    }
}
