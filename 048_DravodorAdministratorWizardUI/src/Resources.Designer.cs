namespace Dravodor.AdministratorWizard.UI {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически при помощи такого средства, как ResGen
    // или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX и повторите попытку запустить ResGen
    // с параметром /str или перестройте свой проект VS.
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
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.AdministratorWizard.UI.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на - Параметры.
        /// </summary>
        internal static string AboutBoxCaption {
            get {
                return ResourceManager.GetString("AboutBoxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия.
        /// </summary>
        internal static string AboutBoxVersion {
            get {
                return ResourceManager.GetString("AboutBoxVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отказано в доступе.
        /// </summary>
        internal static string AccessDenied {
            get {
                return ResourceManager.GetString("AccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует доступ на добавление шаблонов.
        /// </summary>
        internal static string AccessDeniedCreateTemplate {
            get {
                return ResourceManager.GetString("AccessDeniedCreateTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отказано в доступе.
        /// </summary>
        internal static string AccessDeniedMessage {
            get {
                return ResourceManager.GetString("AccessDeniedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Доступ в JalmeZo имеют только Администраторы.
        /// </summary>
        internal static string AccessDeniedOnlyAdministratorsJalmeZo {
            get {
                return ResourceManager.GetString("AccessDeniedOnlyAdministratorsJalmeZo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить группу.
        /// </summary>
        internal static string AddGroup {
            get {
                return ResourceManager.GetString("AddGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить пользователя.
        /// </summary>
        internal static string AddUser {
            get {
                return ResourceManager.GetString("AddUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку с названием компании.
        /// </summary>
        internal static string AssemblyCompanyName {
            get {
                return ResourceManager.GetString("AssemblyCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap breakpoint {
            get {
                object obj = ResourceManager.GetObject("breakpoint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap breakpoint_run {
            get {
                object obj = ResourceManager.GetObject("breakpoint_run", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Математические методы исследования операций.
        /// </summary>
        internal static string CAPTION {
            get {
                return ResourceManager.GetString("CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объекты принадлежат другим объектам. Вы уверены, что хотите удалить {0} объектов?.
        /// </summary>
        internal static string ConfirmObjectReferenceRemoving {
            get {
                return ResourceManager.GetString("ConfirmObjectReferenceRemoving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку с указанием авторских прав.
        /// </summary>
        internal static string Copyright {
            get {
                return ResourceManager.GetString("Copyright", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить группу.
        /// </summary>
        internal static string DeleteGroup {
            get {
                return ResourceManager.GetString("DeleteGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление группы.
        /// </summary>
        internal static string DeleteGroupsCaption {
            get {
                return ResourceManager.GetString("DeleteGroupsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить пользователя.
        /// </summary>
        internal static string DeleteUser {
            get {
                return ResourceManager.GetString("DeleteUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление пользователей.
        /// </summary>
        internal static string DeleteUsersCaption {
            get {
                return ResourceManager.GetString("DeleteUsersCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление групп. Данное действие не обратимо.
        /// </summary>
        internal static string DeletingGroupText {
            get {
                return ResourceManager.GetString("DeletingGroupText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запретить удаление.
        /// </summary>
        internal static string DenyRemove {
            get {
                return ResourceManager.GetString("DenyRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить выделенные объекты безвозвратно?.
        /// </summary>
        internal static string DoYouWhantToRemoveObjects {
            get {
                return ResourceManager.GetString("DoYouWhantToRemoveObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать группу.
        /// </summary>
        internal static string EditGroup {
            get {
                return ResourceManager.GetString("EditGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать пользователя.
        /// </summary>
        internal static string EditUser {
            get {
                return ResourceManager.GetString("EditUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранный сервер JalmeZo может иметь только {0} {1}.
        /// </summary>
        internal static string MaxUserAccountsText {
            get {
                return ResourceManager.GetString("MaxUserAccountsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно создать пользователя.
        /// </summary>
        internal static string MaxUserText {
            get {
                return ResourceManager.GetString("MaxUserText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap media_play_green {
            get {
                object obj = ResourceManager.GetObject("media_play_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переместить в корзину.
        /// </summary>
        internal static string MoveToWasteBasket {
            get {
                return ResourceManager.GetString("MoveToWasteBasket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переместить группу в другое подразделение.
        /// </summary>
        internal static string MoveUser {
            get {
                return ResourceManager.GetString("MoveUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранный объект заблокирован.
        /// </summary>
        internal static string MsgBoxLockedCaption {
            get {
                return ResourceManager.GetString("MsgBoxLockedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В настоящее время объект заблокирован. Обычно через несколько минут блокировка будет снята. Вы можете попробовать повторить операцию позднее..
        /// </summary>
        internal static string MsgBoxLockedText {
            get {
                return ResourceManager.GetString("MsgBoxLockedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление объекта.
        /// </summary>
        internal static string ObjectRemoving {
            get {
                return ResourceManager.GetString("ObjectRemoving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Админка JalmeZo.
        /// </summary>
        internal static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Administrator Wizard JalmeZo.
        /// </summary>
        internal static string ProductNameForAboutForm {
            get {
                return ResourceManager.GetString("ProductNameForAboutForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезапустить.
        /// </summary>
        internal static string PROGRESS_RESTART {
            get {
                return ResourceManager.GetString("PROGRESS_RESTART", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запустить.
        /// </summary>
        internal static string PROGRESS_START {
            get {
                return ResourceManager.GetString("PROGRESS_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Остановить.
        /// </summary>
        internal static string PROGRESS_STOP {
            get {
                return ResourceManager.GetString("PROGRESS_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить текущее подразделение?.
        /// </summary>
        internal static string QuestionDeleteDepartment {
            get {
                return ResourceManager.GetString("QuestionDeleteDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить группу?.
        /// </summary>
        internal static string QuestionDeleteGroup {
            get {
                return ResourceManager.GetString("QuestionDeleteGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить пользователя?.
        /// </summary>
        internal static string QuestionDeleteUser {
            get {
                return ResourceManager.GetString("QuestionDeleteUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление объектов.
        /// </summary>
        internal static string RemovingObjects {
            get {
                return ResourceManager.GetString("RemovingObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка соединения с сервером.
        /// </summary>
        internal static string ServerConnectionFailure {
            get {
                return ResourceManager.GetString("ServerConnectionFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка соединения с сервером JalmeZo.
        /// 
        ///Проверьте правильность адреса сервера в файле конфигурационном файле Dravodor.AdministratorWizard.UI.exe.config..
        /// </summary>
        internal static string ServerConnectionFailureDesc {
            get {
                return ResourceManager.GetString("ServerConnectionFailureDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер был перезапущен.
        ///Перезапустите приложение..
        /// </summary>
        internal static string ServerWasRestarted {
            get {
                return ResourceManager.GetString("ServerWasRestarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматически.
        /// </summary>
        internal static string StartupTypeAutomatic {
            get {
                return ResourceManager.GetString("StartupTypeAutomatic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключена.
        /// </summary>
        internal static string StartupTypeDisabled {
            get {
                return ResourceManager.GetString("StartupTypeDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ручной запуск.
        /// </summary>
        internal static string StartupTypeManual {
            get {
                return ResourceManager.GetString("StartupTypeManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определено.
        /// </summary>
        internal static string StartupTypeUndefined {
            get {
                return ResourceManager.GetString("StartupTypeUndefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запущено.
        /// </summary>
        internal static string StatusStarted {
            get {
                return ResourceManager.GetString("StatusStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запускается....
        /// </summary>
        internal static string StatusStarting {
            get {
                return ResourceManager.GetString("StatusStarting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Остановлено.
        /// </summary>
        internal static string StatusStopped {
            get {
                return ResourceManager.GetString("StatusStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Останавливается....
        /// </summary>
        internal static string StatusStopping {
            get {
                return ResourceManager.GetString("StatusStopping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не распознано.
        /// </summary>
        internal static string StatusUnrecognized {
            get {
                return ResourceManager.GetString("StatusUnrecognized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UnLockedObjectIco {
            get {
                object obj = ResourceManager.GetObject("UnLockedObjectIco", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Noname.
        /// </summary>
        internal static string Unnamed {
            get {
                return ResourceManager.GetString("Unnamed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap user1_move {
            get {
                object obj = ResourceManager.GetObject("user1_move", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Срок хранения объекта истекает. Вы действительно хотите отредактировать объект?.
        /// </summary>
        internal static string WarningExpireDate {
            get {
                return ResourceManager.GetString("WarningExpireDate", resourceCulture);
            }
        }
    }
}
