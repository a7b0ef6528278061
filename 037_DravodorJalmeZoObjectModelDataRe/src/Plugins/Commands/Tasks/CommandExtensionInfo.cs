/*
 * Describes the run-now command to its host and creates a new CommandExtension on each call to
 * Create. It is bound to the task category and reports no actions and no category attribute names.
 */
using Schema = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.Tasks
{
	internal class CommandExtensionInfo : ICommandsExtensionInfo
	{
		#region IExtensionContextInfo Member

		public ICommandsExtension Create()
		{
			return new CommandExtension();
		}

		/// <summary>
		/// The command builds its own run-now action, so it declares none here.
		/// </summary>
		public IActionInfo[] ActionInfos
		{
			get { return null; }
		}

		public System.Drawing.Image Icon
		{
			get
			{
				return Properties.Resources.ImageUpdate;
			}
		}

		public string UniqueName
		{
			get
			{
				return CommandExtension.UniqueName;
			}
		}

		public string Name
		{
			get
			{
				return Resources.Name;
			}
		}

		public string Description
		{
			get
			{
				return Resources.Desc;
			}
		}

		public string[] CategoryNames
		{
			get
			{
				// This one category name is the only binding the extension declares.
				return new string[] { Schema.Categories.TaskCategoryUniqName };
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		#endregion
	}
}
