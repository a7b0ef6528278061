/*
 * Keeps a FAB address book file in step with one domain's user objects. On each user object it
 * stores a hash code of that user's FAB record, so later passes can spot changed records.
 * Initialize must run first: it opens the file, sets fixed header values and builds an in-memory
 * index from e-mail address to record. Create, update and remove calls edit records, save the file
 * and rebuild that index, while SynchronizeAllUsers compares the whole user list with the file in
 * one pass. Users and records are matched through the identifier that
 * JalmeZoUserConverter.GetUserHashcode derives from each user OID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;

using Dravodor.FAB.Management;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema;
using Dravodor.TemplateLibrary;
using OID = DS.OID;

namespace Dravodor.FAB.NorleDex.ServerAddressBook
{
    internal class ServerAddressBookManager: IServerAddressBookManager
    {
        #region Private Fields

        private IObjectDataManager _Obj;
        private IUserManagment _UserManagment;
        private FABFile _FabFile;
        /// <summary>
        /// Maps each non-empty address in the file to the record that holds it; if two records
        /// share an address, the later one in file order wins. Only Initialize and each save
        /// rebuild it, so it lags behind unsaved edits.
        /// </summary>
        private readonly Dictionary<String, Record> _AddressDictionary = new Dictionary<string, Record>() ;
        private readonly String _DomainName;

        #endregion Private Fields

        #region Public Constructors

        public ServerAddressBookManager(IObjectDataManager obj, IUserManagment userManagment, String domainName)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
            _UserManagment = userManagment ?? throw new ArgumentNullException("userManagment");
            if (String.IsNullOrEmpty(domainName))
            {
                throw new ArgumentException("domainName IsNullOrEmpty", "domainName");
            }

            _DomainName = domainName;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Opens the file at fabFilePath and overwrites its header values with fixed ones. The
        /// description and HSA come from the domain name given to the constructor: for example,
        /// domain "corp" gives DSC "Auto generated (corp)" and HSA "corp".
        /// </summary>
        public void Initialize(String fabFilePath)
        {
            string domainName = _DomainName;
            _FabFile = new FABFile(fabFilePath);

            _FabFile.SetHeaderValue("ADDRTYPE", "SMTP");

            // DSC, HSA - not include company
            _FabFile.SetHeaderValue("DSC", string.Format("Auto generated ({0})", domainName));
            _FabFile.SetHeaderValue("HSA", domainName);

            _FabFile.SetHeaderValue("TYPE", "NODEUSERS");
            _FabFile.SetHeaderValue("VERSION", "5");
            _ReloadAddressDictionary();
        }

        /// <summary>
        /// Clears and refills the address index from the file's current records, skipping records
        /// with no addresses and empty address strings.
        /// </summary>
        private void _ReloadAddressDictionary()
        {
            _AddressDictionary.Clear();
            foreach (Record record in _FabFile.Records)
            {
                if (record.Addresses != null && record.Addresses.Length > 0)
                {
                    foreach (var item in record.Addresses)
                    {
                        if (!String.IsNullOrEmpty(item))
                        {
                            _AddressDictionary[item] = record;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a FAB record for each given user, saves the file, then writes each record's hash
        /// code onto its user object. Throws if no OIDs are given or if Initialize has not run.
        /// </summary>
        public void CreateUsers(params OID[] userOIDs)
        {
            if ((userOIDs == null) || (userOIDs.Length == 0))
            {
                throw new ArgumentNullException("userOIDs");
            }

            if (_FabFile == null)
            {
                throw new Exception("ServerAddressBookManager is not initialized");
            }

            Record[] records = _AddUsersOIDToFabFile(userOIDs);

            // Saving comes before the hash codes are written, so if the save throws, no user
            // object is stamped.
            _SaveFabFile();

            _SaveHasheCodes(userOIDs, records);
        }

        private void _SaveFabFile()
        {
            _FabFile.Save();
            _ReloadAddressDictionary();
        }

        /// <summary>
        /// Looks up any existing record for each user by its derived identifier. It passes these to
        /// FillFABRecord lined up index by index with the OIDs, and adds every returned record to
        /// the file. The returned array must match userOIDs in length, which _SaveHasheCodes
        /// checks.
        /// </summary>
        private Record[] _AddUsersOIDToFabFile(OID[] userOIDs)
        {
            Record[] records = JalmeZoUserConverter.FillFABRecord(_Obj,
                                        userOIDs,
                                        userOIDs.Select(item => _FabFile.FindRecordByIndetificator(JalmeZoUserConverter.GetUserHashcode(item))).ToArray());
            foreach (var item in records)
            {
                _FabFile.AddRecord(item);
            }
            return records;
        }

        /// <summary>
        /// For each index i, writes one property under Hashcode.Tag holding
        /// records[i].GetHashCode() as upper-case hex: 255 becomes "FF" and -1 becomes "FFFFFFFF".
        /// SynchronizeAllUsers later compares this text with a freshly computed value. All users
        /// are updated in a single SetProperties call.
        /// </summary>
        private void _SaveHasheCodes(OID[] userOIDs, Record[] records)
        {
            if ((userOIDs == null) || (userOIDs.Length == 0))
            {
                throw new ArgumentNullException("userOIDs");
            }

            if ((records == null) || (records.Length == 0))
            {
                throw new ArgumentNullException("records");
            }

            if (userOIDs.Length != records.Length)
            {
                throw new ArgumentException("userOIDs.Length != records.Length", "userOIDs");
            }

            List<ObjectProperty[]> objProps = new List<ObjectProperty[]>();
            for (int i = 0; i < records.Length; i++)
            {
                objProps.Add(new ObjectProperty[]
                             {
                                 ObjectPropertyBuilder.Create(string.Format("{0:X}", records[i].GetHashCode()), Hashcode.Tag)
                             });
            }

            _Obj.SetProperties(userOIDs, objProps.ToArray());
        }

        /// <summary>
        /// Refreshes the records of the given users that still exist. OIDs that GetExistance
        /// reports as missing are dropped, and if none remain the method returns without saving.
        /// Records flagged NeedRemove that have addresses are taken out of the file, and hash codes
        /// are then written for every remaining OID, including those whose records were removed.
        /// </summary>
        public void UpdateUsers(params OID[] userOIDs)
        {
            if ((userOIDs == null) || (userOIDs.Length == 0))
            {
                throw new ArgumentNullException("userOIDs");
            }

            if (_FabFile == null)
            {
                throw new Exception("ServerAddressBookManager is not initialized");
            }

            // Existances is read by position, with one flag for each entry of userOIDs.
            var Existances = _Obj.GetExistance(userOIDs);
            var list = new List<OID>();
            for (var i = 0; i < userOIDs.Length; i++)
            {
                if (Existances[i])
                {
                    list.Add(userOIDs[i]);
                }
            }
            var userOids = list.ToArray();

            if (userOids == null || userOids.Length == 0)
            {
                return;
            }

            userOIDs = userOids;

            Record[] records = JalmeZoUserConverter.FillFABRecord(_Obj,
                                                               userOIDs,
                                                               userOIDs.Select(item => _FabFile.FindRecordByIndetificator(JalmeZoUserConverter.GetUserHashcode(item))).ToArray());
            foreach (var item in records)
            {
                if (item.NeedRemove && item.Addresses != null)
                {
                    _FabFile.RemoveRecord(item);
                }
            }

            _SaveFabFile();

            _SaveHasheCodes(userOIDs, records);

        }

        /// <summary>
        /// Removes each user's record by its derived identifier and saves; the hash code property
        /// on the user object is left unchanged.
        /// </summary>
        public void RemoveUsers(params OID[] userOIDs)
        {
            if ((userOIDs == null) || (userOIDs.Length == 0))
            {
                throw new ArgumentNullException("userOIDs");
            }

            if (_FabFile == null)
            {
                throw new Exception("ServerAddressBookManager is not initialized");
            }

            foreach (var item in userOIDs)
            {
                _FabFile.RemoveRecordByHashcode(JalmeZoUserConverter.GetUserHashcode(item));
            }

            _SaveFabFile();
        }

        /// <summary>
        /// Reconciles the file with the full user list from IUserManagment. Records of users no
        /// longer listed are removed, new users with an address hierarchy get records, and existing
        /// users whose stored hash code is absent or differs get refilled. Initialize must have
        /// run, since _FabFile is used here without a check, and the file is saved only if
        /// something changed. Example: users A and B, file records for B and C; A is new, B is
        /// checked, and C's record is removed.
        /// </summary>
        public void SynchronizeAllUsers()
        {
            bool changed = false;
            // Получаем существующие записи
            Dictionary<String, Record> recordsDictionary = new Dictionary<string, Record>();
            foreach (var item in _FabFile.Records)
            {
                recordsDictionary[item.UserIdentifier] = item;
            }

            // Создаем словарь существующих пользователей
            var usersSet = new Dictionary<String, OID>();

            // Both dictionaries act as OID sets, with values always null, and compare keys with
            // the OID equality comparer rather than default equality.
            var newObjects = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            var existingObjects = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            foreach (OID item in _UserManagment.Users)
            {
                String hash = JalmeZoUserConverter.GetUserHashcode(item);
                usersSet[hash] = item;
                // A user whose identifier already has a record goes into existingObjects,
                // otherwise into newObjects.
                if (recordsDictionary.ContainsKey(hash))
                {
                    existingObjects[item] = null;
                }
                else
                {
                    newObjects[item] = null;
                }
            }

            // Удаляем лишние записи
            foreach (var item in recordsDictionary)
            {
                if (!usersSet.ContainsKey(item.Key))
                {
                    _FabFile.RemoveRecord(item.Value);
                    changed = true;
                }
            }

            var newObjectRecords = new Dictionary<OID, Record>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            if (newObjects.Count > 0)
            {
                var userOIDs = Sets.GetKeyArray(newObjects);
                // Ищем новые записи
                var displayName_Addresses = _Obj.GetProperties(userOIDs, new TPropertyTag[] { ObjectWithAddresses.AddressHierarchyTag });
                var userOIDs1 = new List<OID>();
                // Only users whose first returned property has the address hierarchy tag's type
                // get records; any other discriminator skips the user.
                for (var i = 0; i < displayName_Addresses.Length; i++)
                {
                    if (displayName_Addresses[i][0].Value.Discriminator == ObjectWithAddresses.AddressHierarchyTag.Type)
                    {
                        userOIDs1.Add(userOIDs[i]);
                    }
                }

                if (userOIDs1.Count > 0)
                {
                    var records1 = _AddUsersOIDToFabFile(userOIDs1.ToArray());
                    changed = true;
                    for (int i = 0; i < userOIDs1.Count; i++)
                    {
                        newObjectRecords[userOIDs1[i]] = records1[i];
                    }
                }
            }

            if (existingObjects.Count > 0)
            {
                var userOIDs = Sets.GetKeyArray(existingObjects);

                var objects = _Obj.GetProperties(userOIDs, new TPropertyTag[] { Hashcode.Tag });

                var userOIDs2 = new Dictionary<OID, Record>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                for (var i = 0; i < userOIDs.Length; i++)
                {
                    // Users without exactly one returned property are skipped and keep their
                    // record untouched. If the property's type is not the hash code tag's type,
                    // hash stays empty and the record counts as changed.
                    if (objects[i] != null && objects[i].Length == 1)
                    {
                        var hash = string.Empty;
                        if (objects[i][0].Value.Discriminator == Hashcode.Tag.Type)
                        {
                            hash = objects[i][0].Value.GetstrVal();
                        }
                        var record = _FabFile.FindRecordByIndetificator(JalmeZoUserConverter.GetUserHashcode(userOIDs[i]));
                        var hashCode = string.Format("{0:X}", record.GetHashCode());
                        //значит запись в FAB-файле была изменена
                        if (string.IsNullOrEmpty(hash) || string.CompareOrdinal(hash, hashCode) != 0)
                        {
                            userOIDs2[userOIDs[i]] = record;
                        }
                    }
                }

                if (userOIDs2.Count > 0)
                {
                    userOIDs = Sets.GetKeyArray(userOIDs2);
                    // Refills the changed records. Those marked NeedRemove are removed from the
                    // file but still get their hash code written below.
                    var records2 = JalmeZoUserConverter.FillFABRecord(_Obj, Sets.GetKeyArray(userOIDs2), Sets.GetValueArray(userOIDs2));
                    changed = true;
                    for (int i = 0; i < userOIDs.Length; i++)
                    {
                        if (records2[i].NeedRemove)
                        {
                            _FabFile.RemoveRecord(records2[i]);
                        }
                        newObjectRecords[userOIDs[i]] = records2[i];
                    }
                }
            }

            // Записываем хэш-коды в объекты
            if (newObjectRecords.Count > 0)
            {
                // Hash codes are written to the user objects before the file is saved, the reverse
                // of the order in CreateUsers.
                _SaveHasheCodes(Sets.GetKeyArray(newObjectRecords), Sets.GetValueArray(newObjectRecords));
            }

            if (changed)
            {
                // Saving also rebuilds the address index.
                _SaveFabFile();
            }
        }

        public bool IsAddressExist(string address)
        {
            // An exact, case-sensitive lookup in the address index, so the answer reflects the
            // file as of the last Initialize or save.
            return _AddressDictionary.ContainsKey(address);
        }

        #endregion
    }
}
