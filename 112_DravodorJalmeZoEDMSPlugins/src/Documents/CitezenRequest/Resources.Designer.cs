namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Повторные обращения.
        /// </summary>
        internal static string ActionFindRecurringCitezenRequests {
            get {
                return ResourceManager.GetString("ActionFindRecurringCitezenRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ответить.
        /// </summary>
        internal static string ActionReply {
            get {
                return ResourceManager.GetString("ActionReply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поиск невозможен: папка еще не сохранена..
        /// </summary>
        internal static string CannotSearchInNotSavedFolder {
            get {
                return ResourceManager.GetString("CannotSearchInNotSavedFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обращение гражданина.
        /// </summary>
        internal static string CitezenRequestText {
            get {
                return ResourceManager.GetString("CitezenRequestText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выберите обращение, повторным к которому является текущее..
        /// </summary>
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Следующий номер повторного обращения: {0}.
        /// </summary>
        internal static string NextDoubletNumberText {
            get {
                return ResourceManager.GetString("NextDoubletNumberText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Открыть.
        /// </summary>
        internal static string OpenItemText {
            get {
                return ResourceManager.GetString("OpenItemText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Открыть.
        /// </summary>
        internal static string OpenText {
            get {
                return ResourceManager.GetString("OpenText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Повторные обращения гражданина {0}.
        /// </summary>
        internal static string SelectRepeatedTreatmentCitizens {
            get {
                return ResourceManager.GetString("SelectRepeatedTreatmentCitizens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обращения не найдены..
        /// </summary>
        internal static string SorryRequerstNotFound {
            get {
                return ResourceManager.GetString("SorryRequerstNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не заполнено поле "Заявитель"..
        /// </summary>
        internal static string TheFieldApplicantNotInstalled {
            get {
                return ResourceManager.GetString("TheFieldApplicantNotInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Mail {
            get {
                object obj = ResourceManager.GetObject("image_Mail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_PhisicalPersonDocuments {
            get {
                object obj = ResourceManager.GetObject("image_PhisicalPersonDocuments", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
