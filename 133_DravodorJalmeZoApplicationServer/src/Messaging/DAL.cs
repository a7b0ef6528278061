/*
 * Reads messaging data from the object store: a message's recipient OIDs, the address descriptions
 * of address objects, users whose addresses have given types, and an object's addresses and
 * address types. Each method fetches the needed properties in one batch call and checks each
 * value's discriminator before reading it, so a missing or wrongly typed property gives an empty
 * result instead of an exception. Recipient descriptions are built recursively: a recipient with
 * no string address and type is followed through its entry ID to a linked object, and that
 * object's description is credited to the recipient OID the caller passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS.Events;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using MessagingSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	internal static class DAL
	{
		/// <summary>
		/// Reads the message's recipient list, then the PR_RECIPIENT_TYPE of every recipient in a
		/// second batch call, keeping a recipient unless its type is a long with bit 0x10000000 or
		/// the sign bit set; for example type 1 is kept, while 0x10000001 and 0x80000001 are
		/// dropped.
		/// </summary>
		public static OID[] GetMessageRecipientOIDs(IObjectDataManager objectDataManager, OID messageOID)
		{
			var mapProperties = objectDataManager.GetProperties(messageOID, Message.PR_MESSAGE_RECIPIENTS);

			// Any other discriminator, such as an error value for a missing property, yields an
			// empty array.
			if (mapProperties[0].Value.Discriminator != DS.ptmvOID.ConstVal)
				return new OID[0];

			var recipientsOIDs = mapProperties[0].Value.GetMVoidVal();
			if (recipientsOIDs == null || recipientsOIDs.Length == 0)
				return new OID[0];

			// The result is read index by index alongside recipientsOIDs, so entry i must describe
			// recipientsOIDs[i].
			var mapRecipientProperties = objectDataManager.GetProperties(recipientsOIDs, Recipient.PR_RECIPIENT_TYPE);

			var listRecipientOIDs = new List<OID>();

			// A recipient whose type is not a long at all, for example because it has no type, is
			// kept.
			for (var i = 0; i < mapRecipientProperties.Length; ++i)
				if (mapRecipientProperties[i][0].Value.Discriminator != DS.ptLong.ConstVal || ((mapRecipientProperties[i][0].Value.GetlVal() & 0x10000000) == 0 && (mapRecipientProperties[i][0].Value.GetlVal() & int.MinValue) == 0))
					listRecipientOIDs.Add(recipientsOIDs[i]);

			return listRecipientOIDs.ToArray();
		}

		/// <summary>
		/// Matches PR_ADDR_TYPE against the given type without regard to case.
		/// </summary>
		private static Converters.Restrictions.ContentRestrictionHelper _GetRestrictionHelperForAddressType(string addressType) { return new Converters.Restrictions.ContentRestrictionHelper(Address.PR_ADDR_TYPE, addressType, DS.flIgnoreCase.ConstVal); }

		public static AddressDescription GetAddressDescription(ISession session, OID addressOID)
		{
			// The element may be null when the address has none of the four candidate
			// descriptions.
			return GetAddressDescriptions(session, addressOID)[0];
		}

		/// <summary>
		/// Loads all addresses into the helper in one go, then yields one entry per element of its
		/// DisplayName array: the first non-null of Address0 to Address3, or null when all four are
		/// null.
		/// </summary>
		public static AddressDescription[] GetAddressDescriptions(ISession session, params OID[] addressOIDs)
		{
			// Null or empty input returns at once, without creating the helper.
			if (addressOIDs == null || addressOIDs.Length == 0)
				return new AddressDescription[0];

			var mailAddressesHelper = new Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts.MailAddressesHelper(session);
			mailAddressesHelper.Load(addressOIDs);

			var listAddressDescriptions = new List<AddressDescription>();
			for (var i = 0; i < mailAddressesHelper.DisplayName.Length; ++i)
			{
				if (mailAddressesHelper.Address0[i] != null)
					listAddressDescriptions.Add(mailAddressesHelper.Address0[i]);
				else if (mailAddressesHelper.Address1[i] != null)
					listAddressDescriptions.Add(mailAddressesHelper.Address1[i]);
				else if (mailAddressesHelper.Address2[i] != null)
					listAddressDescriptions.Add(mailAddressesHelper.Address2[i]);
				else if (mailAddressesHelper.Address3[i] != null)
					listAddressDescriptions.Add(mailAddressesHelper.Address3[i]);
				else
					listAddressDescriptions.Add(null);
			}
			return listAddressDescriptions.ToArray();
		}

		/// <summary>
		/// Finds children of the actors dictionary, reached through UserContainer, that have an
		/// address of one of the given types; addressTypes must not be null, because its Length is
		/// read first.
		/// </summary>
		public static OID[] GetUsers(IObjectDataManager objectDataManager, params string[] addressTypes)
		{
			if (addressTypes.Length == 1)
			{
				// A single type is wrapped in a resContent restriction; the loop then adds just
				// that one address-type test.
				var trh = new Converters.Restrictions.TableRestrictionHelper(DS.resContent.ConstVal);

				foreach (var addressType in addressTypes)
					trh.Add(_GetRestrictionHelperForAddressType(addressType));

				// The sub-restriction applies the address-type test to the objects under
				// AddressHierarchyTag, not to the user itself.
				var strh = new Converters.Restrictions.TableRestrictionHelper(DS.resSubRestriction.ConstVal, new Converters.Restrictions.SubRestrictionHelper(ObjectWithAddresses.AddressHierarchyTag, trh.GetTableRestriction()));
				return objectDataManager.GetChildren(new OID[] { AccessControl.Schema.Objects.ActorsDictionaryOID }, new TPropertyTag[] { AccessControlSchema.PropertyTags.UserContainer }, strh.GetTableRestriction(), Converters.SortOrderSet.Empty);
			}
			else
			{
				// Several types are joined with OR, so an address matching any one of them is
				// enough.
				var trh = new Converters.Restrictions.TableRestrictionHelper(DS.resOR.ConstVal);

				foreach (var addressType in addressTypes)
					trh.Add(_GetRestrictionHelperForAddressType(addressType));

				var strh = new Converters.Restrictions.TableRestrictionHelper(DS.resSubRestriction.ConstVal, new Converters.Restrictions.SubRestrictionHelper(MessagingSchema.ObjectWithAddresses.AddressHierarchyTag, trh.GetTableRestriction()));
				return objectDataManager.GetChildren(new OID[] { AccessControl.Schema.Objects.ActorsDictionaryOID }, new TPropertyTag[] { AccessControlSchema.PropertyTags.UserContainer }, strh.GetTableRestriction(), Converters.SortOrderSet.Empty);
			}
		}

		/// <summary>
		/// Returns the OIDs stored in the object's AddressHierarchyTag property, or an empty array
		/// when it is not a multi-valued OID.
		/// </summary>
		public static OID[] GetObjectAddresses(IObjectDataManager objectDataManager, OID oid)
		{
			var mapProperties = objectDataManager.GetProperties(oid, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag);

			if (mapProperties[0].Value.Discriminator != DS.ptmvOID.ConstVal)
				return new OID[0];

			return mapProperties[0].Value.GetMVoidVal();
		}

		public static string[] GetObjectAddressTypes(IObjectDataManager objectDataManager, OID oid)
		{
			var addressOIDs = GetObjectAddresses(objectDataManager, oid);

			if (addressOIDs.Length == 0)
				return new string[0];

			var mapAddressesProperties = objectDataManager.GetProperties(addressOIDs, Address.PR_ADDR_TYPE);

			// The dictionary serves as a set: indexer assignment lets duplicates overwrite instead
			// of throwing, and the default comparer keeps "SMTP" and "smtp" apart, so "SMTP",
			// "SMTP", "EX" gives two keys.
			var dictAddressTypes = new Dictionary<string, object>(addressOIDs.Length);

			foreach (var addressProperties in mapAddressesProperties)
				if (addressProperties[0].Value.Discriminator == DS.ptString8.ConstVal)
					dictAddressTypes[addressProperties[0].Value.GetstrVal()] = null;

			return dictAddressTypes.GetKeyArray();
		}

		public static RecipientAddressDescription[] GetRecipientsDescriptions(IObjectDataManager objectDataManager, OID messageOID)
		{
			var mapProperties = objectDataManager.GetProperties(messageOID, Message.PR_MESSAGE_RECIPIENTS);

			if (mapProperties[0].Value.Discriminator != DS.ptmvOID.ConstVal)
				return new RecipientAddressDescription[0];

			return GetRecipientsDescriptions(objectDataManager, mapProperties[0].Value.GetMVoidVal());
		}

		/// <summary>
		/// dictRecipientDescriptions collects every OID visited at any depth, and
		/// mapRecipOIDToOriginalOID records for each linked object the caller's recipient OID that
		/// led to it.
		/// </summary>
		public static RecipientAddressDescription[] GetRecipientsDescriptions(IObjectDataManager objectDataManager, OID[] recipientOIDs)
		{
			var dictRecipientDescriptions = new OIDSet<RecipientAddressDescription>();

			var mapRecipOIDToOriginalOID = new OIDSet<OID>();
			_GetRecipientsDescriptionsRecursive(objectDataManager, dictRecipientDescriptions, mapRecipOIDToOriginalOID, recipientOIDs);

			// OIDs that were only followed through an entry ID are stored as null, and the filter
			// drops them from the result.
			return dictRecipientDescriptions.GetValueArray().Where(d => d != null).ToArray();
		}

		/// <summary>
		/// Each level reads eight properties per OID in one call; the indices 0 to 7 used below
		/// follow the order of this tag array.
		/// </summary>
		static void _GetRecipientsDescriptionsRecursive(IObjectDataManager objectDataManager, OIDSet<RecipientAddressDescription> processedOIDs, OIDSet<OID> mapRecipOIDToOriginalOID, OID[] recipientOIDs)
		{
			// Ends the recursion once a level queues no further OIDs.
			if (recipientOIDs == null || recipientOIDs.Length == 0)
				return;

			var mapProperties = objectDataManager.GetProperties(recipientOIDs,
				new TPropertyTag[]
				{
					Address.PR_EMAIL_ADDRESS,
					Address.PR_ADDR_TYPE,
					Address.PR_DISPLAY_NAME,
					Recipient.PR_RECIPIENT_DISPLAY_NAME,
					Recipient.PR_RECIPIENT_ENTRYID,
					Recipient.PR_RECIPIENT_TYPE,
					Recipient.PR_RESPONSIBILITY,
					Recipient.PR_REPORT_TIME
				}
			);

			// Being a set, forLater queues an object only once per level, even when several
			// recipients link to it.
			var forLater = new OIDSet();
			// OIDs already in processedOIDs are skipped, and each OID is stored before its link is
			// followed, so a cycle of entry IDs cannot recurse without end.
			for (var i = 0; i < mapProperties.Length; ++i)
				if (!processedOIDs.ContainsKey(recipientOIDs[i]))
					if (mapProperties[i] != null)
						if
						(
							mapProperties[i][0].Value.Discriminator == DS.ptString8.ConstVal &&
							mapProperties[i][1].Value.Discriminator == DS.ptString8.ConstVal
						)
						{
							var desc = new RecipientAddressDescription();
							
							OID objectOID;
							// For an object reached through a link, ObjectOID becomes the
							// recipient OID that started the chain.
							if (!mapRecipOIDToOriginalOID.TryGetValue(recipientOIDs[i], out objectOID))
								objectOID = recipientOIDs[i];

							desc.ObjectOID = objectOID;
							desc.Address = mapProperties[i][0].Value.GetstrVal();
							desc.Type = mapProperties[i][1].Value.GetstrVal();
							// Display names are tested by the returned tag rather than the
							// discriminator; the address's own name wins over the recipient
							// display name.
							if (mapProperties[i][2].PropertyTag.IsEquals(Address.PR_DISPLAY_NAME))
								desc.Name = mapProperties[i][2].Value.GetstrVal();
							else if (mapProperties[i][3].PropertyTag.IsEquals(Recipient.PR_RECIPIENT_DISPLAY_NAME))
								desc.Name = mapProperties[i][3].Value.GetstrVal();

							if (mapProperties[i][5].PropertyTag.IsEquals(Recipient.PR_RECIPIENT_TYPE))
								desc.RecipientType = (Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType)mapProperties[i][5].Value.GetlVal();

							if (mapProperties[i][6].Value.Discriminator == DS.ptBoolean.ConstVal)
								desc.Responsibility = mapProperties[i][6].Value.GetbVal();

							if (mapProperties[i][7].Value.Discriminator == DS.ptTime.ConstVal)
								desc.ReportTime = DateTime.FromFileTime(mapProperties[i][7].Value.GettVal());

							processedOIDs[recipientOIDs[i]] = desc;
						}
						else
						{
							byte[] entryID = null;
							// The null entry marks this OID as visited and keeps it out of the
							// final result.
							processedOIDs[recipientOIDs[i]] = null;

							// When the entry ID comes back as this error code instead of a value,
							// it is read in full through a read-only binary stream; a binary value
							// is used directly; in any other case entryID stays null and the
							// recipient gives no description.
							if (mapProperties[i][4].Value.Discriminator == DS.ptError.ConstVal && mapProperties[i][4].Value.GetlErr() == unchecked((int)0x80040305))
								using (var stream = objectDataManager.UpdateBinaryStream(recipientOIDs[i], Recipient.PR_RECIPIENT_ENTRYID, BinaryStreamAccessMode.Read))
								{
									entryID = new byte[stream.Length];
									stream.Read(entryID, 0, entryID.Length);
								}
							else if (mapProperties[i][4].Value.Discriminator == DS.ptBinary.ConstVal)
								entryID = mapProperties[i][4].Value.GetbinVal();

							if (entryID != null)
							{
								EntryIDPrivateEntryID privateEntryID = null;

								// Two shapes are accepted: a private entry ID of exactly its own
								// size, or a longer contab entry ID whose embedded Abeid has that
								// size; any other length is ignored.
								if (entryID.Length == EntryIDPrivateEntryID.Size)
									privateEntryID = EntryIDPrivateEntryID.FromByteArray(entryID);
								else if (entryID.Length > EntryIDContab.Size)
								{
									var contabEntryID = EntryIDContab.FromByteArray(entryID);
									if (contabEntryID.Cbeid == EntryIDPrivateEntryID.Size)
										privateEntryID = EntryIDPrivateEntryID.FromByteArray(contabEntryID.Abeid);
								}

								if (privateEntryID != null)
								{
									// The object that the private entry ID points to is queued for
									// the next level.
									forLater.Add(privateEntryID.ObjectInfo.ObjectOID);

									OID objectOID;

									// The original OID is passed on when this entry was itself
									// reached through a link; for a top-level recipient the linked
									// OID maps to the recipient's own OID.
									if (!mapRecipOIDToOriginalOID.TryGetValue(recipientOIDs[i], out objectOID))
										objectOID = recipientOIDs[i];
									// Example: recipient R links to A and A links to B; level one
									// maps A to R, level two finds A's entry and maps B to R, so
									// B's description gets ObjectOID R. When two recipients link
									// to the same object, the later one wins.
									mapRecipOIDToOriginalOID[privateEntryID.ObjectInfo.ObjectOID] = objectOID;
								}
							}
						}

			if (forLater.Count != 0)
				_GetRecipientsDescriptionsRecursive(objectDataManager, processedOIDs, mapRecipOIDToOriginalOID, forLater.GetKeyArray());
		}
	}
}
