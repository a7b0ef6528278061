namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors {
    
    /// <summary>
    ///   Strongly typed resources of the search value editors.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Enter a number.
        /// </summary>
        internal static string NumericBoxError {
            get {
                return ResourceManager.GetString("NumericBoxError", resourceCulture);
            }
        }
    }
}
