namespace Dravodor.JalmeZo.NomenclatureTransfer.Plugin {
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.NomenclatureTransfer.Plugin.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        ///   Ищет локализованную строку, подобную Пожалуйста выберите подразделению.
        /// </summary>
        internal static string ChooseDepartment {
            get {
                return ResourceManager.GetString("ChooseDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Пожалуйста, выберите тип документов.
        /// </summary>
        internal static string ChooseDocumentType {
            get {
                return ResourceManager.GetString("ChooseDocumentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Пожалуйста выберите Досье.
        /// </summary>
        internal static string ChooseFolder {
            get {
                return ResourceManager.GetString("ChooseFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Пожалуйста выберите номенлатуру.
        /// </summary>
        internal static string ChooseNomenclature {
            get {
                return ResourceManager.GetString("ChooseNomenclature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Дата должна быть в настоящем, или прошлом времени.
        /// </summary>
        internal static string DateNotValid {
            get {
                return ResourceManager.GetString("DateNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Поиск документов....
        /// </summary>
        internal static string FindDocuments {
            get {
                return ResourceManager.GetString("FindDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_NomenclatureTransfer {
            get {
                object obj = ResourceManager.GetObject("image_NomenclatureTransfer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Номенклатурный Перевод.
        /// </summary>
        internal static string NomenclatureTransferWizardName {
            get {
                return ResourceManager.GetString("NomenclatureTransferWizardName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Side_banner {
            get {
                object obj = ResourceManager.GetObject("Side_banner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Перевод документов....
        /// </summary>
        internal static string TransfersDocuments {
            get {
                return ResourceManager.GetString("TransfersDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Обрабатываемые документы....
        /// </summary>
        internal static string TreatedDocuments {
            get {
                return ResourceManager.GetString("TreatedDocuments", resourceCulture);
            }
        }
    }
}
