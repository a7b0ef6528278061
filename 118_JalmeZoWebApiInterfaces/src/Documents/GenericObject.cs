namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// Обшее описание объекта
	/// </summary>
	public class GenericObject
	{
		/// <summary>
		/// OID объекта
		/// </summary>
		public string OID { get; set; }
	}
}
