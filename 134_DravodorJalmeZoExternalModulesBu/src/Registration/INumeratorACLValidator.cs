using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    /// <summary>
    /// Валидация ACL списка, который установлен на нумераторе.
    /// </summary>
    internal interface INumeratorACLValidator
    {
        /// <summary>
        /// Checks the ACL that is set on the given numerator.
        /// </summary>
        void ValidateACL(OID numeratorID);
    }
}
