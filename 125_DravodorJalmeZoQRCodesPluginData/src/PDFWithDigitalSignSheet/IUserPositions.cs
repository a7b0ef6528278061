using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFWithDigitalSignSheet
{
    public interface IUserPositions
    {
        /// <summary>
        /// В случае, если нет позиций для этих подписантов, или список signers равен null,
        /// то метод возвращает null. В таком случае на эти подписоты выводятся позиции по умолчанию
        /// (вышестоящая организация).
        /// Если здесь указать в качестве пользователя организацию, то и позициия тоже берется по умолчанию,
        /// так как испьзуется UserHelper.GetUserPositions
        /// Обертка для вызова Dravodor.Layers.Security.WEBSystemMailProject.QRCodes.Services.UserHelper.GetUserPositions
        /// с той только разницей, что быстрый возврат отсутствует.
        /// </summary>
        Dictionary<OID, string> GetUsersPositionNames(DigitSigner[] signers);
    }
}
