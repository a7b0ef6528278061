/*
 * Translates between the text names of document send categories, the OIDs of route point
 * categories, and what the web layer shows or creates for each point.
 * GetRoutePointsFromDocumentSendCategory turns a send-category name into point OIDs. Those OIDs
 * are then the input to GetRouteCategoryBasedOnRoutePoint, RoutePointToTaskType and the OID
 * overload of GetImagePathForRoutePoint. For example, the signature name yields the Signature
 * point OID, which maps to the Signature route category, the Signing task type and the sign button
 * image. All methods are stateless static lookups built from if/else chains, and none throws on an
 * unmatched input: each returns an empty or unspecified value instead.
 */
#define TRACE10

using System;

using EdmsI = Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using PT = Dravodor.JalmeZo.ThreadManagement;
using TL = Dravodor.TemplateLibrary;

using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using EDMSRoutesI = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Interfaces;
using static DS.OIDExtensions;


namespace JalmeZo.Web.Routes.Helpers
{
    /// <summary>
    /// Has no instance state; all members are static methods or constants.
    /// </summary>
    public class RouteAndRoutePointHelper
    {

        /// <summary>
        /// Both string-based methods match these names exactly, so editing one changes which branch
        /// a caller reaches. The plain send category is known only to the string image overload,
        /// which gives it the route start image; the point lookup returns an empty array for it.
        /// </summary>
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND = "JalmeZo.Business logic.Document which can be send";
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_SIGNATURE = "JalmeZo.EDMS.Document which can be send for sign";
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_REGISTRATION = "JalmeZo.EDMS.Document which can be send for registration";
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_APPROVAL = "JalmeZo.EDMS.Document which can be send for approval";
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_RESOLUTION = "JalmeZo.EDMS.Object with resolutions";
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_Examination = "JalmeZo.EDMS.Execution.Examination";
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_ExecutionAutoClose = "JalmeZo.EDMS.Execution.Execution auto close";
        public const string CATEGORY_DOCUMENT_CAN_BE_SEND_ExecutionHandClosing = "JalmeZo.EDMS.Execution.Execution hand closing";

        /// <summary>
        /// Uses string.Compare, which is case-sensitive and culture-aware, so a name differing only
        /// in letter case matches nothing. Each known name yields a single-element array. A null or
        /// unknown name, including CATEGORY_DOCUMENT_CAN_BE_SEND, falls through to the empty array,
        /// because string.Compare with a null argument returns nonzero rather than throwing.
        /// </summary>
        public static DS.OID[] GetRoutePointsFromDocumentSendCategory(string documentSendName)
        {
            if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_SIGNATURE) == 0)
            {
                return new DS.OID[] { EDMS.Approval.Signature.Category.OID };
            }
            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_REGISTRATION) == 0)
            {
                return new DS.OID[] { EDMS.Approval.Registration.Category.OID };
            }
            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_APPROVAL) == 0)
            {
                return new DS.OID[] { EDMS.Approval.EDMS_Approval.Category.OID };
            }
            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_Examination) == 0)
            {
                return new DS.OID[] { EDMS.Routes.ExaminationPoint.Category.OID };
            }
            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_ExecutionAutoClose) == 0)
            {
                return new DS.OID[] { EDMS.Routes.ExecutionAutoClosePoint.Category.OID };
            }
            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_ExecutionHandClosing) == 0)
            {
                // The hand-closing name maps to the plain ExecutionPoint, and RoutePointToTaskType
                // then gives that point the Execution task type.
                return new DS.OID[] { EDMS.Routes.ExecutionPoint.Category.OID };
            }
            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_RESOLUTION) == 0)
            {
                return new DS.OID[] { EDMS.Resolution.Category.OID };
            }
            // Callers get an empty array rather than null, so they can iterate the result without
            // a null check.
            return new DS.OID[] { };
        }

        /// <summary>
        /// Groups point categories into route categories. The three execution points and CA_Task
        /// all map to the Execution route, so four inputs share one result. Resolution maps to its
        /// own category rather than to a Routes category, and anything else returns the Unspecified
        /// OID.
        /// </summary>
        public static DS.OID GetRouteCategoryBasedOnRoutePoint(DS.OID routePointOID)
        {
            if ((routePointOID.IsEquals(EDMS.Routes.ExaminationPoint.Category.OID))
                || (routePointOID.IsEquals(EDMS.Routes.ExecutionAutoClosePoint.Category.OID))
                || (routePointOID.IsEquals(EDMS.Routes.ExecutionPoint.Category.OID))
                || (routePointOID.IsEquals(EDMS.CA_Task.CategoryId))
                )
                return EDMS.Routes.Execution.Category.OID;

            else if (routePointOID.IsEquals(EDMS.Approval.EDMS_Approval.Category.OID))
                return EDMS.Routes.Approval.Category.OID;

            else if (routePointOID.IsEquals(EDMS.Approval.Signature.Category.OID))
                return EDMS.Routes.Signature.Category.OID;

            else if (routePointOID.IsEquals(EDMS.Resolution.Category.OID))
                return EDMS.Resolution.Category.OID;

            else if (routePointOID.IsEquals(EDMS.Approval.Registration.Category.OID))
                return EDMS.Routes.Registration.Category.OID;

            else
                return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        }


        /// <summary>
        /// ¬озвращает тип создаваемого задани€ в зависимости от выбранной точки маршрута
        /// </summary>
        public static DS.OID RoutePointToTaskType(DS.OID routePointOID)
        {

            // Unlike the route grouping above, the execution points stay distinct here, and
            // CA_Task is grouped with the auto-close point. For example, ExecutionPoint yields
            // Execution while ExaminationPoint yields Examination, although both share the
            // Execution route category.
            if (routePointOID.IsEquals(EDMS.Routes.ExaminationPoint.Category.OID))
            {
                return EDMS.Documents.Task.TaskType.Examination;
            }
            else if ((routePointOID.IsEquals(EDMS.Routes.ExecutionAutoClosePoint.Category.OID))||(routePointOID.IsEquals(EDMS.CA_Task.CategoryId)))
            {
                return EDMS.Documents.Task.TaskType.ExecutionAutoClose;
            }
            else if (routePointOID.IsEquals(EDMS.Routes.ExecutionPoint.Category.OID))
            {
                return EDMS.Documents.Task.TaskType.Execution;
            }
            else if (routePointOID.IsEquals(EDMS.Approval.EDMS_Approval.Category.OID))
            {
                return EDMS.Documents.Task.TaskType.Approval;
            }
            else if (routePointOID.IsEquals(EDMS.Approval.Signature.Category.OID))
            {
                return EDMS.Documents.Task.TaskType.Signing;
            }
            else if (routePointOID.IsEquals(EDMS.Resolution.Category.OID))
            {
                return EDMS.Documents.Task.TaskType.Resolution;
            }
            else if (routePointOID.IsEquals(EDMS.Approval.Registration.Category.OID))
            {
                return EDMS.Documents.Task.TaskType.Registration;
            }

            // Reached for any OID not listed, giving the same Unspecified value that
            // GetRouteCategoryBasedOnRoutePoint returns for unknown points.
            return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        }


        /// <summary>
        /// Returns a relative path built from a dotted resource prefix, for example
        /// "Content/Temp/JalmeZo.Web.Routes.Content.Images.button_SendDocumentOnSign.png". Unknown
        /// points return an empty string, and so does CA_Task, because it is not among the checked
        /// execution points.
        /// </summary>
        public static string GetImagePathForRoutePoint(DS.OID routePointOID)
        {
            // The prefix ends with a dot, so each file name is appended directly as the last
            // dotted segment after the folder path.
            string localPath = @"Content/Temp/JalmeZo.Web.Routes.Content.Images.";

            if ((routePointOID.IsEquals(EDMS.Routes.ExaminationPoint.Category.OID))
                || (routePointOID.IsEquals(EDMS.Routes.ExecutionAutoClosePoint.Category.OID))
                || (routePointOID.IsEquals(EDMS.Routes.ExecutionPoint.Category.OID))
                )
                return localPath + "button_SendWithTask_16.png";

            else if (routePointOID.IsEquals(EDMS.Approval.EDMS_Approval.Category.OID))
                return localPath + "button_SendDocumentOnApproval.png";

            else if (routePointOID.IsEquals(EDMS.Approval.Signature.Category.OID))
                return localPath + "button_SendDocumentOnSign.png";

            else if (routePointOID.IsEquals(EDMS.Resolution.Category.OID))
                return localPath + "button_SendRouteResolution.png";

            else if (routePointOID.IsEquals(EDMS.Approval.Registration.Category.OID))
                return localPath + "button_SendDocumentOnRegistration.png";

            else
                return string.Empty;
        }

        /// <summary>
        /// Overload keyed by send-category name instead of point OID. For every name that
        /// GetRoutePointsFromDocumentSendCategory maps, it returns the same image as the OID
        /// overload gives for the resulting point. For example, the hand-closing name gives the
        /// task image, as ExecutionPoint does. Changing an image in one overload without the other
        /// breaks that correspondence.
        /// </summary>
        public static string GetImagePathForRoutePoint(string documentSendName)
        {
            string localPath = @"Content/Temp/JalmeZo.Web.Routes.Content.Images.";

            // Only this overload handles the plain send category, giving it the route start image;
            // no point OID maps to that image.
            if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND) == 0)
                return localPath + "RouteStart.png";

            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_SIGNATURE) == 0)
                return localPath + "button_SendDocumentOnSign.png";

            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_REGISTRATION) == 0)
                return localPath + "button_SendDocumentOnRegistration.png";

            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_APPROVAL) == 0)
                return localPath + "button_SendDocumentOnApproval.png";

            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_Examination) == 0)
                return localPath + "button_SendWithTask_16.png";

            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_ExecutionAutoClose) == 0)
                return localPath + "button_SendWithTask_16.png";

            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_ExecutionHandClosing) == 0)
                return localPath + "button_SendWithTask_16.png";

            else if (string.Compare(documentSendName, CATEGORY_DOCUMENT_CAN_BE_SEND_RESOLUTION) == 0)
                return localPath + "button_SendRouteResolution.png";
            else
                return string.Empty;
        }
    }
}
