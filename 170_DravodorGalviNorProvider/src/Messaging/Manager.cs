namespace Dravodor.GalviNor.Provider.Messaging
{
    using System;
    using Dravodor.GalviNor.Provider.FPKProcessor;
    using Dravodor.GalviNor.Provider.Ini;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Entry point for handing FPK packages to the mail-exchange engine through the GalviNor Queue
    /// folder and for collecting waiting packages per mailbox.
    /// </summary>
    public static class Manager
    {
        /// <summary>
        /// When true, the engine is told only the file name of a saved FPK, not its full path, so
        /// the engine resolves it inside the queue folder.
        /// </summary>
        private static bool _SendOnlyFPKName = true;

        /// <summary>
        /// Возвращает абсолютный путь к папке GalviNor Queue: в ней должны лежать FPK для отправки
        /// </summary>
        public static string GetQueueFolder()
        {
            var QueueFolderPath = ProcessorStarter.QueueFolderPath;
            return QueueFolderPath;
        }

        /// <summary>
        /// Отправляет сообщение <paramref name="pathToFPK"/>. Сообщение должно быть в папке GalviNor Queue
        /// </summary>
        /// <param name="APFName">Имя АРФ/Сервиса/Плагина/Библиотеки</param>
        /// <param name="mailBoxName">Имя почтового ящика</param>
        /// <param name="pathToFPK">Путь к FPK</param>
        public static void Send(string APFName, string mailBoxName, string pathToFPK)
        {
            int id = 0;
            // The id passed to the engine is always 0 here; the path must already point into the
            // queue folder.
            ProcessorStarter.NewFPK(mailBoxName, APFName, pathToFPK, id);
        }

        /// <summary>
        /// Отправляет FPK. 
        /// </summary>
        /// <param name="APFName">Имя АРФ/Сервиса/Плагина/Библиотеки</param>
        /// <param name="mailBoxName">Имя почтового ящика</param>
        /// <param name="fpk">FPK</param>
        /// <param name="headersFilePath">Путь к файлу заголовков</param>
        /// <param name="queueFolderPath">Путь к папке GalviNor Queue</param>
        /// <exception cref="ArgumentException">У <paramref name="fpk"/> не указан отправитель или у <paramref name="fpk"/>
        /// не указано ни одного адресата. <paramref name="queueFolderPath"/> равен нулю.</exception>
        /// <returns>Идентификатор FPK</returns>
        /// <remarks>У <paramref name="fpk"/> должен быть указан отправитель и хотя бы одно получатель: в качестве получателей может быть указано
        /// одно или совместно несколько из следующих полей: To, CC и BCC.</remarks>
        public static string Send(string APFName, string mailBoxName, FPK fpk, string headersFilePath, string queueFolderPath)
        {
            // Validation runs before anything is written, so a rejected FPK leaves no file in the
            // queue folder.
            if (string.IsNullOrEmpty(fpk.Sender))
            {
                throw new ArgumentException("Sender not specified.");
            }

            // Any one of To, CC or BCC is enough; only all three empty is rejected.
            if (fpk.To.Count == 0 && fpk.BCC.Count == 0 && fpk.CC.Count == 0)
            {
                throw new ArgumentException("Recipients not specified.");
            }

            if (string.IsNullOrEmpty(queueFolderPath))
            {
                throw new ArgumentException("GalviNor Queue folder not specified", "queueFolderPath");
            }

            // SaveTo writes the package into the queue folder and returns where it was written;
            // that path is what gets reported to the engine.
            string path = fpk.SaveTo(queueFolderPath, headersFilePath);
            string pathToFPK = path;
            // The ID is read after saving, since the returned value is taken from the saved
            // package.
            string fpkID = fpk.ID;
            if (_SendOnlyFPKName)
            {
                pathToFPK = Path.GetFileName(path);
                // If the saved path yields no file name (for example it ends in a separator), the
                // full path is sent instead so the engine never gets an empty name.
                if (string.IsNullOrEmpty(pathToFPK))
                {
                    pathToFPK = path;
                }
            }

            Manager.Send(APFName, mailBoxName, pathToFPK);

            return fpkID;
        }

        /// <summary>
        /// Returns one array per account, in the same order as accountNames; an account with
        /// nothing waiting gets an empty array, never null.
        /// </summary>
        public static FPK[][] Receive(params string[] accountNames)
        {
            FPK[][] result = new FPK[accountNames.Length][];

            for (int i = 0; i < accountNames.Length; i++)
            {
                string[] statusMessages = null;
                // The caller name is unique per managed thread, so calls from different threads
                // report under different names.
                string APFName = "APF_FMP_" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                int count = 0;
                count = ProcessorStarter.GetMessageForSend(accountNames[i], APFName, out statusMessages);
                // Both a positive count and non-null status messages are required; otherwise the
                // account is treated as empty.
                if ((count > 0) && (statusMessages != null))
                {
                    QueueManager.ReportSendReportCode code =
                        QueueManager.ReportSendReportCode.TCPAPF_OK;

                    try
                    {

                        // If a step below throws, result[i] keeps this array with its later slots
                        // still null.
                        FPK[] receivedFPKs = result[i] = new FPK[Math.Max(0, count)];

                        for (int j = 0; j < count; j++)
                        {
                            string queueFolderPath = ProcessorStarter.QueueFolderPath;
                            receivedFPKs[j] = new FPK(queueFolderPath);
                            // Each package is acknowledged individually with its own status
                            // message; statusMessages must hold at least count entries.
                            ProcessorStarter.ReportSend(accountNames[i], APFName, statusMessages[j], code.ToString());
                        }
                    }
                    catch
                    {
                        // Any failure while building or acknowledging switches the final report to
                        // the error code; the exception itself is not rethrown.
                        code = QueueManager.ReportSendReportCode.TCPAPF_ERRREAD;
                    }
                    finally
                    {
                        // A closing report with an empty status message is always sent, carrying
                        // success or the error code from the catch.
                        ProcessorStarter.ReportSend(accountNames[i], APFName, string.Empty, code.ToString());
                    }
                }
                else
                {
                    result[i] = new FPK[0];
                }
            }

            return result;
        }
    }
}
