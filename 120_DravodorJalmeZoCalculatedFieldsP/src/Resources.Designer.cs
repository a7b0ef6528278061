namespace Dravodor.JalmeZo.CalculatedFields.Plugin {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи класса StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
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
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.CalculatedFields.Plugin.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Clear.
        /// </summary>
        internal static string ClearFormulaText {
            get {
                return ResourceManager.GetString("ClearFormulaText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon Image_Calculator {
            get {
                object obj = ResourceManager.GetObject("Image_Calculator", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_clear {
            get {
                object obj = ResourceManager.GetObject("image_clear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_delete {
            get {
                object obj = ResourceManager.GetObject("image_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expected closing quotation mark..
        /// </summary>
        internal static string MissingClosingQuotationMarkErrorText {
            get {
                return ResourceManager.GetString("MissingClosingQuotationMarkErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not support calculated value..
        /// </summary>
        internal static string NotSupportCalculatedValueText {
            get {
                return ResourceManager.GetString("NotSupportCalculatedValueText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save documents type.
        /// </summary>
        internal static string SaveDocumentTypeText {
            get {
                return ResourceManager.GetString("SaveDocumentTypeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save field.
        /// </summary>
        internal static string SaveFieldText {
            get {
                return ResourceManager.GetString("SaveFieldText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        internal static string SettingFormName {
            get {
                return ResourceManager.GetString("SettingFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manager default values for fileds is settings documents types..
        /// </summary>
        internal static string SettingsFormDescription {
            get {
                return ResourceManager.GetString("SettingsFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type of resulting value does not match the type of&apos;{0}&apos;attribute..
        /// </summary>
        internal static string TypeResultingValueNotMatchTypeAttributeErrorText {
            get {
                return ResourceManager.GetString("TypeResultingValueNotMatchTypeAttributeErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specified default value.
        /// </summary>
        internal static string YouHaveSpecifiedDefaultValueText {
            get {
                return ResourceManager.GetString("YouHaveSpecifiedDefaultValueText", resourceCulture);
            }
        }
    }
}
