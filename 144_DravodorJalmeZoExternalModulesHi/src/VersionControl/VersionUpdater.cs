/*
 * Moves the History module's settings object and its entry folders to the access-rights layout of
 * version 3. The properties tell the caller which object carries a version, under which tag
 * (current or old), and which version is final. Update sends any CurrentVersion from 0 to 2
 * through one private routine, which sets the settings object's ACLs, puts every entry folder
 * under the entry storage and finally writes 3 back to the context. The session holder and server
 * instance name are set once in the constructor; the first supplies the managers and the second is
 * used only in trace messages.
 */
using System;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.History.Properties;
using Dravodor.JalmeZo.ExternalModules.History.Schema;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using EntrySchema = Dravodor.JalmeZo.ExternalModules.History.Schema.Entry;

namespace Dravodor.JalmeZo.ExternalModules.History.VersionControl
{
	/// <summary>
	/// History module's implementation of <see cref="IVersionUpdaterCallback"/>.
	/// </summary>
	internal class VersionUpdater : IVersionUpdaterCallback
	{
		#region Fields

		/// <summary>
		/// Source of the ObjectAccessControlManager and ObjectDataManager used for every change
		/// made by the update.
		/// </summary>
		private SessionHolder _SessionHolder;
		private string _ServerInstanceName;

		#endregion



		#region Construction

		/// <summary>
		/// Initializes a new instance of <see cref="VersionUpdater"/> class.
		/// </summary>
		/// <param name="sessionHolder"><see cref="SessionHolder"/> which encapsulates
		/// server session objects.</param>
		/// <param name="serverInstanceName">Name of the current server instance.</param>
		public VersionUpdater(SessionHolder sessionHolder, string serverInstanceName)
		{
			_SessionHolder = sessionHolder;
			_ServerInstanceName = serverInstanceName;
		} // VersionUpdater(...)

		#endregion






		#region IVersionUpdaterCallback

		/// <summary>
		/// Updates exernal module to next version.
		/// </summary>
		/// <param name="versionUpdater"><see cref="IVersionUpdaterContext"/> which holds 
		/// necessary information for updating and also executes version update.</param>
		public void Update(IVersionUpdaterContext versionUpdater)
		{
			// Any version outside 0 to 2, such as 3, matches no case, so the context is left
			// unchanged.
			switch (versionUpdater.CurrentVersion)
			{
				case 0:
				case 1:
				case 2:
					_UpdateToSecondVersion(versionUpdater);
					break;
			}
		} // Update(...)

		/// <summary>
		/// Gets object OID with versioning support.
		/// </summary>
		public DS.OID ObjectOIDWithVersion
		{
			get { return Settings.Object.OID; }
		} // ObjectOIDWithVersion


		/// <summary>
		/// Gets object final version.
		/// </summary>
		public int FinalVersion
		{
			// Matches the value the private routine writes to CurrentVersion on both of its exit
			// paths.
			get { return 3; }
		} // FinalVersion


		/// <summary>
		/// The <see cref="TPropertyTag"/> which represents version of current object.
		/// </summary>
		public TPropertyTag VersionTag
		{
			get { return ApplicationServer.VersionControl.Schema.PropertyTags.Version; }
		} // VersionTag


		/// <summary>
		/// The <see cref="TPropertyTag"/> which represents old version(3.2.X and before) 
		/// of current object.
		/// </summary>
		public TPropertyTag VersionOldTag
		{
			// A new tag is parsed from this text on every get.
			get { return PropertyTag.FromString("0x37100003"); }
		} // VersionOldTag



		#endregion






		#region Private methods

		/// <summary>
		/// Update method to the final version.
		/// </summary>
		/// <remarks>
		/// Update:
		/// - set access rights of the History settings object
		/// - add all history entry folders as children of the entry storage and make them inherit its access rights
		/// </remarks>
		private void _UpdateToSecondVersion(IVersionUpdaterContext versionUpdater)
		{
			TraceSources.History.Instance.TraceInformation(Resources.UpdatingToVersionStarted, EventFormatter.Time, _ServerInstanceName, FinalVersion);
			// Reset is applied only when GetInheritance reports inheritance as on, so an object
			// that is already detached is not touched.
			if (_SessionHolder.ObjectAccessControlManager.GetInheritance(Settings.Object.OID))
			{
				_SessionHolder.ObjectAccessControlManager.ChangeInheritance(Settings.Object.OID, ApplicationServer.ObjectDataManagment.AccessControl.InheritanceModificationFlags.Reset);
			}
			var actors = _SessionHolder.ObjectAccessControlManager.GetActors(Settings.Object.OID);
			// Only the first entry equal to the actors dictionary is removed; the loop stops
			// there.
			if (actors.Length > 0)
			{
				for (int i = 0; i < actors.Length; i++)
				{
					if (actors[i].IsEquals(AccessControlSchema.Objects.ActorsDictionaryOID))
					{
						_SessionHolder.ObjectAccessControlManager.RemoveActor(Settings.Object.OID, AccessControlSchema.Objects.ActorsDictionaryOID);
						break;
					}
				}
			}
			// Administrators get all eight permissions on the settings object.
			var administratorsGroupInitialAcl = new ACL
			{
				ChangeOwner = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed,
				CreateChildren = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed,
				Delegate = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed,
				Delete = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed,
				DeleteChildren = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed,
				Modify = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed,
				ModifyAccessRights = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed,
				Read = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed
			};
			// Operators get read permission only.
			var operatorGroupInitialAcl = new ACL
			{
				Read = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed
			};
			// The three arrays are parallel, so entry i of each belongs to the same actor:
			// administrators get their ACL with every field applied, and operators get theirs with
			// only Read applied. The arrays must keep the same length and order.
			_SessionHolder.ObjectAccessControlManager.SetACLs(
				Settings.Object.OID,
				new[] 
				{ 
					AccessControlSchema.Objects.AdministratorsGroupOID, 
					OperatorsGroup.OID 
				},
				new[] 
				{ 
					administratorsGroupInitialAcl, 
					operatorGroupInitialAcl 
				},
				new[]
				{
					ACL.Fields.All,
					ACL.Fields.Read
				});

			// Collects the parents of objects whose category property equals the entry category,
			// which are the folders that hold entries.
			var entriesFolders = _SessionHolder.ObjectDataManager.GetParents(new[] { EntrySchema.Category.OID }, new[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID }, default(DS.TableRestriction), true, true);
			TraceSources.History.Instance.TraceInformation(Resources.EntriesCount, EventFormatter.Time, entriesFolders.Length);
			// With no folders, the version is still set to 3, but the method returns before the
			// finished trace.
			if (entriesFolders.Length == 0)
			{
				versionUpdater.CurrentVersion = 3;
				return;
			}
			TraceSources.History.Instance.TraceInformation(Properties.Resource.UpdatingAccessRights, EventFormatter.Time, _ServerInstanceName, entriesFolders.Length);
			// All folders are added to the storage in one call before the loop. If this call
			// throws, the method ends before CurrentVersion is set, so the version stays as it
			// was.
			_SessionHolder.ObjectDataManager.AddChildren(Schema.EntryStorage.Object.OID, Schema.EntryStorage.Attributes.Entries.Tag, entriesFolders);
			for (int i = 0; i < entriesFolders.Length; i++)
			{
				// Each folder has its own try block, so a failure is traced and the remaining
				// folders are still processed. The version becomes 3 even when some folders
				// failed.
				try
				{
					// The parent is set before inheritance is turned on, so the folder inherits
					// from the entry storage.
					_SessionHolder.ObjectAccessControlManager.SetParent(entriesFolders[i], Schema.EntryStorage.Object.OID);
					_SessionHolder.ObjectAccessControlManager.ChangeInheritance(entriesFolders[i], ApplicationServer.ObjectDataManagment.AccessControl.InheritanceModificationFlags.Set);
					// Only when the update starts from version 2 are these three actors removed
					// from each folder, so the folder keeps only the rights it inherits.
					if (versionUpdater.CurrentVersion == 2)
					{
					   _SessionHolder.ObjectAccessControlManager.RemoveActors(entriesFolders[i],
					                                                          new[]
					                                                          	{
					                                                          		AccessControlSchema.Objects.ActorsDictionaryOID,
					                                                          		AccessControlSchema.Objects.AdministratorsGroupOID,
					                                                          		OperatorsGroup.OID
					                                                          	});
					}
				}
				catch (Exception ex)
				{
					string categoryName;
					// Looking up the display name can fail too; it falls back to an empty string
					// so the error trace is still written.
					try
					{
						categoryName = _SessionHolder.ObjectDataManager.GetObjectDisplayString(entriesFolders[i]);
					}
					catch
					{
						categoryName = string.Empty;
					}
					TraceSources.History.Instance.TraceError(Properties.Resource.ErrorWhileUpdatingAccessRights, EventFormatter.Time, _ServerInstanceName, categoryName, ApplicationServer.Converters.OID.ToString(entriesFolders[i]), ex.ToString());
				}
			}
			// Starting from 0, 1 or 2, the context reads 3 afterwards, equal to FinalVersion, so
			// Update has nothing more to do.
			versionUpdater.CurrentVersion = 3;
			TraceSources.History.Instance.TraceInformation(Resources.UpdatingToVersionFinished, EventFormatter.Time, _ServerInstanceName, FinalVersion);
		} // _UpdateToSecondVersion(...)

		#endregion
	} // class VersionUpdater
} // namespace
