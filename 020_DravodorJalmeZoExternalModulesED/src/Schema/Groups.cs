/*
 * Holds the identifier of the module's operator user group, parsed once into an object ID from a
 * fixed string.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Класс, содержащий описание групп пользователей модуля.
	/// </summary>
	public static class Groups
	{
		#region Поля

		/// <summary>
		/// Being static readonly, it is set when the class is first used and cannot be reassigned
		/// afterwards.
		/// </summary>
		public static readonly OID EDIOperators = Converters.OID.FromString("000000005D9F1C7E832C493E8CEB2B5BA639113E");
		
		#endregion
	}
}
