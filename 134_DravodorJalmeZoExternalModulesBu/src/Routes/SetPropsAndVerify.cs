/*
 * Writes property sets to objects and traces each object whose write reports a negative result,
 * without throwing. `SetPropsAndVerifyResultEx` turns an OID-to-properties map into the parallel
 * arrays that `SetPropsAndVerifyResult` sends in one `SetProperties` call.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    class SetPropsAndVerify
    {
        private IObjectDataManager _Obj;

        public SetPropsAndVerify(IObjectDataManager obj)
        {
            _Obj = obj
                ?? throw new ArgumentNullException("obj");
        }

        public void SetPropsAndVerifyResultEx(Dictionary<DS.OID, ObjectPropertyList> oidsToProps)
        {
            // An empty map returns early, so no empty batch is sent to the data manager.
            if (oidsToProps.Count == 0)
                return;

            List<DS.OID> oids = new List<DS.OID>();
            List<DS.ObjectProperty[]> props = new List<DS.ObjectProperty[]>();

            // Keys and values are added in the same iteration, so entry k of both lists belongs to
            // the same object.
            foreach (var pair in oidsToProps)
            {
                oids.Add(pair.Key);
                props.Add(pair.Value.ToArray());
            }

            SetPropsAndVerifyResult(oids.ToArray(), props.ToArray());
        }

        public void SetPropsAndVerifyResult(DS.OID[] oids, DS.ObjectProperty[][] props)
        {
            ObjectModificationResult[] results = _Obj.SetProperties(oids, props);

            // Result i is matched to `oids[i]` when tracing. A negative `ObjectResult` is traced
            // with the object and the code, and the loop goes on.
            for (int i = 0; i < results.Length; i++)
            {
                if (results[i].ObjectResult < 0)
                {
                    TraceSources.Routes.Instance.TraceError(
                        string.Format(Resources.ErrorClosingObject,
                        Converters.OID.ToString(oids[i]), results[i].ObjectResult.ToString()));
                }
            }
        }
    }
}
