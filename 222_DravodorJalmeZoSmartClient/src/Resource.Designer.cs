namespace Dravodor.JalmeZo.SmartClient {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.SmartClient.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Отменить регистрацию сервера.
        /// </summary>
        internal static string AbortServerRegistration {
            get {
                return ResourceManager.GetString("AbortServerRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на О клиенте.
        /// </summary>
        internal static string AboutBoxCaption {
            get {
                return ResourceManager.GetString("AboutBoxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия: {0}.
        /// </summary>
        internal static string AboutBoxVersion {
            get {
                return ResourceManager.GetString("AboutBoxVersion", resourceCulture);
            }
        }

		/// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав для использования возможностей JalmeZo..
        /// </summary>
        internal static string AccessDenied {
            get {
                return ResourceManager.GetString("AccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершить регистрацию сервера.
        /// </summary>
        internal static string AppEndServerRegistration {
            get {
                return ResourceManager.GetString("AppEndServerRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подпись на caption_company_name.
        /// </summary>
        internal static string AssemblyCompanyName {
            get {
                return ResourceManager.GetString("AssemblyCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подпись на caption_copyright.
        /// </summary>
        internal static string Copyright {
            get {
                return ResourceManager.GetString("Copyright", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подпись на caption_description.
        /// </summary>
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки профиля.
        ///Программа будет закрыта.
        ///.
        /// </summary>
        internal static string ErrorLoadingProfileData {
            get {
                return ResourceManager.GetString("ErrorLoadingProfileData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (сервер {0}).
        /// </summary>
        internal static string MsgBoxCaption {
            get {
                return ResourceManager.GetString("MsgBoxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Клиент JalmeZo.
        /// </summary>
        internal static string MsgBoxCaption1 {
            get {
                return ResourceManager.GetString("MsgBoxCaption1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Клиент JalmeZo.
        /// </summary>
        internal static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переподключиться к серверу.
        /// </summary>
        internal static string Reconnect {
            get {
                return ResourceManager.GetString("Reconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить &apos;{0}&apos; из дерева?.
        /// </summary>
        internal static string RemoveRegisteredServer_question {
            get {
                return ResourceManager.GetString("RemoveRegisteredServer_question", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить регистрацию сервера.
        /// </summary>
        internal static string RemoveServerRegistration {
            get {
                return ResourceManager.GetString("RemoveServerRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите профиль пользователя.
        /// </summary>
        internal static string SelectProfileLabel {
            get {
                return ResourceManager.GetString("SelectProfileLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер недоступен.
        /// </summary>
        internal static string ServerConnectionFailure {
            get {
                return ResourceManager.GetString("ServerConnectionFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно связаться с сервером JalmeZo по указанному адресу.
        ///Сервер не запущен или неверно указаны параметры подключения. Просмотр недоступен..
        /// </summary>
        internal static string ServerConnectionFailureDesc {
            get {
                return ResourceManager.GetString("ServerConnectionFailureDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зарегистрировать сервер.
        /// </summary>
        internal static string ServerRegisteration {
            get {
                return ResourceManager.GetString("ServerRegisteration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер {0} зарегистрирован.
        /// </summary>
        internal static string ServerRegistered {
            get {
                return ResourceManager.GetString("ServerRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект уничтожен.
        /// </summary>
        internal static string ServerWasRestarted {
            get {
                return ResourceManager.GetString("ServerWasRestarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект, который просматривался, был уничтожен.
        ///Возможно сервер был перезапущен..
        /// </summary>
        internal static string ServerWasRestartedDesc {
            get {
                return ResourceManager.GetString("ServerWasRestartedDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профиль пользователя не обнаружен. Клиент будет работать без поддержки профилей. Рекомендуется использовать другой клиент, который поддерживает профили..
        /// </summary>
        internal static string WarningNoProfileDetected {
            get {
                return ResourceManager.GetString("WarningNoProfileDetected", resourceCulture);
            }
        }
    }
}
