namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles.ProfileEditor2 {
    
    /// <summary>
    ///   Strongly typed resources of the profile categories view.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles.ProfileEditor2.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add categories to the profile.
        /// </summary>
        internal static string AddCatDesc {
            get {
                return ResourceManager.GetString("AddCatDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add category.
        /// </summary>
        internal static string AddCatName {
            get {
                return ResourceManager.GetString("AddCatName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Visibility of categories and attributes in the profile.
        /// </summary>
        internal static string CategoriesViewDesc {
            get {
                return ResourceManager.GetString("CategoriesViewDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Categories.
        /// </summary>
        internal static string CategoriesViewName {
            get {
                return ResourceManager.GetString("CategoriesViewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove the category from the profile.
        /// </summary>
        internal static string RemoveCategoryDesc {
            get {
                return ResourceManager.GetString("RemoveCategoryDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove category.
        /// </summary>
        internal static string RemoveCategoryName {
            get {
                return ResourceManager.GetString("RemoveCategoryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select categories.
        /// </summary>
        internal static string SelectCats {
            get {
                return ResourceManager.GetString("SelectCats", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Forms.
        /// </summary>
        internal static string FormsViewName {
            get {
                return ResourceManager.GetString("FormsViewName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Forms shown or hidden by the profile.
        /// </summary>
        internal static string FormsViewDesc {
            get {
                return ResourceManager.GetString("FormsViewDesc", resourceCulture);
            }
        }
    }
}
