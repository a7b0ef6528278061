namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    /// <remarks>
    /// Этот класс создан автоматически классом StronglyTypedResourceBuilder
    /// с помощью такого средства, как ResGen или Visual Studio.
    /// Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    /// с параметром /str или перестройте свой проект VS.
    /// </remarks>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _ActionAdd_Text {
            get {
                return ResourceManager.GetString("_ActionAdd_Text", resourceCulture);
            }
        }
        
        internal static string _ActionEdit_Text {
            get {
                return ResourceManager.GetString("_ActionEdit_Text", resourceCulture);
            }
        }
        
        internal static string ActionEnableNumerator_Description {
            get {
                return ResourceManager.GetString("ActionEnableNumerator_Description", resourceCulture);
            }
        }
        
        internal static string ActionEnableNumerator_Text {
            get {
                return ResourceManager.GetString("ActionEnableNumerator_Text", resourceCulture);
            }
        }
        
        internal static string AutoRegistrationDocTypesForm_Name {
            get {
                return ResourceManager.GetString("AutoRegistrationDocTypesForm_Name", resourceCulture);
            }
        }
        
        internal static string DeleteRegistration {
            get {
                return ResourceManager.GetString("DeleteRegistration", resourceCulture);
            }
        }
        
        internal static string DeleteRegistrations {
            get {
                return ResourceManager.GetString("DeleteRegistrations", resourceCulture);
            }
        }
        
        internal static string DialogCaption_Text {
            get {
                return ResourceManager.GetString("DialogCaption_Text", resourceCulture);
            }
        }
        
        internal static string DocumentAlreadyRegistered_Msg {
            get {
                return ResourceManager.GetString("DocumentAlreadyRegistered_Msg", resourceCulture);
            }
        }
        
        internal static string DocumentRegistrationContainerForm_Name {
            get {
                return ResourceManager.GetString("DocumentRegistrationContainerForm_Name", resourceCulture);
            }
        }
        
        internal static string DoNotRegistrationDocumentText {
            get {
                return ResourceManager.GetString("DoNotRegistrationDocumentText", resourceCulture);
            }
        }
        
        internal static string MustSaveDocumentBeforeRegistration {
            get {
                return ResourceManager.GetString("MustSaveDocumentBeforeRegistration", resourceCulture);
            }
        }
        
        internal static string NoLinkToDocument {
            get {
                return ResourceManager.GetString("NoLinkToDocument", resourceCulture);
            }
        }
        
        internal static string NoNumeratorsForCurrentDocType {
            get {
                return ResourceManager.GetString("NoNumeratorsForCurrentDocType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap Numerator {
            get {
                object obj = ResourceManager.GetObject("Numerator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string NumeratorConnectedText {
            get {
                return ResourceManager.GetString("NumeratorConnectedText", resourceCulture);
            }
        }
        
        internal static string ReferenceToDocumentNotSet_Msg {
            get {
                return ResourceManager.GetString("ReferenceToDocumentNotSet_Msg", resourceCulture);
            }
        }
        
        internal static string ReservedNumberFound {
            get {
                return ResourceManager.GetString("ReservedNumberFound", resourceCulture);
            }
        }
        
        internal static string YouMustEnterRegNumber_Msg {
            get {
                return ResourceManager.GetString("YouMustEnterRegNumber_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap Зарегистрировать_документ {
            get {
                object obj = ResourceManager.GetObject("Зарегистрировать_документ", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap Изменить_регистрационный_номер {
            get {
                object obj = ResourceManager.GetObject("Изменить_регистрационный_номер", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
