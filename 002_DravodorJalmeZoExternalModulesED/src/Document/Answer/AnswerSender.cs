using System;
using System.Net.Http;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.FromEDI;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Answer
{
    internal class AnswerSender : IAnswerSender
    {
        private HttpClient _HttpClient;

        public AnswerSender(HttpClient httpClient)
        {
            _HttpClient = httpClient;
        }


        public string SendAns(IncomingFromEDIDocument document,
            IDepartmentInfo depInfo,
            Nullable<long> docVer,
            string kvtBody,
            string signedXmlBody,
            string imageFileName,
            string signedImageFileBody,
            string[] attachmentsName,
            string[] signedAttachments,
            out long responseDocVer)
        {

            var request = new Request(depInfo.URL, _HttpClient);

            // A department without an encryption certificate cannot reply, so this fails early
            // with the department name in the message.
            if (depInfo.CryptingCertificate == null)
                throw new System.ApplicationException(string.Format(Resource.NotSelectedCertError, depInfo.Name));
            byte[] cert = depInfo.CryptingCertificate; // В БД сохраняется публичный ключ получателя (моя организация)
            // The private key is not checked for null here, unlike the certificate.
            byte[] privateKey = depInfo.CryptingPrivateKey;

            string responseURL;
            string errorText;
            // The certificate and private key are sent as Base64 text, together with the
            // department password.
            var result_operation = request.SendAns(
                /* P_FROM_EDRPOU */ depInfo.Edrpou /* Код ЄДРПОУ, від якого подається документ*/,
                /* P_FROM_DEPARTMENT */ string.Empty,
                /* P_TO_EDRPOU */ document.Edrpou /* Код ЄДРПОУ, кому адресований документ*/,
                /* P_TO_DEPARTMENT */ string.Empty,
                /* P_KVT */ kvtBody /* XML формата ККВТ в BASE64 форматі*/,
                /* P_SIGNED_XML */ signedXmlBody /* Електронний цифровий підпис потоку бінарних даних (вихідних даних) в BASE64 форматі*/,
                /* P_IMAGE_FILENAME */ imageFileName /* Назва файлу "Образ" документа з розширенням*/,
                /* P_IMAGE_FILE */ signedImageFileBody /* Файловий потік "Образа" (вихідних даних) в BASE64 форматі*/,
                /* P_FILE_NAME_LIST */ attachmentsName /* Масив назв документів-файлів додатків з розширенням*/,
                /* P_FILE_BODY_LIST */ signedAttachments /* Масив потокових даних (вихідних даних) файлів підписаних, що перелічени в атрибуті P_FILE_NAME_LIST, у форматі BASE64 */,
                /* REQUEST_PARENT_FILENAME */ document.UniqueFileName /* Ім'я документа, на який подається відповідь */,
                /* CHILD_FILE_VERS */ docVer,
                /* P_CERTIFICATE_KEY */ Convert.ToBase64String(cert) /* Відкритий ключ одержувача (сертифікат), в BASE64 форматі*/,
                /* P_PRIVATE_KEY */ Convert.ToBase64String(privateKey) /* Закритий ключ одержувача, в BASE64 форматі*/,
                /* P_PRIVATE_KEY_PASSWORD */ depInfo.Password /* Пароль до закритого ключа*/,
                out errorText /* Текст помилки, в іншому випадку пустий рядок*/,
                out responseURL /* Повне ім'я документа з номером версії*/,
                out responseDocVer /* Номер версії документа, до якого включені додатки, якщо не вказана, то версія не визначена (перша, або без додатків)*/);
            // Any nonzero code is a failure, and the error text is included in the message. When
            // the call fails, responseDocVer still holds whatever value the service returned.
            if (result_operation != 0)
                throw new System.ApplicationException(string.Format(Resource.ErrorReplyingDocumentText, errorText, result_operation));


            // The returned value is the full document name, including its version number.
            return responseURL;
        }

    }
}
