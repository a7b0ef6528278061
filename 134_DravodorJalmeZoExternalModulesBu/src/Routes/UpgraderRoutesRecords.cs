/*
 * Brings the routes storage object up to a recorded schema version. Upgrade reads the integer
 * Version property, runs _UpdateTo1 when it is 0, and writes the new version back only if that
 * step succeeded. The only step grants a full ACL on the storage to the actors dictionary.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	public class UpgraderRoutesRecords : IDisposable
	{
		private ISession _SessionHolder;

		public UpgraderRoutesRecords(ISession session)
		{
			_SessionHolder = session;
		}

		public void Upgrade()
		{
			// RoutesStorage.OID is both the object whose version is tracked and the folder whose
			// ACL is changed.
			OID objectVersion = RoutesStorage.OID;
			int ver = _GetVersion(objectVersion);

			int currentVersion = ver;

			// Versions 1 and above need no work; currentVersion counts successful steps.
			if (ver == 0)
			{
				if (_UpdateTo1(objectVersion))
					currentVersion++;
			}

			if (currentVersion != ver)
				_SetVersion(currentVersion, objectVersion);
		}

		/// <summary>
		/// A failure is traced and reported by false, so the version is not raised to 1 and this step is
		/// retried.
		/// </summary>
		private bool _UpdateTo1(OID folderOID)
		{
			//выдать права на хранилище маршрутов для "Все пользователи системы"
			try
			{
				ACL newMaskACL = new ACL();

				newMaskACL.Read = PermissionState.Allowed;
				newMaskACL.ChangeOwner = PermissionState.Allowed;
				newMaskACL.CreateChildren = PermissionState.Allowed;
				newMaskACL.Delegate = PermissionState.Allowed;
				newMaskACL.Delete = PermissionState.Allowed;
				newMaskACL.DeleteChildren = PermissionState.Allowed;
				newMaskACL.Modify = PermissionState.Allowed;
				newMaskACL.ModifyAccessRights = PermissionState.Allowed;

				// All bits set, so every ACL field is marked as changed.
				ACL.Fields changeMask = unchecked((ACL.Fields)(0xFFFFFFFF));

				this._SessionHolder.ObjectDataManager.AccessControlManager.SetACLs(
					folderOID,
					new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
					new ACL[] { newMaskACL },
					new ACL.Fields[] { changeMask });
				return true;
			}
			catch (Exception ex)
			{
				TraceSources.Main.Instance.TraceError(ex.ToString());
				return false;
			}
		}

		private void _SetVersion(int version, OID objectVersion)
		{
			// Written as a single Version property, the same tag _GetVersion reads.
			this._SessionHolder.ObjectDataManager.SetProperties(objectVersion, new ObjectProperty[]{ObjectPropertyBuilder.Create(
				(int)version,
				Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version
				)});
		}
		private int _GetVersion(OID objectVersion)
		{

			ObjectProperty[] properties = this._SessionHolder.ObjectDataManager.GetProperties(objectVersion, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version });

			// A missing property, or a value that is not a long, reads as version 0.
			if (properties != null && properties[0].Value.Discriminator == DS.ptLong.ConstVal)
				return (int)properties[0].Value.GetlVal();
			else
				return 0;
		}


		/// <summary>
		/// Holds nothing to release; the session is not disposed here.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
