/*
 * Serves the JSON that a jsTree client uses to show and edit a hierarchy of objects: it renders
 * the tree partial, lists a node's children, creates and renames nodes, checks whether a folder
 * can be deleted and reports per-node document counts. When no hierarchy tag is given,
 * GetChildren2 looks at the parent's category. With no hierarchy attribute it returns an empty
 * list, with one it uses that attribute, and with several it returns one node per attribute so the
 * client can pick one. Otherwise it pages through the parent's children container in batches of
 * _FetchCount and builds a node per child. The write and check actions reject guest users by
 * throwing AccessDenied, and every exception in those actions is returned as a JSON error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using DS;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Tree.Models.Tree;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder;
using Dravodor.JalmeZo.ObjectModel.Data.Tree;
using static Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using AccessDenied = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied;
using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;


namespace JalmeZo.Web.Tree.Controllers
{
	/// <summary>
	/// Controller who works with the tree
	/// </summary>
	[Authorize]
	public class TreeController : ApplicationController
	{
		/// <summary>
		/// Batch size for each query on a children container; paging goes on only while a batch
		/// comes back full.
		/// </summary>
		private const int _FetchCount = 10000;

		/// <summary>
		/// Displays the tree
		/// </summary>
		/// <param name="treeSettings">Tree settings</param>
		/// <returns>View which displays the tree</returns>
		[HttpPost]
		public ActionResult TreeControl(TreeSettings treeSettings)
		{
			this._InitializeViewBag();
			return this.PartialView("~/Plugin/JalmeZo.Web.Tree.dll/JalmeZo.Web.Tree.Views.Tree._TreeControl.cshtml", treeSettings);
		}

		/// <summary>
		/// Gets children objects
		/// </summary>
		/// <param name="objectOID">The OID of the parent object as a string</param>
		/// <param name="hierarchyTag">The hierarchy attribute</param>
		/// <returns>Children objects to be displayed</returns>
		[NoCache]
		public ActionResult GetChildren(string objectOID, string hierarchyTag)
		{
			// Uses the default icon size of 16 pixels.
			return this.GetChildren2(objectOID, hierarchyTag, 16);
		}

		/// <summary>
		/// Gets children objects
		/// </summary>
		/// <param name="objectOID">The OID of the parent object as a string</param>
		/// <param name="hierarchyTag">The hierarchy attribute</param>
		/// <param name="size">Image size, in pixels</param>
		/// <returns>Children objects to be displayed</returns>
		[NoCache]
		public ActionResult GetChildren2(string objectOID, string hierarchyTag, int size)
		{
			OID _objectOID = OIDConverter.FromString(objectOID);
			List<JsTree> nodes = new List<JsTree>();
			// A size of 0 falls back to 16, so size 0 gives 16x16 icons and size 24 gives 24x24;
			// any other value is used as given.
			int imageSize = size == 0 ? 16 : size;
			Size _imageSize = new Size(imageSize, imageSize);
			// The tag stays empty when hierarchyTag is null or empty, which starts the attribute
			// lookup below.
			TPropertyTag tag = PropertyTag.Empty;

			if (!string.IsNullOrEmpty(hierarchyTag))
			{
				tag = PropertyTag.FromString(hierarchyTag);
			}

			#region Get all tags

			if (PropertyTag.IsEmpty(tag))
			{
				// A one-element OID array is passed, so element 0 is the parent's category.
				ICategoryDescriptionHolder category = this.SessionJalmeZo.CategoriesManager.GetObjectsCategories(new[] { _objectOID })[0];

				List<IAttributeDescriptionHolder> attrList = new List<IAttributeDescriptionHolder>();

				attrList.AddRange(
					category.GetMultiContainerAttributes(AttributesQueryContext.Hierarchy, null));

				// With no hierarchy attribute there is nothing to expand, so an empty JSON array
				// is returned.
				if (attrList.Count == 0)
				{
					return this.Json(nodes, JsonRequestBehavior.AllowGet);
				}

				if (attrList.Count == 1)
				{
					tag = attrList[0].AttributeDescription.Tag;
				}
				else
				{
					// Each node carries the parent's OID plus an attribute tag, so one node stands
					// for one hierarchy of the same parent, with the icon of that attribute's
					// contained category.
					foreach (IAttributeDescriptionHolder attr in attrList)
					{
						nodes.Add
						(
							new JsTree()
							{
								attr = new JsTreeAttribute()
								{
									oid = _objectOID.ToStringRepresentation(),
									tag = attr.AttributeDescription.Tag.ToStringRepresentation()
								},
								data = new JsTreeData()
								{
									title = attr.DisplayName,
									icon =
										this.Url.Content(
											ImageManagerHelper.GetImageURL(attr.ContainedCategory, IconTypes.CategoryObject,
												_imageSize))
								}
							});
					}

					// The tag is still empty here; _SortTreeNodes orders the nodes only by title.
					return this.Json(this._SortTreeNodes(_objectOID, tag, nodes), JsonRequestBehavior.AllowGet);
				}
			}

			#endregion

			using (IObjectHolder rObject = this.SessionJalmeZo.OpenObject(_objectOID))
			{
				// Returns null, not an empty array, when the object has no value for this
				// attribute.
				if (!rObject[tag].Exists)
				{
					return null;
				}

				using (IObjectContainer container = rObject[tag].OpenChildrenObjectsContainer())
				{
					// Fetching is cut down to the display attribute, the parent OID and the
					// category OID, which feed the title, the link check and the icon. The
					// attribute descriptions come from the parent's category.
					container.FetchedAttributes.Clear();
				container.FetchedAttributes.Add(rObject.Category.DisplayAttribute);
				container.FetchedAttributes
					.Add(rObject.Category[AccessControlPropertyTags.ParentObjectOID]);
				container.FetchedAttributes
					.Add(rObject.Category[PropertyTags.ObjectCategoryOID]);
				// Sort orders are added to the container in the order TreeHelper returns them.
				List<SortOrder> sortOrders = TreeHelper.GetSortOrders(rObject[tag].Attribute, rObject);

					for (int index = 0; index < sortOrders.Count; index++)
					{
						container.SortOrders.Add(sortOrders[index]);
					}

					IObjectHolder[] items;

					// Each pass queries up to 10000 objects. A null or empty batch stops the loop,
					// and the while condition stops it after a partial batch, so 10000 items lead
					// to another query and 9999 end it.
					do
					{
						items = container.QueryObjects(_FetchCount, true);
						if (items == null)
						{
							break;
						}

						if (items.Length == 0)
						{
							break;
						}

						// Child counts are read for this batch's OIDs, and children[i] is paired
						// with items[i] by index. This relies on GetObjectOIDs and QueryObjects
						// giving the same objects in the same order.
						OID[] ids = container.GetObjectOIDs(_FetchCount, false);
						int[] children = this.SessionJalmeZo.ObjectDataManager.GetChildrenCount
						(
							ids,
							ids.Select(item => tag).ToArray(),
							true
						);

						for (int i = 0; i < items.Length; i++)
						{
							IObjectHolder item = items[i];
							bool isLink = false;

							// A child whose parent OID differs from the object being expanded is
							// marked as a link and gets the reference icon. Without a parent OID
							// value it is treated as a normal child.
							if (item[AccessControlPropertyTags.ParentObjectOID].Exists)
							{
								isLink = (item[AccessControlPropertyTags.ParentObjectOID].OID.Equals(rObject.Id) == false);
							}

							OID _itemOID = item.Id;
							string displayName = item.DisplayName;

							ExtendedFolderFlagsHelper extendedFolderFlagsHelper = new ExtendedFolderFlagsHelper();
							extendedFolderFlagsHelper.Initialize(item);

							string newDocumentsCount = null;
							string changedDocumentsCount = null;

							// The folder flag selects which count to compute. An unread count goes
							// to nrc, a content count goes to cc, and a zero count leaves the
							// field null.
							if (extendedFolderFlagsHelper.ExtendedFolderFlag ==
								ExtendedFolderFlagEnum.ShowUnreadCount)
							{
								int count = extendedFolderFlagsHelper.GetDocumentsCount(item.Session, item.Id);

								if (count != 0)
								{
									newDocumentsCount = count.ToString(CultureInfo.InvariantCulture);
								}
							}

							if (extendedFolderFlagsHelper.ExtendedFolderFlag ==
								ExtendedFolderFlagEnum.ShowContentCount)
							{
								int count = extendedFolderFlagsHelper.GetDocumentsCount(item.Session, item.Id);

								if (count != 0)
								{
									changedDocumentsCount = count.ToString(CultureInfo.InvariantCulture);
								}
							}

							nodes.Add(new JsTree()
							{
								attr = new JsTreeAttribute()
								{
									oid = _itemOID.ToStringRepresentation(),
									nrc = newDocumentsCount,
									cc = changedDocumentsCount
								},
								data = new JsTreeData()
								{
									title = displayName,
									icon =
										this.Url.Content(
											ImageManagerHelper.GetImageURL(item.Category,
												isLink ? IconTypes.CategoryObjectReference : IconTypes.CategoryObject, _imageSize))
								},
								state = children[i] == 0 ? "" : "closed"
							});

						}

					} while (items.Length >= TreeController._FetchCount);
				}
			}
			
			return this.Json(nodes, JsonRequestBehavior.AllowGet);
		}

		private List<JsTree> _SortTreeNodes(OID objectOID, TPropertyTag hierarchyTag, List<JsTree> treeNodes)
		{
			// Titles are ordered with the default string comparer for strings.
			return treeNodes.OrderBy(item => item.data.title).ToList();
		}

		/// <summary>
		/// Creates a new node (folder preferably) in the tree (DB)
		/// </summary>
		/// <param name="treeNodeSettings">Tree node settings</param>
		/// <returns>A JSON object representing the node</returns>
		[HttpPost]
		public ActionResult CreateNode(TreeNodeSettings treeNodeSettings)
		{
			try
			{
				// Throwing here, not returning, sends the denial through the catch block as a JSON
				// error.
				if (this.IsCurrentUserGuest)
				{
					throw new AccessDenied(Resource.AccessDenied);
				}

				using (IObjectHolder parentObject = this.SessionJalmeZo.OpenObject(treeNodeSettings.ObjectOID))
				{
					// The hierarchy tag must name an attribute of the parent's category; if it
					// doesn't, the result is null.
					IAttributeDescriptionHolder attribute = parentObject.Category[treeNodeSettings.HierarchyTag];
					if (attribute == null)
					{
						return null;
					}

					ICategoryDescriptionHolder category = null;
					// The category is picked in this order: the category given as text, then the
					// attribute's contained category, then CategoryOID if it is specified. If none
					// is found, null is returned.
					if (!string.IsNullOrWhiteSpace(treeNodeSettings.CategoryOIDText))
					{
						category = this.SessionJalmeZo.CategoriesManager.GetCategories(new[] { treeNodeSettings.CategoryOID })[0];
					}

					if (category == null)
					{
						category = attribute.ContainedCategory;

						if (category == null)
						{
							if (!treeNodeSettings.CategoryOID.IsEmptyOrUnspecified())
							{
								category = this.SessionJalmeZo.CategoriesManager.GetCategories(new[] { treeNodeSettings.CategoryOID })[0];
							}
						}

						if (category == null)
						{
							return null;
						}

						// Below a private user storage, the category that was picked is replaced
						// by the messages folder category. This only happens when no category text
						// was supplied.
						if (parentObject.Session.CategoriesManager.IsOrInheritedFrom(parentObject.Category.Id, Categories.CategoryUserPrivateStorageOID))
						{
							ICategoryDescriptionHolder categoryMessagesFolder = this.SessionJalmeZo.CategoriesManager.GetCategories(new[] { MessagesFolder.CategoryOID })[0];
							if (categoryMessagesFolder != null)
							{
								category = categoryMessagesFolder;
							}
						}
					}

					// The new object is named and saved before its node is built, so the node's
					// OID is the stored object's Id.
					IObjectHolder newNodeObject = parentObject.CreateObject(attribute, category);

					newNodeObject[PropertyTags.DisplayName].StringValue = treeNodeSettings.DisplayName;

					newNodeObject.SaveChanges();

					JsTree newNode = new JsTree()
					{
						attr = new JsTreeAttribute() { oid = newNodeObject.Id.ToStringRepresentation() },
						data = new JsTreeData()
						{
							title = treeNodeSettings.DisplayName,
							icon =
								this.Url.Content(ImageManagerHelper.GetImageURL(category, IconTypes.CategoryObject,
									treeNodeSettings.ImageSize))
						},
						state = ""
					};

					// The icon uses the image size sent by the client, not a default.
					return this.JsonResult(newNode, JsonRequestBehavior.AllowGet);
				}
			}
			catch (Exception ex)
			{
				return this.JsonError(ex, JsonRequestBehavior.AllowGet);
			}
		}

		/// <summary>
		/// Renames a node from the tree (in the DB)
		/// </summary>
		/// <param name="treeNodeSettings">Tree node information</param>
		/// <returns>JSON object containing true</returns>
		[HttpPost]
		public ActionResult RenameNode(TreeNodeSettings treeNodeSettings)
		{
			try
			{
				if (this.IsCurrentUserGuest)
				{
					throw new AccessDenied(Resource.AccessDenied);
				}

				using (IObjectHolder nodeObject = this.SessionJalmeZo.OpenObject(treeNodeSettings.ObjectOID))
				{
					// Only the display name changes. The object is saved and disposed before true
					// is returned.
					nodeObject[PropertyTags.DisplayName].StringValue = treeNodeSettings.DisplayName;
					nodeObject.SaveChanges();
				}

				return this.JsonResult(true, JsonRequestBehavior.DenyGet);
			}
			catch (Exception ex)
			{
				return this.JsonError(ex, JsonRequestBehavior.DenyGet);
			}
		}

		/// <summary>
		/// Checks wheter a folder can be deleted
		/// </summary>
		/// <param name="objectOID">The OID (string) of the folder</param>
		/// <returns>JSON object containing true or false</returns>
		[HttpPost]
		public ActionResult CanDeleteFolder(string objectOID)
		{
			try
			{
				if (this.IsCurrentUserGuest)
				{
					throw new AccessDenied(Resource.AccessDenied);
				}

				using (IObjectHolder fixedFolder = this.SessionJalmeZo.OpenObject(OIDConverter.FromString(objectOID)))
				{
					// The object is opened only for the check and is disposed once the result is
					// built.
					return this.JsonResult(CanDeleteFolderHelper.CanDeleteFolder(fixedFolder), JsonRequestBehavior.DenyGet);
				}
			}
			catch (Exception ex)
			{
				return this.JsonError(ex, JsonRequestBehavior.DenyGet);
			}
		}

		/// <summary>
		/// Gets JS tree additional atributes for each item
		/// </summary>
		/// <param name="objectsOIDs">The array of the item's OIDs</param>
		/// <returns>JSON with the object attributes</returns>
		[HttpPost]
		public ActionResult GetTreeNodeAditionalInfo(string[] objectsOIDs)
		{
			try
			{
				OID[] oids = objectsOIDs.ToOIDs();

				// Keying by OID with the OID comparer removes duplicate requests, so each distinct
				// object is opened only once.
				Dictionary<OID, JsTreeAttributeCount> jsTreeDictionary =
					new Dictionary<OID, JsTreeAttributeCount>(OIDConverter.EqualityComparer.Instance);

				foreach (OID oid in oids)
				{
					jsTreeDictionary[oid] = new JsTreeAttributeCount();
				}

				foreach (KeyValuePair<OID, JsTreeAttributeCount> item in jsTreeDictionary)
				{
					using (IObjectHolder rObject = this.SessionJalmeZo.OpenObject(item.Key))
					{
						// The count rules match GetChildren2: unread counts go to nrc and content
						// counts to cc, and zero leaves the field null.
						ExtendedFolderFlagsHelper extendedFolderFlagsHelper = new ExtendedFolderFlagsHelper();
						extendedFolderFlagsHelper.Initialize(rObject);

						if (extendedFolderFlagsHelper.ExtendedFolderFlag ==
							ExtendedFolderFlagEnum.ShowUnreadCount)
						{
							int count = extendedFolderFlagsHelper.GetDocumentsCount(rObject.Session, rObject.Id);
							if (count != 0)
							{
								item.Value.nrc = count.ToString(CultureInfo.InvariantCulture);
							}
						}

						if (extendedFolderFlagsHelper.ExtendedFolderFlag ==
							ExtendedFolderFlagEnum.ShowContentCount)
						{
							int count = extendedFolderFlagsHelper.GetDocumentsCount(rObject.Session, rObject.Id);
							if (count != 0)
							{
								item.Value.cc = count.ToString(CultureInfo.InvariantCulture);
							}
						}
					}
				}

				List<JsTreeAttributeCount> oidsCount = new List<JsTreeAttributeCount>();
				// The results are listed again in input order, so ["a","b","a"] gives three
				// entries, and the first and third are the same instance. TryGetValue always
				// succeeds here because every OID was added above.
				foreach (OID oid in oids)
				{
					JsTreeAttributeCount count;
					jsTreeDictionary.TryGetValue(oid, out count);
					oidsCount.Add(count);
				}

				return this.JsonResult(oidsCount, JsonRequestBehavior.AllowGet);
			}
			catch (Exception ex)
			{
				return this.JsonError(ex, JsonRequestBehavior.AllowGet);
			}
		}
	}
}
