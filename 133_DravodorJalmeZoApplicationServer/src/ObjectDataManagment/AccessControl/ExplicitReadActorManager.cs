/*
 * Keeps the explicit read references between actors and one object in step with the actors' ACLs.
 * Analyze is called once per actor and sorts that actor, by its read permission, into pending
 * additions and removals for the explicit-allow and explicit-deny tags. Calculate then applies
 * these batches through the connection. Last, it removes both references from every actor that
 * currently holds one but is not among the actors given to the constructor. Each pending batch is
 * kept as three parallel lists, and the entries at the same index form one reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	class ExplicitReadActorManager
	{
		/// <summary>
		/// Shared one-element tag arrays; every queued entry refers to the same instance, so they
		/// must not be modified.
		/// </summary>
		static TPropertyTag[] _TemplateExpicitDenyToReadObjectsTag = { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.ExpicitDenyToReadObjects };
		static TPropertyTag[] _TemplateExpicitAllowToReadObjectsTag = { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.ExpicitAllowToReadObjects };
		/// <summary>
		/// A single one-element array holding the object OID, shared by every queued entry as that
		/// entry's object list.
		/// </summary>
		OID[][] _TemplateArrayForObjectOID;

		/// <summary>
		/// The full set of actors with an ACL on the object; Calculate uses it to find stale
		/// references.
		/// </summary>
		OID[] _ActorOIDs;

		List<OID> _ExplicitDeniedForReadActorOIDs;
		List<OID[][]> _ExplicitDeniedForReadObjectOIDs;
		List<TPropertyTag[]> _ExplicitDeniedForReadObjectTag;

		List<OID> _ExplicitAllowedForReadActorOIDs;
		List<OID[][]> _ExplicitAllowedForReadObjectOIDs;
		List<TPropertyTag[]> _ExplicitAllowedForReadObjectTag;

		List<OID> _RemoveExplicitDeniedForReadActorOIDs;
		List<OID[][]> _RemoveExplicitDeniedForReadObjectOIDs;
		List<TPropertyTag[]> _RemoveExplicitDeniedForReadObjectTag;

		List<OID> _RemoveExplicitAllowedForReadActorOIDs;
		List<OID[][]> _RemoveExplicitAllowedForReadObjectOIDs;
		List<TPropertyTag[]> _RemoveExplicitAllowedForReadObjectTag;

		public ExplicitReadActorManager(OID objectOID, OID[] actorOIDs)
		{
			this._ActorOIDs = actorOIDs;

			this._TemplateArrayForObjectOID = new OID[][] { new OID[] { objectOID } };

			this._ExplicitDeniedForReadActorOIDs = new List<OID>();
			this._ExplicitDeniedForReadObjectOIDs = new List<OID[][]>();
			this._ExplicitDeniedForReadObjectTag = new List<TPropertyTag[]>();

			this._ExplicitAllowedForReadActorOIDs = new List<OID>();
			this._ExplicitAllowedForReadObjectOIDs = new List<OID[][]>();
			this._ExplicitAllowedForReadObjectTag = new List<TPropertyTag[]>();

			this._RemoveExplicitDeniedForReadActorOIDs = new List<OID>();
			this._RemoveExplicitDeniedForReadObjectOIDs = new List<OID[][]>();
			this._RemoveExplicitDeniedForReadObjectTag = new List<TPropertyTag[]>();

			this._RemoveExplicitAllowedForReadActorOIDs = new List<OID>();
			this._RemoveExplicitAllowedForReadObjectOIDs = new List<OID[][]>();
			this._RemoveExplicitAllowedForReadObjectTag = new List<TPropertyTag[]>();
		}

		/// <summary>
		/// Example: a Denied read queues an add of the deny reference and a removal of the allow
		/// reference for the actor. Allowed does the reverse, and Unspecified queues removal of
		/// both. Any other state queues nothing.
		/// </summary>
		internal void Analyze(ref ACL acl, OID actorOID)
		{
			switch (acl.Read)
			{
				case PermissionState.Denied:
					{
						_ExplicitDeniedForReadActorOIDs.Add(actorOID);
						_ExplicitDeniedForReadObjectOIDs.Add(_TemplateArrayForObjectOID);
						_ExplicitDeniedForReadObjectTag.Add(_TemplateExpicitDenyToReadObjectsTag);

						_RemoveExplicitAllowedForReadActorOIDs.Add(actorOID);
						_RemoveExplicitAllowedForReadObjectOIDs.Add(_TemplateArrayForObjectOID);
						_RemoveExplicitAllowedForReadObjectTag.Add(_TemplateExpicitAllowToReadObjectsTag);
						break;
					}
				case PermissionState.Allowed:
					{
						_ExplicitAllowedForReadActorOIDs.Add(actorOID);
						_ExplicitAllowedForReadObjectOIDs.Add(_TemplateArrayForObjectOID);
						_ExplicitAllowedForReadObjectTag.Add(_TemplateExpicitAllowToReadObjectsTag);

						_RemoveExplicitDeniedForReadActorOIDs.Add(actorOID);
						_RemoveExplicitDeniedForReadObjectOIDs.Add(_TemplateArrayForObjectOID);
						_RemoveExplicitDeniedForReadObjectTag.Add(_TemplateExpicitDenyToReadObjectsTag);
						break;
					}
				case PermissionState.Unspecified:
					{
						_RemoveExplicitAllowedForReadActorOIDs.Add(actorOID);
						_RemoveExplicitAllowedForReadObjectOIDs.Add(_TemplateArrayForObjectOID);
						_RemoveExplicitAllowedForReadObjectTag.Add(_TemplateExpicitAllowToReadObjectsTag);

						_RemoveExplicitDeniedForReadActorOIDs.Add(actorOID);
						_RemoveExplicitDeniedForReadObjectOIDs.Add(_TemplateArrayForObjectOID);
						_RemoveExplicitDeniedForReadObjectTag.Add(_TemplateExpicitDenyToReadObjectsTag);
						break;
					}
			}
		}

		/// <summary>
		/// Each non-empty batch is sent as one call and empty batches are skipped, so a manager
		/// with no analyzed actors only runs the stale-reference cleanup.
		/// </summary>
		internal void Calculate(IConnection connection)
		{
			if (this._ExplicitAllowedForReadActorOIDs.Count > 0)
			{
				connection.AddObjectReferences(
					this._ExplicitAllowedForReadActorOIDs.ToArray(),
					this._ExplicitAllowedForReadObjectTag.ToArray(),
					this._ExplicitAllowedForReadObjectOIDs.ToArray()
				);
			}

			if (this._ExplicitDeniedForReadActorOIDs.Count > 0)
			{
				connection.AddObjectReferences(
					this._ExplicitDeniedForReadActorOIDs.ToArray(), 
					this._ExplicitDeniedForReadObjectTag.ToArray(), 
					this._ExplicitDeniedForReadObjectOIDs.ToArray()
				);
			}

			if (this._RemoveExplicitAllowedForReadActorOIDs.Count > 0)
			{
				connection.RemoveObjectReferences(
					this._RemoveExplicitAllowedForReadActorOIDs.ToArray(),
					this._RemoveExplicitAllowedForReadObjectTag.ToArray(),
					this._RemoveExplicitAllowedForReadObjectOIDs.ToArray()
				);
			}
			
			if (this._RemoveExplicitDeniedForReadActorOIDs.Count > 0)
			{
				connection.RemoveObjectReferences(
					this._RemoveExplicitDeniedForReadActorOIDs.ToArray(),
					this._RemoveExplicitDeniedForReadObjectTag.ToArray(),
					this._RemoveExplicitDeniedForReadObjectOIDs.ToArray()
				);
			}
			
			var tagsArray = new[] {
				Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.ExpicitDenyToReadObjects, 
				Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.ExpicitAllowToReadObjects,
			};
			
			// One object list per tag, each the same one-element object array, so templateArray
			// pairs each of the two tags with the object.
			var templateArray = new OID[tagsArray.Length][]; // allocate array
			for (int s = 0; s < tagsArray.Length; s++)
			{
				templateArray[s] = this._TemplateArrayForObjectOID[0];
			}
			
			//remove refs
			var oldActorOIDs = connection.GetParentObjects(
				this._TemplateArrayForObjectOID[0],
				tagsArray,
				default(TableRestriction),
				true
			).ToDictionary(a => a, a => (object)null);

			// These are actors that reference the object through either tag but are absent from
			// the constructor's actor list. Contains does a linear scan of that array for each
			// one.
			List<OID> oldActorsList = new List<OID>();
			
			foreach (var oldActorOID in oldActorOIDs)
			{
				if (!this._ActorOIDs.Contains(oldActorOID.Key))
				{
					oldActorsList.Add(oldActorOID.Key);
				}
			}

			// Both tags are removed for every stale actor in one call, whichever of the two it
			// actually holds.
			if (oldActorsList != null && oldActorsList.Count > 0)
			{
				connection.RemoveObjectReferences(
					oldActorsList.ToArray(),
					new[] {
						Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.ExpicitDenyToReadObjects, 
						Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.ExpicitAllowToReadObjects
					},
					templateArray
				);
			}
		}
	}
}
