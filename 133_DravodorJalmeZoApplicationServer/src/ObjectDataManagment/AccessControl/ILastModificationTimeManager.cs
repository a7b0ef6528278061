/*
 * Disposable manager that accepts object OIDs in batches through AddObjects.
 */
using System;
using System.Collections.Generic;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    internal interface ILastModificationTimeManager : IDisposable
    {
        void AddObjects( ICollection<DS.OID> objectOIDs );
    }
}
