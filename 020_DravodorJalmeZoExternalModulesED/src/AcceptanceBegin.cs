using System;

namespace Dravodor.JalmeZo.ExternalModules.EDI
{
	/// <summary>
	/// Объект многостороннего подтверждения.
	/// </summary>
	[Serializable]
	public class AcceptanceBegin
	{
		/// <summary>
		/// Файлы, требующие наложения ЭЦП.
		/// </summary>
		public DS.OID[] FilesRequiredToSign { get; set; }
	}
}
