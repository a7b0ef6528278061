/*
 * Registers the incoming-document partial form: the _DocumentIncomingControl view at Center index
 * 10, titled from resources, in the incoming-document category. Its public static name fields are
 * the shared keys under which DocumentIncomingPartialObjectController saves values and
 * DocumentIncomingHelper reads them, and CreateObjectController supplies that controller, which is
 * what fills the values in.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;

namespace JalmeZo.Web.Oblero.Models
{
    //компонент: Документи вхідні
    public class DocumentIncomingPartialFormInfo : IPartialFormInfo, IToolBarInfo
    {
        /// <summary>
        /// The full type name, also returned by UniqueName, is the form key both the controller and
        /// the helper use; renaming or moving the class changes it.
        /// </summary>
        public static string FormUniqueName = typeof(DocumentIncomingPartialFormInfo).FullName;

        /// <summary>
        /// Each property-name string is written by the controller and read by the helper, so a
        /// change here moves both sides together.
        /// </summary>
        public static string DocumentFromPortalPropertyName = "DocumentFromPortal";

        public static string TimeRegistrationDeniedPropertyName = "TimeRegistrationDenied";

        public static string TimeServiceDenidePropertyName = "TimeServiceDenide";

        public static string TimeSendingDigitalSignaturePropertyName = "TimeSendingDigitalSignature";

        public static string TimeInWorkPropertyName = "TimeInWork";

        public static string TimeRegistrationPropertyName = "TimeRegistration";

        public static string RejectTextPropertyName = "RejectText";

        public static string EmployeeWhoRejectedDocumentPropertyName = "EmployeeWhoRejectedDocument";

        public static string EmployeeWhoSentDigitalSignaturePropertyName = "EmployeeWhoSentDigitalSignature";


        public string ToolBarUrl => string.Empty;
        public string URL
        {
            get { return "~/Views/_DocumentIncomingControl.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }

        public int PositionIndex
        {
            get { return 10; }
        }


        public string Name
        {
            get { return Resources.DocumentFromPortal; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return @"/Content/Temp/JalmeZo.Web.Oblero.Content.Images.earth_document.png"; }
        }

        public string[] CategoryNames
        {
            get { return new[] { "JalmeZo.Oblero.Incoming.Document" }; }
        }



        /// <summary>
        /// Hands this instance to the new controller together with the request's application
        /// controller and model.
        /// </summary>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new DocumentIncomingPartialObjectController(this, applicationController, partialFormModel);
        }
    }
}
