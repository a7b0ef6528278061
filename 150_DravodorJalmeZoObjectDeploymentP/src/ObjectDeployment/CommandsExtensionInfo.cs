/*
 * Describes the object deployment extension to the host. Create hands out a new CommandsExtension,
 * and ActionInfos registers one action under the same name that CommandsExtension looks up and
 * dispatches on, with resource texts, an image, the standard tools menu name and a Ctrl+D
 * shortcut. The remaining members give a fixed unique name, one category and the same resource
 * string as both name and description.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment
{
	public class CommandsExtensionInfo : ICommandsExtensionInfo
	{
		#region ICommandsExtensionInfo Members

		public ICommandsExtension Create() {
			// Each call yields a separate instance, each with its own record of installed
			// contexts.
			return new CommandsExtension();
		}

		public IActionInfo[] ActionInfos {
			get {
				// The list is rebuilt on every get, so each caller receives a new array holding
				// one entry.
				List<IActionInfo> actionInfos = new List<IActionInfo>();

				// The first argument must equal CommandsExtension.ActionObjectDeployCommandName,
				// or the lookup in InstallCommands and the check in ActionPerform will not match.
				ActionInfo objectDeployActionInfo = new ActionInfo(CommandsExtension.ActionObjectDeployCommandName, 
				                                                   Resource.ObjectDeployment,
				                                                   Resource.ObjectImportExport, 
				                                                   Resource.ImageAsmManagment,
				                                                   -1,
				                                                   ToolStripItemDisplayStyle.ImageAndText, 
				                                                   false, 
				                                                   StandardMenuNames.MenuItemTools, 
				                                                   null, 
				                                                   false,
				                                                   Shortcut.CtrlD,
				                                                   -1);		


				actionInfos.Add(objectDeployActionInfo);

				return actionInfos.ToArray();
			}
		}

		#endregion

		#region IExtensionContextInfo Members

		public Image Icon {
			get { return Resource.ImageAsmManagment; }
		}

		public string Name {
			get { return Resource.ObjectImportExport; }
		}

		public string UniqueName {
			get { return "Object Deployment"; }
		}

		public string Description {
			get { return Resource.ObjectImportExport; }
		}

		#endregion

		#region ICommandsInfo Members

		public string[] CategoryNames {
			get {
				return new string[] { "JalmeZo.System.Object" };
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName) {
			// No attribute names are given for any category.
			return null;
		}
		#endregion
	}
}
