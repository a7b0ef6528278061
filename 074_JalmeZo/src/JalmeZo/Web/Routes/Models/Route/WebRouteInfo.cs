namespace JalmeZo.Web.Routes.Models.Route
{
	/// <summary>
	/// Data sent in from the route editor. OIDs are carried as strings.
	/// </summary>
	public class WebRouteInfo
	{

		#region Properties

		//\~English Document OID.

		//\~Russian OID документа.

		public string DocumentOID
		{
			get;
			set;
		}

		//\~English Route point category OID.

		//\~Russian OID категории точки маршрута.

		public string RoutePointCategoryOID
		{
			get;
			set;
		}

		//\~English An array of OIDs of selected executors of a route point.

		//\~Russian Массив OID'ов выбранных исполнителей точки маршрута.

		public string[] SelectedExecutorsOIDs
		{
			get;
			set;
		}

		//\~English An array of route point executors OIDs.

		//\~Russian Массив OID'ов исполнителей точки маршрута.

		public string[] ExecutorsOIDs
		{
			get;
			set;
		}

		//\~English Current route OID.

		//\~Russian OID текущего маршрута.

		public string RouteOID
		{
			get;
			set;
		}

		//\~English Current route point OID.

		//\~Russian OID текущей точки маршрута.

		public string CurentRoutePointOID
		{
			get;
			set;
		}

		//\~English An array of route point OIDs.

		//\~Russian Массив OID'ов точек маршрута.

		public string[] PointsOIDs
		{
			get;
			set;
		}

		//\~English If true - replace all executors in the route point to new of them, else do not delete uploaded executors.

		//\~Russian Если значение true - заменить всех исполнителей в точке маршрута на новых, иначе не удалять загруженных исполнителей.

		public bool ApplyToAllExecutors
		{
			get;
			set;
		}

		//\~English Start route flag.

		//\~Russian Флаг запуска маршрута.

		public bool StartRoute
		{
			get;
			set;
		}

		//\~English Route structure.

		//\~Russian Структура маршрута.

		//\~Example A serialized json object, which contains the levels of the route points of the executors OID: \[\{ "type":"JobRoutePoint", "data": \{ "oids": \[ "\{DD106CB4-AF79-456C-83DC-C74A3FC746F9\}", "\{BC1391AE-07E3-4955-A98A-83402C69B67C\}"\] \} \}\]

		//\~Русский Сериализованный json-объект, который содержит уровни с точками маршрута OID исполнителей: \[\{ "type":"JobRoutePoint", "data": \{ "oids": \[ "\{DD106CB4-AF79-456C-83DC-C74A3FC746F9\}", "\{BC1391AE-07E3-4955-A98A-83402C69B67C\}"\] \} \}\]


		public string RouteStructure
		{
			get;
			set;
		}

		//\~English Where to display route.
		//True - all, but the initiator and executors.
		//False - initiator and executors.

		//\~Russian Для того, чтобы отображать маршрут для всех, кроме инициатора и исполнителей.
		//True - для всех, кроме инициатора и исполнителей.
		//False - то только для инициатора и исполнителей..
		public bool ShowRouteForAllUsers
		{
			get;
			set;
		}

		//\~English If true, notify if the route is completed.

		//\~Russian Если значение true - уведомлять в случае завершения маршрута.

		public bool NotifyOnRouteFinish
		{
			get;
			set;
		}

		//\~English If true, the route point is fully locked for editing.

		//\~Russian Если значение true - точка маршрута полностью блокируется для редактирования.

		public bool RealSaveRoutePoints
		{
			get;
			set;
		}

		#endregion

	}
}
