/*
 * Holds only the category OID and name for the template-views dictionary of views; it defines no
 * attributes.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.TemplateViews.Schema
{
	public class DictionaryView
	{
		public class Category
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000492DA90210E594478B05C8D4330F3AEF6");
			public const string Name = "JalmeZo.Business logic.Template views.Dictionary of views";
		}
	}
}
