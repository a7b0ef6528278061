namespace Dravodor.JalmeZo.Client
{
    /// <summary>
    /// What a running client offers over its per-user IPC channel (JalmeZoClientManager): a later
    /// launch of the client, or the updater, hands its work to the instance already running.
    /// </summary>
    public interface IJalmeZoClientRemoteManager
    {
        /// <summary>
        /// Runs Program.Main in the running instance with the arguments of the later launch.
        /// </summary>
        void Run(string[] arguments);

        /// <summary>
        /// Opens the form of the object whose OID is given in its 40-digit text form.
        /// </summary>
        void OpenDocument(string documentOIDStr);
    }
}
