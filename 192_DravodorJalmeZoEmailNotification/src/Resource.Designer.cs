namespace Dravodor.JalmeZo.EmailNotifications.Plugin {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EmailNotifications.Plugin.Resource", typeof(Resource).Assembly);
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
        internal static string AsTheDueDateApproachesText {
            get {
                return ResourceManager.GetString("AsTheDueDateApproachesText", resourceCulture);
            }
        }
        internal static string RecordFormName {
            get {
                return ResourceManager.GetString("RecordFormName", resourceCulture);
            }
        }
        internal static string RequiredField {
            get {
                return ResourceManager.GetString("RequiredField", resourceCulture);
            }
        }
        internal static string SaveCaption {
            get {
                return ResourceManager.GetString("SaveCaption", resourceCulture);
            }
        }
        internal static string UponExpiryOfTheTaskText {
            get {
                return ResourceManager.GetString("UponExpiryOfTheTaskText", resourceCulture);
            }
        }
        internal static string UponReceiptOfAnTaskText {
            get {
                return ResourceManager.GetString("UponReceiptOfAnTaskText", resourceCulture);
            }
        }
        internal static string UseDefaultSaveErrorText {
            get {
                return ResourceManager.GetString("UseDefaultSaveErrorText", resourceCulture);
            }
        }
        internal static string WhenCreatingDocumentInFolderText {
            get {
                return ResourceManager.GetString("WhenCreatingDocumentInFolderText", resourceCulture);
            }
        }
    }
}
