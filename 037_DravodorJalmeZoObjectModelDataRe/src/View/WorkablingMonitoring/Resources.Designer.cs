namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.WorkablingMonitoring {
    
    /// <summary>
    ///   Strongly typed resources of the workability monitoring form.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.WorkablingMonitoring.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Check settings.
        /// </summary>
        internal static string CheckSettingsCaption {
            get {
                return ResourceManager.GetString("CheckSettingsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A test message will be sent with the current settings. Continue?.
        /// </summary>
        internal static string ContinueQuestionText {
            get {
                return ResourceManager.GetString("ContinueQuestionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field is required.
        /// </summary>
        internal static string FieldRequired {
            get {
                return ResourceManager.GetString("FieldRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The e-mail address is not valid.
        /// </summary>
        internal static string NotValidEmailAddressText {
            get {
                return ResourceManager.GetString("NotValidEmailAddressText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to "{0}" is not a valid e-mail address.
        /// </summary>
        internal static string NotValidEmailAddressesText {
            get {
                return ResourceManager.GetString("NotValidEmailAddressesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The test message was sent successfully.
        /// </summary>
        internal static string TestEmailSentSuccessfullyText {
            get {
                return ResourceManager.GetString("TestEmailSentSuccessfullyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings of the server workability monitoring.
        /// </summary>
        internal static string WorkablingMonitoringDescription {
            get {
                return ResourceManager.GetString("WorkablingMonitoringDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workability monitoring.
        /// </summary>
        internal static string WorkablingMonitoringFormName {
            get {
                return ResourceManager.GetString("WorkablingMonitoringFormName", resourceCulture);
            }
        }
    }
}
