/*
 * Identifies the category for objects that carry template views, along with the property tag and
 * display name of its Template views attribute.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.TemplateViews.Schema
{
	public class ObjectWithTemplateView
	{
		public class Category
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DAA8CC141A904FAFA835AEF2BDE0125C");
			public const string Name = "JalmeZo.Business logic.Template views.Object with template views";
		}

		public class Attributes
		{
			public class TemplateViews
			{
				public const string Name = "Template views";
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x50201F00);
			}
		}
	}
}
