/*
 * Describes the tasks settings page to the global settings host. Its unique name is this class's
 * full type name, its caption, description and image come from resources, and its priority is
 * normal. CreateInstance returns a new TasksSettingsControl on each call.
 */
using System.Drawing;
using Dravodor.JalmeZo.EDMS.Plugins.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;

namespace Dravodor.JalmeZo.EDMS.Plugins.GlobalSettings
{
	public class TasksSettingsControlInfo : IGlobalSettingsInfo
	{
		public string UniqueName => typeof(TasksSettingsControlInfo).FullName;

	    public string DisplayName => Resources.TasksGlobalSettinsControlText;

	    public string Description => Resources.TasksGlobalSettinsControlDescription;

	    public FormPriority Priority => FormPriority.Normal;

	    public Image Image => Resources.image_TaskSettings;

	    public IGlobalSettingsControl CreateInstance()
		{
			return new TasksSettingsControl();
		}
	}
}
