using System.Runtime.InteropServices;

namespace Dravodor.FUIS
{
    /// <summary>
    /// Rich edit character range (richedit.h), passed to IRichEditOleCallback.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CHARRANGE
    {
        public int cpMin;
        public int cpMax;
    }
}
