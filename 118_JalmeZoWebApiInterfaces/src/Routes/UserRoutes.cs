namespace JalmeZo.WebApi.Interfaces.Routes
{
	/// <summary>
	/// Информация по доступным маршрутам
	/// </summary>
	public class AvailableRoutes
	{
		/// <summary>
		/// Доступные типы маршрутов
		/// </summary>
		public TaskTypes AvailableRouteTypes { get; set; }
		/// <summary>
		/// Маршруты пользователя
		/// </summary>
		public RouteTemplate[] UserRoutes { get; set; }
		/// <summary>
		/// Маршруты департамента
		/// </summary>
		public RouteTemplate[] DepartmentRoutes { get; set; }
		/// <summary>
		/// Общие маршруты
		/// </summary>
		public RouteTemplate[] GeneralRoutes { get; set; }
	}

	/// <summary>
	/// Шаблон маршрута
	/// </summary>
	public class RouteTemplate
	{
		/// <summary>
		/// OID маршрута
		/// </summary>
		public string OID { get; set; }
		/// <summary>
		/// Имя маршрута
		/// </summary>
		public string Name { get; set; }
	}

	/// <summary>
	/// Пользователь
	/// </summary>
	public class User
	{
		/// <summary>
		/// Public fields rather than properties, as in DelegateUser; serializers that handle only
		/// properties will skip them.
		/// </summary>
		public string OID;
		public string Name;
		public string DepartmentOID;
		public string DepartmentName;
	}
}
