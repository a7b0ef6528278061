namespace JalmeZo.WebApi.Interfaces.Attaches
{
	/// <summary>
	/// Описание вложения
	/// </summary>
	public class AttachDescriptor
	{
		/// <summary>
		/// OID вложения
		/// </summary>
		public string OID { get; set; }
		/// <summary>
		/// Имя вложения
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Размер вложения
		/// </summary>
		public string Size { get; set; }
	}
}
