namespace Dravodor.JalmeZo.Messaging.Plugin.ManagementForm {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс посредством такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Messaging.Plugin.ManagementForm.Resource", typeof(Resource).Assembly);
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
        ///   Выполняет поиск локализованной строки, похожей на Действия успешно выполнены. 
        ///Также вы можете проверить лог-файл системы (JalmeZoWorker.Messages.746.log).
        /// </summary>
        internal static string ActionsCompletedSuccessfullyText {
            get {
                return ResourceManager.GetString("ActionsCompletedSuccessfullyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Update related objects.
        /// </summary>
        internal static string ManagementFormDescription {
            get {
                return ResourceManager.GetString("ManagementFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Update object.
        /// </summary>
        internal static string ManagementFormName {
            get {
                return ResourceManager.GetString("ManagementFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Установить выделенные элементы.
        /// </summary>
        internal static string SwithOnOffCaption {
            get {
                return ResourceManager.GetString("SwithOnOffCaption", resourceCulture);
            }
        }
    }
}
