namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders {
    
    /// <summary>
    ///   Strongly typed resources of the virtuality settings of the search panel.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Failed to load the search condition.
        /// </summary>
        internal static string FailedToLoadSearchCondition {
            get {
                return ResourceManager.GetString("FailedToLoadSearchCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage virtuality.
        /// </summary>
        internal static string ManageVirtuality {
            get {
                return ResourceManager.GetString("ManageVirtuality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The search conditions are not set. Continue?.
        /// </summary>
        internal static string SearchConditionsNotSet {
            get {
                return ResourceManager.GetString("SearchConditionsNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Virtuality cannot be used on system folders.
        /// </summary>
        internal static string VirtualityNotUsedOnSystemFoldersMessageText {
            get {
                return ResourceManager.GetString("VirtualityNotUsedOnSystemFoldersMessageText", resourceCulture);
            }
        }
    }
}
