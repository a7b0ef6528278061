namespace Dravodor.JalmeZo.DigitalSignature.Plugin {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан средством PublicResXFileCodeGenerator.
    // Для добавления или удаления члена измените файл .ResX и снова запустите PublicResXFileCodeGenerator
    // (с параметром /str или с помощью получения ключа "Создать строгий класс" в интегрированной среде разработки Visual Studio).
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.DigitalSignature.Plugin.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Невозможно определить тип раннее созданного документа..
        /// </summary>
        internal static string CannotDetermineDSType {
            get {
                return ResourceManager.GetString("CannotDetermineDSType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЭЦП.
        /// </summary>
        internal static string Caption {
            get {
                return ResourceManager.GetString("Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        internal static System.Drawing.Icon Certificate_Image {
            get {
                object obj = ResourceManager.GetObject("Certificate_Image", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сертификат.
        /// </summary>
        internal static string CertificateColumn {
            get {
                return ResourceManager.GetString("CertificateColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сертификат для подписи загружен..
        /// </summary>
        internal static string CertificateLoadedText {
            get {
                return ResourceManager.GetString("CertificateLoadedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать запись.
        /// </summary>
        internal static string CreateRecordText {
            get {
                return ResourceManager.GetString("CreateRecordText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбран файл криптопоставщика для подписывания..
        /// </summary>
        internal static string CryptoProviderFileNotFound {
            get {
                return ResourceManager.GetString("CryptoProviderFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сведения из сертификата подписи.
        /// </summary>
        internal static string DefaultDescription {
            get {
                return ResourceManager.GetString("DefaultDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить ЭЦП {0} из файла {1}?.
        /// </summary>
        internal static string DeleteSignatureText {
            get {
                return ResourceManager.GetString("DeleteSignatureText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        internal static System.Drawing.Icon digitalsign {
            get {
                object obj = ResourceManager.GetObject("digitalsign", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подписать с печатью.
        /// </summary>
        internal static string DigitalSignatureInplaceFormDescription {
            get {
                return ResourceManager.GetString("DigitalSignatureInplaceFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DigitalSignatureInplaceForm.
        /// </summary>
        internal static string DigitalSignatureInplaceFormName {
            get {
                return ResourceManager.GetString("DigitalSignatureInplaceFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Document_Up {
            get {
                object obj = ResourceManager.GetObject("Document_Up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на   В настройках системы должны быть указаны типы документов для подписи..
        /// </summary>
        internal static string DocumentTypesEmpty {
            get {
                return ResourceManager.GetString("DocumentTypesEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать запись.
        /// </summary>
        internal static string EditRecordText {
            get {
                return ResourceManager.GetString("EditRecordText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Карточка сотруднкика.
        /// </summary>
        internal static string EmployeeSignerRecordFormName {
            get {
                return ResourceManager.GetString("EmployeeSignerRecordFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При выполнении операции произошла ошибка:  {0}.
        /// </summary>
        internal static string ErrorOccured {
            get {
                return ResourceManager.GetString("ErrorOccured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл подписи слишком велик, максимальный размер файла подписи - {0} байт.
        /// </summary>
        internal static string ErrorP7SFileSizeTooBig {
            get {
                return ResourceManager.GetString("ErrorP7SFileSizeTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При открытии окна конфигурации произошла ошибка: {0}.
        /// </summary>
        internal static string ErrorShowConfigUI {
            get {
                return ResourceManager.GetString("ErrorShowConfigUI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Снять подпись.
        /// </summary>
        internal static string ExtractSignature {
            get {
                return ResourceManager.GetString("ExtractSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на    Снять подпись.
        /// </summary>
        internal static string ExtractSignatureDescription {
            get {
                return ResourceManager.GetString("ExtractSignatureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подпись успешно снята. 
        ///Отдельный p7s файл сохранен в папке {0}..
        /// </summary>
        internal static string ExtractSignatureDone {
            get {
                return ResourceManager.GetString("ExtractSignatureDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В выбранной папке уже существует файл с таким именем:{0}.
        /// </summary>
        internal static string FileAlreadyExistErrorText {
            get {
                return ResourceManager.GetString("FileAlreadyExistErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден файл библиотеки certXenroll.dll для работы с ЭЦП. 
        ///
        ///Используется ОС: Windows {0}.
        /// </summary>
        internal static string FileNotFoundErrorText {
            get {
                return ResourceManager.GetString("FileNotFoundErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Флаг наличия ЭЦП.
        /// </summary>
        internal static string FlagIconDisplayName {
            get {
                return ResourceManager.GetString("FlagIconDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap folder_into {
            get {
                object obj = ResourceManager.GetObject("folder_into", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранная папка не существует..
        /// </summary>
        internal static string FolderNotExists {
            get {
                return ResourceManager.GetString("FolderNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбрана папка для сохранения файла подписи p7s.
        /// </summary>
        internal static string FolderNotSpecified {
            get {
                return ResourceManager.GetString("FolderNotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Диалог для ввода и редактирования одной записи (в структурированном представлении) справочника &quot;Конкретные статусы ЭЦП&quot;.
        /// </summary>
        internal static string FormDescription {
            get {
                return ResourceManager.GetString("FormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Диалог для ввода и редактирования одной записи (в структурированном представлении) справочника &quot;Типы ЭЦП&quot;.
        /// </summary>
        internal static string FormDescriptionSignatureType {
            get {
                return ResourceManager.GetString("FormDescriptionSignatureType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статусы ЭЦП для типа.
        /// </summary>
        internal static string FormName {
            get {
                return ResourceManager.GetString("FormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Типы ЭЦП.
        /// </summary>
        internal static string FormNameSignatureType {
            get {
                return ResourceManager.GetString("FormNameSignatureType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        internal static System.Drawing.Icon icon_EmployeeSignerRecordForm {
            get {
                object obj = ResourceManager.GetObject("icon_EmployeeSignerRecordForm", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        internal static System.Drawing.Icon icon_Signtype {
            get {
                object obj = ResourceManager.GetObject("icon_Signtype", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_CreateSignatureTypeRecord {
            get {
                object obj = ResourceManager.GetObject("image_CreateSignatureTypeRecord", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageCategory {
            get {
                object obj = ResourceManager.GetObject("ImageCategory", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageChecking {
            get {
                object obj = ResourceManager.GetObject("ImageChecking", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageInvalid {
            get {
                object obj = ResourceManager.GetObject("ImageInvalid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageUnknown {
            get {
                object obj = ResourceManager.GetObject("ImageUnknown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageValid {
            get {
                object obj = ResourceManager.GetObject("ImageValid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт документа.
        /// </summary>
        internal static string ImportDigitallySignedFile {
            get {
                return ResourceManager.GetString("ImportDigitallySignedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Анализ подписи для файла {0} не произведен: выбранный файл пуст.
        /// </summary>
        internal static string ImportEmptyFileErrorText {
            get {
                return ResourceManager.GetString("ImportEmptyFileErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Lock {
            get {
                object obj = ResourceManager.GetObject("Lock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подпись.
        /// </summary>
        internal static string ManagementFormName {
            get {
                return ResourceManager.GetString("ManagementFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка прав: для всех пользователей должны быть выбраны различные сотрудники..
        /// </summary>
        internal static string MustSelectDifferentUsers {
            get {
                return ResourceManager.GetString("MustSelectDifferentUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя не может быть пустым. Пожалуйста, выбирите правильное имя!.
        /// </summary>
        internal static string NameEmpty {
            get {
                return ResourceManager.GetString("NameEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данный файл не подписан электронной подписью..
        /// </summary>
        internal static string NoDigitalSignature {
            get {
                return ResourceManager.GetString("NoDigitalSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Анализ подписи для файла {0} не произведен: выбранный файл не является файлом типа p7s.
        /// </summary>
        internal static string Notp7sFileErrorText {
            get {
                return ResourceManager.GetString("Notp7sFileErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Достоверность документа не может быть проверена: операция не поддерживается: {0}.
        /// </summary>
        internal static string NotSupportedOperation {
            get {
                return ResourceManager.GetString("NotSupportedOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Достоверность документа не может быть проверена: данный сертификат не может быть использован для проверки подлинности документа (документ подписан с помощью другого сертификата)..
        /// </summary>
        internal static string NotSupportEDS {
            get {
                return ResourceManager.GetString("NotSupportEDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на P7s файл (*.p7s)|*.p7s.
        /// </summary>
        internal static string P7sFilter {
            get {
                return ResourceManager.GetString("P7sFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор типов криптопровайдеров для использования в системе.
        /// </summary>
        internal static string ProviderChoiceForm_Description {
            get {
                return ResourceManager.GetString("ProviderChoiceForm_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор типов криптопровайдеров.
        /// </summary>
        internal static string ProviderChoiceForm_Name {
            get {
                return ResourceManager.GetString("ProviderChoiceForm_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обязательный системный объект невозможно удалить!.
        /// </summary>
        internal static string ReadOnlyRecordMessage {
            get {
                return ResourceManager.GetString("ReadOnlyRecordMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЭЦП с выбранным идентификатором уже создана другой записью!.
        /// </summary>
        internal static string RecordHasAlreadyBeenCreated {
            get {
                return ResourceManager.GetString("RecordHasAlreadyBeenCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить запись.
        /// </summary>
        internal static string RemoveRecordText {
            get {
                return ResourceManager.GetString("RemoveRecordText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите папку для сохранения p7s файла с подписью:.
        /// </summary>
        internal static string SelectFolderForSaveSignature {
            get {
                return ResourceManager.GetString("SelectFolderForSaveSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открываемый файл является подписью. Выберите оригинальный файл, с которым был связан данный файл подписи:.
        /// </summary>
        internal static string SelectOriginalFileErrorText {
            get {
                return ResourceManager.GetString("SelectOriginalFileErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подпись проверяется.
        /// </summary>
        internal static string SignatureChecking {
            get {
                return ResourceManager.GetString("SignatureChecking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при проверке подписи.
        /// </summary>
        internal static string SignatureError {
            get {
                return ResourceManager.GetString("SignatureError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подпись некорректна..
        /// </summary>
        internal static string SignatureInvalid {
            get {
                return ResourceManager.GetString("SignatureInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подпись не проверена.
        /// </summary>
        internal static string SignatureNotChecked {
            get {
                return ResourceManager.GetString("SignatureNotChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить выбранные элементы?.
        /// </summary>
        internal static string SignatureQuestionText {
            get {
                return ResourceManager.GetString("SignatureQuestionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подпись корректна..
        /// </summary>
        internal static string SignatureValid {
            get {
                return ResourceManager.GetString("SignatureValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SignDelete {
            get {
                object obj = ResourceManager.GetObject("SignDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SignExtract {
            get {
                object obj = ResourceManager.GetObject("SignExtract", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Использованный сертификат:.
        /// </summary>
        internal static string SigningCertificateText {
            get {
                return ResourceManager.GetString("SigningCertificateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время подписи: {0}.
        /// </summary>
        internal static string SignTime {
            get {
                return ResourceManager.GetString("SignTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подпись.
        /// </summary>
        internal static string SignWithKey {
            get {
                return ResourceManager.GetString("SignWithKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на    Подписание документов электронной подписью.
        /// </summary>
        internal static string SignWithKeyDescription {
            get {
                return ResourceManager.GetString("SignWithKeyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У оригинального объекта есть хотя бы одна недействительная ЭЦП..
        /// </summary>
        internal static string SomeSignaturesInvalid {
            get {
                return ResourceManager.GetString("SomeSignaturesInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Системный объект не может быть модифицирован!.
        /// </summary>
        internal static string SystemRecordMessage {
            get {
                return ResourceManager.GetString("SystemRecordMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Диалог для ввода дополнительной информации: тип ЭЦП по умолчанию, если автоматическое определение типов ЭЦП таким способом невозможно.
        /// </summary>
        internal static string TypeChoiceForm_Description {
            get {
                return ResourceManager.GetString("TypeChoiceForm_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип ЭЦП по умолчанию.
        /// </summary>
        internal static string TypeChoiceForm_Name {
            get {
                return ResourceManager.GetString("TypeChoiceForm_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скрыть закрытый ключ сертификата.
        /// </summary>
        internal static string UnloadPrivateKey {
            get {
                return ResourceManager.GetString("UnloadPrivateKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не указан.
        /// </summary>
        internal static string Unspecified {
            get {
                return ResourceManager.GetString("Unspecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл сертификата не найден..
        /// </summary>
        internal static string UploadedFileNotCertificateText {
            get {
                return ResourceManager.GetString("UploadedFileNotCertificateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы сертификатов (*.cer)|*.cer.
        /// </summary>
        internal static string UserfilesCertsFilterText {
            get {
                return ResourceManager.GetString("UserfilesCertsFilterText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VerifyDigital {
            get {
                object obj = ResourceManager.GetObject("VerifyDigital", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверить подпись.
        /// </summary>
        internal static string VerifySignWithKey {
            get {
                return ResourceManager.GetString("VerifySignWithKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap warningImage {
            get {
                object obj = ResourceManager.GetObject("warningImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
