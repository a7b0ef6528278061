/*
 * Carries the settings of a view partial form as plain settable properties, with no logic,
 * validation or defaults beyond the language's own null, zero and false.
 */
namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View {

    public class ViewPartialFormSettings {
        public string Name { get; set; }
        public string ObjectOID { get; set; }
        public int CategoriesType { get; set; }
        public string[] CategoriesOIDs { get; set; }

        public WebFieldSettings[] Fields { get; set; }
        public bool ShowHiddenAttribute { get; set; }
        public bool DefaultView { get; set; }

        public bool AutoSize { get; set; }
    }
}
