/*
 * Reads a document's properties and those of its category from the object data manager and packs
 * them into a DocumentProperties. Two batch reads are made: one on the document, whose category
 * OID then drives a second read on the category for the template settings. Each returned slot is
 * compared with the tag asked for, and only a matching slot is read; otherwise the value keeps its
 * default, so most fields come back empty instead of causing a failure.
 */
using System;
using System.Globalization;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document
{
	/// <summary>
	/// Реалиация интерфейса IDocumentPropertiesFactory
	/// </summary>
	internal class DocumentPropertiesFactory : IDocumentPropertiesFactory
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="obj">FDApp.Data.</param>
		/// <exception cref="ArgumentNullException">obj.</exception>
		public DocumentPropertiesFactory(IObjectDataManager obj)
		{
			_Obj = obj ?? throw new ArgumentNullException(nameof(obj));
		}

		/// <see cref="IDocumentPropertiesFactory.GetDocumentInfo"/>
		public IDocumentProperties GetDocumentInfo(OID documentID)
		{
			// Results are read by position, so the order of tags here must match the indices 0 to
			// 6 used below; adding or moving a tag means renumbering every check.
			var docProps = _Obj.GetProperties(documentID,
 				PropertyTags.DisplayName, //0
 				EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT,// 1
 				PropertyTags.ObjectCategoryOID, //2
 				EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION, //3
 				EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_CREATION, //4
 				EDMS.Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER, //5
				UniversalDocument.Attributes.DocSum.Tag // 6
			);

			// The OID text is the fallback, so a document whose display name is not returned still
			// gets a name.
			var name = documentID.ToStringRepresentation();
			if (docProps[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
			{
				name = docProps[0].Value.GetstrVal();
			}
			var content = string.Empty;
			if (docProps[1].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT))
			{
				content = docProps[1].Value.GetstrVal();
			}

			// The category OID is the one required value, because the template settings are looked
			// up through it; without it the method throws instead of returning partial data.
			if (!docProps[2].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
			{
				throw new ApplicationException();
			}
			var regDate = string.Empty;
			if (docProps[3].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION))
			{
				// The stored value is a Windows file time; FromFileTime turns it into local time
				// and ToString formats it in the current culture.
				regDate = System.DateTime.FromFileTime(docProps[3].Value.GettVal()).ToString();
			}
			// The task creation date is only a fallback: a matched slot 3 always yields non-empty
			// text, so slot 4 is read only when slot 3 was not returned.
			if (string.IsNullOrEmpty(regDate) && (docProps[4].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_CREATION)))
			{
				regDate = System.DateTime.FromFileTime(docProps[4].Value.GettVal()).ToString();
			}

			var regNum = string.Empty;
			if (docProps[5].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER))
			{
				regNum = docProps[5].Value.GetstrVal();
			}

			var DocSum = string.Empty;
			if (docProps[6].PropertyTag.IsEquals(UniversalDocument.Attributes.DocSum.Tag))
			{
				// The sum is stored as an OLE Automation currency, an integer scaled by 10 000, so
				// a stored 1234500 gives 123.45, written with a dot whatever the server culture.
				DocSum = decimal.FromOACurrency(docProps[6].Value.GetcurVal()).ToString(CultureInfo.InvariantCulture);
			}

			var catID = docProps[2].Value.GetoidVal();
			var templateCode = string.Empty;
			var templateVersion = string.Empty;
			var templateOwnerCode = string.Empty;
			var useUT = false;
			// Unlike the string values, fields stays null rather than empty when the category has
			// no unique field names.
			string[] fields = null;
			var docCatProps = _Obj.GetProperties(catID, 
				DocumentTypeExtender.Attributes.TemplateCode.Tag, //0
				DocumentTypeExtender.Attributes.TemplateVersion.Tag, //1
				DocumentTypeExtender.Attributes.UniqueFieldNames.Tag, //2
				DocumentTypeExtender.Attributes.EDRPOUTemplateOwner.Tag, //3
				DocumentTypeExtender.Attributes.UseUniversalTemplate.Tag //4
			);
			if (docCatProps[0].PropertyTag.IsEquals(DocumentTypeExtender.Attributes.TemplateCode.Tag))
			{
				templateCode = docCatProps[0].Value.GetstrVal();
			}
			if (docCatProps[1].PropertyTag.IsEquals(DocumentTypeExtender.Attributes.TemplateVersion.Tag))
			{
				templateVersion = docCatProps[1].Value.GetstrVal();
			}
			if (docCatProps[2].PropertyTag.IsEquals(DocumentTypeExtender.Attributes.UniqueFieldNames.Tag))
			{
				fields = docCatProps[2].Value.GetMVstrVal();
			}
			if (docCatProps[3].PropertyTag.IsEquals(DocumentTypeExtender.Attributes.EDRPOUTemplateOwner.Tag))
			{
				templateOwnerCode = docCatProps[3].Value.GetstrVal();
			}
			if (docCatProps[4].PropertyTag.IsEquals(DocumentTypeExtender.Attributes.UseUniversalTemplate.Tag))
			{
				useUT = docCatProps[4].Value.GetbVal();
			}
			return new DocumentProperties(documentID, name, content, templateOwnerCode, templateVersion, templateCode, fields, useUT, regDate, regNum, DocSum);
		}

		/// <summary>
		/// FDApp.Data.
		/// </summary>
		private IObjectDataManager _Obj;
	}
}
