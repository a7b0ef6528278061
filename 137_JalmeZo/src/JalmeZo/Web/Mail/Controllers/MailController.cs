
/*
 * An MVC controller for the mail plug-in. Its actions render container views for mail folders,
 * contacts and tracking lists, and create drafts, replies, forwards, contacts, distribution
 * groups, signatures and mail addresses as server objects. Most create helpers follow one pattern:
 * open a parent, call CreateObject with an attribute description and a category, set
 * AllowSavingToServer to false when the holder is an IObjectHolderExtender, call SaveChanges and
 * hand back the holder or its Id. SaveExternalAccount later sets that flag to true for an address,
 * saves it and stores its passwords RSA-encrypted through the transport's password changers. Most
 * JSON actions catch every exception and return it through JsonError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Web.UI;
using System.Security.Principal;
using DS;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.Messaging.Plugin.Signature;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging.DistributionList;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging.ContactsContainer;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Mail.Models.Contact;
using JalmeZo.Web.MailControls.Models;
using JalmeZo.Web.Models;
using JalmeZo.Web.ObjectContainer.Controllers;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTagConverter = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using OID = DS.OID;
using SortOrderSet = DS.SortOrderSet;
using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using PropertyTags=Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using DataMailPropTag=Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using JalmeZo.Web.Controllers;
using ExternalModulesSecuritySchema = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.TemplateLibrary.Mail;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.InternetMail.Settings;

namespace JalmeZo.Web.Mail.Controllers
{
    /// <summary>
    /// The class-level Authorize attribute applies to every action, so each request must come from
    /// an authenticated user before any session object below is touched.
    /// </summary>
    [System.Web.Mvc.Authorize]
    public class MailController : ApplicationController
	{
		/// <summary>
		/// Category OIDs in string form that _CreateAddress parses with OIDConverter.FromString to
		/// pick the category of a new address object; the external one is also used by the
		/// POP3/SMTP autodetect path.
		/// </summary>
		private const string ExternalAddressCategory = @"000000041F8B40B939C14098B3AFFA8FBDD89F3D";
		private const string InternalAddressCategory = @"00000004047D4C98FF7F4786A0768EE80EE14317";

		/// <summary>
		/// Cookie name prefixes. _CreateAddress appends the acting user's OID string to each of
		/// them, so each user has separate cookies, and it deletes each cookie as it reads it.
		/// </summary>
		private const string ExternalEmailDisplayName = @"FDWeb_ExEMailName_";
		private const string ExternalEmailAddress = @"FDWeb_ExEMail_";
		private const string ExternalEmailPassword = @"FDWeb_ExEMailPassword_";

		/// <summary>
		/// Builds the settings for a messaging folder's list from the posted model, loads the
		/// user's saved column layout and swaps in the mail-specific desktop and mobile row views.
		/// The send button flag is true only when the shown folder is the Inbox.
		/// </summary>
		public System.Web.Mvc.ActionResult MailContainerControl(PartialContainerModel partialContainerModel)
		{
            _InitializeViewBag();

			ViewBag.ShowSendButton = _IsInboxFolder(partialContainerModel.ObjectModel.ObjectOID.ToOID());

			ObjectContainerSettings containerSettings = ObjectContainerSettings.FromPartialContainerModel(SessionJalmeZo, partialContainerModel);
			containerSettings.LoadColumnSettings(SessionJalmeZo);
			containerSettings.CustomRowPartialUrl = @"~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.MessagingFolder._MailContainerRow.cshtml";
			containerSettings.CustomMobileRowPartialUrl = @"~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.MessagingFolder._MailContainerMobileRow.cshtml";
			return PartialView(@"~/Views/MessagingFolder/_MailContainerControl.cshtml", containerSettings);
		}

		/// <summary>
		/// Compares the given OID with the session's special Inbox folder, so a folder that only
		/// looks like an inbox by name does not match.
		/// </summary>
		private bool _IsInboxFolder(OID currentFolderOID)
	    {
	        return SessionJalmeZo.Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox).IsEquals(currentFolderOID);
	    }

		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult ReceiveMail()
		{
			try
			{
				SessionJalmeZo.Session.MessagingManager.FlushInboundQueues(new[] { SessionJalmeZo.ActAsUserOID });

				return JsonResult(true);
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		/// <summary>
		/// Creates a draft and returns its OID as JSON. When contactOID parses to a real OID, the
		/// raw string is stored under the property parsed from the tag text and the draft is saved
		/// a second time. For an empty or unspecified OID the draft is returned as _CreateNewMail
		/// left it.
		/// </summary>
		public System.Web.Mvc.ActionResult CreateMailOnContact(string contactOID)
		{
			try
			{
				using (IObjectHolder newObjectHolder = _CreateNewMail())
				{
					if (!contactOID.ToOID().IsEmptyOrUnspecified())
					{
						newObjectHolder[@"0xF33F001E".ToPropertyTag()].StringValue = contactOID;
						newObjectHolder.SaveChanges();
					}

					return JsonResult(newObjectHolder.Id.ToStringRepresentation());
				}
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}		
		
		/// <summary>
		/// Creates a draft and redirects to the generic object form for it. Only the Id string is
		/// taken before the using block disposes the holder.
		/// </summary>
		public System.Web.Mvc.ActionResult CreateMail()
		{
			using (IObjectHolder newObjectHolder = _CreateNewMail())
			{
				return RedirectToAction(@"Show", @"ObjectForm", new { id = newObjectHolder.Id.ToStringRepresentation() });
			}
		}

		/// <summary>
		/// Same draft creation as CreateMail, but returns the new OID as JSON for client-side
		/// opening, with errors reported through JsonError.
		/// </summary>
		public System.Web.Mvc.ActionResult CreateMailOID()
		{
			try
			{
				using (IObjectHolder newObjectHolder = _CreateNewMail())
				{

	    return JsonResult(newObjectHolder.Id.ToStringRepresentation());
				}
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		/// <summary>
		/// Creates an outbound-message object under the Drafts folder's PR_CONTAINER_CONTENTS
		/// attribute. It turns off server saving when the holder supports it, saves, and returns
		/// the open holder. The caller owns the holder and every caller here disposes it with
		/// using.
		/// </summary>
		private IObjectHolder _CreateNewMail()
		{
			BaseMessagingHelper helper = new BaseMessagingHelper(SessionJalmeZo);

			IAttributeDescriptionHolder attributeHolder = helper.DraftsFolder.Category[MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag];

			IObjectHolder newObjectHolder = helper.DraftsFolder.CreateObject(attributeHolder, helper.OutboundMessageCategory);

			if (newObjectHolder is IObjectHolderExtender)
				((IObjectHolderExtender)newObjectHolder).AllowSavingToServer = false;

			newObjectHolder.SaveChanges();

			return newObjectHolder;
		}
		
		/// <summary>
		/// Creates a contact in the given folder, or in the default contacts folder when
		/// parentObjectOID is null or empty, and redirects to its form.
		/// </summary>
		public System.Web.Mvc.ActionResult CreateContact(string parentObjectOID)
		{
			using (IObjectHolder newObjectHolder = _CreateNewContact(parentObjectOID))
			{
				return RedirectToAction(@"Show", @"ObjectForm", new { id = newObjectHolder.Id.ToStringRepresentation() });
			}
		}

		public System.Web.Mvc.ActionResult CreateContactOID(string parentObjectOID)
		{
			try
			{
				using (IObjectHolder newObjectHolder = _CreateNewContact(parentObjectOID))
				{
					return JsonResult(newObjectHolder.Id.ToStringRepresentation());
				}
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		/// <summary>
		/// A null or empty folder is replaced by the special Suggested Contacts folder before
		/// _CreateNewContact runs, so this path never falls back to the ordinary contacts folder.
		/// </summary>
		public System.Web.Mvc.ActionResult CreateSuggestedContact(string contactFolderOID)
		{
			if (string.IsNullOrEmpty(contactFolderOID))
			{
				contactFolderOID = SessionJalmeZo.Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.SuggestedContacts).ToStringRepresentation();
			}
				
			using (IObjectHolder newObjectHolder = _CreateNewContact(contactFolderOID))
			{
				return RedirectToAction(@"Show", @"ObjectForm", new { id = newObjectHolder.Id.ToStringRepresentation() });
			}		
		}

		/// <summary>
		/// JSON twin of CreateSuggestedContact. The folder fallback runs outside the try block,
		/// while only the creation itself is reported through JsonError.
		/// </summary>
		public System.Web.Mvc.ActionResult CreateSuggestedContactOID(string contactFolderOID)
		{
			if (string.IsNullOrEmpty(contactFolderOID))
			{
				contactFolderOID = SessionJalmeZo.Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.SuggestedContacts).ToStringRepresentation();
			}

			try
			{
				using (IObjectHolder newObjectHolder = _CreateNewContact(contactFolderOID))
				{
					return JsonResult(newObjectHolder.Id.ToStringRepresentation());
				}
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		/// <summary>
		/// Picks the folder: the helper's ContactsFolder for null or empty input, otherwise the
		/// parsed OID. It creates a ContactsCategory object there, but uses the attribute
		/// description of the Drafts folder's PR_CONTAINER_CONTENTS rather than one read from the
		/// target folder. The folder holder is disposed on return; the new holder goes to the
		/// caller to dispose.
		/// </summary>
		public IObjectHolder _CreateNewContact(string contactFolderOID)
		{
			OID contactsFolderOID = OIDConverter.Unspecified;
			
			BaseMessagingHelper helper = new BaseMessagingHelper(SessionJalmeZo);

			if (string.IsNullOrEmpty(contactFolderOID))
			{
				contactsFolderOID = helper.ContactsFolder.Id;
			}
			else
			{
				contactsFolderOID = OIDConverter.FromString(contactFolderOID);
			}

			using (IObjectHolder contactsFolderObjectHolder = SessionJalmeZo.OpenObject(contactsFolderOID))
			{
				IAttributeDescriptionHolder attributeHolder = helper.DraftsFolder.Category[MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag];

				IObjectHolder newObjectHolder = contactsFolderObjectHolder.CreateObject(attributeHolder, helper.ContactsCategory);
				if (newObjectHolder is IObjectHolderExtender)
					((IObjectHolderExtender)newObjectHolder).AllowSavingToServer = false;

				newObjectHolder.SaveChanges();

				return newObjectHolder;
			}
		}

		/// <summary>
		/// Opens the source message, builds a reply draft with ReplyType.Reply and copies the
		/// reply-to sender onto it. It saves the draft without server saving and returns the
		/// draft's OID. The two using holders are disposed in reverse order, the reply first.
		/// </summary>
		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult CreateReplyMessage(string messageOID)
		{
            _InitializeViewBag();
			try
			{
				OID objectOid = OIDConverter.FromString(messageOID);
				using (IObjectHolder sourceObjectHolder = SessionJalmeZo.OpenObject(objectOid))
				using (IObjectHolder replyObjectHolder = BaseMailMessageHelper.CreateReplyMessage(sourceObjectHolder.Session, sourceObjectHolder, ReplyType.Reply))
				{
					_FillAddressTo(sourceObjectHolder, replyObjectHolder);

					if (replyObjectHolder is IObjectHolderExtender)
						((IObjectHolderExtender)replyObjectHolder).AllowSavingToServer = false;

					replyObjectHolder.SaveChanges();

					return JsonResult(replyObjectHolder.Id.ToStringRepresentation());
				}
			}
			catch (Exception ex)
			{
				return this.JsonError(ex);
			}
		}

		/// <summary>
		/// Identical to CreateReplyMessage except that the reply is built with
		/// ReplyType.ReplyToAll, so the helper decides the wider recipient list.
		/// </summary>
		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult CreateReplyAllMessage(string messageOID)
		{
            _InitializeViewBag();
			try
			{
				OID objectOid = OIDConverter.FromString(messageOID);
				using (IObjectHolder sourceObjectHolder = SessionJalmeZo.OpenObject(objectOid))
				using (IObjectHolder replyObjectHolder = BaseMailMessageHelper.CreateReplyMessage(sourceObjectHolder.Session, sourceObjectHolder, ReplyType.ReplyToAll))
				{
					_FillAddressTo(sourceObjectHolder, replyObjectHolder);

					if (replyObjectHolder is IObjectHolderExtender)
						((IObjectHolderExtender)replyObjectHolder).AllowSavingToServer = false;

					replyObjectHolder.SaveChanges();

					return JsonResult(replyObjectHolder.Id.ToStringRepresentation());
				}
			}
			catch (Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		/// <summary>
		/// Builds a forward through CreateForwardMessage and still runs _FillAddressTo, so forwards
		/// get the same sent-representing fields as replies.
		/// </summary>
		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult CreateForwardMessage(string messageOID)
		{
            _InitializeViewBag();
			try
			{
				OID objectOid = OIDConverter.FromString(messageOID);				
				using (IObjectHolder sourceObjectHolder = SessionJalmeZo.OpenObject(objectOid))
				using (IObjectHolder replyObjectHolder = BaseMailMessageHelper.CreateForwardMessage(sourceObjectHolder, false))
				{
					_FillAddressTo(sourceObjectHolder, replyObjectHolder);

					if (replyObjectHolder is IObjectHolderExtender)
						((IObjectHolderExtender)replyObjectHolder).AllowSavingToServer = false;

					replyObjectHolder.SaveChanges();

					return JsonResult(replyObjectHolder.Id.ToStringRepresentation());
				}
			}
			catch (Exception ex)
			{
				return this.JsonError(ex);
			}
		}

		/// <summary>
		/// Copies name, address type and address from the source message's reply info into the
		/// PR_SENT_REPRESENTING_* properties of the new message. A null reply info leaves the new
		/// message unchanged. Nothing is saved here; each caller calls SaveChanges afterwards, so
		/// this must run before that save.
		/// </summary>
		private void _FillAddressTo(IObjectHolder sourceMessage, IObjectHolder newMessage)
		{
			AddressDescription2 replyToAddress = BaseMailMessageHelper.GetFromReplyInfo(sourceMessage);

			if (replyToAddress == null)
				return;
			
			newMessage[DataMailPropTag.PR_SENT_REPRESENTING_NAME].StringValue = replyToAddress.Name;
			newMessage[DataMailPropTag.PR_SENT_REPRESENTING_ADDRTYPE].StringValue = replyToAddress.Type;
			newMessage[DataMailPropTag.PR_SENT_REPRESENTING_EMAIL_ADDRESS].StringValue = replyToAddress.Address;
		}

		/// <summary>
		/// Builds a fixed four-column layout and skips LoadColumnSettings, so a stored user layout
		/// never applies here. Only the icon and name columns carry a Tag; the delivery and read
		/// time columns have titles only, and their cells come from the custom row view. Buttons
		/// are hidden and rows don't open objects.
		/// </summary>
		public System.Web.Mvc.ActionResult TrackingMessagesControl(PartialContainerModel partialContainerModel)
		{
            _InitializeViewBag();

			ObjectContainerSettings containerSettings = ObjectContainerSettings.FromPartialContainerModel(SessionJalmeZo, partialContainerModel);
			containerSettings.CustomRowPartialUrl = @"~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.TrackingMessage._TrackingObjectContainerRow.cshtml";			
			
			containerSettings.ColumnSettings = new[]
			{
				new ObjectContainerColumnSettings
				{
					Columns = new[]
					{
						new ColumnSettings { Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width = "24" },
						new ColumnSettings {Tag = PropertyTags.DisplayName.ToStringRepresentation(), Width = "150", Title = Resource.ColumnName},
						new ColumnSettings {Title = Resource.ColumnDeliveryTime, Width = "300"},
						new ColumnSettings {Title = Resource.ColumnReadTime, Width = "300"},
					}
				}
			};

			containerSettings.ShowButtons = false;
			containerSettings.DontOpenObjects = true;

			return PartialView(@"~/Views/ObjectContainer/ObjectContainerControl.cshtml", containerSettings);
		}

		/// <summary>
		/// A null or empty OID list returns null at once. Otherwise PR_FLAG_ICON is set to the same
		/// flag value on all objects in one SetProperties call. Every path returns null, so the
		/// client receives an empty response and no JSON.
		/// </summary>
		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult SetFlags(string[] oids, int flag)
		{
			if (oids == null)
				return null;

			OID[] objectOIDs = oids.Select(OIDConverter.FromString).ToArray();
			
			if (objectOIDs.Length == 0)
				return null;

			SessionJalmeZo.ObjectDataManager.SetProperties(objectOIDs, new[] { ObjectPropertyBuilder.Create(flag, DataMailPropTag.PR_FLAG_ICON) });
			// The list loaded again reads the session's cache, which the events queued below may update only after it: the flags are read anew.
			foreach (OID objectOID in objectOIDs)
				SessionJalmeZo.CacheManager.ResetProperties(objectOID, DataMailPropTag.PR_FLAG_ICON);
            // Runs after the cache resets, so anything triggered by the synchronized events sees
            // the new flag values.
            SessionJalmeZo.EventManager.OnNewEventSynchronized();
			
			return null;
		}

		/// <summary>
		/// Standard contact folder list: settings from the posted model plus the user's saved
		/// columns, rendered with the contact container view.
		/// </summary>
		public System.Web.Mvc.ActionResult ContactContainerControl(PartialContainerModel partialContainerModel)
		{
            _InitializeViewBag();

			ObjectContainerSettings containerSettings = ObjectContainerSettings.FromPartialContainerModel(SessionJalmeZo, partialContainerModel);
			containerSettings.LoadColumnSettings(SessionJalmeZo);

			return PartialView(@"~/Views/Contact/_ContactContainerControl.cshtml", containerSettings);
		}

		/// <summary>
		/// Same as ContactContainerControl except for the view path, which selects the common
		/// contacts list.
		/// </summary>
		public System.Web.Mvc.ActionResult CommonContactContainerControl(PartialContainerModel partialContainerModel)
		{
            _InitializeViewBag();

			ObjectContainerSettings containerSettings = ObjectContainerSettings.FromPartialContainerModel(SessionJalmeZo, partialContainerModel);
			containerSettings.LoadColumnSettings(SessionJalmeZo);

			return PartialView(@"~/Views/Contact/_CommonContactContainerControl.cshtml", containerSettings);
		}

		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult ImportContacts(string contactFolderOID, string[] contactsOIDs, bool copyContacts)
		{
			// An empty OID list returns true without opening the target folder, so no import runs
			// and no error is raised.
			OID[] contactOids = contactsOIDs.ToOIDs();

			if (contactOids.Length == 0)
				return JsonResult(true);
			
			try
			{	
				using (IObjectHolder contactsFolder = SessionJalmeZo.OpenObject(OIDConverter.FromString(contactFolderOID)))
				{
					// CopyContacts comes straight from the request. The helper receives the target
					// folder and the OIDs, with null as its first argument.
					new ImportContactsHelper(contactsFolder) { CopyContacts = copyContacts }.Import(null, contactOids);
				}

				return JsonResult(true);
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		/// <summary>
		/// Creates a distribution group in the given folder, or the default contacts folder for
		/// null or empty input, and redirects to its form.
		/// </summary>
		public System.Web.Mvc.ActionResult CreateDistributionGroup(string parentObjectOID)
		{
			using (IObjectHolder newObjectHolder = _CreateDistributionGroup(parentObjectOID))
			{
				return RedirectToAction(@"Show", @"ObjectForm", new { id = newObjectHolder.Id.ToStringRepresentation() });
			}
		}

		/// <summary>
		/// JSON variant of CreateDistributionGroup. It has no try/catch, so a failure propagates
		/// instead of coming back as JsonError.
		/// </summary>
		public System.Web.Mvc.ActionResult CreateDistributionGroupOID(string parentObjectOID)
		{
			using (IObjectHolder newObjectHolder = _CreateDistributionGroup(parentObjectOID))
			{
                return JsonResult(newObjectHolder.Id.ToStringRepresentation());
			}
		}

		/// <summary>
		/// Same steps as _CreateNewContact, including the Drafts folder's attribute description,
		/// but creates a DistributionGroupCategory object. The caller must dispose the returned
		/// holder.
		/// </summary>
		public IObjectHolder _CreateDistributionGroup(string contactFolderOID)
		{
			OID contactsFolderOID = OIDConverter.Unspecified;

			BaseMessagingHelper helper = new BaseMessagingHelper(SessionJalmeZo);

			if (string.IsNullOrEmpty(contactFolderOID))
			{
				contactsFolderOID = helper.ContactsFolder.Id;
			}
			else
			{
				contactsFolderOID = OIDConverter.FromString(contactFolderOID);
			}

			using (IObjectHolder contactsFolderObjectHolder = SessionJalmeZo.OpenObject(contactsFolderOID))
			{
				IAttributeDescriptionHolder attributeHolder = helper.DraftsFolder.Category[MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag];

				IObjectHolder newObjectHolder = contactsFolderObjectHolder.CreateObject(attributeHolder, helper.DistributionGroupCategory);
				if (newObjectHolder is IObjectHolderExtender)
					((IObjectHolderExtender)newObjectHolder).AllowSavingToServer = false;

				newObjectHolder.SaveChanges();

				return newObjectHolder;
			}
		}

		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult RemoveFromDistributionGroup(string distributionGroupOID, AddressDescriptionHolder[] addressDescriptionHolders)
		{
			try
			{
				using (IObjectHolder rootGroup = SessionJalmeZo.OpenObject(OIDConverter.FromString(distributionGroupOID)))
				{
					DistributionListHelper helper = new DistributionListHelper(rootGroup);
					AddressDescription2[] oldAddresses = helper.Address;

					// Keeps each current member that _IsContains finds in none of the posted
					// holders after conversion. For example, members [A,B,C] with B posted leave
					// [A,C]. The posted list is converted again for each member because the Select
					// is evaluated lazily inside the lambda.
					AddressDescription2[] filteredAddresses = oldAddresses.Where(addressDescription2 => !_IsContains(addressDescription2, addressDescriptionHolders.Select(AddressDescriptionHolder.ToAddressDescription))).ToArray();

					// The helper writes the filtered list first, then the group object is saved,
					// and the remaining members are returned so the client can redraw the list.
					helper.SaveAddress(filteredAddresses);
					rootGroup.SaveChanges();

					return JsonResult(AddressDescriptionHolder.FromAddressDescription(filteredAddresses));
				}
			}
			catch (Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult AddToDistributionGroup(string distributionGroupOID, AddressDescriptionHolder[] addressDescriptionHolders)
		{
			try
			{
				using (IObjectHolder rootGroup = SessionJalmeZo.OpenObject(OIDConverter.FromString(distributionGroupOID)))
				{
					DistributionListHelper helper = new DistributionListHelper(rootGroup);
					AddressDescription2[] address = helper.Address;
					// Converts the posted holders and keeps only those not already in the group.
					// The existing members are then appended after them, so new entries come
					// first. For example, group [A,B] with [B,C] posted gives [C,A,B]. Duplicates
					// within the posted list itself are not filtered.
					List<AddressDescription2> oldAddresses = addressDescriptionHolders.Select(AddressDescriptionHolder.ToAddressDescription).Where(addressDescription => !_IsContains(addressDescription, address)).Cast<AddressDescription2>().ToList();
					oldAddresses.AddRange(address);

					helper.SaveAddress(oldAddresses.ToArray());
					rootGroup.SaveChanges();

					return JsonResult(AddressDescriptionHolder.FromAddressDescription(oldAddresses.ToArray()));
				}
			}
			catch (Exception ex)
			{
				return this.JsonError(ex);
			}
		}

		/// <summary>
		/// Uses the posted easy-container settings as they are. RowsData is replaced by the
		/// converted addresses only when an address list was posted; otherwise the posted rows
		/// stay.
		/// </summary>
		public System.Web.Mvc.ActionResult DistributionListObjectList(DistributionListEasyContainerSettings distributionListEasyContainerSettings)
		{
			EasyContainerSettings easyContainerSettings = distributionListEasyContainerSettings.Settings;

			if (distributionListEasyContainerSettings.Address != null)
			{
				easyContainerSettings.RowsData = distributionListEasyContainerSettings.Address.Select(AddressDescriptionHolder.ToAddressDescription).ToArray();
			}

			return PartialView(@"~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact._DistributionListControlInternal.cshtml", easyContainerSettings);
		}

		/// <summary>
		/// Membership test by the == operator of AddressDescription2. Whatever that operator
		/// compares decides what counts as a duplicate in both group actions.
		/// </summary>
		private static bool _IsContains(AddressDescription2 addressDescription, IEnumerable<AddressDescription2> addressDescriptions)
		{
			return addressDescriptions.Any(addressDescription2 => addressDescription == addressDescription2);
		}

		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult CheckForDefaultSignature(string objectOID)
		{
			// Opens the object and reports whether SignatureHelper finds a default signature, as a
			// bare boolean through the base Json method rather than the JsonResult wrapper.
			using (IObjectHolder objectHolder = SessionJalmeZo.OpenObject(OIDConverter.FromString(objectOID)))
			{
				SignatureHelper signatureHelper = new SignatureHelper(objectHolder);
				return Json(signatureHelper.DefaultSignatureExist);
			}
		}

		/// <summary>
		/// Renders the signature picker for the posted object's OID in single-select mode.
		/// </summary>
		public System.Web.Mvc.ActionResult ShowSignatures(PartialContainerModel partialContainerModel)
		{
            _InitializeViewBag();

			var model = new MailControls.Models.Signature.SignatureModel()
			{
				OID = partialContainerModel.ObjectModel.ObjectOID,
				SingleSelect = true,
			};

			return PartialView(@"~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Signature._SignaturesControl.cshtml", model);
		}

		public System.Web.Mvc.ActionResult DeleteObjectsWithReports(string containerOID, string containerTag, bool deleteInSubobjects, string[] objectsOIDs)
		{
			try
			{
				OID[] oids = objectsOIDs.ToOIDs();

				// An empty or unparsable OID list throws a resource message, which the outer catch
				// turns into JsonError, so nothing is deleted and no report is sent.
				if (oids.Length == 0)
				    throw new Exception(Resource.NotSetObjectsToRemove);

			    // Read reports are sent before any deletion, so they go out even if the delete
			    // that follows fails.
			    _SendReports(oids);

				ObjectContainerController controller = null;

				try
				{
					// Borrows the ObjectContainer controller from the MVC factory and gives it
					// this request's ControllerContext, so its delete actions run against the same
					// request and session.
					controller = System.Web.Mvc.ControllerBuilder.Current.GetControllerFactory().CreateController(HttpContext.Request.RequestContext, @"ObjectContainer") as ObjectContainerController;
					controller.ControllerContext = this.ControllerContext;

					// deleteInSubobjects chooses between the two delete actions. Both receive the
					// original string array, not the parsed OIDs.
					if (deleteInSubobjects)
					{
                        return controller.DeleteInSubObjects(containerOID, containerTag, objectsOIDs);
					}
					else
					{
                        return controller.DeleteObjects(containerOID, containerTag, objectsOIDs);
					}
				}
				catch (Exception ex)
				{
					throw ex;
				}
				finally
				{
					// The borrowed controller goes back to the factory whether the delete returned
					// or threw, but only if it was created.
					if (controller != null)
						System.Web.Mvc.ControllerBuilder.Current.GetControllerFactory().ReleaseController(controller);
				}
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		/// <summary>
		/// Sends read receipts for deleted inbound messages that asked for one, sit directly in the
		/// Inbox and have not been read. Null or empty input returns at once.
		/// </summary>
		private void _SendReports(OID[] oids)
		{
			if (oids == null || oids.Length == 0)
				return;

			List<OID> oidsWhereSendReports = null;
			List<OID> readMessagesOids = new List<OID>();

			// The categories come back in the same order as oids, so an index in one array names
			// the same object in the other. A null category is skipped.
			ICategoryDescriptionHolder[] categoryDescriptionHolders = SessionJalmeZo.CategoriesManager.GetObjectsCategories(oids);
			for (int index = 0; index < categoryDescriptionHolders.Length; index++)
			{
				if (categoryDescriptionHolders[index] != null && categoryDescriptionHolders[index].IsOrInheritedFrom(InboundMessage.CategoryOID))
					readMessagesOids.Add(oids[index]);
			}

			// When none of the objects is an inbound message, or inherits from that category, the
			// restriction query is not run at all.
			if(!readMessagesOids.Any())
				return;

			// Nested restriction tables created with the type arguments 0, 1 and 2 as shown. The
			// outer table holds the read-receipt-requested test, the Inbox-parent test and an
			// inner table. That inner table tests ObjectReaded for false alongside a further table
			// holding an existence test on ObjectReaded.
			TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper(0, new IRestrictionHelper[]
			{
				new PropertyRestrictionHelper(DataMailPropTag.PR_READ_RECEIPT_REQUESTED, true, (int) DS.relopEQ.ConstVal),
				new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID, SessionJalmeZo.Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox), (int) DS.relopEQ.ConstVal),
				new TableRestrictionHelper(1, new IRestrictionHelper[]
				{
					new PropertyRestrictionHelper(PropertyTags.ObjectReaded, false, (int) DS.relopEQ.ConstVal),
					new TableRestrictionHelper(2, new IRestrictionHelper[]
						{
							new ExistRestrictionHelper(PropertyTags.ObjectReaded)
						})
				})
			});

			// The results are used as positions in the array passed in, not as OIDs. For example,
			// inbound [X,Y,Z] with a result of [0,2] sends reports for X and Z. The list is
			// created only on the first match, so SendReadReports runs only when at least one
			// message matched.
			int[] restrictedMessages = SessionJalmeZo.ObjectDataManager.RestrictObjects(readMessagesOids.ToArray(), tableRestrictionHelper.GetTableRestriction(), new SortOrderSet());
			for (int index = 0; index < restrictedMessages.Length; index++)
			{
				if (oidsWhereSendReports == null)
					oidsWhereSendReports = new List<OID>();
				oidsWhereSendReports.Add(readMessagesOids[restrictedMessages[index]]);
			}
			if (oidsWhereSendReports != null)
			{				
				SessionJalmeZo.Session.MessagingManager.SendReadReports(oidsWhereSendReports.ToArray(), false);
			}
		}

		/// <summary>
		/// Renders the posted addresses as a checkbox list with icon, name and address columns
		/// inside the caller's div, for picking addresses to add or remove.
		/// </summary>
		public System.Web.Mvc.ActionResult ShowAddressSelectDialog(MailControls.Models.AddressDescriptionHolder[] addressesHolders, string divID)
		{
            _InitializeViewBag();

			EasyContainerSettings model = new EasyContainerSettings
			{
				Columns = new EasyColumnSettings[]
				{
					new EasyColumnSettings
					{
						Type = EasyColumnSettingsType.Image,
						Title = "Ic",
						Image = AdditionalContentHelper.GetAdditionalContentURL(@"JalmeZo.Web.ObjectContainer.Content.images.ImageCategoryIcon.png"),
						Width = 24
					},
					new EasyColumnSettings
					{
						Type = EasyColumnSettingsType.Text,
						Width = 300,
						Title = Views.Contact.Resource.Column_Name
					},
					new EasyColumnSettings
					{
						Type = EasyColumnSettingsType.Text,
						Width = 550,
						Title = Views.Contact.Resource.Column_Address
					}
				},
				ShowCheckbox = true,
				MainDivID = divID,
				RowView = @"~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact._DistributionListRow2.cshtml",
				RowsData = addressesHolders
			};

			return PartialView(@"~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.EasyContainer._EasyContainerControl.cshtml", model);
		}

		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult DeleteInternetMailAddress(string containerOID, string containerTag, string[] objectsOID)
		{
			try
			{
				OID containerOid = OIDConverter.FromString(containerOID);
				OID[] objectOid = objectsOID.ToOIDs();
				TPropertyTag containerPropertyTag = PropertyTagConverter.FromString(containerTag);

				// Only a single object per call is accepted; zero or several OIDs throw and come
				// back as JsonError with the resource message.
				if (objectOid.Length != 1)
					throw new Exception(Resource.InvalidDeleteInternetMailAddress);

				// Deletion is allowed when the owner equals ActingUserOID, which other actions
				// here do not use since they rely on ActAsUserOID, or when the user is in the
				// Administrators group. IsUserInGroups answers per group passed, so [0] is the
				// single group asked about.
				if (SessionJalmeZo.ObjectDataManager.AccessControlManager.GetOwner(objectOid[0]).IsEquals(SessionJalmeZo.ActingUserOID) || SessionJalmeZo.IsUserInGroups(new[] { Objects.AdministratorsGroupOID })[0])
				{
					SessionJalmeZo.ObjectDataManager.RemoveChildren(containerOid, containerPropertyTag, objectOid);
				}
				else
				{
					return JsonError(false, Resource.AccessDeniedDeleteInternetMailAddress);
				}

				return JsonResult(true);
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult ValidateBoxName(string boxName, string serverOID)
		{
			try
			{
				// The checks run in order and the first failure is returned: blank box name, blank
				// server, address syntax, transport module not loaded, address already taken.
				if (string.IsNullOrWhiteSpace(boxName))
				{
					return JsonError(false, Resource.EmptyNameBox);
				}

				if (string.IsNullOrWhiteSpace(serverOID))
				{
					return JsonError(false, Resource.NotSelectedDomain);
				}

				OID serverOid = OIDConverter.FromString(serverOID);
				string domainName = SessionJalmeZo.ObjectDataManager.GetObjectDisplayName(serverOid);
				// The address under test is the box name, an "@" and the display name of the
				// chosen server object, which serves as the domain.
				string path = $@"{boxName}@{@domainName}";

				if (!EmailAddressValidator.IsValidSMTPAddress(path))
				{
					return JsonError(false, Resource.InvalidCharacters);
				}

				// TryGetInterface returns null when the transport module is not running, so that
				// case yields a message instead of an exception.
				using (InterfaceHolder<IInternetMailSupplier> mailSupplier = new InterfaceHolder<IInternetMailSupplier>(@"InternetMail transport", @"Dravodor.JalmeZo.InternetMail.TransportSupplier"))
				{
					mailSupplier.Session = this.SessionJalmeZo;

					IInternetMailSupplier mailask = mailSupplier.TryGetInterface();
					if (mailask == null)
					{
						return JsonError(false, Resource.ExternalModuleNotStarted);
					}

					if (mailask.AddressExist(path))
						return JsonError(false, Resource.ThisEmailAddressIsAlreadyUsedByAnotherUser);

					return JsonResult(true);
				}
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult SetCurrentUserDefaultAddress(string addressOID)
		{
			try
			{
				// The messaging manager decides whether the address becomes the default, and its
				// boolean is passed to the client as it is.
				bool isSetDefaultAddress = SessionJalmeZo.Session.MessagingManager.SetCurrentUserDefaultAddressDescription(OIDConverter.FromString(addressOID));
				return JsonResult(isSetDefaultAddress);
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		public System.Web.Mvc.ActionResult CreateInternalAddress(string containerOID)
		{
		    try
			{
		      // Creates an internal-category address under the acting user and opens its form. A
		      // failure returns JsonError even though the normal result is a redirect.
		      return RedirectToAction("Show", "ObjectForm", new { id = _CreateAddress(InternalAddressCategory).ToStringRepresentation() });
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		public System.Web.Mvc.ActionResult CreateInternalAddressOID()
		{
			try
			{
			  // JSON variant of CreateInternalAddress that returns the new address's OID.
			  return JsonResult(_CreateAddress(InternalAddressCategory).ToStringRepresentation());
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

        public System.Web.Mvc.ActionResult CreateExternalAddress()
        {
            try
            {
                // External-category address with no pre-filled account data; only the address type
                // is set by _CreateAddress.
                return RedirectToAction("Show", "ObjectForm", new { id = _CreateAddress(ExternalAddressCategory).ToStringRepresentation() });
            }
            catch (Exception ex)
            {
                return JsonError(ex);
            }
        }

        public System.Web.Mvc.ActionResult CreateExternalAddressWithCookies()
        {
            try
            {
                // Same as CreateExternalAddress, but _CreateAddress fills display name, address,
                // servers, login and password from the per-user cookies.
                return RedirectToAction("Show", "ObjectForm", new { id = _CreateAddress(ExternalAddressCategory, true).ToStringRepresentation() });
            }
            catch (Exception ex)
            {
                return JsonError(ex);
            }
        }

		public System.Web.Mvc.ActionResult CreateExternalAddressOID()
		{
			try
			{
			  // JSON variant of CreateExternalAddress returning the new OID.
			  return JsonResult(_CreateAddress(ExternalAddressCategory).ToStringRepresentation());
            }
            catch (Exception ex)
			{
                return JsonError(ex);
			}
		}

		public System.Web.Mvc.ActionResult CreateSignature()
		{
			try
			{
			  return RedirectToAction("Show", "ObjectForm", new { id = _CreateSignature().ToStringRepresentation() });
            }
            catch (Exception ex)
			{
                // This error result passes JsonRequestBehavior.AllowGet because ASP.NET MVC
                // refuses JSON answers to GET requests otherwise, and this action is reached by
                // GET.
                return JsonError(ex, System.Web.Mvc.JsonRequestBehavior.AllowGet);
			}
		}

		/// <summary>
		/// Creates a Signature-category object under the Signatures attribute of the user's private
		/// root and saves it without server saving. It returns only the Id; both holders are
		/// disposed here, unlike the mail helpers that hand back the holder.
		/// </summary>
		private OID _CreateSignature()
		{
			OID objectOid = SessionJalmeZo.UserPrivateRootOID;
			
			using (IObjectHolder rootObjectHolder = SessionJalmeZo.OpenObject(objectOid))
			{
				IAttributeDescriptionHolder attributeHolder = rootObjectHolder[UserFoldersStorage.Attributes.Signatures.Tag].Attribute;
				ICategoryDescriptionHolder objectCategoryHolder = SessionJalmeZo.CategoriesManager.GetCategories(new[] { Signature.Category.OID })[0];

				using (IObjectHolder signatureObjectHolder = rootObjectHolder.CreateObject(attributeHolder, objectCategoryHolder))
				{
					if (signatureObjectHolder is IObjectHolderExtender)
						((IObjectHolderExtender)signatureObjectHolder).AllowSavingToServer = false;

					signatureObjectHolder.SaveChanges();

					return signatureObjectHolder.Id;
				}
			}
		}

        /// <summary>
        /// Creates an address object under the ActAsUser object's address hierarchy attribute, with
        /// the category parsed from the given string. Cookie data and settings can both apply; the
        /// settings branch runs second and overwrites the fields they share. PR_ADDR_TYPE is always
        /// SMTP, server saving is off, and only the new Id is returned.
        /// </summary>
        private OID _CreateAddress(string categoryOIDstring, bool getDataFromCookies = false, MailServerAccountSettings settings = null, string password = null, string userDisplayName = null)
		{
			OID objectOid = SessionJalmeZo.ActAsUserOID;

			using (IObjectHolder userObjectHolder = SessionJalmeZo.OpenObject(objectOid))
			{
				IAttributeDescriptionHolder attributeHolder = userObjectHolder[ObjectWithAddresses.AddressHierarchyTag].Attribute;
				OID categoryOid = OIDConverter.FromString(categoryOIDstring);
				ICategoryDescriptionHolder internalAddressCategory = SessionJalmeZo.CategoriesManager.GetCategories(new[] { categoryOid })[0];

				using (IObjectHolder addressObjectHolder = userObjectHolder.CreateObject(attributeHolder, internalAddressCategory))
				{

                // Reads display name, address and password from the three cookies keyed by prefix
                // plus user OID. Each cookie is deleted as it is read, so a second call no longer
                // finds these values.
                if (getDataFromCookies)
                {
                    string objectOIDstring = objectOid.ToStringRepresentation();

                    string displayName = base.GetCookieValueAndDeleteCookie(ExternalEmailDisplayName + objectOIDstring);
                    string mail = base.GetCookieValueAndDeleteCookie(ExternalEmailAddress + objectOIDstring);
                    string pwd = base.GetCookieValueAndDeleteCookie(ExternalEmailPassword + objectOIDstring);

                    addressObjectHolder[PropertyTags.DisplayName].StringValue = displayName;
                    addressObjectHolder[Address.PR_EMAIL_ADDRESS].StringValue = mail;
                    
                    // Splits the address at the first "@". For "a@b", idx is 1, the host is "b",
                    // the servers become "pop.b" and "smtp.b" and the login is "a". With no "@",
                    // or "@" in first place, idx is at most 0, so the whole string is used as both
                    // host and login.
                    int idx = mail.IndexOf('@');
                    string host = idx > 0 ? mail.Substring(idx + 1, mail.Length - idx - 1) : mail;

                    addressObjectHolder[ExternalPop3Account.Attributes.Pop3ServerAddress.Tag].StringValue = @"pop." + host;
                    addressObjectHolder[ExternalPop3Account.Attributes.SmtpServerAddress.Tag].StringValue = @"smtp." + host;
                    addressObjectHolder[ExternalPop3Account.Attributes.Pop3Login.Tag].StringValue = idx > 0 ? mail.Substring(0, idx) : mail;

                    // The password is kept as UTF-8 bytes in the POP3 password attribute.
                    // SaveExternalAccount later decodes it from there and hands it to the secure
                    // password changer.
                    addressObjectHolder[ExternalPop3Account.Attributes.Pop3Password.Tag].BinaryValue = System.Text.Encoding.UTF8.GetBytes(pwd);

                }

				// Fills the account from autodetected settings. The display name falls back to the
				// mail address when no user name was given.
				if (settings != null)
				{
                    addressObjectHolder[PropertyTags.DisplayName].StringValue =  userDisplayName ?? settings.MailAddress;
					addressObjectHolder[Address.PR_EMAIL_ADDRESS].StringValue = settings.MailAddress;

                    addressObjectHolder[ExternalPop3Account.Attributes.Pop3ServerAddress.Tag].StringValue = settings.POP3.Address;
					addressObjectHolder[ExternalPop3Account.Attributes.SmtpServerAddress.Tag].StringValue = settings.SMTP.Address;
					addressObjectHolder[ExternalPop3Account.Attributes.Pop3Login.Tag].StringValue = settings.POP3Login;
					// string.Compare without options is case-sensitive. Equal logins, two nulls
					// included, set only the same-as-POP3 flag and write no SMTP login; different
					// logins write the SMTP login.
					if (string.Compare(settings.POP3Login, settings.SMTPLogin) != 0)
					{
						addressObjectHolder[ExternalPop3Account.Attributes.SmtpLogin.Tag].StringValue = settings.SMTPLogin;
					}
					else
					{
						addressObjectHolder[ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag].BoolValue = true;	// надо галку ставить
					}

					var securitySup = new InterfaceHolder<ISecuritySupplier>(SessionJalmeZo, "InternetMail transport", "Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier");
					securitySup.Dispose();

					
					// The same plain password is written to the POP3 and SMTP password attributes,
					// each only when the matching login is non-empty.
					if (!string.IsNullOrEmpty(settings.POP3Login))
					{
						addressObjectHolder[ExternalPop3Account.Attributes.Pop3Password.Tag].BinaryValue = System.Text.Encoding.UTF8.GetBytes(password);
					}
					if (!string.IsNullOrEmpty(settings.SMTPLogin))
					{
						addressObjectHolder[ExternalPop3Account.Attributes.SmtpPassword.Tag].BinaryValue = System.Text.Encoding.UTF8.GetBytes(password);
					}
					// Ports, authentication types and channel types are copied from both server
					// sections so the account matches what autodetect found.
					addressObjectHolder[ExternalPop3Account.Attributes.SmtpAuthType.Tag].Value = settings.SMTP.AuthenticationType;
					addressObjectHolder[ExternalPop3Account.Attributes.Pop3AuthType.Tag].Value = settings.POP3.AuthenticationType;
					addressObjectHolder[ExternalPop3Account.Attributes.SmtpPort.Tag].IntValue = settings.SMTP.Port;
					addressObjectHolder[ExternalPop3Account.Attributes.Pop3Port.Tag].IntValue = settings.POP3.Port;
					addressObjectHolder[ExternalPop3Account.Attributes.Pop3ChannelType.Tag].Value = settings.POP3.ChannelType;
					addressObjectHolder[ExternalPop3Account.Attributes.SmtpChannelType.Tag].Value = settings.SMTP.ChannelType;
				}

				addressObjectHolder[Address.PR_ADDR_TYPE].StringValue = @"SMTP";

				if (addressObjectHolder is IObjectHolderExtender)
					((IObjectHolderExtender)addressObjectHolder).AllowSavingToServer = false;
				
				addressObjectHolder.SaveChanges();

				return addressObjectHolder.Id;
				}
			}
		}

		public System.Web.Mvc.ActionResult SaveExternalAccount(string id)
		{
			try
			{
				// An empty or unspecified id returns false without opening anything.
				if (id.ToOID().IsEmptyOrUnspecified())
				{
					return JsonResult(false);
				}
				
				using (IObjectHolder objectHolder = SessionJalmeZo.OpenObject(id.ToOID()))
				{
					// Turning server saving back on and saving here is the step that persists an
					// address created by _CreateAddress, which saved it with the flag off.
					if (objectHolder is IObjectHolderExtender)
						((IObjectHolderExtender)objectHolder).AllowSavingToServer = true;

					objectHolder.SaveChanges();

					bool somethingChanged = false;
					using (var securitySup = new InterfaceHolder<ISecuritySupplier>(SessionJalmeZo, "InternetMail transport", "Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier"))
					{
					// For each login that exists, the stored UTF-8 password bytes are decoded and
					// RSA-encrypted into the account's matching POP3 or SMTP password changer,
					// with each changer disposed right after use.
					if (objectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3Login.Tag].Exists)
					{
						using (var pwdChanger = securitySup.Interface.QueryExternalAccountPop3PwdSecurePropertyChanger(objectHolder.Id))
						{
							_SetPassword(System.Text.Encoding.UTF8.GetString(objectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3Password.Tag].BinaryValue), pwdChanger);
						}

						somethingChanged = true;
					}

					if (objectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.SmtpLogin.Tag].Exists)
					{
						using (var pwdChanger = securitySup.Interface.QueryExternalAccountSmtpPwdSecurePropertyChanger(objectHolder.Id))
						{
							_SetPassword(System.Text.Encoding.UTF8.GetString(objectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.SmtpPassword.Tag].BinaryValue), pwdChanger);
						}

						somethingChanged = true;
					}
					}

					// A second save runs only when at least one password changer was used.
					if (somethingChanged)
					{
						objectHolder.SaveChanges();
					}
				}

				return JsonResult(true);
			}
			catch (Exception ex)
			{
				return JsonError(ex);
			}
		}

		/// <summary>
		/// Always answers with a JSON object holding ErrorMessage, empty on success and the
		/// exception's message on failure, and never uses JsonError. The client tells the outcomes
		/// apart by that string.
		/// </summary>
		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult TestExternalInternetMailAccountSettings(string accountOID)
		{
			try
			{
				using (InterfaceHolder<IAutodetectSupplier> autodetectHolder = new InterfaceHolder<IAutodetectSupplier>(SessionJalmeZo, @"InternetMail transport", @"Dravodor.JalmeZo.InternetMail.Transport.AutodetectSmtpPop3BoxSettingsSupplier"))
				{
					autodetectHolder.Interface.TestSettings(OIDConverter.FromString(accountOID), null);
				}

				return JsonResult(new { ErrorMessage = string.Empty });
			}
			catch (Exception ex)
			{
				return JsonResult(new { ErrorMessage = ex.Message });
			}
		}

		/// <summary>
		/// Creates the algorithm named by the changer and loads the key from its XML. It encrypts
		/// the UTF-8 password with PKCS#1 v1.5 padding, since the OAEP flag is false, and assigns
		/// the result to the changer. The cast throws InvalidCastException if the created instance
		/// is not an RSACryptoServiceProvider.
		/// </summary>
		private static void _SetPassword(string password, Dravodor.JalmeZo.ApplicationServer.AccessControl.IPasswordChanger pwdChanger)
		{
			using (System.Security.Cryptography.RSACryptoServiceProvider rsaCryptoServiceProvider = (System.Security.Cryptography.RSACryptoServiceProvider)System.Security.Cryptography.RSA.Create(pwdChanger.ScramblingAlgorithmName))
			{
				rsaCryptoServiceProvider.FromXmlString(pwdChanger.ScramblingKeyXmlString);
				pwdChanger.ScrambledPassword = rsaCryptoServiceProvider.Encrypt(System.Text.Encoding.UTF8.GetBytes(password), false);
			}
		}

		/// <summary>
		/// Encrypts the password with the autodetect supplier's changer, as _SetPassword does, and
		/// asks the supplier to detect POP3/SMTP settings. On success it creates an external
		/// address from them and returns the new OID; the reply fields tell the client whether to
		/// retry.
		/// </summary>
		public System.Web.Mvc.ActionResult AutoDetectPop3SmtpSettings(string name, string password, string email, bool isFirstTry, string login)
		{
			using (InterfaceHolder<ISecuritySupplier> securitySupplier = new InterfaceHolder<ISecuritySupplier>(SessionJalmeZo, @"InternetMail transport", @"Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier"))
			using (InterfaceHolder<IAutodetectSupplier> autodetectHolder = new InterfaceHolder<IAutodetectSupplier>(SessionJalmeZo, @"InternetMail transport", @"Dravodor.JalmeZo.InternetMail.Transport.AutodetectSmtpPop3BoxSettingsSupplier"))
			{
				Dravodor.JalmeZo.ApplicationServer.AccessControl.IPasswordChanger pwdChanger = autodetectHolder.Interface.PasswordChanger;
				try
				{
					byte[] finalPassword;

					using (System.Security.Cryptography.RSACryptoServiceProvider rsaCryptoServiceProvider = (System.Security.Cryptography.RSACryptoServiceProvider)System.Security.Cryptography.RSA.Create(pwdChanger.ScramblingAlgorithmName))
					{
						rsaCryptoServiceProvider.FromXmlString(pwdChanger.ScramblingKeyXmlString);
						finalPassword = rsaCryptoServiceProvider.Encrypt(System.Text.Encoding.UTF8.GetBytes(password), false);
					}

					try
					{
						// The first try detects with the e-mail address as login; later tries use
						// the login the user typed.
						MailServerAccountSettings res = autodetectHolder.Interface.Autodetect(isFirstTry ? email : login, email, finalPassword, null);
						if (res != null)
						{
							res.MailAddress = email;
							// The plain password, not the encrypted bytes, goes to _CreateAddress,
							// which stores it as UTF-8 for SaveExternalAccount to encrypt later.
							OID newId = _CreateAddress(ExternalAddressCategory, false, res, password, name);
							return JsonResult(new { OID = newId.ToStringRepresentation(), message = Resource.MailSettingsOK });
						}
						// No settings found: the reply carries an unspecified OID, a message and
						// isFirstTry set to true.
						return JsonResult(new { OID = OIDConverter.Unspecified.ToStringRepresentation(), message = Resource.MailSettingNull, isFirstTry = true });
					}
					catch (Exception ex)
					{
						// A rejected login, seen as an InvalidCredentialException inside the
						// exception, yields only isFirstTry = true. Any other failure from
						// detection or address creation yields false.
						if (ex != null && ex.InnerException != null && ex.InnerException is System.Security.Authentication.InvalidCredentialException)
						{
							return JsonResult(new { isFirstTry = true });
						}
						return JsonResult(false);
					}
				}
				finally
				{
					// The changer from the autodetect supplier is disposed here, before the using
					// blocks release both interface holders.
					if (pwdChanger != null)
						pwdChanger.Dispose();
				}
			}
		}
	}
}
