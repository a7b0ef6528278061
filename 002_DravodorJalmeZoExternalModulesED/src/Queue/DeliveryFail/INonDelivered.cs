/*
 * Reports a problem document by OID through an object data manager that the caller supplies, so
 * the implementation does not obtain one itself.
 */
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Document;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.DeliveryFail
{
    internal interface INonDelivered
    {
        void ReportAboutProblemDocument(OID documentID, IObjectDataManager obj);
    }
}
