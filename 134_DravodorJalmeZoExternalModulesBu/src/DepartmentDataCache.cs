/*
 * Caches the department OID held in each employee's Department attribute and drops entries when
 * events show that attribute changed. GetUserDepartment answers from the dictionary under
 * _SyncRoot. On a miss it reads the property outside the lock and stores the result only if
 * _Version did not move meanwhile. _RemoveEmployeeCache bumps _Version on every invalidation, so a
 * value read before an invalidation is never cached after it.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
	///кэширование отдела которому принадлежит сотрудник
	class DepartmentDataCache : EventControllerBaseNoSubscribe, IDepartmentCache, IDisposable
	{
		internal DepartmentDataCache(ISession session)
			: base(session, "DepartmentDataCache", TraceSources.Main.Instance)
		{
		}

		/// <summary>
		/// A null property result raises ObjectNotExist. A returned tag of type 10 raises
		/// KeyNotFoundException built from the NOT_EXIST_PROP_DEPARTMENT resource with the user's
		/// OID. Neither case is cached.
		/// </summary>
		public OID GetUserDepartment(OID user)
		{
			long version;
			lock (_SyncRoot)
			{
				OID result;
				if (_UserToDepartment.TryGetValue(user, out result))
				{
					return result;
				}
				version = _Version;
			}

			ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(user, new TPropertyTag[] { Employee.Attributes.Department.Tag });
			if (properties == null)
			{
				throw new DS.ObjectNotExist();
			}
			if (properties[0].PropertyTag.Type == 10)
			{
				throw new System.Collections.Generic.KeyNotFoundException(string.Format(BusinessLogic2.Resource.NOT_EXIST_PROP_DEPARTMENT, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(user)));
			}
			OID department = properties[0].Value.GetoidVal();
			
			lock (_SyncRoot)
			{
				// Example: a lookup records version 5, another thread then invalidates and makes
				// it 6. The value read is still returned but not stored, since it may predate the
				// change.
				if (version == _Version)
				{
					_UserToDepartment[user] = department;
				}
			}
			return department;
		}

		/// <summary>
		/// Only objects whose category is or inherits Employee are invalidated. Each such call
		/// bumps _Version even when the user was not cached, which also discards concurrent lookups
		/// for other users.
		/// </summary>
		void _RemoveEmployeeCache(OID userID, OID userCategoryID)
		{
			if (!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(userCategoryID, Employee.Category.OID))
			{
				return;
			}

			lock (_SyncRoot)
			{
				_UserToDepartment.Remove(userID);
				_Version++;
			}
		}

		/// <summary>
		/// An ItemAdded event into a parent's Department container invalidates that parent.
		/// </summary>
		protected override void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
		{
			for (int i = 0; i < parentCategoryOIDs.Length; i++)
			{
				DS.Events._Event evt = events[i];
				if (evt.Info.Discriminator == DS.Events.EventTypeEnum.ItemAdded
					 && containerTags[i].IsEquals(Employee.Attributes.Department.Tag))
				{
					_RemoveEmployeeCache(parentOIDs[i], parentCategoryOIDs[i]);
				}
			}
		}

		protected override void _OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{
		}

		/// <summary>
		/// Each row whose modified tags include Department is invalidated; null or empty tag arrays
		/// are skipped.
		/// </summary>
		protected override void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
		{
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				TPropertyTag[] modifiedTagArray = modifiedTags[i];
				if (modifiedTagArray == null || modifiedTagArray.Length == 0)
				{
					continue;
				}

				for (int j = 0; j < modifiedTagArray.Length; j++)
				{
					TPropertyTag modifiedTag = modifiedTagArray[j];
					if (modifiedTag.IsEquals(Employee.Attributes.Department.Tag))
					{
						_RemoveEmployeeCache(objectOIDs[i], objectCategoryOIDs[i]);
					}
				}
			}
		}

		private readonly Dictionary<OID, OID> _UserToDepartment = new Dictionary<OID, OID>(OID.EqualityComparer.Instance);
		private readonly object _SyncRoot = new object();
		private long _Version;
	}
}
