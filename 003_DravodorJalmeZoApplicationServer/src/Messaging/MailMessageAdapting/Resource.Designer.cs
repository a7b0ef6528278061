
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.Resource", typeof(Resource).Assembly);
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
        
        internal static string ReadSubjectPrefix {
            get {
                return ResourceManager.GetString("ReadSubjectPrefix", resourceCulture);
            }
        }
        
        internal static string ReadTableFormat {
            get {
                return ResourceManager.GetString("ReadTableFormat", resourceCulture);
            }
        }
        
        internal static string UnreadSubjectPrefix {
            get {
                return ResourceManager.GetString("UnreadSubjectPrefix", resourceCulture);
            }
        }
        
        internal static string UnreadTableFormat {
            get {
                return ResourceManager.GetString("UnreadTableFormat", resourceCulture);
            }
        }
    }
}
