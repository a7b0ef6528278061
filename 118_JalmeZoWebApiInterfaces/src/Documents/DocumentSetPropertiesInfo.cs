namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// Информация для RPC-метода Document_SetProperties
	/// </summary>
	public class DocumentSetPropertiesInfo
	{
		/// <summary>
		/// OID документа для установки полей
		/// </summary>
		public string DocumentOID { get; set; }
		/// <summary>
		/// Перечень доп.полей
		/// </summary>
		public FieldAndValue[] Fields { get; set; }
	}
}
