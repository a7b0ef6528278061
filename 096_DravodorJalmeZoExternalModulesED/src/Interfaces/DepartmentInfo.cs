/*
 * Serializable department record with public fields: a name, its own OID, folder OIDs and one more
 * department OID, plus a Fields mask that nothing here sets. Unlike the OIDs in UserInfo, these
 * OIDs have no initializers.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    [System.Serializable]
    public class DepartmentInfo
    {
        public DepartmentInfoFields Fields;
        public string Name;
        public DS.OID ID;
        public DS.OID OutboxFolder;
        public DS.OID InboxFolder;
        public DS.OID InternalFolder;
        public DS.OID CitizenRequestsFolder;
        public DS.OID InboxFolderForRegistrationFolder;
        public DS.OID CancelariaDepartment;
    }
}
