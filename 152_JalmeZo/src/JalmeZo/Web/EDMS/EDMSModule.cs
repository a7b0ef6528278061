/*
 * EDMSModule plugs electronic document handling into a host that owns lists of form types, content
 * files, styles and scripts, and calls the Register overrides with those lists. Each override adds
 * this module's entries to the list it is given and then hands the same list to the BaseModule
 * version. As a result, base entries land after this module's, while entries already in the list
 * stay ahead of both. Title and Version are fixed values and keep no state.
 */
using System;
using System.Collections.Generic;
using JalmeZo.Web.EDMS.Models.TaskFolders;
using JalmeZo.Web.Modules;

namespace JalmeZo.Web.EDMS
{
    /// <summary>
    /// Описание модуля
    /// </summary>
    public class EDMSModule : BaseModule
    {
        /// <summary>
        /// Название модуля
        /// </summary>
        public override string Title
        {
            // A constant that matches the class name; the getter computes nothing.
            get { return "EDMSModule"; }
        }

        /// <summary>
        /// Версия
        /// </summary>
        public override Version Version
        {
            // Each read builds a new Version object, so two reads give equal but distinct
            // instances; the value is always 1.0.0.0.
            get { return new Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// Зарегистрировать формы
        /// </summary>
        /// <param name="registeredFormInfos">Перечень форм</param>
        public override void RegisterFormInfos(IList<Type> registeredFormInfos)
        {
            //Подпись
            registeredFormInfos.Add(typeof(Models.DocumentSignature.DocumentSignatureContainerPartialContainerInfo));
            // Signature and registration (below) each register a container info type followed by
            // its partial form info type, so the pair sits next to each other in the list.
            registeredFormInfos.Add(typeof(Models.DocumentSignature.DocumentSignaturePartialFormInfo));

            //Регистрация документа
            registeredFormInfos.Add(typeof(Models.DocumentRegistration.DocumentRegistrationContainerPartialContainerInfo));
            registeredFormInfos.Add(typeof(Models.DocumentRegistration.DocumentRegistrationPartialFormInfo));

            //Рассылка
            registeredFormInfos.Add(typeof(Models.Mailing.MailingContainerPartialContainerInfo));

            //Резолюция
            registeredFormInfos.Add(typeof(Models.Resolution.ResolutionContainerPartialContainerInfo));

            //Задачи
            registeredFormInfos.Add(typeof(Models.TaskFolders.MoveCloseDocumentToFinishFolderButtonActionFormInfo));

            // Контроль документа
            registeredFormInfos.Add(typeof(Models.Controllable.ControllablePartialFormInfo));

            // Связанный проект
            registeredFormInfos.Add(typeof(Models.DocumentProject.DocumentProjectPartialContainerInfo));

            // Проект рабочей задачи
            registeredFormInfos.Add(typeof(Models.WorkTask.WorkTaskPartialContainerInfo));

            // Новая версия
            registeredFormInfos.Add(typeof(Models.Version.NewVersionButtonActionFormInfo));

            // Передачи документов
            registeredFormInfos.Add(typeof(Models.TransferDocument.TransferDocumentButtonFormInfo));

            // Журнал версий
            registeredFormInfos.Add(typeof(Models.Version.VersionJournalContainerPartialContainerInfo));

            // Подложка для создания шаблонизированных простейших документов
            registeredFormInfos.Add(typeof(Models.BaseDocument.BaseDocumentInfo));

            // Порыв создания проекта из документа
            registeredFormInfos.Add(typeof(Models.Documents.CreateProjectButtonActionFormInfo));

            // Форма для работы с гипер-ссылками.
            registeredFormInfos.Add(typeof(Models.Properties.DocumentPropertiesActionFormInfo));

            //Форма поиска папок
            registeredFormInfos.Add(typeof(Models.Properties.HomeFolderFinderFormInfo));

            //Панель задач документов
            registeredFormInfos.Add(typeof(Models.TasksPanel.TasksPanelPartialFormInfo));

            //Обращения граждан
            registeredFormInfos.Add(typeof(Models.CitezenRequest.CitezenRequestPartialContainerInfo));

            // Напоминалки
            registeredFormInfos.Add(typeof(Models.Reminders.ReminderPartialFormInfo));

            //Связанные документы
            registeredFormInfos.Add(typeof(Models.LinkedDocuments.LinkedDocumentsContainerPartialContainerInfo));

            //Контрагенты
            registeredFormInfos.Add(typeof(Models.Kontragents.KontragentPartialFormInfo));

            // Runs after every Add above, so this module's form types come before any the base
            // adds to the same list; dropping this call would skip the base registrations.
            base.RegisterFormInfos(registeredFormInfos);
        }

        /// <summary>
        /// Регистрация секции Content
        /// </summary>
        /// <param name="contentLists">Cписок файлов для секции Content</param>
        public override void RegisterAdditionalContent(IList<string> contentLists)
        {
            //Регистрация иконки для папки регистрации
            _AddToList(contentLists, "Content.Images.DocumentRegistration_16x16.png");
            // Content paths go through _AddToList, not IList.Add as the form types above do, so
            // whatever that helper checks applies to every entry here.
            _AddToList(contentLists, "Content.Images.DocumentRegistration_add_16x16.png");

            //Регистрация иконок для окна подписания документа
            _AddToList(contentLists, "Content.Images.DocumentSignature_add_16x16.png");
            // The signature icon set holds a 16x16 add icon, a 48x48 add icon, a delete icon and a
            // plain icon, added in that order.
            _AddToList(contentLists, "Content.Images.DocumentSignature_add_48x48.png");
            _AddToList(contentLists, "Content.Images.DocumentSignature_delete_16x16.png");
            _AddToList(contentLists, "Content.Images.DocumentSignature_16x16.png");

            //Регистрация иконки рассылки документа
            _AddToList(contentLists, "Content.Images.Mailing_16x16.png");

            //Регистрация иконки резолюции
            _AddToList(contentLists, "Content.Images.Resolution_16x16.png");
            // Resolution icons follow the same pattern: a plain icon, a create icon and a delete
            // icon.
            _AddToList(contentLists, "Content.Images.CreateResolution_16x16.png");
            _AddToList(contentLists, "Content.Images.ResolutionDelete_16x16.png");

            //Регистрация иконки архива задач 
            _AddToList(contentLists, "Content.Images.TaskFolderOut_16x16.png");

            // Регистрация иконки контроля документа
            _AddToList(contentLists, "Content.Images.Controllable_16.png");
            // Apart from Controllable_16, the control icons are 34-pixel images.
            _AddToList(contentLists, "Content.Images.Certification_34.png");
            _AddToList(contentLists, "Content.Images.Control_34.png");
            _AddToList(contentLists, "Content.Images.DeleteFromControl_34.png");
            _AddToList(contentLists, "Content.Images.Unknown_34.png");

            // Регистрация иконки создания новой версии
            _AddToList(contentLists, "Content.Images.newVersion_16.png");
            // Information_48 is grouped with the new-version icon, but its name does not tie it to
            // versions.
            _AddToList(contentLists, "Content.Images.Information_48.png");

            // Регистрация иконки передачи документов
            _AddToList(contentLists, "Content.Images.image_transfer.png");

            // Регистрация иконки открытия проекта как документа.
            _AddToList(contentLists, "Content.Images.CreateProjectByThisDocument_16.png");

            // Регистрация иконки редактирования документа.
            _AddToList(contentLists, "Content.Images.text_rich_marked.png");

            // Регистрация иконки просмотра документа.
            _AddToList(contentLists, "Content.Images.view.png");

            // From here on, no comments mark what the entries are for. Their position in the list
            // only follows the order of these calls.
            _AddToList(contentLists, "Content.Images.node_16x16.png");



            _AddToList(contentLists, "Content.Images.Reminder_16x16.png");

            _AddToList(contentLists, "Content.Images.document.png");

            _AddToList(contentLists, "Content.Images.Add_links.png");

            _AddToList(contentLists, "Content.Images.paste.png");

            // Five mail-related images are added back to back; the list keeps them in this order.
            _AddToList(contentLists, "Content.Images.ImageMail.png");
            _AddToList(contentLists, "Content.Images.ImageMailWithAttach.png");
            _AddToList(contentLists, "Content.Images.mail_lock.png");
            _AddToList(contentLists, "Content.Images.MailDelete.png");
            _AddToList(contentLists, "Content.Images.MailNew.png");
            // Runs last, like the other overrides, so base content follows this module's images.
            base.RegisterAdditionalContent(contentLists);
        }

        /// <summary>
        /// Регистрация стилей
        /// </summary>
        /// <param name="styleLists">Список файлов стилей</param>
        public override void RegisterStyle(IList<string> styleLists)
        {
            // Only one stylesheet comes from this module, and it precedes anything the base adds.
            _AddToList(styleLists, "Content.css.EDMS.css");
            base.RegisterStyle(styleLists);
        }

        /// <summary>
        /// Регистрация js-скриптов
        /// </summary>
        /// <param name="scriptLists">Список js-скриптов</param>
        public override void RegisterScript(IList<string> scriptLists)
        {
            // The list gets EDMS.js first, then Localization.js, then DocumentSignatureWizzard.js,
            // then whatever the base adds; keep this order if loading depends on it.
            _AddToList(scriptLists, "Scripts.EDMS.js");
            _AddToList(scriptLists, "Scripts.Localization.js");
            _AddToList(scriptLists, "Scripts.DocumentSignatureWizzard.js");
            // The base call stays last so the base scripts follow this module's three.
            base.RegisterScript(scriptLists);
        }
    }
}
