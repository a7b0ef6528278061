/*
 * Declares a disposable contract with two CreateNewMessage overloads, each taking a document OID
 * and returning an OID.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing
{
    public interface IMailingManagement : IDisposable
    {
        OID CreateNewMessage(OID documentOID, Boolean copyWithAttach);

        OID CreateNewMessage(OID documentOID, params OID[] attachmentOIDs);
    }
}
