namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex
{
    /// <summary>
    /// How the content type of indexed data is found.
    /// </summary>
    public enum ContentTypeMode
    {
        Disabled,
        ContentTypePropertyOnly,
        OnlyKnownList,
        DataFilters
    }
}
