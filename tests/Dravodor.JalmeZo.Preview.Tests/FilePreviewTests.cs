using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Dravodor.JalmeZo.Preview.Tests
{
    public class FilePreviewTests
    {
        static FilePreviewHandlerHostControl Show(Form host, string path)
        {
            var control = new FilePreviewHandlerHostControl { Dock = DockStyle.Fill, FilePath = path };
            host.Controls.Add(control);
            host.Show();
            control.ShowPreview();
            return control;
        }

        [Fact]
        public void ImageIsShownByTheBuiltInPreviewerAndUnloaded()
        {
            string path = Path.Combine(Path.GetTempPath(), "preview-test.png");
            using (var bitmap = new Bitmap(20, 10))
                bitmap.Save(path, ImageFormat.Png);

            using (var host = new Form())
            {
                var control = Show(host, path);
                var picture = control.Controls.OfType<PictureBox>().Single(p => p != control.PictureBoxInfo);
                Assert.Equal(new Size(20, 10), picture.Image.Size);
                Assert.Equal(control.ClientSize, picture.Size);
                Assert.False(control.LabelInfo.Visible);

                control.UnloadPreview();
                Assert.Same(control.PictureBoxInfo, control.Controls.OfType<PictureBox>().Single());
            }
        }

        [Fact]
        public void FileWithoutPreviewerShowsTheFailureNotice()
        {
            string path = Path.Combine(Path.GetTempPath(), "preview-test.unknownext");
            File.WriteAllText(path, "text");

            using (var host = new Form())
            {
                var control = Show(host, path);
                Assert.True(control.LabelInfo.Visible);
                Assert.StartsWith("Предварительный просмотр файла невозможен", control.LabelInfo.Text);
            }
        }
    }
}
