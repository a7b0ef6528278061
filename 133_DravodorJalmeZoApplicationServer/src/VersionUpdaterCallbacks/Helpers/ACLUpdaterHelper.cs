using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks.Helpers
{
	/// <summary>Представляет помощник по обновлению ACL'ов.</summary>
	abstract class ACLUpdaterHelper : IVersionUpdaterCallback
	{
		/// <summary>Уведомление о начале обновления.</summary>
		public abstract string MessageBegin { get; }

		/// <summary>Уведомление о завершении обновления.</summary>
		public abstract string MessageEnd { get; }

		/// <summary>Устанавливает ACL'ы для указанного объекта в указанное состояние.</summary>
		/// <param name="iSession">Сессия до хранилища.</param>
		private void _StageOne(ISession iSession)
		{
			System.Diagnostics.Trace.WriteLine(string.Format(MessageBegin, FinalVersion));

			// Inheritance flags are reset to None before the explicit rights are set.
			iSession.ObjectDataManager.AccessControlManager.ChangeInheritance(this.ObjectOIDWithVersion, InheritanceModificationFlags.Reset);

			ACL aclEveryone = new ACL();
			aclEveryone.Read = PermissionState.Allowed;

			ACL aclAdmins = new ACL();
			aclAdmins.Read = PermissionState.Allowed;
			aclAdmins.Modify = PermissionState.Allowed;
			aclAdmins.ModifyAccessRights = PermissionState.Allowed;
			aclAdmins.Delete = PermissionState.Allowed;
			aclAdmins.ChangeOwner = PermissionState.Allowed;
			aclAdmins.CreateChildren = PermissionState.Allowed;
			aclAdmins.DeleteChildren = PermissionState.Allowed;

			// A null field mask is passed here, unlike the other updaters, which each give an
			// explicit mask.
			iSession.ObjectDataManager.AccessControlManager.SetACLs(this.ObjectOIDWithVersion, new[] { AccessControl.Schema.Objects.ActorsDictionaryOID, 
				AccessControl.Schema.Objects.AdministratorsGroupOID }, new[] { aclEveryone, aclAdmins }, null);

			System.Diagnostics.Trace.WriteLine(string.Format(MessageEnd, FinalVersion));
		}

		/// <summary>Обновляет ACL'ы в указанное состояние..</summary>
		public void Update(IVersionUpdaterContext versionUpdater)
		{
			// Only version 0 is handled, so FinalVersion in derived classes is expected to be 1.
			if (versionUpdater.CurrentVersion == 0)
				this._StageOne(versionUpdater.Session);
		}

		/// <summary>Тег свойства, в котором хранится версия.</summary>
		public DS.TPropertyTag VersionTag
		{
			get { return VersionControl.Schema.PropertyTags.Version; }
		}

		/// <summary>Тег старого свойства, в котором хранится версия.</summary>
		public DS.TPropertyTag VersionOldTag
		{
			get { return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Empty; }
		}

		/// <summary>Спецификатор объекта, в котором хранится версия.</summary>
		public abstract DS.OID ObjectOIDWithVersion { get; }

		/// <summary>Номер последней правки в конфигурации объекта.</summary>
		public abstract int FinalVersion { get; }
	}
}
