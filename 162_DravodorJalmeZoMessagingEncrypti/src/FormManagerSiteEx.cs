using System;

using System.Net.Mail;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    /// <summary>
    /// Расширение FormManagerSite
    /// </summary>
    /// <remarks>
    /// Данный класс является расширением для FormManagerSite. Используется для получения объекта из системы. А именно, данный класс определяет
    /// является ли получаемый объект зашифрованным сообщением, в таком случае выполняет расшифровку объекта средствами FPK плагина.
    /// </remarks>
    public class FormManagerSiteEx : IFormManagerSite
    {
        #region Поля

        /// <summary>
        /// Скрытое поле для свойства <see cref="ViewSite"/>
        /// </summary>
        private IViewSite _ViewSite;

        /// <summary>
        /// дефолтный FormManagerSite который был установлен в системе до FormManagerSiteEx
        /// </summary>
        private IFormManagerSite _DefaultFormManagerSite;

        /// <summary>
        /// Константа, константа используемая для обозначения зашифрованного FPK-сообщения
        /// </summary>
        private const string MessageClassSecured = "ipm.note.secure";

        #endregion Поля

        /// <summary>
        /// Конструкток класа FormManagerSiteEx
        /// </summary>
        /// <param name="defaultFormManagerSite">дефолтный FormManagerSite который был установлен в системе до FormManagerSiteEx</param>
        public FormManagerSiteEx(IFormManagerSite defaultFormManagerSite)
        {
            // The previous site is kept so every call this class does not handle is passed down
            // the chain unchanged.
            _DefaultFormManagerSite = defaultFormManagerSite;
            // The view site is copied from the wrapped site so OpenObject can reach the current
            // form before ResetViewSite is ever called.
            _ViewSite = defaultFormManagerSite.ViewSite;
        }

        /// <summary>
        /// Метод определяет является ли сообщение зашифрованным
        /// </summary>
        /// <param name="newObjectHolder">Объект сообщения.</param>
        /// <param name="session">Открытая сессия.</param>
        /// <param name="objectOID">Объект-идентификатор сообщения.</param>
        /// <returns>Необходимый объект.</returns>
        private IObjectHolder _DetectEncryptionType(IObjectHolder newObjectHolder, IJalmeZoSession session, OID objectOID)
        {
            // Если сообщение не является зашифрованным, тогда просто формируется выдается вызов далее, по цепочке
            if (!newObjectHolder.Category.IsOrInheritedFrom(ApplicationServer.Messaging.Schema.Message.CategoryOID))
            {
                // Objects outside the message category are reopened through the previous site, so
                // the holder opened by OpenObject is not what is returned.
                return _DefaultFormManagerSite.OpenObject(session, objectOID);
            }

            // Формируются параметры
            IPropertyValueHolder[][] propertyValuesArray = ((ISessionHolder)newObjectHolder).Session.GetObjectsProperties
                (new OID[] { newObjectHolder.Id },
                new DS.TPropertyTag[] {
                ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS,
                ApplicationServer.Messaging.Schema.AdditionalPropertyTags.EncryptionPropery.Tag,
                ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_CLASS });
            // Values come back in the order of the tag array: index 0 is attachments, 1 is the
            // encryption flag, 2 is the message class. Reordering the tags means reordering these
            // three lines.
            IPropertyValueHolder propertyValueHolderAttachments = propertyValuesArray[0][0];
            IPropertyValueHolder propertyValueHolderEncryptionProperty = propertyValuesArray[0][1];
            IPropertyValueHolder propertyValueHolderMessageClass = propertyValuesArray[0][2];

            // Если данные параметров не выдовлетворяют условиям, будет произведен вызов далее по иерархии
            if (!propertyValueHolderAttachments.Exists || !propertyValueHolderEncryptionProperty.Exists ||
                propertyValueHolderEncryptionProperty.Property.GetlVal() == 0 || !propertyValueHolderMessageClass.Exists ||
                !propertyValueHolderMessageClass.Property.GetstrVal().ToLower().Contains(MessageClassSecured))
            {
                // A message goes on to decryption only when all three properties exist, the
                // encryption flag is non-zero and the lower-cased class contains the secured class
                // string; any other case falls back to the previous site.
                return _DefaultFormManagerSite.OpenObject(session, objectOID);
            }
            // Display names are matched to attachment ids by position, so both arrays must stay
            // the same length and order.
            OID[] attachmentIds = propertyValueHolderAttachments.Property.GetMVoidVal();
            string[] displayNames = session.GetObjectsDisplayNames(attachmentIds);
            OID fpkAttachmentId = ApplicationServer.Converters.OID.Unspecified;
            OID emlAttachmentId = ApplicationServer.Converters.OID.Unspecified;
            // The loop stops once both an original.fpk and an original.eml attachment have been
            // found, so a message with both gets both ids set regardless of their order.
            for (int i = 0; i < displayNames.Length; i++)
            {
                if (string.Equals(displayNames[i], "original.fpk", StringComparison.OrdinalIgnoreCase))
                {
                    fpkAttachmentId = attachmentIds[i];
                    if (!emlAttachmentId.IsEmptyOrUnspecified())
                        break;
                }

                if (string.Equals(displayNames[i], "original.eml", StringComparison.OrdinalIgnoreCase))
                {
                    emlAttachmentId = attachmentIds[i];
                    if (!fpkAttachmentId.IsEmptyOrUnspecified())
                        break;
                }
            }

            // The FPK path runs before the EML path; if a decryptor returns false, the code falls
            // through to the next step instead of failing.
            if (!fpkAttachmentId.IsEmptyOrUnspecified())
            {
                if (FPK.FPKCrypted.DecryptObject(newObjectHolder, fpkAttachmentId))
                {
                    return newObjectHolder;
                }
            }

            if (!emlAttachmentId.IsEmptyOrUnspecified())
            {
                if (EML.EMLCrypted.DecryptObject(newObjectHolder, emlAttachmentId))
                {
                    return newObjectHolder;
                }
            }

            // When neither decryptor succeeds, the message is opened as it is stored.
            return _DefaultFormManagerSite.OpenObject(session, objectOID);
        }

        #region IFormManagerSite Members

        /// <summary>
        /// Метод выполняет открытие объекта 
        /// </summary>
        /// <param name="session">Открытая сессия.</param>
        /// <param name="objectOID">Объект-идентификатор сообщения.</param>
        /// <returns>Объект (обычный) или расшифрованный.</returns>
        public IObjectHolder OpenObject(IJalmeZoSession session, OID objectOID)
        {
            try
            {
                IObjectHolder newObjectHolder = session.OpenObject(objectOID);

                // Формируется Handle текущей формы
                if (_ViewSite != null)
                {
                    Control control = _ViewSite.ContextForm as Control;
                    if (control != null)
                    {
                        // The form handle is passed to the FPK code before decryption so its
                        // dialogs have an owner window; without a form that is a Control, the
                        // previous handle stays set.
                        FPK.FPKCrypted.ContextWindow = control.Handle;
                    }
                }

                return _DetectEncryptionType(newObjectHolder, session, objectOID);
            }
            #region Обработка исключений
            catch (Exception e)
            {
                // Errors are shown by default; the checks below only silence certain errors, and
                // none of them forces a dialog.
                bool showMessageBox = true;

                // Код ошибки при расшифровании письма - ошибка не "безотносительна".
                // И даже если запрошенное трактуется, как ошибка, данное письмо
                // не должно быть выведено именно таким образом.
                if (e is FPKCryptedException)
                {
                    FPKCryptedException fpkCryptedException = e as FPKCryptedException;
                    if (fpkCryptedException.ErrorInfo != null)
                    {
                        // Result codes -12 (cancelled) and -14 (already shown) are silenced;
                        // every other decryption code is shown. An FPKCryptedException without
                        // ErrorInfo is always shown.
                        if (fpkCryptedException.ErrorInfo.ResultCode == -12 ||
                            fpkCryptedException.ErrorInfo.ResultCode == -14)
                        {
                            showMessageBox = false;
                        }
                    }
                }

                if (e is Dravodor.GalviNor.Provider.Messaging.FPKException)
                {
                    Dravodor.GalviNor.Provider.Messaging.FPKException fpkCryptedException = e as Dravodor.GalviNor.Provider.Messaging.FPKException;
                    if (fpkCryptedException.ErrorCode == -12 ||
                        fpkCryptedException.ErrorCode == -14)
                    {
                        showMessageBox = false;
                    }
                }

                // если сообщение вывести не удалось, так как ошибка 
                // неблагонадёжна - это COM_FAILURE - т.е. сбой RCP-системы.
                if (e is omg.org.CORBA.COMM_FAILURE)
                {
                    // Communication failures with the server are never shown in a dialog.
                    showMessageBox = false;
                }

                if (showMessageBox)
                {
                    FUIS.ErrorUI.ExceptionForm.ShowException(e, ApplicationServer.ProductName.Name);
                }

                // After any failure the object is reopened through the previous site, and the
                // exception text is attached as its decryption result, so the check status command
                // can show it later. If this second open throws, the exception leaves the method.
                IObjectHolder oh = _DefaultFormManagerSite.OpenObject(session, objectOID);
                FPK.FPKCrypted.SetDecryptionInformation(oh, new string[] { e.Message });
                return oh;
            }
            #endregion Обработка исключений
        }

        /// <summary>
        /// Возвращает колелкцию строк почтовых адресов
        /// </summary>
        /// <param name="emailAddresses">адреса через ;</param>
        /// <returns>коллекция строк почтовых адресов</returns>
        private MailAddressCollection _CreateMailAddressCollection(string[] emailAddresses)
        {
            MailAddressCollection addresses = new MailAddressCollection();
            for (int i = 0; i < emailAddresses.Length; i++)
            {
                // Each entry may hold several addresses separated by ';'. An empty piece, for
                // example from a trailing ';', is passed to MailAddressCollection.Add, which
                // rejects it with an exception.
                string[] mails = emailAddresses[i].Split(';');
                for (int j = 0; j < mails.Length; j++)
                {
                    addresses.Add(mails[j]);
                }
            }

            return addresses;
        }

        #region IFormManagerSite Members

        /// <summary>
        /// Метод предназначен для открытия формы.
        /// </summary>
        /// <param name="customFormCategory">Описание объекта. <remarks>
        /// Описание может быть как описание категории customApp.system.object
        /// так и описание произвольного объекта через его идентификатор (ObjectId).
        /// В случае если описание задано при помощи ObjectId используется форма
        /// также указанная в описании объекта (форма для объекта), иначе
        /// описание категории используется для отображения формы (форма для категории).</remarks></param>
        /// <param name="formContext">Контекст, в котором необходимо открыть форму.</param>
        /// <param name="parentForm">Форма-родитель, если null - форма отображается относительно активной формы.</param>
        /// <returns>Интерфейс Windows формы.</returns>
        public IWindowForm OpenForm(ICategoryDescriptionHolder customFormCategory, FormContext formContext, IForm parentForm)
        {
            return _DefaultFormManagerSite.OpenForm(customFormCategory, formContext, parentForm);
        }

        /// <summary>
        /// Свойство для получения ISite для ViewForm. Не может возвращать null.
        /// Будет запрошено только однажды перед открытием первой формы.
        /// </summary>
        public IViewSite ViewSite
        {
            get
            {
                return _ViewSite;
            }
        }

        /// <summary>
        /// Метод для возращения IObjectSite для данной формы.
        /// </summary>
        /// <param name="persist">Ссылка на IPersistObject.</param>
        /// <param name="openedObject">Объект для открытия.</param>
        /// <param name="objectSite">Ссылка на IObjectSite для данной формы.</param>
        public void GetObjectSite(IPersistObject persist, IObjectHolder openedObject, out IObjectSite objectSite)
        {
            // The as cast gives null when persist is not an IWindowForm; that null is passed on to
            // the site.
            objectSite = new WindowFormObjectSiteExtended((object)persist as IWindowForm, openedObject);
        }

        /// <summary>
        /// Метод создаёт новый объект и возвращает IObjectSite для него.
        /// </summary>
        /// <param name="newObjectCategoryDescription">Описание категории создаваемого объекта.</param>
        /// <param name="persist">Ссылка на IPersistObject.</param>
        /// <param name="parentObject">Родительский объект.</param>
        /// <param name="containerAttribute">Атрибут-контейнер родительского объекта.</param>
        /// <param name="createdObject">Созданный объект.</param>
        /// <param name="objectSite">Ссылка на IObjectSite для данной формы.</param>
        public void GetNewObjectSite(ICategoryDescriptionHolder newObjectCategoryDescription, IPersistObject persist, IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, out IObjectHolder createdObject, out IObjectSite objectSite)
        {
            createdObject = parentObject.CreateObject(containerAttribute, newObjectCategoryDescription);
            objectSite = new WindowFormObjectSiteExtended((object)persist as IWindowForm, createdObject);
        }

        /// <summary>
        /// Метод переустанавливает ViewSite.
        /// </summary>
        /// <param name="viewSite">Новый ViewSite.</param>
        public void ResetViewSite(IViewSite viewSite)
        {
            // The previous site is reset first so both sites in the chain point at the same view
            // site.
            _DefaultFormManagerSite.ResetViewSite(viewSite);
            _ViewSite = viewSite;
        }

        #endregion

        #endregion
    }
}
