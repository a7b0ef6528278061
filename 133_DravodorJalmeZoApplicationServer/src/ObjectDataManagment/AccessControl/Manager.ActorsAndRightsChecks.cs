/*
 * Manages each object's explicit access lists and answers per-user rights checks. ResetACLs and
 * RemoveActors follow one path under a write transaction: check that the caller may change the
 * ACL, edit the object's explicit user and group entries, serialize them, clear the ACL cache,
 * recalculate inherited ACLs from the parent, queue change events and commit. The Can* methods
 * compile an effective ACL for one user over many objects through GetCompiledACLInfo and map it to
 * one flag per object. ReCalculateObjectACLForActors and SetOwnerInternal do bulk upkeep after
 * group membership or ownership changes, splitting the work over several transactions.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	partial class Manager
		: MarshalByRefObject
		, IAccessControlManagerComplex
		, IUserManagmentFactory
	{
		/// <summary>
		/// Replaces the object's whole explicit ACL with the given actor/ACL pairs, so any actor
		/// that had an explicit entry and is missing from actorOIDs loses it and gets a removal
		/// event. The result has one flag per actor: true when the actor was recognised as a user
		/// or a group and stored, false for any other identity. Both arrays must be non-null and of
		/// equal length; actorOIDs must also be non-empty.
		/// </summary>
		public bool[] ResetACLs(DS.OID objectOID, DS.OID[] actorOIDs, ACL[] infoACLs)
		{
			if (actorOIDs == null || actorOIDs.Length == 0)
				throw new ArgumentNullException("actorOIDs");
			if (infoACLs == null)
				throw new ArgumentNullException("infoACLs");
			if (infoACLs.Length != actorOIDs.Length)
				throw new ArgumentException("infoACLs.Length != actorOIDs.Length");

			// The write lock covers reading the old ACL, writing the new one and recalculating the
			// children, so all of it commits or rolls back together.
			using (TransactionLocker transactionLocker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Write))
			{
				bool[] res = new bool[actorOIDs.Length];

				DS.OID ownerOID = GetOwner(objectOID);
				// The owner and members of the administrators group skip the ValidateChangeACL
				// check; anyone else must pass it.
				if (!Converters.OID.Equals(Connection.UserOID, ownerOID) &&
					!_UserManager.IsUserInGroup(Connection.UserOID, ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID))
					ValidateChangeACL(objectOID);

				// распознование
				ActorIdentity[] actorIdentities = WhatAre(actorOIDs);

				// Built from scratch rather than copied from the old ACL, which is what makes this
				// a full replacement and not a merge.
				ActorsACLs newActorsACL = new ActorsACLs();
				// обработка
				ExplicitReadActorManager explicitReadActorManager = new ExplicitReadActorManager(objectOID, actorOIDs);
				for (int i = 0; i < actorIdentities.Length; ++i)
				{
					// Passed by ref, so Analyze may rewrite the caller's infoACLs element before
					// it is copied into an InternalACL below.
					explicitReadActorManager.Analyze(ref infoACLs[i], actorOIDs[i]);

					switch (actorIdentities[i])
					{
						case ActorIdentity.Group:
							newActorsACL.GroupACLs[actorOIDs[i]] = new InternalACL(infoACLs[i]);
							break;
						case ActorIdentity.User:
							newActorsACL.UserACLs[actorOIDs[i]] = new InternalACL(infoACLs[i]);
							break;
						// continue skips the res[i] = true line, so an actor that is neither a
						// user nor a group stays false and is not stored.
						default: continue;
					}

					res[i] = true;
				}
				explicitReadActorManager.Calculate(transactionLocker.Connection);

				// The old explicit entries are read here, before they are overwritten, because the
				// event code below compares old and new rights per actor.
				ObjectInformation objectInfo = GetObjectACLs(new DS.OID[] { objectOID })[0];
				ActorsACLs oldActorsACL = objectInfo.ACLs.ExplicitActorsACLs;

				// обновление инфы
				objectInfo.ACLs.ExplicitActorsACLs = newActorsACL;
				// The cache is cleared after the new data is written, so later reads reload the
				// stored ACL and not the old cached one.
				objectInfo.ACLs.Serialize(objectOID, transactionLocker.Connection);

				// очищение кэша
				ACLCache.ClearObjectACLs(new DS.OID[] { objectOID });

				// пересчет изменений
				CalculateObjectACL(objectInfo.ParentOID, null, new DS.OID[] { objectOID }, null, null, true);

				//events
				if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
				{
					// Loaded lazily and at most once: the first branch that needs the category
					// fills it, and the later branches reuse it.
					DS.OID? objectCategoryOID = null;
					List<DS.Events._Event> events = new List<DS.Events._Event>();
					// A single event object is reused; each branch sets its author fields once and
					// then sets the payload before adding it to the list.
					DS.Events._Event _event = new DS.Events._Event();
					_event.AuthorInfo.AgentId = RoleManager.ActAsUserOID;
					_event.ActingAuthorInfo.AgentId = RoleManager.ActingUserOID;
					_event.AuthorSessionID = USID;

					// Modification events are built only when the new ACL has at least one entry.
					// When it is empty, only the removal sections below produce events.
					if (newActorsACL.UserACLs.Count != 0 || newActorsACL.GroupACLs.Count != 0)
					{
						DS.Events.ObjectACLModified eObjectACLModified = new DS.Events.ObjectACLModified();
						eObjectACLModified.AffectedObjectId = objectOID;
						objectCategoryOID = _CategoriesManager.GetObjectsCategory(new DS.OID[] { objectOID })[0];
						Converters.OID.SetNullableCategoryOID(ref eObjectACLModified.AffectedObjectCategory, objectCategoryOID.Value);

						// добавление и модификация
						List<DS.ACLAccessInfo> newAllowedAccessRights = new List<DS.ACLAccessInfo>();
						List<DS.ACLAccessInfo> newDeniedAccessRights = new List<DS.ACLAccessInfo>();
						List<DS.ACLAccessInfo> oldAllowedAccessRights = new List<DS.ACLAccessInfo>();
						List<DS.ACLAccessInfo> oldDeniedAccessRights = new List<DS.ACLAccessInfo>();
						List<DS.TPropertyTag> addedDeniedPropertyTagsForChildCreation = new List<DS.TPropertyTag>();
						List<DS.TPropertyTag> removedDeniedPropertyTagsForChildCreation = new List<DS.TPropertyTag>();
						List<DS.TPropertyTag> addedDeniedPropertyTagsForChildDeletion = new List<DS.TPropertyTag>();
						List<DS.TPropertyTag> removedDeniedPropertyTagsForChildDeletion = new List<DS.TPropertyTag>();
						#region получение новых и измененных полномочий для пользователей
						// For each user in the new ACL, the eight lists are cleared and refilled.
						// When the user also had an old entry, the ten-argument FillAccessRights
						// splits the old and new ACLs into old and new allowed and denied rights
						// and into added and removed denied tags. Otherwise the short overload
						// fills only the new rights and the added tags, so the old and removed
						// arrays stay empty.
						foreach (KeyValuePair<DS.OID, InternalACL> pair in newActorsACL.UserACLs)
						{
							eObjectACLModified.AffectedAgent.AgentId = pair.Key;
							newAllowedAccessRights.Clear();
							newDeniedAccessRights.Clear();
							oldAllowedAccessRights.Clear();
							oldDeniedAccessRights.Clear();
							addedDeniedPropertyTagsForChildCreation.Clear();
							removedDeniedPropertyTagsForChildCreation.Clear();
							addedDeniedPropertyTagsForChildDeletion.Clear();
							removedDeniedPropertyTagsForChildDeletion.Clear();

							InternalACL oldACL;
							if (oldActorsACL.UserACLs.TryGetValue(pair.Key, out oldACL))
								Converters.ACLs.FillAccessRights(pair.Value.ACL, oldACL.ACL, oldAllowedAccessRights, oldDeniedAccessRights, newAllowedAccessRights, newDeniedAccessRights,
									addedDeniedPropertyTagsForChildCreation, removedDeniedPropertyTagsForChildCreation, addedDeniedPropertyTagsForChildDeletion, removedDeniedPropertyTagsForChildDeletion);
							else
								Converters.ACLs.FillAccessRights(pair.Value.ACL, newAllowedAccessRights, newDeniedAccessRights, addedDeniedPropertyTagsForChildCreation, addedDeniedPropertyTagsForChildDeletion);

							{
								eObjectACLModified.OldAllowedAccessRights = oldAllowedAccessRights.ToArray();
								eObjectACLModified.OldDeniedAccessRights = oldDeniedAccessRights.ToArray();
								eObjectACLModified.NewAllowedAccessRights = newAllowedAccessRights.ToArray();
								eObjectACLModified.NewDeniedAccessRights = newDeniedAccessRights.ToArray();
								eObjectACLModified.AddedDeniedPropertyTagsForChildCreation = addedDeniedPropertyTagsForChildCreation.ToArray();
								eObjectACLModified.RemovedDeniedPropertyTagsForChildCreation = removedDeniedPropertyTagsForChildCreation.ToArray();
								eObjectACLModified.AddedDeniedPropertyTagsForChildDeletion = addedDeniedPropertyTagsForChildDeletion.ToArray();
								eObjectACLModified.RemovedDeniedPropertyTagsForChildDeletion = removedDeniedPropertyTagsForChildDeletion.ToArray();

								_event.Info.SetaObjectACLModified(eObjectACLModified);
								events.Add(_event);
							}
						}
						#endregion
						#region получение новых и измененных полномочий для групп
						// Same diff as the user loop above, applied to groups and looked up in the
						// old GroupACLs.
						foreach (KeyValuePair<DS.OID, InternalACL> pair in newActorsACL.GroupACLs)
						{
							eObjectACLModified.AffectedAgent.AgentId = pair.Key;
							newAllowedAccessRights.Clear();
							newDeniedAccessRights.Clear();
							oldAllowedAccessRights.Clear();
							oldDeniedAccessRights.Clear();
							addedDeniedPropertyTagsForChildCreation.Clear();
							removedDeniedPropertyTagsForChildCreation.Clear();
							addedDeniedPropertyTagsForChildDeletion.Clear();
							removedDeniedPropertyTagsForChildDeletion.Clear();

							InternalACL oldACL;
							if (oldActorsACL.GroupACLs.TryGetValue(pair.Key, out oldACL))
								Converters.ACLs.FillAccessRights(pair.Value.ACL, oldACL.ACL, oldAllowedAccessRights, oldDeniedAccessRights, newAllowedAccessRights, newDeniedAccessRights,
									addedDeniedPropertyTagsForChildCreation, removedDeniedPropertyTagsForChildCreation, addedDeniedPropertyTagsForChildDeletion, removedDeniedPropertyTagsForChildDeletion);
							else
								Converters.ACLs.FillAccessRights(pair.Value.ACL, newAllowedAccessRights, newDeniedAccessRights, addedDeniedPropertyTagsForChildCreation, addedDeniedPropertyTagsForChildDeletion);

							{
								eObjectACLModified.OldAllowedAccessRights = oldAllowedAccessRights.ToArray();
								eObjectACLModified.OldDeniedAccessRights = oldDeniedAccessRights.ToArray();
								eObjectACLModified.NewAllowedAccessRights = newAllowedAccessRights.ToArray();
								eObjectACLModified.NewDeniedAccessRights = newDeniedAccessRights.ToArray();
								eObjectACLModified.AddedDeniedPropertyTagsForChildCreation = addedDeniedPropertyTagsForChildCreation.ToArray();
								eObjectACLModified.RemovedDeniedPropertyTagsForChildCreation = removedDeniedPropertyTagsForChildCreation.ToArray();
								eObjectACLModified.AddedDeniedPropertyTagsForChildDeletion = addedDeniedPropertyTagsForChildDeletion.ToArray();
								eObjectACLModified.RemovedDeniedPropertyTagsForChildDeletion = removedDeniedPropertyTagsForChildDeletion.ToArray();

								_event.Info.SetaObjectACLModified(eObjectACLModified);
								events.Add(_event);
							}
						}
						#endregion
					}
					#region удаление
					// Every actor that had an old explicit user entry and is absent from the new
					// one yields a user-removed event. The category is fetched here if no
					// modification event has loaded it yet.
					DS.Events.ObjectACLParticipatingUserRemoved eObjectACLParticipatingUserRemoved = new DS.Events.ObjectACLParticipatingUserRemoved();
					eObjectACLParticipatingUserRemoved.AffectedObjectId = objectOID;
					foreach (KeyValuePair<DS.OID, InternalACL> pair in oldActorsACL.UserACLs)
						if (!newActorsACL.UserACLs.ContainsKey(pair.Key))
						{
							if (objectCategoryOID == null)
								objectCategoryOID = _CategoriesManager.GetObjectsCategory(new DS.OID[] { objectOID })[0];
							Converters.OID.SetNullableCategoryOID(ref eObjectACLParticipatingUserRemoved.AffectedObjectCategory, objectCategoryOID.Value);

							eObjectACLParticipatingUserRemoved.RemovedUser.AgentId = pair.Key;
							_event.Info.SetaObjectACLParticipatingUserRemoved(eObjectACLParticipatingUserRemoved);
							events.Add(_event);
						}

					// Same as the user section, for groups present in the old ACL and missing from
					// the new one.
					DS.Events.ObjectACLParticipatingGroupRemoved eObjectACLParticipatingGroupRemoved = new DS.Events.ObjectACLParticipatingGroupRemoved();
					eObjectACLParticipatingGroupRemoved.AffectedObjectId = objectOID;
					foreach (KeyValuePair<DS.OID, InternalACL> pair in oldActorsACL.GroupACLs)
						if (!newActorsACL.GroupACLs.ContainsKey(pair.Key))
						{
							if (objectCategoryOID == null)
								objectCategoryOID = _CategoriesManager.GetObjectsCategory(new DS.OID[] { objectOID })[0];
							Converters.OID.SetNullableCategoryOID(ref eObjectACLParticipatingGroupRemoved.AffectedObjectCategory, objectCategoryOID.Value);

							eObjectACLParticipatingGroupRemoved.RemovedGroup.AgentId = pair.Key;
							_event.Info.SetaObjectACLParticipatingGroupRemoved(eObjectACLParticipatingGroupRemoved);
							events.Add(_event);
						}
					#endregion

					_EventsQueueManager.Send(events);
				}

				// Cleared a second time, after CalculateObjectACL and the event generation, so
				// nothing cached during those steps outlives the commit.
				ACLCache.ClearObjectACLs(new DS.OID[] { objectOID });

				transactionLocker.CommitTransaction();

				return res;
			}
		}
		/// <summary>
		/// Removes the listed actors from the object's explicit ACL. res[i] is true only when the
		/// actor was a user or group that actually had an explicit entry. The explicit read
		/// references between the object and the actors are removed for every listed actor, whether
		/// or not it had an entry. When nothing was removed, the method commits at once and skips
		/// serialization, recalculation and events.
		/// </summary>
		public bool[] RemoveActors(DS.OID objectOID, params DS.OID[] actorOIDs)
		{
			if (actorOIDs == null || actorOIDs.Length == 0)
				throw new ArgumentNullException("contentOIDs");

			using (TransactionLocker transactionLocker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Write))
			{
				bool[] res = new bool[actorOIDs.Length];

				// Same permission rule as in ResetACLs: the owner and administrators-group members
				// bypass ValidateChangeACL.
				DS.OID ownerOID = GetOwner(objectOID);
				if (!Converters.OID.Equals(Connection.UserOID, ownerOID) &&
					!_UserManager.IsUserInGroup(Connection.UserOID, ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID))
					ValidateChangeACL(objectOID);

				ActorIdentity[] actorIdentities = WhatAre(actorOIDs);
				ObjectInformation rowInformation = GetObjectACLs(new DS.OID[] { objectOID })[0];
				ActorsACLs actorsACLs = rowInformation.ACLs.ExplicitActorsACLs;
				bool acceptChanges = false;
				for (int i = 0; i < actorIdentities.Length; ++i)
				{
					switch (actorIdentities[i])
					{
						case ActorIdentity.Group:
							// Dictionary.Remove returns false when the key is absent, which
							// becomes the per-actor result.
							res[i] = actorsACLs.GroupACLs.Remove(actorOIDs[i]);
							break;
						case ActorIdentity.User:
							res[i] = actorsACLs.UserACLs.Remove(actorOIDs[i]);
							break;
					}
					if (res[i])
						acceptChanges = true;
				}
				// удалить readers
				DS.OID[][] rowOIDss = new DS.OID[][] { new DS.OID[] { objectOID } };
				DS.OID[][][] rowOIDsss = new DS.OID[actorOIDs.Length][][];
				DS.TPropertyTag[][] pTagss = new DS.TPropertyTag[actorOIDs.Length][];
				DS.TPropertyTag[] pTags = new DS.TPropertyTag[] {
					Schema.PropertyTags.ExpicitAllowToReadObjects,
					Schema.PropertyTags.ExpicitDenyToReadObjects,
				};
				for (int i = 0; i < pTagss.Length; ++i)
				{
					pTagss[i] = pTags;
					rowOIDsss[i] = rowOIDss;
				}
				transactionLocker.Connection.RemoveObjectReferences(actorOIDs, pTagss, rowOIDsss);


				// The early commit still keeps the read-reference removal done above.
				if (!acceptChanges)
				{
					transactionLocker.CommitTransaction();
					return res;
				}

				rowInformation.ACLs.Serialize(objectOID, transactionLocker.Connection);

				// очищение кэша
				ACLCache.ClearObjectACLs(new DS.OID[] { objectOID });

				// пересчет изменений
				CalculateObjectACL(rowInformation.ParentOID, null, new DS.OID[] { objectOID }, null, null, true);

				//events
				if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
				{
					List<DS.Events._Event> events = new List<DS.Events._Event>();
					DS.OID? objectCategoryOID = null;
					DS.Events._Event _event = new DS.Events._Event();
					_event.AuthorInfo.AgentId = RoleManager.ActAsUserOID;
					_event.ActingAuthorInfo.AgentId = RoleManager.ActingUserOID;
					_event.AuthorSessionID = USID;

					DS.Events.ObjectACLParticipatingUserRemoved eObjectACLParticipatingUserRemoved = new DS.Events.ObjectACLParticipatingUserRemoved();
					eObjectACLParticipatingUserRemoved.AffectedObjectId = objectOID;

					DS.Events.ObjectACLParticipatingGroupRemoved eObjectACLParticipatingGroupRemoved = new DS.Events.ObjectACLParticipatingGroupRemoved();
					eObjectACLParticipatingGroupRemoved.AffectedObjectId = objectOID;

					// Events are raised only for actors whose entry was really removed, so res[i]
					// filters them. The category is fetched on the first such actor and written
					// into both event payloads at once.
					for (int i = 0; i < actorIdentities.Length; ++i)
						switch (actorIdentities[i])
						{
							case ActorIdentity.Group:
								if (res[i])
								{
									if (objectCategoryOID == null)
									{
										objectCategoryOID = _CategoriesManager.GetObjectsCategory(new DS.OID[] { objectOID })[0];
										Converters.OID.SetNullableCategoryOID(ref eObjectACLParticipatingUserRemoved.AffectedObjectCategory, objectCategoryOID.Value);
										Converters.OID.SetNullableCategoryOID(ref eObjectACLParticipatingGroupRemoved.AffectedObjectCategory, objectCategoryOID.Value);
									}

									eObjectACLParticipatingGroupRemoved.RemovedGroup.AgentId = actorOIDs[i];
									_event.Info.SetaObjectACLParticipatingGroupRemoved(eObjectACLParticipatingGroupRemoved);

									events.Add(_event);
								}
								break;
							case ActorIdentity.User:
								if (res[i])
								{
									if (objectCategoryOID == null)
									{
										objectCategoryOID = _CategoriesManager.GetObjectsCategory(new DS.OID[] { objectOID })[0];
										Converters.OID.SetNullableCategoryOID(ref eObjectACLParticipatingUserRemoved.AffectedObjectCategory, objectCategoryOID.Value);
										Converters.OID.SetNullableCategoryOID(ref eObjectACLParticipatingGroupRemoved.AffectedObjectCategory, objectCategoryOID.Value); 
									}

									eObjectACLParticipatingUserRemoved.RemovedUser.AgentId = actorOIDs[i];
									_event.Info.SetaObjectACLParticipatingUserRemoved(eObjectACLParticipatingUserRemoved);

									events.Add(_event);
								}
								break;
						}
					
					_EventsQueueManager.Send(events);
				}

				transactionLocker.CommitTransaction();

				return res;
			}
		}

		/// <summary>
		/// Single-actor form of RemoveActors. It throws when the actor had no explicit user or
		/// group entry on the object.
		/// </summary>
		public void RemoveActor(DS.OID objectOID, DS.OID actorOID)
		{
			if (!(RemoveActors(objectOID, new DS.OID[] { actorOID }))[0])
				throw new ApplicationException(ObjectDataManagment.Resource.UnavailableRemoveActorForObject);
		}
		#region IAccessControlManager
		#region Члены IManager

		/// <summary>
		/// Returns one flag per delegatee.
		/// </summary>
		public bool[] RemoveDelegatees(DS.OID objectOID, DS.OID delegatorOID, params DS.OID[] delegateeToRemoveOIDs)
		{
			throw new JalmeZoException("The method or operation is not implemented.");
		}

		public void RemoveDelegatee(DS.OID objectOID, DS.OID delegatorOID, DS.OID delegateeOID)
		{
			if (!(RemoveDelegatees(objectOID, delegatorOID, new DS.OID[] { delegateeOID }))[0])
				throw new ApplicationException(ObjectDataManagment.Resource.UnavailableRemoveActorFromDelegatePermissions);
		}
		public void SetDelegatedACL(DS.OID objectOID, DS.OID delegatorOID, DS.OID delegateeOID, ACL infoACL)
		{
			throw new JalmeZoException("The method or operation is not implemented.");
		}

		/// <summary>
		/// Returns a jagged array indexed as [user][object], one CanReadObjects call per user. An
		/// empty or null user list gives an empty outer array, not an exception.
		/// </summary>
		public bool[][] CanUsersReadObjects(DS.OID[] userOIDs, DS.OID[] objectOIDs)
		{
			if (userOIDs == null || userOIDs.Length == 0)
				return new bool[0][];

			// создание массива для результатов
			bool[][] results = new bool[userOIDs.Length][];

			// обработка
			for (int i = 0; i < userOIDs.Length; ++i)
				results[i] = CanReadObjects(userOIDs[i], objectOIDs);

			//возврат результата
			return results;
		}
		/// <summary>
		/// The administrator user is answered true for every object without reading any ACLs. For
		/// everyone else, the objects are checked in batches of at most 10000 OIDs. For example,
		/// 25000 objects give batches of 10000, 10000 and 5000, and each batch's CanRead flags are
		/// copied back at offset i. An empty or null list returns an empty array.
		/// </summary>
		public bool[] CanReadObjects(DS.OID userOID, params DS.OID[] objectIDs)
		{
			if (objectIDs == null || objectIDs.Length == 0)
				return new bool[0];
			bool[] res = new bool[objectIDs.Length];
			if (DS.OIDExtensions.IsEquals(userOID, ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
			{
				for (int i = 0; i < res.Length; ++i)
					res[i] = true;
				return res;
			}

			int limit = 10000;
			for (int i = 0; i < res.Length; i += limit)
			{
				int count = Math.Min(limit, res.Length - i);
				if (count == 0)
					break;
				DS.OID[] tmpOIDs = new DS.OID[count];
				System.Array.Copy(objectIDs, i, tmpOIDs, 0, count);
				InternalACL[] oras = GetCompiledACLInfo(userOID, tmpOIDs);
				for (int j = 0; j < count; ++j)
					res[i + j] = oras[j].CanRead;
			}

			return res;
		}

		public bool[] CanIModifyAccessRights(params DS.OID[] objectIDs)
		{
			return CanModifyAccessRights(CurrentUserOID, objectIDs);
		}

		/// <summary>
		/// True when the object exists and either the compiled ACL grants the right to modify
		/// access rights or the user is the object's owner. Objects that do not exist stay false.
		/// Unlike CanReadObjects, an empty or null list throws.
		/// </summary>
		public bool[] CanModifyAccessRights(DS.OID userOID, params DS.OID[] objectIDs)
		{
			if (objectIDs == null || objectIDs.Length == 0)
				throw new ArgumentNullException("objectIDs");

			bool[] res = new bool[objectIDs.Length];

			// обработка
			InternalACL[] compiledACLs = GetCompiledACLInfo(userOID, objectIDs);
			for (int i = 0; i < compiledACLs.Length; ++i)
			{
				InternalACL compiledACL = compiledACLs[i];

				// Owner lookup happens only for existing objects that lack the compiled right, so
				// GetOwner runs once per such object.
				if (!compiledACL.ObjectNotExists)
				{
					if (compiledACL.CanModifyAccessRights)
						res[i] = true;
					else if (DS.OIDExtensions.IsEquals(GetOwner(objectIDs[i]), userOID))
						res[i] = true;
				}
			}

			//возврат результата
			return res;
		}
		public bool[] CanIReadObjects(params DS.OID[] objectIDs)
		{
			return CanReadObjects(CurrentUserOID, objectIDs);
		}

		/// <summary>
		/// True only for existing objects whose compiled ACL grants delete. There is no owner
		/// fallback here, unlike CanModifyAccessRights.
		/// </summary>
		public bool[] CanDeleteObjects(DS.OID userOID, params DS.OID[] objectIDs)
		{
			if (objectIDs == null || objectIDs.Length == 0)
				throw new ArgumentNullException("objectIDs");

			bool[] res = new bool[objectIDs.Length];

			// обработка
			InternalACL[] compiledACLs = GetCompiledACLInfo(userOID, objectIDs);
			for (int i = 0; i < compiledACLs.Length; ++i)
			{
				InternalACL compiledACL = compiledACLs[i];

				if (!compiledACL.ObjectNotExists)
				{
					if (compiledACL.CanDelete)
						res[i] = true;
				}

			}

			//возврат результата
			return res;
		}
		public bool[] CanIDeleteObjects(params DS.OID[] objectIDs)
		{
			return CanDeleteObjects(CurrentUserOID, objectIDs);
		}

		/// <summary>
		/// True only for existing objects whose compiled ACL grants modify. Owners get no extra
		/// right here either.
		/// </summary>
		public bool[] CanModifyObjects(DS.OID userOID, params DS.OID[] objectIDs)
		{
			if (objectIDs == null || objectIDs.Length == 0)
				throw new ArgumentNullException("objectIDs");

			bool[] res = new bool[objectIDs.Length];

			// обработка
			InternalACL[] compiledACLs = GetCompiledACLInfo(userOID, objectIDs);
			for (int i = 0; i < compiledACLs.Length; ++i)
			{
				InternalACL compiledACL = compiledACLs[i];

				if (!compiledACL.ObjectNotExists)
				{
					if (compiledACL.CanModify)
						res[i] = true;
				}

			}

			//возврат результата
			return res;
		}

		public bool[] CanIModifyObjects(params DS.OID[] objectIDs)
		{
			return CanModifyObjects(CurrentUserOID, objectIDs);
		}

		/// <summary>
		/// Checks every user in UserManagment.Users against the single object under one read
		/// transaction. users[i][0] is that user's only result, and the kept OIDs follow the order
		/// of the user list.
		/// </summary>
		public DS.OID[] GetReadAllowedUsers(DS.OID oid)
		{
			using (TransactionLocker transactionLocker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Read))
			{
				DS.OID[] userOIDs = UserManagment.Users;
				bool[][] users = CanUsersReadObjects(userOIDs, new DS.OID[] { oid });
				// формирование результата
				List<DS.OID> userOIDsList = new List<DS.OID>();
				for (int i = 0; i < users.Length; ++i)
					if (users[i][0])
						userOIDsList.Add(userOIDs[i]);

				return userOIDsList.ToArray();
			}
		}

		/// <summary>
		/// Throws instead of returning null, so event code that reads ActAsUserOID fails here when
		/// no role manager is set.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.IManager RoleManager
		{
			get
			{
				if (_RoleManager == null)
					throw new InvalidOperationException("_RoleManager == null");

				return _RoleManager;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Recomputes inherited ACLs for all objects that carry an explicit read allow or deny
		/// reference to the affected actors. Each group is expanded with every group from
		/// GetGroupAllGroup except ActorsDictionaryOID. actorOIDs are expanded with their
		/// GetGroupActors result only when groupOIDs is null. The matching objects are grouped by
		/// parent, and each parent is recalculated for just those children.
		/// </summary>
		public void ReCalculateObjectACLForActors(DS.OID[] actorOIDs, DS.OID[] groupOIDs)
		{
			// All actors = actorOIDs + groupOIDs + groupOIDs all group + actorOIDs groups
			Dictionary<DS.OID, object> actorOIDsDictionary = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
			if (groupOIDs != null)
				for (int j = 0; j < groupOIDs.Length; ++j)
				{
					actorOIDsDictionary[groupOIDs[j]] = null;
					DS.OID[] groupAllGroupOIDs = ActorsAssistant.GetGroupAllGroup(groupOIDs[j]);
					if (groupAllGroupOIDs != null && groupAllGroupOIDs.Length != 0)
						foreach (DS.OID groupAllGroupOID in groupAllGroupOIDs)
							if (!Converters.OID.Equals(groupAllGroupOID, ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
								actorOIDsDictionary[groupAllGroupOID] = null;
				}
			if (actorOIDs != null && groupOIDs == null)
				for (int j = 0; j < actorOIDs.Length; ++j)
				{
					actorOIDsDictionary[actorOIDs[j]] = null;
					DS.OID[] actorGroupOIDs = ActorsAssistant.GetGroupActors(actorOIDs[j]);
					if (actorGroupOIDs != null && actorGroupOIDs.Length != 0)
						foreach (DS.OID actorGroupOID in actorGroupOIDs)
							actorOIDsDictionary[actorGroupOID] = null;
				}

			// Objects with explicit ACLs for any actor from all actors = set of catch objects for all actors
			Dictionary<DS.OID, object> objectOIDs = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
			// actorOIDs is reused from here on: first it holds the expanded actor set, and after
			// the query it holds the found objects.
			actorOIDs = Sets.GetKeyArray(actorOIDsDictionary);

			Dictionary<DS.OID, Dictionary<DS.OID, object>> actorsObjects = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(Converters.OID.EqualityComparer.Instance);
			// SELECT DISTINCT Objects.OID, Objects.ParentObjectOID
			// FROM
			// Objects,
			// ObjectActorReferences
			// WHERE
			// ObjectActorReferences.PropertyTag IN (ExplicitDenyToReadObjects, ExplicitAllowToReadObjects) AND
			// ObjectActorReferences.ActorOID IN (actorOIDs)
			using (TransactionLocker transactionLocker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Read))
			{
				// GetChildObjectsSet returns, per actor and per tag, a set of object OIDs. Null
				// inner maps are skipped, and the outer dictionary removes duplicates across
				// actors and tags.
				foreach (KeyValuePair<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> actorObjects in transactionLocker.Connection.GetChildObjectsSet(actorOIDs,
					new DS.TPropertyTag[] { Schema.PropertyTags.ExpicitDenyToReadObjects, Schema.PropertyTags.ExpicitAllowToReadObjects },
					true))
					if (actorObjects.Value != null)
						foreach (KeyValuePair<DS.TPropertyTag, Dictionary<DS.OID, object>> pair in actorObjects.Value)
							if (pair.Value != null)
								foreach (KeyValuePair<DS.OID, object> p in pair.Value)
									objectOIDs[p.Key] = null;

				actorOIDs = Sets.GetKeyArray(objectOIDs);
				// GetParents must return one parent per object in the same order, since
				// actorParentOIDs[i] is paired with actorOIDs[i] below.
				DS.OID[] actorParentOIDs = GetParents(actorOIDs);

				// Prepare graph for recalc ACLs

				Dictionary<DS.OID, object> objectOIDsDictionary = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
				// Groups the found objects by parent. For example, objects A and B under parent P
				// and C under Q give P→{A,B} and Q→{C}, which means two recalculation passes.
				for (int i = 0; i < actorOIDs.Length; ++i)
				{
					Dictionary<DS.OID, object> objectsForActorOID;
					if (!actorsObjects.TryGetValue(actorParentOIDs[i], out objectsForActorOID))
					{
						objectsForActorOID = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
						actorsObjects.Add(actorParentOIDs[i], objectsForActorOID);
					}

					objectOIDsDictionary[actorParentOIDs[i]] = null;
					objectOIDsDictionary[actorOIDs[i]] = null;
					objectsForActorOID[actorOIDs[i]] = null;
				}
			}

			// Recalc
			foreach (KeyValuePair<DS.OID, Dictionary<DS.OID, object>> pair in actorsObjects)
				using (TransactionLocker transactionLocker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Read))
				{
					DS.OID[] actorOIDs2 = Sets.GetKeyArray(pair.Value);
					// The parent is appended after its children, so GetObjectACLs receives the
					// children and the parent in one call before the recalculation.
					System.Array.Resize(ref actorOIDs2, actorOIDs2.Length + 1);
					actorOIDs2[actorOIDs2.Length - 1] = pair.Key;
					GetObjectACLs(actorOIDs2);
					CalculateObjectACL(pair.Key, null, Sets.GetKeyArray(pair.Value), null, null, false);
					_Assistant.ACLCache.ClearObjectACLs();
					transactionLocker.CommitTransaction();
				}
		}

		/// <summary>
		/// Splits the owned objects into chunks of 300, each set by _SetOwnerInternal in its own
		/// write transaction. For example, 650 objects give chunks of 300, 300 and 50. If a later
		/// chunk fails, the earlier ones stay committed.
		/// </summary>
		public void SetOwnerInternal(DS.OID[] ownedOIDs, DS.OID ownerOID)
		{
			const int maxCount = 300;
			for (int startIndex = 0; startIndex < ownedOIDs.Length; startIndex += maxCount)
			{
				int count = Math.Min(300, ownedOIDs.Length - startIndex);
				DS.OID[] tmpOIDs = new DS.OID[count];
				for (int j = 0; j < count; ++j)
					tmpOIDs[j] = ownedOIDs[j + startIndex];
				_SetOwnerInternal(tmpOIDs, ownerOID);
			}
		}
		/// <summary>
		/// Sets ownerOID as the owner of every object in the chunk. The cached owner is changed
		/// first, then each object's ACL information is serialized to a byte blob and stored with
		/// SetACLInfos, and last an ObjectOwnerOID reference to the owner is added for each object.
		/// All of it commits together.
		/// </summary>
		void _SetOwnerInternal(DS.OID[] ownedOIDs, DS.OID ownerOID)
		{
			using (TransactionLocker transactionLocker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Write))
			{
				// Shared by every object: one tag array and one single-owner row list, repeated
				// per object to match the parallel-array shape AddObjectReferences takes.
				DS.OID[][] ownerOIDss = new DS.OID[][] { new DS.OID[] { ownerOID } };
				DS.OID[][][] ownerOIDsss = new DS.OID[ownedOIDs.Length][][];
				DS.TPropertyTag[][] ptagsss = new DS.TPropertyTag[ownedOIDs.Length][];
				DS.TPropertyTag[] ptags = new DS.TPropertyTag[] { Schema.PropertyTags.ObjectOwnerOID };
				for (int i = 0; i < ownedOIDs.Length; ++i)
				{
					_Assistant.ACLCache.ChangeOwner(ownedOIDs[i], ownerOID);
					ptagsss[i] = ptags;
					ownerOIDsss[i] = ownerOIDss;
				}

				// The ACLs are read after the cache owner update, and GetObjectACLs must return
				// them in the order of ownedOIDs, because blobs[i] is written back for
				// ownedOIDs[i].
				ObjectInformation[] objectACLs = GetObjectACLs(ownedOIDs);
				byte[][] blobs = new byte[ownedOIDs.Length][];
				for (int i = 0; i < ownedOIDs.Length; ++i)
				{
					MemoryStream stream = new MemoryStream();
					objectACLs[i].ACLs.Serialize(stream);
					blobs[i] = stream.ToArray();
				}
				transactionLocker.Connection.SetACLInfos(ownedOIDs, blobs);
				transactionLocker.Connection.AddObjectReferences(ownedOIDs, ptagsss, ownerOIDsss);
				transactionLocker.CommitTransaction();
			}
		}

		/// <summary>
		/// Throws when no user manager is attached, rather than returning null.
		/// </summary>
		public IUserManagment GetUserManagment()
		{
			if (_UserManager == null)
				throw new InvalidOperationException("_UserManager == null");

			return _UserManager;
		}

		/// <summary>
		/// Gives the object data manager of the attached user session and throws when there is no
		/// session.
		/// </summary>
		public ObjectDataManagment.IObjectDataManager GetObjectDataManager()
		{
			if (_UserSession == null)
				throw new InvalidOperationException("_UserSession == null");

			return _UserSession.ObjectDataManager;
		}
	}
}
