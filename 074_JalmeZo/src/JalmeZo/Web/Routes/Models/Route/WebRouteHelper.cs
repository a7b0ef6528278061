/*
 * Builds the data and commands behind a route editing form. It opens the route named by the form
 * model on first use, reads route flags from the route's attributes or from the form's partial
 * properties, and builds control IDs by adding a fixed suffix to the form prefix.
 * GetPointsStructure turns the route's arranged points into an array of levels with one display
 * record per point, and JsonRouteData serializes that for the client. ArrangeRoutePoints goes the
 * other way: it deserializes the client's level array, opens and saves each point, rewrites the
 * route's point list and each point's links to the next level, sets authors after resolution
 * points, and disposes the points it opened. ResolutionRoutePointFix reuses the same loading and
 * disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager;
using JalmeZo.Web.SimpleControls.Model;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using System.Web.Script.Serialization;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace JalmeZo.Web.Routes.Models.Route
{
	/// <summary>
	/// Holds one route holder opened on first use; Dispose releases it, while the point holders
	/// opened by the arrange and fix methods are disposed inside those methods.
	/// </summary>
	public class WebRouteHelper : IDisposable
	{
		/// <summary>
		/// Source of the route OID, the control ID prefix and the partial boolean properties; the
		/// constructor needs it to be a non-null ObjectModel.
		/// </summary>
		readonly JalmeZo.Web.Models.PartialFormModel _PartialFormModel;
		readonly IJalmeZoSession _JalmeZoSession;
		/// <summary>
		/// Null until RouteObjectHolder is first read; after that every route attribute read and
		/// save goes through this one holder.
		/// </summary>
		IObjectHolder _RouteObjectHolder;
		/// <summary>
		/// Created only when RouteNameFieldSettings is first read.
		/// </summary>
		JalmeZo.Web.DocumentCard.Helpers.DocumentCardHelper _DocumentCardHelper;

		public WebRouteHelper( IJalmeZoSession jalmeZoSession, JalmeZo.Web.Models.PartialFormModel partialFormModel )
		    {
			_PartialFormModel = partialFormModel;
			// A direct cast, so a form model that is not an ObjectModel throws
			// InvalidCastException here, and a null model fails on the ObjectOID access.
			RouteOID = ((JalmeZo.Web.Models.ObjectModel)_PartialFormModel).ObjectOID.ToOID();
			_JalmeZoSession = jalmeZoSession;
		}

		/// <summary>
		/// Set once from the form model; the route holder is opened with whatever value this has on
		/// first access, so later changes do not reopen it.
		/// </summary>
		public DS.OID RouteOID
		{
			get;
			set;
		}

		public IObjectHolder RouteObjectHolder
		{
			get
			{
				// The route is opened once per helper; each later property read reuses the same
				// holder and the edits made on it.
				if( _RouteObjectHolder == null )
					_RouteObjectHolder = _JalmeZoSession.OpenObject( RouteOID );
				return _RouteObjectHolder;
			}
		}

		/// <summary>
		/// Хелпер карточки
		/// </summary>
		private JalmeZo.Web.DocumentCard.Helpers.DocumentCardHelper DocumentCardHelper
		{
			get
			{
				if( _DocumentCardHelper == null )
					_DocumentCardHelper = new JalmeZo.Web.DocumentCard.Helpers.DocumentCardHelper( _JalmeZoSession, _PartialFormModel );
				return _DocumentCardHelper;
			}
		}

		/// <summary>
		/// Параметры поля Название для маршрута
		/// </summary>
		public SimpleControlSettings RouteNameFieldSettings
		{
			get
			{
				return DocumentCardHelper.CreateFieldRowControl( PropertyTags.DisplayName );
			}
		}

		/// <summary>
		/// Маршрут был запущен
		/// </summary>
		public bool RouteIsStarted
		{
			get
			{
				// True once the route has any start date value, whatever that value is.
				return RouteObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.StartDate.Tag].Exists;
			}
		}

		public DS.OID LinkedDocumentOID
		{
			get
			{
				// An absent link gives OID.Unspecified instead of throwing, so callers must
				// compare against that value.
				if( RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.LinkedDocument.Tag ].Exists )
					return RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.LinkedDocument.Tag ].OID;
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			}
		}

		public bool NeedReloadRoutesGrid
		{
			get
			{
				return _GetPropertyBoolValue( RouteControlPartialFormInfo.NeedReloadRoutesGridPropertyName );
			}
		}

		protected bool _GetPropertyBoolValue( string valueName )
		{
			// With no form model every partial flag reads as false.
			if( _PartialFormModel == null )
				return false;
			// A flag that was never set on the form gives null, which GetValueOrDefault turns into
			// false.
			return _PartialFormModel.GetPartialPropertyBoolValue( RouteControlPartialFormInfo.FormUniqueName, valueName ).GetValueOrDefault();
		}

		public string JsonRouteData
		{
			get
			{
				// Each read reloads the points and recomputes their states, so repeated reads
				// repeat the whole load.
				return GetPointsStructure( RouteObjectHolder ).ToJson();
			}
		}

		/// <summary>
		/// Загрузить структуру маршрута, используется для отрисовки
		/// </summary>
#pragma warning disable CA1502 // Избегайте чрезмерной сложности
		public static object[][] GetPointsStructure( IObjectHolder route )
#pragma warning restore CA1502 // Избегайте чрезмерной сложности
        {
			// The using disposes the RouteHolder, and with it its point holders, after the records
			// are built, so the records keep only strings and booleans.
			using (RouteHolder rh = new RouteHolder(route))
			{
				rh.LoadPoints();
				// Each entry is one level of the route; the entry's Value holds the OIDs of the
				// points on that level.
				var arrangedRoutePoints = rh.ArrangedRoutePoints;

				List<object[]> dat = new List<object[]>();

				foreach (var routePointItem in arrangedRoutePoints)
				{
					List<object> items = new List<object>();
					var oidSet = routePointItem.Value;
					// A level with a null set is skipped, so no empty inner array is added for it.
					if (oidSet != null)
					{
						var oids = oidSet.Select(item => item.Key).ToArray();
						// States come back in the same order as oids, so states[i] belongs to
						// oids[i]; the session's UTC time converted to local time is the reference
						// time for all points in this level.
						var states = PointsStateCalculator.GetPointsState(route.Session, oids, rh, route.Session.UTCTime.ToLocalTime());
						for (int i = 0; i < oids.Length; ++i)
						{
							IObjectHolder pointItem = rh.RoutePoints[oids[i]];
							// Each record is an anonymous object whose property names are what the
							// client script reads after JSON serialization.
							items.Add(CreatePointItemInfo(pointItem, states[i]));
						}
						dat.Add(items.ToArray());
					}
				}
				// Shape is levels by points, for example [[A],[B,C]] for a start point A followed
				// by two parallel points B and C.
				return dat.ToArray();
			}

		}


		/// <summary>
		/// Создать данные о точке
		/// </summary>
		/// <param name="routePoint"></param>
		/// <returns></returns>
#pragma warning disable CA1502 // Избегайте чрезмерной сложности
	    public static object CreatePointItemInfo(IObjectHolder routePoint, PointStateInfo pointState)
#pragma warning restore CA1502 // Избегайте чрезмерной сложности
        {
			// The point helper has to reload the wait-all and can-delete states before those
			// properties are read below.
			JalmeZo.Web.Routes.Models.RoutePoint.WebRoutePointHelper helper = new JalmeZo.Web.Routes.Models.RoutePoint.WebRoutePointHelper(routePoint);
			helper.ReloadWaitAllPointsState();
			helper.ReloadCanDeletePointState();
			string img = "";
			string style = "";
			// The tooltip always comes from the computed state, even when the point has not
			// started.
			string toolTip = pointState.Description;
			// A started point shows an icon and style for its state; a point not yet started shows
			// its category's 16-pixel icon and an empty style.
			if( helper.IsPointWasStarted )
			{
				string imgName = RouteVisulationHelper.GetImageName(pointState.State);
				// The image is looked up as an embedded content name under the routes images
				// namespace, and the leading "~" of the app-relative URL is stripped so the
				// browser can use it.
				img = JalmeZo.Web.Helpers.AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.Routes.Content.images." + imgName).Replace("~", "");
				style = RouteVisulationHelper.GetPointStyle(pointState.State);
			} else 
			    img = JalmeZo.Web.Helpers.ImageManagerHelper.GetCategoryImageURL16( routePoint.Session, routePoint.CategoryId, IconTypes.CategoryObject ).Replace( "~", "" );
			return new
			{
				id = routePoint.Id.ToStringRepresentation(),
				name = routePoint.DisplayName.Replace("\"", "'"),
				toolTip = toolTip.Replace("\"", "'"),
				icon = img,
				style = style,
				isWaitAllPoints = helper.WaitAllPoints,
				isDeleteEnabled = helper.CanDeletePoint,
			};
		}

		/// <summary>
		/// ID компонента "Запустить маршрут"
		/// </summary>
		public string StartRouteButtonID
		{
			get
			{
				// Every control ID is the form prefix plus a fixed suffix, so two route forms on
				// one page get different IDs as long as their prefixes differ.
				return _PartialFormModel.Prefix + "startRoute";
			}
		}

		/// <summary>
		/// ID компонента "Переместить влево"
		/// </summary>
		public string MoveToLeftButtonID
		{
			get
			{
				return _PartialFormModel.Prefix + "moveToLeft";
			}
		}

		/// <summary>
		/// ID компонента "Переместить вправо"
		/// </summary>
		public string MoveToRightButtonID
		{
			get
			{
				return _PartialFormModel.Prefix + "moveToRight";
			}
		}

		/// <summary>
		/// ID компонента "Добавить пункт маршрута"
		/// </summary>
		public string AddRoutePointButtonID
		{
			get
			{
				return _PartialFormModel.Prefix + "AddRoutePoint";
			}
		}
		/// <summary>
		/// ID компонента "Удалить пункт маршрута"
		/// </summary>
		public string DeleteRoutePointButtonID
		{
			get
			{
				return _PartialFormModel.Prefix + "DeleteRoutePoint";
			}
		}
		/// <summary>
		/// ID скрытого поля данных маршрута
		/// </summary>
		public string RoutePointDataHiddenControlID
		{
			get
			{
				return _PartialFormModel.Prefix + "RoutePointDataHiddenControl";
			}
		}
		/// <summary>
		/// ID скрытого поля с признаком старта маршрута
		/// </summary>
		public string StartRouteHiddenControlID
		{
			get
			{
				return _PartialFormModel.Prefix + "StartRouteHiddenControl";
			}
		}
		/// <summary>
		/// ID компонента "Показать маршрут всем пользователям"
		/// </summary>
		public string ShowRouteForAllUsersButtonID
		{
			get
			{
				return _PartialFormModel.Prefix + "ShowRouteForAllUsers";
			}
		}

		/// <summary>
		/// ID скрытого поля с признаком свойства - "Показать маршрут всем пользователям"
		/// </summary>
		public string ShowRouteForAllUsersHiddenControlID
		{
			get
			{
				return _PartialFormModel.Prefix + "ShowRouteForAllUsersHiddenControl";
			}
		}

		/// <summary>
		/// Показывать маршрут для всех
		/// </summary>
		public bool ShowRouteForAllUsers
		{
			get
			{
				return _GetPropertyBoolValue( RouteControlPartialFormInfo.ShowRouteForAllUsersPropertyName );
			}
		}

		/// <summary>
		/// ID скрытого поля с признаком свойства - "Только чтение - показать маршрут всем пользователям"
		/// </summary>
		public string ShowRouteForAllUsersReadonlyHiddenControlID
		{
			get
			{
				return _PartialFormModel.Prefix + "ShowRouteForAllUsersReadonlyHiddenControl";
			}
		}

		/// <summary>
		/// Показывать маршрут для всех - только чтение.
		/// </summary>
		public bool ShowRouteForAllUsersReadonly
		{
			get
			{
				return _GetPropertyBoolValue( RouteControlPartialFormInfo.ShowRouteForAllUsersReadonlyPropertyName );
			}
		}

		/// <summary>
		/// Упорядочить точки маршрута.
		/// </summary>
		/// <param name="routeData">Параметр routeData.</param>
		/// <returns>Результат выполнения - количество ступеней в первом измерении.</returns>
#pragma warning disable CA1502 // Избегайте чрезмерной сложности
#pragma warning disable CA1506 // Избегайте чрезмерной связанности классов
        public int ArrangeRoutePoints( string routeData )
#pragma warning restore CA1506 // Избегайте чрезмерной связанности классов
#pragma warning restore CA1502 // Избегайте чрезмерной сложности
        {
			// -1 tells the caller nothing was arranged, as opposed to 0 levels.
			if( string.IsNullOrWhiteSpace( routeData ) ) 
				return -1;
			JavaScriptSerializer jss = new JavaScriptSerializer();
			// The JSON must be an array of arrays of RouteDataItem, one inner array per level, in
			// route order.
			RouteDataItem[][] routeStructure = jss.Deserialize< RouteDataItem[][] >( routeData );
			if( routeStructure == null ) 
				return -1;
			// If a point OID occurs more than once, the last item for it wins; this map is used
			// only to copy the OR-step flag.
			Dictionary< DS.OID, RouteDataItem > routePointOIdToRouteDataItem = new Dictionary< DS.OID, RouteDataItem >();
			foreach( RouteDataItem[] level in routeStructure )
				foreach( RouteDataItem item in level )
					routePointOIdToRouteDataItem[ item.RoutePointOID ] = item;
			// Joins an existing transaction or starts one; a null result means an outer
			// transaction already owns the commit.
			using( ITransaction transaction = _JalmeZoSession.TransactionManager.BeginTransactionIfNotExist() )
			{
				List< List< IObjectHolder > > routePoints = _LoadRoutePointsObjectHolders( _JalmeZoSession, routeStructure );
				// Чтобы потом точки запоминались на сервере, принудительно им ставим свойство сохранения
				int result = 0;
				try
				{
					// Points and route are saved first with server saving allowed, so the linking
					// steps below work on stored objects.
					_SaveAllPointsToServer( routePoints );
					// Упорядочим их
					_ArrangeRoutePoints( routePoints, routePointOIdToRouteDataItem );
					// Runs after linking, so the author correction follows the final level order.
					_ResolutionAuthorFix( routePoints );
					// Number of non-empty levels actually loaded, which can be fewer than the
					// levels in the JSON.
					result = routePoints.Count();
				}
				finally
				{
					// Уничтожаем объекты
					_DisposeOpendObjects( routePoints );
				}
				// Only reached without an exception; if a step throws, the commit is skipped and
				// the using disposes the transaction uncommitted.
				if( transaction != null )
					transaction.Commit();
				return result;
			}
		}

		/// <summary>
		/// Для точек, у которых категория Резолюция, исправить автора на значение согласовавшего из предыдущей точки
		/// </summary>
		/// <param name="routePoints"></param>
#pragma warning disable CA1502 // Избегайте чрезмерной сложности
#pragma warning disable CA1506 // Избегайте чрезмерной связанности классов
        void _ResolutionAuthorFix( List< List< IObjectHolder > > routePoints )
#pragma warning restore CA1506 // Избегайте чрезмерной связанности классов
#pragma warning restore CA1502 // Избегайте чрезмерной сложности
        {
			// For each level, every resolution point with an executor makes that executor the
			// Author of every point on the next level.
			if( routePoints.Count == 0 )
				return;
			for( int i = 0; i < routePoints.Count; ++i )
			{
				var pointSpace = routePoints[ i ];
				// The last level has no next level, so its resolution points change nothing.
				var nextPoints = ( i + 1 < routePoints.Count ) ? routePoints[ i + 1 ].Select( item => item ).ToArray() : new IObjectHolder[ 0 ];
				foreach( var point in pointSpace )
				{
					// If one level holds several resolution points with executors, each overwrites
					// the next level's authors in turn, so the last one in the list stays.
					if( point.Category.IsOrInheritedFrom( Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution.Category.OID ) && point[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag ].Exists )
					{
						// Придется ждать обновления компонента на клиенте (обновления грида маршрута) чтобы в следующее окно отправились свежие данные,
						// поэтому сохранять прямо тут
						DS.OID executorOID = point[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag ].OID;
						foreach( var nextPoint in nextPoints )
						{
							// Each next point is saved at once, so a later write to the same point
							// starts from the saved value.
							nextPoint[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag ].OID = executorOID;
							((DS.ITransactiveEntity)nextPoint).SaveChanges();
						}
					}
				}
			}
		}
		/// <summary>
		/// Сохранить все точки на сервере
		/// </summary>
		/// <param name="routePoints"></param>
		void _SaveAllPointsToServer( List< List< IObjectHolder > > routePoints )
		{
			// Marks every loaded point and then the route as allowed to save to the server, and
			// saves each one.
			if( routePoints.Count == 0 )
				return;
			foreach( List< IObjectHolder > pointSpace in routePoints )
				foreach( IObjectHolder iol in pointSpace )
				{
					// Holders that are not extenders are saved without changing the flag.
					IObjectHolderExtender extender = iol as IObjectHolderExtender;
					if( extender != null )
						extender.AllowSavingToServer = true;
					((DS.ITransactiveEntity)iol).SaveChanges();
				}
			// The route itself is also saved here, before its point list is rewritten.
			IObjectHolderExtender rextender = RouteObjectHolder as IObjectHolderExtender;
			if( rextender != null )
				rextender.AllowSavingToServer = true;
			((DS.ITransactiveEntity)RouteObjectHolder).SaveChanges();
		}

		/// <summary>
		/// Упорядочиваем точки маршрута
		/// </summary>
		/// <param name="routePoints"></param>
		void _ArrangeRoutePoints( List< List< IObjectHolder > > routePoints, Dictionary< DS.OID, RouteDataItem > routePointOIdToRouteDataItem )
		{
			// Соберём множество объектов по OID,
			// Также исключим точки, которых нет в маршруте.
			HashSet< DS.OID > activeRoutePointOIDs = new HashSet< DS.OID >( Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance );
			// The set of loaded point OIDs decides which points stay on the route; points attached
			// to the route but absent from the JSON are dropped.
			for( int i = 0; i < routePoints.Count; ++i )
				foreach( IObjectHolder iol in routePoints[ i ] )
					activeRoutePointOIDs.Add( iol.Id );
			DS.OID[] activeRoutePointOIDsInRoute = new DS.OID[ 0 ];
			if (RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag ].Exists)
				activeRoutePointOIDsInRoute = RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag ].OIDs;
			HashSet< DS.OID > nonActiveRoutePointOIDs = new HashSet< DS.OID >( Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance );
			// Example: the route lists A, B and C and the JSON holds A and C, so B goes into the
			// removal set.
			foreach( DS.OID oid in activeRoutePointOIDsInRoute )
				if( !activeRoutePointOIDs.Contains( oid ) )
					nonActiveRoutePointOIDs.Add( oid );
			// The removed objects are taken off first, and then the whole attribute is cleared and
			// refilled below.
			if( nonActiveRoutePointOIDs.Count() != 0 )
				RouteObjectHolder.RemoveObjects( Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag, nonActiveRoutePointOIDs.ToArray() );
			// Обнуляем все точки маршрута. И рисуем их заново.
			RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag ].DeleteValue();
			// The points are added from a hash set, so this list does not keep the level order;
			// the order comes from the NextRoutePoints links set below.
			if( activeRoutePointOIDs.Count != 0 )
				RouteObjectHolder.AddObjects( Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag, activeRoutePointOIDs.ToArray() );
			// Перерисуем точки.
			for( int i = 0; i < routePoints.Count; ++i )
			{
				var pointSpace = routePoints[i];
				// Every point on level i links to every point on level i+1; points on the last
				// level get no next points.
				var nextPoints = (i + 1 < routePoints.Count) ? routePoints[ i + 1 ].Select( item => item.Id ).ToArray() : new DS.OID[ 0 ];
				foreach( var point in pointSpace )
				{
					// Old links are cleared first, so a point moved to another level loses its old
					// successors.
					point[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag].DeleteValue();
					if( nextPoints.Length != 0 )
						point.AddObjects( Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag, nextPoints );
					RouteDataItem item;
					// Only points sent in the JSON get the OR-step flag; any other point keeps its
					// current value.
					if (routePointOIdToRouteDataItem.TryGetValue(point.Id, out item))
					{
						point[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.ORStepInRoutePoints.Tag].BoolValue = item.ORStepInRoutePoints;
					}
					((DS.ITransactiveEntity)point).SaveChanges();
				}
			}
			((DS.ITransactiveEntity)RouteObjectHolder).SaveChanges();
		}

		/// <summary>
		/// Уничтожить.
		/// </summary>
		/// <param name="routePoints"></param>
		static void _DisposeOpendObjects( List< List< IObjectHolder > > routePoints )
		{
			// Disposes each holder, then empties the inner and outer lists, so the caller's list
			// cannot be used to reach disposed holders.
			if( routePoints.Count == 0 )
				return;
			foreach( List< IObjectHolder > pointSpace in routePoints )
			{
				foreach( IObjectHolder iol in pointSpace )
					iol.Dispose();
				pointSpace.Clear();
			}
			routePoints.Clear();
		}

		/// <summary>
		/// Загрузить точки маршрута.
		/// </summary>
		/// <param name="jalmeZoSession"></param>
		/// <param name="routeStructure"></param>
		/// <returns></returns>
		List< List< IObjectHolder > > _LoadRoutePointsObjectHolders( IJalmeZoSession jalmeZoSession, RouteDataItem[][] routeStructure )
		{
			// Builds one list per non-empty level, in JSON order; the caller owns and must dispose
			// every holder returned.
			List< List< IObjectHolder > > result = new List< List< IObjectHolder > >();
			try
			{
				foreach( RouteDataItem[] items in routeStructure )
				{
					// Null or empty levels add nothing, so they do not count in
					// ArrangeRoutePoints' result.
					if( items != null && items.Length != 0 )
					{
						List< IObjectHolder > itemList = new List< IObjectHolder >();
						result.Add( itemList );
						// An item with a blank id is skipped, but a non-blank item is opened by
						// its RoutePointOID.
						foreach( RouteDataItem item in items )
							if( !string.IsNullOrWhiteSpace( item.id ) ) 
								itemList.Add( jalmeZoSession.OpenObject( item.RoutePointOID ) );
						// A level whose items all had blank ids is removed again, so no empty
						// inner list is returned.
						if ( itemList.Count == 0 )
							result.Remove( itemList );
					}
				}
			}
			catch
			{
				// If opening any point fails, the holders already opened are disposed before the
				// exception is rethrown, so none stay open.
				_DisposeOpendObjects( result );
				throw;
			}
			return result;
		}

		/// <summary>
		/// "Выбросить" обьекты
		/// </summary>
		public void Dispose()
		{
			// Only the route holder is handled here; the document card helper is not disposed by
			// this method.
			Disposable.TryDisposeAndClear<IObjectHolder>( ref _RouteObjectHolder );
		}

		/// <summary>
		/// ID компонента "Уведомлять о завершении маршрута"
		/// </summary>
		public string NotifyOnRouteFinishButtonID
		{
			get
			{
				return _PartialFormModel.Prefix + "NotifyOnRouteFinish";
			}
		}

		/// <summary>
		/// ID скрытого поля с признаком свойства - "Уведомлять о завершении маршрута"
		/// </summary>
		public string NotifyOnRouteFinishHiddenControlID
		{
			get
			{
				return _PartialFormModel.Prefix + "NotifyOnRouteFinishHiddenControl";
			}
		}

		/// <summary>
		/// Уведомлять о завершении маршрута.
		/// </summary>
		public bool NotifyOnRouteFinish
		{
			get
			{
				return _GetPropertyBoolValue( RouteControlPartialFormInfo.NotifyOnRouteFinishName );
			}
		}

		/// <summary>
		/// Включены ли функции, связанные с уведомлениями - и кнопки в том числе.
		/// </summary>
		public bool IsNotificationsEnabled
		{
			get
			{
			    // Enabled when the route is still open and the current user is its author, or at
			    // any time for a member of the administrators group; the result array has one
			    // entry per group, so index 0 is the single group asked about.
			    return (!IsRouteClosed && IsCurrentUserAuthor) ||
			           RouteObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0];
			}
		}

		public bool IsRouteClosed
		{
			get
			{
				if( RouteObjectHolder == null )
					throw new InvalidOperationException();
				// A route counts as closed as soon as it has a finish date.
				return DateFinish.HasValue;
			}
		}

		public DateTime? DateFinish
		{
			get
			{
				if( RouteObjectHolder == null )
					throw new InvalidOperationException();
				var dateHolder = RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.FinishDate.Tag ];
				// Returns null both when the route category lacks the attribute and when it has no
				// value.
				if( dateHolder.Attribute == null || dateHolder.Exists == false )
					return null;
				return dateHolder.DateValue.ToLocalTime();
			}
		}

		/// <summary>
		/// Это ли текущий пользователь - этого маршрута
		/// </summary>
		public bool IsCurrentUserAuthor
		{
			get
			{
				// A new route always counts as the current user's own.
				if( RouteObjectHolder.IsNew )
					return true;
				DS.OID? author = Author;
				if( !author.HasValue )
					return RouteObjectHolder.IsNew;
				// Compared with the user the session acts as, which the session may give as
				// someone other than the logged-in user.
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals( author.Value, RouteObjectHolder.Session.ActAsUserOID );
			}
		}

		/// <summary>
		/// Автор маршрута.
		/// </summary>
		public DS.OID? Author
		{
			get
			{
				if( RouteObjectHolder == null )
					throw new InvalidOperationException();
				var author = RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.Author.Tag ];
				if( author == null || author.Attribute == null || author.Exists == false )
					return null;
				return author.OID;
			}
		}

		/// <summary>
		/// Был ли запущен маршрут.
		/// </summary>
		public bool IsRouteStarted
		{
			get
			{
				if( RouteObjectHolder == null )
					throw new InvalidOperationException();
				// Same test as RouteIsStarted, but this one throws when the route holder is null.
				return RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.StartDate.Tag ].Exists;
			}
		}

		/// <summary>
		/// ID скрытого поля с признаком запуска маршрута.
		/// </summary>
		public string IsRouteStartedHiddenControlID
		{
			get
			{
				return _PartialFormModel.Prefix + "IsRouteStartedHiddenControlID";
			}
		}

		/// <summary>
		/// ID компонента "Выполнить после выполнения всех предыдущих точек маршрута"
		/// </summary>
		public string WaitAllPointsButtonID
		{
			get
			{
				return _PartialFormModel.Prefix + "WaitAllPointsButtonID";
			}
		}

		public string LockButtonID
		{
			get
			{
				return _PartialFormModel.Prefix + "LockButtonID";
			}
		}

		public string LockHiddenID
		{
			get
			{
				return _PartialFormModel.Prefix + "LockHiddenID";
			}
		}

		public bool CanModifyRouteStructure
		{
			get
			{
				// No forbidden list means any change is allowed.
				if( RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag ].Exists == false )
					return true;
				// Only the structure-change marker blocks structure edits; other forbidden
				// attributes do not affect this result.
				return !RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag ].StringValues.Contains( Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.ChangesInTheStructureOfTheRoute );
			}
		}
		/// <summary>
		/// Атрибуты запрещенные для модификации маршрута и точек маршрута.
		/// </summary>
		public string AttributesForbiddenForModification
		{
			get
			{
				if( RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag ].Exists == false )
					return string.Empty;
				// For example, two forbidden values X and Y give "X,Y" for the client.
				return string.Join( ",", RouteObjectHolder[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag ].StringValues );
			}
		}

		public static DS.OID GetRouteOID( IJalmeZoSession jalmeZoSession, DS.OID pointOID )
		{
			// The point is opened only to read its route link and is disposed before the OID is
			// returned.
			using( IObjectHolder curPoint = jalmeZoSession.OpenObject( pointOID ) )
			{
				return GetRouteOID( curPoint );
			}
		}

		/// <summary>
		/// Получить OID текущего маршрута.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public static DS.OID GetRouteOID( IObjectHolder point )
		{
			// Gives OID.Unspecified for objects that are not route points, and for route points
			// with no route link.
			if( point.Category.IsOrInheritedFrom( Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Category.OID ) && point[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Route.Tag ].Exists )
				return point[ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Route.Tag ].OID;
			return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		}

		/// <summary>
		/// Точка маршрута - резолюция
		/// </summary>
		/// <param name="jalmeZoSession"></param>
		/// <param name="pointOID"></param>
		/// <returns></returns>
		public static bool IsResolutionPoint( IJalmeZoSession jalmeZoSession, DS.OID pointOID )
		{
			using( IObjectHolder curPoint = jalmeZoSession.OpenObject( pointOID ) )
			{
				// Also true for categories that inherit from the resolution category.
				return curPoint.Category.IsOrInheritedFrom( Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution.Category.OID );
			}
		}

		/// <summary>
		/// Для точек, у которых категория Резолюция, задать значение резолюция из точки на завершение.
		/// </summary>
		/// <param name="routeData"></param>
#pragma warning disable CA1502 // Избегайте чрезмерной сложности
        public void ResolutionRoutePointFix( string routeData )
#pragma warning restore CA1502 // Избегайте чрезмерной сложности
        {
			if( string.IsNullOrWhiteSpace( routeData ) )
				return;
			JavaScriptSerializer jss = new JavaScriptSerializer();
			RouteDataItem[][] routeStructure = jss.Deserialize< RouteDataItem[][] >( routeData );
			if( routeStructure == null )
				return;
			// Unlike ArrangeRoutePoints, this does not open a transaction; each changed point is
			// saved on its own.
			List< List< IObjectHolder > > routePoints = _LoadRoutePointsObjectHolders( _JalmeZoSession, routeStructure );
			try
			{
				foreach( var pointSpace in routePoints )
				foreach( var point in pointSpace )
				{
					// A point is saved only when FillRosolutionViceData returns true, so unchanged
					// points are not written.
					if( point.Category.IsOrInheritedFrom( Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution.Category.OID ) && JalmeZo.Web.Routes.Models.Resolution.ResolutionRoutePointPartialObjectController.FillRosolutionViceData( point ) )
						((DS.ITransactiveEntity)point).SaveChanges();
				}
			}
			finally
			{
				// Runs even if a save throws, so every point holder opened above is disposed.
				_DisposeOpendObjects( routePoints );
			}
		}
	}
}
