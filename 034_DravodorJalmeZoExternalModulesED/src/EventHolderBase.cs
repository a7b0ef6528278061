/*
 * Holds one object's ID, category and originating server event, and offers static helpers that
 * turn an array of holders into parallel OID arrays and run batched category inheritance checks.
 * Every helper keeps positions aligned, so element i of a result belongs to holder i. An empty
 * array gives empty results, and a null array throws at Length.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	public abstract class EventHolderBase
	{
		protected DS.OID _ObjectID;
		protected DS.OID _ObjectCategoryID;
		protected DS.Events._Event _ServerEvent;

		public EventHolderBase(
			DS.OID objectID,
			DS.OID objectCategoryID,
			DS.Events._Event serverEvent
		)
		{
			_ObjectID = objectID;
			_ObjectCategoryID = objectCategoryID;
			_ServerEvent = serverEvent;
		}

		public DS.OID ObjectID { get { return _ObjectID; } }
		public DS.OID ObjectCategoryID { get { return _ObjectCategoryID; } }
		public DS.Events._Event ServerEvent { get { return _ServerEvent; } }

		public static DS.OID[] GetObjectsCategories(EventHolderBase[] eventHolders)
		{
			DS.OID[] objectsCategories = new DS.OID[eventHolders.Length];
			for (int i = 0; i < eventHolders.Length; i++)
				objectsCategories[i] = eventHolders[i].ObjectCategoryID;
			return objectsCategories;
		}

		public static bool[] IsObjectCategoryInheritedFrom(ISession session, EventHolderBase[] eventHolders, DS.OID categoryForTest)
		{
			DS.OID[] objectsCategories = GetObjectsCategories(eventHolders);
			// The tested category is repeated once per holder so a single IsOrInheritedFrom call
			// answers for all of them. For three holders tested against category C, the second
			// argument is [C, C, C].
			DS.OID[] categoryForTestItems = DS.OIDExtensions.CreateArray(categoryForTest, eventHolders.Length);
			bool[] results = session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectsCategories, categoryForTestItems);
			return results;
		}

		public static DS.OID[] GetParentObjectsCategories(EventHolder[] eventHolders)
		{
			DS.OID[] objectsCategories = new DS.OID[eventHolders.Length];
			for (int i = 0; i < eventHolders.Length; i++)
				objectsCategories[i] = eventHolders[i].ParentCategoryID;
			return objectsCategories;
		}

		/// <summary>
		/// This is the same batched check as IsObjectCategoryInheritedFrom but applied to each
		/// holder's parent category, so it needs EventHolder items that carry parent data.
		/// </summary>
		public static bool[] IsParentObjectCategoryInheritedFrom(ISession session, EventHolder[] eventHolders, DS.OID categoryForTest)
		{
			DS.OID[] objectsCategories = GetParentObjectsCategories(eventHolders);
			DS.OID[] categoryForTestItems = DS.OIDExtensions.CreateArray(categoryForTest, eventHolders.Length);
			bool[] results = session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectsCategories, categoryForTestItems);
			return results;
		}

		public static DS.OID[] GetParentObjects(EventHolder[] eventHolders)
		{
			DS.OID[] objectsCategories = new DS.OID[eventHolders.Length];
			for (int i = 0; i < eventHolders.Length; i++)
				objectsCategories[i] = eventHolders[i].ParentID;
			return objectsCategories;
		}

		public static DS.OID[] GetObjectsIDs(EventHolderBase[] eventHolders)
		{
			DS.OID[] objectsCategories = new DS.OID[eventHolders.Length];
			for (int i = 0; i < eventHolders.Length; i++)
				objectsCategories[i] = eventHolders[i].ObjectID;
			return objectsCategories;
		}
	}
}
