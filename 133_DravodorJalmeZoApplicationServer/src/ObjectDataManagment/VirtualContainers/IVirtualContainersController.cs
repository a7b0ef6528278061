/*
 * Disposable virtual containers controller, initialized with a session factory and a user
 * connection. It maps virtual container OIDs to their filter OIDs and returns filter details for
 * filter OIDs.
 */
using System;
using System.Collections.Generic;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
    internal interface IVirtualContainersController : IDisposable
    {
        void Initialize( Dravodor.JalmeZo.ApplicationServer.ISessionFactory sessionFactory, ObjectDataManagment.DatabaseProviderGlue.IUserConnection userConnection);
        Dictionary<DS.OID, Dictionary<DS.OID, Object>> GetVirtualContainersFilterOIDs( params DS.OID[] virtualContainerOIDs);
        FilterInfo[] GetFilterInfos( params DS.OID[] filterOIDs );
    }
}
