/*
 * Reacts to object data events on departments by keeping their associated users and folders in
 * step. Added and deleted rows pass their container tags through two user checks, which test the
 * parents' categories against the Department category and hand the matching departments to the
 * shared UserUpdater. Deletions also strip LinkedEmployee references to removed children, and then
 * the FoldersUpdater receives the same event. Modified rows go only through the trackable-tag
 * check. The category lookup runs at most once per check and only when some tag matches, so events
 * that touch no relevant tag cost no category query.
 */
namespace Dravodor.JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2
{
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.DepartmentManagement2.FoldersUpdate;
	using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

	internal class Controller : EventControllerBaseNoSubscribe
	{
		#region Private data members
		FoldersUpdater	_FoldersUpdater;
		UserUpdater		_UserUpdater;
		#endregion
		
		#region Constructors
		public Controller(Dravodor.JalmeZo.ApplicationServer.ISession session) : base(session, "DepartmentManagement2.Controller", Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance)
		{
			_UserUpdater = new UserUpdater(session);
			_FoldersUpdater = new FoldersUpdater(session);
		}
		#endregion
		#region Accessors
		/// <summary>
		/// Gives other code the same UserUpdater instance that the event handlers drive.
		/// </summary>
		internal UserUpdater	UserUpdater { get { return _UserUpdater; } }
		#endregion
		#region Private methods
		/// <summary>
		/// Collects the parents whose container tag is the acting-actors tag and whose category is
		/// or inherits from Department, then updates their users with the ContainerTags flag; all
		/// three arrays are index-aligned per event.
		/// </summary>
		private void _ProcessActingActors(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags)
		{
			OIDSet users = new OIDSet();

			bool[] areDepartments = null;

			for (int i = 0; i < containerTags.Length; i++)
			{
				if (PropertyTag.Equals(containerTags[i], this._UserUpdater.Tags[(int)UserUpdater.TagsIndex.ActingActors]))
				{
					// Computed lazily once for the whole batch: the category array is compared
					// pairwise against an equal-length array filled with the Department category,
					// so areDepartments[i] answers for parentCategoryOIDs[i].
					if (areDepartments == null)
						areDepartments = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(
																parentCategoryOIDs,
																DS.OIDExtensions.CreateArray(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID, parentCategoryOIDs.Length));

					if (!areDepartments[i])
						continue;

					users.Add(parentOIDs[i]);
				}
			}

			// No update call is made when nothing matched.
			if (users.Count != 0)
				_UserUpdater.UpdateAssociatedUsers(users.ToArray(), UserUpdater.UpdateFlags.ContainerTags);
		}

		/// <summary>
		/// Finds the objects that link to removed children through LinkedEmployee and removes those
		/// links.
		/// </summary>
		private void _ProcessUserDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{
			OIDSet deletedOIDs = new OIDSet();

			// events and objectOIDs are index-aligned; only eChildRemoved entries count, so any
			// other deletion event leaves deletedOIDs unchanged.
			for (int i = 0; i < events.Length; i++)
			{
				if (events[i].Info.Discriminator == DS.Events.EventTypeEnum.eChildRemoved)
					deletedOIDs.Add(objectOIDs[i]);
			}

			if (deletedOIDs.Count == 0)
				return;

			var parents = _Session.ObjectDataManager.GetParents(
															deletedOIDs.ToArray(),
															new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag },
															true);

			if (parents == null)
				return;

			// Three parallel lists with one slot per removal: the object to change, the attribute
			// on it, and the OIDs to remove from that attribute, shaped as arrays of arrays for
			// RemoveChildren; e.g. ParentOID P with first child D yields D, [LinkedEmployee],
			// [[P]].
			var objectsToCharge = new System.Collections.Generic.List<DS.OID>();
			var tagsToCHarge = new System.Collections.Generic.List<DS.TPropertyTag[]>();
			var oidsToCharge = new System.Collections.Generic.List<DS.OID[][]>();

			for (int i = 0; i < parents.Length; i++)
			{
				// Entries with no linking object are skipped; only the first OID of the first
				// children group is used, so each entry contributes at most one removal.
				if (parents[i].Children == null || parents[i].Children.Length == 0 || parents[i].Children[0].OIDs == null || parents[i].Children[0].OIDs.Length == 0)
					continue;

				Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance.TraceVerbose(Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.DepartmentManagement2.Resources.RemovingRefToAssociatedUser, DS.OIDExtensions.ToStringRepresentation(parents[i].ParentOID));

				objectsToCharge.Add(parents[i].Children[0].OIDs[0]);
				tagsToCHarge.Add(new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag });
				oidsToCharge.Add(new[] { new[] { parents[i].ParentOID } });
			}

			if (objectsToCharge.Count == 0)
				return;

			_Session.ObjectDataManager.RemoveChildren(objectsToCharge.ToArray(), tagsToCHarge.ToArray(), oidsToCharge.ToArray());
		}
		#endregion

		#region event handlers
		/// <summary>
		/// User updates run before the folders updater sees the event.
		/// </summary>
		protected override void _OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
		{
			_ProcessAssociatedUsersConatinerEvents(parentOIDs, parentCategoryOIDs, containerTags);
			_ProcessActingActors(parentOIDs, parentCategoryOIDs, containerTags);

			_FoldersUpdater.OnRowsAdded(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events);
		}

		protected override void _OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{
			_ProcessAssociatedUsersConatinerEvents(parentOIDs, parentCategoryOIDs, containerTags);
			_ProcessActingActors(parentOIDs, parentCategoryOIDs, containerTags);
			// Deletions also clear LinkedEmployee links, still before the folders updater runs.
			_ProcessUserDeleted(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);

			_FoldersUpdater.OnRowsDeleted(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);
		}

		/// <summary>
		/// Modified rows already carry per-object tag lists, so they go straight to the
		/// trackable-tag check with no container or deletion handling.
		/// </summary>
		protected override void _OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
		{
			_ProcessAssociatedUsers(objectOIDs, objectCategoryOIDs, modifiedTags);
		}

		/// <summary>
		/// Wraps each container tag in a one-element array so container events can reuse the
		/// per-object tag path, with the parent OIDs acting as the objects; tags [A, B] become
		/// [[A], [B]].
		/// </summary>
		private void _ProcessAssociatedUsersConatinerEvents(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[] containerTags)
		{
			var tagsHierarchy = new DS.TPropertyTag[containerTags.Length][];
			for (int i = 0; i < containerTags.Length; i++)
				tagsHierarchy[i] = new[] { containerTags[i] };

			_ProcessAssociatedUsers(objectOIDs, objectCategoryOIDs, tagsHierarchy);
		}

		private void _ProcessAssociatedUsers(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags)
		{
			OIDSet oidToUpdate = new OIDSet();

			bool[] areDepartments = null;

			// modifiedTags must have at least as many entries as objectOIDs.
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				for (int j = 0; j < modifiedTags[i].Length; j++)
				{
					// The first trackable tag decides: the object is added if it is a department,
					// and the inner loop ends either way, so each object is queued at most once.
					if (_UserUpdater.UserTrackableTags.ContainsKey(modifiedTags[i][j]))
					{
						if (areDepartments == null)
							areDepartments = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(
																	objectCategoryOIDs,
																	DS.OIDExtensions.CreateArray(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID, objectCategoryOIDs.Length));

						if (!areDepartments[i])
							break;
					
						oidToUpdate.Add(objectOIDs[i]);
						break;
					}
				}
			}

			if (oidToUpdate.Count != 0)
				_UserUpdater.UpdateAssociatedUsers(oidToUpdate.ToArray(), UserUpdater.UpdateFlags.SimpleTags);
		}
		#endregion

		#region Layouts
		/// <summary>
		/// Disposes the folders updater only when disposing is true, then lets the base class
		/// release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && _FoldersUpdater != null)
				_FoldersUpdater.Dispose();

			base.Dispose(disposing);
		}
		#endregion
	}
}
