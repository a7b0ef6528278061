/*
 * Declares a disposable registration contract. It covers checking numerators for a category,
 * registering a document or changing its registration, finding registered documents by category,
 * number and date, and reserving or cancelling numbers.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    public interface IRegistrationManager2 : IDisposable
    {
        bool CheckNumerator(OID categoryOID);

        /// <summary>
        /// A call with only docOID binds to this overload, because the OID overload below has no
        /// default. useNumeratorIfPossible defaults to true, and that default is fixed into each
        /// calling assembly at compile time.
        /// </summary>
        RegistrationInfo RegisterDocument(OID docOID, bool useNumeratorIfPossible = true);

        RegistrationInfo RegisterDocument(OID docOID, OID priorityNumber);

        RegistrationInfo RegisterDocument(OID docOID, RegistrationInfo registrationInfo, bool useNumeratorIfPossible = true);

        void ChangeDocumentRegistration(OID docOID, RegistrationInfo regInfos);

        OID[] GetRegisteredDocuments(OID categoryOID, string regNumber, DateTime regDate);

        OID[] CheckRegNumberInSpecifiedFolder(OID categoryOID, OID folderOID, string regNumber, DateTime regDate);

        ReservedNumberInfo GetReservedNumber(OID documentOID, OID departmentOID);

        void CancelReservedNumber(OID documentOID);

        OID[] GetDepartmentNumeratorByCategory(OID categoryOID);

        OID CreateDefaultScript(string nameScript);

        bool IsRegistredInCurrentUserDepartment(OID docOID);

        string GetFormattedNumber(OID numeratorOID, OID documentOID, int number);

        NumeratorInfo CheckNumeratorForDocumentType(OID categoryID);

        bool IsRegistered(OID docOID);
    }
}
