/*
 * Exposes a few user32 functions through P/Invoke for message boxes, clipboard access and window
 * placement, together with flag values for them; every member is static and declaration only.
 */
using System;  
using System.Runtime.InteropServices;


namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
   public class Win32API  
   {  
      /// <summary>
      /// Values intended as the nCmdShow, uFlags and hWndInsertAfter arguments of ShowWindow and
      /// SetWindowPos below.
      /// </summary>
      public static int SW_SHOWMAXIMIZED = 3;  
      public static uint SWP_SHOWWINDOW = 0x0040;  
      public static int HWND_TOPMOST = -1;  

      [DllImport("user32.dll")]   
      public static extern int MessageBox(int h, string m, string c, int type);
      
      [DllImport("user32.dll")]   
      public static extern int OpenClipboard(int hWndNewOwner);  

      [DllImport("user32.dll")]   
      public static extern int CloseClipboard();  

      [DllImport("user32.dll")]   
      public static extern int SetClipboardData(uint uFormat, IntPtr hMem);  

      [DllImport("user32.dll")]   
      public static extern int EmptyClipboard();  

      [DllImport("user32.dll")]   
      public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);  

      [DllImport("user32.dll")]   
      public static extern int SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);  

      [DllImport("user32.dll")]
      public static extern int BringWindowToTop(IntPtr hWnd);
   }  
  
}
