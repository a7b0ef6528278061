/*
 * Registers the OID finder with the host. Create returns a new command extension, and the other
 * properties give its identity, icon, category and the two actions it offers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.OIDFinder.Plugin;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Resource = Dravodor.JalmeZo.OIDFinder.Plugin.Resource;

namespace Dravodor.JalmeZo.OIDFinder.Plugin {
    public class OIDFinderCommandExtensionStub : ICommandsExtensionInfo {
        public ICommandsExtension Create() {
            return new OIDFinderCommandExtension();
        }

        public System.Drawing.Image Icon {
            get { return Resource.Search; }
        }

        public string UniqueName {
            get { return "{9FC1B73C-3EDF-4ee3-B62E-3D436ED4A076}"; }
        }

        public string Name {
            get { return Resource.Name; }
        }

        public string Description {
            get { return Resource.Description; }
        }

        public string[] CategoryNames {
            get { return new string[] { "JalmeZo.System.Object" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName) {
            // Returns null for every category, so the extension declares no category attributes.
            return null;
        }

        public IActionInfo[] ActionInfos {
            get {
                // Builds two action descriptors whose unique names are the extension's constants,
                // so ActionPerform can dispatch them. The Find entry names the standard Edit menu,
                // while the hidden-props entry passes null there and so has no main-menu location.
                List<IActionInfo> actions = new List<IActionInfo>();
                ActionInfo action = new ActionInfo(OIDFinderCommandExtension.ActionFindName, Resource.Name, Resource.Description,
                    Resource.Search, -1, ToolStripItemDisplayStyle.ImageAndText, false, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemEdit, null, false, Shortcut.None, -1);
                actions.Add(action);
                action = new ActionInfo(OIDFinderCommandExtension.ActionHiddenPropsName, Resource.HiddenPropsText, Resource.HiddenPropsDesc,
                    Resource.Props, -1, ToolStripItemDisplayStyle.ImageAndText, false, null, null, false, Shortcut.None, -1);
                actions.Add(action);
                return actions.ToArray();
            }
        }
    }
}
