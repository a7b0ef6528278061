/*
 * Gives the name and object identifier of the custom script report category.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
	public class CustomScriptReport
	{
		/// <summary>
		/// Declared static, so it can hold only static members.
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Reporting.Custom script report";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004FE39C2C19D6245E5B42F1787426062B7");
		}
	}
}
