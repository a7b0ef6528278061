/*
 * Picks how many times the QR width a captioned image should be. Size4 uses the narrower ratios, 2
 * for registration and 4 for signatures; every other size uses 3 and 5.
 */
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage
{
    public class QRTextWidthMulti
    {
        public const int REG_WIDTH_MULTIPLICATOR_SMALL_AND_MEDIUM = 3;
        public const int REG_WIDTH_MULTIPLICATOR_LARGE = 2;

        public const int SIGN_WIDTH_MULTIPLICATOR_SMALL_AND_MEDIUM = 5;
        public const double SIGN_WIDTH_MULTIPLICATOR_LARGE = 4;

        public static double GetRegistrationQRTextWidthMulti(DataImageSize qrSize)
        {
            return qrSize == DataImageSize.Size4 ? REG_WIDTH_MULTIPLICATOR_LARGE : REG_WIDTH_MULTIPLICATOR_SMALL_AND_MEDIUM;
        }

        public static double GetSignatureQRTextWidthMulti(DataImageSize qrSize)
        {
            return qrSize == DataImageSize.Size4 ? SIGN_WIDTH_MULTIPLICATOR_LARGE : SIGN_WIDTH_MULTIPLICATOR_SMALL_AND_MEDIUM;
        }
    }
}
