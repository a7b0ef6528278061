/*
 * Describes the conversion command extension to the host. Create returns a new
 * ConvertingDifferentTypesOfFieldsCommandExtension, the properties supply its icon, fixed
 * identifier, name, description and single category, and ActionInfos builds one action whose name
 * matches the string the extension uses to find and dispatch it. The action list is rebuilt on
 * each read of ActionInfos.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.CommandExtension
{
	public class ConvertingDifferentTypesOfFieldsCommandExtensionInfo : ICommandsExtensionInfo
	{
		public ICommandsExtension Create()
		{
			return new ConvertingDifferentTypesOfFieldsCommandExtension();
		}

		public Image Icon
		{
			get { return Resources.WizardConvertingImage; }
		}

		public string UniqueName
		{
			get { return "{0F0320DF-9B82-43C0-8BFE-F9869D736D36}"; }
		}

		public string Name
		{
			get { return "ConvertingDifferentTypesOfFieldsCommandExtension"; }
		}

		public string Description
		{
			get { return Resources.WizardConvertingDescription; }
		}

		public string[] CategoryNames
		{
			get { return new string[] { "JalmeZo.System.Object" }; }
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// Returns null for any category name.
			return null;
		}

		public IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo> list = new List<IActionInfo>();

				// The first argument must equal ActionConvertingName, because the extension finds
				// this action and dispatches ActionPerform by that string; the description
				// resource doubles as the action text, and the Tools menu name is given as its
				// menu.
				ActionInfo checkAction = new ActionInfo(
					ConvertingDifferentTypesOfFieldsCommandExtension.ActionConvertingName,
					Resources.WizardConvertingDescription,
					string.Empty,
					Resources.WizardConvertingImage,
					-1,
					ToolStripItemDisplayStyle.ImageAndText,
					false,
					StandardMenuNames.MenuItemTools,
					null,
					false,
					Shortcut.None,
					-1);
				list.Add(checkAction);

				return list.ToArray();
			}
		}
	}
}
