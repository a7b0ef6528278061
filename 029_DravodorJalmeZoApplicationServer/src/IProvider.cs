using System;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider
{
    /// <summary>
    /// A database provider: the server loads the first exported type implementing it from the
    /// configured assembly and opens every connection through it.
    /// </summary>
    public interface IProvider : IDisposable
    {
        string ConnectionString { get; }

        IProviderFeatures Features { get; }

        IConnection CreateConnection(DS.OID userOID);

        void ClearConnectionsPool();

        void RequestBlobFileStreamConvertation();
    }
}
