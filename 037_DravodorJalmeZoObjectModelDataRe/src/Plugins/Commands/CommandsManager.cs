/*
 * Supplies the commands extension infos that fit the current category context and that the session
 * configuration marks as displayable. A static constructor registers the access-rights extension
 * with the plugin registry once, before the class is first used. GetCommandsExtensionInfos then
 * queries that registry by category names and filters the result through the configuration.
 */
using System;
using System.Collections.Generic;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.AccessControl;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
	/// <summary>
	/// The category context and the category description holder used below come through the
	/// PluginManagerBase base, filled from the constructor argument.
	/// </summary>
	internal class CommandsManager : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.PluginManagerBase, ICommandsExtInfoManager
	{
		/// <summary>
		/// Runs once, before the class is first used. It registers the access-rights commands
		/// extension for the "JalmeZo.System.Object" category together with its action infos.
		/// </summary>
		static CommandsManager()
		{
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.PluginManagment.AppendCustomCommandsExtensionInfo(
					new CommandsExtensionInfo(typeof(ACLCommandsExtension), 
						ACLCommandsExtension.UniqueName,
						Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.AccessControl.Resource.ManageAccessRights,
						Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.AccessControl.Resource.ManageObjectPermissions,
						Resources.ImageAccept,
						new string[] { "JalmeZo.System.Object" },
						null)
						{
							CustomCommandsExtensionActionInfos = ACLCommandsExtensionActions.ActionInfos,
						});
		}
		public CommandsManager(ICategoryDescriptionHolder categoryDescriptionHolder):base(categoryDescriptionHolder)
		{
		}

		public ICommandsExtensionInfo[] GetCommandsExtensionInfos(bool includeParentCategories)
		{
			ICommandsExtensionInfo[] commandsExtensionInfos;
			// Without a category context, null is passed instead of names derived from the
			// context.
			if (this.CategoryContext == null)
			{
				commandsExtensionInfos = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.PluginManagment.GetCommandsExtensionInfo(null, null);
			}
			else
			{
				// includeParentCategories is handed on to GetExtensionsCategoryNames, which builds
				// the category names used as the filter.
				var extensionCategoryNames = GetExtensionsCategoryNames(includeParentCategories);
				commandsExtensionInfos = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.PluginManagment.GetCommandsExtensionInfo(extensionCategoryNames, null);
			}
			var commandsNames = new List<string>();
			Array.ForEach(commandsExtensionInfos, command => commandsNames.Add(command.UniqueName));
			// The configuration answers for all names in one call. Its flags are read by index, so
			// displayable[i] must line up with commandsExtensionInfos[i] and be at least as long.
			bool[] displayable = this.CategoryDescriptionHolder.Session.Configuration.IsCommandsDisplayable(commandsNames.ToArray());
			var result = new List<ICommandsExtensionInfo>();
			// Example: infos A, B and C with flags true, false, true return A and C, keeping the
			// registry's order.
			for (int i = 0; i < commandsExtensionInfos.Length; i++)
			{
				if (displayable[i])
				{
					result.Add(commandsExtensionInfos[i]);
				}
			}
			return result.ToArray();
		}
	}
}
