/*
 * Options for code image generation: the image size, whether the registration code is a barcode,
 * and whether to generate a PDF with codes.
 */
using Barcode = ZXing;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage
{
    public interface IDataImageGenerationSettings
    {
		DataImageSize ImageSize { get; }
        bool UseBarCodeFormatForRegistationCode { get; }
        bool GeneratePDFAndAddQRCodes { get; }
    }
}
