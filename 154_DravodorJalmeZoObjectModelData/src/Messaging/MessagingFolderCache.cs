/*
 * Caches the OIDs of the session's special messaging folders. The first call, under a lock,
 * fetches seven folder types in one request and stores them in a dictionary. Every call then
 * answers from that dictionary, in the order the caller asked. Once filled, the dictionary is
 * never refreshed during the life of the instance.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.Data.Messaging
{
    internal class MessagingFolderCache
    {
        private JalmeZoSession _Session;

        public MessagingFolderCache(JalmeZoSession session)
        {
            _Session = session;
        }

        private Dictionary<SpecialMessagingFolder, DS.OID> _Folders;
        private object _LockRoot = new object();

        public DS.OID[] GetSpecialMessagingFolders(params SpecialMessagingFolder[] folderTypes)
        {
            lock (_LockRoot)
            {
                // Filled lazily on first use; the lock keeps concurrent first calls from fetching
                // twice.
                if (_Folders == null)
                {
                    _Folders = new Dictionary<SpecialMessagingFolder, DS.OID>();
                    SpecialMessagingFolder[] folderTypesKeys = new SpecialMessagingFolder[] 
                    { SpecialMessagingFolder.Contacts, SpecialMessagingFolder.Outbox, SpecialMessagingFolder.Inbox, SpecialMessagingFolder.WasteBasket, SpecialMessagingFolder.SentMessages, SpecialMessagingFolder.SuggestedContacts, SpecialMessagingFolder.Drafts };
                    // Assumes folders[i] belongs to folderTypesKeys[i].
                    DS.OID[] folders = _Session.MessagingManager.GetSpecialMessagingFolders(folderTypesKeys);
                    for (Int32 i = 0; i < folderTypesKeys.Length; i++)
                        _Folders[folderTypesKeys[i]] = folders[i];
                }

                DS.OID[] result = new DS.OID[folderTypes.Length];
                for (Int32 i = 0; i < folderTypes.Length; i++)
                    result[i] = _Folders[folderTypes[i]];

                return result;
            }
        }
    }
}
