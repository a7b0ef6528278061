/*
 * Brings the actors dictionary to version 3 by resetting its permission inheritance and writing
 * two ACL entries. Administrators get full rights. The actors dictionary entry gets read access
 * plus creating and deleting children under the address hierarchy tag.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks
{
	/// <summary>Обновляет словарь пользователей и групп.</summary>
	class UsersNGroupsDictionaryVersionUpdater : IVersionUpdaterCallback
	{
		private const int _FinalVersion = 3;

		// Обновление словаря пользователей и групп.
		public void Update(IVersionUpdaterContext versionUpdater)
		{
			// Starting versions 0, 1 and 2 all run the same single update. Any other version does
			// nothing.
			switch (versionUpdater.CurrentVersion)
			{
				case 0:
				case 1:
				case 2:
					this._UpdateVersion(versionUpdater);
					break;
			}
		}

		/// <summary>Номер объекта, в котором хранится номер версии.</summary>
		public DS.OID ObjectOIDWithVersion
		{
			get { return AccessControl.Schema.Objects.ActorsDictionaryOID; }
		}

		/// <summary>Конечная версия обновлений контроля версий.</summary>
		public int FinalVersion
		{
			get { return _FinalVersion; }
		}

		public DS.TPropertyTag VersionTag
		{
			get { return Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version; }
		}

		public DS.TPropertyTag VersionOldTag
		{
			get { return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Empty; }
		}

		/// <summary>Обновляет права, устанавливаемые непосредственно на спецификатор пользователя и группы.</summary>
		/// <param name="versionUpdater">Помощник обновления.</param>
		private void _UpdateVersion(IVersionUpdaterContext versionUpdater)
		{
			// Both trace messages report the final version, 3, not the version being upgraded.
			System.Diagnostics.Trace.WriteLine(string.Format(Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks.Resource.UpdateStarted, _FinalVersion));

			var acm = versionUpdater.Session.ObjectDataManager.AccessControlManager;

			// Inheritance is reset before the explicit ACLs are written to the same object.
			acm.ChangeInheritance(this.ObjectOIDWithVersion, InheritanceModificationFlags.Reset);

			ACL aclAdmins = new ACL();
			aclAdmins.Read = PermissionState.Allowed;
			aclAdmins.Modify = PermissionState.Allowed;
			aclAdmins.ModifyAccessRights = PermissionState.Allowed;
			aclAdmins.Delete = PermissionState.Allowed;
			aclAdmins.ChangeOwner = PermissionState.Allowed;
			aclAdmins.CreateChildren = PermissionState.Allowed;
			aclAdmins.DeleteChildren = PermissionState.Allowed;

			ACL aclUsers = new ACL();
			aclUsers.Read = PermissionState.Allowed;
			aclUsers.AllowedPropertyTagsForChildCreation = new[] { ObjectWithAddresses.AddressHierarchyTag };
			aclUsers.AllowedPropertyTagsForChildDeletion = new[] { ObjectWithAddresses.AddressHierarchyTag };

			var tagsForAdminsGroup = ACL.Fields.Read | ACL.Fields.ModifyAccessRights | ACL.Fields.Modify | ACL.Fields.DeleteChildren | 
				ACL.Fields.Delete | ACL.Fields.CreateChildren | ACL.Fields.ChangeOwner;

			var tagsForUsers = ACL.Fields.Read | ACL.Fields.AllowedPropertyTagsForChildCreation | ACL.Fields.AllowedPropertyTagsForChildDeletion;

			// Actors, ACLs and field masks are parallel arrays. The administrators' mask leaves
			// out the allowed child tag fields, and the actors dictionary mask includes only read
			// and the two address hierarchy lists.
			acm.SetACLs(ObjectOIDWithVersion, new[] { AccessControl.Schema.Objects.AdministratorsGroupOID, AccessControl.Schema.Objects.ActorsDictionaryOID }, new [] { aclAdmins, aclUsers }, 
				new[] { tagsForAdminsGroup, tagsForUsers });

			System.Diagnostics.Trace.WriteLine(string.Format(Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks.Resource.UpdateFinished, _FinalVersion));
		}
	}
}
