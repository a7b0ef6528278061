/*
 * A disposable numerator cache keyed by department and category. It gives a numerator OID, an
 * existence check, the department numerators for a category, and the numerator info for a document
 * type.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers
{
    internal interface INumeratorsCache : IDisposable
    {
        DS.OID GetNumeratorOID(DS.OID depOID, DS.OID categoryOID);
        bool CheckNumerator(DS.OID depOID, DS.OID categoryOID);
        DS.OID[] GetDepartmentNumeratorByCategory(DS.OID categoryOID);
        NumeratorInfo GetNumeratorForDocumentType(OID departmentID, OID categoryID);
    }
}
