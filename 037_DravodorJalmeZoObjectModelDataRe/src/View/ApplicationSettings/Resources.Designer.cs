namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings {
    
    /// <summary>
    ///   Strongly typed resources of the application settings dialog.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Could not connect to JalmeZo application server..
        /// </summary>
        internal static string NoConnetionToJalmeZoServer {
            get {
                return ResourceManager.GetString("NoConnetionToJalmeZoServer", resourceCulture);
            }
        }
    }
}
