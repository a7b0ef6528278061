using System;
using System.Net.Http;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.FromEDI;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Kvt
{
    internal class KvtMaker : IKvtMaker
    {
        private HttpClient _HttpClient;

        // ********* CONSTRUCTORS ************************************************************
        public KvtMaker(HttpClient httpClient)
        {
            _HttpClient = httpClient;
        }


        public byte[] MakeKvt(
            IncomingFromEDIDocument docInfo,
            IDepartmentInfo depInfo,
            KvtTypes kvtType,
            string rejectText)
        {
            // The receipt kind is passed to the service as the numeric value of the enum, so
            // changing the enum values changes the request.
            int kvtKind = (int)kvtType;

            var request = new Request(depInfo.URL, _HttpClient);

            // Receipts are always requested unencrypted, so the certificate and private key are
            // sent as empty strings.
            var isConfidential = false;
            var certificate = string.Empty;
            var privateKey = string.Empty;

            string kvtBody;
            string errorTest;

            // The service is reached at the department's URL through the shared HttpClient, and it
            // reports results through a status code and out parameters.
            var resultOperation = request.MakeKvt(
                                /* regNumber */  docInfo.RegNumber      /* Реєстраційний номер документа, для якого сформовано КВТ*/,
                                /* docTypeCode */  docInfo.DocCharCode     /* Код типу документа REGISTRATION_NUMBER_HEADER*/,
                                /* idAuthor */  depInfo.Edrpou /*P_FROM_EDRPOU*/  /* Код ЄДРПОУ, від якого подається документ*/,
                                /* departmentCodeSource */  string.Empty,
                                /* idDestination */  docInfo.Edrpou      /* Код ЄДРПОУ, якому адресований документ*/,
                                /* departmentCodeDestination */  string.Empty,
                                /* docName */  docInfo.UniqueFileName  /* Ім'я документа з розширенням*/,
                                /* actionKind */  kvtKind             /* Вид дії з документом*/,
                                /* errorText */  rejectText              /* Текст з причиною відхилення, коментарі*/,
                                /* subject */  docInfo.Name            /* Тема листування*/,
                                /* encryption */  isConfidential          /* Признак шифровки документа: 0-не шифрованый, 1-шифрованный*/,
                                /* certificateKey */  certificate             /* Открытый ключ получателя (сертификат) в BASE64 формате */,
                                /* privateKey */  privateKey,             /* Закрытый ключ отправителя в BASE64 формате */
                                /* privateKeyPassword */  depInfo.Password,
                                out errorTest,
                                out kvtBody);
            // Any nonzero code is a failure, and the message includes both the service's error
            // text and the code.
            if (resultOperation != 0)
                throw new System.ApplicationException(string.Format(Resource.ErrorCreateReceiptText, errorTest, resultOperation));


            // The receipt body comes back as Base64, and this throws FormatException if the text
            // is not valid Base64.
            var kvtBodyBytes = Convert.FromBase64String(kvtBody);
            return kvtBodyBytes;
        }


    }
}
