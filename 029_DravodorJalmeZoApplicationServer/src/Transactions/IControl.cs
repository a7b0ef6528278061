namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions
{
    /// <summary>
    /// Transaction state of a connection.
    /// </summary>
    public interface IControl
    {
        bool InTransaction { get; }
    }
}
