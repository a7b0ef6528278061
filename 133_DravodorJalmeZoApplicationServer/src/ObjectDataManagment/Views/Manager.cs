/*
 * Finds, lists, creates, ranks and deletes view objects that hang either off an object or off the
 * category attribute whose tag equals a given container tag, and can copy the chosen view into a
 * mail folder as a folder view. Lookups run through the caller's session in a fixed order: the
 * acting user's views under the UserViews attribute, administrative views under the Views
 * attribute, then views bound to the matching attribute of the object's category. Merged lists are
 * keyed by view OID, so a source read later replaces an earlier descriptor with the same OID.
 * Folder-view export reads the selected view's XML body, fills a template loaded from embedded
 * resources, and writes objects through a second administrative session that the constructor
 * creates and Dispose releases. SetDefaultView and CreateView write in a cloned session inside a
 * transaction they commit only when they started it.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging;
using EntryIDs = Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.OutlookView;
using System.Xml.Serialization;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.JalmeZoView;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.IO;
using StreamCopy = Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views
{
	/// <summary>
	/// Менеджер, обробляє типи Stored view та UserView
	/// </summary>
	internal class Manager : DisposableMarshalByRefObject, IViewsManager
	{
		#region Constructor
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="session">Сеанс, від імені якого виконуються операції.</param>
		/// <param name="sessionFactory">Фабрика сеансів.</param>
		public Manager(ISession session, ISessionFactory sessionFactory)
		{
			// The caller's session carries every read and every view creation, so its ActAsUserOID
			// decides which user views are found and which descriptors are flagged as user views.
			_Session = session;
			// A separate administrative session is created once for the lifetime of this manager
			// and used for the folder-view reads and writes; this class owns it and releases it in
			// Dispose.
			_AdministrativeSession = sessionFactory.CreateInternalAdministrativeSession();
		} // public Manager(Session session) 
		#endregion

		#region Support members
		/// <summary>
		/// Повертає ідентифікатори всіх користувацьких видів - шукає в коренях
		/// </summary>
		/// <param name="userID">Ідентифікатор користувача</param>
		/// <param name="objectIDs">Обєкти в яких шуркти</param>
		/// <param name="containerTag">Тег контейнера</param>
		private DS.OID[] _GetUserObjectiveViews(DS.OID userID, DS.TPropertyTag containerTag, params DS.OID[] objectIDs)
		{
			// The first condition keeps only child views whose User property equals userID.
			Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper userRestrictionHelper =
				new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.UserView.Attributes.User.Tag, userID, DS.relopEQ.ConstVal);
			// The view stores its container tag as an integer, so the tag is converted before it
			// is compared with the ContainerTag property.
			int intContainerTag = PropertyTag.ToInt32(containerTag);
			Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper containerTagRestrictionHelper =
				new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.StoredView.Attributes.ContainerTag.Tag, intContainerTag, DS.relopEQ.ConstVal);
			Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper userRestiction =
				new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resProperty.ConstVal, userRestrictionHelper);
			Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper containerRestiction =
				new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resProperty.ConstVal, containerTagRestrictionHelper);
			// The AND joins both conditions, so a view must belong to this user and to this
			// container to be returned.
			Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper finalRestriction =
				new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal,
				userRestiction, containerRestiction);
			// Children are read from the UserViews attribute of every object passed in objectIDs,
			// and the combined restriction filters them.
			DS.OID[] viewsIDs = _Session.ObjectDataManager.GetChildren(objectIDs, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.UserViews.Tag }, finalRestriction.GetTableRestriction());
			return viewsIDs;
		} // private DS.OID[] _GetUserObjectiveViews(DS.OID userID, DS.TPropertyTag containerTag, params DS.OID[] objectIDs) 

		
		/// <summary>
		/// Unlike _GetUserObjectiveViews this has no user condition, so it returns the user views
		/// of every user for the container tag; GetAvailableAllViews and RemoveAllUserViews depend
		/// on that.
		/// </summary>
		private DS.OID[] _GetAllUsersObjectiveViews(DS.TPropertyTag containerTag, params DS.OID[] objectIDs)
		{			
			int intContainerTag = PropertyTag.ToInt32(containerTag);
			Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper containerTagRestrictionHelper =
				new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.StoredView.Attributes.ContainerTag.Tag, intContainerTag, DS.relopEQ.ConstVal);
			Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper containerRestiction =
				new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resProperty.ConstVal, containerTagRestrictionHelper);
			DS.OID[] viewsIDs = _Session.ObjectDataManager.GetChildren(objectIDs, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.UserViews.Tag }, containerRestiction);
			return viewsIDs;
		} 
		/// <summary>
		/// Повертає ідентифікатори всіх користувацьких видів - шукає в атрибутах
		/// </summary>
		/// <param name="attributeID">Ідентифікатор атрибута</param>		
		/// <param name="userID">Ідентифікатор користувача</param>
		private DS.OID[] _GetUserAttributiveViews(DS.OID attributeID, DS.OID userID)
		{					
			// Only the user is tested here, with no container condition; every caller passes as
			// attributeID the attribute whose tag equals the container tag.
			Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper userRestrictionHelper =
				new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.UserView.Attributes.User.Tag, userID, DS.relopEQ.ConstVal);
			Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper userContainerRestiction =
				new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resProperty.ConstVal, userRestrictionHelper);
			DS.OID[] viewsIDs = _Session.ObjectDataManager.GetChildren(new DS.OID[] { attributeID }, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.UserViews.Tag }, userContainerRestiction.GetTableRestriction());
			return viewsIDs;
		} 
		/// <summary>
		/// Administrative views live under the Views attribute rather than UserViews and are
		/// filtered only by container tag, with no user condition.
		/// </summary>
		private DS.OID[] _GetAdministrativeObjectiveViews(DS.TPropertyTag containerTag, params DS.OID[] objectIDs)
		{
			int intContainerTag = PropertyTag.ToInt32(containerTag);
			Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper containerTagRestrictionHelper =
				new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.StoredView.Attributes.ContainerTag.Tag, intContainerTag, DS.relopEQ.ConstVal);
			Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper containerRestiction =
				new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resProperty.ConstVal, containerTagRestrictionHelper);
			DS.OID[] viewsIDs = _Session.ObjectDataManager.GetChildren(objectIDs, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.Views.Tag }, containerRestiction.GetTableRestriction());
			return viewsIDs;
		} // private DS.OID[] _GetAdministrativeObjectiveViews(DS.TPropertyTag containerTag, params DS.OID[] objectIDs)

		private DS.OID[] _GetAdministrativeAttributiveViews(DS.OID attributeID)
		{					
			// An empty TableRestriction applies no filter, so every child under the attribute's
			// Views attribute is returned.
			DS.OID[] viewsIDs = _Session.ObjectDataManager.GetChildren(new DS.OID[] { attributeID }, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.Views.Tag }, new DS.TableRestriction());
			return viewsIDs;
		} // private DS.OID[] _GetAdministrativeAttributiveViews(DS.OID attributeID)	
		/// <summary>
		/// Знаходить ід вида, що обрано по замовчуванню
		/// </summary>
		/// <param name="viewsIDs">Ідентифікатори видів</param>
		private DS.OID _GetBestDefaultView(DS.OID[] viewsIDs)
		{
			// A default-constructed OID is returned for a null or empty array, and callers test
			// the result with IsEmptyOrUnspecified.
			DS.OID result = new DS.OID();
			if (viewsIDs != null && viewsIDs.Length > 0)
			{
				// The first view is the fallback when none is flagged as default; for example, [A
				// false, B false] gives A, while [A false, B true, C true] gives B.
				result = viewsIDs[0];
				// One batched read returns one row per view, and row j lines up with viewsIDs[j];
				// only the DefaultView property is requested, so it sits at index 0.
				DS.ObjectProperty[][] viewProperties = _Session.ObjectDataManager.GetProperties(viewsIDs, new DS.TPropertyTag[] {
					Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag
				});
				for (int j = 0; j < viewsIDs.Length; j++)
				{
					// The tag check skips a row whose first property is not DefaultView, so a view
					// without that property cannot win.
					if (PropertyTag.Equals(viewProperties[j][0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag) &&
						viewProperties[j][0].Value.GetbVal())
					{
						result = viewsIDs[j];
						break;
					}
				}
			}
			return result;
		} // private DS.OID _GetBestDefaultView(DS.OID[] viewOIDs)

		/// <summary>
		/// Отримати вид для заданого контейнера із атрибутів.
		/// </summary>
		/// <param name="catDescr">Опис категорії об'єкта</param>
		/// <param name="containerTag">Тег контейнера</param>
		private DS.OID _GetAttributiveView(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription catDescr, DS.TPropertyTag containerTag, out bool userView)
		{
			// userView is set to true only when a view of the acting user is chosen; an
			// administrative result or no result leaves it false.
			DS.OID viewID = OID.Unspecified;
			userView = false;
			if (catDescr.Attributes != null)
			{
				DS.OID attrOID =OID.Unspecified;
				// The first attribute whose tag equals the container tag is used, and later
				// matches are ignored.
				for (int j = 0; j < catDescr.Attributes.Length; j++)
				{
					if (PropertyTag.Equals(catDescr.Attributes[j].Tag, containerTag))
					{
						attrOID = catDescr.Attributes[j].AttributeOID;
						break;
					}
				}
				// When no attribute matches, no view query runs and Unspecified is returned.
				if (!OID.IsEmptyOrUnspecified(attrOID))
				{
					// Шукаємо перегляди, що прив'язаний до атрибутів
					DS.OID[] userViewsOIDs = _GetUserAttributiveViews(attrOID, _Session.AccessControlManager.RoleManager.ActAsUserOID);
					DS.OID userBestView = _GetBestDefaultView(userViewsOIDs);
					if (!OID.IsEmptyOrUnspecified(userBestView))
					{
						// Відразу зі звичайних атрибутів прибуток небагато, то ж шукаємо задані користувачем
						viewID = userBestView;
						userView = true;
					}
					else 
					{
						// This administrative fallback runs only when the user has no view under
						// this attribute.
						DS.OID[] viewsOIDs = _GetAdministrativeAttributiveViews(attrOID);
						DS.OID bestView = _GetBestDefaultView(viewsOIDs);
						if (!OID.IsEmptyOrUnspecified(bestView))
						{
							viewID = bestView;
						}
					}
				}
			}
			return viewID;
		} // private DS.OID _GetAttributiveView(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription catDescr, DS.TPropertyTag containerTag)

		/// <summary>
		/// Performs the same search as _GetAttributiveView but returns the attribute itself: the
		/// first attribute whose tag equals containerTag, or Unspecified when Attributes is null or
		/// nothing matches.
		/// </summary>
		private DS.OID _GetAttributeByConainerTag(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription catDescr, DS.TPropertyTag containerTag)
		{
			DS.OID attrOID =OID.Unspecified;

			if (catDescr.Attributes != null)
			{				
				for (int j = 0; j < catDescr.Attributes.Length; j++)
				{
					if (PropertyTag.Equals(catDescr.Attributes[j].Tag, containerTag))
					{
						attrOID = catDescr.Attributes[j].AttributeOID;
						break;
					}
				}
			}

			return attrOID;
		}
		#endregion // Support members
		#region IViewsManager Members

		/// <summary>
		/// Picks where a new user view should be attached: to the object itself when its category
		/// is or inherits ObjectWithViews, otherwise to the category attribute matching
		/// containerTag, which may come back Unspecified.
		/// </summary>
		public DS.OID GetParentForNewUserView(DS.OID objectID, DS.TPropertyTag containerTag)
		{
			DS.OID result = OID.Unspecified;
			
			// Одержуємо опис категорії
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] catDescrs = _Session.ObjectDataManager.CategoriesManager.GetObjectsCategoryDescription(
				new DS.OID[] { objectID },
				CategoryDescription.Fields.DefaultCategoryContainer |
				CategoryDescription.Fields.CategoryCategoryOID |
				CategoryDescription.Fields.Name |
				CategoryDescription.Fields.DisplayName |
				CategoryDescription.Fields.DisplayAttributeOID,
				AttributeDescription.Fields.ContainedCategoryOID |
				AttributeDescription.Fields.Name |
				AttributeDescription.Fields.DisplayName |
				AttributeDescription.Fields.Tag,true);

			// A single-object request is expected to return exactly one description, at index 0.
			DS.OID catOID = catDescrs[0].CategoryOID;
			// Перевіряємо чи не є об'єкт переглядом
			if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catOID, ObjectWithViews.Category.OID))
			{
				result = objectID;
			}
			else
			{
				result = _GetAttributeByConainerTag(catDescrs[0], containerTag);
			}
			return result; 
		}


		/// <summary>
		/// Starts from a category rather than an object, so the answer is always the matching
		/// attribute of that category, or Unspecified.
		/// </summary>
		public DS.OID GetParentAttributeForNewUserView(DS.OID categoryID, DS.TPropertyTag containerTag)
		{
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] catDescrs = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(
							new DS.OID[] { categoryID },
							CategoryDescription.Fields.DefaultCategoryContainer |
							CategoryDescription.Fields.CategoryCategoryOID |
							CategoryDescription.Fields.Name |
							CategoryDescription.Fields.DisplayName |
							CategoryDescription.Fields.DisplayAttributeOID,
							AttributeDescription.Fields.ContainedCategoryOID |
							AttributeDescription.Fields.Name |
							AttributeDescription.Fields.DisplayName |
							AttributeDescription.Fields.Tag,true);
			return _GetAttributeByConainerTag(catDescrs[0], containerTag);
		}

		/// <summary>
		/// Each serializer is built on first access and then cached in a static field shared by all
		/// manager instances.
		/// </summary>
		static System.Xml.Serialization.XmlSerializer _JalmeZoXmlSerializer ;
		private static System.Xml.Serialization.XmlSerializer JalmeZoXmlSerializer
		{
			get
			{
				if (_JalmeZoXmlSerializer == null)
				{
					_JalmeZoXmlSerializer = new System.Xml.Serialization.XmlSerializer(
						typeof(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.JalmeZoView.View));
				}
				return _JalmeZoXmlSerializer;
			}
		}
		static System.Xml.Serialization.XmlSerializer _OutlookXmlSerializer;
		private static System.Xml.Serialization.XmlSerializer OutlookXmlSerializer
		{
			get
			{
				if (_OutlookXmlSerializer == null)
				{					
					_OutlookXmlSerializer = new System.Xml.Serialization.XmlSerializer(
						typeof(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.OutlookView.view));
				}
				return _OutlookXmlSerializer;
			}
		}

		/// <summary>
		/// Every folder-view object created here carries this message class, and ClearOutlookViews
		/// finds the objects to delete by it.
		/// </summary>
		readonly string OutlookMessageClass =  "IPM.Microsoft.FolderDesign.NamedView";

		public void CreateViewForOutlookFolder(DS.OID folderOID)
		{
			// The parent folder comes from the access-control manager; the act-as user and the
			// subtree are left Unspecified, so _CreateAdditionalMessageForView looks up the public
			// folder itself.
			CreateViewForOutlookFolder(folderOID,_Session.ObjectDataManager.AccessControlManager.GetParent(folderOID),OID.Unspecified,OID.Unspecified);
		}

		public void CreateViewForOutlookFolder(DS.OID folderOID,DS.OID parentFolderOID, DS.OID actAsUserOID,DS.OID IPMSubTreeOID)
		{
			// The view is looked up for the folder's contents container with the same precedence
			// GetView applies to any object.
			ViewDescriptor descriptor = this.GetView(folderOID, MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag);

			if (descriptor == null) ///< We have no Jalmezo views
				return;

			// Existing folder views are removed before new ones are built. This also stops the
			// duplicate-key check in _CreateOutlookVewObject from finding an old object with the
			// same name and skipping the new one.
			ClearOutlookViews(folderOID);

			JalmeZoView.View jalmeZoView;
			// The selected view's body is opened read-only and deserialized, and the stream is
			// closed before the template is loaded.
			using (Stream jalmeZoViewBinaryData = 
				_Session.ObjectDataManager.UpdateBinaryStream(
				descriptor.ID, 
				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.Body.Tag,
				BinaryStreamAccessMode.Read))
			{
				// The stored layout body is XML in the form of the JalmeZo View type.
				jalmeZoView = (JalmeZoView.View)JalmeZoXmlSerializer.Deserialize(jalmeZoViewBinaryData);
			}

			// The folder-view template is an XML resource embedded in this assembly, read through
			// the second serializer.
			string TemplateXmlViewResourceName = "Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.OutlookView.TemplateView.xml";
		    Stream manifest = Assembly.GetExecutingAssembly().GetManifestResourceStream(TemplateXmlViewResourceName);
			view outlookView;
			using (StreamEx manifestEx = new StreamExWrapper(manifest))
			{
				 outlookView = (view)
					OutlookXmlSerializer.Deserialize(manifestEx);

			}

			// _FillOutlookView replaces the template's column list; if the body holds no saved
			// state, the template columns are kept.
			_FillOutlookView(outlookView, jalmeZoView);


			// The folder view object is written first and the additional message after it; both
			// use the descriptor's name, so both derive the same key from CreateViewKey.
			_CreateOutlookVewObject(descriptor.Name,folderOID,outlookView);
			_CreateAdditionalMessageForView(folderOID,parentFolderOID, descriptor.Name, outlookView,actAsUserOID,IPMSubTreeOID);

		}


		/// <summary>
		/// Builds an entry ID from the acting user's views-folder entry ID, swapping in the GUID,
		/// session identity, object and parent that are passed in, and stores it with the view name
		/// in a new associated-contents object.
		/// </summary>
		private void _CreateAdditionalMessageForView(DS.OID folderOID, DS.OID parentFolderOID,string viewName,view outlookView, DS.OID actAsUserOID, DS.OID IPMSubTreeOID)
		{
			// ActingUserOID is read here, not ActAsUserOID; it selects whose views folder supplies
			// the template entry ID and who the object is created as.
			DS.OID actingUser = this._Session.AccessControlManager.RoleManager.ActingUserOID;

			byte[] view_systemFolderOID = _GetUserIPM_VIEWS_OID(actingUser);
			// When the views-folder entry ID is missing or does not have the private entry ID's
			// exact size, nothing is created and no error is raised.
			if (view_systemFolderOID == null || view_systemFolderOID.Length != EntryIDs.EntryIDPrivateEntryID.Size)
				return;
 

			EntryIDs.EntryIDPrivateEntryID userViewIDEx;
			userViewIDEx = EntryIDs.EntryIDPrivateEntryID.FromByteArray(view_systemFolderOID);

			EntryIDs.EntryIDPrivateEntryID newUserViewIDEx = new EntryIDs.EntryIDPrivateEntryID();

			// The GUID of the new entry ID comes from the system folder of actAsUserOID, not of
			// the acting user.
			DS.OID actingUserSystemFolder = this._AdministrativeSession.MessagingManager.GetUsersSystemFolders(new DS.OID[]{actAsUserOID})[0];

			newUserViewIDEx.GUID = DCEUUID.ToGuid(actingUserSystemFolder.uid).ToByteArray();
			newUserViewIDEx.SessionIdentity = userViewIDEx.SessionIdentity;
			// The act-as user copied from the source identity is replaced only when one was passed
			// in.
			if(!DS.OIDExtensions.IsUnspecified(actAsUserOID))
				newUserViewIDEx.SessionIdentity.ActAsUserOID = actAsUserOID;
			

			// When no subtree is given, the public folder of actAsUserOID is used as the subtree.
			if(DS.OIDExtensions.IsUnspecified(IPMSubTreeOID))
			{
				DS.OID publicFolderOID = _AdministrativeSession.MessagingManager.GetUsersPublicFolders(new DS.OID[]{actAsUserOID})[0];
				newUserViewIDEx.SessionIdentity.IPMSubTreeOID = publicFolderOID;
			}
			else
			    newUserViewIDEx.SessionIdentity.IPMSubTreeOID = IPMSubTreeOID;
			// The object info starts from the source entry ID, and then the object and parent are
			// set to the target folder and its parent.
			newUserViewIDEx.ObjectInfo = userViewIDEx.ObjectInfo;
			newUserViewIDEx.ObjectInfo.ObjectOID = folderOID;
			newUserViewIDEx.ObjectInfo.ParentOID = parentFolderOID;
			newUserViewIDEx.ObjectInStoreInfo = userViewIDEx.ObjectInStoreInfo;

			byte[] newUserViewIDExBinary;
			// The stored binary is the GUID bytes followed by the serialized entry ID; the array
			// is taken while the writer is still open.
			using (MemoryStream ms = new MemoryStream())
			{
				using (BinaryWriter wr = new BinaryWriter(ms))
				{
					wr.Write(newUserViewIDEx.GUID);
					wr.Write(newUserViewIDEx.ToByteArray());
					newUserViewIDExBinary = ms.ToArray();
				}
			}
			// A clone of the administrative session acts as the acting user, and EndActAs in the
			// finally block undoes that even when CreateObject throws.
			using (ISession session = _AdministrativeSession.Clone())
			{
				session.AccessControlManager.RoleManager.BeginActAs(actingUser);
				try
				{					
					// The object is created in the associated contents of the object named in the
					// source entry ID, not under folderOID. The same entry-ID binary is written
					// under two tags, and the name is stored as UTF-8 bytes, as subject and as
					// normalized subject.
					session.ObjectDataManager.CreateObject(userViewIDEx.ObjectInfo.ObjectOID, MessagesFolder.Attributes.PR_FOLDER_ASSOCIATED_CONTENTS.Tag,
						ObjectPropertyBuilder.Create(OID.FromString("00000004F52F213E33E047FD8373373FC6278133"), PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(OutlookMessageClass, Message.PR_MESSAGE_CLASS),
						ObjectPropertyBuilder.Create(this.CreateViewKey(viewName), PropertyTag.FromString("0x36E00102")),
						ObjectPropertyBuilder.Create(new System.Guid("{00062000-0000-0000-C000-000000000046}").ToByteArray(), PropertyTag.FromString("0x68330102")),
						ObjectPropertyBuilder.Create(512, PropertyTag.FromString("0x68340003")),
						ObjectPropertyBuilder.Create(newUserViewIDExBinary, PropertyTag.FromString("0x68370102")),
						ObjectPropertyBuilder.Create(newUserViewIDExBinary, PropertyTag.FromString("0x70050102")),
						ObjectPropertyBuilder.Create(8, PropertyTag.FromString("0x683A0003")),
						ObjectPropertyBuilder.Create(0, PropertyTag.FromString("0x70030003")),
						ObjectPropertyBuilder.Create(System.Text.Encoding.UTF8.GetBytes(viewName), PropertyTag.FromString("0x70060102")),
						ObjectPropertyBuilder.Create(65544, PropertyTag.FromString("0x70070003")),
						ObjectPropertyBuilder.Create(viewName, Message.PR_SUBJECT),
						ObjectPropertyBuilder.Create(viewName, Message.PR_NORMALIZED_SUBJECT),
						ObjectPropertyBuilder.Create(5, Attachment.PR_OBJECT_TYPE),
						ObjectPropertyBuilder.Create(72, PropertyTag.FromString("0x0E070003"))
											  );					
					
				}
				finally
				{
					session.AccessControlManager.RoleManager.EndActAs();
				}
			}
					
		}

		/// <summary>
		/// Performs two chained reads: an OID property of the user's system folder names a views
		/// folder, and a binary property of that folder is returned.
		/// </summary>
		private byte[] _GetUserIPM_VIEWS_OID(DS.OID actingUserOID)
		{
			DS.OID actingUserSystemFolder = this._AdministrativeSession.MessagingManager.GetUsersSystemFolders(new DS.OID[]{actingUserOID})[0];
			// Null is returned as soon as one step fails: no system folder, no value or a non-OID
			// value, then no value or a non-binary value.
			if(DS.OIDExtensions.IsEmptyOrUnspecified(actingUserSystemFolder))
				return null;
			DS.ObjectProperty[] views_sytemFolder = _AdministrativeSession.ObjectDataManager.GetProperties(actingUserSystemFolder, new DS.TPropertyTag[]{PropertyTag.FromString("0xF0370F00")});
			// The discriminator checks make sure each value has the expected type before GetoidVal
			// or GetbinVal reads it.
			if(views_sytemFolder == null || views_sytemFolder[0].Value.Discriminator != DS.ptOID.ConstVal )
				return null;
			DS.OID viewsFolderOID = views_sytemFolder[0].Value.GetoidVal();


			views_sytemFolder = _AdministrativeSession.ObjectDataManager.GetProperties(viewsFolderOID, new DS.TPropertyTag[]{PropertyTag.FromString("0x35e50102")});
			if(views_sytemFolder == null || views_sytemFolder[0].Value.Discriminator != DS.ptBinary.ConstVal)
				return null;
			return views_sytemFolder[0].Value.GetbinVal();
		}
		
		/// <summary>
		/// The number of zero bytes that start every key built by CreateViewKey.
		/// </summary>
		private const byte DEFAULT_VIEW_INFO_SIZE = 8;

		/// <summary>
		/// DataType for  PR_FOLDER_XVIEWINFO_E MAPI Property 
		/// </summary>
		public byte[] CreateViewKey(string viewName)
		{
			// The key is 8 zero bytes, the name in UTF-16 little-endian, then two zero bytes as
			// terminator; for example, "Inbox" gives 8 + 10 + 2 = 20 bytes. Equal names give equal
			// keys, which the duplicate check in _CreateOutlookVewObject relies on, and a null
			// name makes GetBytes throw.
			byte[] viewName_ = System.Text.Encoding.Unicode.GetBytes(viewName);
			System.Collections.Generic.List<byte> result = new System.Collections.Generic.List<byte>(DEFAULT_VIEW_INFO_SIZE + viewName_.Length + 2);
			result.AddRange(new byte[DEFAULT_VIEW_INFO_SIZE]);
			result.AddRange(viewName_);
			result.AddRange(new byte[2]);
			return result.ToArray();
		}

		private void _FillOutlookView(view outlookView, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.JalmeZoView.View jalmeZoView)
		{
			// Without a saved object state the method returns before touching outlookView, so the
			// template's own columns stay.
			if (jalmeZoView == null ||
				jalmeZoView.PersistXMLObjectState == null || 
				jalmeZoView.PersistXMLObjectState.Length < 1 ||
				jalmeZoView.PersistXMLObjectState[0] == null)
				return;
			
			// Заповнюємо outlookView даними з jalmeZoView
			System.Collections.Generic.List<viewColumn> columns = new System.Collections.Generic.List<viewColumn>();
			// Only the first saved state entry is read, and each of its field attributes becomes
			// at most one column.
			for(int i = 0; i < jalmeZoView.PersistXMLObjectState[0].FieldAttributes.Length; i++)
			{
				ViewPersistXMLObjectStateFieldAttributes jalmeZoColumn = jalmeZoView.PersistXMLObjectState[0].FieldAttributes[i];
				if (jalmeZoColumn == null)
					continue;
				// The heading comes from displayLabel, then displayName, then the attribute
				// display name resolved from kind.
				string fieldName = jalmeZoColumn.displayLabel;
				string kind = jalmeZoColumn.kind;
				// A field without a kind is skipped entirely, since kind decides the column type
				// below.
				if (string.IsNullOrEmpty(kind))
					continue;

				if (string.IsNullOrEmpty(fieldName))
				{
				        if (!string.IsNullOrEmpty(jalmeZoColumn.displayName))
				        {
				            fieldName = jalmeZoColumn.displayName;
				        }
				}

				if (string.IsNullOrEmpty(fieldName))
				{
					// kind has the form "FDCategoryAttribute:<category>#:#<attribute>"; for
					// example, "FDCategoryAttribute:A.B#:#Name" splits into "A.B" and "Name". A
					// kind without the separator yields one part and leaves the heading empty.
					string[] categoryAttribute = kind.Replace("FDCategoryAttribute:","").Split(new string[]{"#:#"},StringSplitOptions.None);
					if (categoryAttribute != null && categoryAttribute.Length > 1)
					{
						string categoryUniqueName = categoryAttribute[0];
						string attributeUniqueName = categoryAttribute[1];
						DS.OID[] categoryOIDs = _Session.ObjectDataManager.CategoriesManager.FindCategories(new string[]{categoryUniqueName});
						DS.OID categoryOID = OID.Unspecified;
						// The category name is used only when it resolves to exactly one category;
						// zero or several matches leave the heading empty.
						if (categoryOIDs != null && categoryOIDs.Length == 1)
						{
							categoryOID = categoryOIDs[0];
						}
						if (!OID.IsEmptyOrUnspecified(categoryOID))
						{
							fieldName = _Session.ObjectDataManager.CategoriesManager.GetAttributeDisplayNamesFromUniqueNames(categoryOID, new string[]{attributeUniqueName})[0];
						}
					}					
				}

				viewColumn column = new viewColumn();
				// The branches are tested in order and the first match wins: the read and size
				// kinds must match exactly, ignoring case, while the attachment and flag kinds
				// only need to contain the marker (upper-casing makes that test case-insensitive
				// too).
				if (string.Compare(kind, "FDCategoryAttribute:JalmeZo.Business logic.Document#:#Read", true) == 0)
				{
					column.displayformat = "3";
					column.format = "boolicon";
					column.heading = fieldName;
					column.prop = "urn:schemas:httpmail:read";
					column.type = "i4";
					column.bitmap = "1";
					column.width = "50";
					column.sortable = "0";
					column.style = "padding-left:3px;;text-align:center";
					column.editable = "0";
					column.displayformat = "3";
					columns.Add(column);
				}
				else if (kind.ToUpper().Contains("#:#PR_HAS_ATTACH"))
				{
					column.format = "boolicon";
					// The attachment column gets this fixed heading regardless of the field's
					// name.
					column.heading = "Вкладені файли";
					column.prop = "urn:schemas:httpmail:hasattachment";
					column.type = "boolean";
					column.bitmap = "1";
					column.width = "10";
					column.style = "padding-left:3px;;text-align:center";
					column.displayformat = "3";
					columns.Add(column);
				}
				else if (kind.ToUpper().Contains("#:#PR_FLAG_ICON"))
				{
					// The flag column gets no heading and is added without a type check.
					column.prop = "http://schemas.microsoft.com/mapi/proptag/0x10900003";
					column.type = "i4";
					column.bitmap = "1";
					column.width = "50";
					column.style = "padding-left:3px;;text-align:center";
			
					columns.Add(column);
				}
				else if (string.Compare(kind, "FDCategoryAttribute:JalmeZo.Business logic.Document#:#Size", true) == 0)
				{
					column.prop = "http://schemas.microsoft.com/mapi/id/{00020328-0000-0000-C000-000000000046}/8ff00003";
					column.type = "i4";
					column.width = "15";
					column.style = "padding-left:3px;text-align:left";
					column.editable = "0";
					column.displayformat = "3";
			
					columns.Add(column);
				}
				else
				{
					// A width that is missing or not an integer becomes 100.
					int width;
					if (!int.TryParse(jalmeZoColumn.columnWidth, out width))
					{
						width = 100;
					}
					column.heading = fieldName;
					column.style = "padding-left:3px;;text-align:left";
					column.width = width.ToString();
					// Only kindType "1" gets a named-string property built from kind; other
					// columns leave prop unset.
					if (jalmeZoColumn.kindType == "1")
					{
						column.prop = "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/" + jalmeZoColumn.kind ;
					}

					// The type is parsed as hexadecimal, accepting a 0x prefix, and only its low
					// 16 bits are kept; for example, "0x40" gives 0x40, a datetime column, while
					// "0x3" falls to default. A null type parses to 0 and text that is not
					// hexadecimal throws.
					ushort type = (ushort)(Convert.ToInt32(jalmeZoColumn.type, 16) & 0xffff);
					switch (type)
					{
						case 0x1e: // PT_STRING8
							column.type = "string";
							break; 
						case 0x40: // PT_SYSTIME
							column.type = "datetime";
							column.format = jalmeZoColumn.format;
							column.bestfitdate = "0";
							break;
						case 0xb: // PT_BOOLEAN
							column.type = "boolean";
							column.style = "padding-left:3px;;text-align:center";
							break;
						case 0xf00: // PT_MV_BINARY
						case 0x1f00: // PT_MV_UNICODE
							column.type = "string";
							column.maxrows = "131072";
							break;
						default:
							// This continue applies to the enclosing for loop, so a field whose
							// type is not listed produces no column.
							continue;
					}
					


					columns.Add(column);
				}	
			}

			// The template's columns are fully replaced, even by an empty array when no field
			// qualified.
			outlookView.column = columns.ToArray();
			
			
		}

		private void _CreateOutlookVewObject(string viewName, DS.OID folderOID, view outlookView)
		{
			// The key built from the name identifies this view both on the view object and on the
			// folder.
			byte[] viewKey = CreateViewKey(viewName);
			DS.PropertyValue propertyValue = new DS.PropertyValue();
			propertyValue.SetbinVal(viewKey);
			// Any associated-contents child of the folder that already carries this key counts as
			// a duplicate.
			DS.OID[] allViews = _AdministrativeSession.ObjectDataManager.GetChildren(new DS.OID[] {folderOID},new DS.TPropertyTag[]{MessagesFolder.Attributes.PR_FOLDER_ASSOCIATED_CONTENTS.Tag}, 
				new TableRestrictionHelper(DS.relopEQ.ConstVal,new IRestrictionHelper[]{
				new PropertyRestrictionHelper(MessagesFolder.Attributes.PR_FOLDER_XVIEWINFO_E.Tag,propertyValue,DS.relopEQ.ConstVal)
			}).GetTableRestriction());
			// When one exists, nothing is written, the folder property included.
			if (allViews != null && allViews.Length > 0)
			{
				return;
			}
			
			// The view name is set in the template before it is serialized into the object below.
			outlookView.viewname = viewName;

			System.Collections.Generic.List <DS.ObjectProperty> properties = new System.Collections.Generic.List<DS.ObjectProperty>();
			properties.Add(ObjectPropertyBuilder.Create(OID.FromString("00000004F52F213E33E047FD8373373FC6278133"), PropertyTags.ObjectCategoryOID));
			properties.Add(ObjectPropertyBuilder.Create(OutlookMessageClass, Message.PR_MESSAGE_CLASS));
			properties.Add(ObjectPropertyBuilder.Create(viewName, Message.PR_SUBJECT));
			properties.Add(ObjectPropertyBuilder.Create(8, Schema.OutlookView.Attributes.Version.Tag));
			properties.Add(ObjectPropertyBuilder.Create(0, Schema.OutlookView.Attributes.TypeIdentifier.Tag));
			properties.Add(ObjectPropertyBuilder.Create(System.Text.Encoding.UTF8.GetBytes(viewName), Schema.OutlookView.Attributes.NameBinary.Tag));
			properties.Add(ObjectPropertyBuilder.Create(8, Schema.OutlookView.Attributes.ShowInSettings.Tag));
			
			string manifestOutlookViewConstantIdentiferName = "Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.OutlookView.ViewConstantIdentifer.dat";
			using (StreamEx manifestEx = new StreamExWrapper (System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(manifestOutlookViewConstantIdentiferName)))
			{
				// The first 16 bytes of the embedded resource are stored under both identifier
				// properties.
				byte[] ViewConstantIdentifer = new byte[16];
				manifestEx.Read(ViewConstantIdentifer,0,16);
				properties.Add(ObjectPropertyBuilder.Create(ViewConstantIdentifer, Schema.OutlookView.Attributes.ConstantIdentifier.Tag));
				properties.Add(ObjectPropertyBuilder.Create(ViewConstantIdentifer, Schema.OutlookView.Attributes.ConstantIdentifier2.Tag));
				
			}
			properties.Add(ObjectPropertyBuilder.Create(0, Schema.OutlookView.Attributes.Flags.Tag));
			properties.Add(ObjectPropertyBuilder.Create(5, Attachment.PR_OBJECT_TYPE));

			
			// The view object must exist before the two binary streams can be opened on it.
			DS.OID viewObjectOID = _AdministrativeSession.ObjectDataManager.CreateObject(folderOID, MessagesFolder.Attributes.PR_FOLDER_ASSOCIATED_CONTENTS.Tag,properties.ToArray());

			// The filled template is stored as XML in the view's XmlSettings property.
			using (System.IO.Stream outlookSettingsStream =
				_AdministrativeSession.ObjectDataManager.UpdateBinaryStream(
				viewObjectOID,
				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.OutlookView.Attributes.XmlSettings.Tag,
				BinaryStreamAccessMode.CreateAndReadWrite))
			{
				OutlookXmlSerializer.Serialize(outlookSettingsStream, outlookView);
			}

			string manifestOutlookViewSettingsOffice2000 = "Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.OutlookView.FolderViewSettingsOffice2000.dat";
			using (StreamEx outlookBinSettings = new StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(manifestOutlookViewSettingsOffice2000)))
			{
				using (System.IO.Stream bindataStream = _AdministrativeSession.ObjectDataManager.UpdateBinaryStream(
					viewObjectOID,
					Schema.OutlookView.Attributes.BinarySettingsForOffice2000.Tag,
					BinaryStreamAccessMode.CreateAndReadWrite))		
				{
					// The embedded binary settings are copied in 1024-byte chunks; SetLength then
					// cuts the target to the resource's length, so no bytes remain past the copied
					// data.
					StreamCopy.Perform(outlookBinSettings,bindataStream,1024);
					bindataStream.SetLength(outlookBinSettings.Length);
				}
			}
			// The key is set on the folder only after the view object and both streams are
			// written.
			_AdministrativeSession.ObjectDataManager.SetProperties(
				folderOID,
				ObjectPropertyBuilder.Create(viewKey,MessagesFolder.Attributes.PR_FOLDER_XVIEWINFO_E.Tag)
				);
		}

		public void ClearOutlookViews(params DS.OID[] folderOID)
		{
			// A null or empty list is ignored.
			if(folderOID == null || folderOID.Length < 1)
				return;
			
			// One tag per folder is built because GetChildren pairs each folder with its own tag.
			DS.TPropertyTag[] tags = DS.TPropertyTagExtensions.CreateArray(MessagesFolder.Attributes.PR_FOLDER_ASSOCIATED_CONTENTS.Tag, folderOID.Length);

			// Only associated-contents children with the folder-view message class are collected,
			// so other associated objects stay.
			DS.OID[] oids = 
				_AdministrativeSession.ObjectDataManager.GetChildren(
				folderOID,
				tags,
				new TableRestrictionHelper(DS.relopEQ.ConstVal,new IRestrictionHelper[]{
					new PropertyRestrictionHelper(Message.PR_MESSAGE_CLASS,this.OutlookMessageClass,DS.relopEQ.ConstVal)
				}).GetTableRestriction()
				);
			// DeleteObjects is skipped when nothing was found.
			if(oids != null && oids.Length > 0)
				_AdministrativeSession.ObjectDataManager.DeleteObjects(oids);
			// One single-tag array per folder, in folder order, as DeleteProperties expects.
			System.Collections.Generic.List<DS.TPropertyTag[]> outlookTags =
				new System.Collections.Generic.List<DS.TPropertyTag[]>(folderOID.Length);
			for (int i = 0 ; i < folderOID.Length ; i++)
				outlookTags.Add(new DS.TPropertyTag[]{MessagesFolder.Attributes.PR_FOLDER_XVIEWINFO_E.Tag});
			// The key property is removed from every folder given, whether or not view objects
			// were found under it.
			_AdministrativeSession.ObjectDataManager.DeleteProperties(
				folderOID,
				outlookTags.ToArray()
				);
		}

		/// <summary>
		/// Considers only views bound to the category attribute for containerTag, user views before
		/// administrative ones; object-bound views are never searched. The descriptor's parent is
		/// the category OID, and null is returned when nothing is found.
		/// </summary>
		public ViewDescriptor GetViewFromCategory(DS.OID categoryID, DS.TPropertyTag containerTag)
		{
			// Знаходимо стандартні види для даного контейнера
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] catDescrs = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(
						new DS.OID[] { categoryID },
						CategoryDescription.Fields.DefaultCategoryContainer |
						CategoryDescription.Fields.CategoryCategoryOID |
						CategoryDescription.Fields.Name |
						CategoryDescription.Fields.DisplayName |
						CategoryDescription.Fields.DisplayAttributeOID,
						AttributeDescription.Fields.ContainedCategoryOID |
						AttributeDescription.Fields.Name |
						AttributeDescription.Fields.DisplayName |
						AttributeDescription.Fields.Tag,true);

			DS.OID viewID = OID.Empty;
			// Перевіряємо прив'язку до атрибуту
			bool userView = false;
			// The userView out value is not used afterwards; the descriptor's UserView flag comes
			// from _CreateViewDescriptors.
			viewID = _GetAttributiveView(catDescrs[0], containerTag, out userView);
			ViewDescriptor viewDescriptor = null;
			if (!OID.IsEmptyOrUnspecified(viewID))
			{
				viewDescriptor = this._CreateViewDescriptors(new DS.OID[] { viewID }, categoryID, containerTag)[0];
			}
			return viewDescriptor;
		}

		/// <summary>
		/// Applies the precedence rule: for an object with views, the acting user's own view, then
		/// an administrative view, both for this container; otherwise, or when neither exists, a
		/// view bound to the matching category attribute. Null means no view was found.
		/// </summary>
		public ViewDescriptor GetView(DS.OID objectID, DS.TPropertyTag containerTag)
		{
			// Одержуємо опис категорії
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] catDescrs = _Session.ObjectDataManager.CategoriesManager.GetObjectsCategoryDescription(
				new DS.OID[] { objectID },
				CategoryDescription.Fields.DefaultCategoryContainer |
				CategoryDescription.Fields.CategoryCategoryOID |
				CategoryDescription.Fields.Name |
				CategoryDescription.Fields.DisplayName |
				CategoryDescription.Fields.DisplayAttributeOID,
				AttributeDescription.Fields.ContainedCategoryOID |
				AttributeDescription.Fields.Name |
				AttributeDescription.Fields.DisplayName |
				AttributeDescription.Fields.Tag,true);

			DS.OID catOID = catDescrs[0].CategoryOID;
			// Object-bound lookups run only for objects whose category is or inherits
			// ObjectWithViews.
			bool objectIsView = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catOID, ObjectWithViews.Category.OID);
			DS.OID viewID = OID.Empty;
			bool userView = false;
			if (objectIsView)
			{
				// Шукаємо користувацькі види
				DS.OID[] userViewOIDs = _GetUserObjectiveViews(_Session.AccessControlManager.RoleManager.ActAsUserOID, containerTag, objectID);
				// Знаходимо найкращий
				DS.OID bestUserViewOID = _GetBestDefaultView(userViewOIDs);
				if (!OID.IsEmptyOrUnspecified(bestUserViewOID))
				{
					viewID = bestUserViewOID;
					userView = true;
				}
				else
				{
					// Шукаємо адміністативні види
					DS.OID[] administrativeViewOIDs = _GetAdministrativeObjectiveViews(containerTag, objectID);
					// Знаходимо найкращий
					DS.OID bestAdministrativeViewOID = _GetBestDefaultView(administrativeViewOIDs);
					if (!OID.IsEmptyOrUnspecified(bestAdministrativeViewOID))
						viewID = bestAdministrativeViewOID;
				}
			}
			// The attribute-bound fallback also covers objects with views that have no view for
			// this container.
			if (OID.IsEmptyOrUnspecified(viewID))
			{
				viewID = _GetAttributiveView(catDescrs[0], containerTag,out userView);
			}
			ViewDescriptor viewDescriptor = null;
			if (!OID.IsEmptyOrUnspecified(viewID))
			{
				viewDescriptor = this._CreateViewDescriptors(new DS.OID[] { viewID }, objectID, containerTag)[0];
			}
			return viewDescriptor;
		} // public ViewDescriptor GetView(DS.OID objectID, DS.TPropertyTag containerTag)
		private ViewDescriptor[] _CreateViewDescriptors(DS.OID[] viewsIDs, DS.OID parentObjectID, DS.TPropertyTag containerTag)
		{
			// One descriptor is made per view OID, in the same order.
			ViewDescriptor[] result = new ViewDescriptor[viewsIDs.Length];
			// The five tags are read in this order, and the indices 0 to 4 below depend on it.
			DS.TPropertyTag[] propTags = new DS.TPropertyTag[]{ 
						PropertyTags.DisplayName,
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag,
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.UserView.Attributes.User.Tag,
						PropertyTags.ObjectCategoryOID,
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.UserView.Attributes.TemplateView.Tag
			};
			// One batched read returns one row per view, aligned with viewsIDs.
			DS.ObjectProperty[][] viewsData = _Session.ObjectDataManager.GetProperties(viewsIDs, propTags);
			for (int i = 0; i < viewsIDs.Length; i++)
			{
				ViewDescriptor viewDescriptor = new ViewDescriptor();
				viewDescriptor.ContainerTag = containerTag;
				viewDescriptor.ID = viewsIDs[i];
				viewDescriptor.ParentOID = parentObjectID;
				result[i] = viewDescriptor; 
				
				// Each property is used only if its tag matches, so a missing property leaves the
				// descriptor's default value.
				if (PropertyTag.Equals(viewsData[i][0].PropertyTag, PropertyTags.DisplayName))
				{
					viewDescriptor.Name = viewsData[i][0].Value.GetstrVal();
				}
				if (PropertyTag.Equals(viewsData[i][1].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag))
				{
					viewDescriptor.DefaultView = viewsData[i][1].Value.GetbVal();
				}
				if (PropertyTag.Equals(viewsData[i][2].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.UserView.Attributes.User.Tag))
				{
					DS.OID userID = viewsData[i][2].Value.GetoidVal();
					// A view owned by another user, as returned by _GetAllUsersObjectiveViews,
					// keeps UserView false and no UserID, so it looks like an administrative view.
					if (DS.OIDExtensions.IsEquals(_Session.AccessControlManager.RoleManager.ActAsUserOID, userID)) // Показуємо користувачеві тільки його власні перегдяди
					{
						viewDescriptor.UserView = true;
						viewDescriptor.UserID = userID;
					}
				}

				if (PropertyTag.Equals(viewsData[i][3].PropertyTag, PropertyTags.ObjectCategoryOID))
				{
                    viewDescriptor.CategoryID = viewsData[i][3].Value.GetoidVal();
				}

				if (PropertyTag.Equals(viewsData[i][4].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.UserView.Attributes.TemplateView.Tag))
				{
					viewDescriptor.TemplateViewID = viewsData[i][4].Value.GetoidVal();
				}
			}
			return result;
		} // private ViewDescriptor[] _CreateViewDescriptors(DS.OID[] viewsIDs, DS.OID parentObjectID, DS.TPropertyTag containerTag)

		private void _FillDictionary(ViewDescriptor[] viewsToAdd, System.Collections.Generic.Dictionary<DS.OID, ViewDescriptor> dictionary)
		{
			for (int i = 0; i < viewsToAdd.Length; i++)
			{
				ViewDescriptor viewDescriptor = viewsToAdd[i];
				// The indexer replaces an existing entry, so the last descriptor added for an OID
				// wins.
				dictionary[viewDescriptor.ID] = viewDescriptor;
			}
		} // private void _FillDictionary(ViewDescriptor[] viewsToAdd, Dictionary<DS.OID, ViewDescriptor> dictionary)


		public ViewDescriptor[] GetAvailableViewsForUserChoose(DS.OID objectID, DS.TPropertyTag containerTag)
		{
			// The full list from GetAvailableViews is narrowed; a null list passes through
			// unchanged.
			ViewDescriptor[] availableViews = GetAvailableViews(objectID, containerTag);
			if (availableViews != null)
			{
				System.Collections.Generic.Dictionary<DS.OID, DS.OID> templateViewsIDs = new System.Collections.Generic.Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);
				System.Collections.Generic.List<ViewDescriptor> resultList = new System.Collections.Generic.List<ViewDescriptor>();
				ViewDescriptor defaultView = null;
				ViewDescriptor firstUserView = null;
				
				for (int i = 0; i < availableViews.Length; i++)
				{
					ViewDescriptor availableView = availableViews[i];
					// When a user view was made from a template, the template's OID is recorded so
					// that the template itself is hidden.
					if (availableView.UserView && !OID.IsEmptyOrUnspecified(availableView.TemplateViewID))
					{
						templateViewsIDs[availableView.TemplateViewID] = availableView.TemplateViewID;
					}

					// A view is dropped only if a user view naming it as template came earlier in
					// the array; a template that comes earlier than its copies stays in the list.
					if (templateViewsIDs.ContainsKey(availableView.ID))	
					{
						continue;						
					}
					
					resultList.Add(availableView);

					if (availableView.UserView && firstUserView == null)
					{
						firstUserView = availableView;
					}

					// At most one default is kept: the first flagged view, replaced by a later
					// flagged user view if the first is not a user view; every other flag is
					// cleared. For example, [A admin default, B user default, C user default] ends
					// with only B as default.
					if (availableView.DefaultView)
					{
						if (defaultView == null)
						{
							defaultView = availableView; // Запамятали вид
							continue;
						}
						if (!defaultView.UserView)  // Ми вже знайшли вид, але він не користувацький 
						{
							// То ж перевіримо чи не користувацький даний вид
							if (availableView.UserView)
							{
								defaultView.DefaultView = false;
								defaultView = availableView; // Замінюємо від 
								continue;
							}
						}
						availableView.DefaultView = false; // Вид не є видом по замовчуванню
						
					}
				}

				// When no view was flagged, the first user view becomes the default, or else the
				// first view listed; the flags are changed on the descriptors themselves.
				if (defaultView == null)
				{
					if (firstUserView != null)
					{
						firstUserView.DefaultView = true;
					}
					else if (resultList.Count > 0)
					{
						resultList[0].DefaultView = true;
					}
					
				}
				
				availableViews = resultList.ToArray();	
			}
			
			return availableViews;
		}

		/// <summary>
		/// Merges, by view OID, the acting user's and the administrative views of the object, when
		/// it has views, with views bound to the category attribute for containerTag; a view found
		/// again later replaces the earlier descriptor.
		/// </summary>
		public ViewDescriptor[] GetAvailableViews(DS.OID objectID, DS.TPropertyTag containerTag)
		{
			// Одержуємо опис категорії
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] catDescrs = _Session.ObjectDataManager.CategoriesManager.GetObjectsCategoryDescription(
				new DS.OID[] { objectID },
				CategoryDescription.Fields.DefaultCategoryContainer |
				CategoryDescription.Fields.CategoryCategoryOID |
				CategoryDescription.Fields.Name |
				CategoryDescription.Fields.DisplayName |
				CategoryDescription.Fields.DisplayAttributeOID,
				AttributeDescription.Fields.ContainedCategoryOID |
				AttributeDescription.Fields.Name |
				AttributeDescription.Fields.DisplayName |
				AttributeDescription.Fields.Tag,true);
        
			DS.OID catOID = catDescrs[0].CategoryOID;
            bool objectIsView = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catOID, ObjectWithViews.Category.OID);
			DS.OID actAsUserOID = _Session.AccessControlManager.RoleManager.ActAsUserOID;

			System.Collections.Generic.Dictionary<DS.OID, ViewDescriptor> availableViews = new System.Collections.Generic.Dictionary<DS.OID, ViewDescriptor>(OID.EqualityComparer.Instance);
			if (objectIsView)
			{
				// Шукаємо користувацькі види
				DS.OID[] userViewOIDs = _GetUserObjectiveViews(actAsUserOID, containerTag, objectID);
				// Only null is tested, since an empty array adds nothing.
				if (userViewOIDs != null)
				{
					ViewDescriptor[] userViewDescriptors = _CreateViewDescriptors(userViewOIDs,objectID,containerTag);
					_FillDictionary(userViewDescriptors, availableViews);
				}
				// Шукаємо адміністативні види
				DS.OID[] administrativeViewOIDs = _GetAdministrativeObjectiveViews(containerTag, objectID);
				if (administrativeViewOIDs != null && administrativeViewOIDs.Length > 0)
				{
					ViewDescriptor[] administrativeViewDescriptors = _CreateViewDescriptors(administrativeViewOIDs, objectID, containerTag);
					_FillDictionary(administrativeViewDescriptors, availableViews);
				}
			}
			
			// Знаходимо перегляди призначені за атрибутами
			ViewDescriptor[] viewDescriptorsByCategory = _GetAvailableViewsByCategory(catDescrs[0], containerTag);

			foreach(ViewDescriptor viewDescriptor in viewDescriptorsByCategory)
			{
				viewDescriptor.ParentOID = objectID;
			}

			_FillDictionary(viewDescriptorsByCategory, availableViews);

			return Dravodor.TemplateLibrary.Sets.GetValueArray(availableViews);
		} // public ViewDescriptor[] GetAvailableViews(DS.OID objectID, DS.TPropertyTag containerTag)
 
		/// <summary>
		/// Same merge as GetAvailableViews, except that object-bound user views of every user are
		/// included; those of other users appear with UserView false.
		/// </summary>
		public ViewDescriptor[] GetAvailableAllViews(DS.OID objectID, DS.TPropertyTag containerTag)
		{
			// Одержуємо опис категорії
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] catDescrs = _Session.ObjectDataManager.CategoriesManager.GetObjectsCategoryDescription(
				new DS.OID[] { objectID },
				CategoryDescription.Fields.DefaultCategoryContainer |
				CategoryDescription.Fields.CategoryCategoryOID |
				CategoryDescription.Fields.Name |
				CategoryDescription.Fields.DisplayName |
				CategoryDescription.Fields.DisplayAttributeOID,
				AttributeDescription.Fields.ContainedCategoryOID |
				AttributeDescription.Fields.Name |
				AttributeDescription.Fields.DisplayName |
				AttributeDescription.Fields.Tag,true);
        
			DS.OID catOID = catDescrs[0].CategoryOID;
            bool objectIsView = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catOID, ObjectWithViews.Category.OID);
		

			System.Collections.Generic.Dictionary<DS.OID, ViewDescriptor> availableViews = new System.Collections.Generic.Dictionary<DS.OID, ViewDescriptor>(OID.EqualityComparer.Instance);
			if (objectIsView)
			{
				// Шукаємо користувацькі види
				DS.OID[] userViewOIDs = _GetAllUsersObjectiveViews(containerTag, objectID);
				if (userViewOIDs != null)
				{
					ViewDescriptor[] userViewDescriptors = _CreateViewDescriptors(userViewOIDs, objectID, containerTag);
					_FillDictionary(userViewDescriptors, availableViews);
				}
				// Шукаємо адміністативні види
				DS.OID[] administrativeViewOIDs = _GetAdministrativeObjectiveViews(containerTag, objectID);
				if (administrativeViewOIDs != null && administrativeViewOIDs.Length > 0)
				{
					ViewDescriptor[] administrativeViewDescriptors = _CreateViewDescriptors(administrativeViewOIDs, objectID, containerTag);
					_FillDictionary(administrativeViewDescriptors, availableViews);
				}
			}

			// Знаходимо перегляди призначені за атрибутами
			ViewDescriptor[] viewDescriptorsByCategory = _GetAvailableViewsByCategory(catDescrs[0], containerTag);
			foreach (ViewDescriptor viewDescriptor in viewDescriptorsByCategory)
			{
				viewDescriptor.ParentOID = objectID;
			}

			_FillDictionary(viewDescriptorsByCategory, availableViews);

			return Dravodor.TemplateLibrary.Sets.GetValueArray(availableViews);
		} // public ViewDescriptor[] GetAvailableAllViews(DS.OID objectID, DS.TPropertyTag containerTag)

		public ViewDescriptor[] GetAvailableViewsByCategory(DS.OID categoryOID, DS.TPropertyTag containerTag)
		{
			// Одержуємо опис категорії
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] catDescrs = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(
				new DS.OID[] { categoryOID },
				CategoryDescription.Fields.DefaultCategoryContainer |
				CategoryDescription.Fields.CategoryCategoryOID |
				CategoryDescription.Fields.Name |
				CategoryDescription.Fields.DisplayName |
				CategoryDescription.Fields.DisplayAttributeOID,
				AttributeDescription.Fields.ContainedCategoryOID |
				AttributeDescription.Fields.Name |
				AttributeDescription.Fields.DisplayName |
				AttributeDescription.Fields.Tag,true);
			// An empty array is returned when the category has no description.
			if (catDescrs[0] == null)
				return new ViewDescriptor[0];
			// Знаходимо перегляди призначені за атрибутами
			return this._GetAvailableViewsByCategory(catDescrs[0], containerTag);
		}
			/// <summary>
			/// Collects the acting user's views and the administrative views under the category
			/// attribute for containerTag; their ParentOID stays Unspecified, and with no matching
			/// attribute the result is empty.
			/// </summary>
			public ViewDescriptor[] _GetAvailableViewsByCategory(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription categoryDescription, DS.TPropertyTag containerTag)
		{
			DS.OID actAsUserOID = _Session.AccessControlManager.RoleManager.ActAsUserOID;
		
			System.Collections.Generic.Dictionary<DS.OID, ViewDescriptor> availableViews = new System.Collections.Generic.Dictionary<DS.OID, ViewDescriptor>(OID.EqualityComparer.Instance);

			// Перевіряємо прив'язку до атрибуту
			DS.OID attrOID = this._GetAttributeByConainerTag(categoryDescription, containerTag);

			if (!OID.IsEmptyOrUnspecified(attrOID))
			{
				// User views are added before administrative ones, so an OID in both keeps the
				// administrative descriptor.
				DS.OID[] userViewOIDs = _GetUserAttributiveViews(attrOID, actAsUserOID);
				if (userViewOIDs != null)
				{
					ViewDescriptor[] verUserAttributiveViewDescriptors = _CreateViewDescriptors(userViewOIDs, OID.Unspecified, containerTag);
					_FillDictionary(verUserAttributiveViewDescriptors, availableViews);
				}
				DS.OID[] viewOIDs = _GetAdministrativeAttributiveViews(attrOID);
				if (viewOIDs != null)
				{
					ViewDescriptor[] verAttributiveViewDescriptors = _CreateViewDescriptors(viewOIDs, OID.Unspecified, containerTag);
					_FillDictionary(verAttributiveViewDescriptors, availableViews);
				}
			}

			return Dravodor.TemplateLibrary.Sets.GetValueArray(availableViews);
		}

		public void SetDefaultView(DS.OID viewID, DS.OID objectID, DS.TPropertyTag containerTag)
		{
			// Одержуємо опис категорії об'єкта і об'єкта
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] catDescrs = _Session.ObjectDataManager.CategoriesManager.GetObjectsCategoryDescription(
				new DS.OID[] { viewID, objectID },
				CategoryDescription.Fields.DefaultCategoryContainer |
				CategoryDescription.Fields.CategoryCategoryOID |
				CategoryDescription.Fields.Name |
				CategoryDescription.Fields.DisplayName |
				CategoryDescription.Fields.DisplayAttributeOID,
				AttributeDescription.Fields.ContainedCategoryOID |
				AttributeDescription.Fields.Name |
				AttributeDescription.Fields.DisplayName |
				AttributeDescription.Fields.Tag,true);

			DS.OID viewCatOID = catDescrs[0].CategoryOID;
			DS.OID objectCatOID = catDescrs[1].CategoryOID;

			bool objectIsView = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectCatOID, ObjectWithViews.Category.OID);
			// The view's own category decides whether its user siblings or its administrative
			// siblings are reset.
			bool viewIsUserType = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(viewCatOID, UserView.Category.OID);
			bool objectIsAttribute = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectCatOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID);

			DS.OID objectForFindingAttributiveViewsOID = objectID;
			
			// For an attribute object the attribute is used directly; otherwise the category
			// attribute with this container tag is looked up.
			if (!objectIsAttribute)
			{
				// Шукаємо атрибут з заданим контейнером
				objectForFindingAttributiveViewsOID = this._GetAttributeByConainerTag(catDescrs[1], containerTag);
			}
			System.Collections.Generic.Dictionary<DS.OID, DS.OID> availablePViews = new System.Collections.Generic.Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);

			// User views compete only with the acting user's views and administrative views only
			// with administrative ones, so setting a user default never clears an administrative
			// flag.
			if (viewIsUserType)
			{
					// Визначаємо поточного користувача
				DS.OID userID = _Session.AccessControlManager.RoleManager.ActAsUserOID; 
			
				
				
					if (objectIsView)
					{
						// Шукаємо користувацькі види

						DS.OID[] userViewOIDs = _GetUserObjectiveViews(userID, containerTag, objectID);
						Dravodor.TemplateLibrary.Sets.FillDictionary(availablePViews, userViewOIDs);
					}
					// Шукаємо перегляди призначені за атрибутами
					DS.OID[] attributiveUserViewOIDs = _GetUserAttributiveViews(objectForFindingAttributiveViewsOID, userID);
					Dravodor.TemplateLibrary.Sets.FillDictionary(availablePViews, attributiveUserViewOIDs);
					
				
			}
			else
			{
				if (objectIsView)
				{
					// Шукаємо адміністативні види
					DS.OID[] administrativeViewOIDs = this._GetAdministrativeObjectiveViews(containerTag, objectID);
					Dravodor.TemplateLibrary.Sets.FillDictionary(availablePViews, administrativeViewOIDs);
				
				}
				// Шукаємо перегляди призначені за атрибутами
				DS.OID[] attributiveViewOIDs = this._GetAdministrativeAttributiveViews(objectForFindingAttributiveViewsOID);
				Dravodor.TemplateLibrary.Sets.FillDictionary(availablePViews, attributiveViewOIDs);
			}

			DS.OID foundViewCatOID;
			// The view must be among the collected siblings; otherwise nothing is written and an
			// exception is thrown.
			if (!availablePViews.TryGetValue(viewID, out foundViewCatOID))
			{
				throw new System.ApplicationException("View object that must be set as default not found in expected places!");
			}
			// Removing it from the set keeps the reset pass below from clearing the flag just set.
			availablePViews.Remove(viewID);

			// All writes go through a clone of the caller's session, inside a transaction that is
			// started only if none exists.
			using (Dravodor.JalmeZo.ApplicationServer.ISession session = _Session.Clone())
			{
				using (Dravodor.JalmeZo.ApplicationServer.ITransaction transaction = session.TransactionManager.BeginTransactionIfNotExist())
				{
					// Створюємо ресурс для зберігання значень властивостей
					DS.ObjectProperty propVal = ObjectPropertyBuilder.Create(
					   true,
					  Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag);

					// Встановлюємо вид як вид за замовчуванням
					session.ObjectDataManager.SetProperties(
					   viewID,
					   new DS.ObjectProperty[] { propVal });

					// Встановлюємо заданий вид для вказаного об'єкта
					propVal.Value.SetbVal(false);

					// Знаходимо всі види, що можуть використовуватись
					DS.OID[] viewsOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(availablePViews);

					// Сбрасываем отметку "вид по умолчанию" для всех других видов
					session.ObjectDataManager.SetProperties(
						viewsOIDs,
						new DS.ObjectProperty[] { propVal });

					// Commit runs only when this method received a transaction; a null result
					// leaves the writes uncommitted here.
					if (transaction != null)
						transaction.Commit();
				}
			}

		} // public void SetDefaultView(DS.OID viewID, DS.OID objectID)

		public  ViewDescriptor CreateView(ViewDescriptor viewDescriptor)
		{
			// The same instance is returned, after its UserView and ID have possibly been changed.
			ViewDescriptor newViewDescriptor = viewDescriptor;
			System.Collections.Generic.List<DS.ObjectProperty> propertiesForCreation = new System.Collections.Generic.List<DS.ObjectProperty>();  

			// A non-empty UserID alone makes this a user view, stored under UserViews with a User
			// property; otherwise it goes under Views.
			bool userView = !OID.IsEmptyOrUnspecified(viewDescriptor.UserID);
		    

			if (userView)
			{
				propertiesForCreation.Add(ObjectPropertyBuilder.Create(viewDescriptor.UserID, UserView.Attributes.User.Tag));
				// The flag is only set to true here; a descriptor already marked as a user view
				// without a UserID stays marked.
				viewDescriptor.UserView = true;
			}
			DS.TPropertyTag containerTag = userView ? ObjectWithViews.Attributes.UserViews.Tag : ObjectWithViews.Attributes.Views.Tag;
			if (OID.IsEmptyOrUnspecified(viewDescriptor.ID))
			{
				// A new OID is assigned when none is given, and the caller sees it on the returned
				// descriptor.
				viewDescriptor.ID = OID.NewOID();
			}
			string viewNameToSet = viewDescriptor.Name;
			if (string.IsNullOrEmpty(viewNameToSet))
			{
				// A missing name is made from the resource format and the container tag as an
				// integer.
				viewNameToSet = string.Format(Resource.ViewNameFormatter, PropertyTag.ToInt32(viewDescriptor.ContainerTag));
			}
            propertiesForCreation.Add(ObjectPropertyBuilder.Create(viewNameToSet,PropertyTags.DisplayName));
            

			// ContainerTag is stored only when the tag is not empty; views without it never match
			// the container filters used above.
			if (!PropertyTag.IsEmpty(viewDescriptor.ContainerTag))
				
				propertiesForCreation.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToInt32(viewDescriptor.ContainerTag), StoredView.Attributes.ContainerTag.Tag));

			
			DS.OID viewCat = viewDescriptor.CategoryID;

			// Without an explicit category, the kind follows from the parent and the user flag;
			// for example, a view with a UserID under an attribute parent becomes an
			// AttributiveUserView.
			if (OID.IsEmptyOrUnspecified(viewCat))
			{
				// Так как перегляд категорії не задано, визначаємо його
				if (_Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(viewDescriptor.ParentOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID, true))
				{
					// Прив'язка до атрибуту
					viewCat = userView ? AttributiveUserView.Category.OID : AttributiveView.Category.OID;
				}
				else
				{
					// Прив'язка до об'єкту
					viewCat = userView ? StoredUserView.Category.OID : StoredView.Category.OID;
				}
			}

			propertiesForCreation.Add(ObjectPropertyBuilder.Create(viewCat, PropertyTags.ObjectCategoryOID));
			propertiesForCreation.Add(ObjectPropertyBuilder.Create(viewDescriptor.DefaultView, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag));

			if (!OID.IsEmptyOrUnspecified(viewDescriptor.TemplateViewID))
				{
					propertiesForCreation.Add(ObjectPropertyBuilder.Create(viewDescriptor.TemplateViewID, UserView.Attributes.TemplateView.Tag));
				}

			// The object and its body are written in a cloned session, inside a transaction
			// started only if none exists.
			using (Dravodor.JalmeZo.ApplicationServer.ISession cloneSession = _Session.Clone())
			{
				// Запускаємо транзакцію, якщо її немає
				using (Dravodor.JalmeZo.ApplicationServer.ITransaction transaction = cloneSession.TransactionManager.BeginTransactionIfNotExist())
				{
					// Створюємо новий вид

					cloneSession.ObjectDataManager.CreateObjectWithOID(viewDescriptor.ParentOID, containerTag, viewDescriptor.ID,propertiesForCreation.ToArray());

					// Якщо є шаблон, то копіюємо тіло шаблона в тіло перегляду
					if (!OID.IsEmptyOrUnspecified(viewDescriptor.TemplateViewID))
					{
						// The template's body is copied into the new view in 0x40000-byte (262144)
						// chunks, and SetLength trims the target to the template's length.
						using (StreamEx templateViewStream = cloneSession.ObjectDataManager.UpdateBinaryStream(viewDescriptor.TemplateViewID, Schema.View.Attributes.Body.Tag, BinaryStreamAccessMode.Read))
						using (StreamEx viewBodyStream = cloneSession.ObjectDataManager.UpdateBinaryStream(viewDescriptor.ID, Schema.View.Attributes.Body.Tag, BinaryStreamAccessMode.CreateAndReadWrite))
						{
							StreamCopy.Perform(templateViewStream, viewBodyStream, 0x40000);
							viewBodyStream.SetLength(templateViewStream.Length);
						}
					}

					// When the view is marked as default, SetDefaultView clears the flag on its
					// siblings of the same kind.
					if (viewDescriptor.DefaultView)
					{
						SetDefaultView(viewDescriptor.ID, viewDescriptor.ParentOID, viewDescriptor.ContainerTag);
					}

					// Commit runs only when this method started the transaction.
					if (transaction != null)
						transaction.Commit();
				}
			}
					return newViewDescriptor;
		} // public ViewDescriptor CreateView(ViewDescriptor viewDescriptor)

		public void RemoveAllUserViews(DS.OID objectID, DS.TPropertyTag containerTag)
		{
			// All reads and the deletion run through the caller's session.
			IObjectDataManager objectDataManager = _Session.ObjectDataManager;
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager catManager = objectDataManager.CategoriesManager;
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] catDescrs = 
				catManager.GetObjectsCategoryDescription(new DS.OID[] { objectID },
				CategoryDescription.Fields.DefaultCategoryContainer |
				CategoryDescription.Fields.CategoryCategoryOID |
				CategoryDescription.Fields.Name |
				CategoryDescription.Fields.DisplayName |
				CategoryDescription.Fields.DisplayAttributeOID,
				AttributeDescription.Fields.ContainedCategoryOID |
				AttributeDescription.Fields.Name |
				AttributeDescription.Fields.DisplayName |
				AttributeDescription.Fields.Tag,
				true);

			

			// A missing description or category raises an exception instead of returning silently.
			if (catDescrs == null || catDescrs.Length == 0 || DS.OIDExtensions.IsEmptyOrUnspecified(catDescrs[0].CategoryOID))	
				throw new System.ApplicationException("Category not found for object:" + 
					DS.OIDExtensions.ToStringRepresentation(objectID));
			// Перевіряємо об'єкт на е перегляд 
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription catDescription = catDescrs[0];
			DS.OID catOID = catDescription.CategoryOID;
			bool objectIsView = catManager.IsOrInheritedFrom(catOID, ObjectWithViews.Category.OID);
			OIDSet viewOIDs = new OIDSet();

			if (objectIsView)
			{ 
				// Шукаємо користувацькі види
				DS.OID[] userViewOIDs = _GetAllUsersObjectiveViews(containerTag, objectID);
				if (userViewOIDs != null)
				{
					viewOIDs.AddRange(userViewOIDs);
				}
			}
			
				// User views under the category attribute for this container are collected too,
				// with no user filter; these hang off the category's attribute, not off objectID.
				DS.OID attrOID = this._GetAttributeByConainerTag(catDescription, containerTag);
					if (!OID.IsEmptyOrUnspecified(attrOID))
					{
						DS.OID[] userViewOIDs = objectDataManager.GetChildren(new DS.OID[] { attrOID }, new DS.TPropertyTag[] { ObjectWithViews.Attributes.UserViews.Tag }, new DS.TableRestriction());
						if (userViewOIDs != null)
						{
							viewOIDs.AddRange(userViewOIDs);
						}
					}
				
						// OIDSet merges both sources, and DeleteObjects runs only if something was
						// found.
						if (viewOIDs.Count > 0)
						{
							objectDataManager.DeleteObjects(viewOIDs.ToArray());
						}
					
				
			
			
		} // public void RemoveAllUserViews(DS.OID objectID, DS.TPropertyTag containerTag)

		#endregion
		#region IDisposable Members

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only the administrative session created in the constructor is released; the
				// caller's session stays open.
				Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear<ISession>(ref _AdministrativeSession);
			}

			base.Dispose(disposing);
		} // protected override void Dispose(bool disposing)

		#endregion // IDisposable Members

		// Member fields
		#region Fields
		ISession _Session;
		/// <summary>
		/// Created in the constructor and released in Dispose, so it must not be used after this
		/// manager is disposed.
		/// </summary>
		ISession _AdministrativeSession;
		#endregion // Fields

	}
}
