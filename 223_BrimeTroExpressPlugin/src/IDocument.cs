/*
 * Read-only view of a loaded document: message type and identifiers, sending organization and
 * department, registration number and date, content and attached files.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;


namespace BrimeTro.Express.Plugin
  {
  interface IDocument
    {
    MsgType MessageType { get; }
    string Content { get; }
    string ID { get; }
    string FromOrgID { get; }
    string FromOrganization { get; }
    string FromDepartmentID { get; }
    string MsgID { get; }
    DateTime MsgCreationDate { get; }
    string RegNumber { get; }
    DateTime RegDate { get; }
    DocumentFile[] Files { get; }
    }
  }
