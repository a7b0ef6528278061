namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Make
{
    // Package файл, XML body и PDF body сформированы
    internal class XMLAndBodyResult
    {
        // fbd+ edi
        public string XmlBodyB64 { get; set; }

        // PDF файл, содержащийся в тэге <body> </body>
        public string PdfBodyB64 { get; set; }

        // ID файла PDF body в хранилище
        public DS.OID BodyFileID { get; set; }

        // Имя файла PDF body
        public string PdfBodyFileName { get; set; }

        /// <summary>
        /// Results are reported by code and message rather than thrown.
        /// </summary>
        public int Code { get; set; }

        public string Message { get; set; }
    }
}
