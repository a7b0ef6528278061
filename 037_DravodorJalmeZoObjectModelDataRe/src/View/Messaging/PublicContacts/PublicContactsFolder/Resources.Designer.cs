namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.PublicContacts.PublicContactsFolder {
    
    /// <summary>
    ///   Strongly typed resources of the public contacts folder form.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.PublicContacts.PublicContactsFolder.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Add contacts to the folder.
        /// </summary>
        internal static string ActionAddDesc {
            get {
                return ResourceManager.GetString("ActionAddDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        internal static string ActionAddText {
            get {
                return ResourceManager.GetString("ActionAddText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove the selected contacts from the folder.
        /// </summary>
        internal static string ActionRemoveDesc {
            get {
                return ResourceManager.GetString("ActionRemoveDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        internal static string ActionRemoveText {
            get {
                return ResourceManager.GetString("ActionRemoveText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageAdd {
            get {
                object obj = ResourceManager.GetObject("ImageAdd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageDelete {
            get {
                object obj = ResourceManager.GetObject("ImageDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contacts published for all users.
        /// </summary>
        internal static string PublicContactsFolderInplaceFormDescription {
            get {
                return ResourceManager.GetString("PublicContactsFolderInplaceFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Public contacts.
        /// </summary>
        internal static string PublicContactsFolderInplaceFormName {
            get {
                return ResourceManager.GetString("PublicContactsFolderInplaceFormName", resourceCulture);
            }
        }
    }
}
