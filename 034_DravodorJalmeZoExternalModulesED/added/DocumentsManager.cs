// The "EDMS" module's documents (096 IDocumentsManagement), which no part held, in its plainest form from its callers (112 DocumentForm,
// IncomingLetterForm, InternalForm, SendForRouteExtension and 074 RoutesController): a document is looked up by the number of its
// registration record (as 134's CheckRegNumber looks), an incoming letter by its correspondent's number and date; whether a document may
// be sent on for registration is the business logic's (134's IRouteManager) answer; an internal memo is delivered to its addressees (its
// internal receivers) by an execution route of the business logic, an examination point each, after its author's approval point unless
// that is not asked, started unless that is not asked.
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.TemplateLibrary;
using DS;
using Documents = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents;
using Incoming = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter;
using Internal = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingInternal;
using Record = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes;
using RegisteredDocument = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	class DocumentsManager : DisposableMarshalByRefObject, IDocumentsManagement
	{
		// 040's examination point (JalmeZo.EDMS.Routes.Examination point).
		static readonly OID ExaminationPoint = OIDs.FromString("00000004555CE7F03AD2489FB16CD74D914A9779");

		private readonly ISession _Session;

		public DocumentsManager(ISession session)
		{
			_Session = session;
		}

		IRouteManager _Routes()
		{
			return (IRouteManager)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName);
		}

		public OperationResult[] DeliverDocuments(OID[] documentOIDs, DeliverFields[] deliverFields)
		{
			using (IRouteManager routes = _Routes())
				return documentOIDs.Select((document, i) => _Deliver(routes, document, deliverFields[i])).ToArray();
		}

		OperationResult _Deliver(IRouteManager routes, OID document, DeliverFields fields)
		{
			var result = new OperationResult { ResultObject = document, ResultErrorCode = ErrorCode.Success };
			try
			{
				ObjectProperty[] values = _Session.ObjectDataManager.GetProperties(document, Internal.EDMS_FIELD_INTERNAL_EXECUTOR, Internal.EDMS_FIELD_INTERNAL_AUTHOR, PropertyTags.DisplayName);
				OID[] addressees = values[0].PropertyTag.IsEquals(Internal.EDMS_FIELD_INTERNAL_EXECUTOR) ? values[0].Value.GetMVoidVal() : new OID[0];
				if (addressees.Length == 0)
				{
					result.ResultErrorCode = ErrorCode.NoExecutor;
					result.ErrorDescription = "The document has no addressees.";
					return result;
				}
				string name = values[2].PropertyTag.IsEquals(PropertyTags.DisplayName) ? values[2].Value.GetstrVal() : string.Empty;
				var points = addressees.Select(addressee => new RoutePoint { OID = OIDs.NewOID(0), CategoryOID = ExaminationPoint, ExecutorOID = addressee, DisplayName = name }).ToList();
				if ((fields & DeliverFields.NotSendAuthorToVise) == 0 && values[1].PropertyTag.IsEquals(Internal.EDMS_FIELD_INTERNAL_AUTHOR))
					points.Insert(0, new RoutePoint
					{
						OID = OIDs.NewOID(0), CategoryOID = Schema.Approval.EDMS_Approval.Category.OID, ExecutorOID = values[1].Value.GetoidVal(), DisplayName = name,
						NextPointsOIDs = points.Select(point => point.OID).ToArray()
					});
				var route = new Route { OID = OIDs.NewOID(0), CategoryOID = Schema.Routes.Execution.Category.OID, DisplayName = name, Points = points.ToArray() };
				routes.CreateRoute(document, route);
				if ((fields & DeliverFields.DoNotStartExecution) == 0)
					routes.StartRoutes(route.OID);
			}
			catch (Exception error)
			{
				result.ResultErrorCode = ErrorCode.Exception;
				result.ErrorDescription = error.Message;
			}
			return result;
		}

		/// <summary>Documents of the category with a registration record of the number (those in the folders, where they are given).</summary>
		public OID[] GetDocumentsOIDsOnRegNumber(OID categoryOID, string regNumber, OID[] folderOIDs)
		{
			DS.TableRestriction restriction = new TableRestrictionHelper(DS.resAND.ConstVal,
				new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, categoryOID, DS.relopEQ.ConstVal),
				new SubRestrictionHelper(RegisteredDocument.RegistrationRecords.Tag, new TableRestrictionHelper(DS.resAND.ConstVal,
					new PropertyRestrictionHelper(Record.RegNumber.Tag, regNumber, DS.relopEQ.ConstVal)).GetTableRestriction())).GetTableRestriction();
			OID[] found = folderOIDs == null || folderOIDs.Length == 0
				? _Session.ObjectDataManager.GetObjectsInContainers(new[] { Documents.Tag }, restriction, new DS.SortOrderSet())
				: _Session.ObjectDataManager.GetChildren(folderOIDs, folderOIDs.Select(folder => Documents.Tag).ToArray(), restriction);
			return (found ?? new OID[0]).Distinct(OIDs.EqualityComparer.Instance).ToArray();
		}

		/// <summary>Documents from the correspondent with his registration number, registered by him on the same day.</summary>
		public OID[] GetDocumentsByRegInfo(RegInfo regInfo)
		{
			var conditions = new List<IRestrictionHelper>();
			if ((regInfo.Fields & RegInfoFields.Korrespondent) != 0)
				conditions.Add(new PropertyRestrictionHelper(Incoming.EDMS_FIELD_KORRESPONDENT, regInfo.Korrespondent, DS.relopEQ.ConstVal));
			if ((regInfo.Fields & RegInfoFields.SourceRegistrationNumber) != 0)
				conditions.Add(new PropertyRestrictionHelper(Incoming.PR_REGNUMBER_SOURCE, regInfo.SourceRegistrationNumber, DS.relopEQ.ConstVal));
			if ((regInfo.Fields & RegInfoFields.SourceRegistrationDate) != 0)
			{
				conditions.Add(new PropertyRestrictionHelper(Incoming.EDMS_FIELD_CREATION_DATE_SOURCE, regInfo.SourceRegistrationDate.Date, DS.relopGE.ConstVal));
				conditions.Add(new PropertyRestrictionHelper(Incoming.EDMS_FIELD_CREATION_DATE_SOURCE, regInfo.SourceRegistrationDate.Date.AddDays(1), DS.relopLT.ConstVal));
			}
			OID[] found = _Session.ObjectDataManager.GetObjectsInContainers(new[] { Documents.Tag },
				new TableRestrictionHelper(DS.resAND.ConstVal, conditions.ToArray()).GetTableRestriction(), new DS.SortOrderSet());
			return (found ?? new OID[0]).Distinct(OIDs.EqualityComparer.Instance).ToArray();
		}

		public bool CanSendForRegistartion(OID documentOID)
		{
			using (IRouteManager routes = _Routes())
				return routes.CanSendForRegistartion(documentOID);
		}
	}
}
