namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.PublicContacts.ContactsContainer {
    
    /// <summary>
    ///   Strongly typed resources of the public contacts container form.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.PublicContacts.ContactsContainer.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Contacts of the public contacts folder.
        /// </summary>
        internal static string InplaceFormDesc {
            get {
                return ResourceManager.GetString("InplaceFormDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contacts.
        /// </summary>
        internal static string InplaceFormName {
            get {
                return ResourceManager.GetString("InplaceFormName", resourceCulture);
            }
        }
    }
}
