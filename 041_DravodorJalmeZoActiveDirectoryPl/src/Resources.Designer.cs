namespace Dravodor.JalmeZo.ActiveDirectory.Plugin {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой VS-проект.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ActiveDirectory.Plugin.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Принять для всех отмеченных?.
        /// </summary>
        internal static string AccepToAllChecedText {
            get {
                return ResourceManager.GetString("AccepToAllChecedText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Учетная запись отключена.
        /// </summary>
        internal static string AccountDisabled {
            get {
                return ResourceManager.GetString("AccountDisabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Импортирует сотрудников из Active Directory..
        /// </summary>
        internal static string ActionUsersImportToJalmeZoDescription {
            get {
                return ResourceManager.GetString("ActionUsersImportToJalmeZoDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При следующем входе в систему пользователь должен сменить пароль.
        /// </summary>
        internal static string ChangePwdOnNextLogon {
            get {
                return ResourceManager.GetString("ChangePwdOnNextLogon", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата создания.
        /// </summary>
        internal static string CreationDateText {
            get {
                return ResourceManager.GetString("CreationDateText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Главный домен.
        /// </summary>
        internal static string DomianMenuItemText {
            get {
                return ResourceManager.GetString("DomianMenuItemText", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Icon, аналогичного (Значок).
        /// </summary>
        internal static System.Drawing.Icon icons_ImportUsersFromActiveDirectory_32x32 {
            get {
                object obj = ResourceManager.GetObject("icons_ImportUsersFromActiveDirectory_32x32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Bitmap, аналогичного (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap images_ImportUsersFromActiveDirectory {
            get {
                object obj = ResourceManager.GetObject("images_ImportUsersFromActiveDirectory", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция импорта сотрудников из active directory.
        /// </summary>
        internal static string ImportOfEmployeesFromActiveDirectoryInServer {
            get {
                return ResourceManager.GetString("ImportOfEmployeesFromActiveDirectoryInServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация.
        /// </summary>
        internal static string MessageBoxCaption {
            get {
                return ResourceManager.GetString("MessageBoxCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Каталожный номер сотрудника {0} {1},это значение не может быть назначено, потому что оно уже было назначено сотруднику {2} {3}..
        /// </summary>
        internal static string MessageBoxMessage {
            get {
                return ResourceManager.GetString("MessageBoxMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Полное имя.
        /// </summary>
        internal static string NameText {
            get {
                return ResourceManager.GetString("NameText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на [Не выбрано].
        /// </summary>
        internal static string NotToUse {
            get {
                return ResourceManager.GetString("NotToUse", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Запретить смену пароля пользователем.
        /// </summary>
        internal static string PasswordChangeDisabled {
            get {
                return ResourceManager.GetString("PasswordChangeDisabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Срок действия пароля не ограничен.
        /// </summary>
        internal static string PasswordNotExpired {
            get {
                return ResourceManager.GetString("PasswordNotExpired", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на [Не выбрано].
        /// </summary>
        internal static string RoleNoSelect {
            get {
                return ResourceManager.GetString("RoleNoSelect", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск пользователей и импорт данных .....
        /// </summary>
        internal static string ToolStripStatusLabel_Text {
            get {
                return ResourceManager.GetString("ToolStripStatusLabel_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание сотрудников.
        /// </summary>
        internal static string UserCreation {
            get {
                return ResourceManager.GetString("UserCreation", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Импортирует список сотрудников с Active Directory в JalmeZo.
        ///{0}  (на то время, поставляется даже при выборе нескольких пользователей).{0}  Только если в вашу организацию уже была добавлена структура организации..
        /// </summary>
        internal static string UsersImportToJalmeZoDescription {
            get {
                return ResourceManager.GetString("UsersImportToJalmeZoDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на В ячейке неправильные значения!.
        /// </summary>
        internal static string ValueInCellIsNoCorrect {
            get {
                return ResourceManager.GetString("ValueInCellIsNoCorrect", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ваш компьютер не в домен.
        ///Руководитель действия импорт невозможен!.
        /// </summary>
        internal static string YourComputerNoInDomain {
            get {
                return ResourceManager.GetString("YourComputerNoInDomain", resourceCulture);
            }
        }
    }
}
