namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationC" +
                            "onfigurator.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ActionRemoveUserSettings {
            get {
                return ResourceManager.GetString("ActionRemoveUserSettings", resourceCulture);
            }
        }
        
        internal static string ActionRemoveUserSettingsDescr {
            get {
                return ResourceManager.GetString("ActionRemoveUserSettingsDescr", resourceCulture);
            }
        }
        
        internal static string AskRemoveSettings {
            get {
                return ResourceManager.GetString("AskRemoveSettings", resourceCulture);
            }
        }
        
        internal static string ExceptionMassage {
            get {
                return ResourceManager.GetString("ExceptionMassage", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap folder_green_lamp {
            get {
                object obj = ResourceManager.GetObject("folder_green_lamp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap folder_time {
            get {
                object obj = ResourceManager.GetObject("folder_time", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Folders {
            get {
                return ResourceManager.GetString("Folders", resourceCulture);
            }
        }
        
        internal static string FormDescription {
            get {
                return ResourceManager.GetString("FormDescription", resourceCulture);
            }
        }
        
        internal static string FormText {
            get {
                return ResourceManager.GetString("FormText", resourceCulture);
            }
        }
        
        internal static string NotificationButtonName {
            get {
                return ResourceManager.GetString("NotificationButtonName", resourceCulture);
            }
        }
        
        internal static string SessionUnInit {
            get {
                return ResourceManager.GetString("SessionUnInit", resourceCulture);
            }
        }
        
        internal static string SettingsForm {
            get {
                return ResourceManager.GetString("SettingsForm", resourceCulture);
            }
        }
    }
}
