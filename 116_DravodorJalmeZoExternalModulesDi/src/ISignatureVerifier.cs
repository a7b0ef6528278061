using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature
{
    /// <summary>
    /// Интерфейс для массовой проверки подписей 
    /// </summary>
    public interface ISignatureVerifier : IDisposable
    {
        /// <summary>
        /// Проверяет подписи в конверте на основании их идентификаторов записи конверта
        /// </summary>
        /// <param name="signatureOIDs">идентификаторы записи конверта с подписями</param>
        /// <returns>массив проверок, соответствующий массиву переданных идентификаторов</returns>
        bool[] Check(DS.OID[] signatureOIDs);
    }
}
