namespace Dravodor.JalmeZo.Updater.Properties {
    
    
    /// <summary>
    /// The updater's strings and images (Program and ErrorForm).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Updater.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to The signature check failed for these modules:
        ///{0}.
        /// </summary>
        internal static string CRCFailedForModules {
            get {
                return ResourceManager.GetString("CRCFailedForModules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Administrator account cannot log in to the client. Use the administration tools..
        /// </summary>
        internal static string DoNotLoginWithAdminToClient {
            get {
                return ResourceManager.GetString("DoNotLoginWithAdminToClient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        internal static string LoginWarning {
            get {
                return ResourceManager.GetString("LoginWarning", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap shield_yellow {
            get {
                object obj = ResourceManager.GetObject("shield_yellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
