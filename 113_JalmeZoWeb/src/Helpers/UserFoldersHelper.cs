/*
 * Picks the folder to open first for the current user and returns its OID in string form. A
 * per-user cookie wins when the client settings enable returning to the previous page and the
 * cookie is non-empty. Otherwise the order is the Inbox messaging folder, but only if the private
 * root is set and readable, then the private root, then the public root.
 */
namespace JalmeZo.Web.Helpers
{
	using System.Web;

	using DS;

	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.Messaging;
	using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
	using Dravodor.JalmeZo.ObjectModel.Data;

	public class UserFoldersHelper
	{
		private readonly IJalmeZoSession _JalmeZoSession;
		private readonly WebClientSettings _WebClientSettings;
		private readonly HttpCookieCollection _Cookies;

		public UserFoldersHelper(IJalmeZoSession jalmeZoSession, WebClientSettings webClientSettings, HttpCookieCollection cookies)
		{
			_JalmeZoSession = jalmeZoSession;
			_WebClientSettings = webClientSettings;
			_Cookies = cookies;
		}

		/// <summary>
		/// Vráti posledne otvorený folder
		/// </summary>
		public string LastOpenFolderOID
		{
			get
			{
				if (_WebClientSettings.ReturnToPreviousPage)
				{
					// The cookie name ends with the acting user's OID, so users who share a
					// browser keep separate last folders. The value is returned as stored, without
					// being parsed.
					HttpCookie lastFolderOIDCoolie = _Cookies.Get("fd_web_last_tree_item_" + _JalmeZoSession.ActAsUserOID.ToStringRepresentation());
					if (lastFolderOIDCoolie != null && !string.IsNullOrEmpty(lastFolderOIDCoolie.Value))
					{
						return lastFolderOIDCoolie.Value;
					}
				}

				// Spristupni Messages priecinok
				DS.OID defaultFolderOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

				if (!_JalmeZoSession.UserPrivateRootOID.IsEmptyOrUnspecified() && _JalmeZoSession.ObjectDataManager.AccessControlManager.CanIReadObjects(new[] { _JalmeZoSession.UserPrivateRootOID })[0])
				{
					defaultFolderOID = _JalmeZoSession.Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
					if (defaultFolderOID.IsEmptyOrUnspecified())
					{
						defaultFolderOID = _JalmeZoSession.UserPrivateRootOID;
					}
				}

				// Reached when the private root is empty or unreadable, and also when both the
				// Inbox and the private root come back empty.
				if (defaultFolderOID.IsEmptyOrUnspecified())
				{
					defaultFolderOID = _JalmeZoSession.UserPublicRootOID;
				}

				return defaultFolderOID.ToStringRepresentation();
			}
		}
	}
}
