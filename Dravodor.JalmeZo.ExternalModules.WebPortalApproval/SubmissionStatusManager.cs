// ISubmissionStatusManager of the "WebPortalApproval" module: after the portal's answer (189's ReceiveData has moved a send record to
// the accepted or rejected category) the record's and the document's submission status say so, as 002's AckManager writes EDI's,
// with the module's own session (it may write past the locks of the user who works on the document).
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.WebPortalApproval.Schema;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval
{
	class SubmissionStatusManager : DisposableMarshalByRefObject, ISubmissionStatusManager
	{
		readonly ISession _Session;

		public SubmissionStatusManager(ISession moduleSession)
		{
			_Session = moduleSession ?? throw new ArgumentNullException(nameof(moduleSession));
		}

		public void SetSubmissionStatus(OID documentOID, OID categoryRecordOID, OID recordOID)
		{
			string format = categoryRecordOID.IsEquals(SendRecordAccepted.Category.ID) ? Resource.StatusAccepted
				: categoryRecordOID.IsEquals(SendRecordRejected.Category.ID) ? Resource.StatusRejected
				: Resource.StatusSent;
			ObjectProperty[] receiver = _Session.ObjectDataManager.GetProperties(recordOID, new[] { BaseRecord.Attributes.RcvEdrpou.Tag, BaseRecord.Attributes.RcvDept.Tag });
			if (receiver == null)
				throw new ApplicationServer.ObjectDataManagment.ObjectNotExists(recordOID.ToStringRepresentation());
			string name = receiver[0].PropertyTag.IsEquals(BaseRecord.Attributes.RcvEdrpou.Tag) ? receiver[0].Value.GetstrVal()
				: receiver[1].PropertyTag.IsEquals(BaseRecord.Attributes.RcvDept.Tag) ? receiver[1].Value.GetstrVal() : string.Empty;
			string text = string.Format(format, name);
			_Session.ObjectDataManager.SetProperties(recordOID, new[] { ObjectPropertyBuilder.Create(text, PropertyTags.DisplayName) });
			// The document may be locked by the user who works on it while the portal answers.
			using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
				_Session.ObjectDataManager.SetProperties(documentOID, new[] { ObjectPropertyBuilder.Create(text, ApprovalOnThePortal.Attributes.SubmissionStatus.Tag) });
		}
	}
}
