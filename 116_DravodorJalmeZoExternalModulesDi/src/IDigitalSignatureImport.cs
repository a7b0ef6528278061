using System;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature
{
    /// <summary>
    /// Интерфейс обработки загрузки цифровой подписи для SCS
    /// </summary>
    public interface IDigitalSignatureImport : IDisposable
    {
        /// <summary>
        /// Начинает импорт цифровой подписи, проверяя, что у пользователя есть права на документ, устанавливая блокировку на документ,
        /// меняя статус документа на OnCollect, и при залогированном пользователе - 
        /// подписываемых этим пользователем к данному документу (или, если пользователь не залогирован - от имени
        /// EmployeeSigner)
        /// </summary>
        /// <param name="documentID">OID документа, к которому прикреплена подпись</param>
        /// <param name="fileName">Имя загружаемого файла</param>
        /// <param name="authorUserID">OID пользователя, под которым нужно провести обработку (или OID.EmptyOID, если пользователь не залогирован)</param>
        void BeginImport(DS.OID documentID, string fileName, DS.OID authorUserID);
        /// <summary>
        /// Создает новый stream и возвращает его вызывающему методу для загрузки подписи
        /// </summary>
        /// <returns>StreamEx для загрузки подписи</returns>
        StreamEx GetSignatureStreamForUpload();
        /// <summary>
        /// Создает новый stream и возвращает его вызывающему методу для загрузки файла
        /// </summary>
        /// <returns>StreamEx для загрузки файла</returns>
        StreamEx GetDataStreamForUpload();
        /// <summary>
        /// Осуществляет обработку, на основании предыдущего переданного кода
        /// </summary>
        void Import();
    }
}
