using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ApplicationItems.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Tasking.TasksAPI;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Interfaces.BusinessLogic.TaskCreation;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Document;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.SendNoResultErrorMail;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.SendNoResultErrorMail.NoResultMailInfo;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.DeliveryFail
{
    internal interface INonDelivered
    {
        /// <summary>
        /// Reports a document that could not be delivered.
        /// </summary>
        void ReportAboutProblemDocument(OID documentID, IObjectDataManager obj);
    }
}
