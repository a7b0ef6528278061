/*
 * Describes the web client's logo with fixed values: an image without text, at position index 1,
 * that links to the object browser.
 */
namespace JalmeZo.Web.ObjectBrowser.Models.Logo
{
	internal class LogoInfo : Modules.Logo.ILogoInfo
	{
		#region IBaseFormInfo Members

		public string Name { get { return "JalmeZo Web"; } }

		public string Description { get { return "JalmeZo Web"; } }

		public string UniqueName { get { return "JalmeZoWebLogoInfo"; } }

		#endregion

		#region LogoInfo Members

		/// <summary>
		/// The icon path is relative to the site root, as is the redirect URL.
		/// </summary>
		public string Icon { get { return "/Content/images/logo-small.png"; } }

		public int PositionIndex { get { return 1; } }

		public string LogoRedirectUrl { get { return "/ObjectBrowser/"; } }

		public bool ShowImage { get { return true; } }

		public bool ShowText { get { return false; } }

		#endregion
	}
}
