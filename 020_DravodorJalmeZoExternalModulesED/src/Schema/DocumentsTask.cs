using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Задание по документам.
	/// </summary>
	public static class DocumentsTask
	{
		/// <summary>
		/// Идентификатор.
		/// </summary>
		public static OID ID = Converters.OID.FromString("00000000759D7D8ED1BF4C73BBD87EA61420741A");
	}
}
