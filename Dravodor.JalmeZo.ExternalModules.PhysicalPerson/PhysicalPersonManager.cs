using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using PersonTags = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson
{
	/// <summary>
	/// The persons' jobs, in the calling user's session: a person's address as his address attributes (032's tags) hold it, and a
	/// change of his fields (189's portal, for an author already known). The members no caller's job uses are not written.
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

		/// <summary>
		/// Writes the fields the mask names onto the person: a text as it is, a name part or a settlement as the record of its
		/// dictionary that has the text for display name (made there when there is none), the gender's reference, the birth date. An
		/// empty text, an unspecified gender and the date of tick 0 remove the field. The fields no caller changes are not written.
		/// </summary>
		public void Change(DS.OID physicalPersonOID, PhysicalPersonChangeReason physicalPersonChangeReason, PhysicalPersonInfo physicalPersonInfo, PhysicalPersonField fieldsToChange)
		{
			const PhysicalPersonField written = PhysicalPersonField.Email | PhysicalPersonField.Phone | PhysicalPersonField.PostIndex | PhysicalPersonField.Flat
				| PhysicalPersonField.FirstName | PhysicalPersonField.LastName | PhysicalPersonField.MiddleName | PhysicalPersonField.Settlement
				| PhysicalPersonField.Gender | PhysicalPersonField.BirthDate;
			if ((fieldsToChange & ~written) != 0)
				throw new NotSupportedException((fieldsToChange & ~written).ToString());

			var set = new List<DS.ObjectProperty>();
			var removed = new List<DS.TPropertyTag>();
			Action<PhysicalPersonField, string, DS.TPropertyTag> text = (field, value, tag) =>
			{
				if ((fieldsToChange & field) == 0)
					return;
				if (string.IsNullOrEmpty(value))
					removed.Add(tag);
				else
					set.Add(Converters.Properties.ObjectPropertyBuilder.Create(value, tag));
			};
			Action<PhysicalPersonField, string, DS.TPropertyTag, DS.OID, DS.OID> record = (field, value, tag, dictionary, category) =>
			{
				if ((fieldsToChange & field) == 0)
					return;
				if (string.IsNullOrEmpty(value))
					removed.Add(tag);
				else
					set.Add(Converters.Properties.ObjectPropertyBuilder.Create(_GetOrCreateRecord(dictionary, category, value), tag));
			};
			text(PhysicalPersonField.Email, physicalPersonInfo.Email, PersonTags.Email);
			text(PhysicalPersonField.Phone, physicalPersonInfo.Phone, PersonTags.Phone);
			text(PhysicalPersonField.PostIndex, physicalPersonInfo.PostIndex, PersonTags.PostIndex);
			text(PhysicalPersonField.Flat, physicalPersonInfo.Flat, PersonTags.Flat);
			record(PhysicalPersonField.FirstName, physicalPersonInfo.FirstName, PersonTags.FirstName, Objects.FirstNameDictionaryOID, Objects.FirstNameCategoryOID);
			record(PhysicalPersonField.LastName, physicalPersonInfo.LastName, PersonTags.LastName, Objects.LastNameDictionaryOID, Objects.LastNameCategoryOID);
			record(PhysicalPersonField.MiddleName, physicalPersonInfo.MiddleName, PersonTags.MiddleName, Objects.MiddleNameDictionaryOID, Objects.MiddleNameCategoryOID);
			record(PhysicalPersonField.Settlement, physicalPersonInfo.Settlement, PersonTags.Settlement, Objects.SettlementDictionaryOID, Objects.SettlementCategoryOID);
			if ((fieldsToChange & PhysicalPersonField.Gender) != 0)
			{
				if (Converters.OID.IsEmptyOrUnspecified(physicalPersonInfo.Gender))
					removed.Add(PersonTags.Gender);
				else
					set.Add(Converters.Properties.ObjectPropertyBuilder.Create(physicalPersonInfo.Gender, PersonTags.Gender));
			}
			if ((fieldsToChange & PhysicalPersonField.BirthDate) != 0)
			{
				if (physicalPersonInfo.BirthDate.Ticks == 0)
					removed.Add(PersonTags.BirthDate);
				else
					set.Add(Converters.Properties.ObjectPropertyBuilder.Create(physicalPersonInfo.BirthDate, PersonTags.BirthDate));
			}

			if (set.Count > 0)
				_Session.ObjectDataManager.SetProperties(physicalPersonOID, set.ToArray());
			if (removed.Count > 0)
				_Session.ObjectDataManager.DeleteProperties(new[] { physicalPersonOID }, new[] { removed.ToArray() });
		}

		/// <summary>The dictionary's first record whose display name is the value; made there, of the dictionary's category, when there is none.</summary>
		DS.OID _GetOrCreateRecord(DS.OID dictionary, DS.OID category, string value)
		{
			var byName = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
				{ new PropertyRestrictionHelper(ObjectsSchema.PropertyTags.DisplayName, value, DS.relopEQ.ConstVal) });
			DS.OID[] records = _Session.ObjectDataManager.GetChildren(new[] { dictionary }, new[] { CategoriesSchema.PropertyTags.AttributesContainer }, byName, true, true);
			if (records != null && records.Length > 0)
				return records[0];
			return _Session.ObjectDataManager.CreateObject(dictionary, CategoriesSchema.PropertyTags.AttributesContainer,
				Converters.Properties.ObjectPropertyBuilder.Create(category, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				Converters.Properties.ObjectPropertyBuilder.Create(value, ObjectsSchema.PropertyTags.DisplayName));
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
