namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalizableResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizableResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.LocalizableResources", typeof(LocalizableResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All actions have been performed successfully..
        /// </summary>
        internal static string AllActionsHavePerformedSuccessfully {
            get {
                return ResourceManager.GetString("AllActionsHavePerformedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The {0} service could not be started..
        /// </summary>
        internal static string OSServiceCouldNotBeStarted {
            get {
                return ResourceManager.GetString("OSServiceCouldNotBeStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An internal error occurred while checking and tuning the operating system..
        /// </summary>
        internal static string OSVerificationAndTuningInternalError {
            get {
                return ResourceManager.GetString("OSVerificationAndTuningInternalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please report this to technical support. We apologise for the inconvenience..
        /// </summary>
        internal static string PleaseMakeFeedbackToTechnicalSupportAndAcceptExcuses {
            get {
                return ResourceManager.GetString("PleaseMakeFeedbackToTechnicalSupportAndAcceptExcuses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An internal error occurred while gathering the required information..
        /// </summary>
        internal static string RequiredInformationGatheringInternalError {
            get {
                return ResourceManager.GetString("RequiredInformationGatheringInternalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An internal error occurred while loading the tuning components..
        /// </summary>
        internal static string TuningComponentLoadingInternalError {
            get {
                return ResourceManager.GetString("TuningComponentLoadingInternalError", resourceCulture);
            }
        }
    }
}
