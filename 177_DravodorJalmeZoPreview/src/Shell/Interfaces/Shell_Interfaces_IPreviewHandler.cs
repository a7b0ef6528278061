/*
 * Win32 interop structs: RECT with fields in left, top, right, bottom order, and COLORREF with a
 * red, green, blue unpacking.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.Preview.Shell.Interfaces
{
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int left;

		public int top;

		public int right;

		public int bottom;

		public Rectangle ToRectangle()
		{
			return Rectangle.FromLTRB(this.left, this.top, this.right, this.bottom);
		}
		
	}


	[StructLayout(LayoutKind.Sequential)]
	internal struct COLORREF
	{
		public uint Dword;

		public Color Color
		{
			get
			{
				// Red is the low byte, so a Dword of 0x00336699 gives red 153, green 102 and blue
				// 51, always fully opaque.
				return Color.FromArgb(255 & (int)Dword, (65280 & (int)Dword) >> 8, (16711680 & (int)Dword) >> 16);
			}
		}
	}

}
