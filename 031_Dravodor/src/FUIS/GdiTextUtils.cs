/*
 * Measures the box that text would fill when drawn with GDI DrawText, without painting anything.
 * The font is selected into a device context and DrawText runs with DT_CALCRECT, which writes the
 * computed bounds back into the rectangle. Each outer overload gets one resource (a screen DC, a
 * Graphics HDC, or an HFONT made from a Font), releases it in finally, and hands off to the
 * device-context overload that does the measuring.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace Dravodor.FUIS
{
    public sealed class GdiTextUtils
    {
        public static Size MeasureText(Rectangle rect, IntPtr fontHandle, Int32 formatFlags, String text)
        {
            // A null window handle gets the DC for the whole screen; ReleaseDC must get the same
            // null handle.
            IntPtr dc = WinApi.GetDC(IntPtr.Zero);
            try
            {
                return MeasureText(dc, rect, fontHandle, formatFlags, text);
            }
            finally
            {
                WinApi.ReleaseDC(IntPtr.Zero, dc);
            }
        }

        public static Size MeasureText(Rectangle rect, Font font, Int32 formatFlags, String text)
        {
            // ToHfont creates a new GDI font object that this method owns, so it is deleted
            // afterwards to avoid leaking GDI handles.
            IntPtr fontHandle = font.ToHfont();
            try
            {
                return MeasureText(rect, fontHandle, formatFlags, text);
            }
            finally
            {
                WinApi.DeleteObject(fontHandle);
            }
        }

        public static Size MeasureText(Graphics g, Rectangle rect, IntPtr fontHandle, Int32 formatFlags, String text)
        {
            IntPtr dc = g.GetHdc();
            try
            {
                return MeasureText(dc, rect, fontHandle, formatFlags, text);
            }
            finally
            {
                g.ReleaseHdc(dc);
            }
        }

        public static Size MeasureText(IntPtr dc, Rectangle rect, IntPtr fontHandle, Int32 formatFlags, String text)
        {
            // SelectObject returns the font that was selected before, which is put back in finally
            // so the DC is returned unchanged.
            IntPtr prevFontHandle = WinApi.SelectObject(dc, fontHandle);
            try
            {
                WinApi.RECT r = new WinApi.RECT(rect);
                // The passed rectangle is the starting bound (its width limits wrapping when
                // word-break flags are set); r is then updated to the measured extent. A null text
                // throws here.
                WinApi.DrawText(dc, text, text.Length, ref r,
                                formatFlags | (Int32) WinApi.DrawTextFormatFlags.DT_CALCRECT);
                return r.Size;
            }
            finally
            {
                WinApi.SelectObject(dc, prevFontHandle);
            }
        }
    }
}
