namespace Dravodor.JalmeZo.EDMS.Plugins.Reminders {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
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
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.Reminders.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Добавить.
        /// </summary>
        internal static string _ActionAdd_Text {
            get {
                return ResourceManager.GetString("_ActionAdd_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        internal static string _ActionDelete_Text {
            get {
                return ResourceManager.GetString("_ActionDelete_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать.
        /// </summary>
        internal static string _ActionEdit_Text {
            get {
                return ResourceManager.GetString("_ActionEdit_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Просмотреть.
        /// </summary>
        internal static string _ActionShow_Text {
            get {
                return ResourceManager.GetString("_ActionShow_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поле &quot;Автор&quot; обязательно для заполнения.
        /// </summary>
        internal static string AuthorValueIsNeeded {
            get {
                return ResourceManager.GetString("AuthorValueIsNeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка удаления напоминани.
        /// </summary>
        internal static string DeleteErrorText {
            get {
                return ResourceManager.GetString("DeleteErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить напоминание из папки &amp;lt;b&amp;gt;Напоминания&amp;lt;/b&amp;gt;? Документ будет &amp;lt;b&amp;gt;удален&amp;lt;/b&amp;gt; навсегда!.
        /// </summary>
        internal static string DeleteReminder {
            get {
                return ResourceManager.GetString("DeleteReminder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите отключить выбранное напоминание?.
        /// </summary>
        internal static string DisableReminder {
            get {
                return ResourceManager.GetString("DisableReminder", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageCategoryForInplaceForm {
            get {
                object obj = ResourceManager.GetObject("ImageCategoryForInplaceForm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователю не назначена папка напоминаний.
        /// </summary>
        internal static string NoFolder {
            get {
                return ResourceManager.GetString("NoFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Одно или несколько полей не заполнены.
        /// </summary>
        internal static string OneOrMoreFiledsAreEmpty {
            get {
                return ResourceManager.GetString("OneOrMoreFiledsAreEmpty", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon Reminder {
            get {
                object obj = ResourceManager.GetObject("Reminder", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Форма просмотра одного напоминания.
        /// </summary>
        internal static string ReminderForm_Description {
            get {
                return ResourceManager.GetString("ReminderForm_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Напоминание.
        /// </summary>
        internal static string ReminderForm_Name {
            get {
                return ResourceManager.GetString("ReminderForm_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Форма отображения напоминаний, без возможности просмотра и редактирования.
        /// </summary>
        internal static string RemindersInplaceContainerForm_Description {
            get {
                return ResourceManager.GetString("RemindersInplaceContainerForm_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Напоминания.
        /// </summary>
        internal static string RemindersInplaceContainerForm_Name {
            get {
                return ResourceManager.GetString("RemindersInplaceContainerForm_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление напоминания, перемещённого в папку напоминаний &quot;{0}&quot;.
        /// </summary>
        internal static string RemovingReminderFromReminderFolder {
            get {
                return ResourceManager.GetString("RemovingReminderFromReminderFolder", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap star_yellow_add {
            get {
                object obj = ResourceManager.GetObject("star_yellow_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap star_yellow_delete {
            get {
                object obj = ResourceManager.GetObject("star_yellow_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap star_yellow_preferences {
            get {
                object obj = ResourceManager.GetObject("star_yellow_preferences", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap star_yellow_view {
            get {
                object obj = ResourceManager.GetObject("star_yellow_view", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
