/*
 * Reads and writes the members of a distribution list stored as MAPI named properties on the held
 * object. Tags resolves the six property tags once per helper, creating them if needed, and every
 * other member indexes into that array. MembersOIDs unwraps the wrapped entry IDs in tag 0 to
 * object OIDs, OneOffAddresses parses the one-off entries in tag 1, and Address pairs the two
 * lists by position. SaveAddress writes both lists back, plus a CRC checksum over the wrapped
 * entries, after looking up the acting user's private entry point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs;
using Dravodor.TemplateLibrary;
using System.Security.Cryptography;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Object = System.Object;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.Data.Messaging.DistributionList
{
	public class DistributionListHelper
	{
		private IObjectHolder _DistributionList;
		private DS.TPropertyTag[] _Tags;

		private List<Byte> _OutloockEntryIdsArray = new List<Byte>();

		public DistributionListHelper(IObjectHolder distributionList)
		{
			_DistributionList = distributionList;
		}

		public DS.OID[] MembersOIDs
		{
			get
			{
				var members = new List<DS.OID>();
				IObjectPropertyHolder pv = _DistributionList[Tags[0]];
				if (pv != null && pv.Exists)
				{
					Crc321 crc = new Crc321();
					var crcCheckArray = new List<Byte>();
					Byte[][] outlookEntryIds = pv.BinaryValues;
					_OutloockEntryIdsArray.Clear();
					for (int i = 0; i < outlookEntryIds.Length; i++)
					{
						// This field holds the entry ID bytes of the latest read of the
						// property.
						_OutloockEntryIdsArray.AddRange(outlookEntryIds[i]);

						// Each member entry is a wrapped entry ID whose inner value is a private
						// entry ID carrying the member's OID.
						var ew = Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs.EntryIDWrapped.FromByteArray(outlookEntryIds[i]);
						EntryIDPrivateEntryID ep = EntryIDPrivateEntryID.FromByteArray(ew.WrappedValue);
						members.Add(ep.ObjectInfo.ObjectOID);
						crcCheckArray.AddRange(outlookEntryIds[i]);
					}

					crc.ComputeHash(crcCheckArray.ToArray());
					var x = crc.CrcValue;

				}
				return members.ToArray();
			}
		}

		private EntryIDOneOff[] OneOffAddresses
		{
			get
			{
				var onOfs = new List<EntryIDOneOff>();
				IObjectPropertyHolder pv = _DistributionList[Tags[1]];
				if (pv != null && pv.Exists)
				{
					Byte[][] bValues = pv.BinaryValues;
					for (int i = 0; i < bValues.Length; i++)
					{
						onOfs.Add(EntryIDOneOff.FromByteArray(bValues[i]));
					}
				}
				return onOfs.ToArray();
			}
		}
		public JalmeZo.ApplicationServer.Messaging.AddressDescription2[] Address
		{
			get
			{
				var onOfs = OneOffAddresses;
				DS.OID[] membersOids = MembersOIDs;
				// Members and one-off entries are matched by index only when both lists have the
				// same length; otherwise every address gets an unspecified OID. The result has one
				// entry per one-off address, so members without a one-off entry do not appear.
				var idsCheck = onOfs.Length == membersOids.Length;
				var addressDescriptions = new List<AddressDescription2>();
				for (int i = 0; i < onOfs.Length; i++)
				{
					if (idsCheck)
					{
						addressDescriptions.Add(new AddressDescription2(onOfs[i].Address, onOfs[i].AddressType, onOfs[i].DisplayName,
							membersOids[i]));
					}
					else
					{
						addressDescriptions.Add(new AddressDescription2(onOfs[i].Address, onOfs[i].AddressType, onOfs[i].DisplayName,
							JalmeZo.ApplicationServer.Converters.OID.Unspecified));
					}
				}
				return addressDescriptions.ToArray();
			}
		}
		public void SaveAddress(AddressDescription2[] address)
		{

			IPropertyValueHolder[][] res = ((ISessionHolder)_DistributionList).Session.GetObjectsProperties(new DS.OID[] { ((ISessionHolder)_DistributionList).Session.ActAsUserOID }, new DS.TPropertyTag[] { JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint });

            // Without the user's private entry point nothing is written and the list keeps its
            // previous members.
            if (res == null || res[0] == null || !res[0][0].Exists)
            {
                return;
            }
			DS.OID entryPointOID = res[0][0].Property.GetoidVal();

			_SaveAddress(address, entryPointOID);
		}

		private void _SaveAddress(AddressDescription2[] address, DS.OID entryPointOID)
		{
			var logonIdEntryIds = new List<Byte[]>();
			var onOfEntryIds = new List<Byte[]>();

			UInt32 checksum;
			var crcCheckArray = new List<Byte>();

			if (address != null && address.Length > 0)
			{
				// Distinct, non-empty OIDs are collected so GetParents is called once for the
				// whole list; its result is read as aligned by index with the keys it was given.
				var oids = new Dictionary<DS.OID, Object>(JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
				
				foreach (var ad in address)
				{
					if(DS.OIDExtensions.IsEmptyOrUnspecified(ad.ObjectOID))
					{
						continue;
					}
					    
					oids[ad.ObjectOID] = null;
				}

				var parents = new Dictionary<DS.OID, DS.OID>(JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

				if (oids.Count > 0)
				{
					DS.OID[] oidsKeys = oids.GetKeyArray();
					DS.OID[] parentOids = ((ISessionHolder)_DistributionList).Session.ObjectDataManager.AccessControlManager.GetParents(oidsKeys);

					for (UInt32 i = 0; i < oidsKeys.Length; i++)
					{
						var key = oidsKeys[i];
						var value = parentOids[i];
						parents[key] = value;
					}
				}

				// One GUID from _GetGUID is shared by every private entry ID built below.
				Byte[] guid = _GetGUID();
				// Every address, including one without an OID, yields one one-off entry and one
				// wrapped entry at the same index, which keeps the positional pairing that Address
				// relies on.
				for (int i = 0; i < address.Length; i++)
				{
					// erzeuge einen OneOff EntryPointer
					AddressDescription2 ad = address[i];
					onOfEntryIds.Add(EntryIDOneOff.CreateOneOff(ad.Name, ad.Address, ad.Type));

					// The wrapped entry's type byte is chosen by whether the address type is
					// exactly MAPIPDL, compared case-sensitively.
					Byte type;
					if (String.Compare("MAPIPDL", ad.Type) == 0)
					{
						type = 0xB4;
					}
					else
					{
						type = 0xB5;
					}

					EntryIDPrivateEntryID pep = new EntryIDPrivateEntryID();
					pep.GUID = guid;
					pep.ObjectInfo.ContainerPropertyTag = MessagesFolder.PR_CONTAINER_CONTENTS;
					
					// Addresses without an OID, or whose OID got no parent entry, get an
					// unspecified parent.
					if(!parents.TryGetValue(ad.ObjectOID, out var value))
					{
						value = JalmeZo.ApplicationServer.Converters.OID.Unspecified;
					}

					pep.ObjectInfo.ParentOID = value;
					
					pep.ObjectInfo.ObjectOID = ad.ObjectOID;
					pep.SessionIdentity.ActAsUserOID = ((ISessionHolder)_DistributionList).Session.AccessControlManager.RoleManager.ActAsUserOID;
					pep.SessionIdentity.CurrentUserOID = ((ISessionHolder)_DistributionList).Session.UserId;
					pep.SessionIdentity.IPMSubTreeOID = entryPointOID;
					pep.ObjectInStoreInfo.FrameStorageUID = JalmeZo.ApplicationServer.Converters.OID.Unspecified;
					pep.ObjectInStoreInfo.ItemObjectN = UInt32.MaxValue;

					EntryIDWrapped entryId = new EntryIDWrapped();
					entryId.GUID = EntryIDWrapped.ProviderGUID;
					entryId.WrappedValue = pep.ToByteArray();
					entryId.Type = type;

					var entryIDBytes = entryId.ToByteArray();
					
					logonIdEntryIds.Add(entryIDBytes);
					crcCheckArray.AddRange(entryIDBytes);
				}
			}
			// The checksum covers the wrapped entry bytes concatenated in address order, so
			// reordering members changes it; with no addresses it is the CRC of zero bytes. The
			// cast to int keeps the bits, so in the default unchecked context values above
			// int.MaxValue are stored as negative numbers.
			Crc321 crcCheck = new Crc321();
			crcCheck.ComputeHash(crcCheckArray.ToArray());
			checksum = (uint)crcCheck.CrcValue;

			_DistributionList[Tags[4]].IntValue = 0;
			_DistributionList[Tags[5]].IntValue = (int)checksum;
			// A null or empty address array deletes both member properties instead of storing
			// empty lists.
			if (logonIdEntryIds.Count != 0)
			{
				_DistributionList[Tags[0]].BinaryValues = logonIdEntryIds.ToArray();
				_DistributionList[Tags[1]].BinaryValues = onOfEntryIds.ToArray();
			}
			else
			{
				_DistributionList[Tags[0]].DeleteValue();
				_DistributionList[Tags[1]].DeleteValue();
			}
		}

		private Byte[] _GetGUID()
		{
			Byte[] guid = ((ISessionHolder)_DistributionList).Session.ServerGUID.ToByteArray();
			// The GUID defaults to the server GUID. It is replaced only when the acting user's
			// auxiliary point exists and the object it points to carries the same property too;
			// the uid of that second OID is converted into the GUID.
			IPropertyValueHolder[][] res = ((ISessionHolder)_DistributionList).Session.GetObjectsProperties(new DS.OID[] { ((ISessionHolder)_DistributionList).Session.AccessControlManager.RoleManager.ActAsUserOID }, new DS.TPropertyTag[] { JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserAuxilaryPoint });
			if (res != null && res.Length == 1 && res[0].Length == 1 && res[0][0].Exists)
			{
				DS.OID messageObject = res[0][0].Property.GetoidVal();
				res = ((ISessionHolder)_DistributionList).Session.GetObjectsProperties(new DS.OID[] { messageObject }, new DS.TPropertyTag[] { JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserAuxilaryPoint });
				if (res != null && res.Length == 1 && res[0].Length == 1 && res[0][0].Exists)
				{
					guid = JalmeZo.ApplicationServer.Converters.DCEUUID.ToGuid(res[0][0].Property.GetoidVal().uid).ToByteArray();
				}
			}
			return guid;
		}

		public DS.TPropertyTag[] Tags
		{
			get
			{
				if (_Tags == null)
				{
					// Resolved on first use and cached for the life of the helper; MAPI_CREATE
					// asks for missing names to be created. The order fixes the indexes used
					// throughout: 0 members, 1 one-off members, 2 file-under, 3 list name, 4
					// provider array type, 5 checksum.
					_Tags = ((ISessionHolder)_DistributionList).Session.MessagingManager.MAPIMessaging.GetIDsFromNames(GetIDsFromNamesFlags.MAPI_CREATE, new MAPINameID[]{
						Schema.NamedProperties.PidLidDistributionListMembers.MAPIName,
						Schema.NamedProperties.PidLidDistributionListOneOffMembers.MAPIName,
						Schema.NamedProperties.PidLidFileUnder.MAPIName,
						Schema.NamedProperties.PidLidDistributionListName.MAPIName,
						Schema.NamedProperties.PidLidAddressBookProviderArrayType.MAPIName,
						Schema.NamedProperties.PidLidDistributionListChecksum.MAPIName
					});
					// The resolved tags then get their types from the schema definitions, index
					// for index.
					_Tags[0].Type = Schema.NamedProperties.PidLidDistributionListMembers.Type;
					_Tags[1].Type = Schema.NamedProperties.PidLidDistributionListOneOffMembers.Type;
					_Tags[2].Type = Schema.NamedProperties.PidLidFileUnder.Type;
					_Tags[3].Type = Schema.NamedProperties.PidLidDistributionListName.Type;
					_Tags[4].Type = Schema.NamedProperties.PidLidAddressBookProviderArrayType.Type;
					_Tags[5].Type = Schema.NamedProperties.PidLidDistributionListChecksum.Type;
				}
				return _Tags;
			}
		}
	}
}
