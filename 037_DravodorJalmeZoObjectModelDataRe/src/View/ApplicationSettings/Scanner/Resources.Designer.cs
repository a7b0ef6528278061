namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.Scanner {
    
    /// <summary>
    ///   Strongly typed resources of the scanner settings page.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.Scanner.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Scanner.
        /// </summary>
        internal static string Scanner {
            get {
                return ResourceManager.GetString("Scanner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The scanner and the scan settings are chosen in the scanner&apos;s dialogs each time scanning starts..
        /// </summary>
        internal static string ScannerSettingsInformation {
            get {
                return ResourceManager.GetString("ScannerSettingsInformation", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap image_Scanner {
            get {
                object obj = ResourceManager.GetObject("image_Scanner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
