/*
 * Declares the central messaging controller contract and FolderTypeEnum, which lists the folder
 * kinds used in messaging. The controller exposes the Spooler, the text format conversion service
 * and the address book host. It flushes inbound queues for all users or for chosen users, starts
 * inbound reception for a transport provider, and resolves public, private, shared, system,
 * special and receive folders from user OIDs.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.Hosting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Spooling;
using Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Tasks;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;

using TXT = Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    internal enum FolderTypeEnum
    {
        Inbox, Outbox, SentMessages, WasteBasket, Drafts, Contacts, SuggestedContacts, PublicFolder, PrivateFolder, SharedFolder, SystemFolder
    }

    internal interface IMessagingController : IDisposable
    {
        Spooler Spooler { get; }
        string[] GetSupportedAddressTypes();
        void FlushAllInboundQueues();
        /// <summary>
        /// params lets callers list user OIDs inline without building an array first.
        /// </summary>
        void FlushInboundQueues( params DS.OID [] userOIDs );
        void StartInboundMessageReception( ISession session, IProvider transportProvider, object context );

        DS.OID [] GetUsersPublicFolders( DS.OID [] userOIDs );
        DS.OID [] GetUsersPrivateFolders( DS.OID [] userOIDs );
        DS.OID [] GetUsersSharedFolders( DS.OID [] userOIDs ); // published to the specified users
        DS.OID [] GetUsersSystemFolders( DS.OID [] userOIDs );
        /// <summary>
        /// foldersToGet is a params array, so folder kinds can be listed inline; the result is a
        /// jagged OID array.
        /// </summary>
        DS.OID [][] GetSpecialMessagingFolders( DS.OID [] userOIDs, params SpecialMessagingFolder [] foldersToGet );
        /// <summary>
        /// Returns two values through out parameters: the folder OID and a super-category OID for
        /// the given user and category.
        /// </summary>
        void GetReceiveFolder( DS.OID userOID, DS.OID categoryOID, out DS.OID folderOID, out DS.OID superCategoryOID );
        DS.OID [] GetUserReceiveFolders( DS.OID userOID );

        ITextFormatConversionService TextFormatConversionService { get; }
        Host AddressBookHost { get; }
        void SynchronizeAllAddressBook();
    }
}
