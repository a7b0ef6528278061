/*
 * Defines the "Gender dictionary" category, the identifier of one dictionary object, and that
 * object's Genders attribute with an identifier, a tag and a name.
 */
using System;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
	using Dravodor.JalmeZo.ApplicationServer.Converters;

	public static class GenderDictionary
	{
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Gender dictionary";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004909FB5796093418F92CA67CF07DA326D");
		}

		public static class Object
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000006684C9556AF46F599ED75B110254DB6");
		}

		public static class Attributes
		{
			public static class Genders
			{
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B344F3E9CCB74878A25C7916032154C5");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x360F1F00);
				/// <summary>
				/// Unlike most Name fields in these schema classes, this one is static readonly
				/// rather than const. Its value is therefore read at run time and not copied into
				/// calling assemblies, and it cannot appear where a constant expression is
				/// required, such as a case label or attribute argument.
				/// </summary>
				public static readonly string Name = "Genders";
			}
		}
	}
}
