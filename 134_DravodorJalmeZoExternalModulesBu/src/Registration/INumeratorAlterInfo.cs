using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    /// <summary>
    /// Интерфейс описывает модификацию работы нумератора.
    /// </summary>
    internal interface INumeratorAlterInfo
    {
        /// <summary>
        /// На основании документа документа, метод получает дополнительное условие для применения нумератора.
        /// </summary>
        /// <param name="documentID">OID документа.</param>
        /// <returns>Дополнительное имя нумератора.</returns>
        string GetAdditionalNumeratorUniqueName(OID documentID);
    }
}
