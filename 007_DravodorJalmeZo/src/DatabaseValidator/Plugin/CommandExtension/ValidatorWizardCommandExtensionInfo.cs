/*
 * Describes the validator command extension to the host. Create returns a new
 * ValidatorWizardCommandExtension, the properties give its icon, fixed identifier, name,
 * description and single category, and ActionInfos builds, on each read, one action named
 * ValidatorWizardCommandExtension.ActionCheckName so the extension can find and dispatch it by
 * that string.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.CommandExtension
{
	public class ValidatorWizardCommandExtensionInfo : ICommandsExtensionInfo
	{
		public ICommandsExtension Create()
		{
			return new ValidatorWizardCommandExtension();
		}

		public Image Icon
		{
			get { return Resources.checks; }
		}

		public string UniqueName
		{
			get { return "{BFFF708D-2DD9-4dcb-9714-C0C7CA49BD06}"; }
		}

		public string Name
		{
			get { return "ValidatorWizard"; }
		}

		public string Description
		{
			get { return Resources.COMMAND_EXTENSION_DESCRIPTION; }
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

				// Apart from the action name, text and image, the arguments match those of the
				// conversion action, including the Tools menu name.
				ActionInfo checkAction = new ActionInfo(
					ValidatorWizardCommandExtension.ActionCheckName,
					Resources.ACTION_TEXT,
					string.Empty,
					Resources.checks,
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
