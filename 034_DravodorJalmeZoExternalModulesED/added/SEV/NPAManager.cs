// The "EDMS" module's NPA documents (096 INPAManager), which no part held, for one user's session, written from its caller (112's NPA
// card and its dialogs): each step of an NPA document (a stage closed, its term extended, the project revoked) is told to SEV's NPA
// service (the user's department's SEV settings, NPA URL) in 135's NPA acknowledgement (AcknowledgementManager with 135's Loader),
// and then kept on the document (its next stage, with the state registration after the last; its revoke date); the stages' approving
// organisations are the correspondents whose SEV code the settings list for the stage; the status lists the letters sent for the
// project (NPA Linked outgoing) with their latest SEV record and the answers received (NPA Linked incoming).
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject.Load;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Ack = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.Acknowledgement;
using Registration = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document;
using EDMSTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using SEVSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using NPA = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.NPADocument.Attributes;
using UniqueName = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using Restrictions = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using NPADocument = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject.NPADocument;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.SEV
{
	class NPAManager : DisposableMarshalByRefObject, INPAManager
	{
		readonly ISession _Session;
		readonly Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager _ServerAccessControl;

		public NPAManager(ISession session, Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager serverAccessControl)
		{
			_Session = session;
			_ServerAccessControl = serverAccessControl;
		}

		/// <summary>A child NPA organisation starts its projects with the parent's approval (stage 0), another with the approval stage.</summary>
		public NPAStage GetDefaultInitialStage()
		{
			SEVSettings settings = SEVSettings.OfUser(_Session);
			return settings != null && settings.ChildNPAOrganization ? NPAStage.Development : NPAStage.Approval;
		}

		public void Revoke(OID documentOID, string comment)
		{
			_Notify(documentOID, (acks, npa) => acks.PrepareNPARevoked(npa, comment));
			_Session.ObjectDataManager.SetProperties(documentOID, ObjectPropertyBuilder.Create(DateTime.Now, NPA.RevokeDate.Tag));
		}

		public void Extend(OID documentOID, DateTime newDueDate)
		{
			_Notify(documentOID, (acks, npa) => acks.PrepareNPADueDate(npa, newDueDate));
		}

		/// <summary>The current stage is closed and the next begins; the last (state registration) keeps its number and date.</summary>
		public void CloseStage(OID documentOID, string stateRegNumber, DateTime stateRegDate)
		{
			int stage = _Notify(documentOID, (acks, npa) => acks.PrepareNPAStageClose(npa, npa.Stage, stateRegNumber, stateRegDate)).Stage;
			var values = new List<ObjectProperty> { ObjectPropertyBuilder.Create(stage + 1, NPA.NPAStage.Tag) };
			if (stage == (int)NPAStage.StateRegistration)
			{
				values.Add(ObjectPropertyBuilder.Create(stateRegNumber, NPA.StateRegNumber.Tag));
				values.Add(ObjectPropertyBuilder.Create(stateRegDate, NPA.StateRegDate.Tag));
			}
			_Session.ObjectDataManager.SetProperties(documentOID, values.ToArray());
		}

		/// <summary>Sends the NPA service the notice made of the project, from the user's department's organisation; the project as loaded.</summary>
		NPADocument _Notify(OID documentOID, Func<AcknowledgementManager, NPADocument, Header> notice)
		{
			SEVSettings settings = SEVSettings.OfUser(_Session);
			if (settings == null)
				throw new ApplicationException("Your department is not connected to SEV (its SEV settings are not enabled).");
			NPADocument npa = new Loader(_Session.ObjectDataManager).LoadNPA(documentOID);
			var acks = new AcknowledgementManager(_Session.ObjectDataManager, settings.OrgID, settings.OrgName, settings.SystemID, null, null, null) { DontValidateSEVParameters = true };
			settings.Send(SEVSettings.Xml(notice(acks, npa)), _ServerAccessControl, true);
			return npa;
		}

		/// <summary>The correspondents (of the correspondents' dictionary) whose SEV code the settings list for the stage.</summary>
		public OID[] GetApprovalOrganizationsForStage(int stage)
		{
			SEVSettings settings = SEVSettings.OfUser(_Session);
			if (settings == null || stage < 0 || stage >= settings.StageOrganizations.Length || settings.StageOrganizations[stage].Length == 0)
				return new OID[0];
			var codes = settings.StageOrganizations[stage].Select(code => (Restrictions.IRestrictionHelper)new Restrictions.PropertyRestrictionHelper(UniqueName.UniqueName, code, DS.relopEQ.ConstVal)).ToArray();
			return _Session.ObjectDataManager.GetChildren(new[] { EDMS.Schema.Dictionaries.KorrespondentsDictionary },
				new[] { BusinessLogic.Schema.Folder.Attributes.Documents.Tag }, new Restrictions.TableRestrictionHelper(DS.resOR.ConstVal, codes)) ?? new OID[0];
		}

		public NPAStatus GetStatusForDocument(OID documentOID)
		{
			var data = _Session.ObjectDataManager;
			OID[] incoming = data.GetChildren(documentOID, NPA.LinkedIncoming.Tag) ?? new OID[0];
			var status = new NPAStatus
			{
				OutgoingLetters = (data.GetChildren(documentOID, NPA.LinkedOutgoing.Tag) ?? new OID[0]).Select(letter => _Outgoing(letter, incoming)).ToArray(),
				IncomingLetters = incoming.Select(_Incoming).ToArray()
			};
			return status;
		}

		/// <summary>The service status is the same letters' status (the approval sheet lists the sent letters with their answers).</summary>
		public NPAStatus GetServiceStatusForDocument(OID documentOID)
		{
			return GetStatusForDocument(documentOID);
		}

		OutgoingNPA _Outgoing(OID letter, OID[] incoming)
		{
			var data = _Session.ObjectDataManager;
			TPropertyTag[] tags = { Registration.Attributes.RegNumber.Tag, Registration.Attributes.RegDate.Tag, EDMSTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT,
				EDMSTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS, SEVSchema.OutgoingLetterExt.Attributes.DueDate.Tag, EDMSTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS };
			ObjectProperty[] values = data.GetProperties(letter, tags);
			OID[] records = data.GetChildren(letter, SEVSchema.OutgoingLetterExt.Attributes.Acknowledgements.Tag) ?? new OID[0];
			return new OutgoingNPA
			{
				ID = letter,
				RegNumber = _Has(values, tags, 0) ? values[0].Value.GetstrVal() : null,
				RegDate = _Has(values, tags, 1) ? DateTime.FromFileTime(values[1].Value.GettVal()) : DateTime.MinValue,
				Content = _Has(values, tags, 2) ? values[2].Value.GetstrVal() : null,
				CorrespondentID = _Has(values, tags, 3) ? values[3].Value.GetMVoidVal().FirstOrDefault() : Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified,
				DueDate = _Has(values, tags, 4) ? DateTime.FromFileTime(values[4].Value.GettVal()) : DateTime.MinValue,
				IncomingAnswersIDs = _Has(values, tags, 5) ? values[5].Value.GetMVoidVal().Where(answer => incoming.Any(i => i.IsEquals(answer))).ToArray() : new OID[0],
				SentRecord = records.Length == 0 ? null : _Record(records[records.Length - 1])
			};
		}

		Record _Record(OID record)
		{
			TPropertyTag[] tags = { Ack.Attributes.OrganizationID.Tag, Ack.Attributes.Msg_Date.Tag, Ack.Attributes.Delivered.Tag, SEVSchema.AcknowledgementRegistration.Attributes.Reg_date.Tag,
				SEVSchema.AcknowledgementRegistration.Attributes.Reg_number.Tag, Ack.Attributes.Rejected.Tag, Ack.Attributes.ErrorText.Tag };
			ObjectProperty[] values = _Session.ObjectDataManager.GetProperties(record, tags);
			Func<int, DateTime> date = i => _Has(values, tags, i) ? DateTime.FromFileTime(values[i].Value.GettVal()) : DateTime.MinValue;
			return new Record
			{
				ID = record, CategoryID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(record),
				CorrespondentSEVCode = _Has(values, tags, 0) ? values[0].Value.GetstrVal() : null,
				Sent = date(1), Delivered = date(2), Registered = date(3), CorrespondentRegNumber = _Has(values, tags, 4) ? values[4].Value.GetstrVal() : null,
				Rejected = date(5), ErrorText = _Has(values, tags, 6) ? values[6].Value.GetstrVal() : null
			};
		}

		IncomingNPA _Incoming(OID letter)
		{
			TPropertyTag[] tags = { SEVSchema.IncomingLetterExt.Attributes.to_org_id.Tag, SEVSchema.IncomingLetterExt.Attributes.ApprovalResult.Tag,
				EDMSTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE, EDMSTags.CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE };
			ObjectProperty[] values = _Session.ObjectDataManager.GetProperties(letter, tags);
			return new IncomingNPA
			{
				ID = letter,
				CorrespondentSEVCode = _Has(values, tags, 0) ? values[0].Value.GetstrVal() : null,
				ApprovalResult = _Has(values, tags, 1) ? values[1].Value.GetstrVal() : null,
				RegNumberSource = _Has(values, tags, 2) ? values[2].Value.GetstrVal() : null,
				RegDateSource = _Has(values, tags, 3) ? DateTime.FromFileTime(values[3].Value.GettVal()) : DateTime.MinValue
			};
		}

		static bool _Has(ObjectProperty[] values, TPropertyTag[] tags, int index)
		{
			return values != null && values[index].PropertyTag.IsEquals(tags[index]);
		}
	}
}
