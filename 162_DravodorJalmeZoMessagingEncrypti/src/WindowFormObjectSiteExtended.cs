using System;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Certificates;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.FPK;
using Dravodor.FUIS.ErrorUI;
using System.Windows.Forms;
using Dravodor.JalmeZo.Messaging.CryptoPlugin;
using System.Text;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    /// <summary>
    /// расширенный класс WindowFormObjectSite для обеспечения асинхронного шифрования 
    /// писем и взаимодействия с плагинами шифрования
    /// </summary>
    public class WindowFormObjectSiteExtended : WindowFormObjectSite, IObjectSiteEncryption
    {
        #region IObjectSiteEncryption Members

        /// <summary>
        /// загрузчик сертификатов
        /// </summary>
        ICertificatesLoader _UserCertificatesLoader = null;

        /// <summary>
        /// расширенное описание ошибки
        /// </summary>
        string _ExtendedErrorMessage = null;

        /// <summary>
        /// Утанавливает загрузчик сертификатов
        /// </summary>
        public ICertificatesLoader CertificatesLoader
        {
            // SaveObject sets the loader back to null on every exit, so it has to be set again
            // before each save that encrypts through FPK.
            set { _UserCertificatesLoader = value; }
        }

        /// <summary>
        /// обертка над l_encryption_methods
        /// </summary>
        EMLCrypted _EMLCrypted = null;

        #endregion

        /// <summary>
        /// конструктор
        /// </summary>
        public WindowFormObjectSiteExtended(IWindowForm windowForm, IObjectHolder objectHolder)
            : base(windowForm, objectHolder)
        {
        }

        #region Private Method

        /// <summary>
        /// обработчик кнопки "СОХРАНИТЬ"
        /// </summary>
        /// <returns>status операции</returns>
        public override ActionStatus SaveObject()
        {
            // The save is refused before anything is written. With SaveEncrypted off, a message
            // that carries plugin options but is not being encrypted now cannot be saved.
            if (!NeedToEncryptMessage)
            { //Криптовывать не надо
                if ((!Settings.Default.SaveEncrypted) &&
                    base.ObjectHolder[CryptedMessage.PluginOptionsTag].Exists)
                {
                    MessageBox.Show(Resource.UnableToSaveCryptedMessages,
                        "BrimeTro", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return ActionStatus.Failed;
                }
            }

            try
            {
                ActionStatus result = base.SaveObject();
                // The flag is read again after base.SaveObject, because the SaveChanges override
                // clears it once encryption has run; in that case the base result is returned as
                // is.
                if (!NeedToEncryptMessage)
                { //Криптовывать не надо - это конец
                    return result;
                }

                // Encryption is skipped when the base save failed. The holder's own SaveChanges
                // completes the save only after encryption succeeds.
                if (
                        (result != ActionStatus.Failed)
                        && _DoEncryptMessage()
                    )
                { //Криптование не показало ошибок - можно завершить транзакцию
                    base.ObjectHolder.SaveChanges();
                    return result;
                }
            }
            finally
            {
                //Корректный выход их сохранения - отмечаем общую транзакцию
                NeedToEncryptMessage = false;
                // The flag and the loader are reset on every exit, exceptions included, so nothing
                // carries over into the next save.
                _UserCertificatesLoader = null;
            }

            //Отмечаем ошибку операции сохранения
            return ActionStatus.Failed;
        }

        public bool InitializeEncryption(string address, AddressDescription from, AddressDescription[] to)
        {
            // S/MIME and PGP options go to the EML wrapper, which makes the provider with the user's keys now; the
            // native plug-ins' options go to FPK.
            _EMLCrypted = new EMLCrypted(base.ObjectHolder);
            if (_EMLCrypted.IsActive)
                return _EMLCrypted.Prepare(address, to);
            _FPKPrepareEncryption(from, to);
            return NeedToEncryptMessage;
        }

        protected override bool SaveObjectInTransaction
        {
            // While encryption is pending, the base save runs outside the folder transaction.
            // SaveObject then calls ObjectHolder.SaveChanges itself after encrypting.
            get
            {
                //Если мы не собираемся криптовать письмо, то
                //Сохранение завершим папочной транзакцией
                return !NeedToEncryptMessage;
            }
        }

        /// <summary>
        /// обрабатывает входящее событие "сохранить объект"
        /// </summary>
        protected override ActionStatus SavePersistObject()
        {
            // OK in the dialog lets the save go on, while Cancel or closing it aborts with
            // asError. The dialog appears only when the EML wrapper exists, is not active and
            // messages are pending.
            if (_EMLCrypted != null && //Если криптованием занимается EML
                !_EMLCrypted.IsActive && //и EML еще не активен, значит он загружен только отображением чужих сообщений
                NeedToShowMessages && //и значит, что-то пошло не так
                (DialogResult.OK != MessageBox.Show(string.Format(
                    "{0}{1}{2}",
                    Resource.SomeAdressesCertifError,
                    Environment.NewLine,
                    _ExtendedErrorMessage),
                    "JalmeZo",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Error))
                ) // показываем форму с ошибкой и спрашиваем разрешения на дальнейшее сохранение
            {
                // отменяем дальнейшее сохранение
                return ActionStatus.Failed;
            }

            return base.SavePersistObject();
        }

        /// <summary>
        /// выполняет действия перед склдыванием заданий криптования в очередь
        /// </summary>
        /// <param name="from">отправитель</param>
        /// <param name="to">получатели</param>
        private void _FPKPrepareEncryption(AddressDescription from, AddressDescription[] to)
        {
            try
            {
                //Сообщаем плагину FPK handle окна, в котором проходит вызов плагина
                if (_WindowForm != null && _WindowForm.Form != null)
                    FPKCrypted.ContextWindow = _WindowForm.Form.Handle;

                //загружаем сертификаты
                switch (CryptoProvidersHelper.ProviderName)
                {
                    case "generic_provider_syderio.dll":
                        _UserCertificatesLoader = new ServerCertificatesLoader();
                        break;
                    default:
                        _UserCertificatesLoader = new UserCertificatesLoader();
                        break;
                }


                _UserCertificatesLoader.Load(base.ObjectHolder, from, to);


                //Начинаем операцию
                FPKCrypted.PrepareEncryptObject(base.ObjectHolder, _UserCertificatesLoader);

                NeedToShowMessages = false;

                if (_UserCertificatesLoader.ProblemCertificates.Count != 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var item in _UserCertificatesLoader.ProblemCertificates)
                    {
                        if (!string.IsNullOrEmpty(sb.ToString()))
                            sb.AppendLine();
                        sb.AppendFormat("{0}: ", Resource.Address);
                        if (!string.IsNullOrEmpty(item.Address.Name))
                            sb.Append(item.Address.Name);
                        else
                            sb.Append(item.Address.Address);
                        sb.AppendLine();
                        if (item.CertificatesErrorDescription.Count == 0)
                        {
                            sb.AppendFormat("{0}: ", Resource.Error);
                            sb.Append(Resource.CertificateIdNotFound);
                            sb.AppendLine();
                        }
                        else
                        {
                            foreach (var err in item.CertificatesErrorDescription)
                            {
                                sb.AppendFormat("\t{0}: ", Resource.Identifier);
                                sb.Append(err.Key);
                                sb.AppendLine();
                                sb.AppendFormat("\t{0}: ", Resource.Error);
                                sb.Append(err.Value);
                                sb.AppendLine();
                            }
                        }
                    }

                    _ExtendedErrorMessage = sb.ToString();
                    if (!string.IsNullOrEmpty(_ExtendedErrorMessage))
                        NeedToShowMessages = true;
                    return;
                }
                else if (_UserCertificatesLoader.RecipientsAdressesErrorsDescriptions.Count != 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var item in _UserCertificatesLoader.RecipientsAdressesErrorsDescriptions)
                    {
                        if (!string.IsNullOrEmpty(sb.ToString()))
                            sb.AppendLine();

                        sb.AppendFormat(Resource.AddressError, item.Key, item.Value);
                    }

                    _ExtendedErrorMessage = sb.ToString();
                    if (!string.IsNullOrEmpty(_ExtendedErrorMessage))
                        NeedToShowMessages = true;
                }
            }
            catch (FPKCryptedException exc)
            {
                NeedToEncryptMessage = false;

                bool printMessage = true;
                //Получаем тип ошибки
                if (null != exc.ErrorInfo)
                {
                    if (exc.ErrorInfo.ResultCode == -12 ||
                        exc.ErrorInfo.ResultCode == -14) // пропускаем подсказки об ошибке, когда zip.ключ или ключ подписи испорчены.
                        printMessage = false;
                }

                if (printMessage)
                    _ExtendedErrorMessage = exc.ToString();
            }
        }

        protected override void OnAfterSaveFailed()
        {
            base.OnAfterSaveFailed();

            // The text is cleared so that a later save does not show this attempt's error in
            // SavePersistObject.
            if (!string.IsNullOrEmpty(_ExtendedErrorMessage))
                _ExtendedErrorMessage = string.Empty;
        }

        protected override bool SaveChanges()
        {
            if (NeedToEncryptMessage)
            {
                // base.SaveChanges runs only if encryption succeeded, so nothing is saved
                // unencrypted after a failed encryption.
                return _DoEncryptMessage() && base.SaveChanges();
            }

            return base.SaveChanges();
        }

        /// <summary>
        /// Returns true only when encryption was pending and completed. It returns false when
        /// nothing was pending or an FPKCryptedException was caught; other exceptions propagate.
        /// </summary>
        private bool _DoEncryptMessage()
        {
            try
            {
                if (NeedToEncryptMessage)
                {
                    // The flag is cleared even when encryption throws, so a later SaveChanges
                    // saves without encrypting again.
                    try
                    {
                        //Шифрование бинарных данных и электронная подпись.
                        if (_EMLCrypted != null && _EMLCrypted.IsActive)
                        {
                            _EMLCrypted.EncryptObject(base.ObjectHolder);
                        }
                        else
                        {
                            // The FPK path uses the loader set through CertificatesLoader.
                            FPKCrypted.EncryptObject(base.ObjectHolder, _UserCertificatesLoader);
                        }

                        return true;

                    }
                    finally
                    {
                        //Шифрование чего-либо уже производилось
                        NeedToEncryptMessage = false;
                    }
                }
            }
            catch (FPKCryptedException exc)
            {
                bool printMessage = true;
                //Получаем тип ошибки
                if (null != exc.ErrorInfo)
                {
                    // The error is shown unless ResultCode is -12 or -14; those codes are
                    // dropped silently and the method returns false.
                    if (exc.ErrorInfo.ResultCode == -12 ||
                        exc.ErrorInfo.ResultCode == -14) // пропускаем подсказки об ошибке, когда zip.ключ или ключ подписи испорчены.
                        printMessage = false;
                }

                if (printMessage)
                    ExceptionForm.ShowException(exc, "BrimeTro");
            }

            return false;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Defaults to false. SaveObject and _DoEncryptMessage both reset it, so it must be set
        /// before each save that should encrypt.
        /// </summary>
        public bool NeedToEncryptMessage
        {
            get;
            set;
        }

        #endregion
    }
}
