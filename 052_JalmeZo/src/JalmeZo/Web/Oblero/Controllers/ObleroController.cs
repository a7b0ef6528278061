/*
 * Serves the dialogs and JSON actions for exchanging documents with the portal. Most actions
 * convert a string id to an OID, resolve IPublishedManager from the "Oblero" external module, make
 * one call on it, dispose it, and return JSON success; an exception caught there becomes a JSON
 * error. FillBaseDocumentData and CreateOnBaseDocument share _SetProperties, which copies
 * correspondents, the registration number and the configured fields from a base document into a
 * new one, then links the two documents both ways. CreateDialogSelectContract searches a
 * dictionary folder for a correspondent's recent documents and gives the view parallel id and name
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Dictionaries;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.JalmeZo.ExternalModules.Oblero;
using static Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument.Attributes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentCard;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.ObjectForm.Controllers;
using JalmeZo.Web.Oblero.Models;
using RegistrationRecords = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords;
using DocumentProjectAuthor = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.DocumentProjectAuthor;
using ObjectContainerSettings = JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings;
using String = System.String;
using OID = DS.OID;
using DocumentType = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;

namespace JalmeZo.Web.Oblero.Controllers
{
	/// <summary>
	/// Контроллер операций с документами портала.
	/// </summary>
	public class ObleroController : JalmeZo.Web.Controllers.ApplicationController
	{
		/// <summary>
		/// Создаёт диалог отказа в регистрации входящего документа.
		/// </summary>
		/// <param name="documentOID">OID документа.</param>
		public ActionResult CreateDialogRegistrationDenied(string documentOID)
		{
			// The dialog view reads the session and the client settings from ViewBag, so both are
			// set before rendering.
			base.ViewBag.JalmeZoSession = this.SessionJalmeZo;
			base.ViewBag.WebClientSettings = this.WebClientSettings;

			return this.PartialView("~/Views/Dialog/_PortalInputRegistrationDeniedText.cshtml");
		}

		/// <summary>
		/// Создаёт диалог отказа в регистрации обмена со службой.
		/// </summary>
		/// <param name="documentOID">OID документа.</param>
		public ActionResult CreateDialogServiceDenied(string documentOID)
		{
			base.ViewBag.JalmeZoSession = this.SessionJalmeZo;
			base.ViewBag.WebClientSettings = this.WebClientSettings;

			return this.PartialView("~/Views/Dialog/_PortalInputServiceDeniedText.cshtml");
		}
		/// <summary>
		/// Регистрация документа.
		/// </summary>
		/// <param name="documentId">Код документа.</param>
		public ActionResult ApprovedDocument(string documentId)
		{
			var documentOID = documentId.ToOID();
			try
			{
                // Only the registration-records property is requested, and its presence is what
                // counts as the document being registered.
                var properties = this.SessionJalmeZo.ObjectDataManager
                    .GetProperties(documentOID, new TPropertyTag[] {
                        RegistrationRecords.Tag
                    });
                // Returns the not-registered error when the result is null or empty, or when its
                // first element carries a different tag from the one requested.
                if (properties == null 
                    || properties.Length == 0
                    || !properties[0].PropertyTag.IsEquals(RegistrationRecords.Tag))
                    return this.JsonError(false, Resource.DocumentNotRegistered, JsonRequestBehavior.AllowGet);

                // The module interface is looked up by module name and interface full name, and
                // the using block disposes it right after the single call.
                using (var publishedManager = (IPublishedManager)this.SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Oblero", typeof(IPublishedManager).FullName))
				{
					publishedManager.SendDigitalSignatures(documentOID);
				}

				// The boolean true is the success flag the client checks; failures come back
				// through JsonError instead.
				return this.JsonResult(true, JsonRequestBehavior.AllowGet);
			}
			catch (Exception ex)
			{
				return this.JsonError(ex, JsonRequestBehavior.AllowGet);
			}
		}

		/// <summary>
		/// Запись об отказе в регистрации входящего документа.
		/// </summary>
		/// <param name="documentId">Код документа.</param>
		/// <param name="rejectText">Причина отказа в регистрации.</param>
		public ActionResult RegistrationDenied(string documentId, string rejectText)
		{
			var documentOID = documentId.ToOID();
			// Null or empty text is rejected with the comment-required message before any module
			// call, but text made only of spaces passes this check.
			if (String.IsNullOrEmpty(rejectText))
				return base.JsonError(false, Resource.CommentIsRequiredErrorText, JsonRequestBehavior.AllowGet);

			try
			{
				// Line breaks become spaces so the reason is sent as one line. "\r\n" is replaced
				// first so a Windows break gives one space, not two: "a\r\nb\nc" becomes "a b c".
				rejectText = rejectText.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
				using (var publishedManager = (IPublishedManager)this.SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Oblero", typeof(IPublishedManager).FullName))
				{
					publishedManager.RegistrationDenied(documentOID, rejectText);
				}

				return this.JsonResult(true, JsonRequestBehavior.AllowGet);
			}
			catch (Exception ex)
			{
				return this.JsonError(ex, JsonRequestBehavior.AllowGet);
			}
		}


		/// <summary>
		/// Запись об отказе в обмене с службой.
		/// </summary>
		/// <param name="documentId">Код документа.</param>
		/// <param name="rejectText">Причина отказа в регистрации.</param>
		public ActionResult ServiceDenied(string documentId, string rejectText)
		{
			var documentOID = documentId.ToOID();
			if (String.IsNullOrEmpty(rejectText))
				return base.JsonError(false, Resource.CommentIsRequiredErrorText, JsonRequestBehavior.AllowGet);

			try
			{
				// The same flattening as for registration denial: each line break becomes one
				// space.
				rejectText = rejectText.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
				using (var publishedManager = (IPublishedManager)this.SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Oblero", typeof(IPublishedManager).FullName))
				{
					publishedManager.ServiceDenied(documentOID, rejectText);
				}

				return this.JsonResult(true, JsonRequestBehavior.AllowGet);
			}
			catch (Exception ex)
			{
				return this.JsonError(ex, JsonRequestBehavior.AllowGet);
			}
		}

		/// <summary>
		/// Заполняет свойства будущего контракта значениями из входящего письма.
		/// </summary>
		/// <param name="newDocumentOID">OID будущего контракта.</param>
		/// <param name="baseDocumentOID">OID побудительного документа.</param>
		public ActionResult FillBaseDocumentData(string newDocumentOID, string baseDocumentOID)
		{
			try
			{
				// Any exception from copying or linking is returned as a JSON error rather than
				// thrown.
				this._SetProperties(newDocumentOID, baseDocumentOID);
				return this.JsonResult(true, JsonRequestBehavior.AllowGet);
			}
			catch (Exception ex)
			{
				return this.JsonError(ex, JsonRequestBehavior.AllowGet);
			}
		}

		/// <summary>
		/// Создает объект. Пробрасывает свойства побудительного документа в новый объект.
		/// </summary>
		public ActionResult CreateOnBaseDocument(string parentObjectOID, string tag, string categoryOID, string baseDocumentOID)
		{
			try
			{
				// Создаем объект через ObjectFormController
				ObjectFormController controller = DependencyResolver.Current.GetService<ObjectFormController>();
				// The resolved controller gets this request's context, so its action runs against
				// the current request.
				controller.ControllerContext = new ControllerContext(this.Request.RequestContext, controller);
				// If the action returns something other than a JsonResult, the cast gives null and
				// no object id is read.
				JsonResult json = controller.CreateObjectOID(parentObjectOID, tag, categoryOID) as JsonResult;

				// получаем OID созданного объекта
				string ObjectOID = null;
				if (json != null)
				{
					// RouteValueDictionary turns the public properties of the JSON data object
					// into key/value pairs, so the "result" member can be found by name.
					var jsonData = new RouteValueDictionary(json.Data);
					if (jsonData != null && jsonData.Count > 0)
					{
						foreach (var pair in jsonData)
						{
							// The key is matched case-insensitively, and the first match wins; a
							// value that is not a string leaves the id null.
							if (pair.Key.ToLower() == "result")
							{
								ObjectOID = pair.Value as string;
								break;
							}
						}
					}
				}

				// When no id was obtained, the action still answers with JSON success and skips
				// both the property copy and the redirect.
				if (string.IsNullOrWhiteSpace(ObjectOID))
						return this.JsonResult(true, JsonRequestBehavior.AllowGet);
				
				// Для проброса свойств контракта
				this._SetProperties(ObjectOID, baseDocumentOID);
				// Далее открываем его на просмотр.
				return RedirectToAction("Show", "ObjectForm", new { ObjectOID });
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Переносит свойства побудительного документа в новый документ и связывает их.
		/// </summary>
		/// <param name="newDocumentOID">Код будущего документа.</param>
		/// <param name="baseDocumentOID">Код побудительного документа.</param>
		private void _SetProperties(string newDocumentOID, string baseDocumentOID)
		{
			// Both objects are disposed at the end, or in the finally blocks below on an early
			// return or an exception.
			var newContract = this.SessionJalmeZo.OpenObject(newDocumentOID.ToOID());
			try
			{
			// The base document is opened inside the outer try, so the new document is still
			// disposed if this open fails.
			var baseDocumentOverride = this.SessionJalmeZo.OpenObject(baseDocumentOID.ToOID());
			try
			{

			string[] copiedFields = null;

			// The list of fields to copy comes from the base document's category object; it stays
			// null when that attribute is missing.
			using (var docTypeOverride = this.SessionJalmeZo.OpenObject(baseDocumentOverride.CategoryId))
			{
				var docCopiedFields = docTypeOverride[DocumentType.Attributes.FieldsUsedCopyingFunctionDocument.Tag];
				if(docCopiedFields!=null && docCopiedFields.Exists)
				{
					copiedFields = docCopiedFields.StringValues;
				}
			}

			// If the new document's category has no linked-documents attribute, the method returns
			// without changing or saving either document, and the finally blocks dispose both.
			var linkedDocumentsAttribute = newContract.Category[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_LINKED_DOCUMENTS];
			if (linkedDocumentsAttribute == null)
				return;

			// The single correspondent of the incoming letter becomes a one-element correspondent
			// list on the new document, replacing whatever it held.
			var korrOID = baseDocumentOverride[PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT];
			if (korrOID.Exists)
			{
				OID kOID = korrOID.OID;
				newContract[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS].OIDs = new OID[] { kOID };
			}

			// In the same way, the citizen-request author becomes the only physical correspondent.
			var KorrPhysicalOID = baseDocumentOverride[CITIZEN_REQUEST_AUTHOR.Tag];
			if (KorrPhysicalOID.Exists)
			{
				OID kOID = KorrPhysicalOID.OID;
				newContract[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS_PHYSICAL].OIDs = new OID[] { kOID };
			}

			// Delivery type is always set to e-mail and the project author to the acting user,
			// whatever the base document holds.
			newContract[PropertyTags.CA_OutgoingLetter.ViewDelivery].OID = DeliveryType.Records.EMailOID;
			newContract[DocumentProjectAuthor.Tag].OID = this.SessionJalmeZo.ActAsUserOID;

			var regNumberOID = baseDocumentOverride[PropertyTags.CA_IncomingLetter.PR_REGNUMBER];
			// The registration number is copied into the outgoing "to number" field only when both
			// properties exist.
			if (regNumberOID != null && regNumberOID.Exists)
			{
				var regNumber = regNumberOID.StringValue;
				var outRegNumber = newContract[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_TO_NUMBER];
				if (outRegNumber != null)
					outRegNumber.StringValue = regNumber;

			}

			// The configured field copy runs after the fixed assignments above, and only when the
			// list is non-empty.
			if (copiedFields != null && copiedFields.Length != 0)
			{
				new CopyDocument(this.SessionJalmeZo).Copy(baseDocumentOverride, newContract, copiedFields);
			}
			// The new document is saved with its link to the base first, then the base is saved
			// with the reverse link; if the second save fails, the first has already been stored.
			newContract.AddObjects(linkedDocumentsAttribute, new OID[] { baseDocumentOverride.Id });
			((ITransactiveEntity)newContract).SaveChanges();

			baseDocumentOverride.AddObjects(linkedDocumentsAttribute, new OID[] { newContract.Id });
			((ITransactiveEntity)baseDocumentOverride).SaveChanges();

			((IDisposable)newContract).Dispose();
			// Clearing the variable after disposal stops the finally block from disposing the
			// object a second time.
			newContract = null;
			((IDisposable)baseDocumentOverride).Dispose();
			baseDocumentOverride = null;
			}
			finally
			{
				// This is reached with a non-null value only on an early return or an exception.
				if (baseDocumentOverride != null)
					((IDisposable)baseDocumentOverride).Dispose();
			}
			}
			finally
			{
				// As with the base document, this disposes only an object that was not already
				// disposed on the normal path.
				if (newContract != null)
					((IDisposable)newContract).Dispose();
			}
		}

		/// <summary>
		/// Контрол публикаций в онлайн-приемную.
		/// </summary>
		public ActionResult PublishingToOnlineDocumentsControl(PartialContainerModel partialContainerModel)
		{
			// ViewBag is filled first, then the container settings are built from the posted model
			// and their column settings loaded before the view renders.
			this._InitializeViewBag();
			var settings = ObjectContainerSettings.FromPartialContainerModel(this.SessionJalmeZo, partialContainerModel);

			settings.LoadColumnSettings(this.SessionJalmeZo);

			return this.PartialView("~/Views/_PublishingToOnlineDocumentsControl.cshtml", settings);
		}

		/// <summary>
		/// Создаёт диалог отправки документа на портал для подписи.
		/// </summary>
		/// <param name="documentID">OID документа.</param>
		public ActionResult CreateDialogSendDocumentToPortal(string documentID)
		{
			base.ViewBag.JalmeZoSession = this.SessionJalmeZo;
			base.ViewBag.WebClientSettings = this.WebClientSettings;

			// The document id is passed as the view model, so the dialog can post it back.
			return this.PartialView("~/Views/Dialog/_SendDocumentToPortalForSign.cshtml", documentID);
		}

		/// <summary>
		/// Отправка документа на подпись.
		/// </summary>
		/// <param name="documentId">OID документа.</param>
		/// <param name="selectedOIDs">список маркированных файлов.</param>
		/// <param name="selectedCorrOIDs">список корреспондентов</param>
		public ActionResult SendDocumentToPortal(string documentId, string[] selectedOIDs, string selectedCorrOIDs)
		{
			var documentOID = documentId.ToOID();
			try
			{
				using (var publishedManager = (IPublishedManager)this.SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Oblero", typeof(IPublishedManager).FullName))
				{
					OID[] selectedFileOIDs = null;
					OID[] correspondentsOIDs = null;

					// Each selected file id is converted in order, so the array keeps the client's
					// order.
					List<OID> baf = new List<OID>();
					for (int i = 0; i < selectedOIDs.Length; i++)
					{
						OID doc_oid = selectedOIDs[i].ToOID();
						baf.Add(doc_oid);
					}
					selectedFileOIDs = baf.ToArray();
					// Correspondent ids come as one comma-separated string with no trimming: "a,b"
					// gives two ids, and an empty entry is still passed to ToOID.
					string[] selectedCorrOIDsStr = selectedCorrOIDs.Split(',');

					List<OID> corrOIDsList = new List<OID>();
					for (int i = 0; i < selectedCorrOIDsStr.Length; i++)
					{
						OID doc_oid = selectedCorrOIDsStr[i].ToOID();
						corrOIDsList.Add(doc_oid);
					}
					correspondentsOIDs = corrOIDsList.ToArray();
					// Correspondents are passed before files, which is the reverse of how the
					// arguments are received.
					publishedManager.SendDocumentToSign(documentOID, correspondentsOIDs, selectedFileOIDs);
				}
				return this.JsonResult(true, JsonRequestBehavior.AllowGet);
			}
			catch (Exception ex)
			{
				return this.JsonError(ex, JsonRequestBehavior.AllowGet);
			}
		}

		/// <summary>
		/// Окошко с выбором контрактов(ка).
		/// </summary>
		/// <param name="korrID">OID корреспондента.</param>
		/// <param name="objectCategoryName">Имя категории объекта.</param>
		public ActionResult CreateDialogSelectContract(string korrID, string objectCategoryName)
		{
			base.ViewBag.JalmeZoSession = this.SessionJalmeZo;
			base.ViewBag.WebClientSettings = this.WebClientSettings;

			// Only the first category found for the name is used; the null check below guards the
			// later lookups.
			var type = this.SessionJalmeZo.CategoriesManager.FindCategories(new[] { objectCategoryName })[0];

			var idArray = new List<string>();
			var nameArray = new List<string>();

			if (type != null)
			{
				// The folder to search is the dictionary of the category's contract attribute. An
				// empty or unspecified OID skips the search, and the dialog shows empty lists.
				var docsfolderOID = type[this._ContractTag].AttributeDescription.DictionaryOID;
				if (docsfolderOID.IsEmptyOrUnspecified() == false)
				{
					// The cutoff is 61 days before the current local time: a document dated 60
					// days ago qualifies, one dated 62 days ago does not.
					var paperContractDate = DateTime.Now.AddDays(-61);

					var dateRestriction = new PropertyRestrictionHelper(_ContractDate, paperContractDate, relopGE.ConstVal);
					var korrRestriction = new PropertyRestrictionHelper(EDMS_FIELD_KORRESPONDENT.Tag, korrID.ToOID(), relopEQ.ConstVal);
					// Joins the date and correspondent restrictions into the single restriction
					// given to the folder search.
					var concreteRestriction = new TableRestrictionHelper(0, dateRestriction, korrRestriction);

					var searchOIDs = this.SessionJalmeZo.ObjectDataManager.GetChildren(docsfolderOID, Folder.Attributes.Documents.Tag, concreteRestriction);

					if (searchOIDs != null && searchOIDs.Length != 0)
					{
						// Display names are fetched in one call, and index i of the names matches
						// OID i, which keeps the two lists aligned.
						var searchDescriptions = this.SessionJalmeZo.GetObjectsDisplayNames(searchOIDs);

						for (var i = 0; i < searchOIDs.Length; i++)
						{
							idArray.Add(searchOIDs[i].ToStringRepresentation());
							nameArray.Add(searchDescriptions[i]);
						}
					}

				}
			}

			// The model holds parallel id and name arrays, and both are empty when nothing
			// matched.
			var Model = new SelectContractModel(idArray.ToArray(), nameArray.ToArray());

			return this.PartialView("~/Views/Dialog/_SelectContract.cshtml", Model);
		}

		/// <summary>
		/// Tags used by CreateDialogSelectContract: this one gives the attribute whose dictionary
		/// is searched, and the next one is the date compared against the cutoff.
		/// </summary>
		private readonly TPropertyTag _ContractTag = PropertyTag.FromString("0x80D70F00");

		private readonly TPropertyTag _ContractDate = PropertyTag.FromUInt32(0x805D0040u);
	}
}
