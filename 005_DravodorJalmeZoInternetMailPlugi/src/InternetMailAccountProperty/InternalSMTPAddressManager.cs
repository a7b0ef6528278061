/*
 * Manages the internal SMTP address objects kept in an account's address hierarchy. Initialize
 * binds the manager to one account; CreateInternalSMTPAddress then adds an internal-category child
 * addressed with the normalized name plus the default outbound channel's domain and, if the
 * account has no default address yet, makes it the default after the account's next successful
 * server save. InternalSMTPAddress reads the address lazily, from the created child or from
 * storage, and caches it until ClearCreatedInternalSMTPAddressObjects or SaveChanges resets it.
 */
using System;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Util;
using Dravodor.TemplateLibrary;
using SMTPAddressNormalizer = Dravodor.InternetMail.Address.SMTPAddressNormalizer;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty
{
	class InternalSMTPAddressManager
	{
		private IObjectHolder _ObjectHolder;
		private IObjectHolder _CreatedInternalSMTPAddress;

		private IAttributeDescriptionHolder _AddressHierarchyAttributeDescriptionHolder;
		private ICategoryDescriptionHolder _AddreessInternalAccountCategories;
		
		private string _InternalSMTPAddress;

		/// <summary>
		/// Detaches the AfterSave handler from the previous account before switching, so saving
		/// that account no longer triggers the default-address update.
		/// </summary>
		public void Initialize(IObjectHolder account)
		{
			ClearCreatedInternalSMTPAddressObjects();
			if (_ObjectHolder != null)
				_ObjectHolder.AfterSave -= _ObjectHolder_AfterSave;
			_ObjectHolder = account;
		}

		/// <summary>
		/// Cached on first access and not reset by Initialize, so it keeps the description taken
		/// from the account bound at that time.
		/// </summary>
		private IAttributeDescriptionHolder AddressHierarchyAttributeDescriptionHolder
		{
			get
			{
				if (_ObjectHolder == null)
				{
					return null;
				}

				if (_AddressHierarchyAttributeDescriptionHolder == null)
				{
					_AddressHierarchyAttributeDescriptionHolder = _ObjectHolder.Category[ObjectWithAddresses.AddressHierarchyTag];
				}

				return _AddressHierarchyAttributeDescriptionHolder;
			}
		}

		/// <summary>
		/// Looks up the internal account category once per manager; throws
		/// InvalidOperationException when the lookup returns null or anything other than exactly
		/// one category.
		/// </summary>
		private ICategoryDescriptionHolder AddreessInternalAccountCategories
		{
			get
			{
				if (_ObjectHolder == null)
				{
					return null;
				}

				if (_AddreessInternalAccountCategories == null)
				{
					var category = _ObjectHolder.Session.CategoriesManager.GetCategories(new[] { InternalAccount.Category.OID });
					if (category == null || category.Length != 1)
						throw new InvalidOperationException("Category not found.");

					_AddreessInternalAccountCategories = category[0];
				}

				return _AddreessInternalAccountCategories;
			}
		}

		/// <summary>
		/// Does nothing until Initialize has bound an account.
		/// </summary>
		public void CreateInternalSMTPAddress(string address)
		{
			if (_ObjectHolder == null)
				return;

			IObjectHolder addr = _ObjectHolder.CreateObject(AddressHierarchyAttributeDescriptionHolder, AddreessInternalAccountCategories);

			var emailAddress = addr[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS];
			var addrType = addr[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE];
			var displayName = addr[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_DISPLAY_NAME];
			var smtpServerRef = addr[InternalAccount.Attributes.SMTPServer.Tag];

			// The display name falls back to the address as passed in, before it becomes a full
			// e-mail address.
			string parentDisplayName = string.Empty;
			var parentDisplayNameAttr = _ObjectHolder[PropertyTags.DisplayName];
			if (parentDisplayNameAttr != null && parentDisplayNameAttr.Exists)
				parentDisplayName = parentDisplayNameAttr.StringValue;
			
			if (string.IsNullOrWhiteSpace(parentDisplayName))
				parentDisplayName = address;
			address = GetInternalEmailAddress(address);

			smtpServerRef.OID = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.SMTPOutboundChannel.Objects.DefaultOutboundChannelOID;
			addrType.StringValue = "SMTP";
			emailAddress.StringValue = address;
			displayName.StringValue = parentDisplayName;

			_CreatedInternalSMTPAddress = addr;
			_InternalSMTPAddress = address;

			// The new child is saved at once; the account's DefaultAddress is set later, in the
			// AfterSave handler, and only when it is currently empty.
			addr.SaveChanges();
			var defaultAddressAttr = _ObjectHolder[ObjectWithAddresses.DefaultAddressTag];
			if (defaultAddressAttr != null && !defaultAddressAttr.Exists)
			{
				_ObjectHolder.AfterSave += _ObjectHolder_AfterSave;
			}
		}

		/// <summary>
		/// Acts only on a successful save to the server: it unsubscribes, then writes the created
		/// address Id into the account's DefaultAddress through SetProperties. A failed or local
		/// save keeps the handler attached for the next save.
		/// </summary>
		private void _ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			if (e.SavingToServer && e.Succeeded)
			{
				_ObjectHolder.AfterSave -= _ObjectHolder_AfterSave;
				if (_CreatedInternalSMTPAddress != null)
				{
					var prop = ObjectPropertyBuilder.Create(_CreatedInternalSMTPAddress.Id, ObjectWithAddresses.DefaultAddressTag);
					_ObjectHolder.Session.ObjectDataManager.SetProperties(_ObjectHolder.Id, new[] { prop });
				}
			}
		}

		/// <summary>
		/// Returns Normalize(leftPartAddress) followed by "@" and the default outbound channel's
		/// DomainName; without that property the normalized name comes back with no domain, and an
		/// unbound manager returns an empty string.
		/// </summary>
		public string GetInternalEmailAddress(string leftPartAddress)
		{
			if (_ObjectHolder == null)
				return string.Empty;

			var externalInternalProps = _ObjectHolder.Session.GetObjectsProperties(
				new DS.OID[] { Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.SMTPOutboundChannel.Objects.DefaultOutboundChannelOID },
				new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.SMTPOutboundChannel.Attributes.DomainName.Tag });

			string serverName = SMTPAddressNormalizer.Normalize(leftPartAddress);
			if (externalInternalProps != null && externalInternalProps.Length > 0 && externalInternalProps[0] != null && externalInternalProps[0].Length > 0 && externalInternalProps[0][0] != null && externalInternalProps[0][0].Exists)
			{
					serverName += "@" + externalInternalProps[0][0].Property.GetstrVal();
			}

			return serverName;
		}

		/// <summary>
		/// Empty string for a null holder or a missing PR_EMAIL_ADDRESS.
		/// </summary>
		public static string GetEmailAddress(IObjectHolder address)
		{
			if (address == null)
			{
				return string.Empty;
			}

			var prop = address[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS];
			if (prop.Exists)
			{
				return prop.StringValue;
			}

			return string.Empty;
		}

		/// <summary>
		/// An empty result is cached as well, so a later stored address is only seen after the
		/// cache is reset.
		/// </summary>
		public string InternalSMTPAddress
		{
			get
			{
				if (_InternalSMTPAddress == null)
				{
					if (_CreatedInternalSMTPAddress != null)
					{
						_InternalSMTPAddress = GetEmailAddress(_CreatedInternalSMTPAddress);
					}
					else
					{
						_InternalSMTPAddress = _TryLoadEmailAddressFromBase();
					}
				}

				return _InternalSMTPAddress;
			}
		}

		/// <summary>
		/// Takes the first internal-category child in Priority sort order; assumes the address
		/// hierarchy attribute is present.
		/// </summary>
		private string _TryLoadEmailAddressFromBase()
		{
			using (var container = _ObjectHolder[ObjectWithAddresses.AddressHierarchyTag].OpenChildrenObjectsContainer())
			{
				container.Restriction = _GetInternalSMTPAddressRestriction();
				DS.PropertySort prioritySort = new DS.PropertySort();
				prioritySort.SetPropertyTag(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority);
				container.SortOrders.Add(new DS.SortOrder(prioritySort, 0));

				var internalSMTPAddresses = container.QueryObjects(0, false);
				if (internalSMTPAddresses != null && internalSMTPAddresses.Length > 0)
					return GetEmailAddress(internalSMTPAddresses[0]);
			}

			return string.Empty;
		}

		/// <summary>
		/// Matches children whose category OID equals the internal account category exactly.
		/// </summary>
		private static DS.TableRestriction _GetInternalSMTPAddressRestriction()
		{
			return new TableRestrictionHelper(DS.resAND.ConstVal, new[] { new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, InternalAccount.Category.OID, DS.relopEQ.ConstVal) });
		}

		/// <summary>
		/// Removes the children from the account holder only; persisting is left to the caller.
		/// </summary>
		public void DeleteInternalSMTPAddresses()
		{
			ClearCreatedInternalSMTPAddressObjects();

			var holder = _ObjectHolder[ObjectWithAddresses.AddressHierarchyTag];
			if (!holder.Exists)
				return;

			using (var container = holder.OpenChildrenObjectsContainer())
			{
				container.Restriction = _GetInternalSMTPAddressRestriction();
				var objs = container.QueryObjects(0, false);
				if (objs.Length > 0)
				{
					_ObjectHolder.RemoveObjects(AddressHierarchyAttributeDescriptionHolder, objs);
				}
			}
		}

		public void ClearCreatedInternalSMTPAddressObjects()
		{
			Disposable.TryDisposeAndClear(ref _CreatedInternalSMTPAddress);
			_InternalSMTPAddress = null;
		}

		/// <summary>
		/// Clearing after the save makes the next InternalSMTPAddress read go back to storage.
		/// </summary>
		public void SaveChanges()
		{
			if (_CreatedInternalSMTPAddress != null)
			{
				_CreatedInternalSMTPAddress.SaveChanges();
			}

			ClearCreatedInternalSMTPAddressObjects();
		}
	}
}
