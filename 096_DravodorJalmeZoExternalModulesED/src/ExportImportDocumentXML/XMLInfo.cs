using System;

using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.ExportImportDocumentXML
{
    /// <summary>
    /// Класс, описывающий информацию в XML-схеме.
    /// </summary>
    [Serializable]
    public class XMLInfo
    {
        /// <summary>
        /// Идентификатор сообщения до экспорта.        
        /// </summary>
        public string XMLMsgID
        {
            get; set;
        }
        /// <summary>
        /// Поток с XML-данными
        /// </summary>
        public StreamEx XMLStream
        {
            get; set;
        }
    }
}
