using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;
using PersonTags = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson
{
	/// <summary>
	/// The persons' jobs, in the calling user's session: a person's address as his address attributes (032's tags) hold it. The
	/// members no caller's job uses yet are not written.
	/// </summary>
	internal class PhysicalPersonManager : MarshalByRefObject, IPhysicalPersonManager
	{
		/// <summary>The address's parts in the order an address is written, each with the format flag that asks for it; a reference
		/// (a dictionary's record) is written as its display name.</summary>
		private static readonly KeyValuePair<PhysicalPersonAddressFormat, DS.TPropertyTag>[] _AddressParts =
		{
			new KeyValuePair<PhysicalPersonAddressFormat, DS.TPropertyTag>(PhysicalPersonAddressFormat.Street, PersonTags.Street),
			new KeyValuePair<PhysicalPersonAddressFormat, DS.TPropertyTag>(PhysicalPersonAddressFormat.House, PersonTags.House),
			new KeyValuePair<PhysicalPersonAddressFormat, DS.TPropertyTag>(PhysicalPersonAddressFormat.Building, PersonTags.Building),
			new KeyValuePair<PhysicalPersonAddressFormat, DS.TPropertyTag>(PhysicalPersonAddressFormat.Flat, PersonTags.Flat),
			new KeyValuePair<PhysicalPersonAddressFormat, DS.TPropertyTag>(PhysicalPersonAddressFormat.Settlement, PersonTags.Settlement),
			new KeyValuePair<PhysicalPersonAddressFormat, DS.TPropertyTag>(PhysicalPersonAddressFormat.District, PersonTags.District),
			new KeyValuePair<PhysicalPersonAddressFormat, DS.TPropertyTag>(PhysicalPersonAddressFormat.Region, PersonTags.Region),
			new KeyValuePair<PhysicalPersonAddressFormat, DS.TPropertyTag>(PhysicalPersonAddressFormat.PostIndex, PersonTags.PostIndex),
		};

		private readonly ISession _Session;

		public PhysicalPersonManager(ISession session)
		{
			_Session = session;
		}

		public string[] GetFormattedPhysicalPersonAddress(DS.OID[] physicalPersonOIDs, PhysicalPersonAddressFormat physicalPersonAddressFormat)
		{
			DS.TPropertyTag[] tags = _AddressParts.Where(part => (physicalPersonAddressFormat & part.Key) != 0).Select(part => part.Value).ToArray();
			DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(physicalPersonOIDs, tags);
			var addresses = new string[physicalPersonOIDs.Length];
			for (int i = 0; i < physicalPersonOIDs.Length; i++)
			{
				var parts = new List<string>();
				foreach (DS.TPropertyTag tag in tags)
					foreach (DS.ObjectProperty property in properties[i] ?? new DS.ObjectProperty[0])
					{
						if (!property.PropertyTag.IsEquals(tag))
							continue;
						string part = tag.Type == DS.ptOID.ConstVal ? _Session.ObjectDataManager.GetObjectDisplayNames(property.Value.GetoidVal())[0]
							: property.Value.GetstrVal();
						if (!string.IsNullOrEmpty(part))
							parts.Add(part);
					}
				addresses[i] = string.Join(", ", parts);
			}
			return addresses;
		}

		public DS.OID[] Create(PhysicalPersonInfo[] physicalPersonInfos, PhysicalPersonChangeReason physicalPersonChangeReason)
		{
			throw new NotSupportedException();
		}

		public PhysicalPersonInfo[] GetInfos(DS.OID[] physicalPersonOIDs, params PhysicalPersonField[] physicalPersonFields)
		{
			throw new NotSupportedException();
		}

		public DS.OID[] CheckValuesInDictionaries(string[] values, PhysicalPersonDictionary[] physicalPersonDictionaries, bool createIfNotExists)
		{
			throw new NotSupportedException();
		}

		public void Change(DS.OID physicalPersonOID, PhysicalPersonChangeReason physicalPersonChangeReason, PhysicalPersonInfo physicalPersonInfo, PhysicalPersonField fieldsToChange)
		{
			throw new NotSupportedException();
		}

		public bool[] Delete(DS.OID deleteFromOID, DS.OID[] physicalPersonOIDs, PhysicalPersonChangeReason physicalPersonChangeReason)
		{
			throw new NotSupportedException();
		}

		public void Dispose()
		{
		}
	}
}
