namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// Информация о поле документа
	/// </summary>
	public class FieldAndValue
	{
		/// <summary>
		/// Тег поля
		/// </summary>
		public string Tag { get; set; }
		/// <summary>
		/// Значение поля
		/// </summary>
		public object Value { get; set; }
	}
}
