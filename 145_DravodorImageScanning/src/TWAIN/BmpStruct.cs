/*
 * Wraps a global memory handle holding a packed device-independent bitmap: a BITMAPINFOHEADER,
 * then an optional color table, then the pixel rows. The constructor locks the handle and finds
 * where the pixels start. SaveToFile passes the header and pixel pointers to Gdip.SaveDIBAs, and
 * Dispose frees the handle.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Dravodor.ImageScanning.TWAIN
{
    /// <summary>
    /// Sequential layout makes Marshal.PtrToStructure fill these fields in the order they sit in
    /// memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    class BITMAPINFOHEADER
    {
        public Int32   biSize; 
        public Int32  biWidth; 
        public Int32  biHeight; 
        public Int16   biPlanes; 
        public Int16   biBitCount; 
        public Int32  biCompression; 
        public Int32  biSizeImage; 
        public Int32  biXPelsPerMeter; 
        public Int32  biYPelsPerMeter; 
        public Int32  biClrUsed; 
        public Int32  biClrImportant; 
    }
    
    public class Bitmap : Dravodor.TemplateLibrary.Disposable
    {
        BITMAPINFOHEADER bmi;

        Rectangle bmprect;

        IntPtr dibhand = IntPtr.Zero;

        IntPtr bmpptr = IntPtr.Zero;
        IntPtr pixptr = IntPtr.Zero;

        [DllImport("gdi32.dll", ExactSpelling = true)]
        internal static extern int SetDIBitsToDevice(IntPtr hdc, int xdst, int ydst,
           int width, int height, int xsrc, int ysrc, int start, int lines,
           IntPtr bitsptr, IntPtr bmiptr, int color);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalFree(IntPtr handle);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern void OutputDebugString(string outstr);

   	    /// <summary>
   	    /// Once constructed, the object frees the passed handle on Dispose, so the caller must not
   	    /// free it too.
   	    /// </summary>
   	    public Bitmap(IntPtr dibhandp)
	    {
	        dibhand = dibhandp;

            bmpptr = GlobalLock(dibhand);

		    pixptr = GetPixelInfo(bmpptr);
	    }

	    public void SaveToFile(string fileName)
	    {
            Gdip.SaveDIBAs(fileName, bmpptr, pixptr);
	    }

	    protected IntPtr GetPixelInfo(IntPtr bmpptr)
	    {
		    bmi = new BITMAPINFOHEADER();

            Marshal.PtrToStructure(bmpptr, bmi);

    		bmprect.X = bmprect.Y = 0;
		    bmprect.Width = bmi.biWidth;
		    bmprect.Height = bmi.biHeight;

		    // A zero size is rebuilt from rows padded to 32 bits: width 100 at 24 bits gives 2400
		    // bits, which is 300 bytes, times the height.
		    if (bmi.biSizeImage == 0)
			    bmi.biSizeImage = (((bmi.biWidth * bmi.biBitCount + 31) & ~31) >> 3) * bmi.biHeight;

		    int p = bmi.biClrUsed;

		    // With biClrUsed zero and at most 8 bits, the palette is full: 8 bits gives 256
		    // entries of 4 bytes, so pixels start at biSize plus 1024.
		    if (p == 0 && bmi.biBitCount <= 8)
			    p = (1 << bmi.biBitCount);

		    p = (p * 4) + bmi.biSize;
		    return new IntPtr(bmpptr.ToInt64() + p);
	    }
    	

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Zeroing the handle keeps a second Dispose from freeing it again.
            if (disposing && dibhand != IntPtr.Zero)
            {
                GlobalFree(dibhand);
                dibhand = IntPtr.Zero;
            }
        }
	}

}
