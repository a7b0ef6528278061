using System.Drawing;
using JalmeZo.Web.ImageManager.Controllers;
using Xunit;

namespace JalmeZo.Web.ImageManager.Tests
{
    public class ImageManagerControllerTests
    {
        [Fact]
        public void IconBytesArePngAndReadBack()
        {
            var controller = new ImageManagerController();
            byte[] bytes;
            using (var icon = new Bitmap(16, 16))
            {
                icon.SetPixel(3, 5, Color.Red);
                bytes = controller._ImageToByteArray(icon);
            }

            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
            using (var back = new Bitmap(controller._ByteArrayToImage(bytes)))
            {
                Assert.Equal(new Size(16, 16), back.Size);
                Assert.Equal(Color.Red.ToArgb(), back.GetPixel(3, 5).ToArgb());
            }
        }
    }
}
