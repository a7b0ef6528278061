/*
 * Represents an author or applicant person in the exchange XML and can be filled from a person
 * object in the object database. The loading constructor requests fifteen properties in one call
 * and reads the result by position, using each slot only when its tag matches the tag requested
 * there. Name parts and several address parts are resolved through
 * ElectronicDocument.GetRecordNameFromOID, while the rest are read as strings. The constructor
 * then builds a one-line address text and a contact list from what it found. The other members are
 * plain serializable fields, and pas_date follows the Specified pattern.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PersonTags = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
	/// <summary>
	///  Авторы-заявители обращения и рассылки.
	///
	///  Root
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(PrivatePerson))]
	[System.ComponentModel.DesignerCategory("code")]
	public class PrivatePerson
	{
		/// <summary>
		/// Это пустой конструктор для сериализации данных
		/// </summary>
		public PrivatePerson()
		{
		}

		/// <summary>
		/// Loads a person by id. obj must not be null, and a null property result raises
		/// ObjectNotExist.
		/// </summary>
		public PrivatePerson(IObjectDataManager obj, DS.OID citizenAuthorID)
        {
            if (obj is null)
                throw new ArgumentNullException(nameof(obj));

            // Result positions follow the order of the requested tags: 0 is the display name, 1 to
            // 3 the name parts, 4 the identifier, 5 to 12 the address parts, 13 the email and 14
            // the phone. Every index check below relies on this order.
            ObjectProperty[] props = obj.GetProperties(citizenAuthorID,
                    PropertyTags.DisplayName, PersonTags.FirstName, PersonTags.LastName,
                    PersonTags.MiddleName, PersonTags.IndentifierNumber,
                    PersonTags.Street, PersonTags.Settlement, PersonTags.House,
                    PersonTags.Flat, PersonTags.Building, PersonTags.Region,
                    PersonTags.PostIndex, PersonTags.District, PersonTags.Email,
                    PersonTags.Phone);

            if (props is null)
                throw new ObjectNotExist();

            // Name is always created, even when none of its parts are found.
            this.Name = new Name();
            if (props[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
                this.Name.Value = props[0].Value.GetstrVal();
            if (props[1].PropertyTag.IsEquals(PersonTags.FirstName))
                this.Name.firstname = ElectronicDocument.GetRecordNameFromOID(obj, props[1]);
            if (props[2].PropertyTag.IsEquals(PersonTags.LastName))
                this.Name.secname = ElectronicDocument.GetRecordNameFromOID(obj, props[2]);
            if (props[3].PropertyTag.IsEquals(PersonTags.MiddleName))
                this.Name.fathersname = ElectronicDocument.GetRecordNameFromOID(obj, props[3]);
            if (props[4].PropertyTag.IsEquals(PersonTags.IndentifierNumber))
                this.inn = props[4].Value.GetstrVal();
            if (props[5].PropertyTag.IsEquals(PersonTags.Street))
            {
                // The first address part found creates Address, so Address stays null when the
                // person has none of these parts.
                if (this.Address is null)
                    this.Address = new Address();
                this.Address.street = ElectronicDocument.GetRecordNameFromOID(obj, props[5]);
            }
            if (props[6].PropertyTag.IsEquals(PersonTags.Settlement))
            {
                if (this.Address is null)
                    this.Address = new Address();
                this.Address.settlement = ElectronicDocument.GetRecordNameFromOID(obj, props[6]);
            }
            if (props[7].PropertyTag.IsEquals(PersonTags.House))
            {
                if (this.Address is null)
                    this.Address = new Address();
                this.Address.house = props[7].Value.GetstrVal();
            }
            if (props[8].PropertyTag.IsEquals(PersonTags.Flat))
            {
                if (this.Address is null)
                    this.Address = new Address();
                this.Address.flat = props[8].Value.GetstrVal();
            }
            if (props[9].PropertyTag.IsEquals(PersonTags.Building))
            {
                if (this.Address is null)
                    this.Address = new Address();
                this.Address.building = props[9].Value.GetstrVal();
            }
            if (props[10].PropertyTag.IsEquals(PersonTags.Region))
            {
                if (this.Address is null)
                    this.Address = new Address();
                this.Address.region = ElectronicDocument.GetRecordNameFromOID(obj, props[10]);
            }
            if (props[11].PropertyTag.IsEquals(PersonTags.PostIndex))
            {
                if (this.Address is null)
                    this.Address = new Address();
                this.Address.postcode = props[11].Value.GetstrVal();
            }
            if (props[12].PropertyTag.IsEquals(PersonTags.District))
            {
                if (this.Address is null)
                    this.Address = new Address();
                this.Address.district = ElectronicDocument.GetRecordNameFromOID(obj, props[12]);
            }
            // Email and phone each add one contact of the matching type when their tag is present.
            var contactList = new List<Econtact>();
            if (props[13].PropertyTag.IsEquals(PersonTags.Email))
            {
                var email = new Econtact();
                email.type = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Econtact.TYPE_EMAIL;
                email.Value = props[13].Value.GetstrVal();
                contactList.Add(email);
            }
            if (props[14].PropertyTag.IsEquals(PersonTags.Phone))
            {
                var mobPhone = new Econtact();
                mobPhone.type = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Econtact.TYPE_MOBILE_PHONE;
                mobPhone.Value = props[14].Value.GetstrVal();
                contactList.Add(mobPhone);
            }
            if (this.Address != null)
            {
                // Only street, house, flat, settlement, region and postcode are joined; building
                // and district are left out. Missing parts leave their separating spaces, and Trim
                // removes only the outer ones. For example, street "Lenina" and house "5" give
                // "Lenina 5", but street plus region alone keeps four spaces between them.
                string AddressValue = string.Format("{0} {1} {2} {3} {4} {5}", this.Address.street, this.Address.house, this.Address.flat, this.Address.settlement, this.Address.region, this.Address.postcode).Trim();
                // When every part is empty, Address.Value is left unset.
                if (!string.IsNullOrWhiteSpace(AddressValue))
                    this.Address.Value = AddressValue;
            }
            // Econtact stays null, not an empty array, when neither an email nor a phone was
            // found.
            if (contactList.Count > 0)
                this.Econtact = contactList.ToArray();
        }

        public Name Name { get; set; }

		/// <summary>
		///  Звание - таблица 41, обычному человеку нужно его заполнять.
		/// </summary>
		[XmlElement("Rank")]
		public Rank[] Rank { get; set; }

		/// <summary>
		///  Адрес - нестандартный адрес со строкой адреса и адресными полями.
		/// </summary> 
		public Address Address { get; set; }

		/// <summary>
		/// Способы связи - таблица 44
		/// </summary>
		[XmlElement("Econtact")]
		public Econtact[] Econtact { get; set; }

		/// <summary>
		/// ИНН автора
		/// </summary>
		[XmlAttribute]
		public string inn { get; set; }

		/// <summary>
		/// Серия паспорта данного автора.
		/// </summary>
		[XmlAttribute]
		public string pas_ser { get; set; }

		/// <summary>
		/// Номер паспорта данного автора.
		/// </summary>
		[XmlAttribute]
		public string pas_num { get; set; }

		/// <summary>
		/// Органо выдачи паспорта данного автора.
		/// </summary>
		[XmlAttribute]
		public string pas_org { get; set; }

		private DateTime pas_dateField;
		/// <summary>
		/// Дата выдачи паспорта данному автору.
		/// </summary>
		[XmlAttribute(DataType = "date")]
		public DateTime pas_date
		{
			get
			{
				return this.pas_dateField;
			}
			set
			{
				this.pas_dateField = value;
				// Any assignment, including one made by the XmlSerializer while reading, makes
				// pas_dateSpecified true; nothing clears it.
				this._pas_dateSpecified = true;
			}
		}

		private bool _pas_dateSpecified;
		/// <summary>
		/// Under the XmlSerializer XxxSpecified convention, this decides whether pas_date is
		/// written, so a default-constructed person omits it.
		/// </summary>
		[XmlIgnore]
		public bool pas_dateSpecified
		{
			get
			{
				return this._pas_dateSpecified;
			}
		}

	}

}
