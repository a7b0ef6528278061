namespace JalmeZo.Web.Mail
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Registers the mail module. Each Register override adds this module's entries to the list it
    /// is given and then calls the base method. So the module's entries always come before anything
    /// the base adds.
    /// </summary>
    public class MailModule : JalmeZo.Web.Modules.BaseModule
    {
        /// <summary>
        /// Заголовок модуля
        /// </summary>
        /// <value>Заголовок модуля.</value>
        public override string Title { get { return "MailModule"; } }

        /// <summary>
        /// Версия модуля
        /// </summary>
        /// <value>Версия модуля.</value>
        public override Version Version { get { return new Version(1, 0, 0, 0); } }

        /// <summary>
        /// Регистрация дополнительного контента
        /// </summary>
        public override void RegisterAdditionalContent(IList<string> contentLists)
        {
            // Each entry is the dotted name of an image under Content.Images. These are plain
            // strings, so nothing checks them at build time. Renaming or moving an image means
            // changing its string here too. Near pairs such as mail_settings.png and
            // MailSettings.png, or MailReply.png and MailReply_32.png, are separate entries, and
            // each must match its own file exactly.
            _AddToList(contentLists, "Content.Images.contact.png");
            _AddToList(contentLists, "Content.Images.Contact_user_delete.png");
            _AddToList(contentLists, "Content.Images.CreateContact.png");
            _AddToList(contentLists, "Content.Images.CreateDistributionGroup.png");
            _AddToList(contentLists, "Content.Images.DeliveryReport.png");
            _AddToList(contentLists, "Content.Images.EncryptedMessage.png");
            _AddToList(contentLists, "Content.Images.ImportContacts.png");
            _AddToList(contentLists, "Content.Images.mail_settings.png");
            _AddToList(contentLists, "Content.Images.MailForward.png");
            _AddToList(contentLists, "Content.Images.MailReceive.png");
            _AddToList(contentLists, "Content.Images.MailReply.png");
            _AddToList(contentLists, "Content.Images.MailReply_32.png");
            _AddToList(contentLists, "Content.Images.MailReplyToAll.png");
            _AddToList(contentLists, "Content.Images.MailReplyToAll_32.png");
            _AddToList(contentLists, "Content.Images.MailSettings.png");
            _AddToList(contentLists, "Content.Images.mailUser.png");
            _AddToList(contentLists, "Content.Images.MessagesFolder.png");
            _AddToList(contentLists, "Content.Images.NewMail.png");
            _AddToList(contentLists, "Content.Images.NonDeliveryRecipient.png");
            _AddToList(contentLists, "Content.Images.NonReadRecipient.png");
            _AddToList(contentLists, "Content.Images.PriorityMax.png");
            _AddToList(contentLists, "Content.Images.PriorityMin.png");
            _AddToList(contentLists, "Content.Images.ReadedMessage.png");
            _AddToList(contentLists, "Content.Images.ReadedMessage_32.png");
            _AddToList(contentLists, "Content.Images.ReadRecipient.png");
            _AddToList(contentLists, "Content.Images.Recall_FMail.png");
            _AddToList(contentLists, "Content.Images.Recall_SMail.png");
            _AddToList(contentLists, "Content.Images.RecipientMail.png");
            _AddToList(contentLists, "Content.Images.RemoteMail.png");
            _AddToList(contentLists, "Content.Images.SignedMessage.png");
            _AddToList(contentLists, "Content.Images.SubmitedMail.png");
            _AddToList(contentLists, "Content.Images.TrackingForm.png");
            _AddToList(contentLists, "Content.Images.TrackingMail.png");
            _AddToList(contentLists, "Content.Images.UnreadMessage.png");
            _AddToList(contentLists, "Content.Images.UnsentMail.png");
            _AddToList(contentLists, "Content.Images.signature.png");
            _AddToList(contentLists, "Content.Images.sign_settings.png");
            _AddToList(contentLists, "Content.Images.EmailToUser.png");
            _AddToList(contentLists, "Content.Images.server_mail_upload.png");
            _AddToList(contentLists, "Content.Images.ImageInternalAccount.png");
            _AddToList(contentLists, "Content.Images.ImageExternalAccount.png");
            // Called after every image entry is added. Moving this call above them would put the
            // base entries first in the list.
            base.RegisterAdditionalContent(contentLists);
        }

        /// <summary>
        /// Регистрация деталей формы
        /// </summary>
        public override void RegisterFormInfos(IList<Type> registeredFormInfos)
        {
            // Регистрация формы контейнера папки сообщений.
            registeredFormInfos.Add(typeof (Models.MessagingFolder.MessagesFolderDocumentCardPartialFormInfo));
            // Регистрация формы контейнера почтовых сообщений
            registeredFormInfos.Add(typeof (Models.MailContainer.MailContainerPartialContainerInfo));
            // Регистрация формы письма
            registeredFormInfos.Add(typeof (Models.OutboundMessage.OutboundMessageDocumentCardPartialFormInfo));
            // Регистрация формы письма
            registeredFormInfos.Add(typeof(Models.InboundMessage.InboundMessageDocumentCardPartialFormInfo));
            // Регистрация формы письма-отчета
            registeredFormInfos.Add(typeof (Models.InboundMessage.ReportDocumentCardPartialFormInfo));
            // Регистрация формы кнопки установки важности сообщения
            registeredFormInfos.Add(typeof (Models.OutboundMessage.Buttons.ImportanceButtonActionFormInfo));
            // Регистрация формы настроек письма
            registeredFormInfos.Add(typeof (Models.MailSettings.MailSettingsFormInfo));
            // Регистрация формы кнопки  настроек письма
            registeredFormInfos.Add(typeof (Models.OutboundMessage.Buttons.MailSettingsButtonActionFormInfo));
            // Форма кнопки ответа на письмо
            registeredFormInfos.Add(typeof (Models.InboundMessage.Buttons.ReplayButtonActionFormInfo));
            // Форма кнопки ответа всем получателям
            registeredFormInfos.Add(typeof (Models.InboundMessage.Buttons.ReplayAllButtonActionFormInfo));
            // Форма кнопки переслать письмо (к письму)
            registeredFormInfos.Add(typeof (Models.InboundMessage.Buttons.ForwardButtonActionFormInfo));
            // Регистрация формы контейнера отслеживаемых сообщений.
            registeredFormInfos.Add(typeof (Models.TrackingMessage.TrackingMessagesPartialContainerInfo));
            // Форма кнопки  отправить письмо
            registeredFormInfos.Add(typeof (Models.OutboundMessage.Buttons.SendButtonActionFormInfo));
            // Форма контакта
            registeredFormInfos.Add(typeof (Models.Contact.ContactDocumentCardPartialFormInfo));
            // Форма контейнера контактов
            registeredFormInfos.Add(typeof (Models.Contact.ContactContainerPartialContainerInfo));
            // Форма групп рассылки
            registeredFormInfos.Add(typeof (Models.Contact.DistributionListPartialFormInfo));
            // Форма подписей
            registeredFormInfos.Add(typeof (Models.Signature.SignaturePartialFormInfo));
            // Форма  подписи
            registeredFormInfos.Add(typeof (Models.Signature.SignatureNamePartialFormInfo));
            // Форма кнопки настроек подписей
            registeredFormInfos.Add(typeof (Models.Signature.SignatureSettingsFormInfo));
            // Форма вкладки подписи объекта
            registeredFormInfos.Add(typeof (Models.Signature.SignaturesPartialControllerCardInfo));
            // Форма контейнера общих контактов
            registeredFormInfos.Add(typeof (Models.Contact.CommonContactContainerPartialContainerInfo));
            // Регистрация формы аккаунта
            registeredFormInfos.Add(typeof (Models.Account.AccountFormInfo));
            // Регистрация формы внутреннего аккаунта
            registeredFormInfos.Add(typeof (Models.Account.InternetMailAddressFormInfo));
            // Регистрация формы внешнего аккаунта
            registeredFormInfos.Add(typeof (Models.Account.ExternalMailAddressFormInfo));
            // Registers the private storage card form. Form types go into the list in the order of
            // these Add calls. A form added after this line still lands ahead of the base
            // registrations made on the next call.
            registeredFormInfos.Add(typeof(Models.UserPrivateStorage.UserPrivateStorageDocumentCardPartialFormInfo));
            // Регистрация основного содержимого
            base.RegisterFormInfos(registeredFormInfos);
        }

        /// <summary>
        /// Регистрация пользовательского Java скрипта
        /// </summary>
        public override void RegisterScript(IList<string> scriptLists)
        {
            //Почтовый скрипт
            _AddToList(scriptLists, "Scripts.Mail.js");
            //Выпадающее меню кнопки на основе jquery-ui-splitButtonEx
            _AddToList(scriptLists, "Scripts.jquery-ui-splitButtonEx.js");
            //Скрипт локализации модуля почта
            _AddToList(scriptLists, "Scripts.Localization.js");
            // скрипт мастер добавления почтового сервера
            _AddToList(scriptLists, "Scripts.ExternalMailAccoutWizzard.js");
            // bootstrap-select ($.fn.selectpicker: the message settings' importance and sensitivity)
            _AddToList(scriptLists, "Scripts.bootstrap-select.js");

            // Scripts stay in the order added: Mail.js, the split button script, the localization
            // script, the account wizard script and then bootstrap-select. Whatever the base adds follows all five.
            // Keep this call last to keep that order.
            base.RegisterScript(scriptLists);
        }

        /// <summary>
        /// Регистрация пользовательского CSS
        /// </summary>
        public override void RegisterStyle(IList<string> contentLists)
        {
            // Стили оформления кнопок
            _AddToList(contentLists, "Content.css.Mail-Buttons.css");
            // Стили интерфейса модуля
            _AddToList(contentLists, "Content.css.Mail.css");
            // bootstrap-select's style
            _AddToList(contentLists, "Content.css.bootstrap-select.css");
            // Mail-Buttons.css is listed before Mail.css, and the base styles follow both. Keep
            // this call last to keep that order.
            base.RegisterStyle(contentLists);
        }
    }
}
