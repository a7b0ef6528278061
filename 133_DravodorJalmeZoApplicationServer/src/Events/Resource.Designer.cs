namespace Dravodor.JalmeZo.ApplicationServer.Events {
    /// <summary>
    ///    класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой проект VS.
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
        ///    возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.Events.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///    Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///    обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///    Ищет локализованную строку, похожую на Current subcriptions.
        /// </summary>
        internal static string CurrentSubscriptions {
            get {
                return ResourceManager.GetString("CurrentSubscriptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Notificatable can&apos;t be disposed when subscription has been started..
        /// </summary>
        internal static string NotificatableThrowedDisposedException {
            get {
                return ResourceManager.GetString("NotificatableThrowedDisposedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на {0} throwed: {1}.
        /// </summary>
        internal static string NotificatableThrowedException {
            get {
                return ResourceManager.GetString("NotificatableThrowedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на You can&apos;t get events from a transaction. Please commit or rollback current transaction and try again..
        /// </summary>
        internal static string TransactionWasStartedException {
            get {
                return ResourceManager.GetString("TransactionWasStartedException", resourceCulture);
            }
        }
    }
}
