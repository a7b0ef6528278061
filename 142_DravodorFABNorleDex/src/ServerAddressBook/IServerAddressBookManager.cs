namespace Dravodor.FAB.NorleDex.ServerAddressBook
{
    /// <summary>
    /// This interface provides a high level manipulation with JalmeZo user objects.
    /// It combines server address book and JalmeZo users synchronization methods.
    /// </summary>
    internal interface IServerAddressBookManager
    {
        /// <summary>
        /// Takes the path of the server users' FAB file.
        /// </summary>
        void Initialize(string fabFilePath);
        void SynchronizeAllUsers();
        /// <summary>
        /// Used to leave out addresses that belong to server users.
        /// </summary>
        bool IsAddressExist(string address);
        void CreateUsers(params DS.OID[] userOIDs);
        void UpdateUsers(params DS.OID[] userOIDs);
        void RemoveUsers(params DS.OID[] userOIDs);
    }
}
