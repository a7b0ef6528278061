/*
 * Loads the image file given at construction and writes it out as a JPEG at a quality the caller
 * picks; Convert finds the codec through _GetEncoder and passes quality as the only encoder
 * parameter.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;

namespace Dravodor.ImageScanning
{
  public class BitmapToJpeg
  {
    private string _BitmapFileName;

    public BitmapToJpeg(string fileName)
    {
      _BitmapFileName = fileName;
    }

    /// <summary>
    /// Returns the first entry from GetImageDecoders whose FormatID equals the format's Guid, and
    /// throws ApplicationException when none matches.
    /// </summary>
    private ImageCodecInfo _GetEncoder(ImageFormat format)
    {
      ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

      foreach (ImageCodecInfo codec in codecs)
      {
        if (codec.FormatID == format.Guid)
        {
          return codec;
        }
      }
      throw new ApplicationException("Cannot find codec for this image type!");
    }

    public void Convert(string jpgFileName, long quality)
    {
      using (Bitmap bitmap = new Bitmap(_BitmapFileName))
      {
        EncoderParameters parameterset = new EncoderParameters(1);

        parameterset.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);

        bitmap.Save(jpgFileName, _GetEncoder(ImageFormat.Jpeg), parameterset);
      }
    }
  }
}
