/*
 * Wraps a server certificate description for display, copying its name and description once at
 * construction; ToString returns the name as the item's text.
 */
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;

namespace Dravodor.JalmeZo.InternetMail.Plugin
{
	/// <summary>
	/// Sertificate desripsion item.
	/// </summary>
	public class SertificateDescriptionItem
	{
		public SertificateDescriptionItem(ServerSertificateDescription description)
		{
			// Values are copied here, so later changes to the source description do not show in
			// this item.
			DisplayName = description.Name;
			Description = description.Description;
		}

		public string DisplayName
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
