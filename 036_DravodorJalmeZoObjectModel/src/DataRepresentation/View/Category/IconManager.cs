using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
    /// <summary>
    /// Category icons for trees and lists: decodes the icon bytes of a category, scales and
    /// flattens images for image lists, and hands out image list indexes. The cache of indexes and
    /// the shared image list are those of <see cref="IconManager2"/>; the built-in default icons
    /// are embedded under this class's namespace ("Icons.*").
    /// </summary>
    public static class IconManager
    {
        /// <summary>
        /// The variants of a category icon; each value is also the index of its built-in default
        /// icon in the image list.
        /// </summary>
        public enum IconTypes
        {
            CategoryObject = 0,
            CategoryContainer = 1,
            CategoryObjectReference = 2
        }

        public static System.Windows.Forms.ImageList ImageList
        {
            get { return IconManager2.ImageList; }
        }

        public static Color BackColor
        {
            get { return IconManager2.BackColor; }
            set { IconManager2.BackColor = value; }
        }

        public static Icon GetIcon(int index)
        {
            return IconManager2.GetIcon(index);
        }

        public static int GetIconIndex(IJalmeZoSession session, OID categoryOID)
        {
            return IconManager2.GetIconIndex(session, categoryOID);
        }

        public static int GetIconIndex(IJalmeZoSession session, ICategoryDescriptionHolder category, IconTypes type)
        {
            return IconManager2.GetIconIndex(session, category, type);
        }

        public static int GetIconIndex(IJalmeZoSession session, OID categoryOID, byte[] icon, IconTypes type)
        {
            return IconManager2.GetIconIndex(session, categoryOID, icon, type);
        }

        public static void ReloadIcon(IJalmeZoSession session, params OID[] categoryOIDs)
        {
            IconManager2.ReloadIcon(session, categoryOIDs);
        }

        public static Bitmap LoadIcon(ICategoryDescriptionHolder category)
        {
            return IconManager2.LoadIcon(category);
        }

        /// <summary>
        /// Decodes the icon bytes of a category: as a bitmap first (BMP, PNG, GIF, JPEG), as a
        /// Windows icon second. Returns null for no bytes.
        /// </summary>
        public static Bitmap LoadNativeIcon(byte[] icon)
        {
            if (icon == null || icon.Length == 0)
                return null;

            try
            {
                using (var stream = new MemoryStream(icon))
                using (var image = Image.FromStream(stream))
                    return new Bitmap(image);
            }
            catch (ArgumentException)
            {
                using (var stream = new MemoryStream(icon))
                using (var nativeIcon = new Icon(stream))
                    return nativeIcon.ToBitmap();
            }
        }

        /// <summary>
        /// Returns the image scaled to the given size, or the image itself when it has that size.
        /// </summary>
        public static Image FixSize(Image image, Size size)
        {
            if (image.Size == size)
                return image;

            var result = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, new Rectangle(Point.Empty, size));
            }
            return result;
        }

        /// <summary>
        /// Flattens the partly transparent pixels of the image onto the back color, so that image
        /// lists without alpha blending show smooth edges; fully transparent pixels stay
        /// transparent. The image is changed in place and returned.
        /// </summary>
        public static Image FixTransparency(Image image, Color backColor)
        {
            var bitmap = image as Bitmap;
            if (bitmap == null)
                return image;

            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    if (c.A == 0 || c.A == 255)
                        continue;
                    bitmap.SetPixel(x, y, Color.FromArgb(255,
                        (c.R * c.A + backColor.R * (255 - c.A)) / 255,
                        (c.G * c.A + backColor.G * (255 - c.A)) / 255,
                        (c.B * c.A + backColor.B * (255 - c.A)) / 255));
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Scales every pixel's opacity by the factor (0.5 makes the image half as opaque).
        /// </summary>
        public static void MultiplyAlphaChannel(Bitmap bitmap, float factor)
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    bitmap.SetPixel(x, y, Color.FromArgb((int)Math.Min(255f, c.A * factor), c.R, c.G, c.B));
                }
            }
        }

        public static Image ResizeIconAndFixTransparency(Image image, int width, int height)
        {
            return FixTransparency(FixSize(image, new Size(width, height)), BackColor);
        }

        /// <summary>
        /// Makes a square icon of the given size from an image, flattened onto the back color
        /// when fixTransparency is set.
        /// </summary>
        public static Icon MakeIconFromImage(Image image, int size, bool fixTransparency)
        {
            var bitmap = new Bitmap(FixSize(image, new Size(size, size)));
            if (fixTransparency)
                FixTransparency(bitmap, BackColor);
            return Icon.FromHandle(bitmap.GetHicon());
        }
    }
}
