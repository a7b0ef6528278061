namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Quotas {
    
    /// <summary>
    ///   Strongly typed resources of the mail quota forms.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Quotas.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Removing old mail.
        /// </summary>
        internal static string EmailAmountQuotaFormName {
            get {
                return ResourceManager.GetString("EmailAmountQuotaFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to not specified.
        /// </summary>
        internal static string StartTimeNotSpecified {
            get {
                return ResourceManager.GetString("StartTimeNotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The properties of the task "{0}" (start time: {1}) can be changed in the task manager.
        /// </summary>
        internal static string YouCanSpecifyTaskProps {
            get {
                return ResourceManager.GetString("YouCanSpecifyTaskProps", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon icon_delete_mail_recycle {
            get {
                object obj = ResourceManager.GetObject("icon_delete_mail_recycle", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap image_Quote {
            get {
                object obj = ResourceManager.GetObject("image_Quote", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
