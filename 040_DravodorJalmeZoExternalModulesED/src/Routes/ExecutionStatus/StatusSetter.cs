/*
 * Writes and clears a document's current executor and execution status properties. Both methods
 * work in a clone of the stored session, disposed afterwards, inside the scope returned by
 * BeginIgnoreObjectLocks. SetStatus writes the executor and the status text in one SetProperties
 * call. ClearStatus either deletes both properties or deletes only the executor and writes a
 * closing text.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
    class StatusSetter : IStatusSetter
    {
        /// <summary>
        /// Tag sets for DeleteProperties, each holding one inner array to match the single document
        /// OID passed with it. The first set removes the executor and the status, the second only
        /// the executor.
        /// </summary>
        private static readonly TPropertyTag[][] _TAGS_FOR_CLEAR_CURRENT_EXECUTOR_AND_STATUS = new TPropertyTag[1][] {
            new TPropertyTag[] {
                Schema.ExecutionStatus.Attributes.CurrentExecutor.Tag,
                Schema.ExecutionStatus.Attributes.ExecutionStatus.Tag
            }
        };

        private static readonly TPropertyTag[][] _TAGS_FOR_CLEAR_CURRENT_EXECUTOR = new TPropertyTag[1][] {
            new TPropertyTag[] {
                Schema.ExecutionStatus.Attributes.CurrentExecutor.Tag
            }
        };

        private ISession _Session;

        public StatusSetter(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException("session");
        }

        public void SetStatus(OID documentID, string statusDescription, OID executorUserID)
        {
            // All three arguments are validated before the session is cloned, so bad input throws
            // before any data is touched.
            if (documentID.IsEmptyOrUnspecified())
                throw new ArgumentException("documentID.IsEmptyOrUnspecified", "documentID");
            if (statusDescription == null)
                throw new ArgumentNullException("statusDescription");
            if (executorUserID.IsEmptyOrUnspecified())
                throw new ArgumentException("executorUserID.IsEmptyOrUnspecified", "executorUserID");

            using (ISession session = _Session.Clone())
            {
                IObjectDataManager obj = session.ObjectDataManager;
                using (obj.BeginIgnoreObjectLocks())
                {
                    ObjectProperty executorProperty = ObjectPropertyBuilder.Create(
                        executorUserID, Schema.ExecutionStatus.Attributes.CurrentExecutor.Tag);
                    ObjectProperty statusProperty = ObjectPropertyBuilder.Create(
                        statusDescription, Schema.ExecutionStatus.Attributes.ExecutionStatus.Tag);
                    // Executor and status go in one SetProperties call so that both are written
                    // together.
                    ObjectProperty[] properties = new ObjectProperty[] { executorProperty, statusProperty };

                    obj.SetProperties(documentID, properties);
                }
            }
        }

        public void ClearStatus(OID documentID, string statusText)
        {
            if (documentID.IsEmptyOrUnspecified())
                throw new ArgumentException("documentID.IsEmptyOrUnspecified", "documentID");
            using (ISession session = _Session.Clone())
            {
                IObjectDataManager obj = session.ObjectDataManager;
                using (obj.BeginIgnoreObjectLocks())
                {
                    // The try covers both branches. ObjectNotExists from either one is swallowed,
                    // so clearing the status of a document that no longer exists does nothing,
                    // while SetStatus has no such guard.
                    try
                    {
                        // A null or empty text removes both properties, leaving the document with
                        // no status text at all.
                        if (string.IsNullOrEmpty(statusText))
                        {
                            obj.DeleteProperties(
                                new OID[] { documentID }, _TAGS_FOR_CLEAR_CURRENT_EXECUTOR_AND_STATUS);
                        }
                        else
                        {
                            // Deleting the executor and writing the text run inside the
                            // transaction from BeginTransactionIfNotExist, which this code commits
                            // only when that call returned a non-null object.
                            using (ITransaction tr = session.TransactionManager.BeginTransactionIfNotExist())
                            {
                                obj.DeleteProperties(
                                    new OID[] { documentID }, _TAGS_FOR_CLEAR_CURRENT_EXECUTOR);
                                ObjectProperty statusProperty = ObjectPropertyBuilder.Create(
                                    statusText, Schema.ExecutionStatus.Attributes.ExecutionStatus.Tag);
                                ObjectProperty[] properties = new ObjectProperty[] { statusProperty };
                                obj.SetProperties(documentID, properties);
                                if (tr != null)
                                    tr.Commit();
                            }
                        }
                    }
                    catch (ObjectNotExists)
                    {
                    }
                }
            }
        }
    }
}
