namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ObjectDescriptionEmitterResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ObjectDescriptionEmitterResource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters.Objec" +
                            "tDescriptionEmitterResource", typeof(ObjectDescriptionEmitterResource).Assembly);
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
        
        internal static string ChildCopiedDescription {
            get {
                return ResourceManager.GetString("ChildCopiedDescription", resourceCulture);
            }
        }
        
        internal static string ChildCopiedDescriptionMultiVal {
            get {
                return ResourceManager.GetString("ChildCopiedDescriptionMultiVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скопирован {0}.
        /// </summary>
        internal static string ChildCopiedShortDescription {
            get {
                return ResourceManager.GetString("ChildCopiedShortDescription", resourceCulture);
            }
        }
        
        internal static string ChildCreatedDescription {
            get {
                return ResourceManager.GetString("ChildCreatedDescription", resourceCulture);
            }
        }
        
        internal static string ChildCreatedDescriptionMultiVal {
            get {
                return ResourceManager.GetString("ChildCreatedDescriptionMultiVal", resourceCulture);
            }
        }
        
        internal static string ChildCreatedDescriptionParent {
            get {
                return ResourceManager.GetString("ChildCreatedDescriptionParent", resourceCulture);
            }
        }
        
        internal static string ChildCreatedDescriptionParentMultiVal {
            get {
                return ResourceManager.GetString("ChildCreatedDescriptionParentMultiVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создан {0}.
        /// </summary>
        internal static string ChildCreatedShortDescription {
            get {
                return ResourceManager.GetString("ChildCreatedShortDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создан {0} родительского объекта.
        /// </summary>
        internal static string ChildCreatedShortDescriptionParent {
            get {
                return ResourceManager.GetString("ChildCreatedShortDescriptionParent", resourceCulture);
            }
        }
        
        internal static string ChildMovedFromDescription {
            get {
                return ResourceManager.GetString("ChildMovedFromDescription", resourceCulture);
            }
        }
        
        internal static string ChildMovedFromDescriptionMultiVal {
            get {
                return ResourceManager.GetString("ChildMovedFromDescriptionMultiVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещён в {0} из {1}.
        /// </summary>
        internal static string ChildMovedFromShortDescription {
            get {
                return ResourceManager.GetString("ChildMovedFromShortDescription", resourceCulture);
            }
        }
        
        internal static string ChildMovedToDescription {
            get {
                return ResourceManager.GetString("ChildMovedToDescription", resourceCulture);
            }
        }
        
        internal static string ChildMovedToDescriptionMultiVal {
            get {
                return ResourceManager.GetString("ChildMovedToDescriptionMultiVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещён в {0} из {1}.
        /// </summary>
        internal static string ChildMovedToShortDescription {
            get {
                return ResourceManager.GetString("ChildMovedToShortDescription", resourceCulture);
            }
        }
        
        internal static string ChildRefCopiedDescription {
            get {
                return ResourceManager.GetString("ChildRefCopiedDescription", resourceCulture);
            }
        }
        
        internal static string ChildRefCopiedDescriptionMultiVal {
            get {
                return ResourceManager.GetString("ChildRefCopiedDescriptionMultiVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ссылка на объект {0} была добавлена.
        /// </summary>
        internal static string ChildRefCopiedShortDescription {
            get {
                return ResourceManager.GetString("ChildRefCopiedShortDescription", resourceCulture);
            }
        }
        
        internal static string ChildRefDeletedDescription {
            get {
                return ResourceManager.GetString("ChildRefDeletedDescription", resourceCulture);
            }
        }
        
        internal static string ChildRefDeletedDescriptionMultiVal {
            get {
                return ResourceManager.GetString("ChildRefDeletedDescriptionMultiVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ссылка на объект {0} была удалена.
        /// </summary>
        internal static string ChildRefDeletedShortDescription {
            get {
                return ResourceManager.GetString("ChildRefDeletedShortDescription", resourceCulture);
            }
        }
        
        internal static string ChildRemovedDescription {
            get {
                return ResourceManager.GetString("ChildRemovedDescription", resourceCulture);
            }
        }
        
        internal static string ChildRemovedDescriptionMultiVal {
            get {
                return ResourceManager.GetString("ChildRemovedDescriptionMultiVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалён {0}.
        /// </summary>
        internal static string ChildRemovedShortDescription {
            get {
                return ResourceManager.GetString("ChildRemovedShortDescription", resourceCulture);
            }
        }
        
        internal static string ObjectModifiedPropertiesDeleteDescription {
            get {
                return ResourceManager.GetString("ObjectModifiedPropertiesDeleteDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление для подобъекта &quot;{0}&quot; категории &quot;{1}&quot; значения многозначного свойства &quot;{2}&quot;.
        /// </summary>
        internal static string ObjectModifiedPropertiesDeleteDescriptionSubobject {
            get {
                return ResourceManager.GetString("ObjectModifiedPropertiesDeleteDescriptionSubobject", resourceCulture);
            }
        }
        
        internal static string ObjectModifiedPropertiesSetDescription {
            get {
                return ResourceManager.GetString("ObjectModifiedPropertiesSetDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение для подобъекта &quot;{0}&quot; категории &quot;{1}&quot; значения многозначного свойства &quot;{2}&quot;.
        /// </summary>
        internal static string ObjectModifiedPropertiesSetDescriptionSubobject {
            get {
                return ResourceManager.GetString("ObjectModifiedPropertiesSetDescriptionSubobject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение {0}.
        /// </summary>
        internal static string ObjectModifiedShortDescription {
            get {
                return ResourceManager.GetString("ObjectModifiedShortDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение подобъекта категории &quot;{0}&quot; значения многозначного свойства.
        /// </summary>
        internal static string ObjectModifiedShortDescriptionSubobject {
            get {
                return ResourceManager.GetString("ObjectModifiedShortDescriptionSubobject", resourceCulture);
            }
        }
    }
}
