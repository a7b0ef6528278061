/*
 * Picks, out of a batch of object events, the routes that sit in a document's Routes container,
 * whose category is or derives from the route category and that have no FinishDate yet. It returns
 * those route OIDs and, through usersOIDs, the author agent of the event at the same index. Both
 * results are null when nothing qualifies.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	internal class StopRouteOnRemove : BaseContextAndSession
	{
		private IObjectDataManager _Obj;
		public StopRouteOnRemove(ISession session, IRouteContextsHolder contextsHolder, IRouteManagerEventsNotificatable2 eventConcentrator)
			: base(session, contextsHolder, eventConcentrator)
		{
			_Obj = session.ObjectDataManager;
		}

		/// <summary>
		/// objectOIDs, objectCategoryOIDs, containerTags and events are read as parallel arrays
		/// sharing index i.
		/// </summary>
		public DS.OID[] FilterRoutesFromObjects(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.OID[] objectOIDs, 
			DS.OID[] objectCategoryOIDs, DS.TPropertyTag[] containerTags, DS.Events._Event[] events, out DS.OID[] usersOIDs)
		{
			usersOIDs = null;
			List<DS.OID> eventObjectCategories = null;
			List<DS.OID> usersOIDList = null;
			List<DS.OID> eventRoutesObjects = null;
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				// The three lists grow together, so one index addresses the same object, category
				// and author.
				if (DS.TPropertyTagExtensions.IsEquals(containerTags[i], Routes.Schema.Document.Attributes.Routes.Tag))//только документы, где маршрут является не объектом, а круппой
				{
					if (eventObjectCategories == null)
						eventObjectCategories = new List<DS.OID>();
					if (usersOIDList == null)
						usersOIDList = new List<DS.OID>();
					if (eventRoutesObjects == null)
						eventRoutesObjects = new List<DS.OID>();
					eventObjectCategories.Add(objectCategoryOIDs[i]);
					usersOIDList.Add(events[i].AuthorInfo.AgentId);
					eventRoutesObjects.Add(objectOIDs[i]);
				}
			}
			if (eventObjectCategories == null)
				return null;
			DS.TPropertyTag finishRoutePropTag = Routes.Schema.Route.Attributes.FinishDate.Tag;
			bool[] needCheck = _Obj.CategoriesManager.IsOrInheritedFrom(eventObjectCategories.ToArray(), DS.OIDExtensions.CreateArray(Routes.Schema.Route.Category.OID, eventObjectCategories.Count));
			DS.ObjectProperty[][] objStatuses = _Obj.GetProperties(eventRoutesObjects.ToArray(), finishRoutePropTag);
			List<DS.OID> arr = null;
			List<DS.OID> arrUsers = null;
			for (int i = 0; i < eventRoutesObjects.Count; i++)
			{
				if (needCheck[i])
				{
					// A route is kept only when its properties came back and the FinishDate slot
					// does not carry the FinishDate tag, meaning the date is unset. A route with a
					// finish date, or with a null row, is dropped.
					if (objStatuses[i] != null && !DS.TPropertyTagExtensions.IsEquals(objStatuses[i][0].PropertyTag, finishRoutePropTag))
					{
						if (arr == null)
							arr = new List<DS.OID>();
						if (arrUsers == null)
							arrUsers = new List<DS.OID>();
						arr.Add(eventRoutesObjects[i]);
						arrUsers.Add(usersOIDList[i]);
					}
				}
			}
			if (arr == null)
				return null;
			// The users array lines up with the returned routes by index.
			usersOIDs = arrUsers.ToArray();
			return arr.ToArray();
		}
	}
}
