// Stand-in for DevAge.Drawing.ContentAlignment and DevAge.Drawing.RectangleBorder of the DevAge library, written
// from their callers (part 037).
using System.Drawing;

namespace DevAge.Drawing
{
    /// <summary>Where a cell's image stands.</summary>
    public enum ContentAlignment
    {
        MiddleLeft,
        MiddleCenter
    }

    /// <summary>The line drawn along a cell's right and bottom edges.</summary>
    public struct RectangleBorder
    {
        public static readonly RectangleBorder NoBorder = new RectangleBorder(Color.Empty, 0);

        public RectangleBorder(Color color, int width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; private set; }

        public int Width { get; private set; }
    }
}
