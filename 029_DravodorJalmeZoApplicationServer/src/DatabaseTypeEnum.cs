namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider
{
    /// <summary>
    /// Kind of database behind a provider. The order counts: the server refuses a licence whose
    /// type ranks below the type the provider reports (Internal below Express below Full).
    /// </summary>
    public enum DatabaseTypeEnum
    {
        Internal,
        Express,
        Full
    }
}
