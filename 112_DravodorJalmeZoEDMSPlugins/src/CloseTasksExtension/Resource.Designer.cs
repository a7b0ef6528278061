namespace Dravodor.JalmeZo.EDMS.Plugins.CloseTasksExtension
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.CloseTasksExtension.Resource", typeof(Resource).Assembly);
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

        internal static string ActionCloseTasks {
            get {
                return ResourceManager.GetString("ActionCloseTasks", resourceCulture);
            }
        }

        internal static string ActionCloseTasksHint {
            get {
                return ResourceManager.GetString("ActionCloseTasksHint", resourceCulture);
            }
        }

        internal static string ExtensionName {
            get {
                return ResourceManager.GetString("ExtensionName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap image_CloseTasks {
            get {
                object obj = ResourceManager.GetObject("image_CloseTasks", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ReportTextDefault {
            get {
                return ResourceManager.GetString("ReportTextDefault", resourceCulture);
            }
        }
    }
}
