/*
 * Writes optional debug dumps of each stage of an outgoing send (building the XML document,
 * signing, sending) as files in a named subfolder of the system temp directory. Logging is on only
 * if the EDI_REQUESTS_LOGGING_ENABLED environment variable parses as true when the logger is
 * constructed; otherwise every public method returns at once. Each method resolves its folder,
 * creating it when needed, and writes fixed file names, so two calls with the same folder name
 * overwrite that stage's earlier dump. Base64 payloads are decoded to raw bytes before writing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.IO.Compression;
using Environment = System.Environment;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Logger
{
    internal class SenderLogger : ISenderLogger
    {
        /// <summary>
        /// False by default and set only in the constructor. A missing or unparsable value such as
        /// "1" or "yes" leaves logging off, because bool.TryParse accepts only true or false, in
        /// any letter case.
        /// </summary>
        private volatile bool _Enabled;

        public SenderLogger()
        {
            var enabledStr = Environment.GetEnvironmentVariable("EDI_REQUESTS_LOGGING_ENABLED");
            if (!string.IsNullOrEmpty(enabledStr) && bool.TryParse(enabledStr, out bool newEnabled))
            {
                _Enabled = newEnabled;
            }
        }



        private string _GetDestFolder(string folderForLogging)
        {
            // Directory.CreateDirectory also creates intermediate folders and just returns if the
            // folder already exists, so each stage can call this freely.
            var destFolder = Path.Combine(System.IO.Path.GetTempPath(), "Dravodor-On-Line", folderForLogging);
            Directory.CreateDirectory(destFolder);
            return destFolder;
        }

        /// <summary>
        /// A null or empty body produces an empty file. A body that is not valid Base64 is written
        /// as its UTF-8 text instead, so plain text passed in place of a payload still reaches the
        /// disk.
        /// </summary>
        private void _SaveToFileBase64(string destFolder, string fileName, string b64Body)
        {
            var destPath = Path.Combine(destFolder, fileName);
            byte[] bodyByteArray;
            if (string.IsNullOrEmpty(b64Body))
            {
                bodyByteArray = new byte[0];
            }
            else
            {
                try
                {
                    bodyByteArray = Convert.FromBase64String(b64Body);
                }
                catch (Exception)
                {
                    bodyByteArray = Encoding.UTF8.GetBytes(b64Body);
                }
            }

            File.WriteAllBytes(destPath, bodyByteArray);
        }

        private void _SaveToFile(string destFolder, string fileName, string body)
        {
            var destPath = Path.Combine(destFolder, fileName);
            File.WriteAllText(destPath, body);
        }




        public void LogMakeXMLDoc(string folderForLogging, string requestJsonBody, string xmlBodyB64, string pdfBodyB64)
        {
            if (!_Enabled)
            {
                return;
            }

            var destFolder = _GetDestFolder(folderForLogging);
            _SaveToFile(destFolder, "makexmldoc_request.json", requestJsonBody);
            _SaveToFileBase64(destFolder, "makexmldoc_body.xml", xmlBodyB64);
            _SaveToFileBase64(destFolder, "makexmldoc_body.pdf", pdfBodyB64);
        }

        public void LogMakeXMLDocError(string folderForLogging, int code, string error)
        {
            if (!_Enabled)
            {
                return;
            }

            var destFolder = _GetDestFolder(folderForLogging);
            // The error file holds a single line such as "Code:5 - timeout".
            _SaveToFile(destFolder, "makexmldoc_error.txt", $"Code:{code} - {error}");
        }



        /// <summary>
        /// Each signed attachment is written under the name at the same index in attachNames.
        /// attachNames is read only when signedAttachesB64 is non-null.
        /// </summary>
        public void LogSign(string folderForLogging, string signedXmlBodyB64, string signedPdfBodyB64, string[] signedAttachesB64, string[] attachNames)
        {
            if (!_Enabled)
            {
                return;
            }

            var destFolder = _GetDestFolder(folderForLogging);
            _SaveToFileBase64(destFolder, "sign_body.xml.p7s", signedXmlBodyB64);
            _SaveToFileBase64(destFolder, "sign_body.pdf.p7s", signedPdfBodyB64);

            int ii = 0;
            if (signedAttachesB64 != null)
            {
                foreach (var s in signedAttachesB64)
                {
                    _SaveToFileBase64(destFolder, attachNames[ii], s);
                    ii++;
                }
            }
        }

        public void LogSignError(string folderForLogging, int code, string error)
        {
            if (!_Enabled)
            {
                return;
            }

            var destFolder = _GetDestFolder(folderForLogging);
            _SaveToFile(destFolder, "sign_error.txt", $"Code:{code} - {error}");
        }



        public void LogSend(string folderForLogging, string sendRequestJson)
        {
            if (!_Enabled)
            {
                return;
            }

            var destFolder = _GetDestFolder(folderForLogging);
            _SaveToFile(destFolder, "send.json", sendRequestJson);
        }

        public void LogSendError(string folderForLogging, int code, string error)
        {
            if (!_Enabled)
            {
                return;
            }

            var destFolder = _GetDestFolder(folderForLogging);
            _SaveToFile(destFolder, "send_error.txt", $"Code:{code} - {error}");
        }


    }
}
