namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage
{
    using System.Drawing.Imaging;
    using System.IO;
    using System.Drawing;

    /// <summary>
    /// Saves bitmaps as JPEG at quality 85.
    /// </summary>
    public class JpgImage
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public JpgImage()
        {
        }

        /// <summary>
        /// Функция сохранения изображения в формате *.jpeg.
        /// </summary>
        /// <param name="b">Исходный растр.</param>
        /// <param name="destStream">Целевой поток.</param>
        public void SaveJPG(Bitmap b, Stream destStream)
        {
            // If no JPEG codec is found this is null, and Save then fails.
            ImageCodecInfo codec = this._GetEncoder(ImageFormat.Jpeg);

            // Create an Encoder object based on the GUID
            // for the Quality parameter category.
            System.Drawing.Imaging.Encoder enc = System.Drawing.Imaging.Encoder.Quality;

            // Create an EncoderParameters object.
            // An EncoderParameters object has an array of EncoderParameter
            // objects. In this case, there is only one
            // EncoderParameter object in the array.
            EncoderParameters ep = new EncoderParameters(1);

            EncoderParameter encParam = new EncoderParameter(enc, 85L);
            ep.Param[0] = encParam;
            b.Save(destStream, codec, ep);
        }

        /// <summary>
        /// Функция сохранения изображения в формате *.jpeg.
        /// </summary>
        /// <param name="b">Исходный растр.</param>
        /// <param name="destImageFileName">Имя целевого файла.</param>
        /// <returns>Целевой файл в байтах.</returns>
        public byte[] SaveJPG(Bitmap b, string destImageFileName)
        {
            ImageCodecInfo codec = this._GetEncoder(ImageFormat.Jpeg);

            // Create an Encoder object based on the GUID
            // for the Quality parameter category.
            System.Drawing.Imaging.Encoder enc = System.Drawing.Imaging.Encoder.Quality;

            // Create an EncoderParameters object.
            // An EncoderParameters object has an array of EncoderParameter
            // objects. In this case, there is only one
            // EncoderParameter object in the array.
            EncoderParameters ep = new EncoderParameters(1);

            EncoderParameter encParam = new EncoderParameter(enc, 85L);
            ep.Param[0] = encParam;
            b.Save(destImageFileName, codec, ep);
            // The file is read back after saving so the caller gets its bytes; the file itself is
            // kept.
            return File.ReadAllBytes(destImageFileName);
        }

        private ImageCodecInfo _GetEncoder(ImageFormat format)
        {
            // The list is searched by format GUID. The decoder list is used here, and a match only
            // requires the same format GUID.
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }
    }
}
