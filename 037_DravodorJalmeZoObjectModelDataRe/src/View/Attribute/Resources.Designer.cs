namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Attribute {
    
    /// <summary>
    ///   Strongly typed resources of attribute lookups (messages about missing categories).
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Attribute.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Не удалось найти категорию {0}.
        /// </summary>
        internal static string CannotFindCategoryP {
            get {
                return ResourceManager.GetString("CannotFindCategoryP", resourceCulture);
            }
        }
    }
}
