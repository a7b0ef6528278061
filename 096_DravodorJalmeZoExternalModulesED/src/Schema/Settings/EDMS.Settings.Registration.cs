using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Settings
{
	/// <summary>
	/// Registration settings category and the Boolean flags that control registration-number
	/// checks.
	/// </summary>
	public class Registration
	{
		public class Category
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043A7FECD0BA6745309DA35AD8E9082DB6");
			public static readonly string Name = "JalmeZo.EDMS.Settings.Registration";
		}

		/// <summary>
		/// Three independent Boolean flags. These constants don't define how they combine when more
		/// than one is set.
		/// </summary>
		public class Attributes
		{
			public static DS.TPropertyTag AllowRegistrationWithSameNumber = PropertyTag.FromString("0x5024000B"); //Allow registration with same number	"Allow registration with same number"	Boolean
			public static DS.TPropertyTag DontCheckRegistrationNumber = PropertyTag.FromString("0x5026000B"); //Don't check registration number	"Don't check registration number"	Boolean
			public static DS.TPropertyTag SimpleCheckRegistrationNumber = PropertyTag.FromString("0xB000000B"); //Simple check registration number	"Simple check registration number"	Boolean
		}
	}
}
