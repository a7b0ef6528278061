/*
 * Groups the employee reminder identifiers: a folder OID for recurrent task templates, the
 * category's unique name and OID, and the name, tag and OID of its reminders attribute. Each value
 * is set from a literal when the class that declares it is first used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	public static class RemindersEmployee
	{
		public static DS.OID RECURRENT_TASKS_TEMPLATE_FOLDER = OID.FromString( "00000000EDEA29AE77864FD2B05CE0B64C6FC5C9" );

		public static class Category
		{
			public const string UniqName = "JalmeZo.EDMS.Reminders.Employee";

			/// <summary>
			/// Qualified because inside Category a bare OID would bind to this field rather than to
			/// the converter type; the same holds for the attribute OID below.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "00000004F275A5FE1A4B43A682F3CE2EDDAD637F" );
		}

		public static class Attributes
		{
			public static class Reminders
			{
				public const string UniqName = "Reminders folder";
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32( 0x849C0F00 );
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "000000048DDA75D6460A4942A37E7C383204C7D3" );
			}
		}

	}
}
