namespace Dravodor.JalmeZo.DocumentDiscussion.Plugin {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.DocumentDiscussion.Plugin.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Document discussion.
        /// </summary>
        internal static string DocumentDiscussion {
            get {
                return ResourceManager.GetString("DocumentDiscussion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon DocumentDiscussionImage {
            get {
                object obj = ResourceManager.GetObject("DocumentDiscussionImage", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The document discussion could not be opened.
        /// </summary>
        internal static string DocumentDiscussionOpeningError {
            get {
                return ResourceManager.GetString("DocumentDiscussionOpeningError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message.
        /// </summary>
        internal static string HeaderContentsText {
            get {
                return ResourceManager.GetString("HeaderContentsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sent.
        /// </summary>
        internal static string HeaderDateSendText {
            get {
                return ResourceManager.GetString("HeaderDateSendText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From.
        /// </summary>
        internal static string HeaderFromText {
            get {
                return ResourceManager.GetString("HeaderFromText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To.
        /// </summary>
        internal static string HeaderToText {
            get {
                return ResourceManager.GetString("HeaderToText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document discussion.
        /// </summary>
        internal static string ManagementFormName {
            get {
                return ResourceManager.GetString("ManagementFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the message text.
        /// </summary>
        internal static string MustFillFieldContentText {
            get {
                return ResourceManager.GetString("MustFillFieldContentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose the recipients.
        /// </summary>
        internal static string MustFillFieldToText {
            get {
                return ResourceManager.GetString("MustFillFieldToText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send (Ctrl+Enter).
        /// </summary>
        internal static string SendButtonToolTipText {
            get {
                return ResourceManager.GetString("SendButtonToolTipText", resourceCulture);
            }
        }
    }
}
