// Written for this build: the strings the code of this folder's namespace asks for stand in no designer of the part
// (no Resources class of this namespace came with it); members are only those the callers use, in the language of
// the module's other resources.
namespace JalmeZo.Web.Dictionaries.Models.TypicalText {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.Dictionaries.Models.TypicalText.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Текст не может быть пустым.
        /// </summary>
        internal static string RecordTextCannotBeEmpty {
            get {
                return ResourceManager.GetString("RecordTextCannotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Типовой текст с таким кодом уже существует.
        /// </summary>
        internal static string TextRecordWithSameCodeExists {
            get {
                return ResourceManager.GetString("TextRecordWithSameCodeExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Типовые тексты группы.
        /// </summary>
        internal static string TypicalTextContainerDescription {
            get {
                return ResourceManager.GetString("TypicalTextContainerDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Типовые тексты.
        /// </summary>
        internal static string TypicalTextContainerName {
            get {
                return ResourceManager.GetString("TypicalTextContainerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Текст и код типового текста.
        /// </summary>
        internal static string TypicalTextDescription {
            get {
                return ResourceManager.GetString("TypicalTextDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Название группы типовых текстов.
        /// </summary>
        internal static string TypicalTextGroupDescription {
            get {
                return ResourceManager.GetString("TypicalTextGroupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Группа типовых текстов.
        /// </summary>
        internal static string TypicalTextGroupName {
            get {
                return ResourceManager.GetString("TypicalTextGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Типовой текст.
        /// </summary>
        internal static string TypicalTextName {
            get {
                return ResourceManager.GetString("TypicalTextName", resourceCulture);
            }
        }
    }
}
