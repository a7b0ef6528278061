namespace Dravodor.JalmeZo.Client {
    
    
    /// <summary>
    /// The client's strings and images (Program, BrowserFormHolder, NotificatorTrayManager and the
    /// tray settings control).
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Client.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Access denied..
        /// </summary>
        internal static string AccessDeniedMessage {
            get {
                return ResourceManager.GetString("AccessDeniedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log out.
        /// </summary>
        internal static string ActionLogoutText {
            get {
                return ResourceManager.GetString("ActionLogoutText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon app {
            get {
                object obj = ResourceManager.GetObject("app", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon appRalteVan {
            get {
                object obj = ResourceManager.GetObject("appRalteVan", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The {0} client is already running..
        /// </summary>
        internal static string ClientAlreadyStarted {
            get {
                return ResourceManager.GetString("ClientAlreadyStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The clipboard operation failed: the clipboard may be in use by another program..
        /// </summary>
        internal static string ClipboardOperationFailed {
            get {
                return ResourceManager.GetString("ClipboardOperationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Demo period is ended.
        /// </summary>
        internal static string DemoPeriodFinished {
            get {
                return ResourceManager.GetString("DemoPeriodFinished", resourceCulture);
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
        ///   Looks up a localized string similar to Unable to select the inbox folder.
        /// </summary>
        internal static string ErrorSelectingMailInboxFolder {
            get {
                return ResourceManager.GetString("ErrorSelectingMailInboxFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The folder name &quot;{0}&quot; contains the invalid character &quot;/&quot;..
        /// </summary>
        internal static string FolderNameContainsInvalidSymbols {
            get {
                return ResourceManager.GetString("FolderNameContainsInvalidSymbols", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap image_Logout {
            get {
                object obj = ResourceManager.GetObject("image_Logout", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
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
        
        internal static System.Drawing.Bitmap message_information {
            get {
                object obj = ResourceManager.GetObject("message_information", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New items have arrived in your inbox..
        /// </summary>
        internal static string NotifierNewItems {
            get {
                return ResourceManager.GetString("NotifierNewItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Personal folders of {0} ({1}).
        /// </summary>
        internal static string PrivateFolderRootUniqueName {
            get {
                return ResourceManager.GetString("PrivateFolderRootUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} Client.
        /// </summary>
        internal static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap RalteVanClientSplashScreen {
            get {
                object obj = ResourceManager.GetObject("RalteVanClientSplashScreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server connection failure.
        /// </summary>
        internal static string ServerConnectionFailure {
            get {
                return ResourceManager.GetString("ServerConnectionFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The connection to the server was lost. Restart the application..
        /// </summary>
        internal static string ServerConnectionFailureDesc {
            get {
                return ResourceManager.GetString("ServerConnectionFailureDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server was restarted. Restart the application..
        /// </summary>
        internal static string ServerWasRestarted {
            get {
                return ResourceManager.GetString("ServerWasRestarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit.
        /// </summary>
        internal static string TrayExit {
            get {
                return ResourceManager.GetString("TrayExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        internal static string TrayOpen {
            get {
                return ResourceManager.GetString("TrayOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to {0}.
        /// </summary>
        internal static string UnableConnectToJalmeZo {
            get {
                return ResourceManager.GetString("UnableConnectToJalmeZo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The license expires on {0:d}.
        /// </summary>
        internal static string WarningExpireDate {
            get {
                return ResourceManager.GetString("WarningExpireDate", resourceCulture);
            }
        }
    }
}
