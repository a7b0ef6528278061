/*
 * Identifies the template-view category and its View by default attribute; each member is a static
 * readonly field that is set once, before its class is first used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.TemplateViews.Schema
{
	public class View
	{
		public class Category
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B1B7D991A91C482E8C0F2BA8DA1F2520");
			public const string Name = "JalmeZo.Business logic.Template views.View";
		}

		public class Attributes
		{
			public static class ViewByDefault
			{
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5021000B);
				public static readonly string Name = "View by default";
			}
		}
	}
}
