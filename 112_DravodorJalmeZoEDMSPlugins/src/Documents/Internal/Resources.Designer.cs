namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Internal {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.Documents.Internal.Resources", typeof(Resources).Assembly);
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
        
        /// <summary>
        ///   Looks up a localized string similar to Разослать.
        /// </summary>
        internal static string ActionSendInternal {
            get {
                return ResourceManager.GetString("ActionSendInternal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Форма внутреннего документа (служебной записки).
        /// </summary>
        internal static string DocumentFormDescription {
            get {
                return ResourceManager.GetString("DocumentFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Внутренний документ.
        /// </summary>
        internal static string DocumentFormName {
            get {
                return ResourceManager.GetString("DocumentFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Служебная записка не разослана:
        ///{0}.
        /// </summary>
        internal static string MemorandumNonDeliver {
            get {
                return ResourceManager.GetString("MemorandumNonDeliver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Рассылка служебной записки.
        /// </summary>
        internal static string MemorandumNonDeliverCaption {
            get {
                return ResourceManager.GetString("MemorandumNonDeliverCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Незарегистрированный документ не может быть разослан..
        /// </summary>
        internal static string NonRegisteredNoDelivery {
            get {
                return ResourceManager.GetString("NonRegisteredNoDelivery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В поле "{0}" можно указать только сотрудника..
        /// </summary>
        internal static string OnlyEmployeesAccepted {
            get {
                return ResourceManager.GetString("OnlyEmployeesAccepted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_SendInternal {
            get {
                object obj = ResourceManager.GetObject("image_SendInternal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
