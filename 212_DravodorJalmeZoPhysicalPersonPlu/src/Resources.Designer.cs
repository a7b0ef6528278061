namespace Dravodor.JalmeZo.PhysicalPerson.Plugin {
    /// <summary>
    ///   Класс ресурса со строгими типами для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder,
    // создаваемым средством, например ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.PhysicalPerson.Plugin.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгими типами.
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
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap businessman_add_small {
            get {
                object obj = ResourceManager.GetObject("businessman_add_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap businessman_add_small_16 {
            get {
                object obj = ResourceManager.GetObject("businessman_add_small_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap businessman_small {
            get {
                object obj = ResourceManager.GetObject("businessman_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внесение изменений данных о физическом лице.
        /// </summary>
        internal static string ChangeOfInformationOfPhysicalPerson {
            get {
                return ResourceManager.GetString("ChangeOfInformationOfPhysicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Очистить.
        /// </summary>
        internal static string ClearName {
            get {
                return ResourceManager.GetString("ClearName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание кнопки Ћ чистить ї.
        /// </summary>
        internal static string ClearNameDiscription {
            get {
                return ResourceManager.GetString("ClearNameDiscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать.
        /// </summary>
        internal static string CreateName {
            get {
                return ResourceManager.GetString("CreateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание кнопки ЋCreateї.
        /// </summary>
        internal static string CreateNameDiscription {
            get {
                return ResourceManager.GetString("CreateNameDiscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание нового элемента справочника.
        /// </summary>
        internal static string CreateNewElementDictionary {
            get {
                return ResourceManager.GetString("CreateNewElementDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Была создана новая запись о физическом лице «{0}»..
        /// </summary>
        internal static string CreateNewPhysicalPerson {
            get {
                return ResourceManager.GetString("CreateNewPhysicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать новую запись.
        /// </summary>
        internal static string CreateNewRecord {
            get {
                return ResourceManager.GetString("CreateNewRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать эту запись о физическом лице как новую..
        /// </summary>
        internal static string CreateThisRecordPhysicalPerson {
            get {
                return ResourceManager.GetString("CreateThisRecordPhysicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категории физических лиц:.
        /// </summary>
        internal static string DictionaryCategoryPhysicalPersonFormDescription {
            get {
                return ResourceManager.GetString("DictionaryCategoryPhysicalPersonFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите причину для выделения из списка..
        /// </summary>
        internal static string DictionaryChangeReason {
            get {
                return ResourceManager.GetString("DictionaryChangeReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Справочник с единственным полем.
        /// </summary>
        internal static string DictionaryOneFildFormDescription {
            get {
                return ResourceManager.GetString("DictionaryOneFildFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Справочник физических лиц «{0}».
        /// </summary>
        internal static string DictionaryPhysicalPerson {
            get {
                return ResourceManager.GetString("DictionaryPhysicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При получении справочника с причиной исключения из справочника «{0}» произошла ошибка.
        /// </summary>
        internal static string DictionaryReasonException {
            get {
                return ResourceManager.GetString("DictionaryReasonException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Справочник «{0}» содержит уже данную запись.
        /// </summary>
        internal static string DictionaryRecordIsExist {
            get {
                return ResourceManager.GetString("DictionaryRecordIsExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap document_edit {
            get {
                object obj = ResourceManager.GetObject("document_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap document_preferences {
            get {
                object obj = ResourceManager.GetObject("document_preferences", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap document_preferences_small {
            get {
                object obj = ResourceManager.GetObject("document_preferences_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не переносить.
        /// </summary>
        internal static string DoesNotMove {
            get {
                return ResourceManager.GetString("DoesNotMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные о физическом лице не корректны, заполните все поля..
        /// </summary>
        internal static string DontCorectFill {
            get {
                return ResourceManager.GetString("DontCorectFill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У Вас не достаточно прав для выбора существующего значения..
        /// </summary>
        internal static string DontRightsSelectExistValue {
            get {
                return ResourceManager.GetString("DontRightsSelectExistValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы хотите удалить объекты?.
        /// </summary>
        internal static string DoYouWhantToRemoveObjects {
            get {
                return ResourceManager.GetString("DoYouWhantToRemoveObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap edit {
            get {
                object obj = ResourceManager.GetObject("edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap edit_small {
            get {
                object obj = ResourceManager.GetObject("edit_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Укажите причину внесения изменений..
        /// </summary>
        internal static string EnterReasonOfChanges {
            get {
                return ResourceManager.GetString("EnterReasonOfChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введите источник информации..
        /// </summary>
        internal static string EnterSourceInformation {
            get {
                return ResourceManager.GetString("EnterSourceInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Укажите дату документа..
        /// </summary>
        internal static string EnterTheDateOfDocument {
            get {
                return ResourceManager.GetString("EnterTheDateOfDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Укажите номер документа..
        /// </summary>
        internal static string EnterTheNumberOfDocument {
            get {
                return ResourceManager.GetString("EnterTheNumberOfDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При получении справочника с причиной внесения изменений произошла ошибка..
        /// </summary>
        internal static string ErrorAtReceiptofReasonsofChanges {
            get {
                return ResourceManager.GetString("ErrorAtReceiptofReasonsofChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При получении справочника с категориями источников информации произошла ошибка.
        /// </summary>
        internal static string ErrorAtTheReceiptOfReferenceBookCauseСhanges {
            get {
                return ResourceManager.GetString("ErrorAtTheReceiptOfReferenceBookCauseСhanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполните это поле..
        /// </summary>
        internal static string FillThisFild {
            get {
                return ResourceManager.GetString("FillThisFild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap find_next {
            get {
                object obj = ResourceManager.GetObject("find_next", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание нового, либо редактирование уже имеющегося физического лица..
        /// </summary>
        internal static string FormTextPhysicalPerson {
            get {
                return ResourceManager.GetString("FormTextPhysicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на базовый справочник записей.
        /// </summary>
        internal static string FormTextRecordDictionary {
            get {
                return ResourceManager.GetString("FormTextRecordDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание нового, удаление или редактирование категорий физических лиц.
        /// </summary>
        internal static string FormTextRecordDictionaryCategoryPhisicalPerson {
            get {
                return ResourceManager.GetString("FormTextRecordDictionaryCategoryPhisicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки.
        /// </summary>
        internal static string FormTitleSettingsPP {
            get {
                return ResourceManager.GetString("FormTitleSettingsPP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_PhysicalPerson_Add {
            get {
                object obj = ResourceManager.GetObject("image_PhysicalPerson_Add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_PhysicalPerson_Delete {
            get {
                object obj = ResourceManager.GetObject("image_PhysicalPerson_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_PhysicalPerson_Show {
            get {
                object obj = ResourceManager.GetObject("image_PhysicalPerson_Show", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_PhysicalPersons {
            get {
                object obj = ResourceManager.GetObject("image_PhysicalPersons", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageCategoryIcon {
            get {
                object obj = ResourceManager.GetObject("ImageCategoryIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При сохранении новой записи о физическом лице «{0}» произошла ошибка.
        ///Новая запись не записана..
        /// </summary>
        internal static string InformationMoveDocuments {
            get {
                return ResourceManager.GetString("InformationMoveDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация о физическом лице.
        /// </summary>
        internal static string InformationOfPhysicalPerson {
            get {
                return ResourceManager.GetString("InformationOfPhysicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введите номер документа удостоверяющего личность если выбран тип удостоверения личности: {0}..
        /// </summary>
        internal static string InputNumberDocument {
            get {
                return ResourceManager.GetString("InputNumberDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполните данное поле..
        /// </summary>
        internal static string NeedFillValue {
            get {
                return ResourceManager.GetString("NeedFillValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для выбранного объекта отсутствует пользовательский интерфейс..
        /// </summary>
        internal static string NoInterfacePhysicalPerson {
            get {
                return ResourceManager.GetString("NoInterfacePhysicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Icon, сходного с (Значок).
        /// </summary>
        internal static System.Drawing.Icon note {
            get {
                object obj = ResourceManager.GetObject("note", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись не найдена, задать новый поиск?.
        /// </summary>
        internal static string OnYouQuestionNoFind {
            get {
                return ResourceManager.GetString("OnYouQuestionNoFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Icon, сходного с (Значок).
        /// </summary>
        internal static System.Drawing.Icon person {
            get {
                object obj = ResourceManager.GetObject("person", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработчик действий.
        /// </summary>
        internal static string PhantomFormDescription {
            get {
                return ResourceManager.GetString("PhantomFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработчик действий для работы с интерфейсом.
        /// </summary>
        internal static string PhantomFormName {
            get {
                return ResourceManager.GetString("PhantomFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Физическое лицо.
        /// </summary>
        internal static string PhysicalPerson {
            get {
                return ResourceManager.GetString("PhysicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать нового физическое лицо.
        /// </summary>
        internal static string PhysicalPersonInplaceContainerForm_ActionAdd_Description {
            get {
                return ResourceManager.GetString("PhysicalPersonInplaceContainerForm_ActionAdd_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новое физическое лицо.
        /// </summary>
        internal static string PhysicalPersonInplaceContainerForm_ActionAdd_Text {
            get {
                return ResourceManager.GetString("PhysicalPersonInplaceContainerForm_ActionAdd_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить выбранное физическое лицо.
        /// </summary>
        internal static string PhysicalPersonInplaceContainerForm_ActionDelete_Description {
            get {
                return ResourceManager.GetString("PhysicalPersonInplaceContainerForm_ActionDelete_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить выбранное физическое лицо.
        /// </summary>
        internal static string PhysicalPersonInplaceContainerForm_ActionDelete_Text {
            get {
                return ResourceManager.GetString("PhysicalPersonInplaceContainerForm_ActionDelete_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать выбранное физическое лицо.
        /// </summary>
        internal static string PhysicalPersonInplaceContainerForm_ActionEdit_Description {
            get {
                return ResourceManager.GetString("PhysicalPersonInplaceContainerForm_ActionEdit_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать.
        /// </summary>
        internal static string PhysicalPersonInplaceContainerForm_ActionEdit_Text {
            get {
                return ResourceManager.GetString("PhysicalPersonInplaceContainerForm_ActionEdit_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Форма обработки действий.
        /// </summary>
        internal static string PhysicalPersonInplaceContainerFormDescription {
            get {
                return ResourceManager.GetString("PhysicalPersonInplaceContainerFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработчик действий с физическим лицом.
        /// </summary>
        internal static string PhysicalPersonInplaceContainerFormName {
            get {
                return ResourceManager.GetString("PhysicalPersonInplaceContainerFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на оболочка содержащая в себе три кнопки позволяющие создавать, удалять и редактировать записи о физических лицах..
        /// </summary>
        internal static string PhysicalPersonMainFormDescription {
            get {
                return ResourceManager.GetString("PhysicalPersonMainFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Форма настроек для модуля физического лица.
        /// </summary>
        internal static string PhysicalPersonSettingsFormDescription {
            get {
                return ResourceManager.GetString("PhysicalPersonSettingsFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на С вашего несогласия вы не сможете удалить физическое лицо "{0}".
        ///Согласны ли вы перевести выбранные документы на другое физическое лицо?.
        /// </summary>
        internal static string QuestionMoveDocuments {
            get {
                return ResourceManager.GetString("QuestionMoveDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на С вашего несогласия вы не сможете удалить категорию физического лица "{0}", т.к. она распространяется на "{1}" дочерних категорий.
        ///Нажмите «Да» если Вы согласны перевести дочерние категории этой категории на другую категорию и удалить её, нажмите «Нет» если Вы не согласны переводить категории на закладку инне..
        /// </summary>
        internal static string QuestionRemoveDocuments {
            get {
                return ResourceManager.GetString("QuestionRemoveDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактор справочника «{0}».
        /// </summary>
        internal static string RecordDictionary {
            get {
                return ResourceManager.GetString("RecordDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактор справочника «{0}».
        /// </summary>
        internal static string RecordDictionaryCategoryPhisicalPerson {
            get {
                return ResourceManager.GetString("RecordDictionaryCategoryPhisicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись с значением поля "{0}" = "{1}" не найдена.
        ///Задать новый поиск?.
        /// </summary>
        internal static string RecordNotFind {
            get {
                return ResourceManager.GetString("RecordNotFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись не найдена, создать её?.
        /// </summary>
        internal static string RecordNotFindCreatIt {
            get {
                return ResourceManager.GetString("RecordNotFindCreatIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap reload2 {
            get {
                object obj = ResourceManager.GetObject("reload2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap reload3 {
            get {
                object obj = ResourceManager.GetObject("reload3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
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
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SaveAndClose {
            get {
                object obj = ResourceManager.GetObject("SaveAndClose", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SaveAndSelect {
            get {
                object obj = ResourceManager.GetObject("SaveAndSelect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Icon, сходного с (Значок).
        /// </summary>
        internal static System.Drawing.Icon Search {
            get {
                object obj = ResourceManager.GetObject("Search", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Search_small {
            get {
                object obj = ResourceManager.GetObject("Search_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на оболочка обеспечивающая загрузку справочника «{0}» с возможностью поиска по этому справочнику и с функцией фильтрации по категориям электронных документов..
        /// </summary>
        internal static string SearchFormDescription {
            get {
                return ResourceManager.GetString("SearchFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск.
        /// </summary>
        internal static string SearchName {
            get {
                return ResourceManager.GetString("SearchName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите причину внесения изменений:.
        /// </summary>
        internal static string SelectChangeReason {
            get {
                return ResourceManager.GetString("SelectChangeReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Icon, сходного с (Значок).
        /// </summary>
        internal static System.Drawing.Icon SettingsPP {
            get {
                object obj = ResourceManager.GetObject("SettingsPP", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить и закрыть.
        /// </summary>
        internal static string strSaveAndClose {
            get {
                return ResourceManager.GetString("strSaveAndClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить и выделить.
        /// </summary>
        internal static string strSaveAndSelect {
            get {
                return ResourceManager.GetString("strSaveAndSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для внесения изменений..
        /// </summary>
        internal static string ToMakeAlterations {
            get {
                return ResourceManager.GetString("ToMakeAlterations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для того чтоб увидеть существующие записи воспользуйтесь кнопкой «Поиск» в панели управления. От функций создания и удаления записей можно отказаться..
        /// </summary>
        internal static string ToSeeRecordsTakeAdvantageOfTheButtonSearch {
            get {
                return ResourceManager.GetString("ToSeeRecordsTakeAdvantageOfTheButtonSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ViewBuisnesMans_ {
            get {
                object obj = ResourceManager.GetObject("ViewBuisnesMans_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap warning {
            get {
                object obj = ResourceManager.GetObject("warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
