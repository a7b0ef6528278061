namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
        ///   Возврат кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Добавить запись журнала передачи документов.
        /// </summary>
        internal static string ActionAdd_Description {
            get {
                return ResourceManager.GetString("ActionAdd_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить ....
        /// </summary>
        internal static string ActionAdd_Text {
            get {
                return ResourceManager.GetString("ActionAdd_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить запись журнала передачи документов.
        /// </summary>
        internal static string ActionDelete_Description {
            get {
                return ResourceManager.GetString("ActionDelete_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить ....
        /// </summary>
        internal static string ActionDelete_Text {
            get {
                return ResourceManager.GetString("ActionDelete_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать запись журнала передачи документов.
        /// </summary>
        internal static string ActionEdit_Description {
            get {
                return ResourceManager.GetString("ActionEdit_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать ....
        /// </summary>
        internal static string ActionEdit_Text {
            get {
                return ResourceManager.GetString("ActionEdit_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть запись журнала передачи документов.
        /// </summary>
        internal static string ActionShow_Description {
            get {
                return ResourceManager.GetString("ActionShow_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть ....
        /// </summary>
        internal static string ActionShow_Text {
            get {
                return ResourceManager.GetString("ActionShow_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть 
        ///на запись по номенклатуре.
        /// </summary>
        internal static string ActionWritingInAffair_Description {
            get {
                return ResourceManager.GetString("ActionWritingInAffair_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть на запись по номенклатуре....
        /// </summary>
        internal static string ActionWritingInAffair_Text {
            get {
                return ResourceManager.GetString("ActionWritingInAffair_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление записей....
        /// </summary>
        internal static string AddingEntries {
            get {
                return ResourceManager.GetString("AddingEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите пользователя для передачи документа.
        /// </summary>
        internal static string ChooseUserForTransferDocument {
            get {
                return ResourceManager.GetString("ChooseUserForTransferDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата получения должна быть меньше или равна текущей дате..
        /// </summary>
        internal static string DateTimePicker_AcquireDateValueNotCorrect {
            get {
                return ResourceManager.GetString("DateTimePicker_AcquireDateValueNotCorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление записей....
        /// </summary>
        internal static string DeletingEntries {
            get {
                return ResourceManager.GetString("DeletingEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сальдирующее управление списка записей в журнале передачи документов..
        /// </summary>
        internal static string EntryInplaceFormDescription {
            get {
                return ResourceManager.GetString("EntryInplaceFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сальдирующее управление списка записей в журнале передачи документов.
        /// </summary>
        internal static string EntryInplaceFormName {
            get {
                return ResourceManager.GetString("EntryInplaceFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получил.
        /// </summary>
        internal static string Got {
            get {
                return ResourceManager.GetString("Got", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_TransferJournal_Add {
            get {
                object obj = ResourceManager.GetObject("image_TransferJournal_Add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_TransferJournal_Delete {
            get {
                object obj = ResourceManager.GetObject("image_TransferJournal_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_TransferJournal_Edit {
            get {
                object obj = ResourceManager.GetObject("image_TransferJournal_Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_TransferJournal_show {
            get {
                object obj = ResourceManager.GetObject("image_TransferJournal_show", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_WritingInAffair
        {
            get
            {
                object obj = ResourceManager.GetObject("image_WritingInAffair", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбрано получившее сотрудники - добавление новых записей невозможно..
        /// </summary>
        internal static string NeedChoeseEmployee {
            get {
                return ResourceManager.GetString("NeedChoeseEmployee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номенклатура с таким индексом уже есть .
        /// </summary>
        internal static string NomenclatureIsExist {
            get {
                return ResourceManager.GetString("NomenclatureIsExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номенклатуры по такому индексу не обнаружено.
        /// </summary>
        internal static string NomenclatureNotFind {
            get {
                return ResourceManager.GetString("NomenclatureNotFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У пользователя &apos;{0}&apos; нет прав для удаления записи о передаче документа ..
        /// </summary>
        internal static string NoRightsForDeleteRecordAboutTransmissionOfDocument {
            get {
                return ResourceManager.GetString("NoRightsForDeleteRecordAboutTransmissionOfDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У пользователя &apos;{0}&apos; нет прав для удаления записи о Ведении дела.
        /// </summary>
        internal static string NoRightsForDeleteRecordAboutWritingInBusiness {
            get {
                return ResourceManager.GetString("NoRightsForDeleteRecordAboutWritingInBusiness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У текущего пользователя нет прав для возможности создания записей..
        /// </summary>
        internal static string NotHaveRightCreateRecordTransferJournal {
            get {
                return ResourceManager.GetString("NotHaveRightCreateRecordTransferJournal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В текущей карточке документа не прописан ни один исполнитель..
        /// </summary>
        internal static string NotIncludeGroupUserOperators {
            get {
                return ResourceManager.GetString("NotIncludeGroupUserOperators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление объектов....
        /// </summary>
        internal static string RemovingObjects {
            get {
                return ResourceManager.GetString("RemovingObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вернул.
        /// </summary>
        internal static string Returned {
            get {
                return ResourceManager.GetString("Returned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите номенклатуру дела ....
        /// </summary>
        internal static string SelecetOfNomenclatureOfAffair {
            get {
                return ResourceManager.GetString("SelecetOfNomenclatureOfAffair", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У пользователя нет прав для просмотра журнала.
        /// </summary>
        internal static string ThereNotRights {
            get {
                return ResourceManager.GetString("ThereNotRights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сальдирующее управление списка записей в журнале с возможностью генерации документа на базе их данных..
        /// </summary>
        internal static string TransferJournalInplaceContainerFormDescription {
            get {
                return ResourceManager.GetString("TransferJournalInplaceContainerFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сальдирующее управление списка записей в журнале с возможностью генерации документа на базе их данных.
        /// </summary>
        internal static string TransferJournalInplaceContainerFormName {
            get {
                return ResourceManager.GetString("TransferJournalInplaceContainerFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись по номенклатуре.
        /// </summary>
        internal static string WritingBusiness {
            get {
                return ResourceManager.GetString("WritingBusiness", resourceCulture);
            }
        }
    }
}
