namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VersionsManagement.NewVersionDialog {
    
    /// <summary>
    ///   Strongly typed resources of the new-version dialog.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VersionsManagement.NewVersionDialog.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Changes made in the preview cannot be saved..
        /// </summary>
        internal static string CannotSaveChanges {
            get {
                return ResourceManager.GetString("CannotSaveChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no files..
        /// </summary>
        internal static string NoFiles {
            get {
                return ResourceManager.GetString("NoFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving changes.
        /// </summary>
        internal static string SavingChangesCaption {
            get {
                return ResourceManager.GetString("SavingChangesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a file to preview it..
        /// </summary>
        internal static string SelectFileToPreview {
            get {
                return ResourceManager.GetString("SelectFileToPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More than one file is selected. Select one file to preview it..
        /// </summary>
        internal static string TooManyFilesSelected {
            get {
                return ResourceManager.GetString("TooManyFilesSelected", resourceCulture);
            }
        }
    }
}
