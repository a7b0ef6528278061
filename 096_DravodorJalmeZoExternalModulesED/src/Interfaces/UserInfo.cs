/*
 * Serializable snapshot of a user: name, boolean membership flags, and OIDs for the user,
 * department and personal task and project folders. Every OID field starts as OID.Unspecified, so
 * an unfilled folder can be told apart by comparing with that value; the membership flags start
 * false. The public Fields mask is not set anywhere here.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    [System.Serializable]
    public class UserInfo
    {
        public UserInfoFields Fields;
        public string Name;
        public bool CreateResolutionFromAnyPersonMember;
        public bool DocumentSendersMember;
        public bool MonitorMember;
        public bool RegistersMember;
        public bool ResolutionMember;
        public bool VisersMember;
        public bool CloseTaskOfAnyPersonMember;
        public bool DocumentClosersMember;
        public bool SpecialDocumentEditingRightsMember;
        public DS.OID ID = OID.Unspecified;
        public DS.OID TaskInbox = OID.Unspecified;
        public DS.OID TaskInboxFinished = OID.Unspecified;
        public DS.OID TaskOutBox = OID.Unspecified;
        public DS.OID TaskOutBoxFinished = OID.Unspecified;
        public DS.OID Projects = OID.Unspecified;
        public DS.OID ProjectsSigned = OID.Unspecified;
        public DS.OID Department = OID.Unspecified;
        public DS.OID WorkTask = OID.Unspecified;
        public DS.OID WorkTaskFinished = OID.Unspecified;
        public DS.OID Reminders = OID.Unspecified;
    }
}
