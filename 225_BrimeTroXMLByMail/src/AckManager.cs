/*
 * Configures an acknowledgement manager for this module. Both constructors run _Initialize, which
 * copies message-ID, acknowledgement and registration tags, plus the acknowledgement category IDs,
 * from the external-module Schema into inherited members. The full constructor also records the
 * sender and receiver departments. It creates a MOREQ_OBTELIX applier from the product version and
 * gives it the sender department. The short constructor leaves the departments and the applier
 * unset.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.TemplateLibrary.Queue;
using Schema = BrimeTro.ExternalModule.Schema;

namespace BrimeTro.XMLByMail
{
    public class AckManager : AcknowledgementManager
	{
		public AckManager(string productVersion, IObjectDataManager obj, string fromOrgID, string fromOrganization, string fromDepartment,
			string fromSystemID, string toOrgID, string toOrganization, string toDepartment)
			: base(obj, fromOrgID, fromOrganization, fromSystemID, toOrgID, toOrganization, null)
		{
			_Initialize();
			// fromDepartment and toDepartment are not passed to the base constructor, which gets
			// null as its last argument; they are stored on these properties instead.
			FromDepartment = fromDepartment;
			ToDepartment = toDepartment;
			OBTELIXStandartApplier = new MOREQ_OBTELIX(productVersion);
			OBTELIXStandartApplier.FromDepartment = fromDepartment;
		}

		public AckManager(IObjectDataManager obj)
			: base(obj, null)
		{
			_Initialize();
		}

		private void _Initialize()
		{
			AcknowledgementsTag = Schema.Document.Attributes.Acknowledgements.Tag;
			TagMsgID = Schema.Acknowledgement.Attributes.Msg_id.Tag;

			DocumentBaseCategoryID = Schema.Document.Category.ID;
			AckCategoryAcceptedID = Schema.AcknowledgementAccepted.Category.ID;
			AckCategoryClosedID = Schema.AcknowledgementDocumentClosed.Category.ID;
			AckCategoryDeliveredID = Schema.AcknowledgementDelivered.Category.ID;
			AckCategoryRegisteredID = Schema.AcknowledgementRegistration.Category.ID;
			AckCategoryRejectedID = Schema.AcknowledgementRejected.Category.ID;
			AckCategorySentID = Schema.AcknowledgementDocumentSent.Category.ID;
			AckDateAcceptedTag= Schema.Acknowledgement.Attributes.Accepted.Tag;
			AckDateClosedTag= Schema.Acknowledgement.Attributes.Closed.Tag;
			AckDateDeliveredTag= Schema.Acknowledgement.Attributes.Delivered.Tag;
			// The registration date and number come from the AcknowledgementRegistration schema,
			// while the other dates use the shared Acknowledgement attributes.
			AckDateRegisteredTag = Schema.AcknowledgementRegistration.Attributes.Reg_date.Tag;
			AckRegistrationNumberTag= Schema.AcknowledgementRegistration.Attributes.Reg_number.Tag;
			AckDateRejectedTag= Schema.Acknowledgement.Attributes.Rejected.Tag;
			AckOrgNameTag = Schema.Acknowledgement.Attributes.OrganizationName.Tag;
			AckOrgIDTag = Schema.Acknowledgement.Attributes.OrganizationID.Tag;
			AckErrorCodeTag = Schema.Acknowledgement.Attributes.ErrorCode.Tag;
			AckErrorTextTag = Schema.Acknowledgement.Attributes.ErrorText.Tag;
			// AckMsgIDTag and TagMsgID above both hold the same Msg_id tag.
			AckMsgIDTag = Schema.Acknowledgement.Attributes.Msg_id.Tag;
			AckMsgDateTag = Schema.Acknowledgement.Attributes.Msg_Date.Tag;
		}

	}
}
