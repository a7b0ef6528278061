/*
 * Mutable data object implementing IDocument. It carries an exchanged message's type, ID, creation
 * date and content, and the sender organisation and department. It also holds the document's files
 * and the document's own ID, registration number and registration date.
 */
using System;

using FDRHR = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using FDSD = BrimeTro.ExternalModule.Schema;
using FDSMS = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using FDOMD = Dravodor.JalmeZo.ObjectModel.Data;

namespace BrimeTro.Express.Plugin
{
    internal class Document : IDocument
    {
        public Dravodor.JalmeZo.ExternalModules.EDMS.SEV.MsgType MessageType { get; set; }
        public string FromOrgID { get; set; }
        public string FromOrganization { get; set; }
        public string FromDepartmentID { get; set; }

        public string MsgID { get; set; }
        public DateTime MsgCreationDate { get; set; }
        public string Content { get; set; }

        public DocumentFile[] Files { get; set; }
        public string ID { get; set; }
        public string RegNumber { get; set; }
        public DateTime RegDate { get; set; }
    }
}
