namespace Dravodor.FAB.NorleDex.ServerAddressBook
{
    /// <summary>
    /// The part that keeps the server address book in step with object changes; it receives the
    /// changes as an IObjectContainerNotifierEx (see ServerAddressBookController).
    /// </summary>
    internal interface IServerAddressBookController
    {
    }
}
