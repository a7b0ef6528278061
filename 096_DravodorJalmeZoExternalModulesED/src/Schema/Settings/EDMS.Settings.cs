/*
 * Identifies the EDMS settings: the settings object, its category by identifier and name, and the
 * property tag of the employee administrator attribute.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Settings
{
	public class Settings
	{
		/// <summary>
		/// Objects.OID names the settings object, while Category.OID names its category; the two
		/// are separate values.
		/// </summary>
		public class Objects
		{
			public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000008FC7EF41D98748DC91456C1398579B77");
		}

		public class Category
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DA620D17C9FD46C6947E1708E5860617");
			public static readonly string Name = "JalmeZo.EDMS.Settings";
		}

		public class Attributes
		{
			public static DS.TPropertyTag EmployeeAdministrator = PropertyTag.FromString("0x50870F00"); //Employee administrator	"Employee administrator"	Binary
		}
	}
}
