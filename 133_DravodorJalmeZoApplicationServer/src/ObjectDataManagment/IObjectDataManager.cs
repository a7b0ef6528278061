/*
 * Factory for the object data manager, plus an internal disposable extension. The extension
 * exposes the access-control manager and opens binary property streams with an access mode and a
 * new-object flag.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.IO;

using AR = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using SQI = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
    internal interface IObjectDataManagerFactory
    {
        IObjectDataManager GetObjectDataManager();
    }

    internal interface IObjectDataManagerInternal : IObjectDataManager, IDisposable
    {
        AR.IManager AccessManager { get; }

        StreamEx UpdateBinaryStreamEx( DS.OID objectOID, DS.TPropertyTag propertyTag, BinaryStreamAccessMode binaryStreamAccessMode, bool isNewObject );
    }
}
