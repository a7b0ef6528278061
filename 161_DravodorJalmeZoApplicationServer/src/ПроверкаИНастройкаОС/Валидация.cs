using System;
using System.Management;
using System.IO;
using System.Diagnostics;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ПроверкаИНастройкаОС
{
    /// <summary>
    /// Исключение, обозначающее, что сервер установлен на операционной системе,
    /// не удовлетворяющей требованиям к ПО.
    /// </summary>
    internal class ИсключениеОНесоответствииОСТребованиям : ApplicationException
    {
        public ИсключениеОНесоответствииОСТребованиям() : base() { }
        public ИсключениеОНесоответствииОСТребованиям(string текст) : base(текст) { }
        public ИсключениеОНесоответствииОСТребованиям(string текст, Exception вложенноеИсключение) : base(текст, вложенноеИсключение) { }
    }

    public class Валидация
    {
        public static void ВалидацияMSXML2()
        {
            // Major version 6 and above skip the check entirely.
            if (Environment.OSVersion.Version.Major >= 6) //для Vista и недалекого будущего (начиная с Windows 7)
                return; //она встроена по-умолчанию

            Trace.TraceInformation(Resource.String12);

            // Passes if msxml2.dll is in the system folder, or whenever the process is 64-bit
            // (pointer size 8), whatever the file's presence.
            bool системаСодержитMSXML2 = File.Exists(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.System), "msxml2.dll"))
                || IntPtr.Size > 4 //на 64-разрядных системах библиотеки MSXML3, MSXML4, MSXML6 нельзя использовать из 32-разрядных приложений
                ;

            if (системаСодержитMSXML2)
            {
                Trace.TraceInformation(Resource.String11);
            }
            else
            {
                Trace.TraceInformation(Resource.String10);
                // Throws with String9 after logging String10; String8 is logged only on success.
                throw new ApplicationException(Resource.String9);
            }

            Trace.TraceInformation(Resource.String8);
        }

        /// <summary>
        /// Таймаут запуска службы
        /// </summary>
        public static TimeSpan ТаймаутЗапускаСлужб = TimeSpan.FromMinutes(2);

        ///<Summary />
        public static string СообщениеОНевозможностиЗапускаСлужбы = Properties.LocalizableResources.OSServiceCouldNotBeStarted;
    }
}
