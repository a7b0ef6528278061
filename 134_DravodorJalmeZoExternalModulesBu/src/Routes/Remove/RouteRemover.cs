/*
 * Removes routes in two ways. RemoveRouteLinkFromDocument marks a route as removed and detaches it
 * from its document. RemoveRouteObjectFromSystem first runs the optional read-flag setter and
 * folder remover, then deletes the points and the route in one transaction. Each transactional
 * method commits only a transaction it began itself.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Remove;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Remove
{
	// { Interface

	public interface IRouteRemover
	{
		void	RemoveRouteLinkFromDocument(ISession session, OID routeID, OID documentID);
		void	RemoveRouteObjectFromSystem(ISession session, OID routeID, IPointsReadSetter pointsReadSetter, IRemovePointsFromFolders removePointsFromFolders, OID[] pointsIDs);
	}

	// }

	// { Destribution

	class RouteRemover : IRouteRemover
	{
		public RouteRemover()
		{
		}

		/// <summary>
		/// Both changes run in one transaction. trn is non-null only when this call opened it, and
		/// only then does it commit. Otherwise the enclosing transaction decides.
		/// </summary>
		public void		RemoveRouteLinkFromDocument(ISession session, OID routeID, OID documentID)
		{
			IObjectDataManager data = session.ObjectDataManager;

			using (var trn = session.TransactionManager.BeginTransactionIfNotExist())
			{
				// Пометить маршрут как удаленный:
				data.SetProperties(
					routeID,
					new[]
					{
						ObjectPropertyBuilder.Create(true, Schema.Route.Attributes.Removed.Tag)
					});

				// Удалить ссылку на маршрут из документа:
				data.RemoveChild(documentID, Document.Attributes.Routes.Tag, routeID);

				if (null != trn)
					trn.Commit();
			}
		}

		/// <summary>
		/// The read flags and folder removal run before the deletes, while the point objects they
		/// touch still exist, and a null helper is skipped. The points are deleted before the
		/// route, and a null or empty pointsIDs deletes only the route.
		/// </summary>
		public void		RemoveRouteObjectFromSystem(ISession session, OID routeID, IPointsReadSetter pointsReadSetter, IRemovePointsFromFolders removePointsFromFolders, OID[] pointsIDs)
		{
			// В сопутствующих транзакциях.

			if (null != pointsReadSetter)
				pointsReadSetter.SetReadFlagToPoints();

			if (null != removePointsFromFolders)
				removePointsFromFolders.RemoveFromTaskFolders();

			// В общей транзакции.

			using (var trn = session.TransactionManager.BeginTransactionIfNotExist())
			{
				IObjectDataManager data = session.ObjectDataManager;

				// Уничтожить назначения.
				if (null != pointsIDs && 0 < pointsIDs.Length)
					data.DeleteObjects(pointsIDs);

				// Уничтожить маршрут:
				data.DeleteObjects(new[] { routeID });

				if (null != trn)
					trn.Commit();
			}
		}
	}

	// }
}
