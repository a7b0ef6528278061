/*
 * Holds the settings used for data-image generation: image size, whether registration codes use a
 * bar-code format, and whether to generate a PDF with QR codes added, all as plain read-write
 * properties with no logic.
 */
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;

namespace Dravodor.JalmeZo.QRCodes.UI.HotSettings
{
	internal class DataImageGenerationSettings
		: IDataImageGenerationSettings
	{
		public DataImageGenerationSettings()
		{
		}

		#region IDataImageGenerationSettings Members

		public DataImageSize ImageSize { get; set; }

		public bool UseBarCodeFormatForRegistationCode { get; set; }

		#endregion

		#region IDataImageGenerationSettings Members

		public bool GeneratePDFAndAddQRCodes { get; set; }

		#endregion
	}
}
