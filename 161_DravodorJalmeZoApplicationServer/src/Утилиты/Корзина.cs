/*
 * Deletes a file through the Windows shell's SHFileOperation with undo allowed, which sends the
 * file to the Recycle Bin. The static constructor tests once whether recycling works. It creates a
 * temporary file and deletes it with all prompts and error dialogs turned off. Recycling counts as
 * supported only if the file has gone afterwards. Any failure during the test leaves
 * Поддерживается false.
 */
using System;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты
{
    internal static class Корзина
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            [MarshalAs(UnmanagedType.U4)]
            public int wFunc;
            public string pFrom;
            public string pTo;
            public short fFlags;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        static extern int SHFileOperation(ref SHFILEOPSTRUCT FileOp);

        /// <summary>
        /// These are the Win32 values for the delete operation and for the allow-undo,
        /// no-confirmation, silent and no-error-UI flags.
        /// </summary>
        const int FO_DELETE = 3;
        const short FOF_ALLOWUNDO = 0x40;
        const short FOF_NOCONFIRMATION = 0x10;
        const short FOF_SILENT = 0x4;
        const short FOF_NOERRORUI = 0x400;

        static bool _Поддерживается;

        static Корзина()
        {
            //проверяем поддерживается ли корзина

            try
            {
                string имяФайла = System.IO.Path.GetTempFileName();
                try
                {
                    if (System.IO.File.Exists(имяФайла))
                    {
                        _Удалить(имяФайла, FOF_ALLOWUNDO | FOF_NOCONFIRMATION | FOF_SILENT | FOF_NOERRORUI);
                        // The file's absence is the only sign that the test worked.
                        _Поддерживается = !System.IO.File.Exists(имяФайла);
                    }
                }
                finally
                {
                    // If recycling failed, the temporary file is deleted directly so the test
                    // leaves nothing behind. A failure of that delete is ignored.
                    if (!_Поддерживается)
                    {
                        try { System.IO.File.Delete(имяФайла); }
                        catch { }
                    }
                }
            }
            catch { }
        }

        public static bool Поддерживается
        {
            get { return _Поддерживается; }
        }

        public static void Удалить(string имяФайла)
        {
            // This call leaves out the silent and no-error-UI flags, so the shell may show
            // progress and error dialogs for the user's file.
            _Удалить(имяФайла, FOF_ALLOWUNDO | FOF_NOCONFIRMATION);
        }

        static void _Удалить(string имяФайла, short флаги)
        {
            SHFILEOPSTRUCT fileop = new SHFILEOPSTRUCT();
            fileop.wFunc = FO_DELETE;
            // pFrom must be a list of paths that ends with two nulls. The added nulls turn a
            // single path into a one-item list.
            fileop.pFrom = имяФайла + "\0\0";
            fileop.fFlags = флаги;
            SHFileOperation(ref fileop);
        }
    }
}
