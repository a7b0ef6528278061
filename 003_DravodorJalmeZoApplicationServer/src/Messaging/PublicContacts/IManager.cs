using System;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.PublicContacts
{
	/// <summary>
	/// Publishes contacts folders to other users; Messaging.IManager exposes it through its
	/// PublicContacts property. The params user arrays may be empty: a call with no users passes an
	/// empty array.
	/// </summary>
	public interface IManager
	{
		/// <summary>
		/// Publish folder to the specified list of users
		/// </summary>
		/// <param name="folderOID">Folder OID</param>
		/// <param name="usersOIDs">User OIDs the folder should be published to</param>
		void PublishFolder(DS.OID folderOID, params DS.OID[] usersOIDs);

		/// <summary>
		/// Unpublish folder for the specified users the folder was published to
		/// </summary>
		/// <param name="folderOID">Folder OID</param>
		/// <param name="usersOIDs">User OIDs to whom the folder should be unpublised</param>
		void UnPublishFolder(DS.OID folderOID, params DS.OID[] usersOIDs);

		/// <summary>
		/// Gets OIDs of all the users the folder was published to
		/// </summary>
		/// <param name="folderOID">Folder OID</param>
		/// <returns>Array of the folder actors OIDs</returns>
		DS.OID[] GetFolderActors(DS.OID folderOID);

		/// <summary>
		/// Gets the contacts folders of the specified users
		/// </summary>
		/// <param name="usersOIDs">Users OIDs</param>
		/// <returns>Array of the user contacts folders OIDs</returns>		
		DS.OID[] GetUsersContactsFolder(params DS.OID[] usersOIDs);
	}
}
