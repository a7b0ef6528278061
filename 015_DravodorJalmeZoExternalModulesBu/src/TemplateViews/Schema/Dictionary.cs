/*
 * Holds the identifiers for the template-views dictionary category and its one attribute. Objects
 * adds the OIDs of two specific objects, a dictionary and a dictionary view.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.TemplateViews.Schema
{
	public class Dictionary
	{
		public class Category
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000446B0A0769430437F83EE3C4C2A85BAF1");
			public const string Name = "JalmeZo.Business logic.Template views.Dictionary";
		}

		public class Attributes
		{
			/// <summary>
			/// Because it is declared private, only code inside Dictionary.Attributes can reach
			/// this name and tag.
			/// </summary>
			private class DictionarysViews
			{
				public const string Name = "Object";
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x501F1F00);
			}
		}
	}

	/// <summary>
	/// Objects.Dictionary is a separate nested class from the outer Dictionary, so the name must be
	/// qualified to pick one.
	/// </summary>
	public class Objects
	{
		public class Dictionary
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000F568CD385248461B88885D7AD08DE365");
		}

		public static class DictionaryView
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000003262DE764B634B759D4C27AF6D8596BA");
		}
	}
}
