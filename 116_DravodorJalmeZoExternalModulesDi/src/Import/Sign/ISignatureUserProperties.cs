using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.Sign
{
    /// <summary>
    /// Интерфейс получения имени пользователя из цифровой подписи
    /// </summary>
    public interface ISignatureUserProperties : IDisposable
    {
        /// <summary>
        /// Возвращает Name под которым будет подписан документ
        /// </summary>
        /// <param name="providerExtractionMode">Флаг: режим извлечения данных из подписи - false -для SCS, true для остальных провайдеров</param>
        /// <param name="signatureFileName">Имя файла подписи</param>
        /// <returns>Имя пользователя из подписи</returns>
        string GetUserNameFromSignature(string signatureFileName, bool providerExtractionMode);

        /// <summary>
        /// Возвращает Name под которым будет подписан документ
        /// </summary>
        /// <param name="signatureFileName">Имя файла подписи</param>
        /// <returns>Имя пользователя из подписи</returns>
        string GetUserNameFromSignature(string signatureFileName);
    }
}
