namespace Dravodor.JalmeZo.Cryptography {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   (The class was missing from the part; written from the strings Manager asks for.)
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Cryptography.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The cryptographic provider file {0} was not found. Configure the cryptographic providers..
        /// </summary>
        internal static string CryptoProviderFileNotFound {
            get {
                return ResourceManager.GetString("CryptoProviderFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default provider not set.
        /// </summary>
        internal static string DefaultProviderNotSet {
            get {
                return ResourceManager.GetString("DefaultProviderNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The cryptographic provider {0} is not configured on the server side..
        /// </summary>
        internal static string ProviderNotConfiguredOnServerSide {
            get {
                return ResourceManager.GetString("ProviderNotConfiguredOnServerSide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The cryptographic provider {0} does not exist..
        /// </summary>
        internal static string ProviderNotExists {
            get {
                return ResourceManager.GetString("ProviderNotExists", resourceCulture);
            }
        }
    }
}
