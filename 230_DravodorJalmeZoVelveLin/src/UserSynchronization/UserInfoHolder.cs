/*
 * Builds a cache of account information for users from object properties read through a session,
 * then resolves the organizations, departments, jobs and addresses those users reference into
 * names. Load reads one property row per user and dispatches each column by its position in the
 * tag array. Referenced object OIDs are collected into maps that point back at the infos
 * referencing them. It then walks each department's parent chain to build an OID path, fetches
 * display name, address type and box name for all collected OIDs in one batch, and writes the
 * results back into the cached infos. GetInfo only reads that cache, so it returns null for users
 * that no earlier Load covered.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using Dravodor.TemplateLibrary;
using M = Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging;
using MC = Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
using MCA = Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts.Addressing;
using CP = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using O = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using OS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using V = Dravodor.JalmeZo.ApplicationServer.VersionControl;
using VSchema = Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema;
using MSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using FMS = Dravodor.JalmeZo.VelveLin.FMSchema;
using BLS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using GalviNor = Dravodor.GalviNor.Provider;
using TL = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.VelveLin.Extenders;
using DS;

#endregion // Using Directives

namespace Dravodor.JalmeZo.VelveLin.UserSynchronization
{
    /// <summary>
    /// Объект, который обеспечивает кеширование информации об обьектах с которыми работает VelveLin.
    /// Загружает всю необходимую информацию об объекте по запросу
    /// </summary>
    internal sealed class UserInfoHolder
    {
        #region Construction
        /// <summary>
        /// Создает экземпляр
        /// </summary>
        /// <param name="session">Сессия с которой будут идти запросы(обычно сессия работы от имени учетной записи SYSTEM)</param>
        internal UserInfoHolder(ApplicationServer.ISession session)
        {
            // Every property and parent query made by Load goes through this session.
            _Session = session;
        }
        #endregion // Construction

        #region Public interface
        /// <summary>
        /// Загружает инфомарцию об объектах из сессии, хранит ее в кеше, и затем отдает по запросу из кеша.
        /// </summary>
        /// <param name="userOIDs">Сисок объектов, информацию по которым нужно загрузить</param>
        /// <param name="tags">Таг свойств, которые нужно загрузить</param>
        internal void Load(DS.OID[] userOIDs, DS.TPropertyTag[] tags)
        {
            // The result is positional: row i belongs to userOIDs[i], and column j of each row
            // belongs to tags[j]. All indexing below relies on that alignment.
            DS.ObjectProperty[][] props = _Session.ObjectDataManager.GetProperties(userOIDs, tags);
            // Each of these maps goes from a referenced object's OID to every info that references
            // it. Each referenced object is then queried once, even when many users share it.
            TL.OIDSet<List<GalviNor.Provider.AccountInformation>> companyMap = new TL.OIDSet<List<GalviNor.Provider.AccountInformation>>();
            TL.OIDSet<List<GalviNor.Provider.AccountInformation>> departmentMap = new TL.OIDSet<List<GalviNor.Provider.AccountInformation>>();
            TL.OIDSet<List<GalviNor.Provider.AccountInformation>> jobMap = new TL.OIDSet<List<GalviNor.Provider.AccountInformation>>();
            // An address OID maps to a single info, so if two users list the same address object,
            // the user processed later wins.
            TL.OIDSet<GalviNor.Provider.AccountInformation> addressesMap = new TL.OIDSet<GalviNor.Provider.AccountInformation>();
            for (int iUser = 0; iUser < userOIDs.Length; iUser++)
            {
                GalviNor.Provider.AccountInformation info = new GalviNor.Provider.AccountInformation();
                // The info is cached before it is filled, so a repeated Load of the same user
                // replaces the earlier entry with a fresh object.
                _UserToInfo[userOIDs[iUser]] = info;
                MCA.AddressDescriptor homeAddress = new MCA.AddressDescriptor();
                MCA.AddressDescriptor workAddress = new MCA.AddressDescriptor();
                MCA.AddressDescriptor otherAddress = new MCA.AddressDescriptor();
                // Stays -1 unless the preferred-postal-address property is present. Only the
                // values 1, 2 and 3 select an address below.
                int addressId = -1;
                // The case is chosen by the tag's position cast to GalviNorUpdater.TagsIndex, not
                // by the tag's value. Callers must therefore pass tags in that enum's order, and
                // positions with no matching case fall into default.
                for (int iTag = 0; iTag < tags.Length; iTag++)
                    switch ((GalviNorUpdater.TagsIndex)iTag)
                    {
                        case GalviNorUpdater.TagsIndex.DisplayName:
                            info.DisplayName = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.Description:
                            info.Description = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.FirstName:
                            info.FirstName = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.LastName:
                            info.SurName = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.BusinessPhone:
                            // A returned tag type that differs from the requested one marks a
                            // missing or failed property. In that case the field is left
                            // untouched.
                            if (props[iUser][iTag].PropertyTag.Type == tags[iTag].Type)
                            {
                                string[] phones = props[iUser][iTag].Value.GetMVstrVal();
                                // The multi-valued phone list is joined with the Concat extension.
                                // Unlike the fields read through _GetStrVal, this value is not
                                // filtered.
                                info.Phone = phones.Concat();
                            }
                            break;
                        case GalviNorUpdater.TagsIndex.Department:
                            if (props[iUser][iTag].PropertyTag.Type == tags[iTag].Type)
                            {
                                DS.OID departmentOID = props[iUser][iTag].Value.GetoidVal();
                                List<GalviNor.Provider.AccountInformation> departmentsInfos = null;
                                if (!departmentMap.TryGetValue(departmentOID, out departmentsInfos))
                                    departmentMap[departmentOID] = departmentsInfos = new List<GalviNor.Provider.AccountInformation>();
                                departmentsInfos.Add(info);
                            }
                            break;
                        case GalviNorUpdater.TagsIndex.Position:
                            if (props[iUser][iTag].PropertyTag.Type == tags[iTag].Type)
                            {
                                DS.OID jobOID = props[iUser][iTag].Value.GetoidVal();
                                List<GalviNor.Provider.AccountInformation> jobsInfos = null;
                                if (!jobMap.TryGetValue(jobOID, out jobsInfos))
                                    jobMap[jobOID] = jobsInfos = new List<GalviNor.Provider.AccountInformation>();
                                jobsInfos.Add(info);
                            }
                            break;
                        case GalviNorUpdater.TagsIndex.Office:
                            info.Room = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.Organization:
                            if (props[iUser][iTag].PropertyTag.Type == tags[iTag].Type)
                            {
                                DS.OID companyOID = props[iUser][iTag].Value.GetoidVal();
                                List<GalviNor.Provider.AccountInformation> companysInfos = null;
                                if (!companyMap.TryGetValue(companyOID, out companysInfos))
                                    companyMap[companyOID] = companysInfos = new List<GalviNor.Provider.AccountInformation>();
                                companysInfos.Add(info);
                            }
                            break;
                        case GalviNorUpdater.TagsIndex.PR_HOME_ADDRESS_CITY:
                            homeAddress.Locality = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PR_HOME_ADDRESS_STREET:
                            homeAddress.Street = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PR_HOME_ADDRESS_COUNTRY:
                            homeAddress.Country = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PR_HOME_ADDRESS_POSTAL_CODE:
                            homeAddress.PostalCode = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PR_HOME_ADDRESS_STATE_OR_PROVINCE:
                            homeAddress.Region = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PR_OTHER_ADDRESS_CITY:
                            otherAddress.Locality = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PR_OTHER_ADDRESS_STREET:
                            otherAddress.Street = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PR_OTHER_ADDRESS_COUNTRY:
                            otherAddress.Country = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PR_OTHER_ADDRESS_POSTAL_CODE:
                            otherAddress.PostalCode = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PR_OTHER_ADDRESS_STATE_OR_PROVINCE:
                            otherAddress.Region = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.Addresses:
                            if (props[iUser][iTag].PropertyTag.Type == tags[iTag].Type)
                            {
                                // Every OID in the multi-valued address property is registered
                                // against this user.
                                DS.OID[] addressesOID = props[iUser][iTag].Value.GetMVoidVal();
                                for (int iAddress = 0; iAddress < addressesOID.Length; iAddress++)
                                    addressesMap[addressesOID[iAddress]] = info;
                            }
                            break;
                        case GalviNorUpdater.TagsIndex.PidLidPostalAddressId:
                            if (props[iUser][iTag].PropertyTag.Type == tags[iTag].Type)
                            {
                                // Records which of the three address descriptors becomes the
                                // user's postal address. It is applied only after all tags are
                                // read.
                                addressId = props[iUser][iTag].Value.GetlVal();
                            }
                            break;
                        case GalviNorUpdater.TagsIndex.PidLidHomeAddress:
                            homeAddress.FullAddress = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PidLidWorkAddress:
                            workAddress.FullAddress = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PidLidOtherAddress:
                            otherAddress.FullAddress = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PidLidWorkAddressCity:
                            workAddress.Locality = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PidLidWorkAddressStreet:
                            workAddress.Street = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PidLidWorkAddressCountry:
                            workAddress.Country = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PidLidWorkAddressPostalCode:
                            workAddress.PostalCode = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        case GalviNorUpdater.TagsIndex.PidLidWorkAddressState:
                            workAddress.Region = _GetStrVal(props[iUser][iTag], tags[iTag]);
                            break;
                        default:
                            break;
                    }
                // This step runs after the tag loop because the parts of each address come from
                // scattered tag positions. For example, addressId 2 copies the collected work
                // address fields into info.
                switch (addressId)
                {
                    case 1:
                        _ApplyAddress(info, homeAddress);
                        break;
                    case 2:
                        _ApplyAddress(info, workAddress);
                        break;
                    case 3:
                        _ApplyAddress(info, otherAddress);
                        break;
                    default:
                        break;
                }
            }

            // The union of every referenced OID: companies, departments, jobs and addresses.
            // Department parents are added later, so one batch query can fetch names for all of
            // them.
            TL.OIDSet departmentOIDSet = new TL.OIDSet();
            departmentOIDSet.FillDictionary(companyMap.GetKeyArray());
            departmentOIDSet.FillDictionary(departmentMap.GetKeyArray());
            departmentOIDSet.FillDictionary(jobMap.GetKeyArray());
            departmentOIDSet.FillDictionary(addressesMap.GetKeyArray());

            TL.OIDSet<string> oidToPath = new TL.OIDSet<string>();
            TL.OIDSet parentsOIDSet = new TL.OIDSet();
            StringBuilder pathBuilder = new StringBuilder(1024);
            // For each department, climbs the parent chain to build a slash-separated path of OID
            // strings. Example: department D under P1 under P2 under the dictionary folder yields
            // "P2/P1/D", with the root folder itself left out.
            foreach (KeyValuePair<DS.OID, List<GalviNor.Provider.AccountInformation>> kvp in departmentMap) // for departments
            {
                // Tracks the OIDs visited on this department's climb. A repeated OID means a
                // cycle, which empties the path and stops the climb instead of looping forever.
                TL.OIDSet departmentLocationOIDSet = new TL.OIDSet(); // for detect loops
                pathBuilder.Length = 0;
                pathBuilder.Append(kvp.Key.ToStringRepresentation());

                DS.OID currOIDForGetParent = kvp.Key;
                departmentLocationOIDSet.Clear();
                while (true)
                {
                    if (departmentLocationOIDSet.ContainsKey(currOIDForGetParent))
                    {
                        pathBuilder.Length = 0;
                        break;
                    }
                    departmentLocationOIDSet.Add(new DS.OID[] { currOIDForGetParent });
                    // Asks for parents through the department-children property. Only the first
                    // parent returned is followed.
                    DS.OID[] parents = _Session.ObjectDataManager.GetParents(new DS.OID[] { currOIDForGetParent }, new DS.TPropertyTag[] { BLS.Department.Attributes.Departments.Tag }, default(DS.TableRestriction), true, true);
                    // A department with no parent gets an empty path, and later no location
                    // string.
                    if (parents == null || parents.Length == 0)
                    {
                        pathBuilder.Length = 0;
                        break;
                    }
                    DS.OID parent = parents[0];
                    // Reaching the department dictionary folder ends the climb normally and keeps
                    // the path built so far.
                    if (parent.IsEquals(BLS.DepartmentDictionary.Folder.OID)) // reached root
                        break;
                    pathBuilder.Insert(0, parent.ToStringRepresentation() + "/");
                    // This set is shared across all departments, so it accumulates the parents of
                    // every department processed so far.
                    parentsOIDSet.Add(new DS.OID[] { parent });
                    currOIDForGetParent = parent;
                }
                // Adds the collected parents to the query set so that their display names come
                // back in the same batch as the directly referenced objects.
                departmentOIDSet.FillDictionary(TL.Extensions.GetKeyArray(parentsOIDSet));
                string path = pathBuilder.ToString();
                // The path is empty when a cycle or a missing parent was found. An empty path is
                // skipped when location strings are built.
                oidToPath[kvp.Key] = path;               
            }

            // With nothing referenced, the infos keep only their directly read fields.
            if (departmentOIDSet.Count == 0)
                return;

            DS.OID[] keys = departmentOIDSet.GetKeyArray();

            // Each result row holds three columns in this order: display name at index 0, address
            // type at index 1 and box name at index 2. The checks below index them by those
            // positions.
            DS.ObjectProperty[][] objectProps = _Session.ObjectDataManager.GetProperties(keys, new DS.TPropertyTag[] { OS.PropertyTags.DisplayName, MSchema.Address.PR_ADDR_TYPE, FMS.Address.Attributes.BoxName.Tag });
            TL.OIDSet<string> nameMap = new TL.OIDSet<string>();
            // Maps every queried OID, parents included, to its display name, or to an empty string
            // when the name is absent. It is used to turn department paths into readable names.
            for (int index = 0; index < objectProps.Length; index++)
                nameMap[keys[index]] = objectProps[index] != null && objectProps[index][0].PropertyTag.Type == OS.PropertyTags.DisplayName.Type ? objectProps[index][0].Value.GetstrVal() : string.Empty;
            for (int iObjectProps = 0; iObjectProps < keys.Length; iObjectProps++)
            {
                // A null row means no properties came back for this object, so none of the maps
                // are updated for it.
                if (objectProps[iObjectProps] == null)
                    continue;
                string name = string.Empty;
                if (objectProps[iObjectProps][0].PropertyTag.Type == OS.PropertyTags.DisplayName.Type)
                    name = objectProps[iObjectProps][0].Value.GetstrVal();

                List<GalviNor.Provider.AccountInformation> infos = null;
                // The same OID can appear in several maps, for example as a company for one user
                // and a department for another. Each map is checked independently.
                if (companyMap.TryGetValue(keys[iObjectProps], out infos))
                    for (int iInfo = 0; iInfo < infos.Count; iInfo++)
                        infos[iInfo].Organization = _RemoveInvalidChars(name);

                if (departmentMap.TryGetValue(keys[iObjectProps], out infos))
                {
                    if (infos == null)
                        continue;
                    StringBuilder departmentBuilder = new StringBuilder(1024);
                    for (int iInfo = 0; iInfo < infos.Count; iInfo++)
                    {
                        // The department's own name is filtered. Path element names taken from
                        // nameMap below are not.
                        infos[iInfo].Department = _RemoveInvalidChars(name);
                        string path = string.Empty;
                        if (oidToPath.TryGetValue(keys[iObjectProps], out path))
                        {
                            if (!string.IsNullOrEmpty(path))
                            {
                                departmentBuilder.Length = 0;
                                // Turns the stored OID-string path back into OIDs so that each
                                // element's name can be looked up.
                                string[] parsedPath = path.Split('/');
                                for (int iElem = 0; iElem < parsedPath.Length; iElem++)
                                {
                                    DS.OID departmentParentOID = ApplicationServer.Converters.OID.FromString(parsedPath[iElem]);
                                    string departmentName = string.Empty;
                                    // If any element lacks a name, the whole location string
                                    // becomes empty rather than partial. Example: "P2/P1/D" with
                                    // names Head, Sales and East yields "Head/Sales/East".
                                    if (!nameMap.TryGetValue(departmentParentOID, out departmentName) || string.IsNullOrEmpty(departmentName))
                                    {
                                        departmentBuilder.Length = 0;
                                        break;
                                    }
                                    if (departmentBuilder.Length != 0)
                                        departmentBuilder.Append("/");
                                    departmentBuilder.Append(departmentName);
                                }
                                // This is assigned even when the builder was emptied, so an
                                // unresolved path clears any location string.
                                infos[iInfo].DepartmentLocationString = departmentBuilder.ToString();
                            }
                        }
                    }
                }

                if (jobMap.TryGetValue(keys[iObjectProps], out infos))
                    for (int iInfo = 0; iInfo < infos.Count; iInfo++)
                        infos[iInfo].Job = _RemoveInvalidChars(name);

                // Objects whose address-type column is missing have no box name to contribute, so
                // the rest of this iteration is skipped.
                if (objectProps[iObjectProps][1].PropertyTag.Type != MSchema.Address.PR_ADDR_TYPE.Type)
                    continue;
                string addType = objectProps[iObjectProps][1].Value.GetstrVal();
                // Only addresses whose type equals "FMAIL", compared case-insensitively, supply a
                // box name.
                if (string.Compare(addType, "FMAIL", true) != 0)
                    continue;
                if (objectProps[iObjectProps][2].PropertyTag.Type == FMS.Address.Attributes.BoxName.Tag.Type)
                {
                    string boxName = objectProps[iObjectProps][2].Value.GetstrVal();
                    GalviNor.Provider.AccountInformation info = null;
                    // Sets the Name of the user that listed this address object. The box name is
                    // stored without filtering.
                    if (addressesMap.TryGetValue(keys[iObjectProps], out info))
                        info.Name = boxName;
                }
            }
        }
        #endregion // Public interface
        #region Internal routines
        /// <summary>
        /// Copies the chosen address descriptor into the account fields, filtering each value. Load
        /// calls it at most once per user, after all tags are read.
        /// </summary>
        private void _ApplyAddress(GalviNor.Provider.AccountInformation ai, MCA.AddressDescriptor address)
        {
            ai.PostAddress = _RemoveInvalidChars(address.FullAddress);
            ai.City = _RemoveInvalidChars(address.Locality);
            ai.Street = _RemoveInvalidChars(address.Street);
            ai.Country = _RemoveInvalidChars(address.Country);
            ai.PostIndex = _RemoveInvalidChars(address.PostalCode);
            ai.Region = _RemoveInvalidChars(address.Region);
        }


        /// <summary>
        /// The callback receives the stored value, its OID and the display name fetched for it.
        /// </summary>
        private delegate void ExtractDisplayNamesDelegate<T>(T ai, DS.OID oid, string displayName);

        /// <summary>
        /// Fetches display names for all keys in one query and invokes the action once per key. A
        /// key is skipped when its row is null, its name property has the wrong type, the key is
        /// not found, or the action is null.
        /// </summary>
        private void _ExtractDisplayNames<T>(TL.OIDSet<T> oidsToQuery, ExtractDisplayNamesDelegate<T> action)
        {
            DS.OID[] keys = oidsToQuery.GetKeyArray();
            DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(keys, new DS.TPropertyTag[] { OS.PropertyTags.DisplayName });
            for (int i = 0; i < keys.Length; i++)
            {
                if (properties[i] == null)
                    continue;
                if (properties[i][0].PropertyTag.Type != OS.PropertyTags.DisplayName.Type)
                    continue;
                T value = default(T);
                if (!oidsToQuery.TryGetValue(keys[i], out value))
                    continue;
                if (action == null)
                    continue;
                action(value, keys[i], properties[i][0].Value.GetstrVal());
            }
        }
        /// <summary>
        /// Returns the filtered string when the returned property type matches the requested tag,
        /// and an empty string otherwise.
        /// </summary>
        private string _GetStrVal(DS.ObjectProperty prop, DS.TPropertyTag tag)
        {
            return _RemoveInvalidChars(prop.PropertyTag.Type == tag.Type ? prop.Value.GetstrVal() : string.Empty);
        }

        /// <summary>
        /// Shared by all instances and filled once by the static constructor.
        /// </summary>
        private static TL.Set<char> _InvalidCharacterSet;
        static UserInfoHolder()
        {
            _InvalidCharacterSet = new TL.Set<char>();
            // Starts from the platform's invalid file-name characters, then adds separators,
            // whitespace controls and brackets.
            _InvalidCharacterSet.FillDictionary(System.IO.Path.GetInvalidFileNameChars());
            _InvalidCharacterSet.Add(new char[] { ';', '=', '@', '%', '\r', '\n', '\t', '-', '[', ']' });
        }

        /// <summary>
        /// Copies every character not found in the invalid set. For example, "Sales-East;1" becomes
        /// "SalesEast1". The value must not be null, because its Length is read first.
        /// </summary>
        private string _RemoveInvalidChars(string value)
        {
            StringBuilder bld = new StringBuilder(value.Length);

            foreach (char ch in value)
                if (_InvalidCharacterSet.ContainsKey(ch))
                    continue;
                else
                    bld.Append(ch);

            return bld.ToString();
        }
        /// <summary>
        /// Returns the info cached by Load for this user, or null if the user was never loaded.
        /// </summary>
        internal GalviNor.Provider.AccountInformation GetInfo(DS.OID userOID)
        {
            GalviNor.Provider.AccountInformation info = null;
            _UserToInfo.TryGetValue(userOID, out info);
            return info;
        }
        /// <summary>
        /// The user cache keyed by user OID. Load writes it and GetInfo reads it.
        /// </summary>
        private TL.OIDSet<GalviNor.Provider.AccountInformation> _UserToInfo = new TL.OIDSet<GalviNor.Provider.AccountInformation>();
        private ApplicationServer.ISession _Session;
        #endregion Internal routines
    }
}
