using Dravodor.JalmeZo.ApplicationServer;



namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter
{
    internal class SyderioErrorMessage
    {

        //int basiccrtverify(unsigned char *serCrt/*буфер сертифікату*/, unsigned int cLen/*довжина сертифікату*/,
        //                   unsigned char *serRootCrt/*буфер кореня ланцюжка (root ДКЕ)*/, unsigned int rootLen/*довжина кореня*/);

        //Результат повертає 0 при позитивній відповіді на перевірці
        //Коди повідомлень наступні:

        //0 – Сертифікат перевірено успішно
        //-1 – Помилка декодування сертифікату
        //-2 – Помилка декодування сертифікату ЦСК (якщо він є у serCrt)
        //-3 – Помилка погодження сертифікатів (Сертифікат та сертифікат ЦСК не погоджуються )
        //-4 – Сертифікат не є актуальним (закінчився термін дії сертифікату)
        //-5 – Сертифікат не підписано ЦСК (не вірний підпис (екв. програмна помилка алгоритму прав.центру)   
        //-6 – Цифровий підпис невірний

        //4    перевірка переліку відкликаних сертифікатів.

        //int verifystatuscrl(unsigned char *serCrt/*буфер сертифікату*/, unsigned int cLen/*довжина сертифікату*/,
        //            unsigned char *serCRL/*буфер переліку відкликаних сертифікатів(DER)*/, unsigned int serCrlLen/*довжина CRLа*/,
        //            unsigned char *serRootCrt/*буфер кореня ланцюжка (root ДКЕ)*/, unsigned int rootLen/*довжина кореня*/,
        //            int* ocspResponseCode/*код відповіді*/);
        //Результат повертає відповідний код
        //1 – Сертифікат відкликано
        //2 – Сертифікат оновлени\ призупинено
        //-1 – Перелік відкликаних сертифікатів ( CRL ) не є актуальним
        //-2 – Недійсний перелік відкликаних сертифікатів (невірний підпис, помилка у форматі(програмна помилка))
        //0 – Сертифікат не відкликано
        //Код операції OCSP знаходиться в ocspResponseCode (код повертається у будь-якому випадку перевірки, навіть якщо повертається помилка перевірки чи валідації)

        public static string GetMessage(int resultCode, SyderioFunction functionType, Sertificate cert)
        {
            string result = string.Format("Код: {0}, {1}, id={2}", resultCode, cert.Address, cert.Id);
            string exceptionMessage = string.Empty;
            if (functionType == SyderioFunction.basiccrtverify)
            {
                switch (resultCode)
                {
                    case 0: exceptionMessage = "Сертифікат перевірено успішно"; break;
                    case -1: exceptionMessage = "Помилка декодування сертифікату"; break;
                    case -2: exceptionMessage = "Помилка декодування сертифікату ЦСК"; break;
                    case -3: exceptionMessage = "Помилка погодження сертифікатів"; break;
                    case -4: exceptionMessage = "Сертифікат не є актуальним"; break;
                    case -5: exceptionMessage = "Сертифікат не підписано ЦСК"; break;
                    case -6: exceptionMessage = "Цифровий підпис невірний"; break;
                }
            }
            else if (functionType == SyderioFunction.verifystatuscrl)
            {
                switch (resultCode)
                {
                    case 1: exceptionMessage = "Сертифікат відкликано"; break;
                    case 2: exceptionMessage = "Сертифікат блоковано"; break;
                    case -1: exceptionMessage = "Перелік відкликаних сертифікатів не є актуальним"; break;
                    case -2: exceptionMessage = "Недійсний перелік відкликаних сертифікатів"; break;
                }
            }
            if (!string.IsNullOrWhiteSpace(exceptionMessage))
            {
                result = string.Format("{0} ({1})", exceptionMessage, result);
            }


            return result;
        }

    }
}
