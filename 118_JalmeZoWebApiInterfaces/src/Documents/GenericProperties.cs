namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// Обобщённые свойства
	/// </summary>
	public class GenericProperties
	{
		/// <summary>
		/// Тег
		/// </summary>
		public string Tag { get; set; }
		/// <summary>
		/// Значение
		/// </summary>
		public string Value { get; set; }
	}
}
