/*
 * Contract for flagging a document whose delivery ran into a problem, using the caller's object
 * data manager.
 */
using System.Collections.Generic;

using JalmeZoDD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Queue.DeliveryFail
{
    internal interface INonDelivered
    {
        void ReportAboutProblemDocument(DS.OID documentID, JalmeZoDD.IObjectDataManager obj);
    }
}
