namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls {
    
    /// <summary>
    ///   Strongly typed resources of the search controls.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to All fields.
        /// </summary>
        internal static string AllFields {
            get {
                return ResourceManager.GetString("AllFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fields to search in.
        /// </summary>
        internal static string SearchFields {
            get {
                return ResourceManager.GetString("SearchFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        internal static string SearchTollTipCaption {
            get {
                return ResourceManager.GetString("SearchTollTipCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch to advanced search.
        /// </summary>
        internal static string ToggleToAdvancedSearchMode {
            get {
                return ResourceManager.GetString("ToggleToAdvancedSearchMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch to simple search.
        /// </summary>
        internal static string ToggleToSimpleSearchMode {
            get {
                return ResourceManager.GetString("ToggleToSimpleSearchMode", resourceCulture);
            }
        }
    }
}
