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
        
        /// <summary>
        ///   Looks up a localized string similar to Mailbox size limit, MB (0 means no limit):.
        /// </summary>
        internal static string DataStorageSizeLimitText {
            get {
                return ResourceManager.GetString("DataStorageSizeLimitText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The mailbox size limit that applies to every user without a quota of his own..
        /// </summary>
        internal static string GlobalQuotaFormDescription {
            get {
                return ResourceManager.GetString("GlobalQuotaFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quotas.
        /// </summary>
        internal static string GlobalQuotaFormName {
            get {
                return ResourceManager.GetString("GlobalQuotaFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recalculate object sizes.
        /// </summary>
        internal static string RecalcSizeMaster {
            get {
                return ResourceManager.GetString("RecalcSizeMaster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The mailbox size limit of the user..
        /// </summary>
        internal static string UserQuoteFormDescription {
            get {
                return ResourceManager.GetString("UserQuoteFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mail quota.
        /// </summary>
        internal static string UserQuoteFormName {
            get {
                return ResourceManager.GetString("UserQuoteFormName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap image_FolderRefresh {
            get {
                object obj = ResourceManager.GetObject("image_FolderRefresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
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
