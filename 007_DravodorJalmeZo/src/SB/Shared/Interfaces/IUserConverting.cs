/*
 * Declares one operation that takes an array of system user OIDs and a callback, and returns a
 * list of OIDs.
 */
using Dravodor.JalmeZo.ApplicationServer.StoredLogic.DotNet;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
    public interface IUserConverting
    {
        List<DS.OID> CovertFromSystemUsers(DS.OID[] srcSysUsersOIDs, IActionCallback callback);
    }
}
