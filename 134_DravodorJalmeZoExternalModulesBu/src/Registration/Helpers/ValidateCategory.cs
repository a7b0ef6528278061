/*
 * Checks documents by their categories before registration. Each document's category must be, or
 * inherit from, the registration Document category, and must not be, or inherit from,
 * DocumentWithAutomaticNumbering. The first document in input order that fails either rule raises
 * JalmeZoException, named by its display name or, if that is blank, by its OID string. The batch
 * overload returns the categories in input order, and the single overload wraps it and returns the
 * first one.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using System;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers
{
	/// <summary>
	/// Клас, для проверки категории при регистрации документа
	/// </summary>
	public class ValidateCategory
	{
		private ISession _Session;

		public ValidateCategory(ISession session)
		{
			_Session = session;
		}

		/// <summary>
		/// Метод, который непосредственно выполняет проверку
		/// </summary>
		/// <param name="docOID"></param>
		/// <returns></returns>
		public OID ValidateCategories(OID docOID)
		{
			return ValidateCategories(new[] { docOID })[0];
		}

		/// <summary>
		/// Метод, который непосредственно выполняет проверку пачки документов
		/// </summary>
		/// <param name="docOIDs"></param>
		/// <returns></returns>
		public OID[] ValidateCategories(OID[] docOIDs)
		{
			var objMgr = _Session.ObjectDataManager;
			var catMgr = _Session.ObjectDataManager.CategoriesManager;
			var categories = catMgr.GetObjectsCategory(docOIDs);

			// Each base category is repeated once per document, so both result arrays line up by
			// index with docOIDs and categories.
			var canBeRegisteredPattern = catMgr.IsOrInheritedFrom(categories, OIDExtensions.CreateArray(Document.Category.OID, categories.Length));
			var canBeAutoNumbered = catMgr.IsOrInheritedFrom(categories, OIDExtensions.CreateArray(DocumentWithAutomaticNumbering.Category.OID, categories.Length));

			for (var i = 0; i < categories.Length; i++)
			{
				// Checking stops at the first failing document, so only the documents before it
				// are known to pass.
				if (!canBeRegisteredPattern[i])
				{
					throw new JalmeZoException(String.Format(Resources.DocumentNotSupportsRegistration, GetDocumentName(objMgr, docOIDs[i])));
				}
				if (canBeAutoNumbered[i])
				{
					OID docId = docOIDs[i];
					string docDisplayName = objMgr.GetObjectDisplayName(docId);
					if (String.IsNullOrWhiteSpace(docDisplayName))
					{
						string strDocId = docId.ToStringRepresentation();
					}
					throw new JalmeZoException(String.Format(Resources.DocumentCannotUseAutoNumberingAndRegistration, GetDocumentName(objMgr, docOIDs[i])));
				}
			}

			return categories;
		}

		/// <summary>
		/// Falls back to the OID's string form when the display name is null, empty or whitespace.
		/// </summary>
		private string GetDocumentName(IObjectDataManager mgr, OID id)
		{
			var displayName = mgr.GetObjectDisplayName(id);
			if (String.IsNullOrWhiteSpace(displayName))
			{
				displayName = id.ToStringRepresentation();
			}
			return displayName;
		}

	}
}
