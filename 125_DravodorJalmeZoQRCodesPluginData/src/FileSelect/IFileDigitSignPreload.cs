using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect
{
    /// <summary>
    /// Загружает данные о последней ЭЦП файла
    /// </summary>
    public interface IFileDigitSignPreload
    {
		/// <summary>
		/// Устанавливает признак необходимости получать штамп времени из ЭЦП.
		/// При этом в случае неуспешного получения методом VerifySignature отдается исключение.
		/// В таком случае оно перехватывается с молчаливым начением штампа времени равным DateTime.MinValue
		/// </summary>
		bool IncludeTimeStamp { get; set; }
        /// <summary>
        /// Returns an array of the file's signers; with loadOnlyLastSignature set it holds at most
        /// one.
        /// </summary>
        DigitSigner[] LoadDigitalSignForFile(OID fileID, bool loadOnlyLastSignature);
    }
}
