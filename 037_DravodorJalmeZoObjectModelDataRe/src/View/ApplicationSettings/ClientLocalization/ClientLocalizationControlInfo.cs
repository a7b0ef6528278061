/*
 * Registers the client localization page with the global settings host. It supplies the page's
 * key, texts, priority and icon. Each CreateInstance call builds a new ClientLocalizationControl.
 */
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ClientLocalization
{
	class ClientLocalizationControlInfo : IGlobalSettingsInfo
	{
		#region IGlobalSettingsInfo Members

		public string UniqueName
		{
			get
			{
				// The key is the full name of the control type, not of this info class.
				return typeof(ClientLocalizationControl).FullName;
			}
		}

		public string DisplayName
		{
			get
			{
				return Resources.ClientLocalizationText;
			}
		}

		public string Description
		{
			get
			{
				// The description reuses the display text.
				return Resources.ClientLocalizationText;
			}
		}

		public FormPriority Priority
		{
			get
			{
				return ((FormPriority) 2000);
			}
		}

		public Image Image
		{
			get
			{
				return global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.image_Language;
			}
		}

		public IGlobalSettingsControl CreateInstance()
		{
			return new ClientLocalizationControl();
		}

		#endregion
	}
}
