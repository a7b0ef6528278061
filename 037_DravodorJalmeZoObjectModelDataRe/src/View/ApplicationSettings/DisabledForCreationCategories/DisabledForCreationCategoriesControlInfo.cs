/*
 * Registers the page for categories disabled for creation with the global settings host. It gives
 * the page's key, name, an empty description, a priority and an icon. Each CreateInstance call
 * returns a new DisabledForCreationCategoriesControl.
 */
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.DisabledForCreationCategories
{
	public class DisabledForCreationCategoriesControlInfo : IGlobalSettingsInfo
	{
		#region IGlobalSettingsInfo Members

		public string UniqueName
		{
			get
			{
				// Unlike the other entries, this key is the info class's own full name rather than
				// the control's.
				return typeof(DisabledForCreationCategoriesControlInfo).FullName;
			}
		}

		public string DisplayName
		{
			get
			{
				return Resource.DisplayName;
			}
		}

		public string Description
		{
			get
			{
				return string.Empty;
			}
		}

		public FormPriority Priority
		{
			get
			{
				return ((FormPriority) 500);
			}
		}

		public Image Image
		{
			get
			{
				return Resource.row_preferences;
			}
		}

		public IGlobalSettingsControl CreateInstance()
		{
			return new DisabledForCreationCategoriesControl();
		}

		#endregion 
	}
}
