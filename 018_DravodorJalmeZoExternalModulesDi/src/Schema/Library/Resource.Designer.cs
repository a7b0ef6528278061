namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Library {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан оOC StronglyTypedResourceBuilder
    // с помощью такого средства как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кешированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Library.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на Копировать цифровую подпись .
        /// </summary>
        internal static string JalmeZo_DigitalSignature_Library_Copy_digital_signature_of_files_when_copying_document_DisplayName {
            get {
                return ResourceManager.GetString("JalmeZo.DigitalSignature.Library!Copy digital signature of files when copying document" +
                        ":DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словари .
        /// </summary>
        internal static string JalmeZo_DigitalSignature_Library_Dictionaries_DisplayName {
            get {
                return ResourceManager.GetString("JalmeZo.DigitalSignature.Library!Dictionaries:DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цифровая подпись .
        /// </summary>
        internal static string JalmeZo_DigitalSignature_Library_DisplayName {
            get {
                return ResourceManager.GetString("JalmeZo.DigitalSignature.Library:DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Папки .
        /// </summary>
        internal static string JalmeZo_DigitalSignature_Library_Folders_DisplayName {
            get {
                return ResourceManager.GetString("JalmeZo.DigitalSignature.Library!Folders:DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Словарь шаблонов ЦП .
        /// </summary>
        internal static string JalmeZo_DigitalSignature_Library_TemplateDictionary_DisplayName {
            get {
                return ResourceManager.GetString("JalmeZo.DigitalSignature.Library.TemplateDictionary:DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблоны ЦП .
        /// </summary>
        internal static string JalmeZo_DigitalSignature_Library_TemplateFolder_DisplayName {
            get {
                return ResourceManager.GetString("JalmeZo.DigitalSignature.Library.TemplateFolder:DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цифровая подпись .
        /// </summary>
        internal static string Library_Display_name {
            get {
                return ResourceManager.GetString("Library:Display name", resourceCulture);
            }
        }
    }
}
