using System;

namespace JalmeZo.WebApi.Interfaces.Routes
{
	/// <summary>
	/// Описание пункта маршрута
	/// </summary>
	public class PointDescription
	{
		/// <summary>
		/// OID пункта
		/// </summary>
		public string OID { get; set; }
		/// <summary>
		/// Признак активного пункта маршрута
		/// </summary>
		public bool Active { get; set; }
		/// <summary>
		/// Имя для отображения
		/// </summary>
		public string DisplayName { get; set; }
		/// <summary>
		/// Имя автора 
		/// </summary>
		public string AuthorName { get; set; }
		/// <summary>
		/// Имя исполнителя (может быть пустым)
		/// </summary>
		public string ExecutorName { get; set; }
		/// <summary>
		/// Содержание задачи
		/// </summary>
		public string Content { get; set; }
		/// <summary>
		/// Содержимое отчёта
		/// </summary>
		public string Report { get; set; }
		/// <summary>
		/// Дата исполнительной экспертизы
		/// </summary>
		public DateTime ExecutorExaminationDate { get; set; }
		/// <summary>
		/// Дата расчётного окончания
		/// </summary>
		public DateTime EstimatedFinishDate { get; set; }
		/// <summary>
		/// Дата окончательного завершения
		/// </summary>
		public DateTime FinishDate { get; set; }
		/// <summary>
		/// Номер шага 
		/// </summary>
		public int Sequence { get; set; }
	}

	/// <summary>
	/// Описание маршрута
	/// </summary>
	public class RouteDescription
	{
		/// <summary>
		/// Имя маршрута
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Перечень пунктов маршрута
		/// </summary>
		public PointDescription[] Points { get; set; }
	}
}
