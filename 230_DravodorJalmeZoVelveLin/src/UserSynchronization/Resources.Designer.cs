namespace Dravodor.JalmeZo.VelveLin.UserSynchronization {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр класса ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.VelveLin.UserSynchronization.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет определенную строку.
        /// </summary>
        internal static string CannotRetrieveBLInterface {
            get {
                return ResourceManager.GetString("CannotRetrieveBLInterface", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет определенную строку.
        /// </summary>
        internal static string DeleteAccountError {
            get {
                return ResourceManager.GetString("DeleteAccountError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет определенную строку.
        /// </summary>
        internal static string DeletedAccount {
            get {
                return ResourceManager.GetString("DeletedAccount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет определенную строку.
        /// </summary>
        internal static string DeleteingAccount {
            get {
                return ResourceManager.GetString("DeleteingAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет определенную строку.
        /// </summary>
        internal static string GalviNorVersionTooLow {
            get {
                return ResourceManager.GetString("GalviNorVersionTooLow", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет определенную строку.
        /// </summary>
        internal static string SyncError {
            get {
                return ResourceManager.GetString("SyncError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет определенную строку.
        /// </summary>
        internal static string SyncFinished {
            get {
                return ResourceManager.GetString("SyncFinished", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет определенную строку.
        /// </summary>
        internal static string SyncStarted {
            get {
                return ResourceManager.GetString("SyncStarted", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет определенную строку.
        /// </summary>
        internal static string SyncUser {
            get {
                return ResourceManager.GetString("SyncUser", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет определенную строку.
        /// </summary>
        internal static string UpgradingAddressbook {
            get {
                return ResourceManager.GetString("UpgradingAddressbook", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет определенную строку.
        /// </summary>
        internal static string UpgradingAddressbookFinished {
            get {
                return ResourceManager.GetString("UpgradingAddressbookFinished", resourceCulture);
            }
        }
    }
}
