using System;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex
{
    /// <summary>
    /// Full data index support of a database provider.
    /// </summary>
    public interface IFullDataIndexProviderFeatures : ICloneable
    {
        bool Supported { get; }
        ContentTypeMode ContentTypeMode { get; }
    }
}
