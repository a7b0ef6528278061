namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// Информация для RPC-метода Document_GetProperties
	/// </summary>
	public class DocumentGetPropertiesInfo
	{
		/// <summary>
		/// OID документа для запроса полей
		/// </summary>
		public string DocumentOID { get; set; }
		/// <summary>
		/// Перечень тегов полей, по которым есть запрос
		/// </summary>
		public string[] FieldTags { get; set; }
	}
}
