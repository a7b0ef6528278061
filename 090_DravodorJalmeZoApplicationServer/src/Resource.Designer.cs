namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation {
        using System.Reflection;
        
        
        /// <summary>
        ///  Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
        /// </summary>
        // Этот класс создан автоматически классом StronglyTypedResourceBuilder
        // с помощью такого средства, как ResGen или Visual Studio.
        // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
        // с параметром /str или перестройте свой проект VS.
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        internal class Resource {
        
            private static global::System.Resources.ResourceManager resourceMan;
        
            private static global::System.Globalization.CultureInfo resourceCulture;
        
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            internal Resource() {
            }
        
            /// <summary>
            ///  Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
            /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Resources.ResourceManager ResourceManager {
                get {
                    if (object.ReferenceEquals(resourceMan, null)) {
                        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.Resource", typeof(Resource).Assembly);
                        resourceMan = temp;
                    }
                    return resourceMan;
                }
            }
        
            /// <summary>
            ///  Переопределяет свойство CurrentUICulture текущего потока для всех
            ///  обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
            ///  Ищет локализованную строку, похожую на Создается системный объект, типа: Внешний модуль, &quot;{0}&quot;..
            /// </summary>
            internal static string CreatingExternalModule {
                get {
                    return ResourceManager.GetString("CreatingExternalModule", resourceCulture);
                }
            }
        
            /// <summary>
            ///  Ищет локализованную строку, похожую на Разрыв связей с серверными сессиями....
            /// </summary>
            internal static string ServerDisconnection {
                get {
                    return ResourceManager.GetString("ServerDisconnection", resourceCulture);
                }
            }
        
            /// <summary>
            ///  Ищет локализованную строку, похожую на Проверка существующей информации об внешних модулях..
            /// </summary>
            internal static string ValidatingExternalModulesInformation {
                get {
                    return ResourceManager.GetString("ValidatingExternalModulesInformation", resourceCulture);
                }
            }
        
            /// <summary>
            ///  Ищет локализованную строку, похожую на Ожидание связей завершено. Разрывается уравление серверных сессий..
            /// </summary>
            internal static string WaitingTimeEndsConnestionsBreakOff {
                get {
                    return ResourceManager.GetString("WaitingTimeEndsConnestionsBreakOff", resourceCulture);
                }
            }
        }
}
