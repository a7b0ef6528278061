/*
 * Serializable value holding one person's record: current and old names, address, contacts, dates,
 * documents, birthplace, note and OID references.
 */
namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces
{
	using System;
	using DS;

	[Serializable]
	public struct PhysicalPersonInfo
	{

		public string LastName;
		public string FirstName;
		public string MiddleName;
		public string PostIndex;
		public string Region;
		public string District;
		public string Settlement;
		public string Street;
		public string Building;
		public string House;
		public string Flat;
		public string Phone;
		public string Site;
		/// <summary>
		/// FromAnotherCity is the only boolean field and defaults to false.
		/// </summary>
		public bool FromAnotherCity;
		public string Email;
		/// <summary>
		/// As struct fields, unset DateTime values default to DateTime.MinValue.
		/// </summary>
		public DateTime BirthDate;
		public DateTime DraftDate;
		public DateTime DeathDate;
		public string PassportNumber;
		public string IndetifireNumber;
		public string InvalidNote;
		/// <summary>
		/// Category and status are OID arrays, so a person can carry several of each, and they are
		/// null until assigned.
		/// </summary>
		public OID[] CategoryPhysicalPerson;
		public OID[] Status;
		public string BirthCountry;
		public string BirthRegion;
		public string BirthDistrict;
		public string BirthSettlement;
		public string OldLastName;
		public string OldFirstName;
		public string OldMiddleName;
		public string Note;
		/// <summary>
		/// Id, territorial subdivision and gender hold single OID values rather than strings.
		/// </summary>
		public OID Id;
		public OID TerritorialSubdivisions;
		public OID Gender;
	}
}
