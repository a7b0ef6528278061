namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex
{
    /// <summary>
    /// A connection that keeps a full data index.
    /// </summary>
    public interface IFullDataIndexProvider
    {
        IFullDataIndex FullDataIndex { get; }
    }
}
