/*
 * Validates registration requirements for one document; the method returns nothing, so a failure
 * cannot come back as a value.
 */
using DS;

using Dravodor.JalmeZo.ExternalModules.EDI.Department;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.SignOnClient
{
    internal interface IRegistrationValidator
    {
        void ValidateRequirementsPassed(OID documentID);

    }
}
