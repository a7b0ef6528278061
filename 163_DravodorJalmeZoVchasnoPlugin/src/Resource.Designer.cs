namespace Dravodor.JalmeZo.Vchasno.Plugin {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Vchasno.Plugin.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Документ &quot;&lt;b&gt;{0}&lt;/b&gt;&quot; отправлен корреспонденту в работу.
        /// </summary>
        internal static string AddingSignatureToDocumentSuccessfulText {
            get {
                return ResourceManager.GetString("AddingSignatureToDocumentSuccessfulText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получен успешный результат подписания документа.
        /// </summary>
        internal static string AddSignatureSuccessText {
            get {
                return ResourceManager.GetString("AddSignatureSuccessText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить свою подпись.
        /// </summary>
        internal static string AddSignatureText {
            get {
                return ResourceManager.GetString("AddSignatureText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все необходимые «Корреспонденты» документа подписали документ..
        /// </summary>
        internal static string AllSignaturesArePresent {
            get {
                return ResourceManager.GetString("AllSignaturesArePresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Одобрить.
        /// </summary>
        internal static string ApproveDocument {
            get {
                return ResourceManager.GetString("ApproveDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер файлов превышает {0} Мб. Необходимо уменьшить общий размер файлов..
        /// </summary>
        internal static string AreTooLargeSizeError {
            get {
                return ResourceManager.GetString("AreTooLargeSizeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ ожидает подписания.
        /// </summary>
        internal static string AwaitingYourSignature {
            get {
                return ResourceManager.GetString("AwaitingYourSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ подписан. Ожидается подтверждение от корреспондента.
        /// </summary>
        internal static string AwaitingYourSignatureText {
            get {
                return ResourceManager.GetString("AwaitingYourSignatureText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтвердите ваше согласие подписать документ.
        /// </summary>
        internal static string AwaitKontragentSignText {
            get {
                return ResourceManager.GetString("AwaitKontragentSignText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя выбрать для корреспондента своё подразделение..
        /// </summary>
        internal static string CannotChooseSelfDepartmentForVchasno {
            get {
                return ResourceManager.GetString("CannotChooseSelfDepartmentForVchasno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя выбрать корешпондента из своей организации..
        /// </summary>
        internal static string CannotSelectCorrText {
            get {
                return ResourceManager.GetString("CannotSelectCorrText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя выбирать одинаковые ЭЦП..
        /// </summary>
        internal static string CannotSelectSameSignaturesText {
            get {
                return ResourceManager.GetString("CannotSelectSameSignaturesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обратитесь к администратору для получения дополнительной информации.
        /// </summary>
        internal static string ContactAdminForInfoText {
            get {
                return ResourceManager.GetString("ContactAdminForInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо выбрать корреспондента из своей организации..
        /// </summary>
        internal static string CorrespondentNotSelectedError {
            get {
                return ResourceManager.GetString("CorrespondentNotSelectedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;oblique&gt;Создание&lt;/oblique&gt;.
        /// </summary>
        internal static string CreateCaption {
            get {
                return ResourceManager.GetString("CreateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор ЭЦП, с которой будет отправляться документ.
        /// </summary>
        internal static string DigitalSignatureSelectionCaption {
            get {
                return ResourceManager.GetString("DigitalSignatureSelectionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЭП успешно отправлены!.
        /// </summary>
        internal static string DigitalSignaturesSendedText {
            get {
                return ResourceManager.GetString("DigitalSignaturesSendedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тело документа и файлы-приложения отсутствуют. Документ не будет отправлен..
        /// </summary>
        internal static string DocNotContainAttachmentsError {
            get {
                return ResourceManager.GetString("DocNotContainAttachmentsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ.
        /// </summary>
        internal static string DocumentFormName {
            get {
                return ResourceManager.GetString("DocumentFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ еще не подписан владельцем. Вы можете подписать документ от своего имени, выбрав ЭЦП и нажав кнопку &quot;OK&quot;..
        /// </summary>
        internal static string DocumentNotSignedOwnerAndExistYourSignText {
            get {
                return ResourceManager.GetString("DocumentNotSignedOwnerAndExistYourSignText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ еще не подписан владельцем. {0}.
        /// </summary>
        internal static string DocumentNotSignedOwnerText {
            get {
                return ResourceManager.GetString("DocumentNotSignedOwnerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ отклонен в системе Вчасно!.
        /// </summary>
        internal static string DocumentRejectedInVchasno {
            get {
                return ResourceManager.GetString("DocumentRejectedInVchasno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ отклонен!.
        /// </summary>
        internal static string DocumentRejectedUserText {
            get {
                return ResourceManager.GetString("DocumentRejectedUserText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ готов к отправке! Ожидайте подписания документа владельцем {0}.
        /// </summary>
        internal static string DocumentSentForFirstSignText {
            get {
                return ResourceManager.GetString("DocumentSentForFirstSignText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ ожидает подписания корреспондентом..
        /// </summary>
        internal static string DocumentSentToKorrsAndAwaitYourSignText {
            get {
                return ResourceManager.GetString("DocumentSentToKorrsAndAwaitYourSignText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ отправлен корреспонденту на подписание..
        /// </summary>
        internal static string DocumentSentToKorrsText {
            get {
                return ResourceManager.GetString("DocumentSentToKorrsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус документа не изменился..
        /// </summary>
        internal static string DocumentStatusNotChangedText {
            get {
                return ResourceManager.GetString("DocumentStatusNotChangedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ успешно одобрен!.
        /// </summary>
        internal static string DocumentSuccessfullyApprovedText {
            get {
                return ResourceManager.GetString("DocumentSuccessfullyApprovedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка: не удалось получить свойства для корреспондента..
        /// </summary>
        internal static string FailedGetPropsCorrError {
            get {
                return ResourceManager.GetString("FailedGetPropsCorrError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка: не удалось получить свойства для владельца документа..
        /// </summary>
        internal static string FailedGetPropsDocError {
            get {
                return ResourceManager.GetString("FailedGetPropsDocError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Icon icon_Vchasno {
            get {
                object obj = ResourceManager.GetObject("icon_Vchasno", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageAddSignature {
            get {
                object obj = ResourceManager.GetObject("ImageAddSignature", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageApproveDocument {
            get {
                object obj = ResourceManager.GetObject("ImageApproveDocument", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageDocumentOut {
            get {
                object obj = ResourceManager.GetObject("ImageDocumentOut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageRefreshDocument {
            get {
                object obj = ResourceManager.GetObject("ImageRefreshDocument", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageRejectDocument {
            get {
                object obj = ResourceManager.GetObject("ImageRejectDocument", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка для входящих документов не задана..
        /// </summary>
        internal static string IncomingDocumentsFolderErrorText {
            get {
                return ResourceManager.GetString("IncomingDocumentsFolderErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для «корреспондента», не заполнен E-mail. Откройте форму организации «корреспондента» и заполните его E-mail..
        /// </summary>
        internal static string MailboxNotFilledError {
            get {
                return ResourceManager.GetString("MailboxNotFilledError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Управление.
        /// </summary>
        internal static string ManagementFormDescription {
            get {
                return ResourceManager.GetString("ManagementFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вчасно.
        /// </summary>
        internal static string ManagementFormName {
            get {
                return ResourceManager.GetString("ManagementFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корреспонденты.
        /// </summary>
        internal static string MultisideRecordFormName {
            get {
                return ResourceManager.GetString("MultisideRecordFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корреспонденты.
        /// </summary>
        internal static string MultisideRecordsContainerFormName {
            get {
                return ResourceManager.GetString("MultisideRecordsContainerFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перед отправкой документа необходимо его сохранить..
        /// </summary>
        internal static string MustSaveDocumentBeforeCreateText {
            get {
                return ResourceManager.GetString("MustSaveDocumentBeforeCreateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет электронной цифровой подписи на файле {0}..
        /// </summary>
        internal static string NoDigitalSignatureOnFileText {
            get {
                return ResourceManager.GetString("NoDigitalSignatureOnFileText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдены электронные цифровые подписи..
        /// </summary>
        internal static string NoDigitalSignaturesFoundText {
            get {
                return ResourceManager.GetString("NoDigitalSignaturesFoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ контрагента, не отправлялся в систему Вчасно.
        /// </summary>
        internal static string NotDocumentVchasno {
            get {
                return ResourceManager.GetString("NotDocumentVchasno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не заполнен идентификационный код в свойствах организации корреспондента..
        /// </summary>
        internal static string NotFilledCodeInCorrError {
            get {
                return ResourceManager.GetString("NotFilledCodeInCorrError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исходящий.
        /// </summary>
        internal static string OutgoingDocumentFormName {
            get {
                return ResourceManager.GetString("OutgoingDocumentFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корреспондент.
        /// </summary>
        internal static string RecordFormName {
            get {
                return ResourceManager.GetString("RecordFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновить статус документа.
        /// </summary>
        internal static string RefreshStatusDocument {
            get {
                return ResourceManager.GetString("RefreshStatusDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус документа успешно обновлен..
        /// </summary>
        internal static string RefreshStatusDocumentDone {
            get {
                return ResourceManager.GetString("RefreshStatusDocumentDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отклонить.
        /// </summary>
        internal static string RejectDocument {
            get {
                return ResourceManager.GetString("RejectDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опишите причину отказа подписания документа..
        /// </summary>
        internal static string RejectDocumentDesc {
            get {
                return ResourceManager.GetString("RejectDocumentDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ успешно отклонен..
        /// </summary>
        internal static string RejectDocumentDone {
            get {
                return ResourceManager.GetString("RejectDocumentDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо заполнить обязательные поля и ЭЦП..
        /// </summary>
        internal static string RequiredField {
            get {
                return ResourceManager.GetString("RequiredField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправить.
        /// </summary>
        internal static string SendDocument {
            get {
                return ResourceManager.GetString("SendDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправка документа «корреспонденту» / «корреспондентам» для согласования/подписания..
        /// </summary>
        internal static string SendDocumentDescr {
            get {
                return ResourceManager.GetString("SendDocumentDescr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ успешно отправлен!.
        /// </summary>
        internal static string SendDone {
            get {
                return ResourceManager.GetString("SendDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправка документа «{0}» корреспонденту {1} в работу. 
        ///Пожалуйста, подождите...
        ///.
        /// </summary>
        internal static string SendingToText {
            get {
                return ResourceManager.GetString("SendingToText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интеграция с Вчасно.
        /// </summary>
        internal static string SettingsFormName {
            get {
                return ResourceManager.GetString("SettingsFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Полная дата истечения срока задержки не может быть указана, т.к. не указана количество рабочих дней..
        /// </summary>
        internal static string SpecifiedDateErrorText {
            get {
                return ResourceManager.GetString("SpecifiedDateErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Укажите еще хотя бы одного «корреспондента» и проставьте тип его ЭЦП..
        /// </summary>
        internal static string SpecifyMoreCorrespondentText {
            get {
                return ResourceManager.GetString("SpecifyMoreCorrespondentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ожидание подписания от других корреспондентов..
        /// </summary>
        internal static string WaitingForSignaturesOfOtherContragents {
            get {
                return ResourceManager.GetString("WaitingForSignaturesOfOtherContragents", resourceCulture);
            }
        }
    }
}
