/*
 * Writes batches of property values to existing objects through the session's object data manager.
 * Objects the server reports as not modified are traced, not thrown. CreateObjectsAndSetProperties
 * wraps SetProperties in a transaction obtained from the session and commits it. SetProperties can
 * also be called directly inside a caller's own transaction. The session is passed in by the
 * creator and only referenced here, so Dispose drops the reference without disposing the session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    internal class PropertyWriter : IDisposable
    {
        private SessionHolder _Session;
        public SessionHolder Session
        {
            get { return _Session; }
        }
        public PropertyWriter(SessionHolder session)
        {
            _Session = session;
        }
        public void CreateObjectsAndSetProperties(IDictionary<DS.OID, ObjectPropertyList> oidsToModify)
        {
            using (ExecutionTimeTraceEx et = new ExecutionTimeTraceEx("Registration.PropertyWriter.CreateObjectsAndSetProperties"))
            {
                using (ITransaction transaction = Session.TransactionManager.BeginTransactionIfNotExist())
                {
                    SetProperties(oidsToModify);
                    // Commit runs only when a transaction object was returned. If SetProperties
                    // throws, the using block disposes the transaction without reaching Commit.
                    if (transaction != null)
                        transaction.Commit();
                }
            }
        }
        public void SetProperties(IDictionary<DS.OID, ObjectPropertyList> oidsToModify)
        {
            using (ExecutionTimeTraceEx et = new ExecutionTimeTraceEx("Registration.PropertyWriter.SetProperties"))
            {
                // An empty dictionary returns before any server call is made.
                if (oidsToModify.Count == 0)
                    return;


                // create property lists
                DS.ObjectProperty[][] propToModify = new DS.ObjectProperty[oidsToModify.Count][];
                int startIndex = 0;
                // Rows are filled in the dictionary's enumeration order. The result at index i is
                // later traced against element i of the key array passed to the server.
                foreach (KeyValuePair<DS.OID, ObjectPropertyList> pair in oidsToModify)
                {
                    propToModify[startIndex++] = pair.Value.ToArray();
                }

                // perform setting
                ObjectModificationResult[] res;
                res = this.Session.ObjectDataManager.SetProperties(Sets.GetKeyArray(oidsToModify), propToModify);

                // debug register object is not be set
                Debug.Assert(res != null);
                for (int i = 0; i < res.Length; i++)
                {
                    // A negative ObjectResult marks an object the server did not modify. It is
                    // only traced, so the rest of the batch and the caller carry on.
                    if ((int)res[i].ObjectResult < 0)
                    {
                        TraceSources.Registration.Instance.TraceError(String.Format(Resources.ObjectHasntModification, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(Sets.GetKeyArray(oidsToModify)[i])));
                    }
                }
            }
        }
        public void Dispose()
        {
            _Session = null;
            GC.SuppressFinalize(this);
        }
    }
}
