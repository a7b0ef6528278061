/*
 * Overrides the error hooks of the shared ActAsHelper to add work-statistics warnings that name
 * the document being handled. Each override runs the base handling first. It then traces a warning
 * with the exception, the user where the hook supplies one, and the document OID given at
 * construction. OnBeginActAsError picks one of two messages depending on whether the helper's
 * session is acting as the administrator user.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics
{
    /// <summary>
    /// Обертка над стандартным ActAsHelper
    /// Переопределяет стандартные метода, для выборочного игнорирования исключений.
    /// </summary>
    internal class ActAsHelper : Dravodor.JalmeZo.ExternalModules.BusinessLogic.ActAsHelper
    {
        /// <summary>
        /// Used only to identify the document in trace messages.
        /// </summary>
        private DS.OID _DocumentOID;
        public ActAsHelper(SessionHolder serverSessionHolder, DS.OID documentOID)
            :base(serverSessionHolder)
        {
            this._DocumentOID = documentOID;
        }

        protected override void OnSessionCloneError(Exception e, DS.OID userOID)
        {
            base.OnSessionCloneError(e, userOID);
            // Unlike the other hooks, this warning carries the user OID but not the document OID.
            TraceSources.WorkStatistics.Instance.TraceWarning(Resources.ErrorWhileSessionClonning, e, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(userOID));
        }

        protected override void OnBeginActAsError(Exception e, DS.OID userOID)
        {
            base.OnBeginActAsError(e, userOID);
            // The check reads the acting user of the helper's own session, not userOID.
            if (OID.Equals(this._SSH.Session.AccessControlManager.RoleManager.ActingUserOID,  Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
            {
                TraceSources.WorkStatistics.Instance.TraceWarning(Resources.ErrorWhileBeginningActAs, e, OID.ToString(userOID), OID.ToString(_DocumentOID));
            }
            else
            {
                TraceSources.WorkStatistics.Instance.TraceWarning(Resources.ErrorWhileBeginningActAsFromNotSystemAccount, e, OID.ToString(userOID), OID.ToString(_DocumentOID));
            }
        }

        protected override void OnEndActAsError(Exception e, DS.OID userOID)
        {
            base.OnEndActAsError(e, userOID);
            TraceSources.WorkStatistics.Instance.TraceWarning(Resources.ErrorWhileEndingActAs, e, OID.ToString(userOID), OID.ToString(_DocumentOID));
        }

        protected override void OnActAsError(Exception e)
        {
            base.OnActAsError(e);
            // No user OID is available here, so only the document is named.
            TraceSources.WorkStatistics.Instance.TraceWarning(Resources.ErrorWhileUpdatingFileCard, e, OID.ToString(_DocumentOID));
        }
    }
}
