/*
 * Builds address book Record objects for a batch of user OIDs by reading a fixed list of
 * properties for all users in one call, copying plain values straight into each record and
 * collecting the OIDs that need a second lookup. Organization, department and position OIDs are
 * resolved to display names before the records are built. Certificates, department paths, e-mail
 * addresses and the addresses of acting users are gathered into OID-keyed dictionaries and
 * resolved afterwards in batched helper calls. The helpers share the userOIDToRecord map and must
 * run after the main loop, with own addresses filled before acting addresses because the latter
 * reuse them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DS;
using Dravodor.FAB.Management;
using Dravodor.FAB.NorleDex.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Encryption.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using OIDEqualityComparer = Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer;
using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;
using RolesPropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags;
using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.FAB.NorleDex.ServerAddressBook
{
	/// <summary>
	/// Holds only static methods and no fields; every call works on the dictionaries it builds
	/// itself.
	/// </summary>
	internal class JalmeZoUserConverter
	{
        /// <summary>
        /// Creates a new Record for every user whose properties could be read.
        /// </summary>
        public static Record[] ConvertToFABRecord(IObjectDataManager obj, DS.OID[] userOIDs)
        {
            return _ConvertToFABRecord(obj, userOIDs, null);
        }

        /// <summary>
        /// Reuses the record at the same index in fabRecords and creates one where that slot is
        /// null; fabRecords must be exactly as long as userOIDs.
        /// </summary>
        public static Record[] FillFABRecord(IObjectDataManager obj, DS.OID[] userOIDs, Record[] fabRecords)
        {
            return _ConvertToFABRecord(obj, userOIDs, fabRecords);
        }

        /// <summary>
        /// Converts user(employee) objects to FAB Record objects.
        /// </summary>
        /// <param name="obj">Object Data Manager.</param>
        /// <param name="userOIDs">User OIDs.</param>
        /// <param name="fabRecords">Records to fill, or null to create new ones.</param>
        /// <returns>FAB records of the users.</returns>
        public static Record[] _ConvertToFABRecord(IObjectDataManager obj, DS.OID[] userOIDs, Record[] fabRecords)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            // An empty userOIDs array is rejected with the same ArgumentNullException as a null
            // one.
            if (userOIDs == null || userOIDs.Length == 0)
            {
                throw new ArgumentNullException("userOIDs");
            }

            // Supplied records are matched to users by index, so the two lengths must agree.
            if (fabRecords != null && fabRecords.Length != userOIDs.Length)
            {
                throw new ArgumentException("fabRecords");
            }

            // The code below reads each returned row by position, from index 0 for the display
            // name to index 16 for the acting actors, so adding or reordering tags here requires
            // shifting every index that follows.
            ObjectProperty[][] usersProperties = obj.GetProperties(userOIDs,
                Address.PR_DISPLAY_NAME,
                MailUser.Attributes.PR_COMMENT.Tag,
                Employee.Attributes.BusinessPhone.Tag,
                Employee.Attributes.Organization.Tag,
                Employee.Attributes.Department.Tag,
                Employee.Attributes.Position.Tag,
                Employee.Attributes.Office.Tag,
                MailUser.Attributes.PR_SURNAME.Tag,
                MailUser.Attributes.PR_GIVEN_NAME.Tag,
                UserAddress.Attributes.PR_LOCALITY.Tag,
                UserAddress.Attributes.PR_STATE_OR_PROVINCE.Tag,
                UserAddress.Attributes.PR_COUNTRY.Tag,
                UserAddress.Attributes.PR_POSTAL_CODE.Tag,
                UserAddress.Attributes.PR_POSTAL_ADDRESS.Tag,
                AccessControlPropertyTags.CertificatesContainer,
                ObjectWithAddresses.AddressHierarchyTag,
                RolesPropertyTags.ActingActors
                );

            // Organization, department and position may hold an OID instead of text; their OIDs
            // are gathered here as keys with null values so that one GetObjectDisplayNames call
            // resolves them all, and a repeated OID is looked up only once.
            Dictionary<DS.OID, string> depertmentOIDsToDisplayNames = new Dictionary<DS.OID, string>(OIDEqualityComparer.Instance);
            foreach (ObjectProperty[] userPopertys in usersProperties)
            {
                if (userPopertys != null)
                {
                    if (userPopertys[3].Value.Discriminator == DS.ptOID.ConstVal)
                    {
                        depertmentOIDsToDisplayNames[userPopertys[3].Value.GetoidVal()] = null;
                    }
                    if (userPopertys[4].Value.Discriminator == DS.ptOID.ConstVal)
                    {
                        depertmentOIDsToDisplayNames[userPopertys[4].Value.GetoidVal()] = null;
                    }
                    if (userPopertys[5].Value.Discriminator == DS.ptOID.ConstVal)
                    {
                        depertmentOIDsToDisplayNames[userPopertys[5].Value.GetoidVal()] = null;
                    }
                }
            }
            // Skipping the lookup when no OID was found avoids a call with an empty array.
            if (depertmentOIDsToDisplayNames.Count > 0)
            {
                DS.OID[] depertmentOIDs = Sets.GetKeyArray(depertmentOIDsToDisplayNames);
                string[] displayNames = obj.GetObjectDisplayNames(depertmentOIDs);
                for (int i = 0; i < depertmentOIDs.Length; i++)
                {
                    // Each returned name is stored under the OID at the same index, replacing the
                    // null placeholder.
                    depertmentOIDsToDisplayNames[depertmentOIDs[i]] = displayNames[i];
                }
            }

            // These maps carry the second-stage lookups from the main loop to the helper calls
            // after it; all use the OID comparer so that equal OIDs from different calls match.
            Dictionary<DS.OID, DS.OID> certificatesOIDsToUserOIDs = new Dictionary<DS.OID, DS.OID>(OIDEqualityComparer.Instance);
            Dictionary<DS.OID, List<DS.OID>> departmentsOIDsToUserOIDs = new Dictionary<DS.OID, List<DS.OID>>(OIDEqualityComparer.Instance);
            Dictionary<DS.OID, Record> userOIDToRecord = new Dictionary<DS.OID, Record>(OIDEqualityComparer.Instance);
            Dictionary<DS.OID, DS.OID> adressOIDsToUserOIDs = new Dictionary<DS.OID, DS.OID>(OIDEqualityComparer.Instance);
            Dictionary<DS.OID, DS.OID[]> userOIDsToDelegatedUsersOIDs = new Dictionary<DS.OID, DS.OID[]>(OIDEqualityComparer.Instance);

            // Rows that came back null produce no record, so the returned array can be shorter
            // than userOIDs and its positions need not match the input.
            List<Record> records = new List<Record>();
            for (int i = 0; i < userOIDs.Length; i++)
            {
                if (usersProperties[i] != null)
                {
                    // In the fill case the existing record at index i is overwritten field by
                    // field, and fields not set below keep their old values.
                    Record record = fabRecords != null ? fabRecords[i] ?? new Record() : new Record();
                    record.DisplayName = _GetStringValue(usersProperties[i][0]);
                    record.Comment = _GetStringValue(usersProperties[i][1]);
                    record.Telephone = _GetStringValue(usersProperties[i][2]);
                    // These three fields yield text only when the property holds an OID found in
                    // the display name map; a plain string value here gives an empty result.
                    record.Company = _GetStringValue(usersProperties[i][3], depertmentOIDsToDisplayNames);
                    record.Department = _GetStringValue(usersProperties[i][4], depertmentOIDsToDisplayNames);
                    record.Title = _GetStringValue(usersProperties[i][5], depertmentOIDsToDisplayNames);
                    record.Room = _GetStringValue(usersProperties[i][6]);
                    record.SurName = _GetStringValue(usersProperties[i][7]);
                    record.GivenName = _GetStringValue(usersProperties[i][8]);
                    record.City = _GetStringValue(usersProperties[i][9]);
                    record.StateOrProvince = _GetStringValue(usersProperties[i][10]);
                    record.Country = _GetStringValue(usersProperties[i][11]);
                    record.PostalCode = _GetStringValue(usersProperties[i][12]);
                    record.PostalAddress = _GetStringValue(usersProperties[i][13]);
                    // Certificates are children of the user under the container tag, restricted to
                    // objects of the certificate category; their IDs and types are filled later by
                    // _FillCertificateNames.
                    if (usersProperties[i][14].Value.Discriminator == AccessControlPropertyTags.CertificatesContainer.Type)
                    {
                        PropertyRestrictionHelper categoryRestriction = new PropertyRestrictionHelper(ObjectPropertyTags.ObjectCategoryOID,
                            Dravodor.JalmeZo.ApplicationServer.Encryption.Schema.Certificate.Category.OID, DS.relopEQ.ConstVal);
                        TableRestrictionHelper restrictionHelper = new TableRestrictionHelper(4, categoryRestriction);
                        DS.OID[] certificatesOIDs = obj.GetChildren(new DS.OID[] { userOIDs[i] }, new DS.TPropertyTag[] { AccessControlPropertyTags.CertificatesContainer }, restrictionHelper);
                        // If the container exists but holds no matching certificate, the
                        // certificate fields of the record are left as they are.
                        if (certificatesOIDs != null && certificatesOIDs.Length > 0)
                        {
                            foreach (DS.OID certificateOID in certificatesOIDs)
                            {
                                certificatesOIDsToUserOIDs[certificateOID] = userOIDs[i];
                            }
                        }
                    }
                    else
                    {
                        // Clearing these matters for reused records, which would otherwise keep
                        // certificates from an earlier fill.
                        record.EncryptCertificatesIDs = null;
                        record.EncryptProviderIDs = null;
                    }

                    // Users sharing a department are grouped so that its location path is computed
                    // once per department.
                    if (usersProperties[i][4].Value.Discriminator == Dravodor.FAB.NorleDex.Schema.Employee.Attributes.Department.Tag.Type)
                    {
                        DS.OID departmentOID = usersProperties[i][4].Value.GetoidVal();
                        List<DS.OID> departmentUserOIDs;
                        if (!departmentsOIDsToUserOIDs.TryGetValue(departmentOID, out departmentUserOIDs))
                        {
                            departmentUserOIDs = new List<DS.OID>();
                            departmentsOIDsToUserOIDs[departmentOID] = departmentUserOIDs;
                        }
                        departmentUserOIDs.Add(userOIDs[i]);
                    }
                    else
                    {
                        // Users without a department OID get an empty path right away, since
                        // _FillDepartmentLocations only visits grouped users.
                        record.DepartmentLocationString = string.Empty;
                    }

                    // Each address OID points back to its owner so that _FillAddresses can attach
                    // the e-mail addresses; a user without the address hierarchy property is
                    // flagged with NeedRemove.
                    if (usersProperties[i][15].Value.Discriminator == ObjectWithAddresses.AddressHierarchyTag.Type)
                    {
                        record.NeedRemove = false;
                        foreach (DS.OID addressOID in usersProperties[i][15].Value.GetMVoidVal())
                        {
                            adressOIDsToUserOIDs[addressOID] = userOIDs[i];
                        }
                    }
                    else
                    {
                        record.NeedRemove = true;
                    }

                    // The acting actors are kept as OID arrays and turned into addresses by
                    // _FillActingAddresses.
                    if (usersProperties[i][16].Value.Discriminator == RolesPropertyTags.ActingActors.Type)
                    {
                        userOIDsToDelegatedUsersOIDs[userOIDs[i]] = usersProperties[i][16].Value.GetMVoidVal();
                    }
                    else
                    {
                        record.DelegatedAddresses = null;
                    }
                    record.UserIdentifier = GetUserHashcode(userOIDs[i]);

                    // The map lets the helpers find a record by user OID; a repeated OID in
                    // userOIDs keeps only its last record here, while both records stay in the
                    // result list.
                    userOIDToRecord[userOIDs[i]] = record;
                    records.Add(record);
                }
            }
            // Order matters for the last two calls: _FillActingAddresses reads the Addresses of
            // users in this batch, which _FillAddresses sets just before it.
            _FillCertificateNames(obj, certificatesOIDsToUserOIDs, userOIDToRecord);
            _FillDepartmentLocations(obj, departmentsOIDsToUserOIDs, userOIDToRecord);
            _FillAddresses(obj, adressOIDsToUserOIDs, userOIDToRecord);
            _FillActingAddresses(obj, userOIDsToDelegatedUsersOIDs, userOIDToRecord);

            return records.ToArray();
        }

        /// <summary>
        /// Sets DelegatedAddresses of each user to the addresses of all its acting users. Acting
        /// users that are part of this batch reuse their already filled Addresses, and the rest are
        /// looked up together through the three-argument _FillAddresses overload. Addresses are
        /// concatenated in the order of the acting actors array; for example actors A with [a1, a2]
        /// and B with [b1] give [a1, a2, b1].
        /// </summary>
        private static void _FillActingAddresses(IObjectDataManager obj, Dictionary<DS.OID, DS.OID[]> usersOIDsToActingUserOIDs, Dictionary<DS.OID, Record> userOIDToRecord)
        {
			if (usersOIDsToActingUserOIDs.Count <= 0)
				return;

            Dictionary<DS.OID, string[]> usersOIDsToAddresses = new Dictionary<DS.OID, string[]>(OIDEqualityComparer.Instance);
            // Used as a set of acting users outside the batch; the values are unused placeholders.
            Dictionary<DS.OID, object> actingUsersOIDs = new Dictionary<DS.OID, object>(OIDEqualityComparer.Instance);
            foreach (KeyValuePair<DS.OID, DS.OID[]> keyValuePair in usersOIDsToActingUserOIDs)
            {
                if (keyValuePair.Value != null)
                {
                    foreach (DS.OID actingUserOID in keyValuePair.Value)
                    {
                        Record actingUserRecord;
                        if (userOIDToRecord.TryGetValue(actingUserOID, out actingUserRecord))
                        {
                            // Addresses may still be null here if no address of that user was
                            // resolved; such entries are skipped when the result is built.
                            usersOIDsToAddresses[actingUserOID] = actingUserRecord.Addresses;
                        }
                        else
                        {
                            actingUsersOIDs[actingUserOID] = null;
                        }
                    }
                }
            }
            // Results for the outside users are written into the same usersOIDsToAddresses map,
            // keyed by their OID.
            _FillAddresses(obj, usersOIDsToAddresses, Sets.GetKeyArray(actingUsersOIDs));

            foreach (KeyValuePair<DS.OID, DS.OID[]> keyValuePair in usersOIDsToActingUserOIDs)
            {
                Record userRecord;
                if (userOIDToRecord.TryGetValue(keyValuePair.Key, out userRecord))
                {
                    List<string> actingAddresses = new List<string>();
                    foreach (DS.OID actingUserOID in keyValuePair.Value)
                    {
                        string[] addresses;
                        // An acting user whose addresses could not be found adds nothing, so
                        // DelegatedAddresses can end up as an empty array.
                        if (usersOIDsToAddresses.TryGetValue(actingUserOID, out addresses) && addresses != null)
                        {
                            actingAddresses.AddRange(addresses);
                        }

                    }
                    userRecord.DelegatedAddresses = actingAddresses.ToArray();
                }
            }
        }

        /// <summary>
        /// Resolves e-mail addresses for users not in the current batch: reads their address
        /// hierarchy OIDs, collects all address OIDs into one map, resolves them in one call and
        /// writes one string array per user into userOIDToAddress.
        /// </summary>
        private static void _FillAddresses(IObjectDataManager obj, Dictionary<DS.OID, string[]> userOIDToAddress, DS.OID[] userOIDsNeedToGetAddress)
        {
            if (userOIDsNeedToGetAddress.Length == 0)
            {
                return;
            }
            Dictionary<DS.OID, DS.OID[]> userOIDsToAddressOIDs = new Dictionary<DS.OID, DS.OID[]>(OIDEqualityComparer.Instance);
            Dictionary<DS.OID, string> adressOIDsToAddress = new Dictionary<DS.OID, string>(OIDEqualityComparer.Instance);
            // Rows are parallel to userOIDsNeedToGetAddress, so index i maps back to the user at
            // the same position.
            ObjectProperty[][] usersProperties = obj.GetProperties(userOIDsNeedToGetAddress.ToArray(), ObjectWithAddresses.AddressHierarchyTag);
            for (int i = 0; i < usersProperties.Length; i++)
            {
                // Only a single multivalued OID property is accepted; for any other row that user
                // gets no entry.
                if (usersProperties[i] != null && usersProperties[i].Length == 1 && usersProperties[i][0].Value.Discriminator == DS.ptmvOID.ConstVal)
                {
                    DS.OID[] adressOIDs = usersProperties[i][0].Value.GetMVoidVal();
                    userOIDsToAddressOIDs[userOIDsNeedToGetAddress[i]] = adressOIDs;
                    foreach (DS.OID adressOID in adressOIDs)
                    {
                        // The empty string is a placeholder that stays in place when no e-mail
                        // address is found.
                        adressOIDsToAddress[adressOID] = string.Empty;
                    }
                }
            }
            if (adressOIDsToAddress.Count == 0)
            {
                return;
            }
            // Fills the placeholders through the two-argument overload.
            _FillAddresses(obj, adressOIDsToAddress);
            foreach (KeyValuePair<DS.OID, DS.OID[]> keyValuePair in userOIDsToAddressOIDs)
            {
                List<string> addresses = new List<string>();
                foreach (DS.OID addressOID in keyValuePair.Value)
                {
                    string address;
                    // Every collected OID was added as a key above, so each one contributes an
                    // entry, empty when unresolved; for address OIDs [x, y] where only x has an
                    // e-mail address, the user gets [emailX, ""].
                    if (adressOIDsToAddress.TryGetValue(addressOID, out address))
                    {
                        addresses.Add(address);
                    }
                }

                userOIDToAddress[keyValuePair.Key] = addresses.ToArray();
            }
        }

        /// <summary>
        /// Replaces the value of each address OID with its PR_EMAIL_ADDRESS when that property
        /// comes back as a single 8-bit string; other entries keep their current value.
        /// </summary>
        private static void _FillAddresses(IObjectDataManager obj, Dictionary<DS.OID, string> addressOIDToAddress)
        {
            if (addressOIDToAddress.Count == 0)
            {
                return;
            }
            DS.OID[] addressOIDs = Sets.GetKeyArray(addressOIDToAddress);
            ObjectProperty[][] addresessProperties = obj.GetProperties(addressOIDs.ToArray(), Address.PR_EMAIL_ADDRESS);
            for (int i = 0; i < addresessProperties.Length; i++)
            {
                if (addresessProperties[i] != null && addresessProperties[i].Length == 1 && addresessProperties[i][0].Value.Discriminator == DS.ptString8.ConstVal)
                {
                    addressOIDToAddress[addressOIDs[i]] = addresessProperties[i][0].Value.GetstrVal();
                }
            }
        }

        /// <summary>
        /// Resolves an OID-valued property through the given map; a non-OID value or an OID missing
        /// from the map yields an empty string.
        /// </summary>
        private static string _GetStringValue(ObjectProperty objectProperty, Dictionary<DS.OID, string> objectOIDToDisplayName)
        {
            if (objectProperty.Value.Discriminator != DS.ptOID.ConstVal)
            {
                return string.Empty;
            }
            DS.OID objectOID = objectProperty.Value.GetoidVal();
            string displayName;
            if (!objectOIDToDisplayName.TryGetValue(objectOID, out displayName))
            {
                return string.Empty;
            }
            else
            {
                return displayName;
            }
        }

        /// <summary>
        /// Reads the e-mail address and address type of every address OID in one call and sets
        /// Addresses and AddressTypes of the owning record as parallel arrays, so position n in one
        /// describes the same address as position n in the other.
        /// </summary>
        private static void _FillAddresses(IObjectDataManager obj, Dictionary<DS.OID, DS.OID> addressOIDToUserOID, Dictionary<DS.OID, Record> userOIDToRecord)
        {
            if (addressOIDToUserOID.Count <= 0)
                return;
            DS.OID[] addressOIDs = Sets.GetKeyArray(addressOIDToUserOID);
            Dictionary<DS.OID, List<AddressDescription>> userOIDToAddresses = new Dictionary<DS.OID, List<AddressDescription>>(OIDEqualityComparer.Instance);
            ObjectProperty[][] addresessProperties = obj.GetProperties(addressOIDs.ToArray(), Address.PR_EMAIL_ADDRESS, Address.PR_ADDR_TYPE);
            for (int i = 0; i < addresessProperties.Length; i++)
            {
                // An address is used only if both properties are 8-bit strings; one missing value
                // drops the whole address from both arrays.
                if (addresessProperties[i] != null && addresessProperties[i].Length == 2 && addresessProperties[i][0].Value.Discriminator == DS.ptString8.ConstVal && addresessProperties[i][1].Value.Discriminator == DS.ptString8.ConstVal)
                {
                    string addressString = addresessProperties[i][0].Value.GetstrVal();
                    string type = addresessProperties[i][1].Value.GetstrVal();
                    DS.OID useOID;
                    if (addressOIDToUserOID.TryGetValue(addressOIDs[i], out useOID))
                    {
                        List<AddressDescription> addresses;
                        if (!userOIDToAddresses.TryGetValue(useOID, out addresses))
                        {
                            addresses = new List<AddressDescription>();
                            userOIDToAddresses[useOID] = addresses;
                        }
                        AddressDescription address = new AddressDescription { Address = addressString, Type = type };
                        addresses.Add(address);
                    }
                }
            }
            // Only users with at least one usable address are visited; others keep whatever
            // Addresses their record already had.
            foreach (KeyValuePair<DS.OID, List<AddressDescription>> keyValuePair in userOIDToAddresses)
            {
                Record record;
                if (userOIDToRecord.TryGetValue(keyValuePair.Key, out record))
                {
                    record.Addresses = keyValuePair.Value.Select(addressDescription => addressDescription.Address).ToArray();
                    record.AddressTypes = keyValuePair.Value.Select(addressDescription => addressDescription.Type).ToArray();
                }
            }
        }

        /// <summary>
        /// Computes one location string per department and copies it to the record of every user
        /// grouped under it.
        /// </summary>
        private static void _FillDepartmentLocations(IObjectDataManager obj, Dictionary<DS.OID, List<DS.OID>> deprtmentOIDToUserOIDs, Dictionary<DS.OID, Record> userOIDToRecord)
        {
			if (deprtmentOIDToUserOIDs.Count <= 0)
                return;

            foreach (KeyValuePair<DS.OID, List<DS.OID>> keyValuePair in deprtmentOIDToUserOIDs)
            {
                if (keyValuePair.Value != null)
                {
                    string locationString = _GetDepartmentLocationString(obj, keyValuePair.Key);
                    foreach (DS.OID userOID in keyValuePair.Value)
                    {
                        Record record;
                        if (userOIDToRecord.TryGetValue(userOID, out record))
                        {
                            record.DepartmentLocationString = locationString;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a slash-separated path from the department and those parents returned by
        /// GetParents whose category is or inherits from the department category. Names are
        /// appended from the end of the list backward, so the department itself, first in the list,
        /// comes last: for [Sales, Europe, Head] with all three qualifying, the result is
        /// "Head/Europe/Sales".
        /// </summary>
        private static string _GetDepartmentLocationString(IObjectDataManager obj, DS.OID departmentOID)
        {
            DS.OID[] parentDepertmentOIDs = obj.GetParents(new DS.OID[] { departmentOID }, new DS.TPropertyTag[] { Schema.Department.Attributes.Departments.Tag }, default(DS.TableRestriction), false, true);
            // A department with no parents yields an empty string rather than its own name.
            if (parentDepertmentOIDs.Length == 0)
            {
                return string.Empty;
            }
            string category = "";
            List<DS.OID> objects = new DS.OID[] { departmentOID }.ToList();
            objects.AddRange(parentDepertmentOIDs);
            DS.OID[] objectsCategories = obj.CategoriesManager.GetObjectsCategory(objects.ToArray());
            // The target array repeats the department category once per object so that it pairs up
            // index by index with objectsCategories.
            bool[] isFolder = obj.CategoriesManager.IsOrInheritedFrom(objectsCategories, objectsCategories.Select(item => Schema.Department.Category.OID).ToArray());
            string[] displayNames = obj.GetObjectDisplayNames(objects.ToArray());
            for (int i = displayNames.Length - 1; i >= 0; i--)
            {
                if (isFolder[i])
                {
                    category += (displayNames[i] + "/");
                }
            }
            // Trimming removes the separator left after the last appended name.
            return category.TrimEnd(new char[] { '/' });
        }

        /// <summary>
        /// Reads the ID and type of each certificate OID and stores them on the owning record as
        /// the parallel arrays EncryptCertificatesIDs and EncryptProviderIDs.
        /// </summary>
        private static void _FillCertificateNames(IObjectDataManager obj, Dictionary<DS.OID, DS.OID> cerificateOIDToUserOID, Dictionary<DS.OID, Record> userOIDToRecord)
        {
            if (cerificateOIDToUserOID.Count <= 0)
                return;

            DS.OID[] certificateOIDs = Sets.GetKeyArray(cerificateOIDToUserOID);
            Dictionary<DS.OID, List<CertificateInfo>> userOIDToCertificates = new Dictionary<DS.OID, List<CertificateInfo>>(OIDEqualityComparer.Instance);
            ObjectProperty[][] certificatesProperties = obj.GetProperties(certificateOIDs, Certificate.Attributes.ID.Tag, Certificate.Attributes.Type.Tag);
            for (int i = 0; i < certificatesProperties.Length; i++)
            {
                // A certificate is skipped when its ID is not an 8-bit string, while a missing
                // type is tolerated.
                if (certificatesProperties[i] != null && certificatesProperties[i].Length == 2 && certificatesProperties[i][0].Value.Discriminator == DS.ptString8.ConstVal)
                {
                    string certificateId = certificatesProperties[i][0].Value.GetstrVal();
                    DS.OID userOID;
                    if (cerificateOIDToUserOID.TryGetValue(certificateOIDs[i], out userOID))
                    {
                        List<CertificateInfo> certificates;
                        if (!userOIDToCertificates.TryGetValue(userOID, out certificates))
                        {
                            certificates = new List<CertificateInfo>();
                            userOIDToCertificates[userOID] = certificates;
                        }
                        CertificateInfo certificate = new CertificateInfo { ID = certificateId };
                        if (certificatesProperties[i][1].Value.Discriminator == DS.ptString8.ConstVal)
                        {
                            certificate.Type = certificatesProperties[i][1].Value.GetstrVal();
                        }
                        else
                        {
                            // A type that is not an 8-bit string is replaced by this fixed value,
                            // so each certificate adds one entry to each of the two arrays and
                            // their lengths stay equal.
                            certificate.Type = "OBTELIX";
                        }
                        certificates.Add(certificate);
                    }
                }
            }

            foreach (KeyValuePair<DS.OID, List<CertificateInfo>> keyValuePair in userOIDToCertificates)
            {
                Record record;
                if (userOIDToRecord.TryGetValue(keyValuePair.Key, out record))
                {
                    record.EncryptCertificatesIDs = keyValuePair.Value.Select(certificate => certificate.ID).ToArray();
                    record.EncryptProviderIDs = keyValuePair.Value.Select(certificate => certificate.Type).ToArray();
                }
            }
        }


        /// <summary>
        /// Turns a text property into one line: an 8-bit string is cleaned by both helpers, a
        /// multivalued string is cleaned value by value and joined with ", ", and any other type
        /// gives an empty string. For values ["a", "b;c"] the result is "a, b,c", since trailing
        /// commas and spaces are trimmed from the joined text.
        /// </summary>
        private static string _GetStringValue(ObjectProperty objectProperty)
        {
            if (objectProperty.Value.Discriminator == DS.ptString8.ConstVal)
            {
                return _ChangeSemicolonToEscapeSequence(_ChangeNewLineToSpecialSequence(objectProperty.Value.GetstrVal()));
            }
            else if (objectProperty.Value.Discriminator == DS.ptmvString8.ConstVal)
            {
                string[] result = objectProperty.Value.GetMVstrVal();
                string values = string.Empty;
                for (int i = 0; i < result.Length; i++)
                {
                    string temp = _ChangeNewLineToSpecialSequence(result[i]);
                    temp = _ChangeSemicolonToEscapeSequence(temp);
                    values += temp + ", ";
                }

                return values.TrimEnd(", ".ToCharArray());
            }

            return string.Empty;
        }

        /// <summary>
        /// Removes trailing line breaks, turns the remaining CR, LF and CRLF into single spaces,
        /// and replaces ';' with ',', '[' with '&lt;' and ']' with '&gt;'; for "x;[y]\r\nz\n" the
        /// result is "x,&lt;y&gt; z".
        /// </summary>
        private static string _ChangeNewLineToSpecialSequence(string source)
        {
            return source.TrimEnd(new char[] { '\r', '\n' }).Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ").Replace(";", ",").Replace("[", "<").Replace("]", ">");
        }

        /// <summary>
        /// A value without ';' is returned unchanged; Split never returns zero elements, so a
        /// single element means no semicolon was present.
        /// </summary>
        private static string _ChangeSemicolonToEscapeSequence(string source)
        {
            string result = string.Empty;
            string[] sourceValues = source.Split(";".ToCharArray());
            if (sourceValues.Length == 0 || sourceValues.Length == 1)
            {
                return source;
            }
            for (int i = 0; i < sourceValues.Length; i++)
            {
                result += (sourceValues[i] + "\\3b");
            }

            result = result.TrimEnd("\\3b".ToCharArray());

            return result;
        }

        /// <summary>
        /// Formats the string hash of the OID's text form as uppercase hexadecimal, so equal OIDs
        /// give equal identifiers within the same process; a hash of 255 gives "FF" and a hash of
        /// -1 gives "FFFFFFFF".
        /// </summary>
        public static string GetUserHashcode(DS.OID userOID)
        {
            return string.Format("{0:X}", userOID.ToStringRepresentation().GetHashCode());
        }
	}
}
