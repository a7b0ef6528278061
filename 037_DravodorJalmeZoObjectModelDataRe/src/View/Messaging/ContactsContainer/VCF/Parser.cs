/*
 * Parse turns a vCard text file into a flat array of object properties for a mail user: a category
 * marker, the name parts and a composed display name, nickname, organisation, title, phone and fax
 * numbers, addresses, a birthday and up to three emails. The whole file is read into lines first.
 * Each line is then matched by prefix and split on ':' and ';'. Fields that are blank or missing
 * are skipped, and many of those cases are handled by catching and ignoring exceptions.
 * _CreateEmailProperties resolves each email through the session's address book to find its type.
 * _CreateAddressProperties writes one address under caller-supplied tags.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer.VCF
{
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System;
    using System.Collections.Generic;
    using SDC = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser;
    using SDUA = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress;
    using SDO = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

    /// <summary>
    /// Parses vcf to ObjectProperty.
    /// </summary>
    public static class Parser
    {
        /// <summary>
        /// Helper for named properties.
        /// </summary>
        [ThreadStatic]
        private static ApplicationServer.Messaging.AddressNamedPropertiesHelper _AddressNamedPropertiesHelper;

        /// <summary>
        /// Parses the specified file name.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Object properties.</returns>
        public static DS.ObjectProperty[] Parse(ApplicationServer.ISession session, string fileName)
        {
            // Properties are appended in the order the lines are read and nothing is
            // de-duplicated, so two TITLE lines yield two title properties.
            List<DS.ObjectProperty> result = new List<DS.ObjectProperty>();
            // All lines are buffered before parsing because the email branch looks ahead at the
            // two lines after the first EMAIL line.
            List<string> lines = new List<string>();

            // Reading file into lines.
            using (StreamReader reader = new StreamReader(fileName, Encoding.GetEncoding(1251)))
            {
                // Lines are decoded with code page 1251 whatever charset the lines themselves
                // declare, and ReadLine drops the line endings.
                string line = reader.ReadLine();
                while (line != null)
                {
                    lines.Add(line);
                    line = reader.ReadLine();
                }
            }

            // An empty file yields an empty array, without even the category property.
            if (lines.Count <= 0)
            {
                return result.ToArray();
            }

            // In any non-empty file the category property comes first, even if no line is
            // recognised afterwards.
            result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(SDC.CategoryOID, SDO.ObjectCategoryOID));
            
            // This thread-static field is recreated on every call from the current session. The three
            // address branches use its NamedTags[0] as the id tag of the preferred address.
            _AddressNamedPropertiesHelper = new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressNamedPropertiesHelper(session);
            
            // Only the first EMAIL line starts email handling; later EMAIL lines are skipped by
            // the main loop, which caps the result at three emails.
            bool isEmailSet = false;

            // Shared across all lines and never reset: a second N line appends to the first one's
            // name. Emails use whatever name has been built when the EMAIL line is reached, so an
            // EMAIL line placed before N gets an empty name.
            StringBuilder fullNameBuilder = new StringBuilder();
            // From N to ADR;POSTAL the checks form one if/else-if chain, so a line reaches at most
            // one of those branches. BDAY and EMAIL are separate ifs tested after the chain.
            for (int i = 0; i < lines.Count; i++)
            {
                // Parse name.
                if (lines[i].StartsWith("N;") || lines[i].StartsWith("N:"))
                {
                    // Only the text between the first and second ':' is used, so a value that
                    // itself contains a colon is cut at that colon; every branch below splits this
                    // way.
                    string[] nameParts = lines[i].Split(':');
                    if (nameParts != null && nameParts.Length > 1)
                    {
                        // Fields are read by position as family;given;additional;fourth. For
                        // example, "N:Doe;John;Q;;" gives surname Doe, given name John and middle
                        // name Q.
                        string[] names = nameParts[1].Split(';');
                        if (names != null)
                        {
                            // Parse Surname.
                            try
                            {
                                // Each part has its own try block, so a short value such as
                                // "N:Doe" stops at names[1]. The index exception there is
                                // swallowed and the later parts are simply absent.
                                string surname = names[0];
                                if (!string.IsNullOrWhiteSpace(surname))
                                {
                                    fullNameBuilder.Append(surname);
                                    result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(surname, SDC.Attributes.PR_SURNAME.Tag));
                                }
                            }
                            catch
                            {
                            }

                            // Parse GivenName.
                            try
                            {
                                string givenName = names[1];
                                if (!string.IsNullOrWhiteSpace(givenName))
                                {
                                    // A space is added only between non-blank parts, so blank
                                    // fields never leave double or leading spaces.
                                    if (fullNameBuilder.Length > 0)
                                    {
                                        fullNameBuilder.Append(" ");
                                    }

                                    fullNameBuilder.Append(givenName);
                                    result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(givenName, SDC.Attributes.PR_GIVEN_NAME.Tag));
                                }
                            }
                            catch
                            {
                            }

                            // Parse MiddleName.
                            try
                            {
                                string middleName = names[2];
                                if (!string.IsNullOrWhiteSpace(middleName))
                                {
                                    if (fullNameBuilder.Length > 0)
                                    {
                                        fullNameBuilder.Append(" ");
                                    }

                                    fullNameBuilder.Append(middleName);
                                    result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(middleName, SDC.Attributes.PR_MIDDLE_NAME.Tag));
                                }
                            }
                            catch
                            {
                            }

                            // Parse NameSuffix.
                            try
                            {
                                // The fourth field is stored under the display-name-prefix tag and
                                // is not added to the composed full name.
                                string nameSuffux = names[3];
                                if (!string.IsNullOrWhiteSpace(nameSuffux))
                                {
                                    result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(nameSuffux, SDC.Attributes.PR_DISPLAY_NAME_PREFIX.Tag));
                                }
                            }
                            catch
                            {
                            }

                            // The display name is added for every N line that has a value part,
                            // even if all parts are blank, in which case it is the empty string.
                            // "N:Doe;John;;;" gives "Doe John".
                            result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fullNameBuilder.ToString(), SDO.DisplayName));
                        }
                    }
                }

                // Parse nickname.
                else if (lines[i].StartsWith("NICKNAME"))
                {
                    // The prefix test also accepts parameterised forms such as
                    // "NICKNAME;CHARSET=x:Jo", which yields "Jo"; ORG and TITLE match the same
                    // way.
                    string[] nicknameParts = lines[i].Split(':');
                    if (nicknameParts != null && nicknameParts.Length > 1)
                    {
                        string nickname = nicknameParts[1];
                        if (!string.IsNullOrWhiteSpace(nickname))
                        {
                            result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(nickname, SDC.Attributes.PR_NICKNAME.Tag));
                        }
                    }
                }

                // Parse company and department.
                else if (lines[i].StartsWith("ORG"))
                {
                    string[] companyParts = lines[i].Split(':');
                    if (companyParts != null && companyParts.Length > 1)
                    {
                        // The first ORG unit is the company and the second the department; any
                        // further units are ignored.
                        string[] orgParts = companyParts[1].Split(';');
                        if (orgParts != null)
                        {
                            try
                            {
                                string company = orgParts[0];
                                if (!string.IsNullOrWhiteSpace(company))
                                {
                                    result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(company, SDC.Attributes.PR_COMPANY_NAME.Tag));
                                }
                            }
                            catch
                            {
                            }

                            try
                            {
                                string department = orgParts[1];
                                if (!string.IsNullOrWhiteSpace(department))
                                {
                                    result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(department, SDC.Attributes.PR_DEPARTMENT_NAME.Tag));
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // Parse title.
                else if (lines[i].StartsWith("TITLE"))
                {
                    string[] titleParts = lines[i].Split(':');
                    if (titleParts != null && titleParts.Length > 1)
                    {
                        string title = titleParts[1];
                        if (!string.IsNullOrWhiteSpace(title))
                        {
                            result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(title, SDC.Attributes.PR_TITLE.Tag));
                        }
                    }
                }

                // Parse work fax.
                else if (lines[i].StartsWith("TEL;WORK;FAX"))
                {
                    // Must stay ahead of the TEL;WORK branch, because "TEL;WORK;FAX:..." also
                    // starts with "TEL;WORK" and would otherwise be stored as an office telephone.
                    string[] workFaxParts = lines[i].Split(':');
                    if (workFaxParts != null && workFaxParts.Length > 1)
                    {
                        string workFax = workFaxParts[1];
                        if (!string.IsNullOrWhiteSpace(workFax))
                        {
                            result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(workFax, SDC.Attributes.PR_BUSINESS_FAX_NUMBER.Tag));
                        }
                    }
                }

                // Parse home fax.
                else if (lines[i].StartsWith("TEL;FAX"))
                {
                    // Matches only when FAX is the first parameter; a line like "TEL;HOME;FAX:..."
                    // falls through to the home telephone branch.
                    string[] homeFaxParts = lines[i].Split(':');
                    if (homeFaxParts != null && homeFaxParts.Length > 1)
                    {
                        string homeFax = homeFaxParts[1];
                        if (!string.IsNullOrWhiteSpace(homeFax))
                        {
                            result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(homeFax, SDC.Attributes.PR_HOME_FAX_NUMBER.Tag));
                        }
                    }
                }

                // Parse work telephone.
                else if (lines[i].StartsWith("TEL;WORK"))
                {
                    // Any remaining work telephone line, for example "TEL;WORK;VOICE:...", becomes
                    // the office number.
                    string[] workTelephoneParts = lines[i].Split(':');
                    if (workTelephoneParts != null && workTelephoneParts.Length > 1)
                    {
                        string workTelephone = workTelephoneParts[1];
                        if (!string.IsNullOrWhiteSpace(workTelephone))
                        {
                            result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(workTelephone, SDC.Attributes.PR_OFFICE_TELEPHONE_NUMBER.Tag));
                        }
                    }
                }

                // Parse home telphone.
                else if (lines[i].StartsWith("TEL;HOME"))
                {
                    string[] homeTelephoneParts = lines[i].Split(':');
                    if (homeTelephoneParts != null && homeTelephoneParts.Length > 1)
                    {
                        string homeTelephone = homeTelephoneParts[1];
                        if (!string.IsNullOrWhiteSpace(homeTelephone))
                        {
                            result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(homeTelephone, SDC.Attributes.PR_HOME_TELEPHONE_NUMBER.Tag));
                        }
                    }
                }

                // Parse mobile telephone.
                else if (lines[i].StartsWith("TEL;CELL"))
                {
                    // Only lines whose first parameter is CELL are taken as mobile numbers.
                    string[] mobileTelephoneParts = lines[i].Split(':');
                    if (mobileTelephoneParts != null && mobileTelephoneParts.Length > 1)
                    {
                        string mobileTelephone = mobileTelephoneParts[1];
                        if (!string.IsNullOrWhiteSpace(mobileTelephone))
                        {
                            result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(mobileTelephone, SDC.Attributes.PR_MOBILE_TELEPHONE_NUMBER.Tag));
                        }
                    }
                }

                // Parse home address.
                else if (lines[i].StartsWith("ADR;HOME"))
                {
                    string[] homeAddressParts = lines[i].Split(':');
                    if (homeAddressParts != null && homeAddressParts.Length > 1)
                    {
                        string[] fullAddress = homeAddressParts[1].Split(';');
                        // Exactly seven ';'-separated fields are required, ordered PO box,
                        // extended, street, city, region, postal code and country. A line with any
                        // other count is ignored entirely, and fields 0 and 1 are never read.
                        if (fullAddress != null && fullAddress.Length == 7)
                        {
                            // PREF is searched anywhere on the line, value included and
                            // case-sensitive. A match marks this address as preferred; home passes
                            // id 1, work 2 and postal 3.
                            bool isHomeSelected = lines[i].Contains("PREF");

                            // The home address uses the fixed home address tags, and the
                            // preferred-address id goes under the helper's NamedTags[0].
                            _CreateAddressProperties(fullAddress, isHomeSelected, 1, _AddressNamedPropertiesHelper.NamedTags[0],
                                SDUA.Attributes.PR_HOME_ADDRESS_STREET.Tag, SDUA.Attributes.PR_HOME_ADDRESS_CITY.Tag,
                                SDUA.Attributes.PR_HOME_ADDRESS_STATE_OR_PROVINCE.Tag, SDUA.Attributes.PR_HOME_ADDRESS_POSTAL_CODE.Tag,
                                SDUA.Attributes.PR_HOME_ADDRESS_COUNTRY.Tag, result);
                        }
                    }
                }

                // Parse work address.
                else if (lines[i].StartsWith("ADR;WORK"))
                {
                    string[] homeAddressParts = lines[i].Split(':');
                    if (homeAddressParts != null && homeAddressParts.Length > 1)
                    {
                        string[] fullAddress = homeAddressParts[1].Split(';');
                        if (fullAddress != null && fullAddress.Length == 7)
                        {
                            bool isHomeSelected = lines[i].Contains("PREF");

                            // The work address tags all come from the named-properties helper, in
                            // parameter order street, city, province, postal code and country,
                            // taken from NamedTags indexes 4, 1, 3, 2 and 8.
                            _CreateAddressProperties(fullAddress, isHomeSelected, 2, _AddressNamedPropertiesHelper.NamedTags[0],
                                _AddressNamedPropertiesHelper.NamedTags[4], _AddressNamedPropertiesHelper.NamedTags[1],
                                _AddressNamedPropertiesHelper.NamedTags[3], _AddressNamedPropertiesHelper.NamedTags[2],
                                _AddressNamedPropertiesHelper.NamedTags[8], result);
                        }
                    }
                }

                // Parse other address.
                else if (lines[i].StartsWith("ADR;POSTAL"))
                {
                    string[] otherAddressParts = lines[i].Split(':');
                    if (otherAddressParts != null && otherAddressParts.Length > 1)
                    {
                        string[] fullAddress = otherAddressParts[1].Split(';');
                        if (fullAddress != null && fullAddress.Length == 7)
                        {
                            bool isOtherSelected = lines[i].Contains("PREF");

                            // A POSTAL line fills the other-address tags and uses the same
                            // preferred-address id tag as the other two address kinds.
                            _CreateAddressProperties(fullAddress, isOtherSelected, 3, _AddressNamedPropertiesHelper.NamedTags[0],
                                SDUA.Attributes.PR_OTHER_ADDRESS_STREET.Tag, SDUA.Attributes.PR_OTHER_ADDRESS_CITY.Tag,
                                SDUA.Attributes.PR_OTHER_ADDRESS_STATE_OR_PROVINCE.Tag, SDUA.Attributes.PR_OTHER_ADDRESS_POSTAL_CODE.Tag,
                                SDUA.Attributes.PR_OTHER_ADDRESS_COUNTRY.Tag, result);
                        }
                    }
                }

                // Parse birthday.
                if (lines[i].StartsWith("BDAY"))
                {
                    // BDAY is a separate if after the chain, so it is checked on every line
                    // regardless of the branches above.
                    string[] birthdayParts = lines[i].Split(':');
                    if (birthdayParts != null && birthdayParts.Length > 1)
                    {
                        string birthday = birthdayParts[1];
                        if (!string.IsNullOrWhiteSpace(birthday))
                        {
                            try
                            {
                                // The format allows only eight compact digits: "BDAY:19800517"
                                // yields 17 May 1980, while "1980-05-17" throws and the birthday
                                // is silently skipped.
                                DateTime value = DateTime.ParseExact(birthday, "yyyyMMdd", CultureInfo.InvariantCulture);
                                result.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(value, SDC.Attributes.PR_BIRTHDAY.Tag));
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // Parse emails.
                if (lines[i].StartsWith("EMAIL") && !isEmailSet)
                {
                    // The flag is set before the value is checked, so even a first EMAIL line
                    // without a colon uses up the single email pass.
                    isEmailSet = true;

                    // First email, preferred or not.
                    {
                        string[] emailParts = lines[i].Split(':');
                        if (emailParts != null && emailParts.Length > 1)
                        {
                            string email = emailParts[1];

                            _CreateEmailProperties(session, email, fullNameBuilder.ToString(), SDC.Attributes.Email1EmailAddress.Tag,
                                SDC.Attributes.Email1EmailAddressType.Tag, SDC.Attributes.Email1DisplayName.Tag, result);
                        }
                    }

                    // Each lookahead line is used if it contains "EMAIL" anywhere. Reading past
                    // the last line throws and is swallowed. The two checks are independent, so if
                    // only line i+2 is an email it fills the third slot and the second stays
                    // empty.
                    int nextPosition = i + 1;
                    try
                    {
                        // Second email.
                        if (lines[nextPosition].Contains("EMAIL"))
                        {
                            string[] emailParts = lines[nextPosition].Split(':');
                            if (emailParts != null && emailParts.Length > 1)
                            {
                                string email = emailParts[1];

                                _CreateEmailProperties(session, email, fullNameBuilder.ToString(), SDC.Attributes.Email2EmailAddress.Tag,
                                    SDC.Attributes.Email2EmailAddressType.Tag, SDC.Attributes.Email2DisplayName.Tag, result);
                            }
                        }
                    }
                    catch
                    {
                    }

                    nextPosition = i + 2;
                    try
                    {
                        // Third email.
                        if (lines[nextPosition].Contains("EMAIL"))
                        {
                            string[] emailParts = lines[nextPosition].Split(':');
                            if (emailParts != null && emailParts.Length > 1)
                            {
                                string email = emailParts[1];

                                _CreateEmailProperties(session, email, fullNameBuilder.ToString(), SDC.Attributes.Email3EmailAddress.Tag,
                                    SDC.Attributes.Email3EmailAddressType.Tag, SDC.Attributes.Email3DisplayName.Tag, result);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // Email handling does not affect this result: the lookahead lines are visited again by
            // the loop but skipped because isEmailSet is already true.
            return result.ToArray();
        }

        /// <summary>
        /// Creates object properties for email.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="email">The email.</param>
        /// <param name="displayName">The display name.</param>
        /// <param name="emailTag">The email tag.</param>
        /// <param name="typeTag">The type tag.</param>
        /// <param name="emailDisplayNameTag">The email display name tag.</param>
        /// <param name="props">Property list.</param>
        private static void _CreateEmailProperties(ApplicationServer.ISession session, string email, string displayName,
            DS.TPropertyTag emailTag, DS.TPropertyTag typeTag, DS.TPropertyTag emailDisplayNameTag, List<DS.ObjectProperty> props)
        {
            // A blank email adds no properties at all, neither the address nor its display name.
            if (!string.IsNullOrWhiteSpace(email))
            {
                props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(email, emailTag));

                ApplicationServer.Messaging.AddressDescription addressDescription = null;
                string type = string.Empty;
                // If the address book cannot resolve the email, the type stays empty and no type
                // property is written, but the address and display name are still added.
                if (session.MessagingManager.AddressBook.ResolveName(email, out addressDescription))
                {
                    type = addressDescription.Type;
                }

                if (!string.IsNullOrWhiteSpace(type))
                {
                    props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(type, typeTag));
                }

                props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(string.Format("{0} ({1})", displayName, email), emailDisplayNameTag));
            }
        }

        /// <summary>
        /// Creates object properties for addresses.
        /// </summary>
        /// <param name="fullAddress">The full address.</param>
        /// <param name="postalAddress">if set to <c>true</c> [postal address].</param>
        /// <param name="postalAddressId">The postal address id.</param>
        /// <param name="postalAddressIdTag">The postal address id tag.</param>
        /// <param name="streetTag">The street tag.</param>
        /// <param name="cityTag">The city tag.</param>
        /// <param name="provinceTag">The province tag.</param>
        /// <param name="postalCodeTag">The postal code tag.</param>
        /// <param name="countryTag">The country tag.</param>
        /// <param name="props">Property list.</param>
        private static void _CreateAddressProperties(string[] fullAddress, bool postalAddress, int postalAddressId, DS.TPropertyTag postalAddressIdTag,
            DS.TPropertyTag streetTag, DS.TPropertyTag cityTag, DS.TPropertyTag provinceTag, DS.TPropertyTag postalCodeTag, DS.TPropertyTag countryTag,
            List<DS.ObjectProperty> props)
        {
            // Only a PREF address writes its id property and copies each field to the general
            // street, locality, province, postal code and country tags. Several PREF lines each
            // add their own id property.
            if (postalAddress)
            {
                props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(postalAddressId, postalAddressIdTag));
            }

            // Parse street.
            if (!string.IsNullOrWhiteSpace(fullAddress[2]))
            {
                // Fields are used by fixed index 2 to 6, which relies on the caller having checked
                // for exactly seven fields.
                props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fullAddress[2], streetTag));
                if (postalAddress)
                {
                    props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fullAddress[2], SDUA.Attributes.PR_STREET_ADDRESS.Tag));
                }
            }

            // Parse city.
            if (!string.IsNullOrWhiteSpace(fullAddress[3]))
            {
                props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fullAddress[3], cityTag));
                if (postalAddress)
                {
                    props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fullAddress[3], SDUA.Attributes.PR_LOCALITY.Tag));
                }
            }

            // Parse province.
            if (!string.IsNullOrWhiteSpace(fullAddress[4]))
            {
                props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fullAddress[4], provinceTag));
                if (postalAddress)
                {
                    props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fullAddress[4], SDUA.Attributes.PR_STATE_OR_PROVINCE.Tag));
                }
            }

            // Parse postal code.
            if (!string.IsNullOrWhiteSpace(fullAddress[5]))
            {
                props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fullAddress[5], postalCodeTag));
                if (postalAddress)
                {
                    props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fullAddress[5], SDUA.Attributes.PR_POSTAL_CODE.Tag));
                }
            }

            // Parse country.
            if (!string.IsNullOrWhiteSpace(fullAddress[6]))
            {
                props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fullAddress[6], countryTag));
                if (postalAddress)
                {
                    props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fullAddress[6], SDUA.Attributes.PR_COUNTRY.Tag));
                }
            }
        }
    }
}
