/*
 * Brings an address book's stored contacts in line with the records of a FAB file, but only when
 * the file's size or MD5 hash differs from what the address book last recorded. Update matches
 * contacts to records by comparing each contact's email address with each record's first address.
 * It then updates changed contacts, adds contacts for new records and removes contacts that are no
 * longer present. New contacts not found in the server address book are registered with department
 * locations and linked as children of the address books storage object. Finally the file's size
 * and hash are saved and copied onto the address book, so the same file is skipped next time.
 */
using DS;
using Dravodor.FAB.NorleDex.Contact;
using Dravodor.FAB.NorleDex.Department;
using Dravodor.FAB.NorleDex.ServerAddressBook;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.TemplateLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;


namespace Dravodor.FAB.NorleDex.AddressBook
{
    class AddressBookUpdater : IAddressBookUpdater
    {
        private readonly IServerAddressBookManager _ServerAddressBookManager;
        private readonly ObjectDataManagment.IObjectDataManager _Obj;
        private readonly IContactManager _ContactManager;
        private readonly IContactRemover _ContactRemover;
        private readonly TraceSource _Trace;
        private readonly ILocationDepartmentManagement _LocationDepartmentManagement;
        private readonly ISynchronizedDataSaver _SynchronizedDataSaver;

        /// <summary>
        /// Parent object that new contacts are attached to as children; the constructor rejects an
        /// empty or unspecified value so AddChildren never receives one.
        /// </summary>
        private DS.OID _AddressBooksStorageID;

        public AddressBookUpdater(IServerAddressBookManager serverAddressBookManager, ObjectDataManagment.IObjectDataManager obj, IContactManager contactManager, IContactRemover contactRemover, ISynchronizedDataSaver synchronizedDataSaver, System.Diagnostics.TraceSource trace, ILocationDepartmentManagement locationDepartmentManagement, DS.OID addressBooksStorageID)
        {
            _ServerAddressBookManager = serverAddressBookManager ?? throw new ArgumentNullException("serverAddressBookManager");
            _Obj = obj ?? throw new ArgumentNullException("obj");
            _ContactManager = contactManager ?? throw new ArgumentNullException("contactManager");
            _ContactRemover = contactRemover ?? throw new ArgumentNullException("contactRemover");
            _SynchronizedDataSaver = synchronizedDataSaver ?? throw new ArgumentNullException("synchronizedDataSaver");
            _Trace = trace ?? throw new ArgumentNullException("trace");
            _LocationDepartmentManagement = locationDepartmentManagement ?? throw new ArgumentNullException("locationDepartmentManagement");
            if (addressBooksStorageID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException("addressBooksStorageID.IsEmptyOrUnspecified", "addressBooksStorageID");
            }
            _AddressBooksStorageID = addressBooksStorageID;
        }
        /// <summary>
        /// Reports a change when the sizes differ or the hashes differ ignoring case; for example,
        /// size 1024 on both sides with hashes "AB12" and "ab12" needs no update.
        /// </summary>
        private bool _IsNeedToUpdate(AddressBook addressBook, Management.FABFile fabFile)
        {
            var needUpdate = (fabFile.Size != addressBook.Size) || (string.Compare(fabFile.FileMD5Hash, addressBook.Hashcode, StringComparison.OrdinalIgnoreCase) != 0);

            return needUpdate;
        }


        /// <summary>
        /// Moves contacts whose department location string changed: each pair whose stored location
        /// differs ordinally from the record's is collected, mapping the original contact to a
        /// clone that carries the new location.
        /// </summary>
        private void _UpdateContactLocationInDepartments(Dictionary<ContactSimpleData, Management.Record> contactToRecordsForUpdate, Department.ILocationDepartmentManagement locationDepartmentManagement)
        {
            var contactsToUpdate = new Dictionary<ContactSimpleData, ContactSimpleData>();

            foreach (var item in contactToRecordsForUpdate)
            {
                if (string.CompareOrdinal(item.Key.DepartmentLocationString, item.Value.DepartmentLocationString) != 0)
                {
                    _Trace.TraceInformation("_UpdateContactLocationInDepartments: '{0}' != '{1}'", item.Key.DepartmentLocationString, item.Value.DepartmentLocationString);
                    // Cloning keeps the original key unchanged, so the removal below still passes
                    // the location each contact was registered under, while the clones carry the
                    // new one.
                    var contactForUpdate = item.Key.Clone();
                    contactForUpdate.DepartmentLocationString = item.Value.DepartmentLocationString;

                    contactsToUpdate[item.Key] = contactForUpdate;
                }
            }
                        
            // When no location changed, department management is not called at all.
            if (contactsToUpdate.Count == 0)
            {
                return;
            }
            var oldContacts = contactsToUpdate.GetKeyArray();
            // Old entries are removed before the clones are added.
            locationDepartmentManagement.RemoveContacts(oldContacts);
            var newContacts = contactsToUpdate.GetValueArray();
            locationDepartmentManagement.AddContacts(newContacts);
        }

        public void Update(AddressBook addressBook, Management.FABFile fabFile)
        {
            // An unchanged file leaves contacts, departments and the stored sync data untouched.
            if (!_IsNeedToUpdate(addressBook, fabFile))
            {
                return;
            }
            _Trace.TraceInformation("AddressBookUpdater.Update: {0}", fabFile.FilePath);

                        // Contacts are indexed by email address; if two share an address, the
                        // later one wins and only it can be matched to a record.
                        var contactsInDoc = _ContactManager.LoadAllContactSimpleData(addressBook.ID);
                        var contactsInFosDocDictionaryByAdress = new Dictionary<string, ContactSimpleData>();
            var contactsToAdd = new List<ContactSimpleData>();

            foreach (var contactSimpleData in contactsInDoc)
            {
                // A contact without an email address can never match a record, so it is queued in
                // contactsToAdd, which holds the contacts to be removed.
                if(string.IsNullOrEmpty(contactSimpleData.EmailAddress))
                {
                    contactsToAdd.Add(contactSimpleData);
                    continue;
                }
                contactsInFosDocDictionaryByAdress[contactSimpleData.EmailAddress] = contactSimpleData;
                _Trace.TraceInformation("AddressBookUpdater.Update - contactInJalmeZo:{0}", contactSimpleData.EmailAddress);
            }

                        // Records are indexed by their first address only; any later addresses on
                        // a record play no part in matching.
                        var recordsInFABDictionaryByAdress = new Dictionary<string, Management.Record>();

                        var records = fabFile.Records;
                        var recordsToRemove = new List<Management.Record>();
                        var recordsToAdd = new List<Management.Record>();
                        var contactToRecordsForUpdate = new Dictionary<ContactSimpleData, Management.Record>();

            // With no records nothing is added or updated, and the second pass queues every
            // contact for removal, so an empty file empties the address book.
            if (records != null && records.Count() > 0)
            {
                foreach (var record in records)
                {
                    // A record without any address is skipped entirely: it neither creates a
                    // contact nor keeps an existing one.
                    if (record.Addresses != null && record.Addresses.Length > 0)
                    {
                        var address = record.Addresses[0];
                        recordsInFABDictionaryByAdress[address] = record;
                        ContactSimpleData contactSimpleData;
                        var isHave = contactsInFosDocDictionaryByAdress.TryGetValue(address, out contactSimpleData);
                        if (isHave)
                        {
                            // A matched contact is updated only when its stored HashData differs
                            // from the record's GetHashCode value.
                            var hashcode = record.GetHashCode();
                            var isHashcodesEqual = contactSimpleData.HashData == hashcode;
                            if (!isHashcodesEqual)
                            {
                                                                contactToRecordsForUpdate[contactSimpleData] = record;
                                _Trace.TraceInformation("AddressBookUpdater.Update - contactToRecordsForUpdate added contactSimpleData: '{0}' will be updated to: '{1}'", contactSimpleData.DepartmentLocationString, record.DepartmentLocationString);
                            }
                        }
                        else
                        {
                                                        // An address with no stored contact means the record
                                                        // is new and will get a contact.
                                                        _Trace.TraceInformation("AddressBookUpdater.Update - recordsToAdd:{0}", address);
                            recordsToAdd.Add(record);
                        }
                    }
                }
            }

            // In the second pass over the stored contacts, any contact whose email address is
            // absent from the file's records is queued for removal.
            foreach (var contactSimpleData in contactsInDoc)
            {
                                if (string.IsNullOrEmpty(contactSimpleData.EmailAddress) )
                {
                    contactsToAdd.Add(contactSimpleData);
                    continue;
                }
                var isInNewList = recordsInFABDictionaryByAdress.ContainsKey(contactSimpleData.EmailAddress);
                if (!isInNewList)
                {
                    contactsToAdd.Add(contactSimpleData);
                }
            }

                        // Contact data is updated first, then department registrations are moved
                        // for the contacts whose location string changed.
                        if (contactToRecordsForUpdate.Count > 0)
            {
                _ContactManager.UpdateContacts(contactToRecordsForUpdate.GetKeyArray(), contactToRecordsForUpdate.GetValueArray());
                _UpdateContactLocationInDepartments(contactToRecordsForUpdate, _LocationDepartmentManagement);
            }
            // contactsToAdd holds the contacts being removed, so its count is the removal count;
            // recordsToAdd gives the add count.
            var contactsToRemoveCount = contactsToAdd.Count;
            var contactsToAddCount = recordsToAdd.Count;

                        // The guard is needed because _AddContacts throws on an empty array.
                        if (contactsToAddCount > 0)
            {
                _AddContacts(addressBook.ID, recordsToAdd.ToArray(), _LocationDepartmentManagement);
            }

                        if (contactsToRemoveCount > 0)
            {
                _ContactRemover.RemoveContacts(_LocationDepartmentManagement, addressBook.ID, contactsToAdd.ToArray());
            }

            // Saving comes last, so if any earlier step throws, the stored size and hash stay old
            // and a later Update with the same file still sees a difference.
            _SynchronizedDataSaver.SaveSynchronizedData(addressBook.ID, fabFile);
            addressBook.Hashcode = fabFile.FileMD5Hash;
            addressBook.Size = fabFile.Size;
            _Trace.TraceInformation("AddressBookUpdater.Update done - added:{0}, removed:{1}", contactsToAddCount, contactsToRemoveCount);
        }

        /// <summary>
        /// Returns true only for a record with no UserIdentifier whose first address exists in the
        /// server address book. A record with a UserIdentifier always yields false and is therefore
        /// registered.
        /// </summary>
        private bool _IsContentAddressInCurrentServer(Management.Record record)
        {
            var email = record.UserIdentifier;
            var address = string.Empty;
            if(record.Addresses != null)
            {
                address = record.Addresses[0];
            }
            var isInServer = false;
            if (string.IsNullOrEmpty(email))
            {
                isInServer = _ServerAddressBookManager.IsAddressExist(address);
            }
            _Trace.TraceInformation("_IsContentAddressInCurrentServer record: {0} userIdentifier:{1}, address:{2} - addressExists:{3}",record.DisplayName, email, address, isInServer);
            
            return isInServer;
        }
        /// <summary>
        /// Creates contacts for all records, then registers with department locations and links
        /// under the storage object only the contacts whose record is not on the current server;
        /// the full result is returned.
        /// </summary>
        private ContactSimpleData[] _AddContacts(DS.OID addressBookID, Management.Record[] records, Department.ILocationDepartmentManagement locationDepartmentManagement)
        {
            // Callers must pass at least one record; both null and empty raise
            // ArgumentNullException.
            if (records == null || records.Length == 0)
            {
                throw new System.ArgumentNullException("records");
            }

            var oids = _ContactManager.AddContacts(addressBookID, records);
            var contactsToRegister = new System.Collections.Generic.List<ContactSimpleData>();

            // oids[i] is paired with records[i] by index, so AddContacts must return one entry per
            // record in the same order.
            for (int i = 0; i < records.Length; i++)
            {
                Management.Record record = records[i];
                                if (!_IsContentAddressInCurrentServer(record))
                {
                    contactsToRegister.Add(oids[i]);
                }
            }

            // When every new record is on the server, no department or storage call is made.
            if (contactsToRegister.Count != 0)
            {
                locationDepartmentManagement.AddContacts(contactsToRegister.ToArray());

                                var selectedContactOIDs = contactsToRegister.Select(contact => contact.ContactOID).ToArray();
                var oidsToLog = string.Join(";", JalmeZo.ApplicationServer.Converters.OID.ToStrings(selectedContactOIDs));
                _AddReferenceToAddressBookStorage(selectedContactOIDs);
            }

            return oids;
        }
        /// <summary>
        /// Links the given contacts as children of the address books storage object under the
        /// global address book Records tag; an empty array is rejected.
        /// </summary>
        private void _AddReferenceToAddressBookStorage(DS.OID[] contactsOIDs)
        {
            if (contactsOIDs == null || contactsOIDs.Length == 0)
            {
                throw new System.ArgumentNullException("contactsOIDs");
            }
            _Obj.AddChildren(_AddressBooksStorageID, GlobalAddressBook.Attributes.Records.Tag, contactsOIDs);
        }
    }
}
