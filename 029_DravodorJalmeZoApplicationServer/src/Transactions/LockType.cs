namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions
{
    /// <summary>
    /// Lock a transaction is begun with: reading only, or writing.
    /// </summary>
    public enum LockType
    {
        Read,
        Write
    }
}
