namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// Информация для RPC-метода Get_Existance
	/// </summary>
	public class GetExistanceInfo
	{
		/// <summary>
		/// OID объекта
		/// </summary>
		public string ObjectID { get; set; }
	}
}
