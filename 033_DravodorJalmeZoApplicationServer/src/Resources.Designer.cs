namespace Dravodor.JalmeZo.ApplicationServer.Licensing {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.Licensing.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Inadmissible license conditions: a trial period and trial solution signatures cannot be granted together..
        /// </summary>
        internal static string InadmissibleLicenseConditions {
            get {
                return ResourceManager.GetString("InadmissibleLicenseConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The license file could not be read..
        /// </summary>
        internal static string LicenseError {
            get {
                return ResourceManager.GetString("LicenseError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License integrity is affected: the license signature does not verify..
        /// </summary>
        internal static string LicenseIntegrityAffected {
            get {
                return ResourceManager.GetString("LicenseIntegrityAffected", resourceCulture);
            }
        }
    }
}
