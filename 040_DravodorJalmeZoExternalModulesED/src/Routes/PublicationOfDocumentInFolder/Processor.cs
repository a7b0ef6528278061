using System;
using System.Linq;
using System.Diagnostics;
using DS;

using EDMSSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;



using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using RouteSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.ClosePointQueue;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.CopyReference;
using Dravodor.TemplateLibrary.Queue;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.PublicationOfDocumentInFolder
{
	/// <summary>
	/// Обработчик события публикации документа
	/// </summary>
	/// <remarks>
	/// Localizable
	/// </remarks>
	public class Processor : BaseRouteEventsReciever
	{
		#region Fields

		/// <summary>
		/// Очередь закрытия точек при публикации документа
		/// </summary>
		private IQueue _PointCloseQueue;

		private PointStatusApply _StatusApply;
		#endregion

		#region Constructor
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="session">Текущая сессия</param>
		/// <param name="pointCloseQueue">Очередь закрытия точек при публикации документа</param>
		public Processor(ISession session, IQueue pointCloseQueue)
			: base(session, RouteManagerEventType.OnAfterPointsStarted, "PublicationOfDocumentInFolder.Processor", TraceSources.Main.Instance)
		{
			if (pointCloseQueue == null) throw new ArgumentNullException("pointCloseQueue");

			_PointCloseQueue = pointCloseQueue;
			_StatusApply = new PointStatusApply(session.ObjectDataManager);
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Выполняется после перевода в состояние "Выполняется" объектов типа "Маршрутная точка"
		/// </summary>
		/// <param name="evContext">Типовой контекст события</param>
		/// <param name="pointsOIDs">Массив идентификаторов маршрутных точек, переведенных в состояние "Выполняется"</param>
		protected override void _OnAfterPointsStarted(IRouteContext evContext, params OID[] pointsOIDs)
		{
			// фильтруем идентификаторы объектов типа "Опубликовать документ в папке"
			OID[] filteredOIDs = RoutePointsByCategory.FilterByCategory(evContext, EDMSSchema.Routes.PublicationOfDocumentInFolder.Category.OID,
					pointsOIDs, out RoutePoint[] routePoints);

			if (filteredOIDs == null || filteredOIDs.Length == 0)
				return;

			OID routeID = evContext.Route.OID;
			OID linkedDocItemID = evContext.Route.LinkedDocument;
			OID routeAuthorItemID = evContext.Route.Author;

			OID[] filteredOIDsSecond = filteredOIDs.ToArray();
			RoutePoint[] filteredRoutePoints = evContext.Route.GetRoutePointsFromOIDs(filteredOIDsSecond);

			IObjectDataManager objMan = _Session.ObjectDataManager;
			// получаем свойства точек
			ObjectProperty[][] props = objMan.GetProperties(filteredOIDsSecond, RouteSchema.RoutePoint.Attributes.Executor.Tag, EDMSSchema.Routes.PublicationOfDocumentInFolder.Attributes.Folder.Tag);

			for (int n = 0; n < filteredRoutePoints.Length; n++)
			{
				if (filteredRoutePoints[n] == null)
					continue;

				OID routePointItemID = filteredRoutePoints[n].OID;
				OID executorItemID = routeAuthorItemID;

				try
				{
					if (props[n] == null)
						throw new ObjectNotExists("pointID: " + routePointItemID.ToStringRepresentation());

					if (RouteSchema.RoutePoint.Attributes.Executor.Tag.IsEquals(props[n][0].PropertyTag))
						executorItemID = props[n][0].Value.GetoidVal();

					if (!EDMSSchema.Routes.PublicationOfDocumentInFolder.Attributes.Folder.Tag.IsEquals(props[n][1].PropertyTag))
						throw new ApplicationException("No folder link in point: " + routePointItemID.ToStringRepresentation());

					OID folderID = props[n][1].Value.GetoidVal();

					// добавляем запись о публикуемом документе в свойство "Документы" соответствующей папки, куда публикуем документ
					objMan.AddChild(folderID, Folder.Attributes.Documents.Tag, linkedDocItemID);

					// потомок получает те же права, что и родитель (благо, если на этом шаге возникнет ошибка, то откатит вообще все)
					OID ownerID = objMan.AccessControlManager.GetOwner(folderID);

					using (IBusinessLogic2 businessLogic = (IBusinessLogic2)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", "Business logic 2"))
					{
						businessLogic.RecursiveChangeOwner(linkedDocItemID, ownerID, folderID, PublicationSkipTags.SKIP_TAGS_FOR_RECURSIVE_CHANGE_OWNER);
					}

					_StatusApply.SetGoodStatus(Resource.GoodStatus, routePointItemID);

					// закрываем точку (добавляем информацию в очередь закрытия точек)
					_ClosePoint(routeID, routePointItemID, executorItemID, linkedDocItemID);
				}
				catch (Exception e)
				{
					_StatusApply.SetBadStatus(e.Message, routePointItemID);

					// закрываем точку (добавляем информацию в очередь закрытия точек)
					_ClosePoint(routeID, routePointItemID, executorItemID, linkedDocItemID);
				}
			}
		}

		/// <summary>
		/// Положить точку в очередь закрытия
		/// по результату закрытия, там же, точка может быть возвращена обратно, в случае невозможности закрытия
		/// </summary>
		/// <param name="routeID">Маршрут</param>
		/// <param name="pointOID">Точка публикации</param>
		/// <param name="executorID">Исполнитель публикации</param>
		/// <param name="documentID">Документ, который публикуется</param>
		private void _ClosePoint(OID routeID, OID pointOID, OID executorID, OID documentID)
		{
			PointQueueObject pointToClose = new PointQueueObject(pointOID, routeID, executorID, documentID);

			_PointCloseQueue.AddToQueue(pointToClose);
		}
		#endregion
	}



	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	// This class was auto-generated by the StronglyTypedResourceBuilder
	// class via a tool like ResGen or Visual Studio.
	// To add or remove a member, edit your .ResX file then rerun ResGen
	// with the /str option, or rebuild your VS project.
	[GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCodeAttribute()]
	internal class Resource
	{

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resource()
		{
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if ((resourceMan == null))
				{
					ResourceManager temp = new ResourceManager("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.PublicationOfDocumentInFolder.Resource", typeof(Resource).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string GoodStatus
		{
			get
			{
				return ResourceManager.GetString("GoodStatus", resourceCulture);
			}
		}

		internal static string NotFoundAssociatedDocument
		{
			get
			{
				return ResourceManager.GetString("NotFoundAssociatedDocument", resourceCulture);
			}
		}
	}
}
