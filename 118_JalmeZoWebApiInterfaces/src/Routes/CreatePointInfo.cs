namespace JalmeZo.WebApi.Interfaces.Routes
{
	/// <summary>
	/// Информация о пунктах маршрута
	/// </summary>
	public class CreatePointInfo
	{
		/// <summary>
		/// OID категории создаваемого пункта
		/// </summary>
		public string PointCategoryOID { get; set; }
		/// <summary>
		/// Шаг
		/// </summary>
		public int PointStep { get; set; }
		/// <summary>
		/// OID исполнителя
		/// </summary>
		public string ExecutorOID { get; set; }
		/// <summary>
		/// Содержимое
		/// </summary>
		public string Content { get; set; }
		/// <summary>
		/// Признак указывает, какие именно пункты шага следует выполнить - все пункты (false) или один из них (true)
		/// </summary>
		public bool OR_Step { get; set; }
		/// <summary>
		/// Количество дней
		/// </summary>
		public int TermInDays { get; set; }
		/// <summary>
		/// Дата завершения
		/// </summary>
		public object TermDate { get; set; }
    }

	/// <summary>
	/// Информация для создания маршрута
	/// </summary>
	public class CreateRouteInfo
	{
		/// <summary>
		/// OID документа - если null, то маршрут без документа
		/// </summary>
		public string DocumentOID { get; set; }
		/// <summary>
		/// OID категории создаваемого маршрута
		/// </summary>
		public string RouteCategoryOID { get; set; }
		/// <summary>
		/// Признак, указывающий на то, что маршрут не запускается сразу же
		/// </summary>
		public bool NotStartRoute { get; set; }
		/// <summary>
		/// Перечень пунктов
		/// </summary>
		public CreatePointInfo[] Points { get; set; }
	}
}
