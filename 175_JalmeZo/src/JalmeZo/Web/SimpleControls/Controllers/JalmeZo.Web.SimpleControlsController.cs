/*
 * An MVC controller that returns JSON for the simple client controls: display names for object
 * OIDs, name-to-object lookups under a parent, sorted child lists for select boxes, and
 * typical-text resolution. Every action works through the shared SessionJalmeZo session. Errors
 * raised inside an action's try block come back as JsonError instead of propagating. Matches found
 * by ResolveNamesToOIDs come from _GetComplexRestriction. Both typical-text actions end in
 * _ResolveTextByOID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using DS;

using Dravodor.JalmeZo.ObjectModel.Data;

using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.Restriction;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.TypicalTexts;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Restriction = DS.TableRestriction;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

using String = System.String;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace JalmeZo.Web.SimpleControls.Controllers
{
	public class SimpleControlsController : ApplicationController
	{
		[HttpPost]
		public ActionResult GetDisplayNames(String[] objectOIDs)
		{
			try
			{
				// When no OIDs result, the reply is an empty string rather than an empty
				// collection, so the client must accept both shapes.
				OID[] foundOIDs = objectOIDs.ToOIDs();
				if(foundOIDs.Length == 0)
					return JsonResult(String.Empty);

				var displayNames = SessionJalmeZo.GetObjectsDisplayNames(foundOIDs);

				return JsonResult(displayNames);
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}


		[HttpPost]
		public ActionResult GetDisplayNameForNewObject(String objectOID)
		{
			try
			{
				// The display name is read before the holder is disposed at the end of the using
				// block.
				using(IObjectHolder oh = SessionJalmeZo.OpenObject(objectOID))
				{
					return JsonResult(oh.DisplayName);
				}
			}
			catch(Exception ex)
			{
				return JsonError(ex);
			}
		}


		[HttpPost]
		public ActionResult ResolveNamesToOIDs(String[] text, String parentOID, String tag)
		{
			// Null or empty input returns an empty object without touching the session.
			if(text == null || text.Length == 0)
				return Json(new { });

			try
			{
				var oidParent = parentOID.ToOID();
				var tagObjects = tag.ToPropertyTag();
				// A tag string that converts to an empty tag falls back to the address book
				// folder's records attribute.
				if(tagObjects.IsEmpty())
					tagObjects = AddressBookFolder.Attributes.Records.Tag;

				// Maps each trimmed search text to a map of OID string to display name. For
				// example, "  Ann" and "Ann " both become the key "Ann", so the later one replaces
				// the earlier entry.
				var addressBookQuery = new Dictionary<String, Dictionary<String, String>>();
				for(int j = 0; j < text.Length; j++)
				{
					if(String.IsNullOrWhiteSpace(text[j]))
						continue;

					// The entry is created before querying, so a text with no matches still
					// appears with an empty map.
					addressBookQuery[text[j].Trim()] = new Dictionary<String, String>();

					var oids = SessionJalmeZo.ObjectDataManager.GetChildren(new OID[] { oidParent }, new DS.TPropertyTag[] { tagObjects }, this._GetComplexRestriction(text[j].Trim()), true, true);

					var mailNames = SessionJalmeZo.GetObjectsDisplayNames(oids);

					// Assumes mailNames is index-aligned with oids, one name per OID in the same
					// order.
					for(int i = 0; i < oids.Length; i++)
					{
						addressBookQuery[text[j].Trim()][oids[i].ToStringRepresentation()] = mailNames[i];
					}
				}

				return JsonResult(addressBookQuery);
			}
			catch(Exception ex)
			{
				return JsonError(ex);
			}
		}


		public ActionResult GetContinaerObjects(String id, String tag, String restriction, String[] hiddenOIDs, String[] additionalOIDs)
		{
			try
			{
				var contaierOID = id.ToOID();
				var containerTag = tag.ToPropertyTag();

				// The OID comparer makes container children and additionalOIDs that refer to the
				// same object collapse into one entry, where the later write wins.
				Dictionary<OID, SelectListItem> oidAndSelectedItemList = new Dictionary<OID, SelectListItem>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
				using(IObjectHolder containerObject = SessionJalmeZo.OpenObject(contaierOID))
				{
					// With no tag given, the Dictionary schema's Documents attribute supplies the
					// children.
					if(containerTag.IsEmpty())
						containerTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag;

					using(IObjectContainer documentContainer = containerObject[containerTag].OpenChildrenObjectsContainer())
					{
						var restrictionList = new List<object>();
						if(!String.IsNullOrWhiteSpace(restriction))
							restrictionList.Add(restriction.ToRestriction());

						var hideOIDs = hiddenOIDs.ToOIDs();
						if(hideOIDs.Length > 0)
							restrictionList.Add(Dravodor.JalmeZo.ObjectModel.Data.Restriction.Basic.IgnoreOIDsRestriction(hideOIDs));

						// All collected conditions are ANDed. With none, the container's
						// restriction is left untouched.
						if(restrictionList.Any())
							documentContainer.Restriction = new DS.TableRestriction(DS.resAND.ConstVal, restrictionList.ToArray());

						SortOrder sortOrder = new SortOrder();
						sortOrder.Order = DS.TABLE_SORT_ASCEND.ConstVal;
						sortOrder.SortProperty.SetPropertyTag(PropertyTags.DisplayName);

						// Existing sort orders are cleared so display name is the only sort key.
						documentContainer.SortOrders.Clear();
						documentContainer.SortOrders.Add(sortOrder);

						// Fetches pages of up to 500 OIDs until a null or empty page arrives. It
						// relies on GetObjectOIDs advancing through the container on each call.
						while(true)
						{
							documentContainer.ReSetFetchedAttributes(new DS.TPropertyTag[] { PropertyTags.ObjectOID });

							var oids = documentContainer.GetObjectOIDs(500, false);
							if(oids == null || oids.Length == 0)
								break;

							var mailNames = SessionJalmeZo.GetObjectsDisplayNames(oids);

							for (int k = 0; k < oids.Length; k++)
								oidAndSelectedItemList[oids[k]] = new SelectListItem() { Value = oids[k].ToStringRepresentation(), Text = mailNames[k] };
						};
					}
				}

				// additionalOIDs are added after the container query, so they appear even if
				// hiddenOIDs or the restriction excluded them.
				var hideOIDsUnconditionally = additionalOIDs.ToOIDs();

				if(hideOIDsUnconditionally.Length > 0)
				{
					var mailNames = SessionJalmeZo.GetObjectsDisplayNames(hideOIDsUnconditionally);

					for(int k = 0; k < hideOIDsUnconditionally.Length; k++)
						oidAndSelectedItemList[hideOIDsUnconditionally[k]] = new SelectListItem() { Value = hideOIDsUnconditionally[k].ToStringRepresentation(), Text = mailNames[k] };
				}

				var returnResult = oidAndSelectedItemList.GetValueArray();

				return JsonResult(returnResult);
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		/// <summary>
		/// Wraps the single display-name content condition in an AND table restriction, the form
		/// GetChildren takes.
		/// </summary>
		private Restriction _GetComplexRestriction(String searchText)
		{
			// The medium level is a prefix match (as the client's reference editor resolves names); accents are non-spacing marks.
			var subjectContentRestriction = new ContentRestrictionHelper(PropertyTags.DisplayName, searchText, DS.flPrefix.ConstVal | DS.flIgnoreNonSpace.ConstVal);

			var tableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, subjectContentRestriction);

			return tableRestrictionHelper.GetTableRestriction();
		}


		public ActionResult ResolveText(String text)
		{
			try
			{
				var typicalTextOID = TypicalTextsResolverHelper.FindResolveTextOID(SessionJalmeZo, text);
				// An empty or unspecified OID means no typical text matched, and the reply is an
				// empty string.
				if (typicalTextOID.IsEmptyOrUnspecified())
					return JsonResult(String.Empty);

				return _ResolveTextByOID(typicalTextOID);
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		public ActionResult ResolveTextByOID(String typicalTextOID)
		{
			// The string is converted to an OID before _ResolveTextByOID's try block is entered.
			return _ResolveTextByOID(typicalTextOID.ToOID());
		}

		private ActionResult _ResolveTextByOID(OID typicalTextOID)
		{
			try
			{
				var typicalText = TypicalTextsResolverHelper.GetResolveText(SessionJalmeZo, typicalTextOID);

				return JsonResult(typicalText);
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}
	}
}
