/*
 * Flags a problem document by setting its ObjectReaded property to false, the opposite of what
 * AckManager writes on send records. The data manager comes with each call rather than being held.
 */
using System.Collections.Generic;

using JalmeZoDD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Queue.DeliveryFail
{
    internal class NonDelivered : INonDelivered
    {

        public void ReportAboutProblemDocument(DS.OID documentID, JalmeZoDD.IObjectDataManager obj)
        {
            DS.ObjectProperty p_read = new DS.ObjectProperty { PropertyTag = JalmeZoDD.Schema.PropertyTags.ObjectReaded };
            p_read.Value.SetbVal(false);

            obj.SetProperties(documentID, new DS.ObjectProperty[] { p_read });
        }
    }
}
