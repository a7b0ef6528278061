/*
 * Runs the signature processor executable to extract the signer's name from a signature body.
 * Perform wraps the body in a Signature object and serializes it as sign.xml in a fresh temp
 * folder. It then starts the processor from its install folder with an -extrsignername switch
 * pointing at that file and reads the first output line as the name. The temp folder is removed
 * whatever the outcome.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.Sign;
using Dravodor.JalmeZo.DigitalSignature.Processor;
using Dravodor.TemplateLibrary.IO;
using System;
using String = System.String;
using System.IO;
using System.Linq;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.Sign
{
    /// <summary>
    /// Запуск процесса-обработчика электронной подписи 
    /// </summary>
    internal class StarterSignerExtr
    {
        #region constructor
        public StarterSignerExtr()
        {
        }
        #endregion

        /// <summary>
        /// Запуск процесса-обработчика электронной подписи 
        /// </summary>
        /// <param name="signatureBody">тело цифровой подписи</param>
        /// <param name="errorDescr">Описание ошибки</param>
        /// <param name="signAuthorName">имя автора подписи</param>
        public bool Perform(byte[] signatureBody, out string errorDescr, out string signAuthorName)
        {
            // Both out values start as null, so every return path leaves them defined.
            errorDescr = null;
            signAuthorName = null;

            //Файл цифровой подписи
            string signFileName;


            //папка установки файлов модуля
            string processorDir = DirHelper.GetProcessorExeFolder();

            //папка для ввода и результата работы обработчика подписи
            string workingDir = TempFolder.CreateTempFolder("Dravodor-On-Line", "DIGITAL_SIGN");
            // The folder is created before the try block, so finally removes it only once it
            // exists.
            try
            {
                Signature signature = new Signature();
                signature.Body = signatureBody;

                //сериализуем в папку для ввода и результата работы обработчика подписи
                signFileName = Path.Combine(workingDir, "sign.xml"); ;
                signature.Serialize(signFileName);

                string switches;
                switches = string.Format(@"-extrsignername ""{0}""", signFileName);

                Starter starter = new Starter(processorDir, switches);
                // A nonzero result from Start counts as failure, and the collected error lines are
                // joined with newlines into errorDescr.
                if (starter.Start() != 0)
                {
                    errorDescr = String.Join(Environment.NewLine, starter.Errors);
                    return false;
                }

                // On success only the first output line is used; with no output the name stays
                // null and true is still returned.
                if (starter.Output.Count > 0)
                {
                    signAuthorName = starter.Output[0];
                }

                return true;
            }

            finally
            {
                TempFolder.RemoveTempFolder(workingDir, true);
            }
        }

    }

}
