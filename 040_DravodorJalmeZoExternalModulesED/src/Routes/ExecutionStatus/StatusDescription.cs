/*
 * Turns a point category and a user into a status line. GetDescription uses the user's display
 * name, or the OID's string form when that name is null or empty. It formats the name into the
 * resource text for the category: execution for task, execution and auto-close execution points,
 * then examination, approval, signing, registration or resolution. Any other category returns the
 * bare name.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
    using RoutingDocuments = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;

    class StatusDescription : IStatusDescription
    {
        private IObjectDataManager _Obj;

        public StatusDescription(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        public string GetDescription(OID pointCategoryID, OID userID)
        {
            string fullName = _Obj.GetObjectDisplayName(userID);
            if (string.IsNullOrEmpty(fullName))
                fullName = userID.ToStringRepresentation();

            // Categories are compared by exact OID equality, not by inheritance, so a category
            // derived from one of these falls through to the bare name.
            if (pointCategoryID.IsEquals(Schema.Executions.Task.Category.ID))
                return string.Format(Resource.ExecutionStatusOnExecution, fullName);

            if (pointCategoryID.IsEquals(ExecutionAutoClosePoint.Category.OID) ||
                pointCategoryID.IsEquals(ExecutionPoint.Category.OID))
            {
                return string.Format(Resource.ExecutionStatusOnExecution, fullName);
            }

            if (pointCategoryID.IsEquals(ExaminationPoint.Category.OID))
                return string.Format(Resource.ExecutionStatusExamination, fullName);

            if (pointCategoryID.IsEquals(EDMS.Schema.Approval.EDMS_Approval.Category.OID) ||
                pointCategoryID.IsEquals(RoutingDocuments.Schema.ApprovalWithAddOthers.Category.ID))
            {
                return string.Format(Resource.ExecutionStatusApproval, fullName);
            }

            if (pointCategoryID.IsEquals(EDMS.Schema.Approval.Signature.Category.OID))
                return string.Format(Resource.ExecutionStatusSigning, fullName);

            if (pointCategoryID.IsEquals(EDMS.Schema.Approval.Registration.Category.OID))
                return string.Format(Resource.ExecutionStatusRegistration, fullName);

            if (pointCategoryID.IsEquals(EDMS.Schema.Resolution.Category.OID))
                return string.Format(Resource.ExecutionStatusResolution, fullName);

            return fullName;
        }
    }
}
