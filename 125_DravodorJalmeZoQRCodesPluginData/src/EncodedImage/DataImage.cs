/*
 * Holds an encoded image as raw bytes together with its pixel width and height, all set once in
 * the constructor and read-only afterwards.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage
{
    public class DataImage
    {
        public DataImage(int width, int height, byte[] image)
        {
            Width = width;
            Height = height;
            Image = image;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public byte[] Image { get; private set; }
    }
}
