/*
 * Registers the recurrent-tasks page among the global settings, giving its identity, below-normal
 * priority, and text and image from resources, and builds a new RecurrentTasksSettingsControl on
 * each CreateInstance call.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.RecurrentTasks.Plugin.GlobalSettings
{
	public class RecurrentTasksSettingsControlInfo : IGlobalSettingsInfo
	{
		public string UniqueName
		{
			get
			{
				// The full type name is the unique name, so renaming or moving the class changes
				// it.
				return typeof(RecurrentTasksSettingsControlInfo).FullName;
			}
		}

		public FormPriority Priority
		{
			get
			{
				return FormPriority.BelowNormal;
			}
		}

		public string DisplayName
		{
			get
			{
				return Resources.ManagementFormName;
			}
		}

		public Image Image
		{
			get
			{
				return Resources.RecurrentTasksImage;
			}
		}

		public string Description
		{
			get
			{
				return Resources.ManagementFormName;
			}
		}

		public IGlobalSettingsControl CreateInstance()
		{
			return new RecurrentTasksSettingsControl();
		}
	}
}
