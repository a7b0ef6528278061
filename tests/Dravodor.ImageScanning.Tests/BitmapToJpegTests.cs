using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace Dravodor.ImageScanning.Tests
{
	public class BitmapToJpegTests
	{
		[Fact]
		public void Convert_SavesTheScannedBitmapAsJpeg()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			try
			{
				string bmpFileName = Path.Combine(folder, "Image1.bmp");
				string jpegFileName = Path.Combine(folder, "Image1.jpg");
				using (var page = new Bitmap(40, 20))
				{
					page.Save(bmpFileName, ImageFormat.Bmp);
				}

				new BitmapToJpeg(bmpFileName).Convert(jpegFileName, 90);

				using (var jpeg = Image.FromFile(jpegFileName))
				{
					Assert.Equal(ImageFormat.Jpeg.Guid, jpeg.RawFormat.Guid);
					Assert.Equal(new Size(40, 20), jpeg.Size);
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
